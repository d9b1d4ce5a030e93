/*
 * Turns an order header and its positions into printed documents (order confirmation, delivery
 * note, single invoice and combined invoice) and moves the header's numeric status forward after
 * each one. Each public ...Erstellen method first checks the status against the stage it would
 * reach and gives the header a document number if it has none. It then calls a private Create_*
 * builder, which assembles header lines, address blocks, tax and gross lists and position XML into
 * a command whose ExecuteScalar returns the document GUID, and finally saves the header through
 * Update. Invoicing also posts follow-up data: a single invoice through AuftragAbschluss, and a
 * combined invoice through a transaction that rewrites the journal, customer account, open item,
 * customer info and commission rows for its invoice number. Update numbers a header before saving
 * it, and New fills this object with a copy of another header.
 */
using System;
using System.Data;
using System.Globalization;
using System.Xml;
using System.Collections;
using System.Runtime.InteropServices;
using DAL;
using DAL.Common;
using DAL.Stammdaten;
using DAL.Auftrag.DBAL;
using DAL.Kontakt;
using DAL.Konfiguration;
using DAL.Konstante;
using DBAL;
using DBAL.SQL.Client;
using DAL.Rechnungsanschrift;
using DAL.Lagerbuchhaltung;

namespace DAL.Auftrag
{
	/// <summary>
	/// Verwendung (Verwaltung) von Aufträgen - Auftragskopf.
	/// </summary>
	public class AuftragKopfzeile : Kopfzeile
	{
		/// <summary>
		/// Verwendung (Verwaltung) von Aufträgen - Auftragskopf.
		/// </summary>
		/// <param name="FirmenStammdaten">Stammdaten</param>
		/// <param name="VomArchiv">wenn z.b. die Nummer des Archivs geraten wird</param>
		public AuftragKopfzeile(FirmenStammdaten FirmenStammdaten, bool VomArchiv):base(FirmenStammdaten, VomArchiv ? Kopfzeilenart.Archiv : Kopfzeilenart.Aktiviert)
		{
			// The constructor only forwards to the base class, where the VomArchiv flag picks the
			// archive header kind instead of the active one, so the same class serves both stores.
			;
		}

		#region Belege erstellen
		/// <summary>
		/// Erstellt eine Auftragsbestätigung und verarbeitet den Auftrag entsprechend.
		/// </summary>
		/// <param name="bMitPreis"></param>
		/// <param name="bMitSumme"></param>
		/// <returns>GUID des Beleges / Guid.Empty falls nichts gedruckt worden ist.</returns>
		public Guid AuftragsbestätigungErstellen(bool bMitPreis, bool bMitSumme)
		{
			// An empty header returns Guid.Empty without touching the database, which callers read
			// as "nothing printed".
			if(Empty) return Guid.Empty;

			KopfzeileItem kz = this;
			// Status numbers are compared as an ordered scale. Once the header has reached the
			// confirmation-printed stage or any later one, no new confirmation is produced and
			// Guid.Empty is returned before anything changes.
			if(kz.Status.Nummer >= FirmenStammdaten.Programmsteuerkonstanten.Auftragsbestätigung_gedruckt.Nummer) return Guid.Empty;

			// A number is drawn only while none is set, so a header that already carries a
			// confirmation number keeps it for every later print.
			if(kz.Auftragsbestätigungsnummer == 0)
			{
				// When the project switch for confirmation numbering contains the given marker
				// text, the confirmation takes over the order number. Otherwise the next number of
				// the confirmation series is fetched.
				if(FirmenStammdaten.Projektschalter(ProjektschalterID.AB_wie_AuftragsNr).IndexOf("VELNOLOR") != -1)
				{
					kz.Auftragsbestätigungsnummer = kz.Verwaltungsnummer;
				}
				else
				{
					kz.Auftragsbestätigungsnummer = GetBelegnummer(FirmenStammdaten, Belegart.AB);
				}
			}

			// The document is built before the flag and status change, so if
			// Create_Auftragsbestätigung throws, the header keeps its previous state and is not
			// saved.
			Guid rtn =  Create_Auftragsbestätigung(bMitPreis, bMitSumme);

			// Clears the print request. Status is only raised here, never lowered, so a header
			// already at a later stage keeps that stage.
			kz.AB_Drucken = false;
			if(kz.Status.Nummer < FirmenStammdaten.Programmsteuerkonstanten.Auftragsbestätigung_gedruckt.Nummer)
				kz.Status = FirmenStammdaten.Programmsteuerkonstanten.Auftragsbestätigung_gedruckt;
			// A header without an administration GUID gets a fresh one, so every header saved here
			// has a non-empty VerwaltungsID.
			if(kz.VerwaltungsID == Guid.Empty) kz.VerwaltungsID = Guid.NewGuid();
			// A header marked deleted in memory is not written back, but the document GUID is
			// still returned.
			if(((DALStateItem)kz).ItemState != DALItemState.Deleted)
				Update();

			return rtn;
		}
		/// <summary>
		/// Erstellt einen Lieferschein und verarbeitet den Auftrag entsprechend.
		/// </summary>
		/// <param name="bMitPreis"></param>
		/// <param name="bMitSumme"></param>
		/// <returns>GUID des Beleges / Guid.Empty falls nichts gedruckt worden ist.</returns>
		public Guid LieferscheinErstellen(bool bMitPreis, bool bMitSumme)
		{
			if(Empty) return Guid.Empty;

			KopfzeileItem kz = this;
			// Uses the same ordered status check as the confirmation, against the
			// delivery-note-printed stage.
			if(kz.Status.Nummer >= FirmenStammdaten.Programmsteuerkonstanten.Lieferschein_gedruckt.Nummer) return Guid.Empty;

			// No project switch applies here: an unnumbered header takes the next number from the
			// delivery note series.
			if(kz.Lieferscheinnummer == 0)
				kz.Lieferscheinnummer = GetBelegnummer(FirmenStammdaten, Belegart.Lieferschein);

			// For forwarding orders the delivery note number is also copied into the forwarding
			// header data, so both carry the same number. A zero number is not copied.
			if(Spedition)
				if(kz.Lieferscheinnummer > 0)
				{
					SpeditionKopfDatenItem ts = SpeditionKopfDaten;
					ts.Lieferscheinnummer = kz.Lieferscheinnummer;
				}

			// As with the confirmation, the document is created first, and the flag, status and
			// save follow only if creation succeeded.
			Guid rtn = Create_Lieferschein(bMitPreis, bMitSumme);

			kz.LS_Drucken = false;
			if(kz.Status.Nummer < FirmenStammdaten.Programmsteuerkonstanten.Lieferschein_gedruckt.Nummer)
				kz.Status = FirmenStammdaten.Programmsteuerkonstanten.Lieferschein_gedruckt;
			if(kz.VerwaltungsID == Guid.Empty) kz.VerwaltungsID = Guid.NewGuid();

			if(((DALStateItem)kz).ItemState != DALItemState.Deleted)
				Update();

			return rtn;
		}
		/// <summary>
		/// Erstellt eine Einzelrechnung und verarbeitet den Auftrag entsprechend.
		/// </summary>
		/// <param name="Rechnungsdatum"></param>
		/// <returns>GUID des Beleges / Guid.Empty falls nichts gedruckt worden ist.</returns>
		public Guid EinzelRechnungErstellen(DateTime Rechnungsdatum)
		{
			// Convenience overload that drops the match code and invoice number reported by the
			// full overload.
			string s = ""; int i = 0;
			return EinzelRechnungErstellen(Rechnungsdatum, out s, out i);
		}
		/// <summary>
		/// Erstellt eine Einzelrechnung und verarbeitet den Auftrag entsprechend.
		/// </summary>
		/// <param name="Rechnungsdatum"></param>
		/// <param name="REMatchCode"></param>
		/// <param name="Rechnungsnummer"></param>
		/// <returns>GUID des Beleges / Guid.Empty falls nichts gedruckt worden ist.</returns>
		public Guid EinzelRechnungErstellen(DateTime Rechnungsdatum, out string REMatchCode, out int Rechnungsnummer)
		{
			// These out values are what callers see when no invoice is produced: an all-Z match
			// code and number 0.
			REMatchCode = "ZZZZZZZZZZZZZZZ";
			Rechnungsnummer = 0;
			if(Empty) return Guid.Empty;

			KopfzeileItem kz = this;
			// This return comes before any change, so neither the invoice date nor the status of
			// such a header is touched.
			if(kz.Auftragsart.Nummer == 5) return Guid.Empty; // Angebot
			if(kz.Status.Nummer >= FirmenStammdaten.Programmsteuerkonstanten.Rechnung_gedruckt.Nummer) return Guid.Empty;

			kz.Rechnungsdatum = Rechnungsdatum;
			// For cash sales the delivery date overrides the requested invoice date, both on the
			// header and in the local value handed to Create_Rechnung, so the printed date and the
			// stored date agree.
			if(kz.Auftragsart.Nummer == 4) // Barverkauf
			{
				kz.Rechnungsdatum = kz.Lieferdatum;
				Rechnungsdatum = kz.Lieferdatum;
			}

			// The header's current number goes in by ref. Create_Rechnung keeps a non-zero number
			// unless the project marker forces the order number, draws a new one for zero, and the
			// final number is written back to the header afterwards.
			Rechnungsnummer = kz.Rechnungsnummer;
			Guid g = Create_Rechnung(ref Rechnungsnummer, Rechnungsdatum, out REMatchCode);
			kz.Rechnungsnummer = Rechnungsnummer;
			kz.RE_Drucken = false;
			kz.Status = FirmenStammdaten.Programmsteuerkonstanten.Rechnung_gedruckt;
			if(kz.VerwaltungsID == Guid.Empty) kz.VerwaltungsID = Guid.NewGuid();

			// AuftragAbschluss writes the customer info entry, moves the status on to the
			// journal-created stage and saves the header itself. The Update below then saves once
			// more unless the header is marked deleted.
			this.AuftragAbschluss();

			if(((DALStateItem)kz).ItemState != DALItemState.Deleted)
	            Update();

			return g;
		}
		/// <summary>
		/// Erstellt eine Sammelrechnung und verarbeitet die Aufträge entsprechend.
		/// </summary>
		/// <param name="FirmenStammdaten"></param>
		/// <param name="Kopfzeilen"></param>
		/// <returns>GUID der Sammelrechnung / Guid.Empty falls nichts gedruckt worden ist.</returns>
		public static Guid SammelrechnungErstellen(DAL.Stammdaten.FirmenStammdaten FirmenStammdaten, DateTime Rechnungsdatum, ArrayList Kopfzeilen, int Rechnungart, out string REMatchCode, out int Rechnungsnummer)
		{
			// Combined and monthly invoices share one implementation: this name takes the same
			// arguments and returns the same result as MonatsrechnungErstellen.
			return MonatsrechnungErstellen(FirmenStammdaten, Rechnungsdatum, Kopfzeilen, Rechnungart, out REMatchCode, out Rechnungsnummer);
		}
		/// <summary>
		/// Erstellt eine Monatsrechnung und verarbeitet den Auftrag entsprechend.
		/// </summary>
		/// <param name="FirmenStammdaten"></param>
		/// <param name="Kopfzeilen"></param>
		/// <returns>GUID der Monatsrechnung / Guid.Empty falls nichts gedruckt worden ist.</returns>
		public static Guid MonatsrechnungErstellen(DAL.Stammdaten.FirmenStammdaten FirmenStammdaten, DateTime Rechnungsdatum, ArrayList Kopfzeilen, int Rechnungart, out string REMatchCode, out int Rechnungsnummer)
		{
			// These out values stand until the documents are created. Rechnungsnummer is reused as
			// the running number and finally holds the number of the combined invoice.
			REMatchCode = "ZZZZZZZZZZZZZZZ";
			Rechnungsnummer = 0;
			//Update Rechnungsjournal Sammelrechnung
			Guid RechnungsjournalID = Guid.NewGuid();
			// These locals collect the values for the journal, account and open-item rows. Several
			// are fixed and written as such: a blank status, payment and credit of 0, truck code
			// "0", weight and truck value 0.
			string Status = " ";
			int _Belegnummer = Rechnungsnummer;
			DateTime _Rechnungsdatum = Rechnungsdatum;
			Guid KundenID = Guid.Empty;
			int KundenNummer = 0;
			Guid WährungID = Guid.Empty;
			string WährungsKurs = "";
			double USTBetrag = 0;
			double AlleBruttoBetrag = 0;
			Guid RechnungsartID = Guid.Empty;
			Guid ZahlungsbedingungID = Guid.Empty;
			DateTime Bezahltam = DateTime.Now;
			double Zahlung = 0;
			double Skonto = 0;
			double Barrabatt = 0;
			double Abholrabatt = 0;
			double Zahlungsbetrag_Bar = 0;
			double Zahlungsbetrag_Scheck = 0;
			double Kredit = 0;
			double Bankeinzug = 0;
			string Bearbeiter = "";
			double Nachname = 0;
			double Retourgeld = 0;
			Guid AuftragsartID = Guid.Empty;
			DateTime Faellig = DateTime.Now;
			string LKWCode = "0";
			double Gewicht = 0;
			double LKWWert = 0;
			string AuftragstextGruppiert = "";
			int AnzahlAufträge = 0;

			// The stock posting mode comes from the configuration switch for booking stock at
			// delivery-note print and is passed unchanged to AuftragVerbuchen for each header.
			bool isLiefermengeIstMenge = FirmenStammdaten.Konfigurationen.LagerabbuchungBeiLSDruck.Value;
			LagerbewegungVerbuchen Art = new LagerbewegungVerbuchen(FirmenStammdaten);

			// First pass: tax, gross, discounts and payment amounts are summed over all headers.
			// Fields that are not summed (customer, types, currency, processor, payment terms, due
			// date) are overwritten on each pass, so the last header's values win.
			foreach(AuftragKopfzeile a in Kopfzeilen)
			{
				KopfzeileItem kz = a;
				// After the loop this holds the last header's invoice number.
				// Create_Sammelrechnung keeps it if it is non-zero and otherwise draws a new one.
				Rechnungsnummer = kz.Rechnungsnummer;

				AnzahlAufträge++;

				double Nettopreis = 0;
				double UstPreis = 0;
				double BruttoPreis = 0;

				// Net value on delivered quantities, then the order discount: a negative
				// Auftragsrabatt is a percentage, a positive one an amount. Example: net 200 with
				// discount -10 gives 200 * 90 / 100 = 180.
				Nettopreis = a.NettoAuftragswert(Berechnungsgrundlage.Liefermenge);
				if(kz.Auftragsrabatt < 0)
				{
					Nettopreis = Nettopreis * (100d + kz.Auftragsrabatt) / 100d;
				}
				else
				{
					if(kz.BN_Preis) // Preis mit USt
					{
						// With gross prices the amount discount is converted to net using the
						// first tax rate only. Example: discount 12 at rate 20 removes 12 * 100 /
						// 120 = 10. Without tax positions, or with net prices, the amount is
						// subtracted as it is.
						USTPosition[] ustp = a.USTPositionen(Berechnungsgrundlage.Liefermenge);
						if(ustp.Length > 0)
						{
							Nettopreis -= kz.Auftragsrabatt * 100 / (100 + ustp[0].Umsatzsteuer);
						}
						else
						{
							Nettopreis -= kz.Auftragsrabatt;
						}
					}
					else
					{
						Nettopreis -= kz.Auftragsrabatt;
					}
				}
				UstPreis = a.USTBetrag(Berechnungsgrundlage.Liefermenge);
				// Gross per header is the discounted net plus the tax amount as USTBetrag returns
				// it; the tax is not recomputed from the discounted net here.
				BruttoPreis = Nettopreis + UstPreis;

				RechnungsartID = kz.Rechnungsart.ID;
				KundenID = kz.Kunde.ID;
				KundenNummer = kz.Kunde.Nummer;
				AuftragsartID = kz.Auftragsart.ID;
				WährungID = kz.Währung.ID;

				USTBetrag += UstPreis;
				AlleBruttoBetrag += BruttoPreis;

				// TimeSpan(24, 0, 0, 0) means 24 days, not 24 hours, so the paid-on date lies 24
				// days before the header's invoice date.
				Bezahltam = kz.Rechnungsdatum - new TimeSpan(24, 0, 0, 0);
				Zahlung = 0;
				Skonto += kz.Skonto;
				Barrabatt += kz.Barrabatt;
				Abholrabatt += kz.Abholrabatt;
				Zahlungsbetrag_Bar += kz.Zahlungsbetrag_Bar;
				Zahlungsbetrag_Scheck += kz.Zahlungsbetrag_Scheck;
				Bankeinzug += kz.Bankeinzug;
				Bearbeiter = kz.Bearbeiter;
				Nachname = kz.Nachname;
				Retourgeld += kz.Retourgeld;
				ZahlungsbedingungID = kz.Zahlungsbedingung.ID;
				// Due date: the value date when it is switched on, otherwise the invoice date,
				// plus the third day count of the payment terms.
				Faellig = (kz.ValutadatumJN ? kz.Valutadatum : kz.Rechnungsdatum).AddDays(new ZahlungsbedingungItemView(kz.Zahlungsbedingung).Tage3);

				// The grouping text is built from the first header only: order type name, a
				// semicolon, then surname and first name trimmed together. The check below keeps
				// it at 50 characters at most.
				if(AuftragstextGruppiert == "")
				{
					AuftragstextGruppiert = kz.Auftragsart.Bezeichnung + ";" + (kz.Zuname + " " + kz.Vorname).Trim();
				}
				if(AuftragstextGruppiert.Length > 50) AuftragstextGruppiert = AuftragstextGruppiert.Substring(0, 50);

				// The currency rate string comes from the first header that has a non-empty one.
				if(WährungsKurs == "") WährungsKurs = kz.Währungskurs;

				if(RechnungsartID == Guid.Empty) RechnungsartID = kz.Rechnungsart.ID;
			}

			Guid jeid = Create_Sammelrechnung(ref Rechnungsnummer, Kopfzeilen, Rechnungart, Rechnungsdatum);
			// ^ Rg Datum der 1. Kopfzeile wird nicht verwendet bei Sammel-/Monat-Rg.
			// Werden ja auch nicht je Kopfzeile gedruckt.

			_Belegnummer = Rechnungsnummer;
			// The combined document is built and stored before any header is touched, so a failure
			// here leaves all headers unchanged. Rechnungsnummer comes back holding the number
			// actually used.
			_Rechnungsdatum = Rechnungsdatum;
			// Second pass: each header gets the shared invoice date and number and the
			// invoice-printed stage, is saved unless it is deleted, and has its stock movements
			// posted.
			foreach(AuftragKopfzeile a in Kopfzeilen)
			{
				KopfzeileItem kz = a;
				kz.Rechnungsdatum = Rechnungsdatum;
				kz.Rechnungsnummer = Rechnungsnummer;
				kz.RE_Drucken = false;
				kz.Status = FirmenStammdaten.Programmsteuerkonstanten.Rechnung_gedruckt;
				if(kz.VerwaltungsID == Guid.Empty) kz.VerwaltungsID = Guid.NewGuid();

				if(((DALStateItem)kz).ItemState != DALItemState.Deleted)
					a.Update();

				// Stock posting happens per header here, before the transaction below begins.
				Art.AuftragVerbuchen(a, isLiefermengeIstMenge);
			}

			// The transaction covers only the five journal writes below. Header saves and stock
			// postings done above are not part of it and are not reversed by the rollback.
			IDbTransaction transact = FirmenStammdaten.Database.ServerConnection.BeginTransaction();

			try
			{
				//Rechnungsjournal
				Create_Rechnungsjournaleintrag(FirmenStammdaten, transact,
							RechnungsjournalID,
							Status,
							_Belegnummer,
							_Rechnungsdatum,
							KundenID,
							WährungID,
							USTBetrag,
							AlleBruttoBetrag,
							AuftragsartID,
							Bezahltam,
							Zahlung,
							Skonto,
							Barrabatt,
							Abholrabatt,
							Zahlungsbetrag_Bar,
							Zahlungsbetrag_Scheck,
							Kredit,
							Bankeinzug,
							Bearbeiter,
							Nachname,
							Retourgeld,
							ZahlungsbedingungID,
							Faellig,
							LKWCode,
							Gewicht,
							LKWWert);

				// The customer account row uses the customer number as account number. It debits
				// the combined gross total, stores the same total as order value, and credits the
				// payment, which is 0 here.
				Create_Kundenkonten(FirmenStammdaten, transact,
								KundenNummer,
								_Rechnungsdatum,
								_Belegnummer,
								AuftragsartID,
								AuftragstextGruppiert,
								WährungID,
								AlleBruttoBetrag,
								WährungsKurs,
								AlleBruttoBetrag,
								Zahlung);

				// The open item mirrors the account row and adds the invoice date as paid date, a
				// payment of 0, a dunning count of 0 and the due date from the first pass.
				Create_OffenePosten(FirmenStammdaten, transact,
								KundenNummer,
								_Rechnungsdatum,
								_Belegnummer,
								AuftragsartID,
								AuftragstextGruppiert,
								WährungID,
								AlleBruttoBetrag,
								WährungsKurs,
								AlleBruttoBetrag,
								Zahlung,
								_Rechnungsdatum,
								Zahlung,
								0,
								Faellig);

				// The currency text passed on is the first three characters of the rate string.
				// That string must hold at least three characters, or Substring throws and the
				// journal writes roll back.
				Create_KundenInfo(FirmenStammdaten, transact, 
							KundenID,
							_Belegnummer,
							_Rechnungsdatum,
							WährungsKurs.Substring(0, 3),
							AuftragsartID,
							RechnungsartID);

				// The commission query selects orders by invoice number, so it depends on the
				// second pass having saved every header with the shared number.
				Create_Provisionen(FirmenStammdaten, transact,
								KundenID,
								_Belegnummer,
								_Rechnungsdatum,
								WährungID);

				// Only after the commit is the status raised to journal-created and saved. If the
				// transaction fails, the headers stay at the invoice-printed stage.
				transact.Commit();

				foreach(AuftragKopfzeile a in Kopfzeilen)
				{
					KopfzeileItem kz = a;
					kz.Status = FirmenStammdaten.Programmsteuerkonstanten.RechnungsJournalsatz_erstellt;

					if(((DALStateItem)kz).ItemState != DALItemState.Deleted)
						a.Update();
				}
			}
			catch
			{
				// Any exception from the journal writes rolls them back and is rethrown unchanged
				// to the caller.
				transact.Rollback();
				throw;
			}

			// The returned GUID identifies the combined document, not a journal row.
			return jeid;
		}

