/*
 * Loads a single Inventur row by its ID, with the Lager number taken from the joined $KONSTANTEN$
 * row, and writes the editable columns back by ID. Inventur.Refresh sets the ID with SetupFetch
 * before filling. Each UpdateCommand parameter takes its value from the row through the source
 * column name it is given.
 */
using System;
using System.Data;
using DBAL.SQL.Client;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Inventur.DBAL
{
	/// <summary>
	/// Liest und speichert einen Inventursatz (die Erfassung der Inventurmenge).
	/// </summary>
	public class InventurDataAdapter : DataAdapterBase
	{
		public InventurDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen) : base(DbConnection)
		{
			SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT i.ID, i.ArtikelID, l.Nummer AS Lager, i.Lagerplatz, i.InventurPreis, i.Inventurbestand, i.Abwertung, i.Bemerkung, i.ProduktionsID" +
				" FROM $INVENTUR$ i JOIN $KONSTANTEN$ l ON l.ID = i.LagerID WHERE i.ID = @ID");
			// Gives the select command its @ID parameter from construction on; each later
			// SetupFetch replaces it.
			SetupFetch(Guid.Empty);

			#region Update-Befehl zusammenbauen
			// Lager and ArtikelID are not written: Lager comes from the join, and InventurItem
			// only reads the article.
			UpdateCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"UPDATE $INVENTUR$ SET Lagerplatz = @Lagerplatz, InventurPreis = @InventurPreis, Inventurbestand = @Inventurbestand," +
				" Abwertung = @Abwertung, Bemerkung = @Bemerkung, ProduktionsID = @ProduktionsID WHERE ID = @ID");
			UpdateCommand.Parameters.Add(new SqlParameter("@Lagerplatz", SqlDbType.NVarChar, 6, "Lagerplatz"));
			UpdateCommand.Parameters.Add(new SqlParameter("@InventurPreis", SqlDbType.Float, 8, "InventurPreis"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Inventurbestand", SqlDbType.Float, 8, "Inventurbestand"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Abwertung", SqlDbType.Float, 8, "Abwertung"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Bemerkung", SqlDbType.NVarChar, 20, "Bemerkung"));
			UpdateCommand.Parameters.Add(new SqlParameter("@ProduktionsID", SqlDbType.NVarChar, 30, "ProduktionsID"));
			UpdateCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));
			#endregion
		}

		public void SetupFetch(Guid InventurID)
		{
			SelectCommand.Parameters.Clear();
			SelectCommand.Parameters.Add(new SqlParameter("@ID", InventurID));
		}
	}
}
