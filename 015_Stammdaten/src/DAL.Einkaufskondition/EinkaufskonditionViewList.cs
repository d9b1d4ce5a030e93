/*
 * Lists one supplier's purchase conditions by reading through the given adapter, with
 * EinkaufskonditionItemView as the item type.
 */
using System;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Einkaufskondition.DBAL;

namespace DAL.Einkaufskondition
{
	/// <summary>
	/// Its single value keys the adapter's sort map to Artikelnummer.
	/// </summary>
	public enum EinkaufskonditionViewListSortColumns { Artikelnummer };

	/// <summary>
	/// Die Einkaufskonditionen eines Lieferanten, nach Artikelnummer sortiert.
	/// </summary>
	public class EinkaufskonditionViewList : DALItemViewList
	{
		public EinkaufskonditionViewList(EinkaufskonditionViewDataAdapter DataAdapter)
			: base(new DALItemViewReader(DataAdapter), typeof(EinkaufskonditionItemView))
		{
		}
	}
}
