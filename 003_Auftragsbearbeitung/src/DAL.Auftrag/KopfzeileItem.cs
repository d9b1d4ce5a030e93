/*
 * Wraps one order header row and exposes its columns as typed properties, turning stored Guid
 * references into KonstanteItemView objects from the constants catalogue. One constructor loads an
 * existing row and resolves its ids. Two fill a new detached row from a contact: one from the
 * contact's Kundenzusatzdaten and one from its Lieferantenzusatzdaten. The fourth copies another
 * header under a new order type and status. Every constructor assigns Währungen before the
 * Preisliste setter runs, because that setter needs the currency list to store the exchange rate.
 * The AB, LS and RE print flags are packed as single characters into the Belege string column.
 */
namespace DAL.Auftrag
{
    using System;
    using System.Data;
    using DAL.Common;
    using DAL.Konfiguration;
    using DAL.Konstante;
    using DAL.Kontakt;
    using DAL.Rechnungsanschrift;
    using DAL.Stammdaten;

    public class KopfzeileItem : DALItemRow
    {
        /// <summary>
        /// Currency list taken from the constants catalogue. The Preisliste setter and the Währung
        /// getter both pass it to PreislistenKonstanteView, so it must be set before the first
        /// Preisliste assignment in any constructor.
        /// </summary>
        private KonstanteViewList Währungen = null;

        /// <summary>
        /// Loads a header from a row already read from the database. Each stored Guid column is
        /// replaced by the matching KonstanteItemView, and the customer and invoice-recipient views
        /// are attached. The constants catalogue must cover every id read here.
        /// </summary>
        public KopfzeileItem(DataRow drKopfzeileItem, KontaktItemView Kunde, RechnungsanschriftItemView Rechnungsempfänger, Konstanten Konstanten)
            : base(drKopfzeileItem)
        {
            // These three Debug.Assert calls only run in debug builds. They require a row that is
            // attached and neither newly added nor deleted, which is the state of a loaded row.
            System.Diagnostics.Debug.Assert(drKopfzeileItem.RowState != System.Data.DataRowState.Detached);
            System.Diagnostics.Debug.Assert(drKopfzeileItem.RowState != System.Data.DataRowState.Added);
            System.Diagnostics.Debug.Assert(drKopfzeileItem.RowState != System.Data.DataRowState.Deleted);
            // Währungen must be set first, because the Preisliste assignment below reads it.
            Währungen = Konstanten.Währung;
            // Each raw Guid is read from its column before the property overwrites that same
            // column with the resolved view, so the read must stay ahead of the assignment.
            Status = Konstanten.Leitkennziffer[(Guid)this["Status"]];
            {
                // One column can refer to either of two catalogues. If the id is not an
                // Auftragsart, the lookup gives KonstanteItemView.Leer, and the same id is then
                // tried as a Bestellart.
                Guid id = (Guid)this["Auftragsart"];
                Auftragsart = Konstanten.Auftragsart[id];
                if(Auftragsart == KonstanteItemView.Leer)
                    Auftragsart = Konstanten.Bestellart[id];
            }
            // Kunde has no setter, so the customer view is written straight into the KundenID
            // column.
            this["KundenID"] = Kunde;
            // Because this["Preisliste"] still holds a Guid when the setter runs, the setter's "as
            // KonstanteItemView" yields null. No state-changed event is raised during loading, and
            // only Währungskurs is refreshed.
            Preisliste = Konstanten.Preisliste[(Guid)this["Preisliste"]];
            {
                // The same fallback as for Auftragsart applies. An id not found among the
                // Erlöskontogruppe entries is looked up as a Wareneinkaufskontogruppe, which
                // covers headers created from supplier data.
                Guid gdID = (Guid)this["Erlöskontogruppe"];
                Erlöskontogruppe = Konstanten.Erlöskontogruppe[gdID];
                if(Erlöskontogruppe == KonstanteItemView.Leer)
                    Erlöskontogruppe = Konstanten.Wareneinkaufskontogruppe[gdID];
            }
            Umsatzsteuergruppe = Konstanten.Umsatzsteuergruppe[(Guid)this["Umsatzsteuergruppe"]];
            Versandart = Konstanten.Versandart[(Guid)this["Versandart"]];
            Lieferbedingung = Konstanten.Lieferbedingung[(Guid)this["Lieferbedingung"]];
            Zahlungsbedingung = Konstanten.Zahlungsbedingung[(Guid)this["Zahlungsbedingung"]];
            Bankverbindungstext = Konstanten.Bankverbindungstext[(Guid)this["Bankverbindungstext"]];
            this.Rechnungsempfänger = Rechnungsempfänger;
            {
                // An id not found as a Kundengruppe is tried as a Lieferantengruppe. This matches
                // the supplier constructor, which stores a Lieferantengruppe in this column.
                Guid gdID = (Guid)this["Kundengruppe"];
                Kundengruppe = Konstanten.Kundengruppe[gdID];
                if(Kundengruppe == KonstanteItemView.Leer)
                    Kundengruppe = Konstanten.Lieferantengruppe[gdID];
            }
            Rechnungsart = Konstanten.Rechnungsart[(Guid)this["Rechnungsart"]];
            Verkaufsgebiet = Konstanten.Verkaufsgebiet[(Guid)this["Verkaufsgebiet"]];
            Sprache = Konstanten.Sprache[(Guid)this["Sprache"]];
            Umsatzsteuerbefreiungstext = Konstanten.Umsatzsteuerbefreiungstext[(Guid)this["Umsatzsteuerbefreiungstext"]];
            // DBNull is tested before the RechnungsanschriftID getter is used, because that getter
            // casts to Guid and would throw on DBNull. A null or Guid.Empty id both fall back to
            // the recipient's AnschriftID, and a non-empty stored id is kept.
            if(this["RechnungsempfaengerID"] == System.DBNull.Value)
                RechnungsanschriftID = Rechnungsempfänger.AnschriftID;
            else
                if(RechnungsanschriftID == System.Guid.Empty)
                    RechnungsanschriftID = Rechnungsempfänger.AnschriftID;
            // AcceptChanges is called last, after every column has been resolved and filled.
            AcceptChanges();
        }

