/*
 * Builds the query for a customer's list of sales conditions, one row per condition with its
 * article number. FetchDir only changes which customer number the WHERE clause compares with: the
 * given number, or, via a subquery, the nearest higher or lower number among customers that have
 * conditions. This lets the caller page from one such customer to the next.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Verkaufskondition.DBAL
{
	/// <summary>
	/// Liest die Verkaufskonditionen ($VERKAUFSKONDITIONEN$) des Kunden mit der Nummer (curr), des nächsten (next) oder des
	/// vorigen (prev) Kunden, der Verkaufskonditionen hat.
	/// </summary>
	public class VerkaufskonditionViewDataAdapter : DALItemViewDataAdapter
	{
		public VerkaufskonditionViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, int Kundennummer, FetchDirection FetchDir)
			: base(DbConnection, Tabellennamen.Verkaufskonditionen, Sortierung())
		{
			string Nummer;
			switch(FetchDir)
			{
				case FetchDirection.next:
					// Takes the smallest number above @Nummer. With conditions for customers 100,
					// 120 and 150 and @Nummer 110, this yields 120. With no higher customer, the
					// subquery is NULL, the comparison matches nothing, and the list is empty.
					Nummer = "(SELECT MIN(ad2.Nummer) FROM $VERKAUFSKONDITIONEN$ vk2 JOIN $ADRESSEN$ ad2 ON vk2.KundenID = ad2.ID WHERE ad2.Nummer > @Nummer)";
					break;
				case FetchDirection.prev:
					Nummer = "(SELECT MAX(ad2.Nummer) FROM $VERKAUFSKONDITIONEN$ vk2 JOIN $ADRESSEN$ ad2 ON vk2.KundenID = ad2.ID WHERE ad2.Nummer < @Nummer)";
					break;
				default:
					Nummer = "@Nummer";
					break;
			}
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT vk.ID, ISNULL(a.Artikelnummer, '') AS Artikelnummer FROM $VERKAUFSKONDITIONEN$ vk " +
				"JOIN $ADRESSEN$ ad ON vk.KundenID = ad.ID LEFT JOIN $ARTIKEL$ a ON vk.ArtikelID = a.ID " +
				"WHERE ad.Nummer = " + Nummer);
			// One parameter serves all three query forms, either as the customer number itself or
			// as the bound for the subquery.
			da.SelectCommand.Parameters.Add(new SqlParameter("@Nummer", Kundennummer));
		}

		private static SortedList Sortierung()
		{
			SortedList SortColumns = new SortedList();
			SortColumns.Add(VerkaufskonditionViewListSortColumns.Artikelnummer, "Artikelnummer");
			return SortColumns;
		}
	}
}
