/*
 * Sets up a data adapter that reads, inserts, updates and deletes single rows of the table named
 * by the $LAGERBEWEGUNGEN$ placeholder, each row keyed by a GUID ID. The constructor writes all
 * four command texts with the placeholder, builds their parameters, and only then swaps the
 * placeholder for the real table name through Tabellennamen. Fetched rows land in a DataTable
 * named Lagerbewegungen. Before a fetch, SetupFetch must be called to pick the row. SetupInsert
 * can be called again to change the price value that every later insert sends.
 */
using System;
using System.IO;
using System.Reflection;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL;
using DBAL.SQL;
using DBAL.SQL.Client;

namespace DAL.Lagerbuchhaltung.DBAL
{
	/// <summary>
	/// The base class supplies the Select, Insert, Update and Delete commands and _DbDataAdapter;
	/// this class fills in their text and parameters.
	/// </summary>
	public class LagerbewegungDataAdapter : DataAdapterBase
	{
		/// <summary>
		/// Command text and parameters are built in a fixed order: all texts are assigned before
		/// the table-name substitution runs, so none of them keeps the placeholder.
		/// </summary>
		public LagerbewegungDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection)
		{
			// Fetches at most one row, because ID is the filter; the @ID value comes from
			// SetupFetch.
			SelectCommand.CommandText = "SELECT * FROM $LAGERBEWEGUNGEN$ WHERE ID = @ID";
			// Guid.Empty makes the @ID parameter exist before any row is chosen; a caller must
			// still call SetupFetch with a real ID before filling.
			SetupFetch(Guid.Empty);

			// The insert SQL is read from an embedded resource rather than written inline; if the
			// resource name does not match, GetManifestResourceStream returns null and building
			// the reader fails here. The text is decoded with Encoding.Default.
			InsertCommand.CommandText = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("DAL.Auftragsbearbeitung.SqlScripts.Lagerbewegung.Insert.sql"), System.Text.Encoding.Default).ReadToEnd();
			// Builds the insert parameters with a new cost price of 0.0 until a caller supplies
			// another value.
			SetupInsert(0.0);

