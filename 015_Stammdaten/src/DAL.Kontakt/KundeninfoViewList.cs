/*
 * Defines one invoice line as an immutable view, built from a row read by
 * KundeninfoViewDataAdapter, and a list of such views filled through a reader on that adapter.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Kontakt.DBAL;

namespace DAL.Kontakt
{
	#region enum
	/// <summary>
	/// The single key of the adapter's sort map.
	/// </summary>
	public enum KundeninfoViewListSortColumns { Art };
	#endregion

	/// <summary>
	/// Eine Rechnungsposition eines Kunden (Tabelle $KUNDENINFO$); Art ist die Auftragsart.
	/// </summary>
	public class KundeninfoItemView : DALItemView
	{
		public readonly int Rechnungsnummer;
		public readonly DateTime Rechnungsdatum;
		public readonly string Art;
		public readonly string Artikelnummer;
		public readonly string Bezeichnung;
		public readonly double Menge;
		public readonly double Positionswert;

		public KundeninfoItemView(DataRow drKundeninfo) : base(drKundeninfo)
		{
			// The casts unbox, so each column must come back with exactly this type. For example,
			// Menge and Positionswert must be double, not decimal.
			Rechnungsnummer = (int)drKundeninfo["Rechnungsnummer"];
			Rechnungsdatum = (DateTime)drKundeninfo["Rechnungsdatum"];
			Art = (string)drKundeninfo["Art"];
			Artikelnummer = (string)drKundeninfo["Artikelnummer"];
			Bezeichnung = (string)drKundeninfo["Bezeichnung"];
			Menge = (double)drKundeninfo["Menge"];
			Positionswert = (double)drKundeninfo["Positionswert"];
		}
	}

	/// <summary>
	/// Die Rechnungspositionen eines Kunden.
	/// </summary>
	public class KundeninfoViewList : DALItemViewList
	{
		/// <summary>
		/// No filter or search of its own; the adapter's customer parameter decides which lines
		/// appear.
		/// </summary>
		public KundeninfoViewList(KundeninfoViewDataAdapter DataAdapter)
			: base(new DALItemViewReader(DataAdapter), typeof(KundeninfoItemView))
		{
		}
	}
}
