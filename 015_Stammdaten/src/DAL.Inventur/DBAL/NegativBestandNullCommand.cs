using System;
using System.Data;
using DBAL.SQL.Client;
using DAL.Common;

namespace DAL.Inventur.DBAL
{
	/// <summary>
	/// Minusbestände auf NULL stellen: negative Inventurmengen der Inventursätze eines
	/// Inventurstichtages in den Grenzen werden 0.
	/// </summary>
	public class NegativBestandNullCommand : SqlCommand
	{
		private readonly Tabellennamen Tabellennamen;

		public NegativBestandNullCommand(IDbConnection DBConnection, Tabellennamen Tabellennamen)
		{
			Connection = DBConnection;
			this.Tabellennamen = Tabellennamen;
		}

		/// <summary>
		/// Gibt die Anzahl der Inventursätze, die auf 0 gestellt wurden.
		/// </summary>
		public int Start(string ArtikelnummerVon, string ArtikelnummerBis, DateTime Inventurstichtag,
			int LagerVon, int LagerBis, string LagerplatzVon, string LagerplatzBis,
			int WarengruppeVon, int WarengruppeBis)
		{
			CommandText = Tabellennamen.ReplaceTablenames(
				"UPDATE $INVENTUR$ SET Inventurbestand = 0" +
				" WHERE Inventurbestand < 0 AND Stichtag = @Stichtag AND" + InventurViewDataAdapter.GrenzenText);

			InventurViewDataAdapter.SetupParameters(this, LagerVon, LagerBis, WarengruppeVon, WarengruppeBis,
				LagerplatzVon, LagerplatzBis, ArtikelnummerVon, ArtikelnummerBis);
			Parameters.Add(new SqlParameter("@Stichtag", Inventurstichtag.Date));
			return ExecuteNonQuery();
		}
	}
}
