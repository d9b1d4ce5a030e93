/*
 * Prepares the command that fetches a document number from an embedded SQL script, with LastIndex
 * as its only parameter. The Belegart fills three placeholders in the script: the current header
 * table, the archive header table and the number column. ReplaceTablenames then resolves the table
 * placeholders; the command is not executed here.
 */
using System;
using System.IO;
using System.Reflection;
using DAL.Common;
using DAL.Konfiguration;
using DBAL.SQL.Client;


namespace DAL.Auftrag.DBAL
{
	public class GetBelegNummerCommand :  SqlCommand
	{
		public GetBelegNummerCommand(System.Data.IDbConnection DbConnection,Tabellennamen Tabellennamen,Belegart _Belegart, int LastIndex)
        {
			Connection = DbConnection;
			// A wrong resource name gives a null stream, and the StreamReader constructor then
			// throws.
			CommandText = (new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("DAL.Auftragsbearbeitung.SqlScripts.Beleg.GetNummer.sql"), System.Text.Encoding.Default)).ReadToEnd();
            // A Belegart not listed here leaves all three generic placeholders in the text.
            switch (_Belegart)
            {
                case Belegart.Angebot:
                    CommandText = CommandText.Replace("$KOPFZEILE$","$ANGEBOTE$");
                    CommandText = CommandText.Replace("$ARCHIVKOPFZEILE$","$ARCHIVANGEBOTE$");
                    CommandText = CommandText.Replace("$COL$", "Angebotsnummer");
                    break;
                case Belegart.Bestellanforderung:
                    // Bestellanforderung and Materialbestellung point both the current and the
                    // archive placeholder at the same table, so both references in the script name
                    // one table.
                    CommandText = CommandText.Replace("$KOPFZEILE$","$BESTELLUNGEN$");
                    CommandText = CommandText.Replace("$ARCHIVKOPFZEILE$","$BESTELLUNGEN$");
                    CommandText = CommandText.Replace("$COL$", "Verwaltungsnummer");
                    break;
                case Belegart.Auftrag:
                    // Auftrag, Auftragsbestaetigung, Lieferschein and Rechnung share the Aufträge
                    // and archive tables and differ only in the number column. Auftrag uses
                    // Verwaltungsnummer, as Bestellanforderung does.
                    CommandText = CommandText.Replace("$KOPFZEILE$", "$AUFTRÄGE$");
                    CommandText = CommandText.Replace("$ARCHIVKOPFZEILE$", "$ARCHIVAUFTRÄGE$");
                    CommandText = CommandText.Replace("$COL$", "Verwaltungsnummer");
                    break;
                case Belegart.Auftragsbestaetigung:
                    CommandText = CommandText.Replace("$KOPFZEILE$","$AUFTRÄGE$");
                    CommandText = CommandText.Replace("$ARCHIVKOPFZEILE$", "$ARCHIVAUFTRÄGE$");
                    CommandText = CommandText.Replace("$COL$", "Auftragsbestätigungsnummer");
					break;
                case Belegart.Lieferschein:
                    CommandText = CommandText.Replace("$KOPFZEILE$","$AUFTRÄGE$");
                    CommandText = CommandText.Replace("$ARCHIVKOPFZEILE$", "$ARCHIVAUFTRÄGE$");
                    CommandText = CommandText.Replace("$COL$", "Lieferscheinnummer");
					break;
                case Belegart.Rechnung:
                    CommandText = CommandText.Replace("$KOPFZEILE$","$AUFTRÄGE$");
                    CommandText = CommandText.Replace("$ARCHIVKOPFZEILE$", "$ARCHIVAUFTRÄGE$");
                    CommandText = CommandText.Replace("$COL$", "Rechnungsnummer");
                    break;
                case Belegart.Materialbestellung:
                    CommandText = CommandText.Replace("$KOPFZEILE$","$MATERIAL$");
                    CommandText = CommandText.Replace("$ARCHIVKOPFZEILE$", "$MATERIAL$");
                    CommandText = CommandText.Replace("$COL$", "Verwaltungsnummer");
                    break;
            }
            
            // This must come after the switch so that the type-specific placeholders just inserted
            // are resolved too.
            CommandText = Tabellennamen.ReplaceTablenames(CommandText);
 
            Parameters.Add(new SqlParameter("@LastIndex", LastIndex));
        }
    }
}
