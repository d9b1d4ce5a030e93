/*
 * Sort columns for the document view list, and the calculation basis, in which every alias equals
 * Bestellmenge (0) and only Liefermenge is 1.
 */
using DAL.Common;
using DAL.Stammdaten;

namespace DAL.Auftrag 
{
	public enum BelegViewListSortColumns
	{
		Verwaltungsnummer,
		Belegnummer,
		Belegdatum
	}

	public enum Berechnungsgrundlage
	{
		Bestellmenge,
		Liefermenge, Auftragswährung = Bestellmenge, SummePositionen = Bestellmenge, von_Positionen = Bestellmenge, Brutto = Bestellmenge, Gesamt = Bestellmenge, Einkaufspreis = Bestellmenge
	}
}
