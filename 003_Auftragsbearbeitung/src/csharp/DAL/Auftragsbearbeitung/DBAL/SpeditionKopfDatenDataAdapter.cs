/*
 * Maps rows of the forwarding header-data table to and from a DataSet through the inherited
 * adapter commands. The constructor resolves the table placeholder in every SQL text through
 * Tabellennamen and builds insert, update and delete commands keyed on ID. The select command is
 * shared: one of the three SetupFetch methods picks the filter (by ID, Verwaltungsnummer or
 * Lieferscheinnummer) before the base class fills, and each call replaces the previous filter.
 */
using System;
using System.Data;
using System.Data.Common;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Auftrag.DBAL
{
    public class SpeditionKopfDatenDataAdapter : DataAdapterBase
    {
        /// <summary>
        /// The three select texts are fields because the constructor rewrites their $...$
        /// placeholder once and the SetupFetch methods then reuse the resolved text on every call.
        /// </summary>
        private string SetupFetchID = "SELECT * FROM $SPEDITIONKOPFDATEN$ WHERE ID = @ID";
        private string SetupFetchVerwaltungsNr = "SELECT * FROM $SPEDITIONKOPFDATEN$ WHERE Verwaltungsnummer = @Verwaltungsnummer";
        private string SetupFetchLieferNr = "SELECT * FROM $SPEDITIONKOPFDATEN$ WHERE Lieferscheinnummer = @Lieferscheinnummer";

        /// <summary>
        /// Tabellennamen is used only in the constructor, so the table name each command targets is
        /// fixed for the adapter's whole life.
        /// </summary>
        public SpeditionKopfDatenDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
            : base(DbConnection)
        {
            // Replace the table names in the queries
            SetupFetchID = Tabellennamen.ReplaceTablenames(SetupFetchID);
            SetupFetchVerwaltungsNr = Tabellennamen.ReplaceTablenames(SetupFetchVerwaltungsNr);
            SetupFetchLieferNr = Tabellennamen.ReplaceTablenames(SetupFetchLieferNr);
            // Runs after the fetch strings are resolved, so the default select already has a real
            // table name; this gives the select command a text and parameter from the start, and
            // callers still choose the real filter afterwards.
            SetupFetch(Guid.Empty);

            // Setup the Insert command
            base.InsertCommand.CommandText = "INSERT INTO $SPEDITIONKOPFDATEN$(ID, Verwaltungsnummer, Lieferscheinnummer, KundenID, Anrede, Zuname, Vorname, Strasse, Land, PLZ, Ort, Name2, Name3, Empfaenger, Von, Nach, Beilagen, Speditionsdaten) VALUES (@ID, @Verwaltungsnummer, @Lieferscheinnummer, @KundenID, @Anrede, @Zuname, @Vorname, @Strasse, @Land, @PLZ, @Ort, @Name2, @Name3, @Empfaenger, @Von, @Nach, @Beilagen, @Speditionsdaten)";
            // The last argument names the DataRow column the value comes from, so these names must
            // match the SpeditionKopfDaten table, and each @name must match a placeholder in the
            // INSERT text.
            base.InsertCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));
            base.InsertCommand.Parameters.Add(new SqlParameter("@Verwaltungsnummer", SqlDbType.Int, 4, "Verwaltungsnummer"));
            base.InsertCommand.Parameters.Add(new SqlParameter("@Lieferscheinnummer", SqlDbType.Int, 4, "Lieferscheinnummer"));
            base.InsertCommand.Parameters.Add(new SqlParameter("@KundenID", SqlDbType.UniqueIdentifier, 16, "KundenID"));
            base.InsertCommand.Parameters.Add(new SqlParameter("@Anrede", SqlDbType.NVarChar, 35, "Anrede"));
            base.InsertCommand.Parameters.Add(new SqlParameter("@Zuname", SqlDbType.NVarChar, 35, "Zuname"));
            base.InsertCommand.Parameters.Add(new SqlParameter("@Vorname", SqlDbType.NVarChar, 35, "Vorname"));
            base.InsertCommand.Parameters.Add(new SqlParameter("@Strasse", SqlDbType.NVarChar, 35, "Strasse"));
            base.InsertCommand.Parameters.Add(new SqlParameter("@Land", SqlDbType.NVarChar, 3, "Land"));
            base.InsertCommand.Parameters.Add(new SqlParameter("@PLZ", SqlDbType.NVarChar, 8, "PLZ"));
            base.InsertCommand.Parameters.Add(new SqlParameter("@Ort", SqlDbType.NVarChar, 30, "Ort"));
            base.InsertCommand.Parameters.Add(new SqlParameter("@Name2", SqlDbType.NVarChar, 35, "Name2"));
            base.InsertCommand.Parameters.Add(new SqlParameter("@Name3", SqlDbType.NVarChar, 35, "Name3"));
            base.InsertCommand.Parameters.Add(new SqlParameter("@Empfaenger", SqlDbType.NVarChar, 200, "Empfaenger"));
            base.InsertCommand.Parameters.Add(new SqlParameter("@Von", SqlDbType.NVarChar, 35, "Von"));
            base.InsertCommand.Parameters.Add(new SqlParameter("@Nach", SqlDbType.NVarChar, 35, "Nach"));
            // Beilagen and Speditionsdaten are free-text fields and get a far larger size than the
            // 3 to 200 characters of the other text columns.
            base.InsertCommand.Parameters.Add(new SqlParameter("@Beilagen", SqlDbType.NVarChar, 1073741823, "Beilagen"));
            base.InsertCommand.Parameters.Add(new SqlParameter("@Speditionsdaten", SqlDbType.NVarChar, 1073741823, "Speditionsdaten"));

            // Setup the Update command
            base.UpdateCommand.CommandText = "UPDATE $SPEDITIONKOPFDATEN$ SET Verwaltungsnummer = @Verwaltungsnummer, Lieferscheinnummer = @Lieferscheinnummer, KundenID = @KundenID, Anrede = @Anrede, Zuname = @Zuname, Vorname = @Vorname, Strasse = @Strasse, Land = @Land, PLZ = @PLZ, Ort = @Ort, Name2 = @Name2, Name3 = @Name3, Empfaenger = @Empfaenger, Von = @Von, Nach = @Nach, Beilagen = @Beilagen, Speditionsdaten = @Speditionsdaten WHERE (ID = @ID)";
            // ID appears only in the WHERE clause, so an update never changes a row's key; this
            // list mirrors the insert list and both must change together when a column is added.
            base.UpdateCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@Verwaltungsnummer", SqlDbType.Int, 4, "Verwaltungsnummer"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@Lieferscheinnummer", SqlDbType.Int, 4, "Lieferscheinnummer"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@KundenID", SqlDbType.UniqueIdentifier, 16, "KundenID"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@Anrede", SqlDbType.NVarChar, 35, "Anrede"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@Zuname", SqlDbType.NVarChar, 35, "Zuname"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@Vorname", SqlDbType.NVarChar, 35, "Vorname"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@Strasse", SqlDbType.NVarChar, 35, "Strasse"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@Land", SqlDbType.NVarChar, 3, "Land"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@PLZ", SqlDbType.NVarChar, 8, "PLZ"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@Ort", SqlDbType.NVarChar, 30, "Ort"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@Name2", SqlDbType.NVarChar, 35, "Name2"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@Name3", SqlDbType.NVarChar, 35, "Name3"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@Empfaenger", SqlDbType.NVarChar, 200, "Empfaenger"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@Von", SqlDbType.NVarChar, 35, "Von"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@Nach", SqlDbType.NVarChar, 35, "Nach"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@Beilagen", SqlDbType.NVarChar, 1073741823, "Beilagen"));
            base.UpdateCommand.Parameters.Add(new SqlParameter("@Speditionsdaten", SqlDbType.NVarChar, 1073741823, "Speditionsdaten"));

            // Setup the Delete command
            base.DeleteCommand.CommandText = "DELETE FROM $SPEDITIONKOPFDATEN$ WHERE (ID = @ID)";
            // A delete needs only the key, taken from the row's ID column.
            base.DeleteCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));

            // The texts are resolved only after all three are written; without this step the
            // $SPEDITIONKOPFDATEN$ placeholder would reach the database unchanged.
            base.InsertCommand.CommandText = Tabellennamen.ReplaceTablenames(base.InsertCommand.CommandText);
            base.UpdateCommand.CommandText = Tabellennamen.ReplaceTablenames(base.UpdateCommand.CommandText);
            base.DeleteCommand.CommandText = Tabellennamen.ReplaceTablenames(base.DeleteCommand.CommandText);

            // Maps the default source table name "Table" to the DataSet table SpeditionKopfDaten,
            // so fills land in that table and updates read their rows from it.
            _DbDataAdapter.TableMappings.Add(new DataTableMapping("Table", "SpeditionKopfDaten"));
        }

        public void SetupFetch(int verwaltungsnummer)
        {
            base.SelectCommand.CommandText = SetupFetchVerwaltungsNr;
            base.SelectCommand.Parameters.Clear();
            base.SelectCommand.Parameters.Add(new SqlParameter("@Verwaltungsnummer", verwaltungsnummer));
        }

        /// <summary>
        /// Same pattern for the delivery note number; the parameter's type follows from the int
        /// value passed.
        /// </summary>
        public void SetupFetchLieferschein(int lieferscheinnummer)
        {
            base.SelectCommand.CommandText = SetupFetchLieferNr;
            base.SelectCommand.Parameters.Clear();
            base.SelectCommand.Parameters.Add(new SqlParameter("@Lieferscheinnummer", lieferscheinnummer));
        }

        /// <summary>
        /// Selects a single row by its key; the constructor calls this overload for the initial
        /// select setup.
        /// </summary>
        public void SetupFetch(Guid SpeditionKopfDatenID)
        {
            base.SelectCommand.CommandText = SetupFetchID;
            base.SelectCommand.Parameters.Clear();
            base.SelectCommand.Parameters.Add(new SqlParameter("@ID", SpeditionKopfDatenID));
        }
    }
}
