/*
 * Enums for sorting the order header list and for typing position lines.
 */
using DAL.Common;
using DAL.Stammdaten;

namespace DAL.Auftrag 
{
	public enum KopfzeileViewListSortColumns
	{
		Verwaltungsnummer,
		Kundennummer,
		Auftragsart,
		Zuname,
		Vorname,
		Auftragsdatum,
		Status,
		Lieferdatum,
		Auftragswert,
        Rechnungsnummer,
		Bezeichnung,
        Lieferscheinnummer,
        /// <summary>
        /// Nummer is an alias of Verwaltungsnummer (0), so both names select the same sort.
        /// </summary>
        Auftragsbestätigungsnummer, Nummer = Verwaltungsnummer
	}

	public enum PositionszeilenTyp
	{
        Artikelposition,
        Textbausteinposition,
        /// <summary>
        /// The aliases fold onto three values: article 0, text block 1, text 2; ToString on an
        /// aliased value may return any of its names.
        /// </summary>
        Textposition, Artikel = Artikelposition, Artikelzeile = Artikelposition, Material = Artikelposition, LOS = Artikelposition, VOS = Artikelposition, Textbaustein = Textbausteinposition, Textzeile = Textposition, Text = Textposition, Titel = Textposition, IND = Textposition
  	}
}