		/// <summary>
		/// Writes one journal row inside the caller's transaction. The invoice number is formatted
		/// into the delete text, while the insert binds all its values as named parameters.
		/// </summary>
		private static void Create_Rechnungsjournaleintrag(FirmenStammdaten FirmenStammdaten, IDbTransaction transact,
								Guid _rejournalid, 
								string _status, 
								int _rechnungsnummer, 
								DateTime _rechnungsdatum, 
								Guid _kundenid, 
								Guid _waehrung,
								double _ustbetrag,
								double _bruttobetrag,
								Guid _rechnungsart,
								DateTime _bezahltam,
								double _zahlung,
								double _skonto,
								double _barrabatt,
								double _abholrabatt,
								double _zahlungsbetrag_bar,
								double _zahlungsbetrag_scheck,
								double _kredit,
								double _bankeinzug,
								string _bearbeiter,
								double _nachname,
								double _retourgeld,
								Guid _zahlungsbedingung,
								DateTime _faellig,
								string _lkwcode,
								double _gewicht,
								double _lkwwert)
		{
			// bestehendes _rechnungsnummer löschen - für den Fall, dass sie erneut verbucht wird
			string del = "DELETE FROM $RECHNUNGSJOURNAL$ WHERE Rechnungsnummer=" + Convert.ToString(_rechnungsnummer);
			// $...$ placeholders are replaced with the configured table names before execution;
			// every statement in this file goes through this replacement.
			del = FirmenStammdaten.Tabellennamen.ReplaceTablenames(del);
			FirmenStammdaten.Database.ExecuteSQLQuery(del, transact);

			// Rechnungsjournal
			SqlCommand rejourn = new SqlCommand();
			rejourn.Connection = (IDbConnection)FirmenStammdaten.Database.ServerConnection;
			rejourn.CommandTimeout = 300;
			// On a connection with a pending local transaction, SqlClient requires each command to
			// be enlisted in that transaction, so every command here receives transact.
			rejourn.Transaction = transact;
			rejourn.CommandText = "INSERT INTO $RECHNUNGSJOURNAL$ (ID,Status,Rechnungsnummer,Rechnungsdatum,KundenID,USTBetrag,Bruttowert,Währung,Rechnungsart,BezahltAm,Zahlung,Skonto,BarRabatt,Abholrabatt,Zahlungsbetrag_Bar,Zahlungsbetrag_Scheck,Kredit,Bankeinzug,Bearbeiter,Nachname,Retourgeld,Zahlungsbedingung,Fällig,LKWCode,Gewicht,LKWWert)VALUES(@ID,@Status,@Rechnungsnummer,@Rechnungsdatum,@KundenID,@USTBetrag,@Bruttowert,@Währung,@Rechnungsart,@BezahltAm,@Zahlung,@Skonto,@BarRabatt,@Abholrabatt,@Zahlungsbetrag_Bar,@Zahlungsbetrag_Scheck,@Kredit,@Bankeinzug,@Bearbeiter,@Nachname,@Retourgeld,@Zahlungsbedingung,@Fällig,@LKWCode,@Gewicht,@LKWWert)";
			rejourn.CommandText = FirmenStammdaten.Tabellennamen.ReplaceTablenames(rejourn.CommandText);
			rejourn.Parameters.Clear();
			rejourn.Parameters.Add(new SqlParameter("@ID", _rejournalid));
			rejourn.Parameters.Add(new SqlParameter("@Status", _status));
			rejourn.Parameters.Add(new SqlParameter("@Rechnungsnummer", _rechnungsnummer));
			rejourn.Parameters.Add(new SqlParameter("@Rechnungsdatum", _rechnungsdatum));
			rejourn.Parameters.Add(new SqlParameter("@KundenID", _kundenid));
			rejourn.Parameters.Add(new SqlParameter("@USTBetrag", _ustbetrag));
			rejourn.Parameters.Add(new SqlParameter("@Bruttowert", _bruttobetrag));
			rejourn.Parameters.Add(new SqlParameter("@Währung", _waehrung));
			rejourn.Parameters.Add(new SqlParameter("@Rechnungsart", _rechnungsart));
			rejourn.Parameters.Add(new SqlParameter("@BezahltAm", _bezahltam));
			rejourn.Parameters.Add(new SqlParameter("@Zahlung", _zahlung));
			rejourn.Parameters.Add(new SqlParameter("@Skonto", _skonto));
			rejourn.Parameters.Add(new SqlParameter("@BarRabatt", _barrabatt));
			rejourn.Parameters.Add(new SqlParameter("@Abholrabatt", _abholrabatt));
			rejourn.Parameters.Add(new SqlParameter("@Zahlungsbetrag_Bar", _zahlungsbetrag_bar));
			rejourn.Parameters.Add(new SqlParameter("@Zahlungsbetrag_Scheck", _zahlungsbetrag_scheck));
			rejourn.Parameters.Add(new SqlParameter("@Kredit", _kredit));
			rejourn.Parameters.Add(new SqlParameter("@Bankeinzug", _bankeinzug));
			rejourn.Parameters.Add(new SqlParameter("@Bearbeiter", _bearbeiter));
			rejourn.Parameters.Add(new SqlParameter("@Nachname", _nachname));
			rejourn.Parameters.Add(new SqlParameter("@Retourgeld", _retourgeld));
			rejourn.Parameters.Add(new SqlParameter("@Zahlungsbedingung", _zahlungsbedingung));
			rejourn.Parameters.Add(new SqlParameter("@Fällig", _faellig));
			rejourn.Parameters.Add(new SqlParameter("@LKWCode", _lkwcode));
			rejourn.Parameters.Add(new SqlParameter("@Gewicht", _gewicht));
			rejourn.Parameters.Add(new SqlParameter("@LKWWert", _lkwwert));

			// Values are matched to columns through the parameter names, so the order of the Add
			// calls does not have to follow the column list.
			rejourn.ExecuteNonQuery();
		}

