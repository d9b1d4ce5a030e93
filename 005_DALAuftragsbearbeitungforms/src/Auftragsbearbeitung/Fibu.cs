/*
 * Exports invoiced orders and the customers they bill to fixed-width text files, then converts
 * those files into two further layouts. BuchungenErstellen gathers printed invoice headers that
 * are not yet booked. FibuPositionen_erstellen totals each invoice per revenue account and tax
 * rate, FibuBuchungssätze_erstellen turns the totals into fibusatz records and remembers every
 * billed contact number, and WriteFibuBuchungen appends the records to the FK file and flags the
 * invoices in the database. Personenkonten_erstellen then writes fibupersonsatz records for
 * customer contacts among the remembered numbers, so it depends on an earlier booking run on the
 * same instance. The Convert methods read the FK and FP files back with the satz readers and
 * rewrite them with the BMD or RZL formatters.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Globalization;

using DBAL;
using DBAL.SQL.Client;

using DAL;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Stammdaten;
using DAL.Auftrag;
using DAL.Stammdaten.Forms;
using DAL.Konstante.Forms;
using DAL.Konstante;
using DAL.Kontakt;
using DAL.Kontakt.Forms;
using DAL.Mail;

namespace DAL.Auftrag
{
    #region class Fibu
    /// <summary>
    /// Holds the company data used for every lookup, plus the contact numbers booked by the latest
    /// FibuBuchungssätze_erstellen call. Because of that list an instance keeps state between
    /// calls: the person-account export only sees what the previous booking run on the same object
    /// recorded.
    /// </summary>
    public class Fibu
    {
        /// <summary>
        /// Source of constants, project switches, table names and the database connection; every
        /// method reads its configuration and data through it.
        /// </summary>
        private FirmenDaten fd;
        /// <summary>
        /// Contact numbers (boxed ints, duplicates possible) collected while bookings are built. It
        /// is replaced by a fresh list on each FibuBuchungssätze_erstellen call and is null before
        /// the first one. FibuPersonenkonten_erstellen enumerates it, so it must have been filled
        /// first.
        /// </summary>
        private ArrayList Personenkonto_gebucht;

        public Fibu(FirmenDaten _FirmenDaten)
        {
            fd = _FirmenDaten;
        }

        /// <summary>
        /// Dateiname für Buchungsätze festlegen und einlesen
        /// </summary>
        public int BuchungenErstellen(DateTime bisDatum, string Filename, bool LogDateiSchreiben, int Buchungsjahr)
        {
            int anz = 0;
            ArrayList Rechnungskopfzeilen = new ArrayList();

            // First pass over AuftragViewList(false). A row is kept only if its invoice year is
            // not before Buchungsjahr, its invoice date is on or before bisDatum and it is not yet
            // flagged FibuJN. It must also pass the status check after the full header is loaded.
            KopfzeileViewList kvl = fd.AuftragViewList(false);
            foreach (KopfzeileItemView kz in kvl)
            {
                // The year check is only a lower bound; an invoice from a later year still passes
                // as long as its date is not after bisDatum.
                if(kz.Rechnungsdatum.Year < Buchungsjahr) continue;
                if(kz.Rechnungsdatum <= bisDatum)
                {
                    if (!kz.FibuJN)
                    {
                        // A new header object is built per row, because only the loaded
                        // KopfzeileItem carries the status compared next; Refresh fills it from
                        // the view row using the constants.
                        AuftragKopfzeile kzne = new AuftragKopfzeile(fd, false);
                        kzne.Refresh(kz, fd.Konstanten);
                        // Status numbers are compared numerically, so any status at or above
                        // Rechnung_gedruckt qualifies, not just that one.
                        if (kzne.KopfzeileItem.Status.Nummer >= fd.Programmsteuerkonstanten.Rechnung_gedruckt.Nummer)
                        {
                            Rechnungskopfzeilen.Add(kzne);
                        }
                    }
                }
            }
            // Second pass over AuftragViewList(true), using the same year, date and FibuJN filters
            // as the first pass.
            kvl = fd.AuftragViewList(true);
            foreach (KopfzeileItemView kz in kvl)
            {
                if(kz.Rechnungsdatum.Year < Buchungsjahr) continue;
                if(kz.Rechnungsdatum <= bisDatum)
                {
                    if (!kz.FibuJN)
                    {
                        AuftragKopfzeile kzne = new AuftragKopfzeile(fd, false);
                        kzne.Refresh(kz, fd.Konstanten);
                        // A row from this list is taken only when loading it with flag false
                        // yields no KopfzeileItem. It is then reloaded with flag true and kept if
                        // that load succeeds and the status passes. A header that already loads
                        // the first way is therefore never added from this pass.
                        if (kzne.KopfzeileItem == null)
                        {
                            AuftragKopfzeile zm = new AuftragKopfzeile(fd, true);
                            zm.Refresh(kz, fd.Konstanten);
                            if (zm.KopfzeileItem != null)
                            {
                                if (zm.KopfzeileItem.Status.Nummer >= fd.Programmsteuerkonstanten.Rechnung_gedruckt.Nummer)
                                {
                                    Rechnungskopfzeilen.Add(zm);
                                }
                            }
                        }
                    }
                }
            }

            // Sorting by Rechnungsnummer puts all records of one invoice next to each other, which
            // WriteFibuBuchungen needs to group lines and flag each invoice once. ArrayList.Sort
            // is not stable, so equal numbers may come out in any order.
            KopfzeilenComparer comp = new KopfzeilenComparer();
            Rechnungskopfzeilen.Sort(comp);

            // The count returned is the number of booking records, not of invoices. Each invoice
            // gives one record per distinct revenue account and tax rate, and each Kassa invoice
            // (type 4) gives one extra record.
            ArrayList FibuSäzte = FibuBuchungssätze_erstellen(Rechnungskopfzeilen);
            anz = FibuSäzte.Count;
            WriteFibuBuchungen(FibuSäzte, Filename);

            return anz;
        }

        /// <summary>
        /// Reads the FIBU, BUCHUNGSJAHR and FIBUPFADE constants, builds the FK file path and runs
        /// the full export. Returns 0 without writing anything when reading the constants throws or
        /// when the trimmed year is not numeric.
        /// </summary>
        public int BuchungenErstellen(DateTime bisDatum, bool LogDateiSchreiben)
        {
            bool Error = false;

            string Filename = "FK";
            KonstanteViewList kvl = fd.Konstanten[KonstanteKennung.FIBU];
            string Orlandonummer = "";
            string Buchungsjahr = "";
            string Fibupfad = "";
            try
            {
                // Only the first FIBU entry is used; an empty list leaves the number empty, which
                // gives a name like FK-yy.DAT.
                if (kvl.Count > 0) Orlandonummer = kvl[0].Wert;
                kvl = fd.Konstanten[KonstanteKennung.BUCHUNGSJAHR];
                if (kvl.Count > 0) Buchungsjahr = kvl[0].Wert.Trim();
                kvl = fd.Konstanten[KonstanteKennung.FIBUPFADE];
                // When several FIBUPFADE entries have Nummer 1, the last one wins. With none the
                // folder stays empty, and Path.Combine then returns just the file name, relative
                // to the current directory.
                foreach (KonstanteItemView kz in kvl)
                {
                    if(kz.Nummer == 1)
                    {
                        Fibupfad = kz.Wert;
                    }
                }
            }
            catch
            {
                MessageBox.Show("Fehler beim Auslesen der FIBU-Konstanten!", "FIBU-Schnittstelle", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Error = true;
            }

            string sJahr = Buchungsjahr;
            // A four-character year keeps only its last two characters; a year of any other
            // length, including an empty one, goes into the name unchanged.
            if (Buchungsjahr.Length == 4)
            {
                sJahr = Buchungsjahr.Substring(2, 2);
            }
            // The name is 'FK' + FIBU number + '-' + year part + '.DAT', so FIBU value 7 with year
            // part yy gives FK7-yy.DAT in the configured folder.
            Filename = Filename + Orlandonummer + "-" + sJahr + ".DAT";
            Filename = Path.Combine(Fibupfad, Filename);

            if (!Error)
            {
                // IsNumeric uses double.TryParse with NumberStyles.Any under the invariant
                // culture; an empty or non-numeric year skips the export and returns 0.
                if (IsNumeric(Buchungsjahr))
                {
                    return BuchungenErstellen(bisDatum, Filename, LogDateiSchreiben, System.Convert.ToInt32(Buchungsjahr));
                }
            }

            return 0;
        }

        /// <summary>
        /// Dateiname für Personenkonten festlegen und einlesen
        /// </summary>
        public void Personenkonten_erstellen(string Filename, bool LogDateiSchreiben, bool FuerOrlando)
        {
            ArrayList PersonenKonten = new ArrayList();
            PersonenKonten = FibuPersonenkonten_erstellen(FuerOrlando);
            WriteFibuPersonenkonten(PersonenKonten, Filename);
        }

        /// <summary>
        /// Uses the same file-name rule as the booking export, but with prefix 'FP' and without
        /// trimming the year. If reading the constants fails, a message is shown and nothing is
        /// written.
        /// </summary>
        public void Personenkonten_erstellen(bool LogDateiSchreiben, bool FuerOrlando)
        {
            bool Error = false;

            string Filename = "FP";
            KonstanteViewList kvl = fd.Konstanten[KonstanteKennung.FIBU];
            string Orlandonummer = "";
            string Buchungsjahr = "";
            string Fibupfad = "";
            try
            {
                if (kvl.Count > 0) Orlandonummer = kvl[0].Wert;
                kvl = fd.Konstanten[KonstanteKennung.BUCHUNGSJAHR];
                if (kvl.Count > 0) Buchungsjahr = kvl[0].Wert;
                kvl = fd.Konstanten[KonstanteKennung.FIBUPFADE];
                foreach (KonstanteItemView kz in kvl)
                {
                    if(kz.Nummer == 1)
                    {
                        Fibupfad = kz.Wert;
                    }
                }
            }
            catch
            {
                MessageBox.Show("Fehler beim Auslesen der FIBU-Konstanten!", "FIBU-Schnittstelle", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Error = true;
            }

            if (!Error)
            {
                string sJahr = Buchungsjahr;
                if (Buchungsjahr.Length == 4)
                {
                    sJahr = Buchungsjahr.Substring(2, 2);
                }
                Filename = Filename + Orlandonummer + "-" + sJahr + ".DAT";
                Filename = Path.Combine(Fibupfad, Filename);

                Personenkonten_erstellen(Filename, LogDateiSchreiben, FuerOrlando);
            }
        }

        /// <summary>
        /// Personenkonten einlesen
        /// </summary>
        private ArrayList FibuPersonenkonten_erstellen(bool FuerOrlando)
        {
            ArrayList PersonenKonten = new ArrayList();

            KontaktViewList kvl = new KontaktViewList(new DAL.Kontakt.DBAL.KontaktViewDataAdapter(fd.Database.ServerConnection, fd.Tabellennamen, false), Adressart.Alle);
            foreach (KontaktItemView kiv in kvl)
            {
                if (kiv.Art == "K")
                {
                    bool gebucht = false;
                    // Linear search per contact. Duplicates in the list do not produce duplicate
                    // records, because the outer loop visits each contact once.
                    foreach (int gek in Personenkonto_gebucht)
                    {
                        if(gek == kiv.Nummer)
                        {
                            gebucht = true;
                            break;
                        }
                    }
                    if(!gebucht) continue;

                    DAL.Kontakt.Kontakt k = new DAL.Kontakt.Kontakt(fd);
                    k.Refresh(kiv.Nummer, FetchDirection.FirstOnly);

                    // Fixed values set below (satzart 2 for 'K', zahlungsart 1, mahnsperre N,
                    // mahnspesen J, uidlart W) are written unchanged by CreateOrlandoBuchungsatz.
                    fibupersonsatz ps = new fibupersonsatz();
                    ps.id = kiv.ID;
                    if (kiv.Art == "K") ps.satzart = "2";
                    else if (kiv.Art == "L") ps.satzart = "3";
                    if (kiv.Art == "K")
                    {
                        // The account number is the customer's VerrechnungskontoFIBU as decimal
                        // text; CreateOrlandoBuchungsatz later cuts it to 9 characters.
                        ps.personenkontonummer = System.Convert.ToString(k.Kundenzusatzdaten.VerrechnungskontoFIBU);
                    }
                    else if (kiv.Art == "L")
                    {
                        ps.personenkontonummer = System.Convert.ToString(k.Lieferantenzusatzdaten.VerrechnungskontoFIBU);
                    }
                    // Name, address and phone fields come from the view row, not from the loaded
                    // contact. The single Land value fills both the country code and the country
                    // name.
                    ps.matchcode = kiv.MatchCode;
                    ps.name1 = kiv.Name;
                    ps.name2 = kiv.Name2;
                    ps.name3 = kiv.Name3;
                    ps.strasse = kiv.Strasse;
                    ps.nationenkennzeichen = kiv.Land;
                    ps.postleitzahl = kiv.PLZ;
                    ps.ort = kiv.Ort;
                    ps.nationenbezeichnung = kiv.Land;
                    // Only the first contact person's name is used; a contact without contact
                    // persons gets an empty field.
                    if (k.AnsprechKontakte.Count < 1) ps.kontaktperson = "";
                    else ps.kontaktperson = ((KontaktItemView)k.AnsprechKontakte[0]).Name;
                    ps.telefonnummer = kiv.Telefon;
                    ps.telefaxnummer = kiv.Fax;
                    ps.telexnummer = "";
                    ps.swiftcode = "";
                    KonstanteViewList kvKonst = fd.Konstanten[KonstanteKennung.ERLOESKONTOGRUPPEN];
                    // The constant is looked up with the customer's Erlöskontogruppe number. A
                    // missing entry or a Wert that is not an integer throws inside the try, which
                    // leaves sammelkennzeichen at its default 0.
                    if (fd.Konstanten[KonstanteKennung.ERLOESKONTOGRUPPEN].Count > 0)
                    {
                        try
                        {
                            KonstanteItemView kz = fd.Konstanten[KonstanteKennung.ERLOESKONTOGRUPPEN][k.Kundenzusatzdaten.Erlöskontogruppe.Nummer];
                            ps.sammelkennzeichen = System.Convert.ToInt32(kz.Wert);
                        }
                        catch
                        {
                        }
                    }
                    // A currency number below 1 becomes 1 only when FuerOrlando is set; otherwise
                    // the raw number, possibly 0, is kept. The RZL person layout later writes 0 as
                    // an empty field.
                    if (k.Kundenzusatzdaten.Währung.Nummer < 1 && FuerOrlando) ps.fremdwährungscode = 1;
                    else ps.fremdwährungscode = k.Kundenzusatzdaten.Währung.Nummer;
                    // Payment terms below 1 fall back to 1 regardless of FuerOrlando.
                    if (k.Kundenzusatzdaten.Zahlungsbedingung.Nummer < 1) ps.zahlungskonditionen = 1;
                    else ps.zahlungskonditionen = k.Kundenzusatzdaten.Zahlungsbedingung.Nummer;
                    ps.zahlungsart = 1;
                    ps.bankleitzahl = k.Kundenzusatzdaten.BLZ;
                    ps.bankkontonummer = k.Kundenzusatzdaten.Konto;
                    // Line breaks and tabs become spaces and the text is trimmed; the loop then
                    // collapses runs of spaces. For example 'Bank\r\nX' becomes 'Bank  X' and then
                    // 'Bank X', so the text fits on one fixed-width line.
                    string tx = k.Kundenzusatzdaten.Bankverbindungstext.Wert.Replace("\n", " ").Replace("\r", " ").Replace("\t", " ").Trim();
                    while (tx.IndexOf("  ") != -1)
                    {
                        tx = tx.Replace("  ", " ");
                    }
                    ps.bankbezeichnung = tx;
                    if (kiv.Art == "K") ps.lieferant_kundennummer = "";
                    else if (kiv.Art == "L") ps.lieferant_kundennummer = k.Lieferantenzusatzdaten.Kundennummer;
                    ps.mahnsperre = "N";
                    ps.mahnspesen = "J";
                    ps.verzug = "";
                    // Area, branch, UID and language all come from the customer extension data of
                    // the loaded contact.
                    ps.gebietskennzeichen = k.Kundenzusatzdaten.Verkaufsgebiet.Nummer;
                    ps.branche = k.Kundenzusatzdaten.Branche.Nummer;
                    ps.anzeigekennzeichen_name1_3 = "";
                    ps.uidnr = k.Kundenzusatzdaten.UID_NR;
                    ps.uidlart = "W";
                    ps.sprache = System.Convert.ToString(k.Kundenzusatzdaten.Sprache.Wert);

                    // Empty country fields default to 'A' and hyphens are removed. The RZL person
                    // conversion later turns an 'A' country code back into an empty field.
                    if (ps.nationenbezeichnung == "") ps.nationenbezeichnung = "A";
                    if (ps.nationenkennzeichen == "") ps.nationenkennzeichen = "A";

                    ps.nationenbezeichnung = ps.nationenbezeichnung.Replace("-", "");
                    ps.nationenkennzeichen = ps.nationenkennzeichen.Replace("-", "");

                    PersonenKonten.Add(ps);
                }
            }

            return PersonenKonten;
        }
        /// <summary>
        /// Sums an invoice's positions per revenue account and tax rate into fibupos entries, and
        /// skips positions without ArtikelnummerDB. Each position's net value on the delivered
        /// quantity gets its sign adjusted, is taxed and rounded on its own, and is then added in.
        /// The invoice tax is therefore the sum of rounded position taxes.
        /// </summary>
        private Hashtable FibuPositionen_erstellen(AuftragKopfzeile auftrag)
        {
            Hashtable positionen = new Hashtable(); ;

            int Auftragsart = 1;
            // The order type decides the sign below; the initial 1 is overwritten at once.
            Auftragsart = ((KopfzeileItem)auftrag).Auftragsart.Nummer;

            foreach (PositionszeileItem pzi in auftrag.PositionszeileList)
            {
                if (pzi.Artikel.ArtikelnummerDB != "")
                {
                    fibupos buchung = new fibupos();
                    buchung.BruttoBetrag = pzi.PositionswertNetto(Berechnungsgrundlage.Liefermenge);
                    // For order types 21, 22, 11, 12 and 16 a positive or zero net value is
                    // negated, and an already negative value keeps its sign; for example net 100
                    // becomes -100.
                    if (Auftragsart == 21 || Auftragsart == 22 || Auftragsart == 11 || Auftragsart == 12 || Auftragsart == 16)
                    {
                        if (buchung.BruttoBetrag >= 0)
                        {
                            buchung.BruttoBetrag = buchung.BruttoBetrag * -1;
                        }
                    }

                    buchung.MwstProzent = pzi.Umsatzsteuer;
                    if (buchung.MwstProzent != 0)
                    {
                        // Tax is computed on the signed net value, rounded to two decimals and
                        // added back, so BruttoBetrag holds the gross. Net -100 at 20 gives
                        // MwstBetrag -20 and BruttoBetrag -120. A rate of 0 leaves MwstBetrag 0
                        // and the gross equal to the net.
                        buchung.MwstBetrag = buchung.BruttoBetrag * buchung.MwstProzent / 100;
                        buchung.MwstBetrag = System.Math.Round(buchung.MwstBetrag, 2);
                        buchung.BruttoBetrag = buchung.BruttoBetrag + buchung.MwstBetrag;
                    }
                    buchung.Erlöskonto = pzi.Erlöskonto;

                    // The key is the account text followed by the rate text: account 4000 and rate
                    // 20 give '400020'. Further positions with the same key add their gross and
                    // tax to the first entry.
                    string key = System.Convert.ToString(pzi.Erlöskonto) + System.Convert.ToString(pzi.Umsatzsteuer);
                    if (positionen.ContainsKey(key))
                    {
                        ((fibupos)positionen[key]).BruttoBetrag += buchung.BruttoBetrag;
                        ((fibupos)positionen[key]).MwstBetrag += buchung.MwstBetrag;
                        ((fibupos)positionen[key]).MwstProzent = buchung.MwstProzent;
                    }
                    else
                    {
                        positionen.Add(key, buchung);
                    }
                }
            }

            return positionen;
        }

        /// <summary>
        /// Creates the booking records for the sorted headers and resets Personenkonto_gebucht to
        /// the contacts they bill. Each invoice yields one record per fibupos entry, in Hashtable
        /// enumeration order, which is unspecified. A Kassa invoice (type 4) also gets one
        /// balancing record that carries the sum of the others.
        /// </summary>
        private ArrayList FibuBuchungssätze_erstellen(ArrayList FibuKopfzeilen)
        {
            Personenkonto_gebucht = new ArrayList();
            ArrayList Buchungssätze = new ArrayList();

            foreach (AuftragKopfzeile fibukopfzeile in FibuKopfzeilen)
            {
                Hashtable positionen = FibuPositionen_erstellen(fibukopfzeile);
                KopfzeileItem kz = (KopfzeileItem)fibukopfzeile;

                DAL.Kontakt.Kontakt kontakt = new DAL.Kontakt.Kontakt(fd);
                // The billed contact is chosen in this order: the billing address by ID, then the
                // invoice recipient's address number, then the customer number. The chosen number
                // is recorded for the person-account export.
                if (kz.RechnungsanschriftID != System.Guid.Empty)
                {
                    kontakt.Refresh(kz.RechnungsanschriftID);
                    Personenkonto_gebucht.Add(kontakt.Kontaktnummer);
                }
                else if (kz.Rechnungsempfänger.ID != System.Guid.Empty)
                {
                    kontakt.Refresh(kz.Rechnungsempfänger.Anschriftnummer, FetchDirection.FirstOnly);
                    Personenkonto_gebucht.Add(kz.Rechnungsempfänger.Anschriftnummer);
                }
                else
                {
                    kontakt.Refresh(kz.Kunde.Nummer, FetchDirection.FirstOnly);
                    Personenkonto_gebucht.Add(kz.Kunde.Nummer);
                }

                double kurs = 0;
                bool fremdwaehrung = false;
                // The exchange rate is the first entry of Umrechnungskurse, parsed from the
                // header's Währungskurs text. Any failure leaves kurs at 0 and treats the invoice
                // as domestic; a rate of exactly 1 is also treated as domestic.
                try
                {
                    string kennung = kz.Währungskurs.Substring(4, kz.Währungskurs.Length - 4);
                    WährungsView wk = new WährungsView(kz.Währungskurs);
                    kurs = System.Convert.ToDouble(wk.Umrechnungskurse[0]);
                    fremdwaehrung = kurs != 1;
                }
                catch
                {
                }

                double bsb = 0;
                foreach (fibupos pos in positionen.Values)
                {
                    fibusatz bs = new fibusatz();
                    // The debit side is the contact's FIBU clearing account. When
                    // Kundenzusatzdaten is missing or the account is 0, the fixed account text
                    // 999999998 is used instead. The credit side is the revenue account of the
                    // position.
                    if (kontakt.Kundenzusatzdaten != null)
                    {
                        if (kontakt.Kundenzusatzdaten.VerrechnungskontoFIBU != 0) bs.sollkonto = System.Convert.ToString(kontakt.Kundenzusatzdaten.VerrechnungskontoFIBU);
                        else bs.sollkonto = "999999998";
                    }
                    else bs.sollkonto = "999999998";
                    bs.habenkonto = System.Convert.ToString(pos.Erlöskonto);
                    // The invoice number is stored twice: as text, which WriteFibuBuchungen groups
                    // by, and as the integer belegnummer, which the RZL conversion uses to start a
                    // new document header.
                    bs.rechnungsnummer = System.Convert.ToString(kz.Rechnungsnummer);
                    bs.belegnummer = kz.Rechnungsnummer;
                    // Only Gutschrift and Kassagutschrift (21, 22) map to belegart 6; every other
                    // type, including the returns 11 and 12, maps to 1.
                    switch (kz.Auftragsart.Nummer)
                    {
                        case 1: //Rechnung
                        case 4: //Kassa
                            bs.belegart = "1";
                            break;
                        case 11: //Retoure
                        case 12: //Kassaretour
                            bs.belegart = "1";
                            break;
                        case 21: //Gutschrift
                        case 22: //Kassagutschrift
                            bs.belegart = "6";
                            break;
                        default: //alles andere
                            bs.belegart = "1";
                            break;
                    }
                    // All three dates are set to the invoice date.
                    bs.rechnungsdatum = kz.Rechnungsdatum;
                    bs.belegdatum = kz.Rechnungsdatum;
                    bs.valutadatum = kz.Rechnungsdatum;
                    string txt = "";
                    // The text prefix is 'GU: ' only for belegart 6 with a negative gross, 'KA: '
                    // for type 4, and 'AR: ' otherwise. The name part is surname plus first name,
                    // trimmed; the 30-character output field cuts longer texts.
                    if (bs.belegart == "6" && pos.BruttoBetrag < 0) txt = "GU: ";
                    else if (kz.Auftragsart.Nummer == 4) txt = "KA: ";
                    else txt = "AR: ";
                    bs.buchungstext = txt + (kz.Zuname + " " + kz.Vorname).Trim();
                    bs.bruttobetrag = pos.BruttoBetrag;
                    bs.mwstbetrag = pos.MwstBetrag;
                    bs.mwstprozent = pos.MwstProzent;
                    // For a foreign currency the converted amounts are computed here, and the next
                    // block swaps them. bruttobetrag and mwstbetrag then hold the converted
                    // values, while fwbetrag and fwmwstbetrag keep the original ones. Example:
                    // gross 120, tax 20 and kurs 1.5 give bruttobetrag 180, mwstbetrag 30,
                    // fwbetrag 120, fwmwstbetrag 20 and fwkurs 1.5.
                    if (fremdwaehrung)
                    {
                        bs.fwbetrag = bs.bruttobetrag * kurs;
                        bs.fwmwstbetrag = bs.mwstbetrag * kurs;
                        bs.kursfaktor = 1;
                        bs.fwkurs = kurs;
                    }
                    else
                    {
                        bs.fwbetrag = 0;
                        bs.fwmwstbetrag = 0;
                        bs.kursfaktor = 1;
                        bs.fwkurs = 0;
                    }
                    if (fremdwaehrung)
                    {
                        double h_fwbetrag;
                        double h_fwmwstbetrag;

                        h_fwbetrag = 0;
                        h_fwmwstbetrag = 0;

                        h_fwbetrag = bs.fwbetrag;
                        h_fwmwstbetrag = bs.fwmwstbetrag;
                        bs.fwbetrag = bs.bruttobetrag;
                        bs.fwmwstbetrag = bs.mwstbetrag;
                        bs.bruttobetrag = h_fwbetrag;
                        bs.mwstbetrag = h_fwmwstbetrag;
                    }
                    bs.kondition = "";
                    string zb = kz.Zahlungsbedingung.Wert;
                    // A numeric payment condition is read as five two-digit fields: '1403300030'
                    // gives tage 14, prozent 3, tage1 30, prozent1 0 and ziel 30. The Substring
                    // calls need at least ten characters.
                    if (IsNumeric(zb))
                    {
                        bs.tage = System.Convert.ToInt32(zb.Substring(0, 2));
                        bs.prozent = System.Convert.ToDouble(zb.Substring(2, 2));
                        bs.tage1 = System.Convert.ToInt32(zb.Substring(4, 2));
                        bs.prozent1 = System.Convert.ToDouble(zb.Substring(6, 2));
                        bs.ziel = System.Convert.ToInt32(zb.Substring(8, 2));
                    }

                    Buchungssätze.Add(bs);
                    // bsb adds up the gross after any currency swap, so for a foreign-currency
                    // invoice it sums the converted amounts.
                    bsb += bs.bruttobetrag;
                }
                // A Kassa invoice gets a counter-record from the fixed account 999999999 to the
                // customer's clearing account. It carries the summed gross and has no tax, foreign
                // amounts or payment terms.
                if (kz.Auftragsart.Nummer == 4)
                {
                    fibusatz bs = new fibusatz();
                    bs.sollkonto = "999999999";
                    bs.habenkonto = System.Convert.ToString(kontakt.Kundenzusatzdaten.VerrechnungskontoFIBU);
                    bs.rechnungsnummer = System.Convert.ToString(kz.Rechnungsnummer);
                    bs.belegnummer = kz.Rechnungsnummer;
                    bs.belegart = "1";
                    bs.rechnungsdatum = kz.Rechnungsdatum;
                    bs.belegdatum = kz.Rechnungsdatum;
                    bs.valutadatum = kz.Rechnungsdatum;
                    string txt;
                    txt = "KA: ";
                    bs.buchungstext = txt + kz.Kunde.Name;

                    bs.bruttobetrag = bsb;
                    bs.mwstbetrag = 0;
                    bs.mwstprozent = 0;
                    bs.fwbetrag = 0;
                    bs.fwmwstbetrag = 0;
                    bs.kursfaktor = 1;
                    bs.fwkurs = 0;
                    bs.kondition = "";
                    bs.tage = 0;
                    bs.prozent = 0;
                    bs.tage1 = 0;
                    bs.prozent1 = 0;
                    bs.ziel = 0;

                    Buchungssätze.Add(bs);
                }
            }

            return Buchungssätze;
        }

        /// <summary>
        /// Appends each person record as one line in code page 852, then sets FibuKZ=1 for that
        /// address ID. ReplaceTablenames swaps the $ADRESSEN$ placeholder for the real table name.
        /// </summary>
        private void WriteFibuPersonenkonten(ArrayList Personenkonten, string filename)
        {
            StreamWriter sw = new StreamWriter(filename, true, Encoding.GetEncoding(852));
            foreach (object o in Personenkonten)
            {
                fibupersonsatz sm = (fibupersonsatz)o;
                sw.WriteLine(sm.CreateOrlandoBuchungsatz());
                string sql = "UPDATE $ADRESSEN$ SET FibuKZ=1 WHERE ID='#ID#'".Replace("#ID#", sm.id.ToString());
                sql = fd.Tabellennamen.ReplaceTablenames(sql);
                fd.Database.ExecuteSQLQuery(sql);
            }
            sw.Flush();
            sw.Close();
        }
        /// <summary>
        /// Appends booking records in code page 850, one invoice at a time. Records are buffered
        /// while rechnungsnummer stays the same. When it changes, the buffer is written with one
        /// WriteLine and FibuJN is set in the four order and position tables for that invoice.
        /// Grouping only compares neighbours, so the input must be sorted by invoice number.
        /// </summary>
        private void WriteFibuBuchungen(ArrayList Buchungen, string filename)
        {
            string sformString = "";

            StreamWriter sw = new StreamWriter(filename, true, Encoding.GetEncoding(850));
            string RechNr = "0";
            foreach (fibusatz sm in Buchungen)
            {
                // '0' marks that no invoice has been seen yet; the first record sets the current
                // number, so it does not count as a change.
                if (RechNr == "0") RechNr = sm.rechnungsnummer;
                if (RechNr != sm.rechnungsnummer)
                {
                    // Any exception while writing or flagging is caught, and the loop goes on with
                    // the next record.
                    try
                    {
                        sw.WriteLine(sformString);
                        sw.Flush();
                        string sql;
                        sql = "UPDATE $AUFTRÄGE$ SET FibuJN=1 WHERE Rechnungsnummer=#RENR#".Replace("#RENR#", RechNr);
                        sql = fd.Tabellennamen.ReplaceTablenames(sql);
                        fd.Database.ExecuteSQLQuery(sql);
                        sql = "UPDATE $AUFTRAGSPOSITIONEN$ SET FibuJN=1 WHERE Rechnungsnummer=#RENR#".Replace("#RENR#", RechNr);
                        sql = fd.Tabellennamen.ReplaceTablenames(sql);
                        fd.Database.ExecuteSQLQuery(sql);
                        sql = "UPDATE $ARCHIVAUFTRÄGE$ SET FibuJN=1 WHERE Rechnungsnummer=#RENR#".Replace("#RENR#", RechNr);
                        sql = fd.Tabellennamen.ReplaceTablenames(sql);
                        fd.Database.ExecuteSQLQuery(sql);
                        sql = "UPDATE $ARCHIVAUFTRAGSPOSITIONEN$ SET FibuJN=1 WHERE Rechnungsnummer=#RENR#".Replace("#RENR#", RechNr);
                        sql = fd.Tabellennamen.ReplaceTablenames(sql);
                        fd.Database.ExecuteSQLQuery(sql);
                        sformString = "";
                    }
                    catch
                    {
                    }
                    // The new invoice becomes current only after the previous one is handled; its
                    // first record is then added to the buffer below.
                    RechNr = sm.rechnungsnummer;
                }
                // Records of one invoice are joined with CR LF, so the whole invoice goes out in a
                // single WriteLine; two records give 'rec1\r\nrec2' followed by the line end.
                if (sformString != "") sformString = sformString + "\r\n" + sm.CreateOrlandoBuchungsatz();
                else sformString += sm.CreateOrlandoBuchungsatz();
            }
            // The last invoice is flushed after the loop. Here the position tables are matched
            // through a subquery on the order ID, not by a Rechnungsnummer column.
            if (sformString != "")
            {
                try
                {
                    sw.WriteLine(sformString);
                    sw.Flush();
                    string sql;
                    sql = "UPDATE $AUFTRÄGE$ SET FibuJN=1 WHERE Rechnungsnummer=#RENR#".Replace("#RENR#", RechNr);
                    sql = fd.Tabellennamen.ReplaceTablenames(sql);
                    fd.Database.ExecuteSQLQuery(sql);

                    sql = "UPDATE $AUFTRAGSPOSITIONEN$ SET FIBUJN=1 WHERE Auftrag IN (SELECT ID FROM $AUFTRÄGE$ WHERE Rechnungsnummer=#RENR#)".Replace("#RENR#", RechNr);
                    sql = fd.Tabellennamen.ReplaceTablenames(sql);
                    fd.Database.ExecuteSQLQuery(sql);

                    sql = "UPDATE $ARCHIVAUFTRÄGE$ SET FibuJN=1 WHERE Rechnungsnummer=#RENR#".Replace("#RENR#", RechNr);
                    sql = fd.Tabellennamen.ReplaceTablenames(sql);
                    fd.Database.ExecuteSQLQuery(sql);

                    sql = "UPDATE $ARCHIVAUFTRAGSPOSITIONEN$ SET FIBUJN=1 WHERE Auftrag IN (SELECT ID FROM $ARCHIVAUFTRÄGE$ WHERE Rechnungsnummer=#RENR#)".Replace("#RENR#", RechNr);
                    sql = fd.Tabellennamen.ReplaceTablenames(sql);
                    fd.Database.ExecuteSQLQuery(sql);

                    sformString = "";
                }
                catch
                {
                }
            }
            sw.Close();
        }

        /// <summary>
        /// Converts the FK file into BMDKONT.DAT, one output line per input line, each parsed by
        /// LeseOrlandoBuchungsatz and written by CreateBMDBuchungsatz. The target folder is the
        /// FIBUPFADE entry with Nummer 2, or else the Nummer 1 folder that holds the FK file. Both
        /// files use code page 437. Returns the number of lines converted, or 0 if reading the
        /// constants fails.
        /// </summary>
        public int ConvertBMDFibuBuchungen()
        {
            bool Error = false;

            int BSC = 0;

            string Orlandodatei = "FK";
            string BMDDatei = "BMDKONT.DAT";
            KonstanteViewList kvl = fd.Konstanten[KonstanteKennung.FIBU];
            string Orlandonummer = "";
            string Buchungsjahr = "";
            string Fibupfad = "";
            string BMDpfad = "";
            string Exportpfad = fd.Projektschalter(ProjektschalterID.P01_0100);
            try
            {
                if (kvl.Count > 0) Orlandonummer = kvl[0].Wert;
                kvl = fd.Konstanten[KonstanteKennung.BUCHUNGSJAHR];
                if (kvl.Count > 0) Buchungsjahr = kvl[0].Wert;
                kvl = fd.Konstanten[KonstanteKennung.FIBUPFADE];
                foreach (KonstanteItemView kz in kvl)
                {
                    if(kz.Nummer == 1)
                    {
                        Fibupfad = kz.Wert;
                    }
                }
                // The FK folder is the default, and any Nummer 2 entry overrides it; if there are
                // several, the last one wins.
                BMDpfad = Fibupfad;
                foreach (KonstanteItemView kz in kvl)
                {
                    if(kz.Nummer == 2)
                    {
                        BMDpfad = kz.Wert;
                    }
                }
            }
            catch
            {
                MessageBox.Show("Fehler beim Auslesen der FIBU-Konstanten!", "FIBU-Schnittstelle", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Error = true;
            }

            if (!Error)
            {
                string sJahr = Buchungsjahr;
                if (Buchungsjahr.Length == 4)
                {
                    sJahr = Buchungsjahr.Substring(2, 2);
                }
                Orlandodatei = Orlandodatei + Orlandonummer + "-" + sJahr + ".DAT";
                Orlandodatei = Path.Combine(Fibupfad, Orlandodatei);

                BMDDatei = Path.Combine(BMDpfad, BMDDatei);

                // Passing false overwrites an existing target file, whereas the FK writer appends.
                StreamWriter sw = new StreamWriter(BMDDatei, false, Encoding.GetEncoding(437));
                StreamReader sr = new StreamReader(Orlandodatei, Encoding.GetEncoding(437));
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    fibusatz bs = new fibusatz();
                    // LeseOrlandoBuchungsatz reads fields only up to ziel; cost centres and the
                    // RZL-only fields keep their constructor defaults.
                    bs.LeseOrlandoBuchungsatz(line);
                    BSC++;
                    sw.WriteLine(bs.CreateBMDBuchungsatz());
                }
                sr.Close();
                // A single character with code 26 is written after the last line.
                sw.Write((char) 26);
                sw.Flush();
                sw.Close();
            }

            return BSC;
        }

        /// <summary>
        /// Runs the same conversion for the FP person file into BMDPERS.DAT, using fibupersonsatz;
        /// no count is returned.
        /// </summary>
        public void ConvertBMDFibuPersonenkonten()
        {
            bool Error = false;

            string Orlandodatei = "FP";
            string BMDDatei = "BMDPERS.DAT";
            KonstanteViewList kvl = fd.Konstanten[KonstanteKennung.FIBU];
            string Orlandonummer = "";
            string Buchungsjahr = "";
            string Fibupfad = "";
            string BMDpfad = "";
            string Exportpfad = fd.Projektschalter(ProjektschalterID.P01_0100);
            try
            {
                if (kvl.Count > 0) Orlandonummer = kvl[0].Wert;
                kvl = fd.Konstanten[KonstanteKennung.BUCHUNGSJAHR];
                if (kvl.Count > 0) Buchungsjahr = kvl[0].Wert;
                kvl = fd.Konstanten[KonstanteKennung.FIBUPFADE];
                foreach (KonstanteItemView kz in kvl)
                {
                    if(kz.Nummer == 1)
                    {
                        Fibupfad = kz.Wert;
                    }
                }
                BMDpfad = Fibupfad;
                foreach (KonstanteItemView kz in kvl)
                {
                    if(kz.Nummer == 2)
                    {
                        BMDpfad = kz.Wert;
                    }
                }
            }
            catch
            {
                MessageBox.Show("Fehler beim Auslesen der FIBU-Konstanten!", "FIBU-Schnittstelle", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Error = true;
            }

            if (!Error)
            {
                string sJahr = Buchungsjahr;
                if (Buchungsjahr.Length == 4)
                {
                    sJahr = Buchungsjahr.Substring(2, 2);
                }
                Orlandodatei = Orlandodatei + Orlandonummer + "-" + sJahr + ".DAT";
                Orlandodatei = Path.Combine(Fibupfad, Orlandodatei);

                BMDDatei = Path.Combine(BMDpfad, BMDDatei);

                StreamWriter sw = new StreamWriter(BMDDatei, false, Encoding.GetEncoding(437));
                StreamReader sr = new StreamReader(Orlandodatei, Encoding.GetEncoding(437));
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    fibupersonsatz bs = new fibupersonsatz();
                    bs.LeseOrlandoBuchungsatz(line);
                    sw.WriteLine(bs.CreateBMDBuchungsatz());
                }
                sr.Close();
                sw.Write((char) 26);
                sw.Flush();
                sw.Close();
            }
        }

        /// <summary>
        /// Converts the FK file into RZLKONT.DAT. Each input line becomes one detail record with
        /// its accounts swapped and the net amount on the credit side. The first line of each new
        /// belegnummer is preceded by a header record whose gross collects the gross of that
        /// document's lines. Records are stored under ten-digit sequence keys and written back in
        /// creation order; the header count is included in the return value.
        /// </summary>
        public int ConvertRZLFibuBuchungen()
        {
            Hashtable Buchungen = new Hashtable();
            int BSC = 0;
            // count holds the sequence number of the current header and lastReNr its belegnummer;
            // -1 means none yet.
            int count = -1;
            int lastReNr = -1;
            string key = "-1";

            bool Error = false;

            string Orlandodatei = "FK";
            string RZLDatei = "RZLKONT.DAT";
            KonstanteViewList kvl = fd.Konstanten[KonstanteKennung.FIBU];
            string Orlandonummer = "";
            string Buchungsjahr = "";
            string Fibupfad = "";
            string RZLpfad = "";
            string Firma = fd.Projektschalter(ProjektschalterID.P01_0100);
            string Firmentyp = fd.Projektschalter(ProjektschalterID.P05_01);
            try
            {
                if (kvl.Count > 0) Orlandonummer = kvl[0].Wert;
                kvl = fd.Konstanten[KonstanteKennung.BUCHUNGSJAHR];
                if (kvl.Count > 0) Buchungsjahr = kvl[0].Wert;
                kvl = fd.Konstanten[KonstanteKennung.FIBUPFADE];
                foreach (KonstanteItemView kz in kvl)
                {
                    if(kz.Nummer == 1)
                    {
                        Fibupfad = kz.Wert;
                    }
                }
                RZLpfad = Fibupfad;
                foreach (KonstanteItemView kz in kvl)
                {
                    if(kz.Nummer == 2)
                    {
                        RZLpfad = kz.Wert;
                    }
                }
            }
            catch
            {
                MessageBox.Show("Fehler beim Auslesen der FIBU-Konstanten!", "FIBU-Schnittstelle", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Error = true;
            }

            if (!Error)
            {
                string sJahr = Buchungsjahr;
                if (Buchungsjahr.Length == 4)
                {
                    sJahr = Buchungsjahr.Substring(2, 2);
                }
                Orlandodatei = Orlandodatei + Orlandonummer + "-" + sJahr + ".DAT";
                Orlandodatei = Path.Combine(Fibupfad, Orlandodatei);

                StreamReader sr = new StreamReader(Orlandodatei, Encoding.GetEncoding(437));
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    fibusatz bs = new fibusatz();
                    bs.LeseOrlandoBuchungsatz(line);
                    // The fixed account text of Kassa counter-records is replaced by 299999, and
                    // every record is set to currency EUR.
                    if(bs.sollkonto == "999999999") bs.sollkonto = "299999";
                    bs.waehrung = "EUR";
                    // Credit accounts below 999 get a trailing zero, so '400' becomes '4000'.
                    // Convert.ToInt32 throws on text that is not numeric.
                    if(System.Convert.ToInt32(bs.habenkonto.Trim()) < 999) bs.habenkonto = bs.habenkonto.Trim() + "0";

                    long fibunr;
                    // A debit account that is not numeric leaves fibunr at 0 for the lookup.
                    long.TryParse(bs.sollkonto.Trim(), out fibunr);

                    SqlCommand cmd = new SqlCommand();
                    // Looks up the currency number and UID of the first customer whose clearing
                    // account equals the debit account. With no row, wkz stays 0 and uid stays
                    // empty, which is written as '#' further down.
                    cmd.CommandText = fd.Tabellennamen.ReplaceTablenames("SELECT TOP 1 w.nummer as WKZ, kzd.UID_NR as UID FROM $KUNDENZUSATZDATEN$ as kzd, $KONSTANTEN$ as w WHERE VerrechnungskontoFIBU=#FIBUNR# and kzd.währung = w.id".Replace("#FIBUNR#", fibunr.ToString(CultureInfo.InvariantCulture)));
                    cmd.Connection = fd.Database.ServerConnection;
                    IDataReader dr = cmd.ExecuteReader();
                    int wkz = 0;
                    if (dr.Read())
                    {
                        wkz = Convert.ToInt32(dr["WKZ"]);
                        bs.uid = Convert.ToString(dr["UID"]).Trim();
                    }
                    dr.Close();

                    // The default code is '#'. Currency number 1 maps to CHF, but any code is
                    // reset to '#' when the record has no foreign amount.
                    bs.fremdwaehrung = "#";
                    if (wkz == 1) bs.fremdwaehrung = "CHF";
                    if (bs.fwbetrag == 0) bs.fremdwaehrung = "#";

                    //kundenspezifisch standardisierte Fremdwährungen
                    if (Firma.IndexOf("CALSAVAN") != -1 && bs.fwbetrag != 0)
                    {
                        // For the first company marker in P01_0100, and only with a foreign
                        // amount, currency numbers 2, 3 and 4 map to fixed codes; other numbers
                        // keep the code set above.
                        switch (wkz)
                        {
                            case 2:
                                bs.fremdwaehrung = "CHF";
                                break;
                            case 3:
                                bs.fremdwaehrung = "USD";
                                break;
                            case 4:
                                bs.fremdwaehrung = "JPY";
                                break;
                        }
                    }

                    //kundenspezifisch standardisierte Fremdwährungen
                    if (Firma.IndexOf("VELNOLOR") != -1 && bs.fwbetrag != 0)
                    {
                        // For the second company marker, and only with a foreign amount, a longer
                        // table maps currency numbers to codes; numbers not listed keep the code
                        // set above.
                        switch (wkz)
                        {
                                case 1: bs.fremdwaehrung = "EUR";
                                break;
                                case 2: bs.fremdwaehrung = "CHF";
                                break;
                                case 3: bs.fremdwaehrung = "USD";
                                break;
                                case 4: bs.fremdwaehrung = "ITL";
                                break;
                                case 5: bs.fremdwaehrung = "BEF";
                                break;
                                case 6: bs.fremdwaehrung = "FRF";
                                break;
                                case 7: bs.fremdwaehrung = "DEM";
                                break;
                                case 8: bs.fremdwaehrung = "USD";
                                break;
                                case 9: bs.fremdwaehrung = "ESB";
                                break;
                                case 10: bs.fremdwaehrung = "GBP";
                                break;
                                case 20: bs.fremdwaehrung = "EUR";
                                break;
                                case 31: bs.fremdwaehrung = "DEM";
                                break;
                                case 51: bs.fremdwaehrung = "DEM";
                                break;
                                case 52: bs.fremdwaehrung = "CHF";
                                break;
                                case 53: bs.fremdwaehrung = "USD";
                                break;
                                case 54: bs.fremdwaehrung = "ITL";
                                break;
                                case 55: bs.fremdwaehrung = "BEF";
                                break;
                                case 56: bs.fremdwaehrung = "FRF";
                                break;
                                case 57: bs.fremdwaehrung = "DKK";
                                break;
                                case 58: bs.fremdwaehrung = "SEK";
                                break;
                                case 59: bs.fremdwaehrung = "ESB";
                                break;
                                case 60: bs.fremdwaehrung = "GBP";
                                break;
                                case 61: bs.fremdwaehrung = "JPY";
                                break;
                                case 70: bs.fremdwaehrung = "EUR";
                                break;
                                case 71: bs.fremdwaehrung = "FFR";
                                break;
                                case 72: bs.fremdwaehrung = "TRL";
                                break;
                                case 98: bs.fremdwaehrung = "EUR";
                                break;
                                case 99: bs.fremdwaehrung = "EUR";
                                break;
                        }
                    }

                    // Fixed RZL attributes for every detail record. buart is set to 3 further
                    // down, and an empty UID becomes '#'.
                    bs.bkreis = "AR";
                    bs.ustland = 1;
                    bs.ustcode = 2;
                    bs.sondcode = 0;
                    bs.buart = 1;
                    if (bs.uid == "") bs.uid = "#";

                    // A change of belegnummer starts a new document. A header record with credit
                    // account '0', buart 4, zero amounts and opnummer equal to belegnummer is
                    // stored first. It takes its dates, currency, payment terms, text and UID from
                    // the current line.
                    if (lastReNr != bs.belegnummer)
                    {
                        fibusatz bse = new fibusatz();
                        bse.sollkonto = bs.sollkonto;
                        bse.habenkonto = "0";
                        bse.belegnummer = bs.belegnummer;
                        bse.belegdatum = bs.belegdatum;
                        bse.valutadatum = bs.valutadatum;
                        bse.waehrung = bs.waehrung;
                        bse.bruttobetrag = 0;
                        bse.bruttobetraghaben = 0;
                        bse.mwstbetrag = 0;
                        bse.fremdwaehrung = bs.fremdwaehrung;
                        bse.fwbetrag = 0;
                        bse.fwbetraghaben = 0;
                        bse.kostenstellehaben = bs.kostenstellehaben;
                        bse.bkreis = bs.bkreis;
                        bse.ustland = bs.ustland;
                        bse.mwstprozent = 0;
                        bse.ustcode = 0;
                        bse.sondcode = bs.sondcode;
                        bse.buart = 4;
                        bse.tage = bs.tage;
                        bse.tage1 = bs.tage1;
                        bse.prozent = bs.prozent;
                        bse.prozent1 = bs.prozent1;
                        bse.ziel = bs.ziel;
                        bse.buchungstext = bs.buchungstext;
                        bse.uid = bs.uid;
                        bse.opnummer = bs.belegnummer;

                        // Sequence numbers start at 1. The header's number is kept in count so
                        // that later lines can add their amounts to it.
                        BSC ++;
                        key = BSC.ToString().PadLeft(10, '0');
                        Buchungen.Add(key, bse);

                        count = BSC;
                        lastReNr = bse.belegnummer;
                    }

                    //Speditionssystem: Mehrwertsteuerkennzeichen immer neu zuordnen
                    if (Firmentyp.IndexOf("SPEDITION") != -1)
                    {
                        // When the company type contains SPEDITION, the tax fields are reset to
                        // 20/2/0 and then overridden for the listed revenue accounts. At this
                        // point habenkonto still holds the revenue account, after the
                        // trailing-zero rule. mwstprozent is written as the combined tax-stage
                        // value in CreateRZLBuchungsatz.
                        bs.mwstprozent = 20;
                        bs.ustcode = 2;
                        bs.sondcode = 0;

                        switch(bs.habenkonto)
                        {
                                case "8010":
                                bs.mwstprozent = 0;
                                bs.ustcode = 2;
                                bs.sondcode = 0;
                                break;
                                case "8020":
                                bs.mwstprozent = 1;
                                bs.ustcode = 2;
                                bs.sondcode = 20;
                                break;
                                case "8030":
                                bs.mwstprozent = 1;
                                bs.ustcode = 2;
                                bs.sondcode = 20;
                                break;
                                case "8050":
                                bs.mwstprozent = 1;
                                bs.ustcode = 2;
                                bs.sondcode = 20;
                                break;
                                case "8060":
                                bs.mwstprozent = 0;
                                bs.ustcode = 2;
                                bs.sondcode = 0;
                                break;
                                case "8070":
                                bs.mwstprozent = 0;
                                bs.ustcode = 2;
                                bs.sondcode = 0;
                                break;
                                case "8080":
                                bs.mwstprozent = 0;
                                bs.ustcode = 2;
                                bs.sondcode = 0;
                                break;

                                case "8081":
                                bs.mwstprozent = 3;
                                bs.ustcode = 2;
                                bs.sondcode = 0;
                                break;
                                case "8082":
                                bs.mwstprozent = 3;
                                bs.ustcode = 2;
                                bs.sondcode = 0;
                                break;
                                case "8083":
                                bs.mwstprozent = 3;
                                bs.ustcode = 2;
                                bs.sondcode = 0;
                                break;

                                case "8090":
                                bs.mwstprozent = 0;
                                bs.ustcode = 2;
                                bs.sondcode = 0;
                                break;
                        }
                    }

                    //kundenspezifisch: Mehrwertsteuerkennzeichen immer neu zuordnen
                    if (Firma.IndexOf("CALSAVAN") != -1)
                    {
                        // The same reassignment for the first company marker: accounts 4000 and
                        // 4021 get their own values, all others 20/2/0. If several of these blocks
                        // match, the later one wins, since each one resets the fields first.
                        bs.mwstprozent = 20;
                        bs.ustcode = 2;
                        bs.sondcode = 0;

                        switch(bs.habenkonto)
                        {
                                case "4000":
                                bs.mwstprozent = 1;
                                bs.ustcode = 2;
                                bs.sondcode = 20;
                                break;
                                case "4021":
                                bs.mwstprozent = 2;
                                bs.ustcode = 2;
                                bs.sondcode = 20;
                                break;
                        }
                    }

                    //kundenspezifisch: Mehrwertsteuerkennzeichen immer neu zuordnen
                    if (Firma.IndexOf("VELNOLOR") != -1)
                    {
                        // The same reassignment for the second company marker. For 4005, 4007,
                        // 4008 and 4141, sondcode keeps the 0 set just before the switch.
                        bs.mwstprozent = 20;
                        bs.ustcode = 2;
                        bs.sondcode = 0;

                        switch(bs.habenkonto)
                        {
                                case "4000":
                                bs.mwstprozent = 1;
                                bs.ustcode = 2;
                                bs.sondcode = 20;
                                break;
                                case "4001":
                                bs.mwstprozent = 1;
                                bs.ustcode = 2;
                                bs.sondcode = 20;
                                break;
                                case "4005":
                                bs.mwstprozent = 2;
                                bs.ustcode = 2;
                                break;
                                case "4007":
                                bs.mwstprozent = 2;
                                bs.ustcode = 2;
                                break;
                                case "4008":
                                bs.mwstprozent = 2;
                                bs.ustcode = 2;
                                break;
                                case "4140":
                                bs.mwstprozent = 1;
                                bs.ustcode = 2;
                                bs.sondcode = 19;
                                break;

                                case "4141":
                                bs.mwstprozent = 3;
                                bs.ustcode = 2;
                                break;
                        }
                    }

                    //Sollkonto=Habenkonto, Habenkonto=Sollkonto
                    string h_konto = bs.sollkonto;
                    // The revenue account becomes the debit account and the customer account the
                    // credit account of the detail line.
                    bs.sollkonto = bs.habenkonto;
                    bs.habenkonto = h_konto;

                    // Detail lines get buart 3 and opnummer 0; only the header carries the
                    // document number as opnummer.
                    bs.buart = 3;
                    bs.opnummer = 0;

                    // The gross moves to the header, and the detail line keeps the net on its
                    // credit side. Gross 120 with tax 20 gives bruttobetraghaben 100 and
                    // bruttobetrag 0, and 120 is added to the header. Foreign amounts move the
                    // same way, but without subtracting tax.
                    double hbr = bs.bruttobetrag;
                    bs.bruttobetraghaben = bs.bruttobetrag - bs.mwstbetrag;
                    bs.bruttobetrag = 0;

                    double hbfw = bs.fwbetrag;
                    bs.fwbetraghaben = bs.fwbetrag;
                    bs.fwbetrag = 0;

                    BSC ++;
                    key = BSC.ToString().PadLeft(10, '0');
                    Buchungen.Add(key, bs);

                    // count points at the current document's header; if no record exists under
                    // that key, nothing is added.
                    key = count.ToString().PadLeft(10, '0');
                    if (Buchungen.ContainsKey(key))
                    {
                        ((fibusatz)Buchungen[key]).bruttobetrag += hbr;
                        ((fibusatz)Buchungen[key]).fwbetrag += hbfw;
                    }

                }
                sr.Close();

                RZLDatei = Path.Combine(RZLpfad, RZLDatei);

                // Writes records 1 through BSC in key order, which is creation order, so each
                // header comes before its detail lines.
                StreamWriter sw = new StreamWriter(RZLDatei, false, Encoding.GetEncoding(437));
                for (int i = 1; i <= BSC; i ++)
                {
                    key = i.ToString().PadLeft(10, '0');
                    fibusatz bse = (fibusatz)Buchungen[key];
                    sw.WriteLine(bse.CreateRZLBuchungsatz());
                }
                sw.Write((char) 26);
                sw.Flush();
                sw.Close();
            }

            return BSC;
        }

        /// <summary>
        /// Converts the FP file into RZLPERS.DAT, one semicolon-separated line per person record.
        /// kontoart and the dunning periods are set before formatting.
        /// </summary>
        public void ConvertRZLFibuPersonenkonten()
        {
            bool Error = false;

            string Orlandodatei = "FP";
            string RZLDatei = "RZLPERS.DAT";
            KonstanteViewList kvl = fd.Konstanten[KonstanteKennung.FIBU];
            string Orlandonummer = "";
            string Buchungsjahr = "";
            string Fibupfad = "";
            string RZLpfad = "";
            string Firma = fd.Projektschalter(ProjektschalterID.P01_0100);
            try
            {
                if (kvl.Count > 0) Orlandonummer = kvl[0].Wert;
                kvl = fd.Konstanten[KonstanteKennung.BUCHUNGSJAHR];
                if (kvl.Count > 0) Buchungsjahr = kvl[0].Wert;
                kvl = fd.Konstanten[KonstanteKennung.FIBUPFADE];
                foreach (KonstanteItemView kz in kvl)
                {
                    if(kz.Nummer == 1)
                    {
                        Fibupfad = kz.Wert;
                    }
                }
                RZLpfad = Fibupfad;
                foreach (KonstanteItemView kz in kvl)
                {
                    if(kz.Nummer == 2)
                    {
                        RZLpfad = kz.Wert;
                    }
                }
            }
            catch
            {
                MessageBox.Show("Fehler beim Auslesen der FIBU-Konstanten!", "FIBU-Schnittstelle", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Error = true;
            }

            if (!Error)
            {
                string sJahr = Buchungsjahr;
                if (Buchungsjahr.Length == 4)
                {
                    sJahr = Buchungsjahr.Substring(2, 2);
                }
                Orlandodatei = Orlandodatei + Orlandonummer + "-" + sJahr + ".DAT";
                Orlandodatei = Path.Combine(Fibupfad, Orlandodatei);

                RZLDatei = Path.Combine(RZLpfad, RZLDatei);

                StreamWriter sw = new StreamWriter(RZLDatei, false, Encoding.GetEncoding(437));
                StreamReader sr = new StreamReader(Orlandodatei, Encoding.GetEncoding(437));
                while (!sr.EndOfStream)
                {
                    string line = sr.ReadLine();
                    fibupersonsatz bs = new fibupersonsatz();
                    bs.LeseOrlandoBuchungsatz(line);
                    bs.kontoart = 5;

                    //kundenspezifisch: Mahnfristen vorbelegen
                    if (Firma.IndexOf("VELNOLOR") != -1)
                    {
                        // For the second company marker the three dunning periods are 30, 60 and
                        // 90. Otherwise they are 0, which CreateRZLBuchungsatz writes as empty
                        // fields.
                        bs.mahnfrist1 = 30;
                        bs.mahnfrist2 = 60;
                        bs.mahnfrist3 = 90;
                    }
                    else
                    {
                        bs.mahnfrist1 = 0;
                        bs.mahnfrist2 = 0;
                        bs.mahnfrist3 = 0;
                    }

                    // Country code 'A' is written as an empty field; any other code passes through
                    // unchanged.
                    if (bs.nationenkennzeichen == "A") bs.nationenkennzeichen = "";
                    sw.WriteLine(bs.CreateRZLBuchungsatz());
                }
                sr.Close();
                sw.Write((char) 26);
                sw.Flush();
                sw.Close();
            }
        }

        /// <summary>
        /// True when the text of Expression parses as a double with NumberStyles.Any under the
        /// invariant culture. Signs, a dot as decimal point, commas as group separators,
        /// surrounding spaces and a currency symbol are accepted, so ' 1,000 ' counts as numeric.
        /// Null becomes an empty string and yields false.
        /// </summary>
        private bool IsNumeric(object Expression)
        {
            double retNum;
            bool isNum = double.TryParse(System.Convert.ToString(Expression), NumberStyles.Any, NumberFormatInfo.InvariantInfo, out retNum);
            return isNum;
        }

        private class fibukopf
        {
        }

        /// <summary>
        /// Aggregated amounts for one revenue account and tax rate of one invoice. BruttoBetrag and
        /// MwstBetrag are running sums and MwstProzent is the rate. Barverkauf is set only by the
        /// constructor with parameters.
        /// </summary>
        private class fibupos
        {
            public bool Barverkauf;
            public int Erlöskonto;
            public double BruttoBetrag;
            public double MwstBetrag;
            public double MwstProzent;
            public fibupos()
            {
            }
            public fibupos(int erlöskonto, double wert, double mwstbetrag, double mwstprozent)
            {
                this.Barverkauf = false;
                this.Erlöskonto = erlöskonto;
                this.BruttoBetrag = wert;
                this.MwstBetrag = mwstbetrag;
                this.MwstProzent = mwstprozent;
            }
        }

        /// <summary>
        /// Base for fixed-width records. The FormatField family pads or cuts values to exact widths
        /// for writing. The Lese methods take fields from the front of buchungssatz, which works as
        /// a read cursor. Subclasses set buchungssatz to a line and call the Lese methods in field
        /// order, so read widths must match write widths.
        /// </summary>
        private class satz
        {
            public string buchungssatz = "";
            protected string FormatField(string value, int length)
            {
                return FormatField(value, length, false);
            }
            /// <summary>
            /// Strings are cut to length, from the right unless CutLeft keeps the tail, and padded
            /// with spaces. 'ABCDEFGHIJ' at 9 gives 'ABCDEFGHI', or 'BCDEFGHIJ' with CutLeft; 'AB'
            /// gives 'AB' followed by seven spaces.
            /// </summary>
            protected string FormatField(string value, int length, bool CutLeft)
            {
                if (value.Length > length)
                {
                    if(CutLeft) value = value.Substring(value.Length - length);
                    else value = value.Substring(0, length);
                }
                return value.PadRight(length, System.Convert.ToChar(" "));
            }
            /// <summary>
            /// Integers are zero-padded and, if too long, keep their last digits: 42 at 5 gives
            /// '00042' and 1234567 at 6 gives '234567'. A minus sign stays inside the padding, so
            /// -5 at 3 gives '0-5'.
            /// </summary>
            protected string FormatField(int value, int length)
            {
                string return_value = System.Convert.ToString(value).PadLeft(length, System.Convert.ToChar("0"));
                if (return_value.Length > length) return_value = return_value.Substring(return_value.Length - length);
                return return_value;
            }
            protected string FormatField(DateTime value)
            {
                return value.ToString("yyyyMMdd");
            }
            /// <summary>
            /// Uses the culture-dependent default ToString and pads with zeros without cutting; 1
            /// at 3 gives '001'.
            /// </summary>
            protected string FormatField(double value, int length)
            {
                return value.ToString().PadLeft(length, System.Convert.ToChar("0"));
            }
            protected string FormatField(double value, int length, int komma)
            {
                return FormatField(value, length, komma, true);
            }
            /// <summary>
            /// Builds the pattern '###0.' followed by komma zeros, rounds, formats the absolute
            /// value and zero-pads it to length. With mitVorzeichen a '+' or '-' is put in front,
            /// so signed fields are length+1 wide. For example -1234.567 at 16 and 2 gives
            /// '-0000000001234.57', 17 characters. A decimal comma from the culture is turned into
            /// a dot.
            /// </summary>
            protected string FormatField(double value, int length, int komma, bool mitVorzeichen)
            {

                string stellen = "###0.".PadRight(5 + komma, System.Convert.ToChar("0"));
                double rest = Math.Round(value, komma);
                string str = Math.Abs(rest).ToString(stellen);
                str = str.PadLeft(length, System.Convert.ToChar("0"));
                if(mitVorzeichen)
                {
                    if (value < 0) str = "-" + str;
                    else str = "+" + str;
                }
                return str.Replace(",", ".");
            }
            protected string FormatFieldBMD(DateTime value)
            {
                return value.ToString("yyMMdd");
            }
            /// <summary>
            /// Writes cents with a trailing sign. The value times 100 is rounded (halves go to the
            /// even neighbour), padded to length-1 digits, followed by '+' or '-', then cut to its
            /// last length characters. 12.34 at 12 gives '00000001234+' and -5 gives
            /// '00000000500-'.
            /// </summary>
            protected string FormatFieldBMD(double value, int length)
            {
                string str = Math.Abs(Math.Round(value * 100, 0)).ToString();
                str = str.PadLeft(length - 1, System.Convert.ToChar("0"));
                if(value < 0) str = str + "-";
                else str = str + "+";

                if (str.Length > length) str = str.Substring(str.Length - length);
                return str;
            }
            /// <summary>
            /// Integer right-aligned with spaces, keeping the last characters if too long; 7 at 3
            /// gives '  7'.
            /// </summary>
            protected string FormatFieldRZL(int value, int length)
            {
                string return_value = System.Convert.ToString(value).PadLeft(length, System.Convert.ToChar(" "));
                if (return_value.Length > length) return_value = return_value.Substring(return_value.Length - length);
                return return_value;
            }
            protected string FormatFieldRZL(DateTime value)
            {
                return value.ToString("ddMMyyyy");
            }
            /// <summary>
            /// Like the signed FormatField, but the sign comes from ToString and padding uses
            /// spaces. -5 at 16 and 2 gives '-5.00' right-aligned in 16; longer values keep their
            /// last 16 characters.
            /// </summary>
            protected string FormatFieldRZL(double value, int length, int komma)
            {
                string stellen = "###0.".PadRight(5 + komma, System.Convert.ToChar("0"));
                double rest = Math.Round(value, komma);
                string str = rest.ToString(stellen);
                str = str.PadLeft(length, System.Convert.ToChar(" "));

                if (str.Length > length) str = str.Substring(str.Length - length);

                return str.Replace(",", ".");
            }
            /// <summary>
            /// Reads the next field. A line shorter than the field is padded first, so Substring
            /// cannot fail; the field is then trimmed and removed from buchungssatz.
            /// </summary>
            protected string LeseString(int length)
            {
                if (buchungssatz.Length < length) buchungssatz = buchungssatz.PadRight(length, ' ');
                string str = buchungssatz.Substring(0, length).Trim();
                buchungssatz = buchungssatz.Substring(length);
                return str;
            }
            /// <summary>
            /// Works like LeseString but converts the field to int; an empty or non-numeric field
            /// yields 0.
            /// </summary>
            protected int LeseInt(int length)
            {
                if(buchungssatz.Length < length) buchungssatz = buchungssatz.PadRight(length, ' ');
                string str = buchungssatz.Substring(0, length).Trim();
                buchungssatz = buchungssatz.Substring(length);
                try
                {
                    return Convert.ToInt32(str);
                }
                catch
                {
                    return 0;
                }
            }
            protected double LeseDouble(int length)
            {
                if(buchungssatz.Length < length) buchungssatz = buchungssatz.PadRight(length, ' ');
                string str = buchungssatz.Substring(0, length).Trim();
                buchungssatz = buchungssatz.Substring(length);
                try
                {
                    return Convert.ToDouble(str.Replace(".", ","));
                }
                catch
                {
                    return 0;
                }
            }
            /// <summary>
            /// Reads eight characters as yyyyMMdd and rebuilds them as dd.MM.yyyy for
            /// DateTime.Parse under the current culture. Blank or unparseable input gives
            /// DateTime.MinValue.
            /// </summary>
            protected DateTime LeseDatum()
            {
                int length = 8;
                if(buchungssatz.Length < length) buchungssatz = buchungssatz.PadRight(length, ' ');
                string str = buchungssatz.Substring(0, length).Trim();
                buchungssatz = buchungssatz.Substring(length);
                try
                {
                    return DateTime.Parse(str.Substring(6, 2) + "." + str.Substring(4, 2) + "." + str.Substring(0, 4));
                }
                catch
                {
                    return DateTime.MinValue;
                }
            }
            /// <summary>
            /// Empty defaults; each record type overrides the layouts it supports.
            /// </summary>
            public virtual string CreateOrlandoBuchungsatz()
            {
                return "";
            }
            public virtual string CreateRZLBuchungsatz()
            {
                return "";
            }
            public virtual string CreateBMDBuchungsatz()
            {
                return "";
            }
        }

        /// <summary>
        /// One booking line used by all three layouts: LeseOrlandoBuchungsatz fills it from an FK
        /// line, and the three Create methods write it. waehrung, fremdwaehrung, bkreis, ustland,
        /// ustcode, sondcode, buart, uid and opnummer appear only in the RZL layout.
        /// bruttobetraghaben and fwbetraghaben are derived when an FK line is read.
        /// </summary>
        private class fibusatz : satz
        {
            public string sollkonto;
            public string habenkonto;
            public string rechnungsnummer;
            public int belegnummer;
            public string belegart;
            public DateTime rechnungsdatum;
            public DateTime belegdatum;
            public DateTime valutadatum;
            public string buchungstext;
            public double bruttobetrag;
            public double bruttobetraghaben;
            public double mwstbetrag;
            public double mwstprozent;
            public double fwbetrag;
            public double fwbetraghaben;
            public double fwmwstbetrag;
            public double kursfaktor;
            public double fwkurs;
            public string kondition;
            public int tage;
            public double prozent;
            public int tage1;
            public double prozent1;
            public int ziel;
            public int kostenstellesoll;
            public int kostenstellehaben;
            public string waehrung;
            public string fremdwaehrung;
            public int ustland;
            public int ustcode;
            public int sondcode;
            public string bkreis;
            public int buart;
            public string uid;
            public int opnummer;

            /// <summary>
            /// Text fields start empty and amounts at 0, including kursfaktor. The currency is EUR,
            /// fremdwaehrung is three spaces, bkreis is 'AR', ustland 1 and buart 1.
            /// bruttobetraghaben and fwbetraghaben keep the field default 0.
            /// </summary>
            public fibusatz()
            {
                sollkonto = "";
                habenkonto = "";
                rechnungsnummer = "";
                belegnummer = 0;
                belegart = "";
                buchungstext = "";
                bruttobetrag = 0;
                mwstbetrag = 0;
                mwstprozent = 0;
                fwbetrag = 0;
                fwmwstbetrag = 0;
                kursfaktor = 0;
                fwkurs = 0;
                kondition = "";
                tage = 0;
                prozent = 0;
                tage1 = 0;
                prozent1 = 0;
                ziel = 0;
                kostenstellesoll = 0;
                kostenstellehaben = 0;

                this.waehrung = "EUR";
                this.fremdwaehrung = "   ";
                this.bkreis = "AR";
                this.ustland = 1;
                this.ustcode = 0;
                this.sondcode = 0;
                this.buart = 1;
                this.uid = "";
                this.opnummer = 0;
            }

            /// <summary>
            /// FK line layout: accounts 9+9, invoice number 12, document number as 9 digits, one
            /// blank, type 2, three yyyyMMdd dates and text 30. Then 10 blanks, signed 17-character
            /// amounts, rate 5, signed foreign amounts, factor 3, blank, rate 9, blank, payment
            /// terms, two cost centres of 5 and 30 trailing blanks. LeseOrlandoBuchungsatz reads
            /// the same widths.
            /// </summary>
            public override string CreateOrlandoBuchungsatz()
            {
                string return_value = "";
                return_value += FormatField(sollkonto, 9);
                return_value += FormatField(habenkonto, 9);
                return_value += FormatField(rechnungsnummer, 12);
                return_value += FormatField(belegnummer, 9);
                return_value += FormatField("", 1);
                return_value += FormatField(belegart, 2);
                return_value += FormatField(rechnungsdatum);
                return_value += FormatField(belegdatum);
                return_value += FormatField(valutadatum);
                return_value += FormatField(buchungstext, 30);
                return_value += FormatField("", 10);
                return_value += FormatField(bruttobetrag, 16, 2);
                return_value += FormatField(mwstbetrag, 16, 2);
                // Unsigned rate with two decimals; 20 becomes '20.00'.
                return_value += FormatField(mwstprozent, 5, 2, false);
                return_value += FormatField(fwbetrag, 16, 2);
                return_value += FormatField(fwmwstbetrag, 16, 2);
                // Default ToString padded to 3, so the factor 1 set by the booking run gives
                // '001'.
                return_value += FormatField(kursfaktor, 3);
                return_value += FormatField("", 1);
                // A rate of 1.5 with four decimals becomes '1.5000', which is padded to
                // '0001.5000'.
                return_value += FormatField(fwkurs, 9, 4, false);
                return_value += FormatField("", 1);
                return_value += FormatField(tage, 3);
                return_value += FormatField(prozent, 4, 1, false);
                return_value += FormatField(tage1, 3);
                return_value += FormatField(prozent1, 4, 1, false);
                return_value += FormatField(ziel, 3);
                return_value += FormatField(kostenstellesoll, 5);
                return_value += FormatField(kostenstellehaben, 5);
                return_value += FormatField("", 30);
                return return_value;
            }
            /// <summary>
            /// Parses an FK line in write order. Signed amounts are read as 17 characters so that
            /// the sign in front of the 16 digits is included. The net credit amount is gross minus
            /// tax, and the foreign credit amount equals the foreign gross. Cost centres and
            /// trailing blanks are not read.
            /// </summary>
            public void LeseOrlandoBuchungsatz(string bs)
            {
                string tmp = "";
                buchungssatz = bs;
                sollkonto = LeseString(9);
                habenkonto = LeseString(9);
                rechnungsnummer = LeseString(12);
                belegnummer = LeseInt(9);
                tmp = LeseString(1);
                belegart = LeseString(2);
                rechnungsdatum = LeseDatum();
                belegdatum = LeseDatum();
                valutadatum = LeseDatum();
                buchungstext = LeseString(30);
                tmp = LeseString(10);
                bruttobetrag = LeseDouble(17);
                mwstbetrag = LeseDouble(17);
                bruttobetraghaben = bruttobetrag - mwstbetrag;
                mwstprozent = LeseDouble(5);
                fwbetrag = LeseDouble(17);
                fwmwstbetrag = LeseDouble(17);
                fwbetraghaben = fwbetrag;
                kursfaktor = LeseDouble(3);
                tmp = LeseString(1);
                fwkurs = LeseDouble(9);
                tmp = LeseString(1);
                tage = LeseInt(3);
                prozent = LeseDouble(4);
                tage1 = LeseInt(3);
                prozent1 = LeseDouble(4);
                ziel = LeseInt(3);
            }
            /// <summary>
            /// RZL booking line: fixed-width fields separated by single spaces. Accounts go through
            /// Convert.ToInt32 and are zero-padded to 6, and dates use ddMMyyyy. Amounts keep their
            /// sign, and mwstprozent is converted to an integer as the tax stage. The text is
            /// padded to 40 and split into two 20-character halves.
            /// </summary>
            public override string CreateRZLBuchungsatz()
            {
                string return_value = "";
                string trennstring = " ";

                return_value += FormatField(System.Convert.ToInt32(sollkonto), 6);
                return_value += trennstring;
                return_value += FormatField(System.Convert.ToInt32(habenkonto), 6);
                return_value += trennstring;
                return_value += FormatField(opnummer, 7);
                return_value += trennstring;
                return_value += FormatFieldRZL(belegdatum);
                return_value += trennstring;
                return_value += FormatFieldRZL(valutadatum);
                return_value += trennstring;
                return_value += FormatField(waehrung, 3);
                return_value += trennstring;
                return_value += FormatFieldRZL(bruttobetrag, 16, 2);
                return_value += trennstring;
                return_value += FormatFieldRZL(bruttobetraghaben, 16, 2);
                return_value += trennstring;
                return_value += FormatFieldRZL(mwstbetrag, 16, 2);
                return_value += trennstring;
                return_value += FormatField(fremdwaehrung, 3);
                return_value += trennstring;
                return_value += FormatFieldRZL(fwbetrag, 16, 2);
                return_value += trennstring;
                return_value += FormatFieldRZL(fwbetraghaben, 16, 2);
                return_value += trennstring;
                return_value += FormatFieldRZL(kostenstellesoll, 4);
                return_value += trennstring;
                return_value += FormatField(bkreis, 2);
                return_value += trennstring;
                return_value += FormatFieldRZL(belegnummer, 7);
                return_value += trennstring;
                return_value += FormatFieldRZL(ustland, 2);
                return_value += trennstring;
                return_value += FormatFieldRZL(System.Convert.ToInt32(mwstprozent), 2); //Umsatzsteuerstufe kombiniert RZ-Wert
                return_value += trennstring;
                return_value += FormatFieldRZL(ustcode, 1);
                return_value += trennstring;
                return_value += FormatFieldRZL(sondcode, 2);
                return_value += trennstring;
                return_value += FormatFieldRZL(buart, 1);
                return_value += trennstring;
                return_value += FormatFieldRZL(ziel, 3);
                return_value += trennstring;
                return_value += FormatFieldRZL(tage, 2);
                return_value += trennstring;
                // Discount percent without a sign and with two decimals; 3 becomes '3.00'.
                return_value += FormatField(prozent, 4, 2, false);
                return_value += trennstring;
                return_value += FormatField(buchungstext, 40).Substring(0, 20);
                return_value += trennstring;
                return_value += FormatField(buchungstext, 40).Substring(20, 20);
                return_value += trennstring;
                return_value += FormatField(uid, 14);
                return return_value;
            }

            /// <summary>
            /// BMD booking line. Accounts are cut to their first 6 characters, the document number
            /// keeps its last 6 digits, both dates use yyMMdd, and amounts are in cents with a
            /// trailing sign. The tax is negated before formatting, so a tax of 20 is written as
            /// '00000002000-'.
            /// </summary>
            public override string CreateBMDBuchungsatz()
            {
                string return_value = "";
                return_value += FormatField(sollkonto, 6); //Kontonummer (Debitor/Kreditor) (6)
                return_value += FormatFieldBMD(belegdatum); //Belegdatum (6)
                return_value += FormatField(habenkonto, 6); //Gegenkonto (Debitor/Kreditor) (6)
                return_value += FormatField(belegnummer, 6); //Belegnummer (6)
                return_value += FormatFieldBMD(belegdatum); //Sollvaluta (Zahldatum) (6)
                return_value += FormatField(kostenstellehaben, 6); //Kostenstelle (6)
                return_value += FormatField(System.Convert.ToInt32(mwstprozent), 2); //Selbstberechnung (2)
                return_value += FormatField(3, 1); //Steuerschlüssel (1) (Steuersatz wird nicht verwendet)
                return_value += FormatField(1, 1); //Soll-Haben-Kennzeichen (1) (Aufwands-, Beschaffungsrechnung)
                return_value += FormatFieldBMD(bruttobetrag, 12); //Umsatz vor Steuer (12) (netto) (00000000000.00 +)
                return_value += FormatFieldBMD(-mwstbetrag, 12); //Steuerbetrag (12) (00000000000.00 +)
                return_value += FormatField(buchungstext, 12); //Text (12)
                return_value += FormatField(ziel, 3); //Skontozieltage (Nettozahlungsziel) (3)
                return_value += FormatField(prozent, 3); //Skontoprozente (3)
                return_value += FormatField(tage, 3); //Skontotage (3)
                return_value += FormatField(0, 3); //Skontozieltage (3)
                return_value += FormatField(0, 3); //Skontoprozente (3)
                return_value += FormatField(1, 1); //Offener Posten Verwaltung JA/NEIN (1)
                return_value += FormatField("AR", 2); //Buchungsart (2)
                return_value += FormatField("0000", 4); //Aufteilung der Buchung (4)
                return_value += FormatField(0, 1); //Kontoart (1)
                return_value += FormatField("*", 1); //Level (1)
                return return_value;
            }
        }

        /// <summary>
        /// One person account, filled from a contact by FibuPersonenkonten_erstellen or from an FP
        /// line by LeseOrlandoBuchungsatz, and written in the FP, BMD or RZL layout. kontoart, the
        /// mahnfrist values and mahncode appear only in the RZL layout. id is used only to flag the
        /// address after writing.
        /// </summary>
        private class fibupersonsatz : satz
        {
            public Guid id;
            public string satzart;
            public string personenkontonummer;
            public string matchcode;
            public string name1;
            public string name2;
            public string name3;
            public string strasse;
            public string nationenkennzeichen;
            public string postleitzahl;
            public string ort;
            public string nationenbezeichnung;
            public string kontaktperson;
            public string telefonnummer;
            public string telefaxnummer;
            public string telexnummer;
            public string swiftcode;
            public int sammelkennzeichen;
            public int fremdwährungscode;
            public int zahlungskonditionen;
            public int zahlungsart;
            public int bankleitzahl;
            public string bankkontonummer;
            public string bankbezeichnung;
            public string lieferant_kundennummer;
            public string mahnsperre;
            public string mahnspesen;
            public string verzug;
            public string löschkennzeichen;
            public int gebietskennzeichen;
            public int branche;
            public string anzeigekennzeichen_name1_3;
            public string uidnr;
            public string uidlart;
            public string sprache;
            public int kontoart;
            public int mahnfrist1;
            public int mahnfrist2;
            public int mahnfrist3;
            public string mahncode;

            /// <summary>
            /// Strings start empty and numbers at 0, except mahncode 'N' and kontoart 5.
            /// </summary>
            public fibupersonsatz()
            {
                this.satzart = "";
                this.personenkontonummer = "";
                this.matchcode = "";
                this.name1 = "";
                this.name2 = "";
                this.name3 = "";
                this.strasse = "";
                this.nationenkennzeichen = "";
                this.postleitzahl = "";
                this.ort = "";
                this.nationenbezeichnung = "";
                this.kontaktperson = "";
                this.telefonnummer = "";
                this.telefaxnummer = "";
                this.telexnummer = "";
                this.swiftcode = "";
                this.sammelkennzeichen = 0;
                this.fremdwährungscode = 0;
                this.zahlungskonditionen = 0;
                this.zahlungsart = 0;
                this.bankleitzahl = 0;
                this.bankkontonummer = "";
                this.bankbezeichnung = "";
                this.lieferant_kundennummer = "";
                this.mahnsperre = "";
                this.mahnspesen = "";
                this.verzug = "";
                this.löschkennzeichen = "";
                this.gebietskennzeichen = 0;
                this.branche = 0;
                this.anzeigekennzeichen_name1_3 = "";
                this.uidnr = "";
                this.uidlart = "";
                this.sprache = "";

                this.mahncode = "N";
                this.mahnfrist1 = 0;
                this.mahnfrist2 = 0;
                this.mahnfrist3 = 0;
                this.kontoart = 5;
            }

            /// <summary>
            /// FP line layout: type 1, account 9, matchcode 9, names and street 30 each, country
            /// code 3, postcode 12, then town, country name, contact, phone and fax at 30. Telex
            /// 18, swift 12, four three-digit codes, 17 blanks, bank code 9 digits, account 20,
            /// bank name 30 and supplier number 15 follow. Then four flags, area and branch 3,
            /// display flag, 13 blanks, UID 20, UID type and language, and 8 blanks.
            /// </summary>
            public override string CreateOrlandoBuchungsatz()
            {
                string return_value = "";
                return_value += FormatField(this.satzart, 1);
                return_value += FormatField(this.personenkontonummer, 9);
                return_value += FormatField(this.matchcode, 9);
                return_value += FormatField(this.name1, 30);
                return_value += FormatField(this.name2, 30);
                return_value += FormatField(this.name3, 30);
                return_value += FormatField(this.strasse, 30);
                return_value += FormatField(this.nationenkennzeichen, 3);
                return_value += FormatField(this.postleitzahl, 12);
                return_value += FormatField(this.ort, 30);
                return_value += FormatField(this.nationenbezeichnung, 30);
                return_value += FormatField(this.kontaktperson, 30);
                return_value += FormatField(this.telefonnummer, 30);
                return_value += FormatField(this.telefaxnummer, 30);
                return_value += FormatField(this.telexnummer, 18);
                return_value += FormatField(this.swiftcode, 12);
                return_value += FormatField(this.sammelkennzeichen, 3);
                return_value += FormatField(this.fremdwährungscode, 3);
                return_value += FormatField(this.zahlungskonditionen, 3);
                return_value += FormatField(this.zahlungsart, 3);
                return_value += FormatField("", 17);
                // bankleitzahl is an int, so it is zero-padded; a value longer than 9 digits keeps
                // its last 9.
                return_value += FormatField(this.bankleitzahl, 9);
                return_value += FormatField(this.bankkontonummer, 20);
                return_value += FormatField(this.bankbezeichnung, 30);
                return_value += FormatField(this.lieferant_kundennummer, 15);
                return_value += FormatField(this.mahnsperre, 1);
                return_value += FormatField(this.mahnspesen, 1);
                return_value += FormatField(this.verzug, 1);
                return_value += FormatField(this.löschkennzeichen, 1);
                return_value += FormatField(this.gebietskennzeichen, 3);
                return_value += FormatField(this.branche, 3);
                return_value += FormatField(this.anzeigekennzeichen_name1_3, 1);
                return_value += FormatField("", 13);
                return_value += FormatField(this.uidnr, 20);
                return_value += FormatField(this.uidlart, 1);
                return_value += FormatField(this.sprache, 1);
                return_value += FormatField("", 2);
                return_value += FormatField("", 3);
                return_value += FormatField("", 3);
                return return_value;
            }

            /// <summary>
            /// Reads the FP layout in write order. The 17- and 13-character blank blocks are read
            /// into tmp and dropped, and the trailing blanks are not read.
            /// </summary>
            public void LeseOrlandoBuchungsatz(string bs)
            {
                this.buchungssatz = bs;
                string tmp = "";
                this.satzart = LeseString(1);
                this.personenkontonummer = LeseString(9);
                this.matchcode = LeseString(9);
                this.name1 = LeseString(30);
                this.name2 = LeseString(30);
                this.name3 = LeseString(30);
                this.strasse = LeseString(30);
                this.nationenkennzeichen = LeseString(3);
                this.postleitzahl = LeseString(12);
                this.ort = LeseString(30);
                this.nationenbezeichnung = LeseString(30);
                this.kontaktperson = LeseString(30);
                this.telefonnummer = LeseString(30);
                this.telefaxnummer = LeseString(30);
                this.telexnummer = LeseString(18);
                this.swiftcode = LeseString(12);
                this.sammelkennzeichen = LeseInt(3);
                this.fremdwährungscode = LeseInt(3);
                this.zahlungskonditionen = LeseInt(3);
                this.zahlungsart = LeseInt(3);
                tmp = LeseString(17);
                this.bankleitzahl = LeseInt(9);
                this.bankkontonummer = LeseString(20);
                this.bankbezeichnung = LeseString(30);
                this.lieferant_kundennummer = LeseString(15);
                this.mahnsperre = LeseString(1);
                this.mahnspesen = LeseString(1);
                this.verzug = LeseString(1);
                this.löschkennzeichen = LeseString(1);
                this.gebietskennzeichen = LeseInt(3);
                this.branche = LeseInt(3);
                this.anzeigekennzeichen_name1_3 = LeseString(1);
                tmp = LeseString(13);
                this.uidnr = LeseString(20);
                this.uidlart = LeseString(1);
                this.sprache = LeseString(1);
            }

            /// <summary>
            /// RZL person line: each field is truncated, trimmed and joined with ';'. A currency
            /// code of 0 and dunning periods of 0 give empty fields, and the double separator after
            /// the UID leaves one column empty. Account '1234', kontoart 5, no currency and no UID
            /// start as '1234;5;;;;'.
            /// </summary>
            public override string CreateRZLBuchungsatz()
            {
                string return_value = "";
                return_value += FormatField(this.personenkontonummer, 6).Trim(); //KZ:L01 6+6; KOA:96b
                return_value += ";";
                return_value += FormatFieldRZL(this.kontoart, 2).Trim(); //KZ:L44 2+2; KOA:131
                return_value += ";";
                if(this.fremdwährungscode > 0) return_value += FormatFieldRZL(this.fremdwährungscode, 2).Trim(); //KZ:L48 2+2; KOA:135
                return_value += ";";
                return_value += FormatField(this.uidnr, 14).Trim(); //KZ:L46 14; KOA:133
                return_value += ";";
                return_value += ";";
                return_value += FormatField(this.name1, 40).Trim(); //KZ:L28 30+30; KOA:118b
                return_value += ";";
                return_value += FormatField(this.strasse, 25).Trim(); //KZ:L29 30+30; KOA:119; 30
                return_value += ";";
                return_value += FormatField(this.ort, 25).Trim(); //KZ:L31 25; KOA:121; 30
                return_value += ";";
                return_value += FormatField(this.mahncode, 1).Trim(); //KZ:L50 1+1; KOA:136
                return_value += ";";
                if (this.mahnfrist1 > 0) return_value += FormatFieldRZL(this.mahnfrist1, 3).Trim();
                return_value += ";"; 
                if (this.mahnfrist2 > 0) return_value += FormatFieldRZL(this.mahnfrist2, 3).Trim();
                return_value += ";"; 
                if (this.mahnfrist3 > 0) return_value += FormatFieldRZL(this.mahnfrist3, 3).Trim();
                return_value += ";"; 
                return_value += FormatField(this.nationenkennzeichen, 3).Trim(); //KZ:L10 2+1; KOA:93
                return_value += ";"; 
                return_value += FormatField(this.postleitzahl, 7).Trim(); //KZ:L08 5+7; KOA:91b
                return return_value;
            }

            /// <summary>
            /// BMD person line: account 6, names and address, then bank data with the bank code
            /// zero-padded to 10. Contact and phone fields follow, then a run of zero-filled
            /// numeric fields, six blanks, UID 15 and the fixed tail '0000*'.
            /// </summary>
            public override string CreateBMDBuchungsatz()
            {
                string return_value = "";
                return_value += FormatField(this.personenkontonummer, 6);
                return_value += FormatField(this.name1, 30);
                return_value += FormatField(this.matchcode, 10);
                return_value += FormatField(this.name2, 30);
                return_value += FormatField(this.strasse, 30);
                return_value += FormatField(this.postleitzahl, 10);
                return_value += FormatField(this.ort, 20);
                return_value += FormatField(this.bankkontonummer, 20);
                return_value += FormatField(this.bankleitzahl, 10);
                return_value += FormatField(this.kontaktperson, 30);
                return_value += FormatField(this.telefonnummer, 18);
                return_value += FormatField(this.telefaxnummer, 18);
                return_value += FormatField(0, 3);
                return_value += FormatField(0, 3);
                return_value += FormatField(0, 3);
                return_value += FormatField(0, 3);
                return_value += FormatField(0, 3);
                return_value += FormatField(0, 3);
                return_value += FormatField(0, 3);
                return_value += FormatField(0, 3);
                return_value += FormatField(0, 3);
                return_value += FormatField(0, 3);
                return_value += FormatField(0, 4);
                return_value += FormatField(0, 3);
                return_value += FormatField("      ", 6);
                return_value += FormatField(0, 4);
                return_value += FormatField(0, 1);
                return_value += FormatField(this.uidnr, 15);
                return_value += "0000*";
                return return_value;
            }
        }

        /// <summary>
        /// Orders invoice headers by ascending Rechnungsnummer for the booking export.
        /// </summary>
        private class KopfzeilenComparer : IComparer
        {
            /// <summary>
            /// Implementation of the IComparer interface method
            /// </summary>
            /// <param name="x">the first AuftragKopfzeile</param>
            /// <param name="y">the second AuftragKopfzeile to compare</param>
            /// <returns>-1 when the final sortorder is akz1, akz2
            /// 0 when the both objects have the same position in the sortorder
            /// 1 when the final sortorder is akz2, akz1
            /// </returns>
            public int Compare(object x, object y)
            {
                // Objects that are not AuftragKopfzeile, and any exception while comparing, count
                // as equal.
                try {return Compare((AuftragKopfzeile)x, (AuftragKopfzeile)y);}
                catch {return 0;}
            }

            /// <summary>
            /// To improve performance, you can overload the compare method for strong
            /// typed AuftragKopfzeile
            /// </summary>
            /// <param name="akz1">the first AuftragKopfzeile</param>
            /// <param name="akz2">the second AuftragKopfzeile to compare</param>
            /// <returns>-1 when the final sortorder is akz1, akz2
            /// 0 when the both objects have the same position in the sortorder
            /// 1 when the final sortorder is akz2, akz1
            /// </returns>
            public int Compare(AuftragKopfzeile akz1, AuftragKopfzeile akz2)
            {
                //Sort by Rechnungsnummer
                if (((KopfzeileItem)akz1).Rechnungsnummer == ((KopfzeileItem)akz2).Rechnungsnummer) return 0;
                else if (((KopfzeileItem)akz1).Rechnungsnummer < ((KopfzeileItem)akz2).Rechnungsnummer) return -1;
                else if (((KopfzeileItem)akz1).Rechnungsnummer > ((KopfzeileItem)akz2).Rechnungsnummer) return 1;

                return 0;
            }
        }
    }
    #endregion
}
