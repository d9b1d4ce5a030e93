/*
 * Builds, but does not execute, a command from the embedded collective-document script for one
 * order. Only the Rechnung document kind redirects the generic header and position placeholders to
 * invoice placeholders. That kind also looks up the heading, address, amount and discount labels
 * as language-specific form texts in the company configuration. For every other kind those labels
 * stay empty. The caller's values, the derived labels and the position XML are then bound as
 * parameters.
 */
using System;
using System.Text;
using DBAL.SQL.Client;
using DAL.Common;
using System.IO;
using System.Reflection;
using DAL.Stammdaten;
using System.Data;

namespace DAL.Auftrag.DBAL
{
    public class CreateSammelBelegCommand : SqlCommand
    {
        public CreateSammelBelegCommand(IDbConnection DbConnection
            , Tabellennamen Tabellennamen, DAL.Konstante.KonstanteItemView Auftragsart,Konfiguration.Belegart _Belegart,int Auftragsnummer,
            int  Belegnummer,DateTime Belegdatum,String Adresse,String Anschrift,String Zusatztext,String Zusatzinformation,
            Double AbstandVorÜberschrift,
            int LeerzeilenZwischenPositionen,
            Double FensterkuvertPosX,
            Double FensterkuvertPosY,
            bool MitPreis,
            String Werbetext,
            double Auftragslieferwert,
            double Auftragsrabatt,
            double USTBetrag,
            String Währung,
            String USTBefreiungstext,
            String USTPositionen,
            String BruttoAuftragswerte,
            String PositionenXml,
            String UID_Nr,
            String Einleitungstext,
            FirmenStammdaten fd,
            int Sprache,
            bool BN_Preis,
            int _Auftragsart,
            int Rechnungsart,
            string Lieferscheine,
            bool MitSumme
            )
        {
            Connection = DbConnection;
            CommandText = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("DAL.Auftragsbearbeitung.SqlScripts.Auftrag.CreateSammelBeleg.sql"),
      System.Text.Encoding.Default).ReadToEnd();

            // These stay empty unless the Rechnung case fills them, and they are bound as
            // parameters either way.
            string Überschrift = "";
            string Adressbezeichnung = "";
            string Betragbezeichnung = "";
            string Rabattbezeichnung = "";
            Konfiguration.Belegart indiv;
            
#region rechnung
            // Rechnung is the only handled case; any other Belegart leaves the placeholders and
            // labels unchanged.
            indiv = _Belegart;
            switch (indiv)
            {
                case Konfiguration.Belegart.Rechnung:
                   // The header and position placeholders are redirected to invoice placeholders,
                   // which ReplaceTablenames resolves further down.
                   CommandText = CommandText.Replace("$BELEG_KOPFZEILEN$", "$BELEGE_RE$");
                   CommandText = CommandText.Replace("$BELEG_POSITIONEN$", "$BELEGE_RE_POSITIONEN$");

                   // The script's $POSITIONEN$ placeholder becomes the order-positions
                   // placeholder.
                   CommandText = CommandText.Replace("$POSITIONEN$", "$AUFTRAGSPOSITIONEN$");
                   // Types 11, 21 and 22 get fixed texts, and 21 and 22 behave the same. Any other
                   // type chooses by sign: Auftragslieferwert -120.0 picks texts 113 and 149,
                   // while 0 or 250.0 picks 114 and 150.
                   switch (Auftragsart.Nummer)
                   {
                       case 11: Überschrift = fd.Konfigurationen.Formulartext(115, Sprache).Wert.Trim();
                               Betragbezeichnung = fd.Konfigurationen.Formulartext(149, Sprache).Wert.Trim();
                           break;
                       case 21: Überschrift = fd.Konfigurationen.Formulartext(113, Sprache).Wert.Trim();
                               Betragbezeichnung = fd.Konfigurationen.Formulartext(149, Sprache).Wert.Trim();
                           break;
                       case 22: Überschrift = fd.Konfigurationen.Formulartext(113, Sprache).Wert.Trim();
                               Betragbezeichnung = fd.Konfigurationen.Formulartext(149, Sprache).Wert.Trim();
                           break;
                       default: Überschrift = Auftragslieferwert < 0 ? fd.Konfigurationen.Formulartext(113, Sprache).Wert.Trim() : fd.Konfigurationen.Formulartext(114, Sprache).Wert.Trim();
                           Betragbezeichnung = Auftragslieferwert < 0 ? fd.Konfigurationen.Formulartext(149, Sprache).Wert.Trim() : fd.Konfigurationen.Formulartext(150, Sprache).Wert.Trim();
                           break;
                   }
                  
                    // Example: if the heading text is "A" and text 100 is "B", Belegnummer 42
                    // gives "A B 42".
                    Überschrift = Überschrift + " " + (fd.Konfigurationen.Formulartext(100, Sprache).Wert.Trim()) + " " + Belegnummer.ToString();

                   Adressbezeichnung = fd.Konfigurationen.Formulartext(119, Sprache).Wert.Trim(); 
                   
                   Rabattbezeichnung = fd.Konfigurationen.Formulartext(151, Sprache).Wert.Trim();

                    break;

#endregion
            }

            // Runs after the redirect so the invoice placeholders are resolved as well; for other
            // kinds the script's own placeholders are resolved unchanged.
            CommandText = Tabellennamen.ReplaceTablenames(CommandText);
            // Auftragslieferwert only steers the label choice above and is not bound itself; all
            // other inputs from here on are passed through as given.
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
            Parameters.Add(new SqlParameter("@Auftragsart", _Auftragsart));
            Parameters.Add(new SqlParameter("@Rechnungsart", Rechnungsart));
            Parameters.Add(new SqlParameter("@Sprache", Sprache));
            Parameters.Add(new SqlParameter("@Lieferscheine", Lieferscheine));
            Parameters.Add(new SqlParameter("@MitSumme", MitSumme));

            // The type is set explicitly as NText here, whereas every other parameter takes its
            // type from the value passed in.
            SqlParameter P = new SqlParameter("@Positionen", SqlDbType.NText);
            P.Value = PositionenXml;
            Parameters.Add(P);
        }
    }
}
