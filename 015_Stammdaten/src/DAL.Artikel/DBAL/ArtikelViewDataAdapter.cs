/*
 * Builds the list query over all articles of the company, joined to the constants table for the
 * product group name. It also gives the base class a map from each sort enum value to its ORDER BY
 * text. A static constructor fills two SortedLists once: ColumnNames holds the single column
 * searched for a sort, and SortColumns holds the full order, with Artikelnummer as tiebreaker.
 * Several enum values share the same columns.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Artikel.DBAL
{
	/// <summary>
	/// Liest die Artikeltabelle der Firma ($ARTIKEL$) einmal für alle Artikellisten, mit der
	/// Bezeichnung der Warengruppe.
	/// </summary>
	public class ArtikelViewDataAdapter : DALItemViewDataAdapter
	{
		// Die Spalte, die ein Artikelfeld mit der Sortierung durchsucht
		public static readonly SortedList ColumnNames;
		/// <summary>
		/// Keyed by the same enum values as ColumnNames; Sortierung fills both together, so each
		/// key is present in both lists.
		/// </summary>
		public static readonly SortedList SortColumns;

		static ArtikelViewDataAdapter()
		{
			ColumnNames = new SortedList();
			SortColumns = new SortedList();
			// SortedList.Add throws on a duplicate key, so registering one enum value twice here
			// makes the type initializer fail and the class unusable.
			Sortierung(ArtikelViewListSortColumns.Artikelnummer, "Artikelnummer", "Artikelnummer");
			// The trailing Artikelnummer keeps articles with equal match codes in a fixed order.
			Sortierung(ArtikelViewListSortColumns.Matchcode, "MatchCode", "MatchCode, Artikelnummer");
			Sortierung(ArtikelViewListSortColumns.Bezeichnung, "Bezeichnung", "Bezeichnung, Artikelnummer");
			Sortierung(ArtikelViewListSortColumns.Artikelcode, "Artikelcode", "Artikelcode, Artikelnummer");
			Sortierung(ArtikelViewListSortColumns.ArtikelNr, "Artikelnummer", "Artikelnummer");
			Sortierung(ArtikelViewListSortColumns.ARTIKELNUMMER, "Artikelnummer", "Artikelnummer");
			Sortierung(ArtikelViewListSortColumns.Nummer, "Artikelnummer", "Artikelnummer");
			Sortierung(ArtikelViewListSortColumns.VonNummer, "Artikelnummer", "Artikelnummer");
			Sortierung(ArtikelViewListSortColumns.ArtikelnummerNumber, "Artikelnummer", "Artikelnummer");
			Sortierung(ArtikelViewListSortColumns.ArtikelnummerName, "Artikelnummer", "Artikelnummer");
			Sortierung(ArtikelViewListSortColumns.MatchCode, "MatchCode", "MatchCode, Artikelnummer");
			Sortierung(ArtikelViewListSortColumns.MATCHCODE, "MatchCode", "MatchCode, Artikelnummer");
			Sortierung(ArtikelViewListSortColumns.BEZEICHNUNG, "Bezeichnung", "Bezeichnung, Artikelnummer");
			Sortierung(ArtikelViewListSortColumns.Bezeichnung1, "Bezeichnung", "Bezeichnung, Artikelnummer");
		}

		private static void Sortierung(ArtikelViewListSortColumns Sortierung, string Spalte, string Sortierfolge)
		{
			ColumnNames.Add(Sortierung, Spalte);
			SortColumns.Add(Sortierung, Sortierfolge);
		}

		public ArtikelViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.Artikel, SortColumns)
		{
			// The LEFT JOIN with ISNULL keeps articles without a product group and shows an empty
			// name for them; Artikelcode is trimmed on both sides.
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT a.ID, a.Artikelnummer, a.MatchCode, a.Bezeichnung, LTRIM(RTRIM(a.Artikelcode)) AS Artikelcode, a.Aktiv, a.Gelöscht, a.EinzelstueckVerwaltung, " +
				"ISNULL(wg.Bezeichnung, '') AS Warengruppe " +
				"FROM $ARTIKEL$ a LEFT JOIN $KONSTANTEN$ wg ON a.Warengruppe = wg.ID");
		}
	}
}