        /// <summary>
        /// Builds a new header for a detached row from a contact. Address fields are copied from
        /// the contact, and commercial defaults come from its Kundenzusatzdaten. Print and Valuta
        /// switches are taken from the company configuration for the given Auftragsart. Document
        /// numbers start at 0 and dates start at today.
        /// </summary>
        public KopfzeileItem(DataRow drKopfzeileItem, KonstanteItemView Auftragsart, KonstanteItemView Status, DAL.Kontakt.Kontakt _Kunde, RechnungsanschriftItemView Rechnungsempfänger, FirmenStammdaten FirmenStammdaten)
            : base(drKopfzeileItem)
        {
            // The row must still be detached, meaning it has not yet been added to its table.
            System.Diagnostics.Debug.Assert(drKopfzeileItem.RowState == System.Data.DataRowState.Detached);
            // The same contact is used in two forms. The cast to KontaktItem gives the address
            // fields, while _Kunde itself gives Kundenzusatzdaten.
            KontaktItem Kunde = (KontaktItem)_Kunde;
            Währungen = FirmenStammdaten.Konstanten.Währung;
            this.Status = Status;
            this.Auftragsart = Auftragsart;
            // The contact is wrapped in a new KontaktItemView, because the Kunde property reads
            // this column back as that type.
            this["KundenID"] = new KontaktItemView(Kunde);
            Verwaltungsnummer = 0;
            // Each new header gets a fresh VerwaltungsID. Verwaltungsnummer stays 0 at this point.
            VerwaltungsID = System.Guid.NewGuid();
            Anrede = Kunde.Anrede;
            Zuname = Kunde.Zuname;
            // A title is prefixed to the first name with one space. For example, Titel "Dr." and
            // Vorname "Max" give "Dr. Max". An empty title leaves Vorname as it is.
            if(Kunde.Titel != "")
                Vorname = Kunde.Titel + " " + Kunde.Vorname;
            else
                Vorname = Kunde.Vorname;
            Strasse = Kunde.Strasse;
            Land = Kunde.Land;
            PLZ = Kunde.PLZ;
            Ort = Kunde.Ort;
            Name2 = Kunde.Name2;
            Name3 = Kunde.Name3;
            // Assigning Preisliste also stores the price list's currency rate in Währungskurs,
            // using Währungen set above.
            Preisliste = _Kunde.Kundenzusatzdaten.Preisliste;
            Erlöskontogruppe = _Kunde.Kundenzusatzdaten.Erlöskontogruppe;
            Umsatzsteuergruppe = _Kunde.Kundenzusatzdaten.Umsatzsteuergruppe;
            Umsatzsteuerbefreiungstext = _Kunde.Kundenzusatzdaten.Umsatzsteuerbefreiungstext;
            Versandart = _Kunde.Kundenzusatzdaten.Versandart;
            Lieferbedingung = _Kunde.Kundenzusatzdaten.Lieferbedingung;
            Zahlungsbedingung = _Kunde.Kundenzusatzdaten.Zahlungsbedingung;
            Bankverbindungstext = _Kunde.Kundenzusatzdaten.Bankverbindungstext;
            BN_Preis = _Kunde.Kundenzusatzdaten.BN_Preis;
            this.Rechnungsempfänger = Rechnungsempfänger;
            Auftragsrabatt = 0;
            Auftragsdatum = System.DateTime.Today;
            Lieferscheinnummer2 = 0;
            Anzahl_Rechnungen = _Kunde.Kundenzusatzdaten.Anzahl_Rechnungen;
            Anzahl_Auftragsbest = _Kunde.Kundenzusatzdaten.Anzahl_Auftragsbest;
            Anzahl_Lieferscheine = _Kunde.Kundenzusatzdaten.Anzahl_Lieferscheine;
            Anzahl_Angebote = _Kunde.Kundenzusatzdaten.Anzahl_Angebote;
            Auftragsbestätigungsnummer = 0;
            Rechnungsnummer = 0;
            Lieferscheinnummer = 0;
            Angebotsnummer = 0;
            Angebotsdatum = System.DateTime.Today;
            Rechnungsdatum = System.DateTime.Today;
            Lieferdatum = System.DateTime.Today;
            Valutadatum = System.DateTime.Today;
            // These flags depend on the Auftragsart passed in, so the same contact can get
            // different print settings for different order types.
            ValutadatumJN = FirmenStammdaten.Konfigurationen.Valutadatum(Auftragsart).Value;
            LSPreisJN = FirmenStammdaten.Konfigurationen.Lieferschein(Auftragsart)[BelegKonfigId.Preis_drucken];
            ABPreisJN = FirmenStammdaten.Konfigurationen.Auftragsbestätigung(Auftragsart)[BelegKonfigId.Preis_drucken];
            // The column is written directly with a double literal, which is the type the
            // Auftragswert getter casts to.
            this["Auftragswert"] = 0.0;
            Kundengruppe = _Kunde.Kundenzusatzdaten.Kundengruppe;
            Rechnungsart = _Kunde.Kundenzusatzdaten.Rechnungsart;
            Verrechnungskonto = _Kunde.Kundenzusatzdaten.VerrechnungskontoFIBU;
            Verkaufsgebiet = _Kunde.Kundenzusatzdaten.Verkaufsgebiet;
            Sprache = _Kunde.Kundenzusatzdaten.Sprache;
            Bearbeiter = "";
            Skonto = 0;
            Barrabatt = 0;
            Abholrabatt = 0;
            Zahlungsbetrag_Bar = 0;
            Zahlungsbetrag_Scheck = 0;
            Retourgeld = 0;
            Bankeinzug = 0;
            Nachname = 0;
            LetztesSpeicherdatum = System.DateTime.Now;
            // Belege receives the configured character string for this order type. AB_Drucken,
            // LS_Drucken and RE_Drucken later read single positions of it.
            this["Belege"] = ((KonfigurationItemView)FirmenStammdaten.Konfigurationen.Belege(Auftragsart)).Wert;
            UID_Nr = _Kunde.Kundenzusatzdaten.UID_NR;
            Sofortdruck = FirmenStammdaten.Konfigurationen.Sofortdruck(Auftragsart).Value;
            VKPreisVorschlagen = true;
            Bezeichnung = "";
            FibuJN = false;
            FibuWert = 0;
            FibuRechnungsnummer = 0;
            // 1901-01-01 is the same date the FibuRechnungsdatum getter returns when its column is
            // missing.
            FibuRechnungsdatum = new DateTime(1901, 01, 01);
            Einleitungstext = "";
            HogastJN = false;
            VertreterAndruckenJN = FirmenStammdaten.Konfigurationen.VertreterAndrucken(Auftragsart).Value;
            ANPreisJN = FirmenStammdaten.Konfigurationen.Angebot(Auftragsart)[BelegKonfigId.Preis_drucken];
            ANSummeJN = FirmenStammdaten.Konfigurationen.Angebot(Auftragsart)[BelegKonfigId.Preis_drucken];
            // The same invoice-address fallback as in the loading constructor applies. It runs
            // after Rechnungsempfänger has been assigned, so AnschriftID comes from the recipient
            // passed in.
            if(this["RechnungsempfaengerID"] == System.DBNull.Value)
                RechnungsanschriftID = Rechnungsempfänger.AnschriftID;
            else
                if(RechnungsanschriftID == System.Guid.Empty)
                    RechnungsanschriftID = Rechnungsempfänger.AnschriftID;
            // The row is marked accepted only after every default has been written.
            AcceptChanges();
        }

