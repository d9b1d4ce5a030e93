/*
 * Prepares an adapter that runs the embedded script FetchSammelBeleg.sql for one ID. The
 * constructor adapts the script to the chosen Belegart by token replacement, then table-name
 * substitution, and maps its two result sets to header and line tables. SetupFetch must be called
 * with the real ID before each fill, since construction binds Guid.Empty.
 */
using System;
using System.IO;
using System.Reflection;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Konfiguration;
using DBAL.SQL.Client;

namespace DAL.Auftrag.DBAL
{
    public class SammelBelegDataAdapter : DataAdapterBase
    {
        public SammelBelegDataAdapter(System.Data.IDbConnection DbConnection, Tabellennamen Tabellennamen, Belegart _Belegart)
            : base(DbConnection)
        {
            // A resource name that matches nothing yields a null stream, and the StreamReader
            // constructor then throws ArgumentNullException.
            SelectCommand.CommandText = (new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("DAL.Auftragsbearbeitung.SqlScripts.Auftrag.FetchSammelBeleg.sql"), System.Text.Encoding.Default)).ReadToEnd();
            
            SetupFetch(Guid.Empty);
            // Result sets arrive in script order: "Table" becomes "Kopfzeile", "Table1" becomes
            // "Positionszeilen".
            _DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table", "Kopfzeile"));
            _DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table1", "Positionszeilen"));

            // Each case rewrites both placeholders with the same type code, e.g. Lieferschein
            // gives $BELEGE_LI$ and $BELEGE_LI_POSITIONEN$; any other value leaves them untouched.
            switch (_Belegart)
            {
                case Belegart.Angebot:
                    SelectCommand.CommandText = SelectCommand.CommandText.Replace("$BELEG_KOPFZEILEN$", "$BELEGE_AN$");
                    SelectCommand.CommandText = SelectCommand.CommandText.Replace("$BELEG_POSITIONEN$", "$BELEGE_AN_POSITIONEN$");
                    break;
                case Belegart.Bestellanforderung:
                    SelectCommand.CommandText = SelectCommand.CommandText.Replace("$BELEG_KOPFZEILEN$", "$BELEGE_BE$");
                    SelectCommand.CommandText = SelectCommand.CommandText.Replace("$BELEG_POSITIONEN$", "$BELEGE_BE_POSITIONEN$");
                    break;
                case Belegart.Auftragsbestaetigung:
                    SelectCommand.CommandText = SelectCommand.CommandText.Replace("$BELEG_KOPFZEILEN$", "$BELEGE_AB$");
                    SelectCommand.CommandText = SelectCommand.CommandText.Replace("$BELEG_POSITIONEN$", "$BELEGE_AB_POSITIONEN$");
                    break;
                case Belegart.Lieferschein:
                    SelectCommand.CommandText = SelectCommand.CommandText.Replace("$BELEG_KOPFZEILEN$", "$BELEGE_LI$");
                    SelectCommand.CommandText = SelectCommand.CommandText.Replace("$BELEG_POSITIONEN$", "$BELEGE_LI_POSITIONEN$");
                    break;
                case Belegart.Rechnung:
                    SelectCommand.CommandText = SelectCommand.CommandText.Replace("$BELEG_KOPFZEILEN$", "$BELEGE_RE$");
                    SelectCommand.CommandText = SelectCommand.CommandText.Replace("$BELEG_POSITIONEN$", "$BELEGE_RE_POSITIONEN$");
                    break;
            }
            // Called last, so the tokens inserted above are part of the text it processes.
            SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(SelectCommand.CommandText);
        }

        public void SetupFetch(Guid BelegID)
        {
            // Removes the previous binding so repeated calls do not add a second @BelegID.
            SelectCommand.Parameters.Clear();
            SelectCommand.Parameters.Add(new SqlParameter("@BelegID", BelegID));
        }
    }
}
