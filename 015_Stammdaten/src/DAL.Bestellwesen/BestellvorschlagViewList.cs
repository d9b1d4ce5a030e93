/*
 * Lists purchase suggestions by passing the given adapter to a DALItemViewReader, with
 * BestellvorschlagItemView as the item type.
 */
using System;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Bestellwesen.DBAL;

namespace DAL.Bestellwesen
{
	#region enum
	/// <summary>
	/// These values are the keys of the sort map that the adapter builds.
	/// </summary>
	public enum BestellvorschlagViewListSortColumns { Nummer, Lieferant };
	#endregion

	/// <summary>
	/// Die Bestellvorschläge, die der BestellvorschlagViewDataAdapter liest.
	/// </summary>
	public class BestellvorschlagViewList : DALItemViewList
	{
		public BestellvorschlagViewList(BestellvorschlagViewDataAdapter DataAdapter)
			: base((IDALItemViewReader)new DALItemViewReader(DataAdapter), typeof(BestellvorschlagItemView))
		{
		}
	}
}
