/*
 * Builds the query for a representative's list of commissions, one row per commission with its
 * article number. FetchDir decides whether the WHERE clause compares with the given representative
 * number or, via a subquery, with the nearest higher or lower number among representatives that
 * have commissions. This supports stepping through those representatives in number order.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Vertreterprovision.DBAL
{
	/// <summary>
	/// Liest die Vertreterprovisionen ($VERTRETERPROVISIONEN$) des Vertreters mit der Nummer (curr), des nächsten (next) oder des
	/// vorigen (prev) Vertreters, der Vertreterprovisionen hat.
	/// </summary>
	public class VertreterprovisionViewDataAdapter : DALItemViewDataAdapter
	{
		public VertreterprovisionViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, int Vertreternummer, FetchDirection FetchDir)
			: base(DbConnection, Tabellennamen.Vertreterprovisionen, Sortierung())
		{
			string Nummer;
			switch(FetchDir)
			{
				case FetchDirection.next:
					// Takes the smallest number above @Nummer. With commissions for
					// representatives 3, 7 and 9 and @Nummer 4, this yields 7. With no higher
					// representative, the subquery is NULL and no row matches.
					Nummer = "(SELECT MIN(ad2.Nummer) FROM $VERTRETERPROVISIONEN$ vp2 JOIN $ADRESSEN$ ad2 ON vp2.VertreterID = ad2.ID WHERE ad2.Nummer > @Nummer)";
					break;
				case FetchDirection.prev:
					Nummer = "(SELECT MAX(ad2.Nummer) FROM $VERTRETERPROVISIONEN$ vp2 JOIN $ADRESSEN$ ad2 ON vp2.VertreterID = ad2.ID WHERE ad2.Nummer < @Nummer)";
					break;
				default:
					Nummer = "@Nummer";
					break;
			}
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT vp.ID, ISNULL(a.Artikelnummer, '') AS Artikelnummer FROM $VERTRETERPROVISIONEN$ vp " +
				"JOIN $ADRESSEN$ ad ON vp.VertreterID = ad.ID LEFT JOIN $ARTIKEL$ a ON vp.ArtikelID = a.ID " +
				"WHERE ad.Nummer = " + Nummer);
			// The parameter is either the compared number or the bound of the subquery, depending
			// on FetchDir.
			da.SelectCommand.Parameters.Add(new SqlParameter("@Nummer", Vertreternummer));
		}

		private static SortedList Sortierung()
		{
			SortedList SortColumns = new SortedList();
			SortColumns.Add(VertreterprovisionViewListSortColumns.Artikelnummer, "Artikelnummer");
			return SortColumns;
		}
	}
}