			// Every column, ID included, is written from the row's current values, and the row is
			// found by @ID. Setting ID to @ID rewrites the key with its own value.
			UpdateCommand.CommandText = "UPDATE $LAGERBEWEGUNGEN$ SET ID = @ID, Satzart = @Satzart, Datum = @Datum, Lager = @Lager, ZusatzID = @ZusatzID, Lagerplatz = @Lagerplatz, LieferantID = @LieferantID, Auftragsnummer = @Auftragsnummer, Warengruppe = @Warengruppe, ArtikelID = @ArtikelID, ArtikelBezeichnung = @ArtikelBezeichnung, Teilenummer = @Teilenummer, Menge = @Menge, EK_Preis = @EK_Preis, Währungskurs = @Währungskurs, VerrechnungsmengeEinheit = @VerrechnungsmengeEinheit, Verrechnungsmenge = @Verrechnungsmenge, EK_Faktor = @EK_Faktor, Nachschlag = @Nachschlag, Zuschlag = @Zuschlag, VK_Preis = @VK_Preis, Konditionenrabatt = @Konditionenrabatt, Sonderrabatt = @Sonderrabatt, Wareneinkaufskonto = @Wareneinkaufskonto, Kundenauftrag = @Kundenauftrag, Auftragsart = @Auftragsart, ProduktionsID = @ProduktionsID, Belegnummer = @Belegnummer, VerwaltungsID = @VerwaltungsID, ES_Preis = @ES_Preis, DKZ = @DKZ WHERE ID = @ID";
			// Each parameter is bound to the DataRow column of the same name, so the adapter fills
			// it per row. Size is 16 for uniqueidentifier, 8 for float and datetime, 4 for int,
			// and the declared length for nvarchar, e.g. 6 for Lagerplatz.
			UpdateCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Satzart", SqlDbType.UniqueIdentifier, 16, "Satzart"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Datum", SqlDbType.DateTime, 8, "Datum"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Lager", SqlDbType.UniqueIdentifier, 16, "Lager"));
			UpdateCommand.Parameters.Add(new SqlParameter("@ZusatzID", SqlDbType.NVarChar, 20, "ZusatzID"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Lagerplatz", SqlDbType.NVarChar, 6, "Lagerplatz"));
			UpdateCommand.Parameters.Add(new SqlParameter("@LieferantID", SqlDbType.UniqueIdentifier, 16, "LieferantID"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Auftragsnummer", SqlDbType.Int, 4, "Auftragsnummer"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Warengruppe", SqlDbType.UniqueIdentifier, 16, "Warengruppe"));
			UpdateCommand.Parameters.Add(new SqlParameter("@ArtikelID", SqlDbType.UniqueIdentifier, 16, "ArtikelID"));
			UpdateCommand.Parameters.Add(new SqlParameter("@ArtikelBezeichnung", SqlDbType.NVarChar, 1000, "ArtikelBezeichnung"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Teilenummer", SqlDbType.NVarChar, 15, "Teilenummer"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Menge", SqlDbType.Float, 8, "Menge"));
			UpdateCommand.Parameters.Add(new SqlParameter("@EK_Preis", SqlDbType.Float, 8, "EK_Preis"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Währungskurs", SqlDbType.NVarChar, 100, "Währungskurs"));
			UpdateCommand.Parameters.Add(new SqlParameter("@VerrechnungsmengeEinheit", SqlDbType.UniqueIdentifier, 16, "VerrechnungsmengeEinheit"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Verrechnungsmenge", SqlDbType.Float, 8, "Verrechnungsmenge"));
			UpdateCommand.Parameters.Add(new SqlParameter("@EK_Faktor", SqlDbType.Float, 8, "EK_Faktor"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Nachschlag", SqlDbType.Float, 8, "Nachschlag"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Zuschlag", SqlDbType.Float, 8, "Zuschlag"));
			UpdateCommand.Parameters.Add(new SqlParameter("@VK_Preis", SqlDbType.Float, 8, "VK_Preis"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Konditionenrabatt", SqlDbType.Float, 8, "Konditionenrabatt"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Sonderrabatt", SqlDbType.Float, 8, "Sonderrabatt"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Wareneinkaufskonto", SqlDbType.Int, 4, "Wareneinkaufskonto"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Kundenauftrag", SqlDbType.Int, 4, "Kundenauftrag"));
			// These four parameters are added in a different order than their columns appear in
			// the UPDATE text; the match relies on the parameter names.
			UpdateCommand.Parameters.Add(new SqlParameter("@Belegnummer", SqlDbType.Int, 4, "Belegnummer"));
			UpdateCommand.Parameters.Add(new SqlParameter("@ProduktionsID", SqlDbType.NVarChar, 30, "ProduktionsID"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Auftragsart", SqlDbType.UniqueIdentifier, 16, "Auftragsart"));
			UpdateCommand.Parameters.Add(new SqlParameter("@VerwaltungsID", SqlDbType.UniqueIdentifier, 16, "VerwaltungsID"));
			UpdateCommand.Parameters.Add(new SqlParameter("@ES_Preis", SqlDbType.Float, 8, "ES_Preis"));
			UpdateCommand.Parameters.Add(new SqlParameter("@DKZ", SqlDbType.Int, 4, "DKZ"));

			// Removes only the row whose ID matches, taken from the row's ID column.
			DeleteCommand.CommandText = "DELETE FROM $LAGERBEWEGUNGEN$ WHERE ID = @ID";
			DeleteCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));

			// Runs after all four texts are set, so the placeholder is replaced in each of them.
			// SetupFetch and SetupInsert later change only parameters, never the text, so this
			// substitution stays in effect.
			SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(SelectCommand.CommandText);
			InsertCommand.CommandText = Tabellennamen.ReplaceTablenames(InsertCommand.CommandText);
			UpdateCommand.CommandText = Tabellennamen.ReplaceTablenames(UpdateCommand.CommandText);
			DeleteCommand.CommandText = Tabellennamen.ReplaceTablenames(DeleteCommand.CommandText);
			// Add Table Mappings
			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table", "Lagerbewegungen"));
		}

		public void SetupFetch(Guid LagerbewegungID)
		{
			SelectCommand.Parameters.Clear();
			// Unlike the other commands, this parameter carries a fixed value instead of a source
			// column, because a select has no row to read it from.
			SelectCommand.Parameters.Add(new global::DBAL.SQL.Client.SqlParameter("@ID", LagerbewegungID));
		}


		/// <summary>
		/// Rebuilds all insert parameters so the fixed price value can change between batches of
		/// inserts. Call it before the adapter writes new rows, since every row inserted afterwards
		/// gets the same value.
		/// </summary>
		public void SetupInsert(double NeuerEinstandspreis)
		{
			// Clearing is required because this method also runs from the constructor; without it,
			// a second call would add each parameter twice.
			InsertCommand.Parameters.Clear();
			// The row-bound parameters are the same thirty-one as for the update, with the same
			// names, types and sizes.
			InsertCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));
			InsertCommand.Parameters.Add(new SqlParameter("@Satzart", SqlDbType.UniqueIdentifier, 16, "Satzart"));
			InsertCommand.Parameters.Add(new SqlParameter("@Datum", SqlDbType.DateTime, 8, "Datum"));
			InsertCommand.Parameters.Add(new SqlParameter("@Lager", SqlDbType.UniqueIdentifier, 16, "Lager"));
			InsertCommand.Parameters.Add(new SqlParameter("@ZusatzID", SqlDbType.NVarChar, 20, "ZusatzID"));
			InsertCommand.Parameters.Add(new SqlParameter("@Lagerplatz", SqlDbType.NVarChar, 6, "Lagerplatz"));
			InsertCommand.Parameters.Add(new SqlParameter("@LieferantID", SqlDbType.UniqueIdentifier, 16, "LieferantID"));
			InsertCommand.Parameters.Add(new SqlParameter("@Auftragsnummer", SqlDbType.Int, 4, "Auftragsnummer"));
			InsertCommand.Parameters.Add(new SqlParameter("@Warengruppe", SqlDbType.UniqueIdentifier, 16, "Warengruppe"));
			InsertCommand.Parameters.Add(new SqlParameter("@ArtikelID", SqlDbType.UniqueIdentifier, 16, "ArtikelID"));
			InsertCommand.Parameters.Add(new SqlParameter("@ArtikelBezeichnung", SqlDbType.NVarChar, 1000, "ArtikelBezeichnung"));
			InsertCommand.Parameters.Add(new SqlParameter("@Teilenummer", SqlDbType.NVarChar, 15, "Teilenummer"));
			InsertCommand.Parameters.Add(new SqlParameter("@Menge", SqlDbType.Float, 8, "Menge"));
			InsertCommand.Parameters.Add(new SqlParameter("@EK_Preis", SqlDbType.Float, 8, "EK_Preis"));
			InsertCommand.Parameters.Add(new SqlParameter("@Währungskurs", SqlDbType.NVarChar, 100, "Währungskurs"));
			InsertCommand.Parameters.Add(new SqlParameter("@VerrechnungsmengeEinheit", SqlDbType.UniqueIdentifier, 16, "VerrechnungsmengeEinheit"));
			InsertCommand.Parameters.Add(new SqlParameter("@Verrechnungsmenge", SqlDbType.Float, 8, "Verrechnungsmenge"));
			InsertCommand.Parameters.Add(new SqlParameter("@EK_Faktor", SqlDbType.Float, 8, "EK_Faktor"));
			InsertCommand.Parameters.Add(new SqlParameter("@Nachschlag", SqlDbType.Float, 8, "Nachschlag"));
			InsertCommand.Parameters.Add(new SqlParameter("@Zuschlag", SqlDbType.Float, 8, "Zuschlag"));
			InsertCommand.Parameters.Add(new SqlParameter("@VK_Preis", SqlDbType.Float, 8, "VK_Preis"));
			InsertCommand.Parameters.Add(new SqlParameter("@Konditionenrabatt", SqlDbType.Float, 8, "Konditionenrabatt"));
			InsertCommand.Parameters.Add(new SqlParameter("@Sonderrabatt", SqlDbType.Float, 8, "Sonderrabatt"));
			InsertCommand.Parameters.Add(new SqlParameter("@Wareneinkaufskonto", SqlDbType.Int, 4, "Wareneinkaufskonto"));
			InsertCommand.Parameters.Add(new SqlParameter("@Kundenauftrag", SqlDbType.Int, 4, "Kundenauftrag"));
			InsertCommand.Parameters.Add(new SqlParameter("@Belegnummer", SqlDbType.Int, 4, "Belegnummer"));
			InsertCommand.Parameters.Add(new SqlParameter("@ProduktionsID", SqlDbType.NVarChar, 30, "ProduktionsID"));
			InsertCommand.Parameters.Add(new SqlParameter("@Auftragsart", SqlDbType.UniqueIdentifier, 16, "Auftragsart"));
			InsertCommand.Parameters.Add(new SqlParameter("@VerwaltungsID", SqlDbType.UniqueIdentifier, 16, "VerwaltungsID"));
			InsertCommand.Parameters.Add(new SqlParameter("@ES_Preis", SqlDbType.Float, 8, "ES_Preis"));
			InsertCommand.Parameters.Add(new SqlParameter("@DKZ", SqlDbType.Int, 4, "DKZ"));
			// This is the one insert parameter not bound to a column: it holds the value passed
			// in, e.g. SetupInsert(12.5) sends 12.5 for every row inserted until the next call.
			InsertCommand.Parameters.Add(new SqlParameter("@NeuerEinstandspreis", NeuerEinstandspreis));
		}
	}
}