        /// <summary>
        /// Builds a new header for a detached row from a contact's Lieferantenzusatzdaten. Fields
        /// that have no supplier counterpart are set to KonstanteItemView.Leer, an empty string or
        /// 0. Unlike the other constructors, this one ends without calling AcceptChanges.
        /// </summary>
        public KopfzeileItem(DataRow drKopfzeileItem, KonstanteItemView Auftragsart, KonstanteItemView Status, DAL.Kontakt.Kontakt _Lieferant, FirmenStammdaten FirmenStammdaten)
            : base(drKopfzeileItem)
        {
            System.Diagnostics.Debug.Assert(drKopfzeileItem.RowState == System.Data.DataRowState.Detached);
            // The cast gives the address fields, and _Lieferant gives the Lieferantenzusatzdaten.
            KontaktItem Lieferant = (KontaktItem)_Lieferant;
            Währungen = FirmenStammdaten.Konstanten.Währung;
            this.Status = Status;
            this.Auftragsart = Auftragsart;
            this["KundenID"] = new KontaktItemView(Lieferant);
            Verwaltungsnummer = 0;
            VerwaltungsID = System.Guid.NewGuid();
            Anrede = Lieferant.Anrede;
            Zuname = Lieferant.Zuname;
            if(Lieferant.Titel != "")
                Vorname = Lieferant.Titel + " " + Lieferant.Vorname;
            else
                Vorname = Lieferant.Vorname;
            Strasse = Lieferant.Strasse;
            Land = Lieferant.Land;
            PLZ = Lieferant.PLZ;
            Ort = Lieferant.Ort;
            Name2 = Lieferant.Name2;
            Name3 = Lieferant.Name3;
            Preisliste = _Lieferant.Lieferantenzusatzdaten.Preisliste;
            // The supplier's Wareneingangskontogruppe is stored in the Erlöskontogruppe column.
            // When the row is loaded again, the loading constructor resolves such an id through
            // its Wareneinkaufskontogruppe fallback.
            Erlöskontogruppe = _Lieferant.Lieferantenzusatzdaten.Wareneingangskontogruppe;
            Umsatzsteuergruppe = _Lieferant.Lieferantenzusatzdaten.Umsatzsteuergruppe;
            // Tax-exemption text, bank text, invoice type and sales area have no supplier source
            // here, so they are set to Leer.
            Umsatzsteuerbefreiungstext = KonstanteItemView.Leer;
            Versandart = _Lieferant.Lieferantenzusatzdaten.Versandart;
            Lieferbedingung = _Lieferant.Lieferantenzusatzdaten.Lieferbedingung;
            Zahlungsbedingung = _Lieferant.Lieferantenzusatzdaten.Zahlungsbedingung;
            Bankverbindungstext = KonstanteItemView.Leer;
            // There is no invoice recipient. The id is set to Guid.Empty, and the loading
            // constructor replaces Guid.Empty with the AnschriftID of the recipient it is given.
            this.Rechnungsempfänger = RechnungsanschriftItemView.Leer;
            RechnungsanschriftID = Guid.Empty;
            BN_Preis = false;
            Auftragsrabatt = 0;
            Auftragsdatum = System.DateTime.Today;
            Lieferscheinnummer2 = 0;
            // Only the invoice copy count comes from the supplier data, taken from
            // AnzahlBestellformulare. The other three counts start at 0.
            Anzahl_Rechnungen = _Lieferant.Lieferantenzusatzdaten.AnzahlBestellformulare;
            Anzahl_Auftragsbest = 0;
            Anzahl_Lieferscheine = 0;
            Anzahl_Angebote = 0;
            Auftragsbestätigungsnummer = 0;
            Rechnungsnummer = 0;
            Lieferscheinnummer = 0;
            Angebotsnummer = 0;
            Angebotsdatum = System.DateTime.Today;
            Rechnungsdatum = System.DateTime.Today;
            Lieferdatum = System.DateTime.Today;
            Valutadatum = System.DateTime.Today;
            ValutadatumJN = FirmenStammdaten.Konfigurationen.Valutadatum(Auftragsart).Value;
            LSPreisJN = FirmenStammdaten.Konfigurationen.Lieferschein(Auftragsart)[BelegKonfigId.Preis_drucken];
            ABPreisJN = FirmenStammdaten.Konfigurationen.Auftragsbestätigung(Auftragsart)[BelegKonfigId.Preis_drucken];
            Auftragswert = 0;
            // The supplier's Lieferantengruppe goes into the Kundengruppe column. This is why the
            // loading constructor falls back to the Lieferantengruppe lookup.
            Kundengruppe = _Lieferant.Lieferantenzusatzdaten.Lieferantengruppe;
            Rechnungsart = KonstanteItemView.Leer;
            Verrechnungskonto = _Lieferant.Lieferantenzusatzdaten.VerrechnungskontoFIBU;
            Verkaufsgebiet = KonstanteItemView.Leer;
            Sprache = _Lieferant.Lieferantenzusatzdaten.Sprache;
            Bearbeiter = "";
            Skonto = 0;
            Barrabatt = 0;
            Abholrabatt = 0;
            Zahlungsbetrag_Bar = 0;
            Zahlungsbetrag_Scheck = 0;
            Retourgeld = 0;
            Bankeinzug = 0;
            Nachname = 0;
            LetztesSpeicherdatum = System.DateTime.Now;
            this["Belege"] = ((KonfigurationItemView)FirmenStammdaten.Konfigurationen.Belege(Auftragsart)).Wert;
            // UID_Nr is set to an empty string rather than copied, since Lieferantenzusatzdaten is
            // not read for it.
            UID_Nr = "";
            Sofortdruck = FirmenStammdaten.Konfigurationen.Sofortdruck(Auftragsart).Value;
            VKPreisVorschlagen = true;
            Bezeichnung = "";
            FibuJN = false;
            FibuWert = 0;
            FibuRechnungsnummer = 0;
            FibuRechnungsdatum = new DateTime(1901, 01, 01);
            Einleitungstext = "";
            HogastJN = false;
            VertreterAndruckenJN = FirmenStammdaten.Konfigurationen.VertreterAndrucken(Auftragsart).Value;
            ANPreisJN = FirmenStammdaten.Konfigurationen.Angebot(Auftragsart)[BelegKonfigId.Preis_drucken];
            ANSummeJN = FirmenStammdaten.Konfigurationen.Angebot(Auftragsart)[BelegKonfigId.Preis_drucken];
        }

