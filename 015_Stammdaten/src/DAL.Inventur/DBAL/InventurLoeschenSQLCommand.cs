using System;
using System.Data;
using DBAL.SQL.Client;
using DAL.Common;

namespace DAL.Inventur.DBAL
{
	/// <summary>
	/// Löscht die Inventursätze eines Inventurstichtages. ExecuteScalar gibt die Anzahl der
	/// gelöschten Sätze (int).
	/// </summary>
	public class InventurLöschenSQLCommand : SqlCommand
	{
		public InventurLöschenSQLCommand(IDbConnection DBConnection, Tabellennamen Tabellennamen, DateTime Inventurstichtag)
		{
			Connection = DBConnection;
			CommandText = Tabellennamen.ReplaceTablenames(
				"DELETE FROM $INVENTUR$ WHERE Stichtag = @Stichtag;\n" +
				InventurViewDataAdapter.AnzahlZeilenText);
			Parameters.Add(new SqlParameter("@Stichtag", Inventurstichtag.Date));
		}
	}
}
