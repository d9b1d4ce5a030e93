/*
 * Builds one batch that sets Abwertung and Bemerkung on every Inventur row of one Stichtag within
 * the Lager, Warengruppe, Lagerplatz and Artikelnummer bounds. The batch then selects how many
 * rows that UPDATE touched, so the caller reads the count with ExecuteScalar.
 */
using System;
using System.Data;
using DBAL.SQL.Client;
using DAL.Common;

namespace DAL.Inventur.DBAL
{
	/// <summary>
	/// Setzt die Abwertung (in Prozent) und die Bemerkung der Inventursätze eines Inventurstichtages
	/// in den Grenzen. ExecuteScalar gibt die Anzahl der Sätze (int).
	/// </summary>
	public class InventurAbwertungSQLCommand : SqlCommand
	{
		public InventurAbwertungSQLCommand(IDbConnection DBConnection, Tabellennamen Tabellennamen,
			int LagerVon, int LagerBis, int WarengruppeVon, int WarengruppeBis,
			string LagerplatzVon, string LagerplatzBis, string ArtikelnummerVon, string ArtikelnummerBis,
			DateTime Inventurstichtag, double Abwertung, string Bemerkung)
		{
			Connection = DBConnection;
			CommandText = Tabellennamen.ReplaceTablenames(
				"UPDATE $INVENTUR$ SET Abwertung = @Abwertung, Bemerkung = @Bemerkung" +
				" WHERE Stichtag = @Stichtag AND" + InventurViewDataAdapter.GrenzenText + ";\n" +
				InventurViewDataAdapter.AnzahlZeilenText);

			// SetupParameters clears the parameter list, so it has to run before the three
			// parameters added below; called after them, it would remove them again.
			InventurViewDataAdapter.SetupParameters(this, LagerVon, LagerBis, WarengruppeVon, WarengruppeBis,
				LagerplatzVon, LagerplatzBis, ArtikelnummerVon, ArtikelnummerBis);
			Parameters.Add(new SqlParameter("@Stichtag", Inventurstichtag.Date));
			Parameters.Add(new SqlParameter("@Abwertung", Abwertung));
			Parameters.Add(new SqlParameter("@Bemerkung", Bemerkung));
		}
	}
}
