/*
 * Holds the supplier data of one address. Like the customer data, each Guid column for a constant
 * is replaced in place by its KonstanteItemView from the firm's Konstanten, and the row is then
 * accepted. Unlike the customer data, no column is resolved against the address list. The
 * remaining columns are read as stored.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Konstante;
using DAL.Stammdaten;

namespace DAL.Kontakt
{
	/// <summary>
	/// Die Lieferantendaten einer Adresse (Zeile von $LIEFERANTENZUSATZDATEN$, Schlüssel LieferantenID):
	/// die Vorgaben für ihre Bestellungen. Die Spalten mit Konstanten stehen als ihre Sichten bereit.
	/// </summary>
	public class LieferantenzusatzdatenItem : DALItemRow
	{
		public LieferantenzusatzdatenItem(DataRow drLieferantenzusatzdaten, FirmenStammdaten FirmenStammdaten)
			: base(drLieferantenzusatzdaten)
		{
			Konstanten Konstanten = FirmenStammdaten.Konstanten;
			// The Guid is read before the view overwrites the column, so each replacement may run
			// only once per row.
			this["Preisliste"] = Konstanten.Preisliste[(Guid)this["Preisliste"]];
			this["Lieferantengruppe"] = Konstanten.Lieferantengruppe[(Guid)this["Lieferantengruppe"]];
			this["Versandart"] = Konstanten.Versandart[(Guid)this["Versandart"]];
			this["Lieferbedingung"] = Konstanten.Lieferbedingung[(Guid)this["Lieferbedingung"]];
			this["Zahlungsbedingung"] = Konstanten.Zahlungsbedingung[(Guid)this["Zahlungsbedingung"]];
			this["Sprache"] = Konstanten.Sprache[(Guid)this["Sprache"]];
			this["Umsatzsteuergruppe"] = Konstanten.Umsatzsteuergruppe[(Guid)this["Umsatzsteuergruppe"]];
			this["Wareneinkaufskontogruppe"] = Konstanten.Wareneinkaufskontogruppe[(Guid)this["Wareneinkaufskontogruppe"]];
			// Runs after all eight replacements, so the accepted values are the view objects.
			AcceptChanges();
		}

		#region Felder
		public KonstanteItemView Preisliste
		{
			// Returns the view that the Konstanten indexer gave for the stored Guid during
			// construction.
			get { return (KonstanteItemView)this["Preisliste"]; }
		}

		public KonstanteItemView Lieferantengruppe
		{
			get { return (KonstanteItemView)this["Lieferantengruppe"]; }
		}

		public KonstanteItemView Versandart
		{
			get { return (KonstanteItemView)this["Versandart"]; }
		}

		public KonstanteItemView Lieferbedingung
		{
			get { return (KonstanteItemView)this["Lieferbedingung"]; }
		}

		public KonstanteItemView Zahlungsbedingung
		{
			get { return (KonstanteItemView)this["Zahlungsbedingung"]; }
		}

		public KonstanteItemView Sprache
		{
			get { return (KonstanteItemView)this["Sprache"]; }
		}

		public KonstanteItemView Umsatzsteuergruppe
		{
			get { return (KonstanteItemView)this["Umsatzsteuergruppe"]; }
		}

		// Die Wareneinkaufskontogruppe des Lieferanten (Spalte Wareneinkaufskontogruppe)
		public KonstanteItemView Wareneingangskontogruppe
		{
			get { return (KonstanteItemView)this["Wareneinkaufskontogruppe"]; }
		}

		public int VerrechnungskontoFIBU
		{
			get { return (int)this["VerrechnungskontoFIBU"]; }
		}

		public int AnzahlBestellformulare
		{
			// Read as stored, as an int, with no default if the column holds something else.
			get { return (int)this["AnzahlBestellformulare"]; }
		}

		// Die Kundennummer der Firma beim Lieferanten
		public string Kundennummer
		{
			get { return (string)this["Kundennummer"]; }
		}
		#endregion
	}
}
