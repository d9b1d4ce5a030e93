/*
 * Sort column choices for the stock quantity, piece length and stock movement lists.
 */
using DAL.Common;
using DAL.Stammdaten;

namespace DAL.Lagerbuchhaltung
{
    public enum LagermengenViewListSortColumns
	{
        Lager,
        ProduktionsID,
        Bestand
	}

    public enum StücklängenViewListSortColumns
    {
        Artikelnummer,
        Nummer,
        Bezeichnung,
        Artikelbezeichnung,
        Gewicht,
        Gesamtmenge
    }
    public enum LagerbewegungViewListSortColumns
    {
        Artikelnummer,
        Datum,              
        /// <summary>
        /// Satzart equals Datum (1), while DatumDesc is a separate value (2).
        /// </summary>
        DatumDesc, Satzart = Datum
    }
}
