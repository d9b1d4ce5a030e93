/*
 * List of a customer's sales conditions. The given adapter reads the rows, and each becomes a
 * VerkaufskonditionItemView. The enum names the only sort key, which the adapter maps to
 * Artikelnummer.
 */
using System;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Verkaufskondition.DBAL;

namespace DAL.Verkaufskondition
{
	public enum VerkaufskonditionViewListSortColumns { Artikelnummer };

	/// <summary>
	/// Die Verkaufskonditionen eines Kunden, nach Artikelnummer sortiert.
	/// </summary>
	public class VerkaufskonditionViewList : DALItemViewList
	{
		public VerkaufskonditionViewList(VerkaufskonditionViewDataAdapter DataAdapter)
			: base(new DALItemViewReader(DataAdapter), typeof(VerkaufskonditionItemView))
		{
		}
	}
}