        /// <summary>
        /// Builds a new header for a detached row as a copy of srcAuftrag under a new Auftragsart
        /// and Status. Address, commercial, payment and Fibu fields are copied. Document numbers
        /// are reset to 0, document dates to today, and a fresh VerwaltungsID is assigned.
        /// </summary>
        public KopfzeileItem(DataRow drKopfzeileItem, KonstanteItemView Auftragsart, KonstanteItemView Status, KopfzeileItem srcAuftrag, FirmenStammdaten FirmenStammdaten)
            : base(drKopfzeileItem)
        {
            System.Diagnostics.Debug.Assert(drKopfzeileItem.RowState == System.Data.DataRowState.Detached);
            Währungen = FirmenStammdaten.Konstanten.Währung;
            this.Status = Status;
            this.Auftragsart = Auftragsart;
            // The source's customer view is reused as it is, not wrapped again.
            this["KundenID"] = (KontaktItemView)srcAuftrag.Kunde;
            Verwaltungsnummer = 0;
            VerwaltungsID = System.Guid.NewGuid();
            Anrede = srcAuftrag.Anrede;
            Zuname = srcAuftrag.Zuname;
            Vorname = srcAuftrag.Vorname;
            Strasse = srcAuftrag.Strasse;
            Land = srcAuftrag.Land;
            PLZ = srcAuftrag.PLZ;
            Ort = srcAuftrag.Ort;
            Name2 = srcAuftrag.Name2;
            Name3 = srcAuftrag.Name3;
            Preisliste = srcAuftrag.Preisliste;
            Erlöskontogruppe = srcAuftrag.Erlöskontogruppe;
            Umsatzsteuergruppe = srcAuftrag.Umsatzsteuergruppe;
            Umsatzsteuerbefreiungstext = srcAuftrag.Umsatzsteuerbefreiungstext;
            Versandart = srcAuftrag.Versandart;
            Lieferbedingung = srcAuftrag.Lieferbedingung;
            Zahlungsbedingung = srcAuftrag.Zahlungsbedingung;
            Bankverbindungstext = srcAuftrag.Bankverbindungstext;
            // The recipient view and the RechnungsanschriftID assigned further down both come from
            // the source. No fallback to AnschriftID is applied here.
            Rechnungsempfänger = srcAuftrag.Rechnungsempfänger;
            Auftragsrabatt = srcAuftrag.Auftragsrabatt;
            // Order, offer, invoice, delivery and Valuta dates restart at today instead of being
            // copied.
            Auftragsdatum = System.DateTime.Today;
            Lieferscheinnummer2 = 0;
            Anzahl_Rechnungen = srcAuftrag.Anzahl_Rechnungen;
            Anzahl_Auftragsbest = srcAuftrag.Anzahl_Auftragsbest;
            Anzahl_Lieferscheine = srcAuftrag.Anzahl_Lieferscheine;
            Anzahl_Angebote = srcAuftrag.Anzahl_Angebote;
            Auftragsbestätigungsnummer = 0;
            Rechnungsnummer = 0;
            Lieferscheinnummer = 0;
            Angebotsnummer = 0;
            Angebotsdatum = System.DateTime.Today;
            Rechnungsdatum = System.DateTime.Today;
            Lieferdatum = System.DateTime.Today;
            Valutadatum = System.DateTime.Today;
            ValutadatumJN = srcAuftrag.ValutadatumJN;
            LSPreisJN = srcAuftrag.LSPreisJN;
            ABPreisJN = srcAuftrag.ABPreisJN;
            // Auftragswert is copied through the indexer, so the new header starts with the
            // source's value.
            this["Auftragswert"] = srcAuftrag.Auftragswert;
            Kundengruppe = srcAuftrag.Kundengruppe;
            Rechnungsart = srcAuftrag.Rechnungsart;
            Verrechnungskonto = srcAuftrag.Verrechnungskonto;
            Verkaufsgebiet = srcAuftrag.Verkaufsgebiet;
            Sprache = srcAuftrag.Sprache;
            Bearbeiter = srcAuftrag.Bearbeiter;
            Skonto = srcAuftrag.Skonto;
            Barrabatt = srcAuftrag.Barrabatt;
            Abholrabatt = srcAuftrag.Abholrabatt;
            Zahlungsbetrag_Bar = srcAuftrag.Zahlungsbetrag_Bar;
            Zahlungsbetrag_Scheck = srcAuftrag.Zahlungsbetrag_Scheck;
            Retourgeld = srcAuftrag.Retourgeld;
            Bankeinzug = srcAuftrag.Bankeinzug;
            Nachname = srcAuftrag.Nachname;
            LetztesSpeicherdatum = System.DateTime.Now;
            // Belege is read from the configuration for the new Auftragsart rather than copied.
            // The print flags therefore follow the target order type, while ValutadatumJN and the
            // price flags above are copied from the source.
            this["Belege"] = ((KonfigurationItemView)FirmenStammdaten.Konfigurationen.Belege(Auftragsart)).Wert;
            UID_Nr = srcAuftrag.UID_Nr;
            Sofortdruck = srcAuftrag.Sofortdruck;
            VKPreisVorschlagen = srcAuftrag.VKPreisVorschlagen;
            Bezeichnung = srcAuftrag.Bezeichnung;
            FibuJN = srcAuftrag.FibuJN;
            FibuWert = srcAuftrag.FibuWert;
            FibuRechnungsnummer = srcAuftrag.FibuRechnungsnummer;
            FibuRechnungsdatum = srcAuftrag.FibuRechnungsdatum;
            Einleitungstext = srcAuftrag.Einleitungstext;
            HogastJN = srcAuftrag.HogastJN;
            BN_Preis = srcAuftrag.BN_Preis;
            VertreterAndruckenJN = srcAuftrag.VertreterAndruckenJN;
            ANPreisJN = srcAuftrag.ANPreisJN;
            ANSummeJN = srcAuftrag.ANSummeJN;
            // The source's id is copied without the DBNull or Guid.Empty fallback used by the
            // other constructors.
            RechnungsanschriftID = srcAuftrag.RechnungsanschriftID;
            AcceptChanges();
        }

