/*
 * Configures a DataAdapterBase subclass with select, insert, update and delete commands for the
 * $STÜCKLÄNGEN$ table. The select text comes from an embedded SQL script, while the other three
 * are built inline with one parameter per column. Once all four texts are set, the table
 * placeholder in each is replaced through the given Tabellennamen. Results of a fill are routed to
 * the tables Stücklängen and Artikel. SetupFetch sets the @ID value used by the select, and
 * SetupInsert rebuilds the insert parameters so that ArtikelID comes from a fixed argument instead
 * of from each row; both clear their collection first, so either may be called repeatedly.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Data;
using System.Data.Common;
using DBAL.SQL.Client;
using DAL.Common;
using DAL.Common.Classes;
using DAL.Common.DBAL;

namespace DAL.Lagerbuchhaltung.DBAL
{
	/// <summary>
	/// DataAdapter hält Daten im Speicher.
	/// </summary>
	public class StücklängenDataAdapter : DataAdapterBase
	{
		/// <summary>
		/// Only commands and mappings are prepared here; no data is read, and every text still
		/// holds the $STÜCKLÄNGEN$ placeholder until the replacement step near the end of this
		/// constructor.
		/// </summary>
		public StücklängenDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen) : base(DbConnection)
		{
			// The resource name must match the embedded script exactly, because
			// GetManifestResourceStream returns null for an unknown name and the StreamReader
			// constructor then throws ArgumentNullException. Encoding.Default is the encoding used
			// to turn the script's bytes into text.
			SelectCommand.CommandText = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("DAL.Auftragsbearbeitung.SqlScripts.Stücklänge.Fetch.sql"), Encoding.Default).ReadToEnd();
			// Gives the select an @ID parameter from the start, so the command is complete even
			// before a caller supplies a real id through SetupFetch.
			SetupFetch(Guid.Empty);


			#region Insert-Befehl zusammenbauen
			// Column list for the insert: ID, ArtikelID, Bezeichnung, Nummer, fifteen Stueck/Menge
			// pairs and Gewicht, which makes 4 + 30 + 1 = 35 columns.
			string FieldsString = "ID, ArtikelID, Bezeichnung, Nummer, Stueck1, Menge1, Stueck2, Menge2, Stueck3, Menge3, Stueck4, Menge4, Stueck5, Menge5, Stueck6, Menge6, Stueck7, Menge7, Stueck8, Menge8, Stueck9, Menge9, Stueck10, Menge10, Stueck11, Menge11, Stueck12, Menge12, Stueck13, Menge13, Stueck14, Menge14, Stueck15, Menge15, Gewicht";
			// Must list the same 35 names in the same order as FieldsString, since the insert
			// pairs columns and values by position; dropping or reordering one entry shifts every
			// later value into the wrong column.
			string ValuesString = "@ID, @ArtikelID, @Bezeichnung, @Nummer, @Stueck1, @Menge1, @Stueck2, @Menge2, @Stueck3, @Menge3, @Stueck4, @Menge4, @Stueck5, @Menge5, @Stueck6, @Menge6, @Stueck7, @Menge7, @Stueck8, @Menge8, @Stueck9, @Menge9, @Stueck10, @Menge10, @Stueck11, @Menge11, @Stueck12, @Menge12, @Stueck13, @Menge13, @Stueck14, @Menge14, @Stueck15, @Menge15, @Gewicht";

			// The two lists are concatenated into a single statement, and the table placeholder
			// stays in it until Tabellennamen rewrites it below.
			this.InsertCommand.CommandText = "INSERT INTO $STÜCKLÄNGEN$(" + FieldsString + ") VALUES (" + ValuesString + ")";
			// Each parameter is created with its name, SQL type, size and the column name it is
			// tied to. Here the column name equals the parameter name without the @.
			this.InsertCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));
            this.InsertCommand.Parameters.Add(new SqlParameter("@ArtikelID", SqlDbType.UniqueIdentifier, 16, "ArtikelID"));
			// Bezeichnung is the only text column and is sized 30.
			this.InsertCommand.Parameters.Add(new SqlParameter("@Bezeichnung", SqlDbType.NVarChar, 30, "Bezeichnung"));
			// Every Stueck value below uses the same Int, size 4 pattern as Nummer.
			this.InsertCommand.Parameters.Add(new SqlParameter("@Nummer", SqlDbType.Int, 4, "Nummer"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Stueck1", SqlDbType.Int, 4, "Stueck1"));
			// Every Menge value below, and Gewicht, uses Float with size 8.
			this.InsertCommand.Parameters.Add(new SqlParameter("@Menge1", SqlDbType.Float, 8, "Menge1"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Stueck2", SqlDbType.Int, 4, "Stueck2"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Menge2", SqlDbType.Float, 8, "Menge2"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Stueck3", SqlDbType.Int, 4, "Stueck3"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Menge3", SqlDbType.Float, 8, "Menge3"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Stueck4", SqlDbType.Int, 4, "Stueck4"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Menge4", SqlDbType.Float, 8, "Menge4"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Stueck5", SqlDbType.Int, 4, "Stueck5"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Menge5", SqlDbType.Float, 8, "Menge5"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Stueck6", SqlDbType.Int, 4, "Stueck6"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Menge6", SqlDbType.Float, 8, "Menge6"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Stueck7", SqlDbType.Int, 4, "Stueck7"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Menge7", SqlDbType.Float, 8, "Menge7"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Stueck8", SqlDbType.Int, 4, "Stueck8"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Menge8", SqlDbType.Float, 8, "Menge8"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Stueck9", SqlDbType.Int, 4, "Stueck9"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Menge9", SqlDbType.Float, 8, "Menge9"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Stueck10", SqlDbType.Int, 4, "Stueck10"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Menge10", SqlDbType.Float, 8, "Menge10"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Stueck11", SqlDbType.Int, 4, "Stueck11"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Menge11", SqlDbType.Float, 8, "Menge11"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Stueck12", SqlDbType.Int, 4, "Stueck12"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Menge12", SqlDbType.Float, 8, "Menge12"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Stueck13", SqlDbType.Int, 4, "Stueck13"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Menge13", SqlDbType.Float, 8, "Menge13"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Stueck14", SqlDbType.Int, 4, "Stueck14"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Menge14", SqlDbType.Float, 8, "Menge14"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Stueck15", SqlDbType.Int, 4, "Stueck15"));
			this.InsertCommand.Parameters.Add(new SqlParameter("@Menge15", SqlDbType.Float, 8, "Menge15"));
			// Gewicht is the last parameter and closes the 35 that match the two lists above.
			this.InsertCommand.Parameters.Add(new SqlParameter("@Gewicht", SqlDbType.Float, 8, "Gewicht"));
			#endregion

			#region Update-Befehl zusammenbauen
			// Sets every column except ID and finds the row through ID in the WHERE clause, so ID
			// is treated as the key that an update never changes.
			this.UpdateCommand.CommandText = "UPDATE $STÜCKLÄNGEN$ SET ArtikelID = @ArtikelID, Bezeichnung = @Bezeichnung, Nummer = @Nummer, Stueck1 = @Stueck1, Menge1 = @Menge1, Stueck2 = @Stueck2, Menge2 = @Menge2, Stueck3 = @Stueck3, Menge3 = @Menge3, Stueck4 = @Stueck4, Menge4 = @Menge4, Stueck5 = @Stueck5, Menge5 = @Menge5, Stueck6 = @Stueck6, Menge6 = @Menge6, Stueck7 = @Stueck7, Menge7 = @Menge7, Stueck8 = @Stueck8, Menge8 = @Menge8, Stueck9 = @Stueck9, Menge9 = @Menge9, Stueck10 = @Stueck10, Menge10 = @Menge10, Stueck11 = @Stueck11, Menge11 = @Menge11, Stueck12 = @Stueck12, Menge12 = @Menge12, Stueck13 = @Stueck13, Menge13 = @Menge13, Stueck14 = @Stueck14, Menge14 = @Menge14, Stueck15 = @Stueck15, Menge15 = @Menge15, Gewicht = @Gewicht WHERE (ID = @ID)";
			// The update carries its own copy of all 35 parameter definitions, so a column added
			// to the insert must also be added here and in both text strings.
			this.UpdateCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@ArtikelID", SqlDbType.UniqueIdentifier, 16, "ArtikelID"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Bezeichnung", SqlDbType.NVarChar, 30, "Bezeichnung"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Nummer", SqlDbType.Int, 4, "Nummer"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Stueck1", SqlDbType.Int, 4, "Stueck1"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Menge1", SqlDbType.Float, 8, "Menge1"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Stueck2", SqlDbType.Int, 4, "Stueck2"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Menge2", SqlDbType.Float, 8, "Menge2"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Stueck3", SqlDbType.Int, 4, "Stueck3"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Menge3", SqlDbType.Float, 8, "Menge3"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Stueck4", SqlDbType.Int, 4, "Stueck4"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Menge4", SqlDbType.Float, 8, "Menge4"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Stueck5", SqlDbType.Int, 4, "Stueck5"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Menge5", SqlDbType.Float, 8, "Menge5"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Stueck6", SqlDbType.Int, 4, "Stueck6"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Menge6", SqlDbType.Float, 8, "Menge6"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Stueck7", SqlDbType.Int, 4, "Stueck7"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Menge7", SqlDbType.Float, 8, "Menge7"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Stueck8", SqlDbType.Int, 4, "Stueck8"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Menge8", SqlDbType.Float, 8, "Menge8"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Stueck9", SqlDbType.Int, 4, "Stueck9"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Menge9", SqlDbType.Float, 8, "Menge9"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Stueck10", SqlDbType.Int, 4, "Stueck10"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Menge10", SqlDbType.Float, 8, "Menge10"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Stueck11", SqlDbType.Int, 4, "Stueck11"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Menge11", SqlDbType.Float, 8, "Menge11"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Stueck12", SqlDbType.Int, 4, "Stueck12"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Menge12", SqlDbType.Float, 8, "Menge12"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Stueck13", SqlDbType.Int, 4, "Stueck13"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Menge13", SqlDbType.Float, 8, "Menge13"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Stueck14", SqlDbType.Int, 4, "Stueck14"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Menge14", SqlDbType.Float, 8, "Menge14"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Stueck15", SqlDbType.Int, 4, "Stueck15"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Menge15", SqlDbType.Float, 8, "Menge15"));
			this.UpdateCommand.Parameters.Add(new SqlParameter("@Gewicht", SqlDbType.Float, 8, "Gewicht"));
			#endregion

			#region Delete-Befehl zusammenbauen
			// Deletes by ID alone, so the delete needs just the one key parameter.
			this.DeleteCommand.CommandText = "DELETE FROM $STÜCKLÄNGEN$ WHERE ID = @ID";
			this.DeleteCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));
			#endregion

			//ReplaceTablenamePlaceholders
			SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(SelectCommand.CommandText);
			// This replacement runs only after all four command texts are final. Any text assigned
			// after this point would keep the raw placeholder.
			InsertCommand.CommandText = Tabellennamen.ReplaceTablenames(InsertCommand.CommandText);
			UpdateCommand.CommandText = Tabellennamen.ReplaceTablenames(UpdateCommand.CommandText);
			DeleteCommand.CommandText = Tabellennamen.ReplaceTablenames(DeleteCommand.CommandText);

			#region Create TableMappings
			// When a fill returns several result sets, they receive the default names Table,
			// Table1 and so on, and these mappings route the first to Stücklängen.
			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table", "Stücklängen"));
			// The second result set, if the script returns one, goes to Artikel.
			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table1", "Artikel"));
			#endregion
		}

		public void SetupFetch(Guid LagerbewegungID)
		{
			// Clearing first keeps exactly one @ID parameter no matter how often this is called,
			// instead of adding a duplicate with each call.
			SelectCommand.Parameters.Clear();
			// This constructor takes only a name and a value, so the parameter type follows from
			// the Guid argument rather than being set explicitly.
			SelectCommand.Parameters.Add(new SqlParameter("@ID", LagerbewegungID));
		}


		/// <summary>
		/// Replaces all insert parameters and leaves the insert text from the constructor
		/// unchanged. After this call, every row inserted through this adapter takes the same
		/// ArtikelID argument rather than its own column value, until the collection is rebuilt
		/// again.
		/// </summary>
		public void SetupInsert(Guid ArtikelID, double NeuerEinstandspreis)
		{
			// Without this clear, the constructor's @ArtikelID, which is tied to a column, would
			// remain alongside the fixed one added below.
			InsertCommand.Parameters.Clear();

			// These row-bound parameters repeat the constructor's definitions except @ArtikelID,
			// which is moved to the end and given a fixed value.
			InsertCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));
			InsertCommand.Parameters.Add(new SqlParameter("@Bezeichnung", SqlDbType.NVarChar, 30, "Bezeichnung"));
			InsertCommand.Parameters.Add(new SqlParameter("@Nummer", SqlDbType.Int, 4, "Nummer"));
			InsertCommand.Parameters.Add(new SqlParameter("@Stueck1", SqlDbType.Int, 4, "Stueck1"));
			InsertCommand.Parameters.Add(new SqlParameter("@Menge1", SqlDbType.Float, 8, "Menge1"));
			InsertCommand.Parameters.Add(new SqlParameter("@Stueck2", SqlDbType.Int, 4, "Stueck2"));
			InsertCommand.Parameters.Add(new SqlParameter("@Menge2", SqlDbType.Float, 8, "Menge2"));
			InsertCommand.Parameters.Add(new SqlParameter("@Stueck3", SqlDbType.Int, 4, "Stueck3"));
			InsertCommand.Parameters.Add(new SqlParameter("@Menge3", SqlDbType.Float, 8, "Menge3"));
			InsertCommand.Parameters.Add(new SqlParameter("@Stueck4", SqlDbType.Int, 4, "Stueck4"));
			InsertCommand.Parameters.Add(new SqlParameter("@Menge4", SqlDbType.Float, 8, "Menge4"));
			InsertCommand.Parameters.Add(new SqlParameter("@Stueck5", SqlDbType.Int, 4, "Stueck5"));
			InsertCommand.Parameters.Add(new SqlParameter("@Menge5", SqlDbType.Float, 8, "Menge5"));
			InsertCommand.Parameters.Add(new SqlParameter("@Stueck6", SqlDbType.Int, 4, "Stueck6"));
			InsertCommand.Parameters.Add(new SqlParameter("@Menge6", SqlDbType.Float, 8, "Menge6"));
			InsertCommand.Parameters.Add(new SqlParameter("@Stueck7", SqlDbType.Int, 4, "Stueck7"));
			InsertCommand.Parameters.Add(new SqlParameter("@Menge7", SqlDbType.Float, 8, "Menge7"));
			InsertCommand.Parameters.Add(new SqlParameter("@Stueck8", SqlDbType.Int, 4, "Stueck8"));
			InsertCommand.Parameters.Add(new SqlParameter("@Menge8", SqlDbType.Float, 8, "Menge8"));
			InsertCommand.Parameters.Add(new SqlParameter("@Stueck9", SqlDbType.Int, 4, "Stueck9"));
			InsertCommand.Parameters.Add(new SqlParameter("@Menge9", SqlDbType.Float, 8, "Menge9"));
			InsertCommand.Parameters.Add(new SqlParameter("@Stueck10", SqlDbType.Int, 4, "Stueck10"));
			InsertCommand.Parameters.Add(new SqlParameter("@Menge10", SqlDbType.Float, 8, "Menge10"));
			InsertCommand.Parameters.Add(new SqlParameter("@Stueck11", SqlDbType.Int, 4, "Stueck11"));
			InsertCommand.Parameters.Add(new SqlParameter("@Menge11", SqlDbType.Float, 8, "Menge11"));
			InsertCommand.Parameters.Add(new SqlParameter("@Stueck12", SqlDbType.Int, 4, "Stueck12"));
			InsertCommand.Parameters.Add(new SqlParameter("@Menge12", SqlDbType.Float, 8, "Menge12"));
			InsertCommand.Parameters.Add(new SqlParameter("@Stueck13", SqlDbType.Int, 4, "Stueck13"));
			InsertCommand.Parameters.Add(new SqlParameter("@Menge13", SqlDbType.Float, 8, "Menge13"));
			InsertCommand.Parameters.Add(new SqlParameter("@Stueck14", SqlDbType.Int, 4, "Stueck14"));
			InsertCommand.Parameters.Add(new SqlParameter("@Menge14", SqlDbType.Float, 8, "Menge14"));
			InsertCommand.Parameters.Add(new SqlParameter("@Stueck15", SqlDbType.Int, 4, "Stueck15"));
			InsertCommand.Parameters.Add(new SqlParameter("@Menge15", SqlDbType.Float, 8, "Menge15"));
			InsertCommand.Parameters.Add(new SqlParameter("@Gewicht", SqlDbType.Float, 8, "Gewicht"));
			// Unlike the parameters above, this one and the following one carry values given to
			// the method, not values tied to a column, so they stay the same for every row written
			// by the insert.
			InsertCommand.Parameters.Add(new SqlParameter("@ArtikelID", ArtikelID));
			InsertCommand.Parameters.Add(new SqlParameter("@NeuerEinstandspreis", NeuerEinstandspreis));
		}
	}
}
