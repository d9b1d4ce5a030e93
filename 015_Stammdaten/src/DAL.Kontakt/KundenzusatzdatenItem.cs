/*
 * Holds the customer data of one address. The constructor replaces each Guid column of the row in
 * place with the matching view object: constants come from the firm's Konstanten, representatives
 * from its KontaktViewList. It then calls AcceptChanges. The typed properties cast those columns
 * back to the view types, while the count, account and bank columns are read as stored.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Konstante;
using DAL.Stammdaten;

namespace DAL.Kontakt
{
	/// <summary>
	/// Die Kundendaten einer Adresse (Zeile von $KUNDENZUSATZDATEN$, Schlüssel KundenID): die Vorgaben
	/// für ihre Aufträge. Die Spalten mit Konstanten und Vertretern stehen als ihre Sichten bereit.
	/// </summary>
	public class KundenzusatzdatenItem : DALItemRow
	{
		public KundenzusatzdatenItem(DataRow drKundenzusatzdaten, FirmenStammdaten FirmenStammdaten)
			: base(drKundenzusatzdaten)
		{
			// Each line reads the Guid before assigning the view to the same column. If a line ran
			// a second time, it would find a view object and the Guid cast would throw.
			Konstanten Konstanten = FirmenStammdaten.Konstanten;
			this["Preisliste"] = Konstanten.Preisliste[(Guid)this["Preisliste"]];
			this["Branche"] = Konstanten.Branche[(Guid)this["Branche"]];
			this["Kundengruppe"] = Konstanten.Kundengruppe[(Guid)this["Kundengruppe"]];
			this["Verkaufsgebiet"] = Konstanten.Verkaufsgebiet[(Guid)this["Verkaufsgebiet"]];
			this["Versandart"] = Konstanten.Versandart[(Guid)this["Versandart"]];
			this["Lieferbedingung"] = Konstanten.Lieferbedingung[(Guid)this["Lieferbedingung"]];
			this["Zahlungsbedingung"] = Konstanten.Zahlungsbedingung[(Guid)this["Zahlungsbedingung"]];
			this["Währung"] = Konstanten.Währung[(Guid)this["Währung"]];
			this["Sprache"] = Konstanten.Sprache[(Guid)this["Sprache"]];
			this["Bankverbindungstext"] = Konstanten.Bankverbindungstext[(Guid)this["Bankverbindungstext"]];
			this["Rechnungsart"] = Konstanten.Rechnungsart[(Guid)this["Rechnungsart"]];
			this["Erlöskontogruppe"] = Konstanten.Erlöskontogruppe[(Guid)this["Erlöskontogruppe"]];
			this["Umsatzsteuergruppe"] = Konstanten.Umsatzsteuergruppe[(Guid)this["Umsatzsteuergruppe"]];
			this["Umsatzsteuerbefreiungstext"] = Konstanten.Umsatzsteuerbefreiungstext[(Guid)this["Umsatzsteuerbefreiungstext"]];

			// The Guid indexer of KontaktViewList returns KeineAdresse for Guid.Empty or for an id
			// not in the list, so both representative columns always end up holding a
			// KontaktItemView.
			KontaktViewList Adressen = FirmenStammdaten.KontaktViewList;
			this["Vertreter1"] = Adressen[(Guid)this["Vertreter1"]];
			this["Vertreter2"] = Adressen[(Guid)this["Vertreter2"]];
			// Called only after every column has been replaced, so the row's accepted state
			// already holds the view objects and not the Guids.
			AcceptChanges();
		}

		#region Felder
		public KonstanteItemView Preisliste
		{
			// Returns whatever the Konstanten indexer gave for the stored Guid when the row was
			// built.
			get { return (KonstanteItemView)this["Preisliste"]; }
		}

		public KonstanteItemView Branche
		{
			get { return (KonstanteItemView)this["Branche"]; }
		}

		public KonstanteItemView Kundengruppe
		{
			get { return (KonstanteItemView)this["Kundengruppe"]; }
		}

		public KonstanteItemView Verkaufsgebiet
		{
			get { return (KonstanteItemView)this["Verkaufsgebiet"]; }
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

		public KonstanteItemView Währung
		{
			get { return (KonstanteItemView)this["Währung"]; }
		}

		public KonstanteItemView Sprache
		{
			get { return (KonstanteItemView)this["Sprache"]; }
		}

		public KonstanteItemView Bankverbindungstext
		{
			get { return (KonstanteItemView)this["Bankverbindungstext"]; }
		}

		public KonstanteItemView Rechnungsart
		{
			get { return (KonstanteItemView)this["Rechnungsart"]; }
		}

		public KonstanteItemView Erlöskontogruppe
		{
			get { return (KonstanteItemView)this["Erlöskontogruppe"]; }
		}

		public KonstanteItemView Umsatzsteuergruppe
		{
			get { return (KonstanteItemView)this["Umsatzsteuergruppe"]; }
		}

		public KonstanteItemView Umsatzsteuerbefreiungstext
		{
			get { return (KonstanteItemView)this["Umsatzsteuerbefreiungstext"]; }
		}

		// KontaktItemView.KeineAdresse, wenn der Kunde keinen Vertreter hat
		public KontaktItemView Vertreter1
		{
			// KeineAdresse is one shared static instance with number 0 and empty texts, so it
			// shows as blank in lists and text boxes.
			get { return (KontaktItemView)this["Vertreter1"]; }
		}

		public KontaktItemView Vertreter2
		{
			get { return (KontaktItemView)this["Vertreter2"]; }
		}

		public int Anzahl_Rechnungen
		{
			// Taken directly from the row; nothing in this class counts the documents.
			get { return (int)this["Anzahl_Rechnungen"]; }
		}

		public int Anzahl_Auftragsbest
		{
			get { return (int)this["Anzahl_Auftragsbest"]; }
		}

		public int Anzahl_Lieferscheine
		{
			get { return (int)this["Anzahl_Lieferscheine"]; }
		}

		public int Anzahl_Angebote
		{
			get { return (int)this["Anzahl_Angebote"]; }
		}

		public int VerrechnungskontoFIBU
		{
			get { return (int)this["VerrechnungskontoFIBU"]; }
		}

		public string UID_NR
		{
			// Both UID_NR and Konto are kept as text. BLZ is an int, so leading zeros are not
			// kept.
			get { return (string)this["UID_NR"]; }
		}

		public int BLZ
		{
			get { return (int)this["BLZ"]; }
		}

		public string Konto
		{
			get { return (string)this["Konto"]; }
		}

		// Preise des Kunden sind Bruttopreise
		public bool BN_Preis
		{
			get { return (bool)this["BN_Preis"]; }
		}
		#endregion
	}
}
