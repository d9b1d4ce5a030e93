/*
 * Prepares the command that stores a new document (Beleg) from an embedded SQL script. The
 * Belegart decides which header, position and source-position placeholders the script is pointed
 * at. It also decides which form texts, read in the given Sprache from fd.Konfigurationen, make up
 * the heading and the address, amount and discount labels. Table names are resolved only after
 * these swaps, and then every value, including the computed labels, is bound as a named parameter;
 * the command is not executed here.
 */
using System;
using System.IO;
using System.Reflection;
using DAL.Common;
using DAL.Konfiguration;
using DBAL.SQL.Client;

namespace DAL.Auftrag.DBAL
{
    public class CreateBelegCommand : SqlCommand
    {
        public CreateBelegCommand(System.Data.IDbConnection DbConnection, Tabellennamen Tabellennamen, DAL.Konstante.KonstanteItemView Auftragsart, DAL.Konfiguration.Belegart _Belegart,
            int Auftragsnummer, int Belegnummer, DateTime Belegdatum, string Adresse, string Anschrift, string Zusatztext, string Zusatzinformation,
            double AbstandVorÜberschrift, int LeerzeilenZwischenPositionen, double FensterkuvertPosX, double FensterkuvertPosY, bool MitPreis, string Werbetext,
            double Auftragslieferwert, double Auftragsrabatt, double USTBetrag, string Währung, string USTBefreiungstext, string USTPositionen, string BruttoAuftragswerte, string PositionenXml, string UID_Nr, string Einleitungstext, DAL.Stammdaten.FirmenStammdaten fd, int Sprache, bool BN_Preis,
            int _Auftragsart, int Rechnungsart, bool MitSumme)
        {
            this.Connection = DbConnection;
            // The resource name must match the embedded script exactly, or
            // GetManifestResourceStream returns null and the StreamReader constructor throws.
            CommandText = (new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("DAL.Auftragsbearbeitung.SqlScripts.Auftrag.CreateBeleg.sql"), System.Text.Encoding.Default)).ReadToEnd();
            // For a Belegart the switch does not handle, all four labels stay empty and the
            // generic placeholders remain in the text for ReplaceTablenames.
            string Überschrift = "";
            string Adressbezeichnung = "";
            string Betragbezeichnung = "";
            string Rabattbezeichnung = "";
            switch (_Belegart)
            {
                // Angebot reads its positions from $ANGEBOTSPOSITIONEN$ and uses texts 152 and 148
                // for the discount and amount labels, where Bestellanforderung and
                // Auftragsbestaetigung use 151 and 147.
                case Konfiguration.Belegart.Angebot:
                    CommandText = CommandText.Replace("$BELEG_KOPFZEILEN$", "$BELEGE_AN$");
                    CommandText = CommandText.Replace("$BELEG_POSITIONEN$", "$BELEGE_AN_POSITIONEN$");
                    CommandText = CommandText.Replace("$POSITIONEN$", "$ANGEBOTSPOSITIONEN$");
                    // Headings are the type text, text 100 and the Belegnummer joined by single
                    // spaces, so for Belegnummer 42 the heading ends in a space followed by 42.
                    Überschrift = fd.Konfigurationen.Formulartext(116, Sprache).Wert.Trim() + " " + fd.Konfigurationen.Formulartext(100, Sprache).Wert.Trim() + " " + Belegnummer.ToString();
                    Adressbezeichnung = fd.Konfigurationen.Formulartext(119, Sprache).Wert.Trim();
                    Rabattbezeichnung = fd.Konfigurationen.Formulartext(152, Sprache).Wert.Trim();
                    Betragbezeichnung = fd.Konfigurationen.Formulartext(148, Sprache).Wert.Trim();
                    break;

                case Konfiguration.Belegart.Bestellanforderung:
                    CommandText = CommandText.Replace("$BELEG_KOPFZEILEN$", "$BELEGE_BE$");
                    CommandText = CommandText.Replace("$BELEG_POSITIONEN$", "$BELEGE_BE_POSITIONEN$");
                    CommandText = CommandText.Replace("$POSITIONEN$", "$BESTELLPOSITIONEN$");
                    // The heading depends on Auftragsart.Nummer being 1, 2 or 3, and any other
                    // value leaves Überschrift empty while the three labels below are still set.
                    // The checks are separate ifs, but at most one of them can match.
                    if (Auftragsart.Nummer == 3)
                    {
                        Überschrift = fd.Konfigurationen.Formulartext(192, Sprache).Wert.Trim() + " " + fd.Konfigurationen.Formulartext(100, Sprache).Wert.Trim() + " " + Belegnummer.ToString();
                    }
                    if (Auftragsart.Nummer == 2)
                    {
                        Überschrift = fd.Konfigurationen.Formulartext(167, Sprache).Wert.Trim() + " " + fd.Konfigurationen.Formulartext(100, Sprache).Wert.Trim() + " " + Belegnummer.ToString();
                    }
                    if (Auftragsart.Nummer == 1)
                    {
                        Überschrift = fd.Konfigurationen.Formulartext(166, Sprache).Wert.Trim() + " " + fd.Konfigurationen.Formulartext(100, Sprache).Wert.Trim() + " " + Belegnummer.ToString();
                    }
                    Adressbezeichnung = fd.Konfigurationen.Formulartext(119, Sprache).Wert.Trim();
                    Rabattbezeichnung = fd.Konfigurationen.Formulartext(151, Sprache).Wert.Trim();
                    Betragbezeichnung = fd.Konfigurationen.Formulartext(147, Sprache).Wert.Trim();
                    break;

                case Konfiguration.Belegart.Auftragsbestaetigung:
                    CommandText = CommandText.Replace("$BELEG_KOPFZEILEN$", "$BELEGE_AB$");
                    CommandText = CommandText.Replace("$BELEG_POSITIONEN$", "$BELEGE_AB_POSITIONEN$");
                    CommandText = CommandText.Replace("$POSITIONEN$", "$AUFTRAGSPOSITIONEN$");

                    // Auftragsart.Nummer 5 selects text 168 for the heading, and every other value
                    // uses text 118.
                    if (Auftragsart.Nummer == 5)
                    {
                        Überschrift = fd.Konfigurationen.Formulartext(168, Sprache).Wert.Trim() + " " + fd.Konfigurationen.Formulartext(100, Sprache).Wert.Trim() + " " + Belegnummer.ToString();
                    }
                    else
                    {
                        Überschrift = fd.Konfigurationen.Formulartext(118, Sprache).Wert.Trim() + " " + fd.Konfigurationen.Formulartext(100, Sprache).Wert.Trim() + " " + Belegnummer.ToString();
                    }
                    Adressbezeichnung = fd.Konfigurationen.Formulartext(119, Sprache).Wert.Trim();
                    Rabattbezeichnung = fd.Konfigurationen.Formulartext(151, Sprache).Wert.Trim();
                    Betragbezeichnung = fd.Konfigurationen.Formulartext(147, Sprache).Wert.Trim();

                    break;

                // Lieferschein uses text 120 for the address label and 150 for the amount label.
                // It shares the $AUFTRAGSPOSITIONEN$ source with Auftragsbestaetigung and
                // Rechnung.
                case Konfiguration.Belegart.Lieferschein:
                    CommandText = CommandText.Replace("$BELEG_KOPFZEILEN$", "$BELEGE_LI$");
                    CommandText = CommandText.Replace("$BELEG_POSITIONEN$", "$BELEGE_LI_POSITIONEN$");
                    CommandText = CommandText.Replace("$POSITIONEN$", "$AUFTRAGSPOSITIONEN$");
                    Überschrift = fd.Konfigurationen.Formulartext(117, Sprache).Wert.Trim() + " " + fd.Konfigurationen.Formulartext(100, Sprache).Wert.Trim() + " " + Belegnummer.ToString();
                    Adressbezeichnung = fd.Konfigurationen.Formulartext(120, Sprache).Wert.Trim();
                    Rabattbezeichnung = fd.Konfigurationen.Formulartext(151, Sprache).Wert.Trim();
                    Betragbezeichnung = fd.Konfigurationen.Formulartext(150, Sprache).Wert.Trim();
                    break;

                case Konfiguration.Belegart.Rechnung:
                    CommandText = CommandText.Replace("$BELEG_KOPFZEILEN$", "$BELEGE_RE$");
                    CommandText = CommandText.Replace("$BELEG_POSITIONEN$", "$BELEGE_RE_POSITIONEN$");
                    CommandText = CommandText.Replace("$POSITIONEN$", "$AUFTRAGSPOSITIONEN$");
                    // Only the first heading part and the amount label are chosen here. The common
                    // suffix is appended after this switch, so none of these cases adds it itself.
                    switch (Auftragsart.Nummer)
                    {
                        case 11:
                            Überschrift = fd.Konfigurationen.Formulartext(115, Sprache).Wert.Trim();
                            Betragbezeichnung = fd.Konfigurationen.Formulartext(149, Sprache).Wert.Trim();
                            break;

                        // Nummer 21 and 22 produce the same texts as each other, and 11 differs
                        // from them only in the heading text.
                        case 21:
                            Überschrift = fd.Konfigurationen.Formulartext(113, Sprache).Wert.Trim();
                            Betragbezeichnung = fd.Konfigurationen.Formulartext(149, Sprache).Wert.Trim();
                            break;
                        case 22:
                            Überschrift = fd.Konfigurationen.Formulartext(113, Sprache).Wert.Trim();
                            Betragbezeichnung = fd.Konfigurationen.Formulartext(149, Sprache).Wert.Trim();
                            break;

                        default:
                            // For any other Nummer, the sign of Auftragslieferwert decides: -50
                            // gives texts 113 and 149, while 0 or any positive value gives 114 and
                            // 150.
                            Überschrift = Auftragslieferwert < 0 ? fd.Konfigurationen.Formulartext(113, Sprache).Wert.Trim() : fd.Konfigurationen.Formulartext(114, Sprache).Wert.Trim();
                            Betragbezeichnung = Auftragslieferwert < 0 ? fd.Konfigurationen.Formulartext(149, Sprache).Wert.Trim() : fd.Konfigurationen.Formulartext(150, Sprache).Wert.Trim();
                            break;
                    }
                    // This runs for every Rechnung, so with Nummer 11 and Belegnummer 7 the
                    // heading is text 115, text 100 and 7 joined by spaces.
                    Überschrift += " " + fd.Konfigurationen.Formulartext(100, Sprache).Wert.Trim() + " " + Belegnummer.ToString();
                    Adressbezeichnung = fd.Konfigurationen.Formulartext(119, Sprache).Wert.Trim();
                    Rabattbezeichnung = fd.Konfigurationen.Formulartext(151, Sprache).Wert.Trim();

                    break;
            }
            // This runs after the switch so that the type-specific placeholders inserted above are
            // resolved together with the rest of the script.
            CommandText = Tabellennamen.ReplaceTablenames(CommandText);
            // Each parameter's type is inferred from its value, and the names must match the
            // variables used in the embedded script.
            Parameters.Add(new SqlParameter("@Auftragsnummer", Auftragsnummer));
            Parameters.Add(new SqlParameter("@Belegnummer", Belegnummer));
            Parameters.Add(new SqlParameter("@Belegdatum", Belegdatum));
            Parameters.Add(new SqlParameter("@Adresse", Adresse));
            Parameters.Add(new SqlParameter("@Anschrift", Anschrift));
            Parameters.Add(new SqlParameter("@Zusatztext", Zusatztext));
            Parameters.Add(new SqlParameter("@Zusatzinformation", Zusatzinformation));
            Parameters.Add(new SqlParameter("@Überschrift", Überschrift));
            Parameters.Add(new SqlParameter("@LeerzeilenZwischenPositionen", LeerzeilenZwischenPositionen));
            Parameters.Add(new SqlParameter("@FensterkuvertPosX", FensterkuvertPosX));
            Parameters.Add(new SqlParameter("@FensterkuvertPosY", FensterkuvertPosY));
            Parameters.Add(new SqlParameter("@MitPreis", MitPreis));
            Parameters.Add(new SqlParameter("@Werbetext", Werbetext));
            Parameters.Add(new SqlParameter("@Auftragsrabatt", Auftragsrabatt));
            Parameters.Add(new SqlParameter("@USTBetrag", USTBetrag));
            Parameters.Add(new SqlParameter("@Währung", Währung));
            Parameters.Add(new SqlParameter("@USTBefreiungstext", USTBefreiungstext));
            Parameters.Add(new SqlParameter("@USTPositionen", USTPositionen));
            Parameters.Add(new SqlParameter("@BruttoAuftragswerte", BruttoAuftragswerte));
            Parameters.Add(new SqlParameter("@AbstandVorÜberschrift", AbstandVorÜberschrift));
            Parameters.Add(new SqlParameter("@Adressbezeichnung", Adressbezeichnung));
            Parameters.Add(new SqlParameter("@Betragbezeichnung", Betragbezeichnung));
            Parameters.Add(new SqlParameter("@Rabattbezeichnung", Rabattbezeichnung));
            Parameters.Add(new SqlParameter("@UID_NR", UID_Nr));
            Parameters.Add(new SqlParameter("@Einleitungstext", Einleitungstext));
            Parameters.Add(new SqlParameter("@BN_Preis", BN_Preis));
            // @Auftragsart receives the int _Auftragsart, not the Auftragsart object used above to
            // choose the heading.
            Parameters.Add(new SqlParameter("@Auftragsart", _Auftragsart));
            Parameters.Add(new SqlParameter("@Rechnungsart", Rechnungsart));
            Parameters.Add(new SqlParameter("@Sprache", Sprache));
            // @Lieferscheine is always bound to an empty string by this command.
            Parameters.Add(new SqlParameter("@Lieferscheine", ""));
            Parameters.Add(new SqlParameter("@MitSumme", MitSumme));
            SqlParameter P;
            // @Positionen is given the NText type explicitly instead of having it inferred from
            // the string, and it carries the positions as XML text.
            P = new SqlParameter("@Positionen", System.Data.SqlDbType.NText);
            P.Value = PositionenXml;
            Parameters.Add(P);
        }
    }
}
