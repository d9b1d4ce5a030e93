/*
 * Sort column and variant choices for the invoice journal, open items, customer account and
 * commission lists.
 */
using DAL.Common;
using DAL.Auftrag.DBAL;

namespace DAL.Rechnungsjournal
{
    public enum RechnungsjournalViewListSortColumns
	{
        Rechnungsnummer,            // Rechnungsnummer
        Rechnungsdatum,				// Rechnungsdatum
        Kundennummer, KundennummerAsc = Kundennummer
	}

	public enum OffenePostenViewListSortColumns
	{
		Konto
	} 
    
    public enum KundenKontoViewListSortColumns
    {
        Konto
    } 

	public enum ProvisionViewListSortColumns
	{
		Vertreter
	}    

	public enum RechnungsjournalVariante
	{
		Täglich,
		Alle,
		/// <summary>
		/// Taeglich and Delete are alternate spellings of Täglich (0) and Löschen (2), so either
		/// name gives the same value.
		/// </summary>
		Löschen, Taeglich = Täglich, Delete = Löschen
	}
}