        public KonstanteItemView Auftragsart
        {
            get { return (KonstanteItemView)this["Auftragsart"]; }
            set { this["Auftragsart"] = value; }
        }

        public KonstanteItemView Status
        {
            get { return (KonstanteItemView)this["Status"]; }
            set { this["Status"] = value; }
        }

        /// <summary>
        /// Read-only, because the customer view is only ever written by the constructors through
        /// this["KundenID"].
        /// </summary>
        public KontaktItemView Kunde
        {
            get { return (KontaktItemView)this["KundenID"]; }
        }

        public int Verwaltungsnummer
        {
            get { return (int)this["Verwaltungsnummer"]; }
            set { this["Verwaltungsnummer"] = value; }
        }

        public Guid VerwaltungsID
        {
            get { return (Guid)this["VerwaltungsID"]; }
            set { this["VerwaltungsID"] = value; }
        }

        public KonstanteItemView Bankverbindungstext
        {
            get { return (KonstanteItemView)this["Bankverbindungstext"]; }
            set { this["Bankverbindungstext"] = value; }
        }

        public string Anrede
        {
            get { return (string)this["Anrede"]; }
            set { this["Anrede"] = value; }
        }

        public string Zuname
        {
            get { return (string)this["Zuname"]; }
            set { this["Zuname"] = value; }
        }

