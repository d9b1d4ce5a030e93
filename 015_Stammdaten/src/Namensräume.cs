// Namensräume, die Dateien des ersten Stands mit "using" einbinden, ohne einen Typ daraus zu benutzen
// (sie stammen aus Bibliotheken des Herstellers, von denen sonst nichts gebraucht wird).
namespace Symetix.Common.DirMan
{
}

namespace DBAL.SQL.Common
{
}

namespace DAL.Stammdaten.DBAL
{
}

namespace DAL.Common.XML
{
}

namespace DAL.Common.Classes
{
}

namespace DAL.Common.CsvExport
{
}

namespace DAL.Rechnungsjournal.Berichte
{
}

namespace DAL.Person
{
}

namespace DAL.Projekt
{
}

namespace DAL.Lizenz
{
}

namespace DAL.Warenwirtschaft
{
}

namespace DAL.Ausstattung
{
}

namespace DAL.KostenEinnahmen
{
}

namespace DAL.Buchhaltung
{
}

namespace DAL.AutoLager
{
}

namespace DAL.Exchange
{
}

namespace DAL.Position
{
}

namespace DAL.Preisliste
{
}

namespace DAL.Adresse
{
}
