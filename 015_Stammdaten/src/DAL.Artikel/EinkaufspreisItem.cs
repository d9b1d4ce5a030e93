/*
 * Wraps one purchase price row. On construction it replaces the supplier, currency and unit IDs in
 * place with the matching view objects from the company master data. The typed properties then
 * cast those columns back to the view types, so they work only after the constructor has run.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Konstante;
using DAL.Kontakt;
using DAL.Stammdaten;

namespace DAL.Artikel
{
	/// <summary>
	/// Der Einkaufspreis eines Artikels bei einem Lieferanten (eine Zeile von $EINKAUFSPREISE$),
	/// mit der Artikelnummer und Bezeichnung des Lieferanten.
	/// </summary>
	public class EinkaufspreisItem : DALItemRow
	{
		public EinkaufspreisItem(DataRow drEinkaufspreis, FirmenStammdaten FirmenStammdaten) : base(drEinkaufspreis)
		{
			// Fetched once and used for both the currency and the unit lookup.
			KonstanteViewList Alle = FirmenStammdaten.Konstanten.Alle;
			// The cast to Guid needs a non-null supplier ID; afterwards the column holds the
			// KontaktItemView that Lieferant returns.
			this["LieferantID"] = FirmenStammdaten.KontaktViewList[(Guid)this["LieferantID"]];
			this["Währung"] = Alle[(Guid)this["Währung"]];
			this["VerrechnungsmengeEinheit"] = Alle[(Guid)this["VerrechnungsmengeEinheit"]];
			// Called after the replacements, so the swapped-in view objects become the accepted
			// state of the item rather than pending edits.
			AcceptChanges();
		}

		public KontaktItemView Lieferant
		{
			get { return (KontaktItemView)this["LieferantID"]; }
		}

		public string Lieferant_Artikelnummer
		{
			get { return (string)this["Lieferant_Artikelnummer"]; }
		}

		public string Lieferant_Bezeichnung
		{
			get { return (string)this["Lieferant_Bezeichnung"]; }
		}

		public double Einkaufspreis
		{
			get { return (double)this["Einkaufspreis"]; }
			set { this["Einkaufspreis"] = value; }
		}

		public KonstanteItemView Währung
		{
			get { return (KonstanteItemView)this["Währung"]; }
			set { this["Währung"] = value; }
		}

		public double Verrechnungsmenge
		{
			get { return (double)this["Verrechnungsmenge"]; }
			set { this["Verrechnungsmenge"] = value; }
		}

		public KonstanteItemView VerrechnungsmengeEinheit
		{
			get { return (KonstanteItemView)this["VerrechnungsmengeEinheit"]; }
			set { this["VerrechnungsmengeEinheit"] = value; }
		}

		public double Einkaufsfaktor
		{
			get { return (double)this["Einkaufsfaktor"]; }
			set { this["Einkaufsfaktor"] = value; }
		}

		public DateTime Datum
		{
			get { return (DateTime)this["Datum"]; }
			set { this["Datum"] = value; }
		}
	}
}