        public string Vorname
        {
            get { return (string)this["Vorname"]; }
            set { this["Vorname"] = value; }
        }

        public string Strasse
        {
            get { return (string)this["Strasse"]; }
            set { this["Strasse"] = value; }
        }

        public string Land
        {
            get { return (string)this["Land"]; }
            set { this["Land"] = value; }
        }

        public string PLZ
        {
            get { return (string)this["PLZ"]; }
            set { this["PLZ"] = value; }
        }

        public string Ort
        {
            get { return (string)this["Ort"]; }
            set { this["Ort"] = value; }
        }

        public string Name2
        {
            get { return (string)this["Name2"]; }
            set { this["Name2"] = value; }
        }

        public string Name3
        {
            get { return (string)this["Name3"]; }
            set { this["Name3"] = value; }
        }

        /// <summary>
        /// The getter casts the column value directly to double. The constructors always store a
        /// double here.
        /// </summary>
        public double Auftragswert
        {
            get { return (double)this["Auftragswert"]; }
            set { this["Auftragswert"] = value; }
        }

        /// <summary>
        /// The setter replaces the price list and refreshes Währungskurs from the list's currency.
        /// It raises one state-changed event, and only when the price list actually changes.
        /// </summary>
        public KonstanteItemView Preisliste
        {
            get { return (KonstanteItemView)this["Preisliste"]; }
            set
            {
                // The old value is taken with "as", so a column that still holds a raw id or
                // DBNull gives null and never triggers an event.
                KonstanteItemView alt = this["Preisliste"] as KonstanteItemView;
                // Events are suspended while both columns change, so the two writes do not raise
                // separate notifications.
                SuspendEventStateChanged = true;
                this["Preisliste"] = value;
                // Währungen must already be set. Each constructor assigns it before its first
                // Preisliste write.
                PreislistenKonstanteView pl = new PreislistenKonstanteView(value, Währungen);
                this["Währungskurs"] = pl.Währung.Wert;
                SuspendEventStateChanged = false;
                // One event is raised after resuming, and only when an earlier price list existed
                // with a different ID. Setting the same list again, or setting the first list,
                // raises nothing.
                if (alt != null && alt.ID != value.ID)
                    RaiseEventStateChanged();
                return;
            }
        }

        public KonstanteItemView Erlöskontogruppe
        {
            get { return (KonstanteItemView)this["Erlöskontogruppe"]; }
            set { this["Erlöskontogruppe"] = value; }
        }

        public KonstanteItemView Umsatzsteuergruppe
        {
            get { return (KonstanteItemView)this["Umsatzsteuergruppe"]; }
            set { this["Umsatzsteuergruppe"] = value; }
        }

        public KonstanteItemView Umsatzsteuerbefreiungstext
        {
            get { return (KonstanteItemView)this["Umsatzsteuerbefreiungstext"]; }
            set { this["Umsatzsteuerbefreiungstext"] = value; }
        }

        public KonstanteItemView Versandart
        {
            get { return (KonstanteItemView)this["Versandart"]; }
            set { this["Versandart"] = value; }
        }

        public KonstanteItemView Lieferbedingung
        {
            get { return (KonstanteItemView)this["Lieferbedingung"]; }
            set { this["Lieferbedingung"] = value; }
        }

        public KonstanteItemView Zahlungsbedingung
        {
            get { return (KonstanteItemView)this["Zahlungsbedingung"]; }
            set { this["Zahlungsbedingung"] = value; }
        }

        public RechnungsanschriftItemView Rechnungsempfänger
        {
            get { return (RechnungsanschriftItemView)this["Rechnungsempfänger"]; }
            set { this["Rechnungsempfänger"] = value; }
        }

        /// <summary>
        /// Maps to the column RechnungsempfaengerID. The getter casts to Guid, so callers that may
        /// meet a DBNull column must test this["RechnungsempfaengerID"] first, as the constructors
        /// do.
        /// </summary>
        public Guid RechnungsanschriftID
        {
            get { return (Guid)this["RechnungsempfaengerID"]; }
            set { this["RechnungsempfaengerID"] = value; }
        }

        public double Auftragsrabatt
        {
            get { return (double)this["Auftragsrabatt"]; }
            set { this["Auftragsrabatt"] = value; }
        }

        public System.DateTime Auftragsdatum
        {
            get { return (System.DateTime)this["Auftragsdatum"]; }
            set { this["Auftragsdatum"] = value; }
        }

        public int Lieferscheinnummer2
        {
            get { return (int)this["Lieferscheinnummer2"]; }
            set { this["Lieferscheinnummer2"] = value; }
        }

