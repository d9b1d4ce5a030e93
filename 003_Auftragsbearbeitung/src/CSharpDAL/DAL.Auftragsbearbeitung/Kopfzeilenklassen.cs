/*
 * Builds the printable purchase-order and quote documents for an order header and stores each one
 * on the server as a new document record. The public Erstellen method refuses an empty header and
 * any header already marked as printed. It then fills in a document number if none is set and
 * calls the private Create method. That method builds the address, header, footer, opening text,
 * tax sums and goods-value sums as newline-separated strings. It passes them to CreateBelegCommand
 * and returns the Guid the command gives back. Afterwards the status moves to printed and Update
 * persists it, drawing a Verwaltungsnummer first when it is still zero.
 */
using System;
using System.Data;
using System.Collections;
using System.Globalization;

using DAL.Common;
using DAL.Konstante;
using DAL.Position;
using DAL.Auftrag.DBAL;
using DAL.Common.XML;
using DAL.Konfiguration;
using DAL.Person;
using DAL.Projekt;
using DAL.Lizenz;
using DAL.Stammdaten;
using DAL.Warenwirtschaft;
using DAL.Ausstattung;
using DAL.KostenEinnahmen;
using DAL.Buchhaltung;
using DAL.AutoLager;
using DAL.Exchange;
using DAL.Rechnungsanschrift;
using DAL.Kontakt;


namespace DAL.Auftrag
{
    /// <summary>
    /// Order header of kind Bestellung; the number, address and text fields come from the
    /// KopfzeileItem view that the header is cast to.
    /// </summary>
    public class BestellKopfzeile : Kopfzeile
    {
        public BestellKopfzeile(FirmenStammdaten FirmenStammdaten):base(FirmenStammdaten,Kopfzeilenart.Bestellung)
        {

        }
		
		#region Interface implementation

		/// <summary>
		/// Returns Guid.Empty when nothing is created, either because the header is empty or
		/// because its status number has already reached Bestellung_gedruckt; otherwise it returns
		/// the new document's Guid.
		/// </summary>
		public Guid BestellungErstellen()
		{
			if (this.Empty) return Guid.Empty;

			KopfzeileItem Item = (KopfzeileItem) this;
			if (Item.Status.Nummer >= FirmenStammdaten.Programmsteuerkonstanten.Bestellung_gedruckt.Nummer) return Guid.Empty;
			
			// A zero Rechnungsnummer takes the Verwaltungsnummer, and Create_Bestellung prints
			// that value as the document number.
			if (Item.Rechnungsnummer == 0) Item.Rechnungsnummer = Item.Verwaltungsnummer;

			//for security reasons the document is first written to the server and then updated
			Guid ID = Create_Bestellung();

			// Raising the status to Bestellung_gedruckt makes every later call stop at the status
			// check above, so the same header yields at most one stored document.
			if (Item.Status.Nummer < FirmenStammdaten.Programmsteuerkonstanten.Bestellung_gedruckt.Nummer) Item.Status = FirmenStammdaten.Programmsteuerkonstanten.Bestellung_gedruckt;
			// Update writes the new status back and assigns a Verwaltungsnummer if it is still
			// zero; the call is skipped while the item's state is Inserted.
			if (Item.ItemState != DALItemState.Inserted) Update();
			
			return ID;
		}

		#endregion