		/// <summary>
		/// Posts one customer account row with a fresh GUID as ID, in the caller's transaction,
		/// after removing rows with the same document number.
		/// </summary>
		private static void Create_Kundenkonten(FirmenStammdaten FirmenStammdaten, IDbTransaction transact,
								int Konto,
								DateTime Beleg_Datum,
								int Beleg_Nummer,
								Guid AuftragsartID,
								string Text,
								Guid WährungID,
								double Auftragswert,
								string Kurs,
								double Soll,
								double Haben)
		{
			// bestehendes Beleg_Nummer löschen - für den Fall, dass sie erneut verbucht wird
			string del = "DELETE FROM $KUNDENKONTEN$ WHERE Beleg_Nummer=" + Convert.ToString(Beleg_Nummer);
			del = FirmenStammdaten.Tabellennamen.ReplaceTablenames(del);
			FirmenStammdaten.Database.ExecuteSQLQuery(del, transact);

			// Kundenkonten
			SqlCommand keo = new SqlCommand();
			keo.Connection = (IDbConnection)FirmenStammdaten.Database.ServerConnection;
			keo.CommandTimeout = 300;
			keo.Transaction = transact;
			keo.CommandText = "INSERT INTO $KUNDENKONTEN$ (ID,Konto,Beleg_Datum,Beleg_Nummer,AuftragsartID,Text,WährungID,Auftragswert,Kurs,Soll,Haben)VALUES(@ID,@Konto,@Beleg_Datum,@Beleg_Nummer,@AuftragsartID,@Text,@WährungID,@Auftragswert,@Kurs,@Soll,@Haben)";
			keo.CommandText = FirmenStammdaten.Tabellennamen.ReplaceTablenames(keo.CommandText);
			keo.Parameters.Clear();
			Guid _kkrechnungid = Guid.NewGuid();
			keo.Parameters.Add(new SqlParameter("@ID", _kkrechnungid));
			keo.Parameters.Add(new SqlParameter("@Konto", Konto));
			keo.Parameters.Add(new SqlParameter("@Beleg_Datum", Beleg_Datum));
			keo.Parameters.Add(new SqlParameter("@Beleg_Nummer", Beleg_Nummer));
			keo.Parameters.Add(new SqlParameter("@AuftragsartID", AuftragsartID));
			// Text is cut to 50 characters before binding, the same limit the caller already
			// applies to its grouping text.
			if(Text.Length > 50)
			{
				keo.Parameters.Add(new SqlParameter("@Text", Text.Substring(0,50)));
			}
			else
			{
				keo.Parameters.Add(new SqlParameter("@Text", Text));
			}
			keo.Parameters.Add(new SqlParameter("@WährungID", WährungID));
			keo.Parameters.Add(new SqlParameter("@Auftragswert", Auftragswert));
			keo.Parameters.Add(new SqlParameter("@Kurs", Kurs));
			keo.Parameters.Add(new SqlParameter("@Soll", Soll));
			keo.Parameters.Add(new SqlParameter("@Haben", Haben));
			keo.ExecuteNonQuery();
		}

		/// <summary>
		/// Same shape as the account row, plus paid date, payment, dunning count and due date, all
		/// bound as parameters in the caller's transaction.
		/// </summary>
		private static void Create_OffenePosten(FirmenStammdaten FirmenStammdaten, IDbTransaction transact,
								int Konto,
								DateTime Beleg_Datum,
								int Beleg_Nummer,
								Guid AuftragsartID,
								string Text, 
								Guid WährungID,
								double Auftragswert,
								string Kurs,
								double Soll,
								double Haben,
								DateTime Bezahlt,
								double Zahlung,
								int Mahnzahl,
								DateTime Fällig)
		{	
			// bestehendes Beleg_Nummer löschen - für den Fall, dass sie erneut verbucht wird
			string del = "DELETE FROM $OFFENEPOSTEN$ WHERE Beleg_Nummer=" + Convert.ToString(Beleg_Nummer);
			del = FirmenStammdaten.Tabellennamen.ReplaceTablenames(del);
			FirmenStammdaten.Database.ExecuteSQLQuery(del, transact);

			// OffenePosten
			SqlCommand oppo = new SqlCommand();
			oppo.Connection = (IDbConnection)FirmenStammdaten.Database.ServerConnection;
			oppo.CommandTimeout = 300;
			oppo.Transaction = transact;
			oppo.CommandText = "INSERT INTO $OFFENEPOSTEN$ (ID,Konto,Beleg_Datum,Beleg_Nummer,AuftragsartID,Text,WährungID,Auftragswert,Kurs,Soll,Haben,Bezahlt,Zahlung,Mahnzahl,Fällig)VALUES(@ID,@Konto,@Beleg_Datum,@Beleg_Nummer,@AuftragsartID,@Text,@WährungID,@Auftragswert,@Kurs,@Soll,@Haben,@Bezahlt,@Zahlung,@Mahnzahl,@Fällig)";
			oppo.CommandText = FirmenStammdaten.Tabellennamen.ReplaceTablenames(oppo.CommandText);
			oppo.Parameters.Clear();
			Guid _oprechnungid = Guid.NewGuid();
			oppo.Parameters.Add(new SqlParameter("@ID", _oprechnungid));
			oppo.Parameters.Add(new SqlParameter("@Konto", Konto));
			oppo.Parameters.Add(new SqlParameter("@Beleg_Datum", Beleg_Datum));
			oppo.Parameters.Add(new SqlParameter("@Beleg_Nummer", Beleg_Nummer));
			oppo.Parameters.Add(new SqlParameter("@AuftragsartID", AuftragsartID));
			if(Text.Length > 50)
			{
				oppo.Parameters.Add(new SqlParameter("@Text", Text.Substring(0,50)));
			}
			else
			{
				oppo.Parameters.Add(new SqlParameter("@Text", Text));
			}
			oppo.Parameters.Add(new SqlParameter("@WährungID", WährungID));
			oppo.Parameters.Add(new SqlParameter("@Auftragswert", Auftragswert));
			oppo.Parameters.Add(new SqlParameter("@Kurs", Kurs));
			oppo.Parameters.Add(new SqlParameter("@Soll", Soll));
			oppo.Parameters.Add(new SqlParameter("@Haben", Haben));
			oppo.Parameters.Add(new SqlParameter("@Bezahlt", Bezahlt));
			oppo.Parameters.Add(new SqlParameter("@Zahlung", Zahlung));
			oppo.Parameters.Add(new SqlParameter("@Mahnzahl", Mahnzahl));
			oppo.Parameters.Add(new SqlParameter("@Fällig", Fällig));
			oppo.ExecuteNonQuery();
		}

		/// <summary>
		/// Copies one row per position of the stored invoice document into the customer info table.
		/// Header fields come from the parameters and position fields from the stored positions, so
		/// the document must already exist under this number.
		/// </summary>
		private static void Create_KundenInfo(FirmenStammdaten FirmenStammdaten, IDbTransaction transact,
								Guid KundenID,
								int Rechnungsnummer,
								DateTime Rechnungsdatum,
								string Währung,
								Guid Auftragsart,
								Guid Rechnungsart)
		{
			// bestehendes Rechnungsnummer löschen - für den Fall, dass sie erneut verbucht wird
			string del = "DELETE FROM $KUNDENINFO$ WHERE Rechnungsnummer=" + Convert.ToString(Rechnungsnummer);
			del = FirmenStammdaten.Tabellennamen.ReplaceTablenames(del);
			FirmenStammdaten.Database.ExecuteSQLQuery(del, transact);

			// Kundeninfo: KundenID, Rechnungsnummer, Rechnungsdatum, Bezeichnung, Menge, Währung, Einzelpreis, Positionswert, Auftragsart, Rechnungsart
			SqlCommand ki = new SqlCommand();
			ki.Connection = (IDbConnection)FirmenStammdaten.Database.ServerConnection;
			ki.CommandTimeout = 300;
			ki.Transaction = transact;
			// An INSERT without a column list maps the selected values by position, not by their
			// aliases, so the SELECT order must match the table's column order. Positions are
			// joined to their receipt by ID and filtered on the receipt number, and Garantie is
			// fixed at 0.
			ki.CommandText = "INSERT INTO $KUNDENINFO$ SELECT ID=NEWID(),"+
				"KundenID=@KundenID,"+
				"Rechnungsnummer=@Rechnungsnummer,"+
				"Rechnungsdatum=@Rechnungsdatum,"+
				"Bezeichnung = bpr.Text,"+
				"Menge=bpr.Menge,"+
				"Währung=@Währung,"+
				"Einzelpreis=bpr.Preis,"+
				"Positionswert=bpr.Positionspreis,"+
				"Lieferscheinnummer=bpr.Lieferscheinnummer,"+
				"Positionsnummer=bpr.Positionsnummer,"+
				"Artikelnummer=bpr.Artikelnummer,"+
				"Garantie=0,"+
				"Konditionenrabatt=bpr.Konditionenrabatt,"+
				"Sonderrabatt=bpr.Sonderrabatt,"+
				"Auftragsart=@Auftragsart, "+
				"Rechnungsart=@RechnungsartID "+
				"FROM $BELEGE_RE$ as br, $BELEGE_RE_POSITIONEN$ as bpr "+
				"WHERE bpr.BelegID = br.ID AND br.Belegnummer=@Rechnungsnummer ";
			ki.CommandText = FirmenStammdaten.Tabellennamen.ReplaceTablenames(ki.CommandText);
			ki.Parameters.Clear();
			ki.Parameters.Add(new SqlParameter("@KundenID", KundenID));
			ki.Parameters.Add(new SqlParameter("@Rechnungsnummer", Rechnungsnummer));
			ki.Parameters.Add(new SqlParameter("@Rechnungsdatum", Rechnungsdatum));
			ki.Parameters.Add(new SqlParameter("@Währung", Währung));
			ki.Parameters.Add(new SqlParameter("@Auftragsart", Auftragsart));
			ki.Parameters.Add(new SqlParameter("@RechnungsartID", Rechnungsart));
			ki.ExecuteNonQuery();
		}

