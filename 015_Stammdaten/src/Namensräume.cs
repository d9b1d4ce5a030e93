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

namespace DAL.Datatypes
{
}

namespace DAL.Common.Controls
{
}

namespace DAL.Transaction
{
}

namespace DAL.Common.Anwendung
{
}

namespace DAL.Concurrency
{
}

namespace DAL.DataAccess
{
}

namespace DAL.Warengruppe
{
}

namespace DAL.Patches
{
}

namespace DAL.Finanzbuchung
{
}

namespace DAL.Kreditorenbuchung
{
}

namespace DAL.Auftrag.BLItems
{
}

namespace DAL.Auftragsart
{
}

namespace DAL.Basic.Forms
{
}

namespace DAL.Brief
{
}

namespace DAL.Common.Db
{
}

namespace DAL.Common.Forms.List
{
}

namespace DAL.Common.GUIUtilities
{
}

namespace DAL.Common.ItemViews
{
}

namespace DAL.Debitor
{
}

namespace DAL.Firma
{
}

namespace DAL.Forms
{
}

namespace DAL.Kopfzeile
{
}

namespace DAL.Lagerplatz
{
}

namespace DAL.Mail
{
}

namespace DAL.Mandant
{
}

namespace DAL.Mitarbeiter.Forms
{
}

namespace DAL.Projekt.Forms
{
}

namespace DAL.Stammdaten.BLItems
{
}

namespace DAL.Stammdaten.Forms
{
}

namespace DAL.Wertetabellen.DBAL
{
}

namespace Galtaza.Controls
{
}

namespace Galtaza.DateTimePicker.Forms
{
}

namespace Galtaza.KeyTextBox
{
}

namespace Galtaza.PrinterSettings
{
}

namespace Tesla.DBAL
{
}

namespace Teslab.Controls
{
}

namespace DAL.Master
{
}

namespace Galtaza.AutoScalePanel.Controls
{
}

namespace Galtaza.FormTools
{
}

namespace Galtaza.MessageBox
{
}

namespace Galtaza.SystemTools
{
}

namespace DAL.Firmendaten.Forms
{
}

namespace DAL.Common.Entscheidung
{
}
