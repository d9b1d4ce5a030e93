/*
 * Reads one program setting by Kennung and Nummer, restricted to Sprache 0, and can insert a new
 * setting or overwrite the Wert of an existing one by ID. Konfiguration calls SetupFetch before
 * Fill or FillSchema. Insert and update take their values from the row through each parameter's
 * source column.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Konfiguration.DBAL
{
	/// <summary>
	/// Liest eine Programmeinstellung, legt sie an und ändert ihren Wert (Kennung und Nummer, ohne Sprache).
	/// </summary>
	public class KonfigurationDataAdapter : DataAdapterBase
	{
		public KonfigurationDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection)
		{
			SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT ID, Kennung, Nummer, Sprache, Wert FROM $PROGRAMMEINSTELLUNGEN$ WHERE Kennung = @Kennung AND Nummer = @Nummer AND Sprache = 0");

			// The insert writes Sprache from the row, so a row created with another Sprache would
			// not be found again by this select.
			InsertCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"INSERT INTO $PROGRAMMEINSTELLUNGEN$ (ID, Kennung, Nummer, Sprache, Wert) VALUES (@ID, @Kennung, @Nummer, @Sprache, @Wert)");
			InsertCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));
			InsertCommand.Parameters.Add(new SqlParameter("@Kennung", SqlDbType.NVarChar, 30, "Kennung"));
			InsertCommand.Parameters.Add(new SqlParameter("@Nummer", SqlDbType.Int, 4, "Nummer"));
			InsertCommand.Parameters.Add(new SqlParameter("@Sprache", SqlDbType.Int, 4, "Sprache"));
			InsertCommand.Parameters.Add(new SqlParameter("@Wert", SqlDbType.NText, 0, "Wert"));

			// Only Wert changes on update; Kennung, Nummer and Sprache stay as inserted.
			UpdateCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"UPDATE $PROGRAMMEINSTELLUNGEN$ SET Wert = @Wert WHERE ID = @ID");
			UpdateCommand.Parameters.Add(new SqlParameter("@Wert", SqlDbType.NText, 0, "Wert"));
			UpdateCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));

			SetupFetch("", 0);
		}

		public void SetupFetch(string Kennung, int Nummer)
		{
			SelectCommand.Parameters.Clear();
			SelectCommand.Parameters.Add(new SqlParameter("@Kennung", Kennung));
			SelectCommand.Parameters.Add(new SqlParameter("@Nummer", Nummer));
		}
	}
}
