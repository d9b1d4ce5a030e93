/*
 * List of a representative's commissions. The given adapter supplies the rows, and each is wrapped
 * as a VertreterprovisionItemView. The adapter maps the enum's single key to the Artikelnummer
 * column.
 */
using System;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Vertreterprovision.DBAL;

namespace DAL.Vertreterprovision
{
	public enum VertreterprovisionViewListSortColumns { Artikelnummer };

	/// <summary>
	/// Die Vertreterprovisionen eines Vertreters, nach Artikelnummer sortiert.
	/// </summary>
	public class VertreterprovisionViewList : DALItemViewList
	{
		public VertreterprovisionViewList(VertreterprovisionViewDataAdapter DataAdapter)
			: base(new DALItemViewReader(DataAdapter), typeof(VertreterprovisionItemView))
		{
		}
	}
}