        public System.DateTime Lieferdatum
        {
            get { return (System.DateTime)this["Lieferdatum"]; }
            set { this["Lieferdatum"] = value; }
        }

        public bool ValutadatumJN
        {
            get { return (bool)this["ValutadatumJN"]; }
            set { this["ValutadatumJN"] = value; }
        }

        public bool LSPreisJN
        {
            get { return (bool)this["LSPreisJN"]; }
            set { this["LSPreisJN"] = value; }
        }

        public bool ABPreisJN
        {
            get { return (bool)this["ABPreisJN"]; }
            set { this["ABPreisJN"] = value; }
        }

        public bool ANPreisJN
        {
            get { return (bool)this["ANPreisJN"]; }
            set { this["ANPreisJN"] = value; }
        }

        public bool ANSummeJN
        {
            get { return (bool)this["ANSummeJN"]; }
            set { this["ANSummeJN"] = value; }
        }

        public System.DateTime Valutadatum
        {
            get { return (System.DateTime)this["Valutadatum"]; }
            set { this["Valutadatum"] = value; }
        }

        public int Anzahl_Rechnungen
        {
            get { return (int)this["Anzahl_Rechnungen"]; }
            set { this["Anzahl_Rechnungen"] = value; }
        }

        public int Anzahl_Auftragsbest
        {
            get { return (int)this["Anzahl_Auftragsbest"]; }
            set { this["Anzahl_Auftragsbest"] = value; }
        }

        public int Anzahl_Lieferscheine
        {
            get { return (int)this["Anzahl_Lieferscheine"]; }
            set { this["Anzahl_Lieferscheine"] = value; }
        }

        public int Anzahl_Angebote
        {
            get { return (int)this["Anzahl_Angebote"]; }
            set { this["Anzahl_Angebote"] = value; }
        }

        public int Auftragsbestätigungsnummer
        {
            get { return (int)this["Auftragsbestätigungsnummer"]; }
            set { this["Auftragsbestätigungsnummer"] = value; }
        }

        public int Rechnungsnummer
        {
            get { return (int)this["Rechnungsnummer"]; }
            set { this["Rechnungsnummer"] = value; }
        }

        public System.DateTime Rechnungsdatum
        {
            get { return (System.DateTime)this["Rechnungsdatum"]; }
            set { this["Rechnungsdatum"] = value; }
        }

        public int Lieferscheinnummer
        {
            get { return (int)this["Lieferscheinnummer"]; }
            set { this["Lieferscheinnummer"] = value; }
        }

        public int Angebotsnummer
        {
            get { return (int)this["Angebotsnummer"]; }
            set { this["Angebotsnummer"] = value; }
        }

        public System.DateTime Angebotsdatum
        {
            get { return (System.DateTime)this["Angebotsdatum"]; }
            set { this["Angebotsdatum"] = value; }
        }

        /// <summary>
        /// Read-only string filled only by the Preisliste setter. It always reflects the price list
        /// that was last assigned.
        /// </summary>
        public string Währungskurs
        {
            get { return (string)this["Währungskurs"]; }
        }

        // Arbeitet nicht auf Tabellenspalten
        public KonstanteItemView Währung
        {
            // The currency is derived again on each call from the current Preisliste and
            // Währungen, so it cannot drift from the price list.
            get
            {
                PreislistenKonstanteView konst = (PreislistenKonstanteView)new PreislistenKonstanteView(Preisliste, Währungen);
                return konst.Währung;
            }
        }

        public KonstanteItemView Kundengruppe
        {
            get { return (KonstanteItemView)this["Kundengruppe"]; }
            set { this["Kundengruppe"] = value; }
        }

        public KonstanteItemView Rechnungsart
        {
            get { return (KonstanteItemView)this["Rechnungsart"]; }
            set { this["Rechnungsart"] = value; }
        }

        public int Verrechnungskonto
        {
            get { return (int)this["Verrechnungskonto"]; }
            set { this["Verrechnungskonto"] = value; }
        }

        public KonstanteItemView Verkaufsgebiet
        {
            get { return (KonstanteItemView)this["Verkaufsgebiet"]; }
            set { this["Verkaufsgebiet"] = value; }
        }

        public KonstanteItemView Sprache
        {
            get { return (KonstanteItemView)this["Sprache"]; }
            set { this["Sprache"] = value; }
        }

        public string Bearbeiter
        {
            get { return (string)this["Bearbeiter"]; }
            set { this["Bearbeiter"] = value; }
        }

        public double Skonto
        {
            get { return (double)this["Skonto"]; }
            set { this["Skonto"] = value; }
        }

        public double Barrabatt
        {
            get { return (double)this["Barrabatt"]; }
            set { this["Barrabatt"] = value; }
        }

        public double Abholrabatt
        {
            get { return (double)this["Abholrabatt"]; }
            set { this["Abholrabatt"] = value; }
        }

        public double Zahlungsbetrag_Bar
        {
            get { return (double)this["Zahlungsbetrag_Bar"]; }
            set { this["Zahlungsbetrag_Bar"] = value; }
        }

        public double Zahlungsbetrag_Scheck
        {
            get { return (double)this["Zahlungsbetrag_Scheck"]; }
            set { this["Zahlungsbetrag_Scheck"] = value; }
        }

        public double Retourgeld
        {
            get { return (double)this["Retourgeld"]; }
            set { this["Retourgeld"] = value; }
        }

