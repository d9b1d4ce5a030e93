/*
 * Selects the purchase conditions of one supplier by number, or of the nearest supplier above or
 * below that number that has conditions. It returns each condition's ID and article number.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Einkaufskondition.DBAL
{
	/// <summary>
	/// Liest die Einkaufskonditionen ($EINKAUFSKONDITIONEN$) des Lieferanten mit der Nummer (curr), des nächsten (next) oder des
	/// vorigen (prev) Lieferanten, der Einkaufskonditionen hat.
	/// </summary>
	public class EinkaufskonditionViewDataAdapter : DALItemViewDataAdapter
	{
		public EinkaufskonditionViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, int Lieferantennummer, FetchDirection FetchDir)
			: base(DbConnection, Tabellennamen.Einkaufskonditionen, Sortierung())
		{
			string Nummer;
			// Suppose suppliers 10, 20 and 40 have conditions and Lieferantennummer is 25. Then
			// next picks MIN above 25 = 40 and prev picks MAX below 25 = 20. If there is none, the
			// subquery yields NULL, "= NULL" matches no row, and the list is empty.
			switch(FetchDir)
			{
				case FetchDirection.next:
					Nummer = "(SELECT MIN(ad2.Nummer) FROM $EINKAUFSKONDITIONEN$ ek2 JOIN $ADRESSEN$ ad2 ON ek2.LieferantID = ad2.ID WHERE ad2.Nummer > @Nummer)";
					break;
				case FetchDirection.prev:
					Nummer = "(SELECT MAX(ad2.Nummer) FROM $EINKAUFSKONDITIONEN$ ek2 JOIN $ADRESSEN$ ad2 ON ek2.LieferantID = ad2.ID WHERE ad2.Nummer < @Nummer)";
					break;
				default:
					Nummer = "@Nummer";
					break;
			}
			// The LEFT JOIN with ISNULL keeps conditions without an article and gives them an
			// empty article number.
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT ek.ID, ISNULL(a.Artikelnummer, '') AS Artikelnummer FROM $EINKAUFSKONDITIONEN$ ek " +
				"JOIN $ADRESSEN$ ad ON ek.LieferantID = ad.ID LEFT JOIN $ARTIKEL$ a ON ek.ArtikelID = a.ID " +
				"WHERE ad.Nummer = " + Nummer);
			// One parameter serves both the direct comparison and the subqueries of next and prev.
			da.SelectCommand.Parameters.Add(new SqlParameter("@Nummer", Lieferantennummer));
		}

		private static SortedList Sortierung()
		{
			SortedList SortColumns = new SortedList();
			SortColumns.Add(EinkaufskonditionViewListSortColumns.Artikelnummer, "Artikelnummer");
			return SortColumns;
		}
	}
}
