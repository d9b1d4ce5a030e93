/*
 * Wraps two embedded scripts in one reusable command. The per-order customer-info script is the
 * resting CommandText. The monthly-invoice variant waits in a field and is swapped in only for its
 * own call, then swapped back. Both texts get their table placeholders resolved once, in the
 * constructor. Each call clears and rebuilds the parameter list and executes at once, so one
 * instance can be called repeatedly with different values.
 */
using System;
using System.Text;
using DBAL.SQL.Client;
using DAL.Common;
using System.IO;
using System.Reflection;
using System.Data;
   
namespace DAL.Auftrag.DBAL
{
    public class CreateKundeninfoCommand : SqlCommand
    {
        /// <summary>
        /// Kept ready so CreateMonatsrechnungKundeninfo can swap it in without reading the resource
        /// again.
        /// </summary>
        private String MonatsrechnungCommandText;

        public CreateKundeninfoCommand(IDbConnection DbConnection
            , Tabellennamen Tabellennamen)
        {
            Connection = DbConnection;
            CommandText = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("DAL.Auftragsbearbeitung.SqlScripts.KundeninfoFromAuftrag.sql"),
      System.Text.Encoding.Default).ReadToEnd();
            CommandText = Tabellennamen.ReplaceTablenames(CommandText);

            MonatsrechnungCommandText = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("DAL.Auftragsbearbeitung.SqlScripts.KundeninfoMonatsrechnung.sql"),
      System.Text.Encoding.Default).ReadToEnd();
            MonatsrechnungCommandText = Tabellennamen.ReplaceTablenames(MonatsrechnungCommandText);
        }

        /// <summary>
        /// Runs the resting CommandText, so it relies on any earlier monthly call having restored
        /// it.
        /// </summary>
        public void CreateKundeninfo(Guid AuftragsID, int Rechnungsnummer,
             double USTBetrag,
             double Bruttowert,
             DateTime BezahltAm,
             DateTime Fällig,
             String Lieferwerte,
             Double Zahlung,
             Guid Rechnungsart
            )
{
            // Decimal commas become points, e.g. "12,50" becomes "12.50"; every comma in the
            // string is replaced, not only the first.
            Lieferwerte = Lieferwerte.Replace(",", ".");
            // Without clearing, parameters from an earlier call on the same instance would still
            // be attached.
            Parameters.Clear();
            Parameters.Add(new SqlParameter("@AuftragsID", AuftragsID));
            Parameters.Add(new SqlParameter("@Rechnungsnummer", Rechnungsnummer));
            Parameters.Add(new SqlParameter("@USTBetrag", USTBetrag));
            Parameters.Add(new SqlParameter("@Bruttowert", Bruttowert));
            Parameters.Add(new SqlParameter("@BezahltAm", BezahltAm));
            Parameters.Add(new SqlParameter("@Fällig", Fällig));
            Parameters.Add(new SqlParameter("@Lieferwerte", Lieferwerte));
            Parameters.Add(new SqlParameter("@Zahlung", Zahlung));
            Parameters.Add(new SqlParameter("@RechnungsartID", Rechnungsart));
            ExecuteNonQuery();
        }

        public void CreateMonatsrechnungKundeninfo(KopfzeileItem _Auftrag, Guid AuftragsID, int Rechnungsnummer,
             double USTBetrag,
             double Bruttowert,
             DateTime BezahltAm,
             DateTime Fällig,
             String Lieferwerte,
             Double Zahlung
            )
        {


           // Saved so the per-order script can be put back after the monthly script has run.
           string OldCT =  CommandText;

           CommandText = MonatsrechnungCommandText;

           int Kundennummer = _Auftrag.Kunde.Nummer;
           Guid WährungID = _Auftrag.Währung.ID;
           // Example: type "Service", Zuname "Nord" and an empty Vorname give "Service;Nord"; Trim
           // drops the space that an empty name part would leave.
           string Beschreibung = _Auftrag.Auftragsart.Bezeichnung +";"+(_Auftrag.Zuname +" "+_Auftrag.Vorname).Trim() ;
           // Anything longer than 50 characters is cut to its first 50; shorter text is kept
           // whole.
           if(Beschreibung.Length > 50)
           Beschreibung = Beschreibung.Substring(0,50);
           string Bearbeiter = _Auftrag.Bearbeiter;
           Guid Zahlungsbedingung = _Auftrag.Zahlungsbedingung.ID;
            
            // Same comma-to-point rewrite as in CreateKundeninfo.
            Lieferwerte = Lieferwerte.Replace(",", ".");
            Parameters.Clear();
            Parameters.Add(new SqlParameter("@Rechnungsnummer", Rechnungsnummer));
            Parameters.Add(new SqlParameter("@USTBetrag", USTBetrag));
            Parameters.Add(new SqlParameter("@Bruttowert", Bruttowert));
            Parameters.Add(new SqlParameter("@BezahltAm", BezahltAm));
            Parameters.Add(new SqlParameter("@Fällig", Fällig));
            Parameters.Add(new SqlParameter("@Lieferwerte", Lieferwerte));
            Parameters.Add(new SqlParameter("@Zahlung", Zahlung));
            Parameters.Add(new SqlParameter("@Bearbeiter", Bearbeiter));
            Parameters.Add(new SqlParameter("@Zahlungsbedingung", Zahlungsbedingung));
            Parameters.Add(new SqlParameter("@WährungID", WährungID));
            Parameters.Add(new SqlParameter("@Kundennummer", Kundennummer));
            Parameters.Add(new SqlParameter("@Beschreibung", Beschreibung));
            // Customer number, currency, payment terms, editor and order type all come from
            // _Auftrag rather than from separate arguments.
            Parameters.Add(new SqlParameter("@AuftragsartID", _Auftrag.Auftragsart.ID));
            ExecuteNonQuery();

            // Restoring here lets a later CreateKundeninfo call run its own script again.
            CommandText = OldCT;
        }

    }
}
