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
        Auftragsbestätigungsnummer
	}

	public enum PositionszeilenTyp
	{
        Artikelposition,
        Textbausteinposition,
        Textposition
  	}
}
