/*
 * Reads Inventur rows within Lager, Warengruppe, Lagerplatz and Artikelnummer bounds and,
 * optionally, for one Stichtag. It also holds the SQL pieces and parameter setup that the other
 * Inventur commands reuse. SelectText is the base for this adapter's select and for
 * InventurlisteSQLCommand. GrenzenText is the alias-free form of the same bounds for statements on
 * $INVENTUR$, and SetupParameters supplies the eight bound parameters that both texts expect. The
 * static SortColumns list maps each sort order to its ORDER BY column list.
 */
using System;
using System.Collections;
using System.Data;
using DBAL.SQL.Client;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Inventur.DBAL
{
	/// <summary>
	/// Liest die Inventursätze eines Inventurstichtages in den Grenzen von Lager, Warengruppe,
	/// Lagerplatz und Artikelnummer (Artikelnummern als Datenbankwerte).
	/// Inventurstichtag DateTime.MinValue: die Sätze aller Stichtage.
	/// </summary>
	public class InventurViewDataAdapter : DALItemViewDataAdapter
	{
		/// <summary>
		/// Keyed by InventurViewListSortColumns; the enum's alias names share values with
		/// Warengruppe, Lagerplatz and Artikelnummer, so they find the same entry.
		/// InventurlisteSQLCommand pastes the looked-up text directly after ORDER BY.
		/// </summary>
		public static readonly SortedList SortColumns;

		// Die Spalten einer InventurItemView, und die Grenzen (ohne Stichtag)
		internal const string SelectText =
			"SELECT i.ID, l.Nummer AS Lager, i.Warengruppe, i.Lagerplatz, i.ProduktionsID, i.Artikelnummer, i.MatchCode, i.Bezeichnung," +
			" i.Bestand, i.Inventurbestand, i.InventurPreis, i.Abwertung, i.Bemerkung" +
			" FROM $INVENTUR$ i JOIN $KONSTANTEN$ l ON l.ID = i.LagerID" +
			" WHERE l.Nummer >= @LagerVon AND l.Nummer <= @LagerBis" +
			" AND i.Warengruppe >= @WarengruppeVon AND i.Warengruppe <= @WarengruppeBis" +
			" AND i.Lagerplatz >= @LagerplatzVon AND i.Lagerplatz <= @LagerplatzBis" +
			" AND i.Artikelnummer >= @ArtikelnummerVon AND i.Artikelnummer <= @ArtikelnummerBis";

		// Dieselben Grenzen ohne Tabellenkürzel, für UPDATE und DELETE auf $INVENTUR$
		internal const string GrenzenText =
			" LagerID IN (SELECT ID FROM $KONSTANTEN$ WHERE Nummer >= @LagerVon AND Nummer <= @LagerBis)" +
			" AND Warengruppe >= @WarengruppeVon AND Warengruppe <= @WarengruppeBis" +
			" AND Lagerplatz >= @LagerplatzVon AND Lagerplatz <= @LagerplatzBis" +
			" AND Artikelnummer >= @ArtikelnummerVon AND Artikelnummer <= @ArtikelnummerBis";

		// Die Anzahl der Zeilen der vorigen Anweisung, als INT (der Aufrufer liest sie mit (int))
		internal const string AnzahlZeilenText = "SELECT CAST(CAST(ROW_COUNT() AS CHAR(9)) AS INT)";

		static InventurViewDataAdapter()
		{
			SortColumns = new SortedList();
			// Each distinct enum value is added once. Adding an alias such as WGArtikel as well
			// would repeat the key Warengruppe, which SortedList.Add rejects with an exception.
			SortColumns.Add(InventurViewListSortColumns.Warengruppe, "Warengruppe, Artikelnummer, Bezeichnung, Lager, ProduktionsID");
			SortColumns.Add(InventurViewListSortColumns.WGMatchCode, "Warengruppe, MatchCode, Artikelnummer, Lager, ProduktionsID");
			SortColumns.Add(InventurViewListSortColumns.Lagerplatz, "Lagerplatz, Artikelnummer, Bezeichnung, Lager, ProduktionsID");
			SortColumns.Add(InventurViewListSortColumns.LagerplatzMatchCode, "Lagerplatz, MatchCode, Artikelnummer, Lager, ProduktionsID");
			SortColumns.Add(InventurViewListSortColumns.Artikelnummer, "Artikelnummer, Bezeichnung, Lager, ProduktionsID");
			SortColumns.Add(InventurViewListSortColumns.PlatzLager, "Lagerplatz, Lager, Artikelnummer, ProduktionsID");
			SortColumns.Add(InventurViewListSortColumns.ID, "ID");
		}

		public InventurViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen,
			int LagerVon, int LagerBis, int WarengruppeVon, int WarengruppeBis,
			string LagerplatzVon, string LagerplatzBis, string ArtikelnummerVon, string ArtikelnummerBis,
			DateTime Inventurstichtag)
			: base(DbConnection, Tabellennamen.Inventur, SortColumns)
		{
			string Sql = SelectText;
			// DateTime.MinValue means no Stichtag filter: rows of all dates are read, and
			// @Stichtag is then left out of the parameters as well.
			if(Inventurstichtag != DateTime.MinValue)
				Sql += " AND i.Stichtag = @Stichtag";
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(Sql);

			SetupParameters(da.SelectCommand, LagerVon, LagerBis, WarengruppeVon, WarengruppeBis,
				LagerplatzVon, LagerplatzBis, ArtikelnummerVon, ArtikelnummerBis);
			if(Inventurstichtag != DateTime.MinValue)
				da.SelectCommand.Parameters.Add(new SqlParameter("@Stichtag", Inventurstichtag.Date));
		}

		// Die Parameter der Grenzen, für alle Befehle auf Inventursätze in Grenzen
		internal static void SetupParameters(IDbCommand Command,
			int LagerVon, int LagerBis, int WarengruppeVon, int WarengruppeBis,
			string LagerplatzVon, string LagerplatzBis, string ArtikelnummerVon, string ArtikelnummerBis)
		{
			// Clears the command's parameters first, so callers add their own parameters such as
			// @Stichtag only after this call. All bounds are inclusive: for example, LagerVon 1
			// and LagerBis 3 take Lager 1, 2 and 3. Lagerplatz and Artikelnummer compare as text.
			Command.Parameters.Clear();
			Command.Parameters.Add(new SqlParameter("@LagerVon", LagerVon));
			Command.Parameters.Add(new SqlParameter("@LagerBis", LagerBis));
			Command.Parameters.Add(new SqlParameter("@WarengruppeVon", WarengruppeVon));
			Command.Parameters.Add(new SqlParameter("@WarengruppeBis", WarengruppeBis));
			Command.Parameters.Add(new SqlParameter("@LagerplatzVon", LagerplatzVon));
			Command.Parameters.Add(new SqlParameter("@LagerplatzBis", LagerplatzBis));
			Command.Parameters.Add(new SqlParameter("@ArtikelnummerVon", ArtikelnummerVon));
			Command.Parameters.Add(new SqlParameter("@ArtikelnummerBis", ArtikelnummerBis));
		}
	}
}
