/*
 * Lists the invoice addresses of one customer by filtering the firm-wide adapter data on KundenID.
 */
using System;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Kontakt;
using DAL.Rechnungsanschrift.DBAL;

namespace DAL.Rechnungsanschrift
{
	#region enum
	public enum RechnungsanschriftViewListSortColumns { Zuname };
	#endregion

	/// <summary>
	/// Die Rechnungsanschriften eines Kunden.
	/// </summary>
	public class RechnungsanschriftViewList : DALItemViewList
	{
		public RechnungsanschriftViewList(RechnungsanschriftViewDataAdapter DataAdapter, KontaktItemView Kunde)
			: base(Leser(DataAdapter, Kunde), typeof(RechnungsanschriftItemView))
		{
		}

		private static IDALItemViewReader Leser(RechnungsanschriftViewDataAdapter DataAdapter, KontaktItemView Kunde)
		{
			DALItemViewReader Reader = new DALItemViewReader(DataAdapter);
			// The string form of the Guid is quoted inside the filter expression, so only rows
			// whose KundenID equals this customer's ID stay visible.
			Reader.RowFilter = "KundenID = '" + Kunde.ID.ToString() + "'";
			return Reader;
		}
	}
}