        public double Bankeinzug
        {
            get { return (double)this["Bankeinzug"]; }
            set { this["Bankeinzug"] = value; }
        }

        public double Nachname
        {
            get { return (double)this["Nachname"]; }
            set { this["Nachname"] = value; }
        }

        public System.DateTime LetztesSpeicherdatum
        {
            get { return (System.DateTime)this["LetztesSpeicherdatum"]; }
            set { this["LetztesSpeicherdatum"] = value; }
        }

        /// <summary>
        /// The property name and the column name differ in case: the column is UID_NR.
        /// </summary>
        public string UID_Nr
        {
            get { return (string)this["UID_NR"]; }
            set { this["UID_NR"] = value; }
        }

        /// <summary>
        /// Print flags are stored at fixed positions of the Belege string: AB at index 0, LS at
        /// index 1 and RE at index 2.
        /// </summary>
        public bool AB_Drucken
        {
            get { return GetBelegString(0); }
            set { SetBelegString(0, value); }
        }

        public bool LS_Drucken
        {
            get { return GetBelegString(1); }
            set { SetBelegString(1, value); }
        }

        public bool RE_Drucken
        {
            get { return GetBelegString(2); }
            set { SetBelegString(2, value); }
        }

        public bool Sofortdruck
        {
            get { return (bool)this["Sofortdruck"]; }
            set { this["Sofortdruck"] = value; }
        }

        public bool VKPreisVorschlagen
        {
            get { return (bool)this["VKPreisVorschlagen"]; }
            set { this["VKPreisVorschlagen"] = value; }
        }

        public string Bezeichnung
        {
            get { return (string)this["Bezeichnung"]; }
            set { this["Bezeichnung"] = value; }
        }

        /// <summary>
        /// The four Fibu properties tolerate tables without their columns. Reading returns false, 0
        /// or 1901-01-01, and writing is silently skipped when the column is absent.
        /// </summary>
        public bool FibuJN
        {
            get { return ColumnExists("FibuJN") ? Convert.ToBoolean(this["FibuJN"]) : false; }
            set { if(ColumnExists("FibuJN")) this["FibuJN"] = value; }
        }

        public double FibuWert
        {
            get { return ColumnExists("FibuWert") ? Convert.ToDouble(this["FibuWert"]) : 0; }
            set { if(ColumnExists("FibuWert")) this["FibuWert"] = value; }
        }

        /// <summary>
        /// The column is named FibuReNr, not after the property.
        /// </summary>
        public int FibuRechnungsnummer
        {
            get { return ColumnExists("FibuReNr") ? Convert.ToInt32(this["FibuReNr"]) : 0; }
            set { if(ColumnExists("FibuReNr")) this["FibuReNr"] = value; }
        }

        /// <summary>
        /// The column is named FibuReDatum. The fallback date matches the value the constructors
        /// assign for new headers.
        /// </summary>
        public System.DateTime FibuRechnungsdatum
        {
            get { return ColumnExists("FibuReDatum") ? Convert.ToDateTime(this["FibuReDatum"]) : new System.DateTime(1901, 01, 01); }
            set { if(ColumnExists("FibuReDatum")) this["FibuReDatum"] = value; }
        }

        public string Einleitungstext
        {
            get { return (string)this["Einleitungstext"]; }
            set { this["Einleitungstext"] = value; }
        }

        /// <summary>
        /// Convert.ToBoolean accepts a bool or a numeric column value. Unlike BN_Preis, there is no
        /// DBNull check here.
        /// </summary>
        public bool HogastJN
        {
            get { return Convert.ToBoolean(this["HogastJN"]); }
            set { this["HogastJN"] = value; }
        }

        /// <summary>
        /// A DBNull column reads as false. Otherwise the value is converted, so numeric storage
        /// such as 0 or 1 also works.
        /// </summary>
        public bool BN_Preis
        {
            get
            {
                if(this["BN_Preis"] == System.DBNull.Value)
                { return false; }
                else { return Convert.ToBoolean(this["BN_Preis"]); }
            }
            set { this["BN_Preis"] = value; }
        }

        public bool VertreterAndruckenJN
        {
            get { return (bool)this["VertreterAndruckenJN"]; }
            set { this["VertreterAndruckenJN"] = value; }
        }

        /// <summary>
        /// Reads one flag character from Belege. An index at or past the end of the string throws
        /// IndexOutOfRangeException.
        /// </summary>
        private bool GetBelegString(int iIndex)
        {
            char wert = ((string)this["Belege"])[iIndex];
            // Only J, j, Y and y count as true, and any other character reads as false. For
            // example, Belege "JNy" gives AB true, LS false and RE true.
            return wert == 'J' || wert == 'j' || wert == 'Y' || wert == 'y';
        }

        /// <summary>
        /// Writes one flag back as 'J' or 'N' while keeping the other positions.
        /// </summary>
        private void SetBelegString(int iIndex, bool value)
        {
            // Returns early when the flag already has the requested value, so the column is not
            // rewritten. An existing 'y' is not normalised to 'J' in that case.
            if(GetBelegString(iIndex) == value)
                return;
            char[] Belege = ((string)this["Belege"]).ToCharArray();
            // For example, setting LS_Drucken to true on "JNJ" changes index 1 and stores "JJJ".
            Belege[iIndex] = value ? 'J' : 'N';
            this["Belege"] = new string(Belege);
        }
    }
}
