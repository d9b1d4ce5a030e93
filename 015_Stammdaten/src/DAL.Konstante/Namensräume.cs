// Die Namensräume DAL.Konstante.BE und DAL.Konstante.BLItems: Dateien des ersten Stands binden sie
// mit "using" ein (Lagerbewegung.cs, LagerbewegungVerbuchen.cs, AngebotKopfzeile2Control.cs),
// benutzen aber keinen Typ daraus.
namespace DAL.Konstante.BE
{
}

namespace DAL.Konstante.BLItems
{
}
