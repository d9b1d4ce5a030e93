/*
 * Builds the reader command for the Inventur list. It takes the shared select of
 * InventurViewDataAdapter, limits it to one Stichtag and to rows whose absolute Differenzwert
 * reaches the given amount, and orders the rows by the chosen sort.
 */
using System;
using System.Data;
using DBAL.SQL.Client;
using DAL.Common;

namespace DAL.Inventur.DBAL
{
	/// <summary>
	/// Liest die Inventursätze eines Inventurstichtages für die Inventurliste, in den Grenzen
	/// und mit einem Differenzwert (Betrag) von mindestens Differenzwert, sortiert nach SortColumn.
	/// </summary>
	public class InventurlisteSQLCommand : SqlCommand
	{
		public InventurlisteSQLCommand(IDbConnection DBConnection, Tabellennamen Tabellennamen,
			int LagerVon, int LagerBis, int WarengruppeVon, int WarengruppeBis,
			string LagerplatzVon, string LagerplatzBis, string ArtikelnummerVon, string ArtikelnummerBis,
			DateTime Inventurstichtag, double Differenzwert, InventurViewListSortColumns SortColumn)
		{
			Connection = DBConnection;
			// The filter computes the same value as InventurItemView.Differenzwert. For example,
			// Bestand 10, Inventurbestand 8 and InventurPreis 2.5 give |−5| = 5, so the row is
			// listed for any Differenzwert up to 5.
			CommandText = Tabellennamen.ReplaceTablenames(InventurViewDataAdapter.SelectText +
				" AND i.Stichtag = @Stichtag" +
				" AND ABS((i.Inventurbestand - i.Bestand) * i.InventurPreis) >= @Differenzwert" +
				" ORDER BY " + (string)InventurViewDataAdapter.SortColumns[SortColumn]);

			InventurViewDataAdapter.SetupParameters(this, LagerVon, LagerBis, WarengruppeVon, WarengruppeBis,
				LagerplatzVon, LagerplatzBis, ArtikelnummerVon, ArtikelnummerBis);
			Parameters.Add(new SqlParameter("@Stichtag", Inventurstichtag.Date));
			Parameters.Add(new SqlParameter("@Differenzwert", Differenzwert));
		}
	}
}
