using System;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Aktivität.DBAL;

namespace DAL.Aktivität
{
	#region enum
	public enum AktivitätViewListSortColumns { Termin };
	#endregion

	/// <summary>
	/// Die Aktivitäten, die der AktivitätViewDataAdapter ausgewählt hat.
	/// </summary>
	public class AktivitätViewList : DALItemViewList
	{
		public AktivitätViewList(AktivitätViewDataAdapter DataAdapter)
			: base(new DALItemViewReader(DataAdapter), typeof(AktivitätItemView))
		{
		}
	}
}
