/*
 * Builds, but does not execute, a command for one order ID from the embedded archive script. The
 * script names its tables by order and order-archive placeholders. Depending on the header kind
 * these are first rewritten to the offer placeholders, or to reversed pairs, so the same script
 * runs in either direction. Tabellennamen.ReplaceTablenames then resolves the final placeholders,
 * and the order ID is bound as @AuftragsID.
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
    public class ArchiviereAuftragCommand : SqlCommand
    {
        public ArchiviereAuftragCommand(IDbConnection DbConnection
            , Tabellennamen Tabellennamen, Guid AuftragsID, Kopfzeilenart Art)
        {
            Connection = DbConnection;
            // Encoding.Default decides how the umlauts in placeholders like $AUFTRÄGE$ are read;
            // the Replace calls below match only if the script's bytes decode to exactly these
            // characters.
            CommandText = new StreamReader(
                    Assembly.GetExecutingAssembly().GetManifestResourceStream("DAL.Auftragsbearbeitung.SqlScripts.Auftrag.Archivieren.sql"),
                    System.Text.Encoding.Default).ReadToEnd();

            // These locals matter only to the Replace calls inside each case.
            string Auftraege = "";
            string Archiv = "";

            string Auftragspos = "";
            string Archivpos = "";

            // There is no default branch, so a Kopfzeilenart not listed here leaves the script as
            // loaded.
            switch (Art)
            {
                case  Kopfzeilenart.ANGEBOT :
                     Auftraege = "$ANGEBOTE$";
                     Archiv = "$ARCHIVANGEBOTE$";

                     Auftragspos = "$ANGEBOTSPOSITIONEN$";
                     Archivpos = "$ARCHIVANGEBOTSPOSITIONEN$";

                     CommandText = CommandText.Replace("$AUFTRÄGE$", Auftraege);
                     CommandText = CommandText.Replace("$AUFTRAGSPOSITIONEN$", Auftragspos);
                     CommandText = CommandText.Replace("$ARCHIVAUFTRÄGE$", Archiv);
                     CommandText = CommandText.Replace("$ARCHIVAUFTRAGSPOSITIONEN$", Archivpos);
                  break;

                // Values are assigned but nothing is replaced, so the script keeps its own order
                // placeholders.
                case  Kopfzeilenart.AUFTRAG  :
                         Auftraege = "$AUFTRÄGE$";
                         Archiv = "$ARCHIVAUFTRÄGE$";

                         Auftragspos ="$AUFTRAGSPOSITIONEN$";
                         Archivpos ="$ARCHIVAUFTRAGSPOSITIONEN$";
                         break;

                // Mirrors the ANGEBOT case with source and archive swapped. Plain replacement is
                // enough here because no new value contains a placeholder searched for later.
                case Kopfzeilenart.ARCHIVANGEBOT :

                     Auftraege ="$ARCHIVANGEBOTE$";
                     Archiv ="$ANGEBOTE$";

                     Auftragspos ="$ARCHIVANGEBOTSPOSITIONEN$";
                     Archivpos ="$ANGEBOTSPOSITIONEN$";

                     CommandText = CommandText.Replace("$AUFTRÄGE$", Auftraege);
                     CommandText = CommandText.Replace("$AUFTRAGSPOSITIONEN$", Auftragspos);
                     CommandText = CommandText.Replace("$ARCHIVAUFTRÄGE$", Archiv);
                     CommandText = CommandText.Replace("$ARCHIVAUFTRAGSPOSITIONEN$", Archivpos);
                     break;

                // A direct swap would collapse: replacing $AUFTRÄGE$ with $ARCHIVAUFTRÄGE$ and
                // then $ARCHIVAUFTRÄGE$ with $AUFTRÄGE$ would leave both as $AUFTRÄGE$. The live
                // names are therefore parked under TEMP placeholders, which must not already occur
                // in the script.
                case Kopfzeilenart.ARCHIVAUFTRAG:

                     Auftraege ="$ARCHIVAUFTRÄGE$";
                     Archiv ="$AUFTRÄGE$";

                     Auftragspos ="$ARCHIVAUFTRAGSPOSITIONEN$";
                     Archivpos ="$AUFTRAGSPOSITIONEN$";

                     /*first change archiv to tmpAuftraege */
                     CommandText = CommandText.Replace("$AUFTRÄGE$", "$AUFTRÄGETEMP$");
                     CommandText = CommandText.Replace("$AUFTRAGSPOSITIONEN$", "$AUFTRAGSPOSITIONENTEMP$");    
                     //Archiv to aufträge
                     CommandText = CommandText.Replace("$ARCHIVAUFTRÄGE$", Archiv);
                     CommandText = CommandText.Replace("$ARCHIVAUFTRAGSPOSITIONEN$", Archivpos);
                     //tmpaufträge to Archiv
                     CommandText = CommandText.Replace("$AUFTRÄGETEMP$", Auftraege);
                     CommandText = CommandText.Replace("$AUFTRAGSPOSITIONENTEMP$", Auftragspos);
                  break;

            } 
            
            // Runs after the switch so that it resolves whichever placeholders the chosen case
            // left behind.
            CommandText = Tabellennamen.ReplaceTablenames(CommandText);
                Parameters.Add(new SqlParameter("@AuftragsID", AuftragsID));
        }
    }
}