		#region Serverfunctions
		/// <summary>
		/// Every text block is a run of lines joined by "\n", mostly label/value pairs, and the
		/// command receives them as plain strings. The cast of the scalar result to Guid throws if
		/// the command returns anything that is not a Guid.
		/// </summary>
		private Guid Create_Bestellung()
		{
			KopfzeileItem Item = (KopfzeileItem) this;

			double LL, RL, BO;
			string USt;

			// The per-Auftragsart configuration decides which optional header and footer blocks
			// appear and how many blank lines separate positions.
			BelegKonfigurationItemView BKIV = FirmenStammdaten.Konfigurationen.Bestellung(Item.Auftragsart);

			//retrieve variable infos
			string AutoLagermodus = FirmenStammdaten.Projektschalter(ProjektschalterID.AutoLagerverwaltung);

			int Rechnungsnummer = Item.Rechnungsnummer;

			int WZ = BKIV.LeerzeilenZwischenPositionen;
			string Pos = GetPositionszeilenXML(Belegart.Bestellung, Berechnungsgrundlage.Liefermenge, Item.Sprache);

			// Only the billing address is filled for orders; AnschriftKundenID is passed empty.
			string AnschriftKundenID = "";
			string AnschriftRechnung = "";
			string TelefaxKnd = "";
			

			//Prepare belegkopfzeile
			AnschriftRechnung = SetupAnschrift(FirmenStammdaten,"",Item.Anrede,Item.Zuname,Item.Vorname,Item.Name2,Item.Name3,Item.Strasse,Item.Land,Item.PLZ,Item.Ort, Item.Sprache.Nummer);
			// The outer Trim drops the joining space when one number is blank, so "0123" with an
			// empty mobile gives "0123" and not "0123 ".
			TelefaxKnd = (Item.Kunde.Telefon.Trim() + " " + Item.Kunde.Mobiltelefon.Trim()).Trim();
			
			string BelegKopf = "";

			string TextDatum = FirmenStammdaten.Konfigurationen.Formulartext(101, Item.Sprache.Nummer).Wert.Trim();
			string TextBelegnummer = FirmenStammdaten.Konfigurationen.Formulartext(106, Item.Sprache.Nummer).Wert.Trim();
			string TextKundennummer = FirmenStammdaten.Konfigurationen.Formulartext(102, Item.Sprache.Nummer).Wert.Trim();

			string TextBearbeiter = FirmenStammdaten.Konfigurationen.Formulartext(165, Item.Sprache.Nummer).Wert.Trim();
			string TextLiefertermin = FirmenStammdaten.Konfigurationen.Formulartext(111, Item.Sprache.Nummer).Wert.Trim();

			BelegKopf += TextBelegnummer + "\n" + Item.Auftragsdatum.ToShortDateString() + "\n" + TextKundennummer + "\n" + Item.Kunde.Nummer + "\n";

			// Prints a delivery line only when Lieferdatum is enabled; with the
			// Lieferdatum_kalenderwoche switch set, the plain date is printed, otherwise the
			// week/year form below.
			if (BKIV[BelegKonfigId.Lieferdatum])
			{
				if (BKIV[BelegKonfigId.Lieferdatum_kalenderwoche])
					BelegKopf += TextLiefertermin + "\n" + Item.Lieferdatum.ToShortDateString() + "\n";
				else
				{
					string KWText = FirmenStammdaten.Konfigurationen.Formulartext(180, Item.Sprache.Nummer).Wert.Trim();
					if (KWText.Length > 0) KWText = KWText + " ";

					GregorianCalendar gc = new GregorianCalendar();
					DateTime Datum = Item.Lieferdatum;
					// GetWeekOfYear never rolls late December into week 1 of the next year, so a
					// December date in the week that owns the next year's first Thursday comes
					// back as 53.
					int KW = gc.GetWeekOfYear(Datum, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

					// The check tells a real week 53 from a rolled-over one: seven days later, a
					// real week 53 lands in week 1, but a week that belongs to the next year lands
					// in week 2 and is renumbered 1.
					if (KW > 52)
					{
						DateTime Datum_verschoben = Datum.AddDays(7);
						int KW_verschoben = gc.GetWeekOfYear(Datum_verschoben, CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
						if (KW_verschoben == 2)
						{
							KW = 1;
						}
					}

					// A renumbered week 1 still carries a December date, so the following year is
					// printed, for example "1/" plus Year+1 instead of the current year.
					if (KW == 1 && Datum.Month == 12)
					{
						int Jahr = Datum.Year+1;
						BelegKopf += TextLiefertermin + "\n" + KWText + KW.ToString() + "/" + Jahr.ToString() + "\n";
					}
					else
						BelegKopf += TextLiefertermin + "\n" + KWText + KW.ToString() + "/" + Datum.Year.ToString() + "\n";
				}
			}
			
			// When the AutoLagerverwaltung switch value contains this token, the customer's phone
			// and mobile are written into the header if kundenummer is enabled. TelefaxKnd is
			// cleared so that the phone line in the opening text is not printed as well.
			if (AutoLagermodus.IndexOf("MIBEDOR") != -1)
			{
				if (BKIV[BelegKonfigId.kundenummer])
				{
					BelegKopf += Item.Kunde.Telefon + "\n" + " " + "\n";
					BelegKopf += Item.Kunde.Mobiltelefon + "\n" + " ";
				}
				TelefaxKnd = "";
			}

			// The Bearbeiter pair is added only for a non-blank name and is trimmed on output.
			if (Item.Bearbeiter.Trim() != "") BelegKopf += TextBearbeiter + "\n" + Item.Bearbeiter.Trim() + "\n";

			//Prepare belegfußzeile
			string BelegFuss = "";

			ZahlungsbedingungItemView ZB = new ZahlungsbedingungItemView(Item.Zahlungsbedingung);

			string TextZahlungsbedingung = FirmenStammdaten.Konfigurationen.Formulartext(122, Item.Sprache.Nummer).Wert.Trim();
			string TextLieferbedingung = FirmenStammdaten.Konfigurationen.Formulartext(123, Item.Sprache.Nummer).Wert.Trim();
			string TextVersandart = FirmenStammdaten.Konfigurationen.Formulartext(124, Item.Sprache.Nummer).Wert.Trim();

			string TextZahlungsbedingung_Netto = FirmenStammdaten.Konfigurationen.Formulartext(176, Item.Sprache.Nummer).Wert.Trim();
			string TextZahlungsbedingung_Skonto = FirmenStammdaten.Konfigurationen.Formulartext(177, Item.Sprache.Nummer).Wert.Trim();

			// Labels get a trailing space only when they exist, so a missing label leaves no
			// leading blank before the value.
			if (TextZahlungsbedingung != "") TextZahlungsbedingung = TextZahlungsbedingung + " ";
			if (TextLieferbedingung != "") TextLieferbedingung = TextLieferbedingung + " ";
			if (TextVersandart != "") TextVersandart = TextVersandart + " ";

			// Each footer line is added with a leading "\n" and only when its configuration flag
			// is set and its Bezeichnung is not blank.
			if (BKIV[BelegKonfigId.Zahlungsbedingung] && Item.Zahlungsbedingung.Bezeichnung.Trim() != "") BelegFuss += "\n" + TextZahlungsbedingung + ZB.ToStringSprache(TextZahlungsbedingung_Netto, TextZahlungsbedingung_Skonto);
			if (BKIV[BelegKonfigId.Lieferbedingung] && Item.Lieferbedingung.Bezeichnung.Trim() != "") BelegFuss += "\n" + TextLieferbedingung + Item.Lieferbedingung.Bezeichnung;
			if (BKIV[BelegKonfigId.Versandart] && Item.Versandart.Bezeichnung.Trim() != "") BelegFuss += "\n" + TextVersandart + Item.Versandart.Bezeichnung;

			string Abschlusstext = FirmenStammdaten.Konfigurationen.Formulartext(Belegart.Bestellung, Item.Sprache.Nummer).Wert;
			if (Abschlusstext.Trim() != "") BelegFuss += "\n" + Abschlusstext;

			// Strips the single leading newline left by the first footer entry: with only a
			// shipping line, "\nVersand: Post" becomes "Versand: Post".
			if (BelegFuss.Length > 0) if (BelegFuss.Substring(0, 1) == "\n") BelegFuss = BelegFuss.Substring(1);

			bool BelegpreiseDrucken;
			bool BelegsummeDrucken;
			
			BelegpreiseDrucken = true;
			BelegsummeDrucken = true;
			
			// For any Auftragsart number above 1, both prices and the total are left off the
			// order.
			if (Item.Auftragsart.Nummer > 1)
			{
				BelegpreiseDrucken = false;
				BelegsummeDrucken = false;
			}

			//Umsatzsteuer und warenwert-sums
			string Netto = "";
			string Warenwert = "";

			// Two lines per tax position, net then tax, as absolute values, so negative amounts
			// print unsigned; the numbers use the default double-to-string formatting.
			foreach (USTPosition U in USTPositionen(Berechnungsgrundlage.Liefermenge))
			{
				Netto = Netto + Math.Abs(U.Netto) + "\n" + Math.Abs(U.Umsatzsteuer) + "\n";
			}

			// Keys come out in the SortedList's sort order, and each value must be a boxed double
			// or the cast throws; each key is followed by its absolute value.
			SortedList WKV = this.BruttoAuftragswerte(Berechnungsgrundlage.Liefermenge);

			foreach (string key in WKV.Keys)
			{
				Warenwert = Warenwert + key + "\n" + Math.Abs((double) WKV[key]) + "\n";
			}

			//Auslesen des Firmenstammes
			GetCommonBelegInfo(FirmenStammdaten,Item.Sprache.Nummer,out USt,out RL,out BO,out LL);
	
			//Umsatzsteuerbefreiung
			string Umsatzsteuerbefreiung = "";
			// The UID_Nr is printed for every exemption text except number 2.
			if (Item.Umsatzsteuerbefreiungstext.Nummer != 2) Umsatzsteuerbefreiung = Item.UID_Nr;

			//BelegAnfang

			string BelegAnfang = "";

			// The phone line opens the document only when kundenummer is enabled and a number
			// survived the step above.
			if (BKIV[BelegKonfigId.kundenummer] && TelefaxKnd != "")
			{
				BelegAnfang += (FirmenStammdaten.Konfigurationen.Formulartext(179, Item.Sprache.Nummer).Wert.Trim() + " " + TelefaxKnd).Trim();
			}

			// The introduction text goes on its own line after any phone line, or stands alone
			// when the opening text is still blank.
			if (Item.Einleitungstext.Trim() != "") if (BelegAnfang.Trim() == "") BelegAnfang = Item.Einleitungstext; else BelegAnfang = BelegAnfang + "\n" + Item.Einleitungstext;

			// The document date is today's date, not the order date; the price and total flags are
			// the ones derived from Auftragsart above.
			CreateBelegCommand CBC = new CreateBelegCommand(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen, Item.Auftragsart, Belegart.Bestellung, Item.Verwaltungsnummer, Rechnungsnummer, 
				DateTime.Today, AnschriftKundenID, AnschriftRechnung, BelegFuss, BelegKopf, RL, WZ, BO, LL, BelegpreiseDrucken, USt, this.BruttoAuftragswert(Berechnungsgrundlage.Liefermenge),
				Item.Auftragsrabatt, this.USTBetrag(Berechnungsgrundlage.Liefermenge), new WährungsView(Item.Währung).Hauptwährung, Item.Umsatzsteuerbefreiungstext.Wert, Netto, Warenwert, Pos, Umsatzsteuerbefreiung, BelegAnfang, FirmenStammdaten, Item.Sprache.Nummer, Item.BN_Preis, Item.Auftragsart.Nummer, Item.Rechnungsart.Nummer, BelegsummeDrucken);
			
			return (Guid) CBC.ExecuteScalar();
		}

		#endregion serverfunctions


		#region Other Functions
		/// <summary>
		/// Draws the next Bestellung number only while Verwaltungsnummer is zero, so a header keeps
		/// its number across repeated saves; an empty header is not saved.
		/// </summary>
		public override void Update()
		{
			if (this.Empty) return;
			KopfzeileItem Item =  (KopfzeileItem) this;
			
			if (Item.Verwaltungsnummer == 0)
			{
				int Kopfzeilennummer = 0;

				Kopfzeilennummer = GetBelegnummer(FirmenStammdaten, Belegart.Bestellung);
				Item.Verwaltungsnummer = Kopfzeilennummer;
			}

			base.Update();
		}
		#endregion
	}

    /// <summary>
    /// Quote header whose kind is ArchivAngebot when VomArchiv is true and Angebot otherwise.
    /// </summary>
    public class AngebotKopfzeile : Kopfzeile
    {
        public AngebotKopfzeile(FirmenStammdaten FirmenStammdaten, bool VomArchiv) : base(FirmenStammdaten,(VomArchiv) ? Kopfzeilenart.ArchivAngebot : Kopfzeilenart.Angebot)
        {

        }
		
		#region Interface implementation

		/// <summary>
		/// Follows the same guard, create and status-update sequence as the order, keyed to
		/// Angebotsnummer and Angebot_gedruckt; the caller decides whether prices and the total are
		/// printed.
		/// </summary>
		public Guid AngebotErstellen(bool bMitPreis, bool bMitSumme)
		{
			if (this.Empty) return Guid.Empty;

			KopfzeileItem Item = (KopfzeileItem) this;
			if (Item.Status.Nummer >= FirmenStammdaten.Programmsteuerkonstanten.Angebot_gedruckt.Nummer) return Guid.Empty;
			if (Item.Angebotsnummer == 0) Item.Angebotsnummer = Item.Verwaltungsnummer;

			//for security reasons the document is first written to the server and then updated
			Guid ID = Create_Angebot(bMitPreis, bMitSumme);

			if (Item.Status.Nummer < FirmenStammdaten.Programmsteuerkonstanten.Angebot_gedruckt.Nummer) Item.Status = FirmenStammdaten.Programmsteuerkonstanten.Angebot_gedruckt;
			if (Item.ItemState != DALItemState.Inserted) Update();
			
			return ID;
		}
		#endregion

		#region Serverfunctions
		/// <summary>
		/// Unlike the order, this resolves a separate billing address and prefixes mobile numbers
		/// with " M: ". It prints footer lines without checking configuration flags, adds a bank
		/// line, and can name the customer's representative.
		/// </summary>
		private Guid Create_Angebot(bool MitPreis, bool MitSumme)
		{
			KopfzeileItem Item = (KopfzeileItem) this;

			double LL, RL, BO;
			string USt;

            BelegKonfigurationItemView BKIV = FirmenStammdaten.Konfigurationen.Angebot(Item.Auftragsart);

			//retrieve variable infos
			int Rechnungsnummer = Item.Angebotsnummer;

			int WZ = BKIV.LeerzeilenZwischenPositionen;
			string Pos = GetPositionszeilenXML(Belegart.Angebot, Berechnungsgrundlage.Liefermenge, Item.Sprache);

			string AnschriftKundenID = "";
			string AnschriftRechnung = "";
			string TelefaxKnd = "";
			
            // There are three address cases: a billing contact different from the customer, the
            // customer as its own billing contact, or no contact ID, in which case the
            // Rechnungsempfänger record is tried.
            if (Item.RechnungsanschriftID != Guid.Empty)
            {
                if (Item.RechnungsanschriftID != Item.Kunde.ID)
                {
                    KontaktItem RaItem;

                    DAL.Kontakt.Kontakt Rechnungsadresse = new DAL.Kontakt.Kontakt(FirmenStammdaten);
                    Rechnungsadresse.Refresh(Item.RechnungsanschriftID);
                    RaItem = (KontaktItem)Rechnungsadresse;

                    // With a separate billing contact, that contact's address and phones are
                    // printed as the billing address, and the header's own address goes into
                    // AnschriftKundenID.
                    AnschriftRechnung = SetupAnschrift(FirmenStammdaten,"",RaItem.Anrede,RaItem.Zuname,RaItem.Vorname,RaItem.Name2,RaItem.Name3,RaItem.Strasse,RaItem.Land,RaItem.PLZ,RaItem.Ort, Item.Sprache.Nummer);
                    // An empty mobile leaves "0123 M:" after Trim, because only the trailing space
                    // is removed.
                    TelefaxKnd = (RaItem.Telefon.Trim() + " M: " + RaItem.Mobiltelefon.Trim()).Trim();

                    AnschriftKundenID = SetupAnschrift(FirmenStammdaten,"",Item.Anrede,Item.Zuname,Item.Vorname,Item.Name2,Item.Name3,Item.Strasse,Item.Land,Item.PLZ,Item.Ort, Item.Sprache.Nummer);
                }
                else
                {
					//Prepare belegkopfzeile
					AnschriftRechnung = SetupAnschrift(FirmenStammdaten,"",Item.Anrede,Item.Zuname,Item.Vorname,Item.Name2,Item.Name3,Item.Strasse,Item.Land,Item.PLZ,Item.Ort, Item.Sprache.Nummer);
					TelefaxKnd = (Item.Kunde.Telefon.Trim() + " M: " + Item.Kunde.Mobiltelefon.Trim()).Trim();
				}
            }
            else
            {
				DAL.Rechnungsanschrift.Rechnungsanschrift Raif1 = new DAL.Rechnungsanschrift.Rechnungsanschrift((System.Data.IDbConnection) FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen);
				// Refresh runs only for a non-empty Rechnungsempfänger ID; when Raif1 reports
				// Empty, the header's own address and the customer's phones are used.
				if (Item.Rechnungsempfänger.ID != Guid.Empty) Raif1.Refresh(Item.Rechnungsempfänger.ID);
				if (Raif1.Empty) 
				{
					AnschriftRechnung = SetupAnschrift(FirmenStammdaten,"",Item.Anrede,Item.Zuname,Item.Vorname,Item.Name2,Item.Name3,Item.Strasse,Item.Land,Item.PLZ,Item.Ort, Item.Sprache.Nummer);
					TelefaxKnd = (Item.Kunde.Telefon.Trim() + " M: " + Item.Kunde.Mobiltelefon.Trim()).Trim();
				}
				else
				{
					RechnungsanschriftItem RaItem1 = (RechnungsanschriftItem) Raif1;
					AnschriftRechnung = SetupAnschrift(FirmenStammdaten,"",RaItem1.Anrede,RaItem1.Zuname,RaItem1.Vorname,RaItem1.Name2,RaItem1.Name3,RaItem1.Strasse,RaItem1.Land,RaItem1.PLZ,RaItem1.Ort, Item.Sprache.Nummer);
					TelefaxKnd = (RaItem1.Anschrift.Telefon.Trim() + " M: " + RaItem1.Anschrift.Mobiltelefon.Trim()).Trim();
					AnschriftKundenID = SetupAnschrift(FirmenStammdaten,"",Item.Anrede,Item.Zuname,Item.Vorname,Item.Name2,Item.Name3,Item.Strasse,Item.Land,Item.PLZ,Item.Ort, Item.Sprache.Nummer);
				}
			}

			string BelegKopf = "";
			string TextDatum = FirmenStammdaten.Konfigurationen.Formulartext(107, Item.Sprache.Nummer).Wert.Trim();
			string TextBelegnummer = FirmenStammdaten.Konfigurationen.Formulartext(103, Item.Sprache.Nummer).Wert.Trim();

			string TextBearbeiter = FirmenStammdaten.Konfigurationen.Formulartext(165, Item.Sprache.Nummer).Wert.Trim();

			BelegKopf += TextDatum + "\n" + Item.Angebotsdatum.ToShortDateString() + "\n" + TextBelegnummer + "\n" + Item.Kunde.Nummer + "\n";
			
			// Same token test and effect as on the order: phone lines go into the header and
			// TelefaxKnd is cleared.
			string AutoLagermodus = FirmenStammdaten.Projektschalter(ProjektschalterID.AutoLagerverwaltung);
			if (AutoLagermodus.IndexOf("MIBEDOR") != -1)
			{
				if (BKIV[BelegKonfigId.kundenummer])
				{
					BelegKopf += Item.Kunde.Telefon + "\n" + " " + "\n";
					BelegKopf += Item.Kunde.Mobiltelefon + "\n" + " ";
				}
				TelefaxKnd = "";
			}

			if (Item.Bearbeiter.Trim() != "") BelegKopf += TextBearbeiter + "\n" + Item.Bearbeiter.Trim() + "\n";

			//Prepare belegfußzeile
			string BelegFuss = "";

			ZahlungsbedingungItemView ZB = new ZahlungsbedingungItemView(Item.Zahlungsbedingung);

			string TextZahlungsbedingung = FirmenStammdaten.Konfigurationen.Formulartext(122, Item.Sprache.Nummer).Wert.Trim();
			string TextLieferbedingung = FirmenStammdaten.Konfigurationen.Formulartext(123, Item.Sprache.Nummer).Wert.Trim();
			string TextVersandart = FirmenStammdaten.Konfigurationen.Formulartext(124, Item.Sprache.Nummer).Wert.Trim();

			string TextZahlungsbedingung_Netto = FirmenStammdaten.Konfigurationen.Formulartext(176, Item.Sprache.Nummer).Wert.Trim();
			string TextZahlungsbedingung_Skonto = FirmenStammdaten.Konfigurationen.Formulartext(177, Item.Sprache.Nummer).Wert.Trim();

			if (TextZahlungsbedingung != "") TextZahlungsbedingung = TextZahlungsbedingung + " ";
			if (TextLieferbedingung != "") TextLieferbedingung = TextLieferbedingung + " ";
			if (TextVersandart != "") TextVersandart = TextVersandart + " ";

			// The payment line is added whenever the formatted payment terms are not blank; the
			// delivery, shipping and bank lines are tested only for blank text.
			if (ZB.ToStringSprache(TextZahlungsbedingung_Netto, TextZahlungsbedingung_Skonto).Trim() != "") BelegFuss += "\n" + TextZahlungsbedingung + ZB.ToStringSprache(TextZahlungsbedingung_Netto, TextZahlungsbedingung_Skonto);
			if (Item.Lieferbedingung.Bezeichnung.Trim() != "") BelegFuss += "\n" + TextLieferbedingung + Item.Lieferbedingung.Bezeichnung;
			if (Item.Versandart.Bezeichnung.Trim() != "")      BelegFuss += "\n" + TextVersandart + Item.Versandart.Bezeichnung;
			if (Bankverbindungstext.Trim() != "")              BelegFuss += "\n" + Bankverbindungstext;
			
			string Abschlusstext = FirmenStammdaten.Konfigurationen.Formulartext(Belegart.Angebot, Item.Sprache.Nummer).Wert;
			if (Abschlusstext.Trim() != "") BelegFuss += "\n" + Abschlusstext;

			// Removes the one leading newline, as on the order.
			if (BelegFuss.Length > 0) if (BelegFuss.Substring(0, 1) == "\n") BelegFuss = BelegFuss.Substring(1);

			//Umsatzsteuer und warenwert-sums
			string Netto = "";
			string Warenwert = "";
			
			foreach (USTPosition U in USTPositionen(Berechnungsgrundlage.Liefermenge))
			{
				Netto = Netto + Math.Abs(U.Netto) + "\n" + Math.Abs(U.Umsatzsteuer) + "\n";
			}

			SortedList WKV = this.BruttoAuftragswerte(Berechnungsgrundlage.Liefermenge);

			foreach (string key in WKV.Keys)
			{
				Warenwert = Warenwert + key + "\n" + Math.Abs((double) WKV[key]) + "\n";
			}

			//Auslesen des Firmenstammes
			GetCommonBelegInfo(FirmenStammdaten,Item.Sprache.Nummer,out USt,out RL,out BO,out LL);
	
			//Umsatzsteuerbefreiung
			string Umsatzsteuerbefreiung = "";
			if (Item.Umsatzsteuerbefreiungstext.Nummer != 2) Umsatzsteuerbefreiung = Item.UID_Nr;

			//BelegAnfang
			string BelegAnfang = "";
			
			if (BKIV[BelegKonfigId.kundenummer] && TelefaxKnd != "")
			{
				BelegAnfang += (FirmenStammdaten.Konfigurationen.Formulartext(179, Item.Sprache.Nummer).Wert.Trim() + " " + TelefaxKnd).Trim();
			}

			// The contact is reloaded by customer number; a representative with a non-zero Nummer
			// adds a line of label 160 and the full name. Phone (161) and fax (162) follow on the
			// same line, each separated by two spaces and each only when not blank.
			if (Item.VertreterAndruckenJN)
			{
				DAL.Kontakt.Kontakt KundenID = new DAL.Kontakt.Kontakt(FirmenStammdaten);
				KundenID.Refresh(Item.Kunde.Nummer,DAL.Common.DBAL.FetchDirection.Current);
				if (KundenID.Kundenzusatzdaten.Vertreter1 != null && KundenID.Kundenzusatzdaten.Vertreter1.Nummer != 0)
				{
					// A newline is inserted only if a phone line already stands in the opening
					// text.
					if (BelegAnfang.Trim() != "") BelegAnfang = BelegAnfang + "\n";
					BelegAnfang = BelegAnfang + FirmenStammdaten.Konfigurationen.Formulartext(160, Item.Sprache.Nummer).Wert.Trim() + " " + 
						KundenID.Kundenzusatzdaten.Vertreter1.Vorname + " " + KundenID.Kundenzusatzdaten.Vertreter1.Zuname;
					
					if (KundenID.Kundenzusatzdaten.Vertreter1.Telefon.Trim() != "")   
						BelegAnfang = BelegAnfang + "  " + FirmenStammdaten.Konfigurationen.Formulartext(161, Item.Sprache.Nummer).Wert.Trim() + " " + KundenID.Kundenzusatzdaten.Vertreter1.Telefon;

					if (KundenID.Kundenzusatzdaten.Vertreter1.Fax.Trim() != "")
						BelegAnfang = BelegAnfang + "  " + FirmenStammdaten.Konfigurationen.Formulartext(162, Item.Sprache.Nummer).Wert.Trim() + " " + KundenID.Kundenzusatzdaten.Vertreter1.Fax;
				}
			}

			if (Item.Einleitungstext.Trim() != "") if (BelegAnfang.Trim() == "") BelegAnfang = Item.Einleitungstext; else BelegAnfang = BelegAnfang + "\n" + Item.Einleitungstext;

			// MitPreis and MitSumme come straight from the caller instead of from Auftragsart; the
			// date is today's.
			CreateBelegCommand CBC = new CreateBelegCommand(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen, Item.Auftragsart, Belegart.Angebot, Item.Verwaltungsnummer, Rechnungsnummer, 
				DateTime.Today, AnschriftKundenID, AnschriftRechnung, BelegFuss, BelegKopf, RL, WZ, BO, LL, MitPreis, USt, this.BruttoAuftragswert(Berechnungsgrundlage.Liefermenge),
				Item.Auftragsrabatt, this.USTBetrag(Berechnungsgrundlage.Liefermenge), new WährungsView(Item.Währung).Hauptwährung, Item.Umsatzsteuerbefreiungstext.Wert, Netto, Warenwert, Pos, Umsatzsteuerbefreiung, BelegAnfang, FirmenStammdaten, Item.Sprache.Nummer, Item.BN_Preis, Item.Auftragsart.Nummer, Item.Rechnungsart.Nummer, MitSumme);
			
			return (Guid) CBC.ExecuteScalar();
		}

		#endregion serverfunctions


		#region Other Functions
		/// <summary>
		/// Same lazy numbering as the order, but the number is drawn from the Angebot sequence.
		/// </summary>
		public override void Update()
		{
			if (this.Empty) return;
			KopfzeileItem Item =  (KopfzeileItem) this;
			
			if (Item.Verwaltungsnummer == 0)
			{
				int Kopfzeilennummer = 0;

				Kopfzeilennummer = GetBelegnummer(FirmenStammdaten, Belegart.Angebot);
				Item.Verwaltungsnummer = Kopfzeilennummer;
			}

			base.Update();
		}
		#endregion
	}

}