		/// <summary>
		/// Rebuilds the commission rows for one invoice number: order positions are grouped by
		/// representative and article, and each group becomes one row whose position value comes
		/// from Position.Positionswert.
		/// </summary>
		private static void Create_Provisionen(FirmenStammdaten FirmenStammdaten, IDbTransaction transact,
								Guid KundenID,
								int Rechnungsnummer,
								DateTime Rechnungsdatum,
								Guid WährungID)
		{
			// bestehendes Rechnungsnummer löschen - für den Fall, dass sie erneut verbucht wird
			string del = "DELETE FROM $PROVISIONEN$ WHERE Rechnungsnummer=" + Convert.ToString(Rechnungsnummer);
			del = FirmenStammdaten.Tabellennamen.ReplaceTablenames(del);
			FirmenStammdaten.Database.ExecuteSQLQuery(del, transact);

			// Per group, price, billing quantity, both discounts, beer tax and commission are
			// averaged, while delivered quantity is summed over all orders carrying the invoice
			// number.
			string strSql_BelegEditView = 
				"SELECT ap.Vertreter1 as Vertreter1, ap.ArtikelID as ArtikelID"+
				",AVG(ap.Preis) as Preis"+
				",SUM(ap.Liefermenge) as Liefermenge"+
				",AVG(ap.Verrechnungsmenge) as Verrechnungsmenge"+
				",AVG(ap.Konditionenrabatt) as Konditionenrabatt"+
				",AVG(ap.Sonderrabatt) as Sonderrabatt"+
				",AVG(ap.Biersteuer) as Biersteuer"+
				",AVG(ap.Provision) as Provision"+
				" FROM $AUFTRAGSPOSITIONEN$ as ap, $AUFTRÄGE$ as a"+
				" WHERE (ap.Auftrag = a.ID AND a.Rechnungsnummer =@Rechnungsnummer) "+
				" GROUP BY ap.Vertreter1, ap.ArtikelID";

			SqlCommand commBelegEditView = new SqlCommand();
			commBelegEditView.CommandText = FirmenStammdaten.Tabellennamen.ReplaceTablenames(strSql_BelegEditView);
			commBelegEditView.Connection = (IDbConnection)FirmenStammdaten.Database.ServerConnection;
			commBelegEditView.Transaction = transact;
			commBelegEditView.CommandTimeout = 300;
			commBelegEditView.Parameters.Add(new SqlParameter("@Rechnungsnummer", Rechnungsnummer));
			// The reader is drained into a list and closed before any insert, because a
			// SqlConnection without multiple active result sets cannot run another command while a
			// reader is open.
			IDataReader ir = commBelegEditView.ExecuteReader();

			ArrayList alProv = new ArrayList();
			string sProv = "";
			while(ir.Read())
			{
				sProv = "";
				// Each row is flattened into a pipe-separated string and split again below. Both
				// directions use Convert with the current culture, and the field order here fixes
				// the indices used for parsing.
				sProv = Convert.ToString(ir["Vertreter1"]) + "|";
				sProv = sProv + Convert.ToString(ir["Preis"]) + "|";
				sProv = sProv + Convert.ToString(ir["Liefermenge"]) + "|";
				sProv = sProv + Convert.ToString(ir["Verrechnungsmenge"]) + "|";
				sProv = sProv + Convert.ToString(ir["Konditionenrabatt"]) + "|";
				sProv = sProv + Convert.ToString(ir["Sonderrabatt"]) + "|";
				sProv = sProv + Convert.ToString(ir["Biersteuer"]) + "|";
				sProv = sProv + Convert.ToString(ir["Provision"]);
				alProv.Add(sProv);
			}
			ir.Close();

			// Provisionen
			SqlCommand prov = new SqlCommand();
			prov.Connection = (IDbConnection)FirmenStammdaten.Database.ServerConnection;
			prov.CommandTimeout = 300;
			prov.Transaction = transact;
			prov.CommandText = "INSERT INTO $PROVISIONEN$ (ID,VertreterID,KundenID,Rechnungsnummer,Rechnungsdatum,Provision,Positionswert,WährungID)VALUES (@ID,@VertreterID,@KundenID,@Rechnungsnummer,@Rechnungsdatum,@Provision,@Positionswert,@WährungID)";
			// One insert command is reused for all groups; its parameters are cleared and rebound
			// for each row.
			prov.CommandText = FirmenStammdaten.Tabellennamen.ReplaceTablenames(prov.CommandText);

			foreach(string s in alProv)
			{
				sProv = s;
				string[] sRow = sProv.Split("|".ToCharArray());

				double Provision = 0;
				double Preis = 0;
				double Liefermenge = 0;
				double Verrechnungsmenge = 0;
				double Konditionenrabatt = 0;
				double Sonderrabatt = 0;
				double Biersteuer = 0;
				double Postitionswert = 0;

				Guid VertreterID = Guid.Empty; 
				// Index 0 must parse as a GUID for the representative, and indices 1 to 7 follow
				// the order of the concatenation above.
				VertreterID = new Guid(sRow[0]);
				Preis = Convert.ToDouble(sRow[1]);
				Liefermenge = Convert.ToDouble(sRow[2]);
				Verrechnungsmenge = Convert.ToDouble(sRow[3]);
				Konditionenrabatt = Convert.ToDouble(sRow[4]);
				Sonderrabatt = Convert.ToDouble(sRow[5]);
				Biersteuer = Convert.ToDouble(sRow[6]);
				Provision = Convert.ToDouble(sRow[7]);
				// The stored position value is computed from the averaged and summed figures of
				// the group, not read from the individual positions.
				Postitionswert = Position.Positionswert(Preis, Liefermenge, Verrechnungsmenge, Konditionenrabatt, Sonderrabatt, Biersteuer);

				prov.Parameters.Clear();
				Guid g = Guid.NewGuid();
				prov.Parameters.Add(new SqlParameter("@ID", g));
				prov.Parameters.Add(new SqlParameter("@VertreterID", VertreterID));
				prov.Parameters.Add(new SqlParameter("@KundenID", KundenID));
				prov.Parameters.Add(new SqlParameter("@Rechnungsnummer", Rechnungsnummer));
				prov.Parameters.Add(new SqlParameter("@Rechnungsdatum", Rechnungsdatum));
				prov.Parameters.Add(new SqlParameter("@Provision", Provision));
				prov.Parameters.Add(new SqlParameter("@Positionswert", Postitionswert));
				prov.Parameters.Add(new SqlParameter("@WährungID", WährungID));

				prov.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Übernimmt den Auftrag ins Journal und Erstellt notwendige Daten (KundenInfo).
		/// </summary>
		public void AuftragAbschluss()
		{
			if(Empty) return;

			KopfzeileItem kz = this;

			// Snapshot of the positions as XML: a Root element with one Pos element per position,
			// carrying ID, price and delivery value as default ToString text. It is passed as
			// InnerXml to the customer info command.
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml("<Root/>");
			foreach(PositionszeileItem p in PositionszeileList)
			{
				XmlElement el = xmlDoc.CreateElement("Pos");
				el.SetAttribute("ID", p.ID.ToString());
				el.SetAttribute("Preis", p.Preis.ToString());
				el.SetAttribute("Lieferwert", p.Lieferwert.ToString());
				xmlDoc.DocumentElement.AppendChild(el);
			}
			// Same discount rule as in the combined invoice: a percentage when negative, otherwise
			// an amount, with gross-price amounts converted using the first tax rate.
			double Nettobetrag = NettoAuftragswert(Berechnungsgrundlage.Liefermenge);
			if(kz.Auftragsrabatt < 0)
			{
				Nettobetrag = Nettobetrag * (100d + kz.Auftragsrabatt) / 100d;
			}
			else
			{
				if(kz.BN_Preis) // Preis mit USt
				{
					USTPosition[] ustp = USTPositionen(Berechnungsgrundlage.Liefermenge);
					if(ustp.Length > 0)
					{
						Nettobetrag -= kz.Auftragsrabatt * 100 / (100 + ustp[0].Umsatzsteuer);
					}
					else
					{
						Nettobetrag -= kz.Auftragsrabatt;
					}
				}
				else
				{
					Nettobetrag -= kz.Auftragsrabatt;
				}
			}
			double Umsatzsteuer = USTBetrag(Berechnungsgrundlage.Liefermenge);
			double Bruttobetrag = Nettobetrag + Umsatzsteuer;
			CreateKundeninfoCommand c = new CreateKundeninfoCommand(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen);
			DateTime Faellig = (kz.ValutadatumJN ? kz.Valutadatum : kz.Rechnungsdatum).AddDays(new ZahlungsbedingungItemView(kz.Zahlungsbedingung).Tage3);

			DateTime Datum;
			double paid;
			// Cash sales count as paid in full on the invoice date. Every other order type is
			// entered unpaid, with a date 24 days before the invoice date.
			if(kz.Auftragsart.Nummer == 4) // Barverkauf
			{
				Datum = kz.Rechnungsdatum;
				paid = Bruttobetrag;
			}
			else
			{
				Datum = kz.Rechnungsdatum - new TimeSpan(24, 0, 0, 0); // Datum gerechnet
				paid = 0;
			}
			// The header is saved before CreateKundeninfo, so through Update it has an order
			// number and is stored under _DALItem.ID when the entry is written.
			Update();
			c.CreateKundeninfo(_DALItem.ID, kz.Rechnungsnummer, Umsatzsteuer, Bruttobetrag, Datum, Faellig, xmlDoc.InnerXml, paid, kz.Rechnungsart.ID);

			// The journal-created stage is set only after the command ran, and then saved. An
			// exception from CreateKundeninfo leaves the invoice-printed stage in place.
			kz.Status = FirmenStammdaten.Programmsteuerkonstanten.RechnungsJournalsatz_erstellt;
			Update();
		}

		/// <summary>
		/// Erstellt eine Auftragsbestätigung.
		/// </summary>
		/// <param name="MitPreis"></param>
		/// <param name="MitSumme"></param>
		private Guid Create_Auftragsbestätigung(bool MitPreis, bool MitSumme)
		{
			KopfzeileItem kz = this;
			double TabellePositionshöhe;
			double TabellePositionsbreite;
			double TabellenBeginnHöhe;
			string KzFarbe;

			// Layout and print switches come from the confirmation configuration for this order
			// type; bko[...] says whether an element is printed.
			BelegKonfigurationItemView bko = FirmenStammdaten.Konfigurationen.Auftragsbestätigung(kz.Auftragsart);

			string sProjekt = FirmenStammdaten.Projektschalter(ProjektschalterID.AB_wie_AuftragsNr);

			int ABnr = kz.Auftragsbestätigungsnummer;
			int intZeilenVorPositionen = bko.LeerzeilenZwischenPositionen;
			string XMLPositionszeilen = GetPositionszeilenXML(Belegart.AB, Berechnungsgrundlage.Liefermenge, kz.Sprache);
			string USTListe = "";
			string BruttoAuftragswertListe = "";
			// Tax list format: net amount and tax rate on alternating lines, both as absolute
			// values, so credits print positive figures. Example: net -50 at rate 20 becomes
			// "50\n20\n".
			foreach(USTPosition ustp in USTPositionen(Berechnungsgrundlage.Liefermenge))
			{
				USTListe = USTListe + Math.Abs(ustp.Netto).ToString() + "\n" + Math.Abs(ustp.Umsatzsteuer).ToString() + "\n";
			}
			// Gross list: key and absolute amount on alternating lines, in the sorted key order of
			// the list.
			SortedList sl = BruttoAuftragswerte(Berechnungsgrundlage.Liefermenge);
			foreach(string s1 in sl.Keys)
			{
				BruttoAuftragswertListe = BruttoAuftragswertListe + s1 + "\n" + Math.Abs((double)sl[s1]).ToString() + "\n";
			}
			Kopfzeile.GetCommonBelegInfo(FirmenStammdaten, kz.Sprache.Nummer, out KzFarbe, out TabellenBeginnHöhe, out TabellePositionshöhe, out TabellePositionsbreite);
			string VwAnschrift = "";
			string VwTelefon = "";
			string VwOrt = "";
			string VwUID = "";
			// The header's UID is printed unless the exemption text number is 2. A separate
			// billing contact or a found billing address below replaces it with that party's UID.
			if(kz.Umsatzsteuerbefreiungstext.Nummer != 2) VwUID = kz.UID_Nr;
			// Address choice: a billing contact different from the customer prints that contact as
			// the address block and the header address as VwOrt. The customer itself, or no usable
			// billing address, prints the header address with VwOrt left empty. A billing address
			// record found via Rechnungsempfänger prints that record, with the header address as
			// VwOrt.
			if(kz.RechnungsanschriftID != Guid.Empty)
			{
				if(kz.RechnungsanschriftID != kz.Kunde.ID)
				{
					DAL.Kontakt.Kontakt k = new DAL.Kontakt.Kontakt(FirmenStammdaten);
					k.Refresh(kz.RechnungsanschriftID);
					KontaktItem ka = k;
					VwAnschrift = SetupAnschrift(FirmenStammdaten, "", ka.Anrede, ka.Zuname, ka.Vorname, ka.Name2, ka.Name3, ka.Strasse, ka.Land, ka.PLZ, ka.Ort, kz.Sprache.Nummer);
					// Phone text is landline, " M: ", mobile, trimmed as a whole. With both
					// numbers empty it still reads "M:", so VwTelefon is not empty at this point.
					VwTelefon = (ka.Telefon.Trim() + " M: " + ka.Mobiltelefon.Trim()).Trim();
					VwUID = k.Kundenzusatzdaten.UID_NR;
					VwOrt = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", kz.Anrede, kz.Zuname, kz.Vorname, kz.Name2, kz.Name3, kz.Strasse, kz.Land, kz.PLZ, kz.Ort, kz.Sprache.Nummer);
				}
				else
				{
					VwAnschrift = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", kz.Anrede, kz.Zuname, kz.Vorname, kz.Name2, kz.Name3, kz.Strasse, kz.Land, kz.PLZ, kz.Ort, kz.Sprache.Nummer);
					VwTelefon = (kz.Kunde.Telefon.Trim() + " M: " + kz.Kunde.Mobiltelefon.Trim()).Trim();
				}
			}
			else
			{
				DAL.Rechnungsanschrift.Rechnungsanschrift ra = new DAL.Rechnungsanschrift.Rechnungsanschrift((IDbConnection)FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen);
				// Without a Rechnungsempfänger ID no refresh happens, ra stays empty, and the
				// header address is used.
				if(kz.Rechnungsempfänger.ID != Guid.Empty) ra.Refresh(kz.Rechnungsempfänger.ID);
				if(ra.Empty)
				{
					VwAnschrift = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", kz.Anrede, kz.Zuname, kz.Vorname, kz.Name2, kz.Name3, kz.Strasse, kz.Land, kz.PLZ, kz.Ort, kz.Sprache.Nummer);
					VwTelefon = (kz.Kunde.Telefon.Trim() + " M: " + kz.Kunde.Mobiltelefon.Trim()).Trim();
				}
				else
				{
					RechnungsanschriftItem rai = ra;
					VwAnschrift = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", rai.Anrede, rai.Zuname, rai.Vorname, rai.Name2, rai.Name3, rai.Strasse, rai.Land, rai.PLZ, rai.Ort, kz.Sprache.Nummer);
					VwTelefon = (rai.Anschrift.Telefon.Trim() + " M: " + rai.Anschrift.Mobiltelefon.Trim()).Trim();
					VwUID = rai.UID_Nr;
					VwOrt = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", kz.Anrede, kz.Zuname, kz.Vorname, kz.Name2, kz.Name3, kz.Strasse, kz.Land, kz.PLZ, kz.Ort, kz.Sprache.Nummer);
				}
			}

			// Zeile collects label and value pairs separated by newlines, in print order. The
			// labels are form texts in the header's language.
			string Zeile = "";
			string Bkb1 = FirmenStammdaten.Konfigurationen.Formulartext(101, kz.Sprache.Nummer).Wert.Trim(); // ABNr
			string Bkb2 = FirmenStammdaten.Konfigurationen.Formulartext(110, kz.Sprache.Nummer).Wert.Trim(); // AufDatum
			string Bkb3 = FirmenStammdaten.Konfigurationen.Formulartext(108, kz.Sprache.Nummer).Wert.Trim(); // DatTag
			string Bkb4 = FirmenStammdaten.Konfigurationen.Formulartext(109, kz.Sprache.Nummer).Wert.Trim(); // ValuDatum
			string Bkb5 = FirmenStammdaten.Konfigurationen.Formulartext(103, kz.Sprache.Nummer).Wert.Trim(); // Kdnummer
			string Bkb6 = FirmenStammdaten.Konfigurationen.Formulartext(165, kz.Sprache.Nummer).Wert.Trim(); // kz.Bearbeiter
			string Bkb7 = FirmenStammdaten.Konfigurationen.Formulartext(111, kz.Sprache.Nummer).Wert.Trim();	// Liefer-, Leistungsdatum
			string Bkb8 = FirmenStammdaten.Konfigurationen.Formulartext(169, kz.Sprache.Nummer).Wert.Trim();

			if(bko[BelegKonfigId.Belegnummer])
			{
				Zeile = Zeile + Bkb1 + "\n" + kz.Verwaltungsnummer + "\n";
			}
			if(bko[BelegKonfigId.AuftragsDatum])
			{
				Zeile = Zeile + Bkb2 + "\n" + kz.Auftragsdatum.ToShortDateString() + "\n";
			}
			// The print date line always shows today, independent of the order or delivery dates.
			Zeile = Zeile + Bkb3 + "\n" + DateTime.Today.ToShortDateString() + "\n";
			if(kz.ValutadatumJN)
			{
				Zeile = Zeile + Bkb4 + "\n" + kz.Valutadatum.ToShortDateString() + "\n";
			}
			Zeile = Zeile + Bkb5 + "\n" + kz.Kunde.Nummer + "\n";
			// When the project marker is present, the customer's landline and mobile go into the
			// header lines if the phone switch is on. VwTelefon is cleared either way, so no phone
			// line is added to the extra text below.
			if(sProjekt.IndexOf("MIBEDOR") != -1)
			{
				if(bko[BelegKonfigId.Kd_Telefonnr])
				{
					Zeile = Zeile + kz.Kunde.Telefon + "\n \n";
					Zeile = Zeile + kz.Kunde.Mobiltelefon + "\n ";
				}
				VwTelefon = "";
			}

			if(kz.Bearbeiter.Trim() != "") Zeile = Zeile + Bkb6 + "\n" + kz.Bearbeiter.Trim() + "\n";

			// With the partial-project switch on, a delivery line is added only if no position
			// carries a date in its Teilprojekt text.
			if(bko[BelegKonfigId.TeilProjekt])
			{
				// Überprüfen, ob in einer Position eine Lieferdatum steht
				bool IstDatum = false;
				foreach(PositionszeileItem p in PositionszeileList)
				{
					DateTime tmp;
					// Text that does not convert to a date falls back to a value in the year 1901,
					// so only convertible dates after the year 2000 count as a delivery date.
					try
					{
						tmp = Convert.ToDateTime(p.Teilprojekt);
					}
					catch
					{
						tmp = new DateTime(1901,1,1);
					}

					if(tmp.Year > 2000)
					{
						IstDatum = true;
						break;
					}
				}

				// Lieferdatum
				if(!IstDatum)
				{
					// Footer switch 15 selects the plain delivery date. Otherwise the delivery
					// date is shown as calendar week and year, prefixed by form text 180 followed
					// by a space when that text is set.
					if(bko[BelegKonfigId.BelegFooter_15])
					{
						Zeile = Zeile + Bkb8 + "\n" + kz.Lieferdatum.ToShortDateString() + "\n";
					}
					else
					{
						string kw = FirmenStammdaten.Konfigurationen.Formulartext(180, kz.Sprache.Nummer).Wert.Trim();
						if(kw.Length > 0) kw += " ";

						GregorianCalendar gc = new GregorianCalendar(); 
						DateTime dat = kz.Lieferdatum;
						// The FirstFourDayWeek count of GregorianCalendar can report 53 for
						// late-December days that belong to week 1 of the next year. The check
						// looks one week ahead: if that day counts as week 2, the date is taken as
						// week 1.
						int weekNum = gc.GetWeekOfYear(dat, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
						if(weekNum > 52)// wint bis zum dritten januar noch zur 51. zählt
						{
							int twoWeekNum = gc.GetWeekOfYear(dat.AddDays(7), CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
							if(twoWeekNum == 2) // tatsächliche woche 1
							{
								weekNum = 1; 
							}
						}
						// A week 1 falling in December is printed with the following year.
						// Example: week 53 turned into week 1 above prints as "1/" followed by the
						// next year.
						if(weekNum == 1 && dat.Month == 12)//je nach offset auch die erste noch zum letzten jahr hinzuzählen
						{
							int year = dat.Year + 1;
							Zeile = Zeile + Bkb8 + "\n" + kw + weekNum + "/" + year + "\n" ;
						}
						else
						{
							Zeile = Zeile + Bkb8 + "\n" + kw + weekNum + "/" + dat.Year + "\n" ;
						}
					}
				}
			}
				
			string Einleitungstext = FirmenStammdaten.Konfigurationen.Formulartext(Belegart.AB, kz.Sprache.Nummer).Wert;
			string Zusatztext = GetCommonZusatztext(bko, Einleitungstext);
			// Tmp is the free text block: the phone line, then the first representative with phone
			// and fax when enabled, then the header's own intro text. A newline is added before
			// each part only when text already precedes it.
			string Tmp = "";
			if(bko[BelegKonfigId.Kd_Telefonnr]) 
			{
				if(VwTelefon != "")
					Tmp = Tmp + (FirmenStammdaten.Konfigurationen.Formulartext(179, kz.Sprache.Nummer).Wert.Trim() + " " + VwTelefon).Trim();
			}
			if(kz.VertreterAndruckenJN)
			{
				DAL.Kontakt.Kontakt k = new DAL.Kontakt.Kontakt(FirmenStammdaten);
				// The representative comes from the customer contact loaded by customer number. A
				// missing representative, or one with number 0, adds nothing.
				k.Refresh(kz.Kunde.Nummer, DAL.Common.DBAL.FetchDirection.Equal);
				if(k.Kundenzusatzdaten.Vertreter1 != null && k.Kundenzusatzdaten.Vertreter1.Nummer != 0)
				{
					if(Tmp.Trim() != "") Tmp = Tmp + "\n";
					Tmp = Tmp + FirmenStammdaten.Konfigurationen.Formulartext(160, kz.Sprache.Nummer).Wert.Trim();
					Tmp = Tmp + " " + k.Kundenzusatzdaten.Vertreter1.Vorname + " " + k.Kundenzusatzdaten.Vertreter1.Zuname;
					if(k.Kundenzusatzdaten.Vertreter1.Telefon.Trim() != "")
						Tmp = Tmp + "  " + FirmenStammdaten.Konfigurationen.Formulartext(161, kz.Sprache.Nummer).Wert.Trim() + " " + k.Kundenzusatzdaten.Vertreter1.Telefon;
					if(k.Kundenzusatzdaten.Vertreter1.Fax.Trim() != "")
						Tmp = Tmp + "  " + FirmenStammdaten.Konfigurationen.Formulartext(162, kz.Sprache.Nummer).Wert.Trim() + " " + k.Kundenzusatzdaten.Vertreter1.Fax;
				}
			}
			if(kz.Einleitungstext.Trim() != "")
				if(Tmp.Trim() == "") Tmp = kz.Einleitungstext; else Tmp = Tmp + "\n" + kz.Einleitungstext;

			// All gathered pieces go into one command. Gross and tax totals are recomputed here
			// from delivered quantities, and ExecuteScalar must return a GUID, the new document's
			// ID, for the cast to succeed.
			CreateBelegCommand c = new CreateBelegCommand(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen,
						kz.Auftragsart, Belegart.AB, kz.Verwaltungsnummer, ABnr, DateTime.Today, VwOrt, VwAnschrift, Zusatztext, Zeile,
						TabellenBeginnHöhe, intZeilenVorPositionen, TabellePositionshöhe, TabellePositionsbreite,
						MitPreis, KzFarbe, BruttoAuftragswert(Berechnungsgrundlage.Liefermenge), kz.Auftragsrabatt, USTBetrag(Berechnungsgrundlage.Liefermenge),
						new WährungsView(kz.Währung).Hauptwährung, kz.Umsatzsteuerbefreiungstext.Wert,
						USTListe, BruttoAuftragswertListe, XMLPositionszeilen, VwUID, Tmp,
						FirmenStammdaten, kz.Sprache.Nummer,
						kz.BN_Preis, kz.Auftragsart.Nummer, kz.Rechnungsart.Nummer
						,MitSumme);

			return (Guid)c.ExecuteScalar();
		}

		/// <summary>
		/// Erstellt einen Lieferschein.
		/// </summary>
		/// <param name="MitPreis"></param>
		/// <param name="MitSumme"></param>
		/// <returns>GUID des erstellten Beleges.</returns>
		private Guid Create_Lieferschein(bool MitPreis, bool MitSumme)
		{
			KopfzeileItem kz = this;

			double TabellePositionshöhe;
			double TabellePositionsbreite;
			double TabellenBeginnHöhe;
			string KzFarbe;

			// Uses the delivery note configuration; the confirmation-numbering project switch is
			// read here only for the phone handling below.
			BelegKonfigurationItemView bko = FirmenStammdaten.Konfigurationen.Lieferschein(kz.Auftragsart);
			string sProjekt = FirmenStammdaten.Projektschalter(ProjektschalterID.AB_wie_AuftragsNr);

			int LSnr = kz.Lieferscheinnummer;
			int intZeilenVorPositionen = bko.LeerzeilenZwischenPositionen;
			string XMLPositionszeilen = GetPositionszeilenXML(Belegart.Lieferschein, Berechnungsgrundlage.Liefermenge, kz.Sprache);
			string USTListe = "";
			string BruttoAuftragswertListe = "";
			foreach(USTPosition ustp in USTPositionen(Berechnungsgrundlage.Liefermenge))
			{
				USTListe = USTListe + Math.Abs(ustp.Netto).ToString() + "\n" + Math.Abs(ustp.Umsatzsteuer).ToString() + "\n";
			}
			SortedList sl = BruttoAuftragswerte(Berechnungsgrundlage.Liefermenge);
			foreach(string s in sl.Keys)
			{
				BruttoAuftragswertListe = BruttoAuftragswertListe + s + "\n" + Math.Abs((double)sl[s]).ToString() + "\n";
			}
			Kopfzeile.GetCommonBelegInfo(FirmenStammdaten, kz.Sprache.Nummer, out KzFarbe, out TabellenBeginnHöhe, out TabellePositionshöhe, out TabellePositionsbreite);

			string VwAnschrift = "";
			string VwTelefon = "";
			string VwOrt = "";
			// The delivery note prints the header's own address as the address block. A separate
			// billing contact or a found billing address only fills VwOrt, the reverse of the
			// confirmation and invoice layouts.
			VwAnschrift = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", kz.Anrede, kz.Zuname, kz.Vorname, kz.Name2, kz.Name3, kz.Strasse, kz.Land, kz.PLZ, kz.Ort, kz.Sprache.Nummer);
			VwTelefon = (kz.Kunde.Telefon.Trim() + " M: " + kz.Kunde.Mobiltelefon.Trim()).Trim();
			string VwUID = "";
			// The UID comes from the header alone here; billing data does not replace it.
			if(kz.Umsatzsteuerbefreiungstext.Nummer != 2) VwUID = kz.UID_Nr;
			if(kz.RechnungsanschriftID != Guid.Empty)
			{
				if(kz.RechnungsanschriftID != kz.Kunde.ID)
				{
					DAL.Kontakt.Kontakt k = new DAL.Kontakt.Kontakt(FirmenStammdaten);
					k.Refresh(kz.RechnungsanschriftID);
					KontaktItem ka = k;
					VwOrt = SetupAnschrift(FirmenStammdaten, "", ka.Anrede, ka.Zuname, ka.Vorname, ka.Name2, ka.Name3, ka.Strasse, ka.Land, ka.PLZ, ka.Ort, kz.Sprache.Nummer);
				}
			}
			else
			{
				DAL.Rechnungsanschrift.Rechnungsanschrift ra = new DAL.Rechnungsanschrift.Rechnungsanschrift((IDbConnection)FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen);
				if(kz.Rechnungsempfänger.ID != Guid.Empty) ra.Refresh(kz.Rechnungsempfänger.ID);
				if(!ra.Empty)
				{
					RechnungsanschriftItem rai = ra;
					VwOrt = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", rai.Anrede, rai.Zuname, rai.Vorname, rai.Name2, rai.Name3, rai.Strasse, rai.Land, rai.PLZ, rai.Ort, kz.Sprache.Nummer);
				}
			}

			string Zeile = "";
			string Bkb1 = FirmenStammdaten.Konfigurationen.Formulartext(101, kz.Sprache.Nummer).Wert.Trim(); 
			string Bkb2 = FirmenStammdaten.Konfigurationen.Formulartext(108, kz.Sprache.Nummer).Wert.Trim();
			string Bkb3 = FirmenStammdaten.Konfigurationen.Formulartext(110, kz.Sprache.Nummer).Wert.Trim();	
			string Bkb4 = FirmenStammdaten.Konfigurationen.Formulartext(103, kz.Sprache.Nummer).Wert.Trim();
			string Bkb6 = FirmenStammdaten.Konfigurationen.Formulartext(165, kz.Sprache.Nummer).Wert.Trim();
			if(bko[BelegKonfigId.Belegnummer])
			{
				Zeile = Zeile + Bkb1 + "\n" + kz.Verwaltungsnummer + "\n";
			}
			if(bko[BelegKonfigId.AuftragsDatum])
			{
				Zeile = Zeile + Bkb3 + "\n" + kz.Auftragsdatum.ToShortDateString() + "\n";
			}
			// Unlike the confirmation, no value date or delivery week is printed. The lines are
			// order number and order date when enabled, then today, then the customer number.
			Zeile = Zeile + Bkb2 + "\n" + DateTime.Today.ToShortDateString() + "\n";
			Zeile = Zeile + Bkb4 + "\n" + kz.Kunde.Nummer + "\n";
			if(sProjekt.IndexOf("MIBEDOR") != -1)
			{
				if(bko[BelegKonfigId.Kd_Telefonnr])
				{
					Zeile = Zeile + kz.Kunde.Telefon + "\n \n";
					Zeile = Zeile + kz.Kunde.Mobiltelefon + "\n ";
				}
				VwTelefon = "";
			}

			if(kz.Bearbeiter.Trim() != "") Zeile = Zeile + Bkb6 + "\n" + kz.Bearbeiter.Trim() + "\n";

			string Einleitungstext = FirmenStammdaten.Konfigurationen.Formulartext(Belegart.Lieferschein, kz.Sprache.Nummer).Wert;
			string Zusatztext = GetCommonZusatztext(bko, Einleitungstext);
			string Tmp = "";
			if(bko[BelegKonfigId.Kd_Telefonnr]) 
			{
				if(VwTelefon != "")
					Tmp = Tmp + (FirmenStammdaten.Konfigurationen.Formulartext(179, kz.Sprache.Nummer).Wert.Trim() + " " + VwTelefon).Trim();
			}
			if(kz.VertreterAndruckenJN)
			{
				DAL.Kontakt.Kontakt k = new DAL.Kontakt.Kontakt(FirmenStammdaten);
				k.Refresh(kz.Kunde.Nummer, DAL.Common.DBAL.FetchDirection.Equal);
				if(k.Kundenzusatzdaten.Vertreter1 != null && k.Kundenzusatzdaten.Vertreter1.Nummer != 0)
				{
					if(Tmp.Trim() != "") Tmp = Tmp + "\n";
					Tmp = Tmp + FirmenStammdaten.Konfigurationen.Formulartext(160, kz.Sprache.Nummer).Wert.Trim();
					Tmp = Tmp + " " + k.Kundenzusatzdaten.Vertreter1.Vorname + " " + k.Kundenzusatzdaten.Vertreter1.Zuname;
					if(k.Kundenzusatzdaten.Vertreter1.Telefon.Trim() != "")
						Tmp = Tmp + "  " + FirmenStammdaten.Konfigurationen.Formulartext(161, kz.Sprache.Nummer).Wert.Trim() + " " + k.Kundenzusatzdaten.Vertreter1.Telefon;
					if(k.Kundenzusatzdaten.Vertreter1.Fax.Trim() != "")
						Tmp = Tmp + "  " + FirmenStammdaten.Konfigurationen.Formulartext(162, kz.Sprache.Nummer).Wert.Trim() + " " + k.Kundenzusatzdaten.Vertreter1.Fax;
				}
			}
			if(kz.Einleitungstext.Trim() != "")
				if(Tmp.Trim() == "") Tmp = kz.Einleitungstext; else Tmp = Tmp + "\n" + kz.Einleitungstext;

				// Same command as for confirmations, with the delivery note type and number, and
				// totals again based on delivered quantities.
				CreateBelegCommand c = new CreateBelegCommand(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen,
						kz.Auftragsart, Belegart.Lieferschein, kz.Verwaltungsnummer, LSnr, DateTime.Today, VwOrt, VwAnschrift, Zusatztext, Zeile,
						TabellenBeginnHöhe, intZeilenVorPositionen, TabellePositionshöhe, TabellePositionsbreite,
						MitPreis, KzFarbe, BruttoAuftragswert(Berechnungsgrundlage.Liefermenge), kz.Auftragsrabatt, USTBetrag(Berechnungsgrundlage.Liefermenge),
						new WährungsView(kz.Währung).Hauptwährung, kz.Umsatzsteuerbefreiungstext.Wert,
						USTListe, BruttoAuftragswertListe, XMLPositionszeilen, VwUID, Tmp,
						FirmenStammdaten, kz.Sprache.Nummer,
						kz.BN_Preis, kz.Auftragsart.Nummer, kz.Rechnungsart.Nummer
						,MitSumme);

			return (Guid)c.ExecuteScalar();
		}

		/// <summary>
		/// Die Rechnung mit dem heutigen Datum anlegen.
		/// </summary>
		private Guid Create_Rechnung(ref int Belegnummer, out string REMatchCode)
		{
			// Overload that uses today's date as the document date.
			return Create_Rechnung(ref Belegnummer, DateTime.Today, out REMatchCode);
		}

		/// <summary>
		/// Die Rechnung anlegen.
		/// </summary>
		private Guid Create_Rechnung(ref int Belegnummer, DateTime Belegdatum, out string REMatchCode)
		{
			KopfzeileItem kz = this;
			string sKzFarbe;
			double RETabellenBeginnHöhe;
			double RETabellePositionshöhe;
			double RETabellePositionsbreite;

			string sProjekt = FirmenStammdaten.Projektschalter(ProjektschalterID.AB_wie_AuftragsNr);
			// With the marker present the order number becomes the invoice number, even over an
			// existing one. Otherwise a zero number is replaced by the next invoice number and a
			// non-zero one is kept; the caller gets the final value through ref.
			if(sProjekt.IndexOf("MIBEDOR") != -1) Belegnummer = kz.Verwaltungsnummer;
			if(Belegnummer == 0) Belegnummer = GetBelegnummer(FirmenStammdaten, Belegart.Rechnung);

			BelegKonfigurationItemView bko = FirmenStammdaten.Konfigurationen.Rechnung(kz.Auftragsart);
			int RIintZeilenVorPositionen = bko.LeerzeilenZwischenPositionen;
			string XMLPositionszeilen = GetPositionszeilenXML(Belegart.Rechnung, Berechnungsgrundlage.Liefermenge, kz.Sprache);
			string USTListe = "";
			string BruttoAuftragswertListe = "";

			string Zeile = "";
			string VwAnschrift = "";
			// -1 marks "not set". If no branch below assigns a customer number of at least 1, the
			// header's customer number is printed.
			int VwKundennummer = -1;
			string VwTelefon = "";
			string VwOrt = "";
			string VwUID = "";
			if(kz.Umsatzsteuerbefreiungstext.Nummer != 2) VwUID = kz.UID_Nr;
			if(kz.RechnungsanschriftID != Guid.Empty)
			{
				if(kz.RechnungsanschriftID != kz.Kunde.ID)
				{
					DAL.Kontakt.Kontakt k = new DAL.Kontakt.Kontakt(FirmenStammdaten);
					k.Refresh(kz.RechnungsanschriftID);
					KontaktItem ka = k;
					VwAnschrift = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", ka.Anrede, ka.Zuname, ka.Vorname, ka.Name2, ka.Name3, ka.Strasse, ka.Land, ka.PLZ, ka.Ort, kz.Sprache.Nummer);
					// Match code: surname, first name, name 2 and name 3 of the chosen address,
					// each trimmed, joined by single spaces and upper-cased. Each of the four
					// address branches sets it.
					REMatchCode = ka.Zuname.Trim() + " " + ka.Vorname.Trim() + " " + ka.Name2.Trim() + " " + ka.Name3.Trim();
					REMatchCode = REMatchCode.ToUpper();
					VwKundennummer = ka.Kontaktnummer;
					VwTelefon = (ka.Telefon.Trim() + " M: " + ka.Mobiltelefon.Trim()).Trim();
					VwUID = k.Kundenzusatzdaten.UID_NR;
					VwOrt = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", kz.Anrede, kz.Zuname, kz.Vorname, kz.Name2, kz.Name3, kz.Strasse, kz.Land, kz.PLZ, kz.Ort, kz.Sprache.Nummer);
				}
				else
				{
					VwAnschrift = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", kz.Anrede, kz.Zuname, kz.Vorname, kz.Name2, kz.Name3, kz.Strasse, kz.Land, kz.PLZ, kz.Ort, kz.Sprache.Nummer);
					REMatchCode = kz.Zuname.Trim() + " " + kz.Vorname.Trim() + " " + kz.Name2.Trim() + " " + kz.Name3.Trim();
					REMatchCode = REMatchCode.ToUpper();
					VwKundennummer = kz.Kunde.Nummer;
					VwTelefon = (kz.Kunde.Telefon.Trim() + " M: " + kz.Kunde.Mobiltelefon.Trim()).Trim();
				}
			}
			else
			{
				DAL.Rechnungsanschrift.Rechnungsanschrift ra = new DAL.Rechnungsanschrift.Rechnungsanschrift((IDbConnection)FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen);
				if(kz.Rechnungsempfänger.ID != Guid.Empty) ra.Refresh(kz.Rechnungsempfänger.ID);
				if(ra.Empty)
				{
					VwAnschrift = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", kz.Anrede, kz.Zuname, kz.Vorname, kz.Name2, kz.Name3, kz.Strasse, kz.Land, kz.PLZ, kz.Ort, kz.Sprache.Nummer);
					REMatchCode = kz.Zuname.Trim() + " " + kz.Vorname.Trim() + " " + kz.Name2.Trim() + " " + kz.Name3.Trim();
					REMatchCode = REMatchCode.ToUpper();
					VwKundennummer = kz.Kunde.Nummer;
					VwTelefon = (kz.Kunde.Telefon.Trim() + " M: " + kz.Kunde.Mobiltelefon.Trim()).Trim();
				}
				else
				{
					RechnungsanschriftItem rai = ra;
					VwAnschrift = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", rai.Anrede, rai.Zuname, rai.Vorname, rai.Name2, rai.Name3, rai.Strasse, rai.Land, rai.PLZ, rai.Ort, kz.Sprache.Nummer);
					REMatchCode = rai.Zuname.Trim() + " " + rai.Vorname.Trim() + " " + rai.Name2.Trim() + " " + rai.Name3.Trim();
					REMatchCode = REMatchCode.ToUpper();
					VwKundennummer = rai.Anschrift.Nummer;
					VwTelefon = (rai.Anschrift.Telefon.Trim() + " M: " + rai.Anschrift.Mobiltelefon.Trim()).Trim();
					VwUID = rai.UID_Nr;
					VwOrt = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", kz.Anrede, kz.Zuname, kz.Vorname, kz.Name2, kz.Name3, kz.Strasse, kz.Land, kz.PLZ, kz.Ort, kz.Sprache.Nummer);
				}
			}
			string RFBkb1 = FirmenStammdaten.Konfigurationen.Formulartext(101, kz.Sprache.Nummer).Wert.Trim();
			string RFBkb2 = FirmenStammdaten.Konfigurationen.Formulartext(106, kz.Sprache.Nummer).Wert.Trim();
			string RFBkb3 = FirmenStammdaten.Konfigurationen.Formulartext(110, kz.Sprache.Nummer).Wert.Trim(); // Auftragsdatum
			string RFBkb4 = FirmenStammdaten.Konfigurationen.Formulartext(103, kz.Sprache.Nummer).Wert.Trim(); // Kdnummer
			string RFBkb5 = FirmenStammdaten.Konfigurationen.Formulartext(109, kz.Sprache.Nummer).Wert.Trim(); // Valudatum
			string RFBkb6 = FirmenStammdaten.Konfigurationen.Formulartext(111, kz.Sprache.Nummer).Wert.Trim(); // Lieferdatum
			string RFBkb7 = FirmenStammdaten.Konfigurationen.Formulartext(112, kz.Sprache.Nummer).Wert.Trim(); // Rechnungsdatum
			string RFBkb8 = FirmenStammdaten.Konfigurationen.Formulartext(165, kz.Sprache.Nummer).Wert.Trim(); // kz.Bearbeiter

			if(bko[BelegKonfigId.Belegnummer])
			{
				Zeile = Zeile + RFBkb1 + "\n" + kz.Verwaltungsnummer + "\n";
			}
			// Invoices use their own switch for the order date line, with form text 106 as label
			// instead of the confirmation's.
			if(bko[BelegKonfigId.AuftragsDatumRechnung])
			{
				Zeile = Zeile + RFBkb2 + "\n" + kz.Auftragsdatum.ToShortDateString() + "\n" ;
			}
			if(kz.ValutadatumJN)
			{
				Zeile = Zeile + RFBkb5 + "\n" + kz.Valutadatum.ToShortDateString() + "\n";
			}
			// Unlike the confirmation, the delivery line here ignores the positions' Teilprojekt
			// texts and is printed whenever the partial-project switch is on, as a date or as a
			// calendar week.
			if(bko[BelegKonfigId.TeilProjekt])
			{
				if(bko[BelegKonfigId.BelegFooter_15])
				{
					Zeile = Zeile + RFBkb6 + "\n" + kz.Lieferdatum.ToShortDateString() + "\n";
				}
				else
				{
					string kw = FirmenStammdaten.Konfigurationen.Formulartext(180, kz.Sprache.Nummer).Wert.Trim();
					if(kw.Length > 0) kw += " ";

					GregorianCalendar gc = new GregorianCalendar(); 
					DateTime dat = kz.Lieferdatum;
					int weekNum = gc.GetWeekOfYear(dat, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
					if(weekNum > 52)// wint bis zum dritten januar noch zur 51. zählt
					{
						int twoWeekNum = gc.GetWeekOfYear(dat.AddDays(7), CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
						if(twoWeekNum == 2) // tatsächliche woche 1
						{
							weekNum = 1; 
						}
					}
					if(weekNum == 1 && dat.Month == 12)//je nach offset auch die erste noch zum letzten jahr hinzuzählen
					{
						int year = dat.Year + 1;
						Zeile = Zeile + RFBkb6 + "\n" + kw + weekNum + "/" + year + "\n" ;
					}
					else
					{
						Zeile = Zeile + RFBkb6 + "\n" + kw + weekNum + "/" + dat.Year + "\n" ;
					}
				}
			}
			if(VwKundennummer < 1) VwKundennummer = kz.Kunde.Nummer;
			// The date printed is Belegdatum, which may be a chosen or cash-sale date rather than
			// today.
			Zeile = Zeile + RFBkb7 + "\n" + Belegdatum.ToShortDateString() + "\n";
			Zeile = Zeile + RFBkb4 + "\n" + VwKundennummer + "\n";
			if(sProjekt.IndexOf("MIBEDOR") != -1)
			{
				if(bko[BelegKonfigId.Kd_Telefonnr])
				{
					Zeile = Zeile + kz.Kunde.Telefon + "\n \n";
					Zeile = Zeile + kz.Kunde.Mobiltelefon + "\n ";
				}
				VwTelefon = "";
			}
			if(kz.Bearbeiter.Trim() != "") Zeile = Zeile + RFBkb8 + "\n" + kz.Bearbeiter.Trim() + "\n";

			string Zusatztext = "";
			string Einleitungstext;
			// A gross total of zero or below is treated as a credit and gets the credit-note text.
			// That text is passed through GetCommonZusatztext only when the project switch holds
			// the given marker; otherwise it is used as it is.
			if(BruttoAuftragswert(Berechnungsgrundlage.Liefermenge) > 0)
			{
				Einleitungstext = FirmenStammdaten.Konfigurationen.Formulartext(Belegart.Rechnung, kz.Sprache.Nummer).Wert;
				Zusatztext = GetCommonZusatztext(bko, Einleitungstext);
			}
			else
			{
				if(sProjekt.IndexOf("SELSATRO") != -1)
				{
					Einleitungstext = FirmenStammdaten.Konfigurationen.Formulartext(Belegart.Gutschrift, kz.Sprache.Nummer).Wert;
					Zusatztext = GetCommonZusatztext(bko, Einleitungstext);
				}
				else
				{
					Zusatztext = FirmenStammdaten.Konfigurationen.Formulartext(Belegart.Gutschrift, kz.Sprache.Nummer).Wert;
				}
			}
			bool RESortierung;
			// The sorting flag is always true for single invoices.
			RESortierung = true;

			foreach(USTPosition ustp in USTPositionen(Berechnungsgrundlage.Liefermenge))
			{
				USTListe = USTListe + Math.Abs(ustp.Netto).ToString() + "\n" + Math.Abs(ustp.Umsatzsteuer).ToString() + "\n";
			}
			SortedList sl = BruttoAuftragswerte(Berechnungsgrundlage.Liefermenge);
			foreach(string s in sl.Keys)
			{
				BruttoAuftragswertListe = BruttoAuftragswertListe + s + "\n" + Math.Abs((double)sl[s]).ToString() + "\n";
			}
			Kopfzeile.GetCommonBelegInfo(FirmenStammdaten, kz.Sprache.Nummer, out sKzFarbe, out RETabellenBeginnHöhe, out RETabellePositionshöhe, out RETabellePositionsbreite);
			string Tmp = "";
			if(bko[BelegKonfigId.Kd_Telefonnr])
			{
				if(VwTelefon != "")
					Tmp = Tmp + (FirmenStammdaten.Konfigurationen.Formulartext(179, kz.Sprache.Nummer).Wert.Trim() + " " + VwTelefon).Trim();
			}
			if(kz.VertreterAndruckenJN)
			{
				DAL.Kontakt.Kontakt k = new DAL.Kontakt.Kontakt(FirmenStammdaten);
				k.Refresh(kz.Kunde.Nummer, DAL.Common.DBAL.FetchDirection.Equal);
				if(k.Kundenzusatzdaten.Vertreter1 != null && k.Kundenzusatzdaten.Vertreter1.Nummer != 0)
				{
					if(Tmp.Trim() != "") Tmp = Tmp + "\n";
					Tmp = Tmp + FirmenStammdaten.Konfigurationen.Formulartext(160, kz.Sprache.Nummer).Wert.Trim();
					Tmp = Tmp + " " + k.Kundenzusatzdaten.Vertreter1.Vorname + " " + k.Kundenzusatzdaten.Vertreter1.Zuname;
					if(k.Kundenzusatzdaten.Vertreter1.Telefon.Trim() != "")
						Tmp = Tmp + "  " + FirmenStammdaten.Konfigurationen.Formulartext(161, kz.Sprache.Nummer).Wert.Trim() + " " + k.Kundenzusatzdaten.Vertreter1.Telefon;
					if(k.Kundenzusatzdaten.Vertreter1.Fax.Trim() != "")
						Tmp = Tmp + "  " + FirmenStammdaten.Konfigurationen.Formulartext(162, kz.Sprache.Nummer).Wert.Trim() + " " + k.Kundenzusatzdaten.Vertreter1.Fax;
				}
			}
			if(kz.Einleitungstext.Trim() != "")
				if(Tmp.Trim() == "") Tmp = kz.Einleitungstext; else Tmp = Tmp + "\n" + kz.Einleitungstext;
			// Prices are always printed on invoices (true in the MitPreis slot), and the sorting
			// flag goes into the slot that confirmations fill with MitSumme.
			CreateBelegCommand c = new CreateBelegCommand(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen,
					kz.Auftragsart, Belegart.Rechnung, kz.Verwaltungsnummer, Belegnummer, Belegdatum, VwOrt, VwAnschrift, Zusatztext, Zeile, 
					RETabellenBeginnHöhe, RIintZeilenVorPositionen, RETabellePositionshöhe, RETabellePositionsbreite,
					true, sKzFarbe, BruttoAuftragswert(Berechnungsgrundlage.Liefermenge), kz.Auftragsrabatt, USTBetrag(Berechnungsgrundlage.Liefermenge),
					new WährungsView(kz.Währung).Hauptwährung, kz.Umsatzsteuerbefreiungstext.Wert, 
					USTListe, BruttoAuftragswertListe, XMLPositionszeilen, VwUID, Tmp,
					FirmenStammdaten, kz.Sprache.Nummer,
					kz.BN_Preis, kz.Auftragsart.Nummer, kz.Rechnungsart.Nummer, RESortierung
					);

			return (Guid)c.ExecuteScalar();
		}

		/// <summary>
		/// Erstellt eine Sammelrechnung.
		/// </summary>
		/// <param name="Kopfzeilen"></param>
		private static Guid Create_Sammelrechnung(ref int Belegnummer, ArrayList Kopfzeilen, int Rechnungsart)
		{
			// Overload that uses today's date as the document date.
			return Create_Sammelrechnung(ref Belegnummer, Kopfzeilen, Rechnungsart, DateTime.Today);
		}

		/// <summary>
		/// Erstellt eine Sammelrechnung.
		/// </summary>
		/// <param name="Kopfzeilen"></param>
		private static Guid Create_Sammelrechnung(ref int Belegnummer, ArrayList Kopfzeilen, int Rechnungsart, DateTime Belegdatum)
		{
			// The first header in the list supplies company data, configuration, address,
			// language, currency, order type, discount and texts for the whole document, so the
			// list must hold at least one AuftragKopfzeile.
			AuftragKopfzeile a = (AuftragKopfzeile)Kopfzeilen[0];
			KopfzeileItem kz = (KopfzeileItem)a;
			FirmenStammdaten FirmenStammdaten = a.FirmenStammdaten;

			// Unlike single invoices there is no project-marker override: only a zero number is
			// replaced by the next invoice number.
			if(Belegnummer == 0) Belegnummer = GetBelegnummer(FirmenStammdaten, Belegart.Rechnung);

			BelegKonfigurationItemView bko = FirmenStammdaten.Konfigurationen.Rechnung(kz.Auftragsart);
			string sProjekt = FirmenStammdaten.Projektschalter(ProjektschalterID.AB_wie_AuftragsNr);

			string Zeile = "";
			string VwAnschrift = "";
			// Stays empty unless the detailed mode below collects the distinct delivery days.
			string Lieferdatum = "";
			int VwKundennummer = -1;
			string VwTelefon = "";
			string VwOrt = "";
			string VwUID = "";
			if(kz.Umsatzsteuerbefreiungstext.Nummer != 2) VwUID = kz.UID_Nr;
			if(kz.RechnungsanschriftID != Guid.Empty)
			{
				if(kz.RechnungsanschriftID != kz.Kunde.ID)
				{
					DAL.Kontakt.Kontakt k = new DAL.Kontakt.Kontakt(a.FirmenStammdaten);
					k.Refresh(kz.RechnungsanschriftID);
					KontaktItem ka = k;
					VwAnschrift = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", ka.Anrede, ka.Zuname, ka.Vorname, ka.Name2, ka.Name3, ka.Strasse, ka.Land, ka.PLZ, ka.Ort, kz.Sprache.Nummer);
					VwKundennummer = ka.Kontaktnummer;
					VwTelefon = (ka.Telefon.Trim() + " M: " + ka.Mobiltelefon.Trim()).Trim();
					VwUID = k.Kundenzusatzdaten.UID_NR;
					VwOrt = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", kz.Anrede, kz.Zuname, kz.Vorname, kz.Name2, kz.Name3, kz.Strasse, kz.Land, kz.PLZ, kz.Ort, kz.Sprache.Nummer);
				}
				else
				{
					VwAnschrift = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", kz.Anrede, kz.Zuname, kz.Vorname, kz.Name2, kz.Name3, kz.Strasse, kz.Land, kz.PLZ, kz.Ort, kz.Sprache.Nummer);
					VwKundennummer = kz.Kunde.Nummer;
					VwTelefon = (kz.Kunde.Telefon.Trim() + " M: " + kz.Kunde.Mobiltelefon.Trim()).Trim();
				}
			}
			else
			{
				DAL.Rechnungsanschrift.Rechnungsanschrift ra = new DAL.Rechnungsanschrift.Rechnungsanschrift((IDbConnection)a.FirmenStammdaten.Database.ServerConnection, a.FirmenStammdaten.Tabellennamen);
				if(kz.Rechnungsempfänger.ID != Guid.Empty) ra.Refresh(kz.Rechnungsempfänger.ID);
				if(ra.Empty)
				{
					VwAnschrift = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", kz.Anrede, kz.Zuname, kz.Vorname, kz.Name2, kz.Name3, kz.Strasse, kz.Land, kz.PLZ, kz.Ort, kz.Sprache.Nummer);
					VwKundennummer = kz.Kunde.Nummer;
					VwTelefon = (kz.Kunde.Telefon.Trim() + " M: " + kz.Kunde.Mobiltelefon.Trim()).Trim();
				}
				else
				{
					RechnungsanschriftItem rai = ra;
					VwAnschrift = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", rai.Anrede, rai.Zuname, rai.Vorname, rai.Name2, rai.Name3, rai.Strasse, rai.Land, rai.PLZ, rai.Ort, kz.Sprache.Nummer);
					VwKundennummer = rai.Anschrift.Nummer;
					VwTelefon = (rai.Anschrift.Telefon.Trim() + " M: " + rai.Anschrift.Mobiltelefon.Trim()).Trim();
					VwUID = rai.UID_Nr;
					VwOrt = Kopfzeile.SetupAnschrift(FirmenStammdaten, "", kz.Anrede, kz.Zuname, kz.Vorname, kz.Name2, kz.Name3, kz.Strasse, kz.Land, kz.PLZ, kz.Ort, kz.Sprache.Nummer);
				}
			}

			// Header lines are only invoice date, customer number and processor; no per-order
			// numbers or dates appear here.
			string Bkb1 = FirmenStammdaten.Konfigurationen.Formulartext(103, kz.Sprache.Nummer).Wert.Trim(); // Kundennummer
			string Bkb2 = FirmenStammdaten.Konfigurationen.Formulartext(112, kz.Sprache.Nummer).Wert.Trim(); // Rechnungsdatum
			string Bkb3 = FirmenStammdaten.Konfigurationen.Formulartext(165, kz.Sprache.Nummer).Wert.Trim(); // Sachbearbeiter

			if(VwKundennummer < 1) VwKundennummer = kz.Kunde.Nummer;
			Zeile = Zeile + Bkb2 + "\n" + Belegdatum.ToShortDateString() + "\n";
			Zeile = Zeile + Bkb1 + "\n" + VwKundennummer + "\n";
			if(sProjekt.IndexOf("MIBEDOR") != -1)
			{
				if(bko[BelegKonfigId.Kd_Telefonnr])
				{
					Zeile = Zeile + kz.Kunde.Telefon + "\n \n";
					Zeile = Zeile + kz.Kunde.Mobiltelefon + "\n ";
				}
				VwTelefon = "";
			}

			if(kz.Bearbeiter.Trim() != "") Zeile = Zeile + Bkb3 + "\n" + kz.Bearbeiter.Trim() + "\n";

			bool _MitPreis = true;
			bool MitSumme = true;
			double TabellePositionshöhe = 0;
			double TabellePositionsbreite = 0;
			double TabellenBeginnHöhe = 0;
			string KzFarbe = "";

			Kopfzeile.GetCommonBelegInfo(FirmenStammdaten, kz.Sprache.Nummer, out KzFarbe, out TabellenBeginnHöhe, out TabellePositionshöhe, out TabellePositionsbreite);
			// Totals across all headers: gross and tax amounts are summed, htUst sums net per tax
			// rate, and slZw sums gross per key of BruttoAuftragswerte.
			double Auftragswert = 0;
			double USTBetrag = 0;
			Hashtable htUst = new Hashtable();
			SortedList slZw = new SortedList();
			ArrayList arPos = new ArrayList();
			Hashtable htBelegAnzahl = new Hashtable();
			Hashtable htBelegMenge = new Hashtable();

			foreach(AuftragKopfzeile k in Kopfzeilen)
			{
				Auftragswert += k.BruttoAuftragswert(Berechnungsgrundlage.Liefermenge);
				USTBetrag += k.USTBetrag(Berechnungsgrundlage.Liefermenge);

				foreach(USTPosition ustp in k.USTPositionen(Berechnungsgrundlage.Liefermenge))
				{
					// Example: two headers with net 100 and 50 at rate 20 produce one entry, 20 →
					// 150.
					if(!htUst.ContainsKey(ustp.Umsatzsteuer)) htUst.Add(ustp.Umsatzsteuer, 0.0);
					htUst[ustp.Umsatzsteuer] = (double)htUst[ustp.Umsatzsteuer] + ustp.Netto;
				}

				SortedList sl = k.BruttoAuftragswerte(Berechnungsgrundlage.Liefermenge);
				foreach(DictionaryEntry de in k.BruttoAuftragswerte(Berechnungsgrundlage.Liefermenge))
				{
					if(!slZw.ContainsKey(de.Key)) slZw.Add(de.Key, 0.0);
					slZw[de.Key] = (double)slZw[de.Key] + (double)de.Value;
				}

				// In this mode positions from all headers are merged. A position joins an earlier
				// one with equal article number, text, price and both discounts, as long as the
				// earlier one's delivered quantity is not negative; its ordered and delivered
				// quantities are then added to the earlier one's totals.
				if(Rechnungsart == 2) // detaillierte Sammelrechnung
				{
					KopfzeileItem kzk = (KopfzeileItem)k;
					if(kzk != null)
					{
						string SzL = kzk.Lieferdatum.ToString("dd.MM.yy");
						// Each distinct delivery day, formatted dd.MM.yy, is appended after ", ".
						// The substring search skips days that are already listed.
						if(Lieferdatum.IndexOf(SzL) == -1) Lieferdatum = Lieferdatum + ", " + SzL;
					}
					foreach(PositionszeileItem p in k.PositionszeileList)
					{
						bool gefunden = false;
						foreach(PositionszeileItem p2 in arPos)
						{
							if(p2.Artikel.ArtikelnummerDB == p.Artikel.ArtikelnummerDB & p2.Text == p.Text & p2.Preis == p.Preis & p2.Liefermenge >= 0)
							{
								if(p2.Konditionenrabatt == p.Konditionenrabatt & p2.Sonderrabatt == p.Sonderrabatt)
								{
									gefunden = true;
									// Merged quantities live in the two hashtables keyed by the
									// surviving position object, so the positions' own quantity
									// fields stay unchanged.
									htBelegAnzahl[p2] = (double)htBelegAnzahl[p2] + p.Bestellmenge;
									htBelegMenge[p2] = (double)htBelegMenge[p2] + p.Liefermenge;
									break;
								}
							}
						}
						if(!gefunden)
						{
							htBelegAnzahl[p] = p.Bestellmenge;
							htBelegMenge[p] = p.Liefermenge;
							arPos.Add(p);
						}
					}
				}
				else
				{
					// Otherwise every position is listed on its own, stamped with its header's
					// delivery note number and delivery date, which its XML row then carries.
					foreach(PositionszeileItem p in k.PositionszeileList)
					{
						p.Lieferscheinnummer = ((KopfzeileItem)k).Lieferscheinnummer;
						p.Lieferscheindatum = ((KopfzeileItem)k).Lieferdatum;
						htBelegAnzahl[p] = p.Bestellmenge;
						htBelegMenge[p] = p.Liefermenge;
						arPos.Add(p);
					}
				}
			}
			// Drops the leading ", " of the collected days. With two days d1 and d2 the text goes
			// from ", d1, d2" to "d1, d2".
			if(Lieferdatum.Length > 2) Lieferdatum = Lieferdatum.Substring(2);

			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml("<Root/>");
			// Each listed position becomes one XML row carrying the accumulated ordered and
			// delivered quantities from the hashtables.
			foreach(PositionszeileItem p in arPos) 
			{
				Kopfzeile.SetupSammelrechnungPositionszeileXML(xmlDoc, p, (double)htBelegAnzahl[p], (double)htBelegMenge[p], Belegart.Rechnung,
					Berechnungsgrundlage.Liefermenge, FirmenStammdaten, p.Lieferscheinnummer, p.Lieferscheindatum, kz.Sprache);
			}

			string USTListe = "";
			string BruttoAuftragswertListe = "";
			// htUst is a Hashtable, so the order of tax rates in the list is not defined, while
			// the gross list follows the sorted keys of slZw. Both use absolute values in the same
			// two-line format as single documents.
			foreach(DictionaryEntry de in htUst)
			{
				USTListe = USTListe + Math.Abs((double)de.Value).ToString() + "\n" + Math.Abs((double)de.Key).ToString() + "\n";
			}
			foreach(DictionaryEntry de in slZw)
			{
				BruttoAuftragswertListe = BruttoAuftragswertListe + (string)de.Key + "\n" + Math.Abs((double)de.Value).ToString() + "\n";
			}

			int RIintZeilenVorPositionen = bko.LeerzeilenZwischenPositionen;
			string XMLPositionszeilen = xmlDoc.InnerXml;
			string Zusatztext = "";
			string Einleitungstext;
			// The credit decision uses the sign of the summed gross total of all headers, with the
			// same text rules as Create_Rechnung.
			if(Auftragswert > 0)
			{
				Einleitungstext = FirmenStammdaten.Konfigurationen.Formulartext(Belegart.Rechnung, kz.Sprache.Nummer).Wert;
				Zusatztext = a.GetCommonZusatztext(bko, Einleitungstext);
			}
			else
			{
				if(sProjekt.IndexOf("SELSATRO") != -1)
				{
					Einleitungstext = FirmenStammdaten.Konfigurationen.Formulartext(Belegart.Gutschrift, kz.Sprache.Nummer).Wert;
					Zusatztext = a.GetCommonZusatztext(bko, Einleitungstext);
				}
				else
				{
					Zusatztext = FirmenStammdaten.Konfigurationen.Formulartext(Belegart.Gutschrift, kz.Sprache.Nummer).Wert;
				}
			}
			string tmp = "";
			if(bko[BelegKonfigId.Kd_Telefonnr])
			{
				if(VwTelefon != "")
					tmp = tmp + (FirmenStammdaten.Konfigurationen.Formulartext(179, kz.Sprache.Nummer).Wert.Trim() + " " + VwTelefon).Trim();
			}
			if(kz.VertreterAndruckenJN)
			{
				DAL.Kontakt.Kontakt k = new DAL.Kontakt.Kontakt(FirmenStammdaten);
				k.Refresh(kz.Kunde.Nummer, DAL.Common.DBAL.FetchDirection.Equal);
				if(k.Kundenzusatzdaten.Vertreter1 != null && k.Kundenzusatzdaten.Vertreter1.Nummer != 0)
				{
					if(tmp.Trim() != "") tmp = tmp + "\n";
					tmp = tmp + FirmenStammdaten.Konfigurationen.Formulartext(160, kz.Sprache.Nummer).Wert.Trim();
					tmp = tmp + " " + k.Kundenzusatzdaten.Vertreter1.Vorname + " " + k.Kundenzusatzdaten.Vertreter1.Zuname;
					if(k.Kundenzusatzdaten.Vertreter1.Telefon.Trim() != "")
						tmp = tmp + "  " + FirmenStammdaten.Konfigurationen.Formulartext(161, kz.Sprache.Nummer).Wert.Trim() + " " + k.Kundenzusatzdaten.Vertreter1.Telefon;
					if(k.Kundenzusatzdaten.Vertreter1.Fax.Trim() != "")
						tmp = tmp + "  " + FirmenStammdaten.Konfigurationen.Formulartext(162, kz.Sprache.Nummer).Wert.Trim() + " " + k.Kundenzusatzdaten.Vertreter1.Fax;
				}
			}
			if(kz.Einleitungstext.Trim() != "")
				if(tmp.Trim() == "") tmp = kz.Einleitungstext; else tmp = tmp + "\n" + kz.Einleitungstext;
			// The combined command also receives the delivery day list, and both MitPreis and
			// MitSumme are fixed at true.
			CreateSammelBelegCommand c = new CreateSammelBelegCommand(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen,
					kz.Auftragsart, Belegart.Rechnung, kz.Verwaltungsnummer, Belegnummer, Belegdatum, VwOrt, VwAnschrift, Zusatztext, Zeile, 
					TabellenBeginnHöhe, RIintZeilenVorPositionen, TabellePositionshöhe, TabellePositionsbreite,
					_MitPreis, KzFarbe,
					Auftragswert, kz.Auftragsrabatt, USTBetrag,
					new WährungsView(kz.Währung).Hauptwährung, kz.Umsatzsteuerbefreiungstext.Wert, 
					USTListe, BruttoAuftragswertListe, XMLPositionszeilen, VwUID, tmp,
					a.FirmenStammdaten, kz.Sprache.Nummer,
					kz.BN_Preis, kz.Auftragsart.Nummer, kz.Rechnungsart.Nummer, Lieferdatum, MitSumme);

			return (Guid)c.ExecuteScalar();
		}

		#endregion

		/// <summary>
		/// Speichert das Kopfzeilenobjekt in der Datenbank.
		/// </summary>
		public override void Update()
		{
			// Before the base save, an unnumbered header takes the next order number. Every
			// document method in this file saves through here, so the headers they save carry a
			// Verwaltungsnummer.
			if(Empty) return;

			KopfzeileItem kz = this;
			if(kz.Verwaltungsnummer == 0)
			{
				int i = 0;
				i = GetBelegnummer(FirmenStammdaten, Belegart.Auftrag);
				kz.Verwaltungsnummer = i;
			}

			base.Update();
		}
		/// <summary>
		/// Zum Kopieren.
		/// </summary>
		public void New(Kopfzeile kz, bool CompressPositions, FirmenStammdaten FirmenStammdaten)
		{
			// Clears this object first, so with an empty source it ends up empty.
			Clear();

			if(kz.Empty) return;
			KontaktItemView kontaktNeu = ((KopfzeileItem)kz).Kunde;
			// Copy creates the new header as an active header for the source's customer,
			// optionally with compressed positions. This object is then reloaded from the store by
			// the new order number.
			KopfzeileItemView kzn = kz.Copy(kontaktNeu, Kopfzeilenart.Aktiviert, CompressPositions, FirmenStammdaten);
			Refresh(kzn.Verwaltungsnummer, FirmenStammdaten.Konstanten);
		}
	}
}
