/*
 * Builds the adapter for a firm's invoice addresses, putting the firm's real table names in place
 * of the placeholders in its select text.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Rechnungsanschrift.DBAL
{
	/// <summary>
	/// Liest die Rechnungsanschriften der Firma ($RECHNUNGSANSCHRIFTEN$); die Listen zeigen die eines Kunden.
	/// </summary>
	public class RechnungsanschriftViewDataAdapter : DALItemViewDataAdapter
	{
		public RechnungsanschriftViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.Rechnungsanschriften, Sortierung())
		{
			// The LEFT JOIN keeps rows whose AnschriftID matches no address, and for those rows
			// Anschriftnummer is DBNull.
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT r.ID, r.KundenID, r.AnschriftID, r.Zuname, r.Vorname, r.PLZ, r.Ort, a.Nummer AS Anschriftnummer"
				+ " FROM $RECHNUNGSANSCHRIFTEN$ r LEFT JOIN $ADRESSEN$ a ON a.ID = r.AnschriftID");
		}

		/// <summary>
		/// There is one sort key, Zuname, which orders by surname and then by first name.
		/// </summary>
		private static SortedList Sortierung()
		{
			SortedList SortColumns = new SortedList();
			SortColumns.Add(RechnungsanschriftViewListSortColumns.Zuname, "Zuname, Vorname");
			return SortColumns;
		}
	}
}
