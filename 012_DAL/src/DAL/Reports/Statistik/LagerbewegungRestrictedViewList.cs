/*
 * Exposes the restricted stock-movement adapter as a report list: a reader wraps the adapter, and
 * the list's items are typed as movement item views.
 */
using DBAL.SQL.Client;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Statistik.Reports
{
	public class LagerbewegungRestrictedViewList : DALItemViewList
	{
		#region public methods
		public LagerbewegungRestrictedViewList(LagerbewegungRestrictedViewDataAdapter da) : base((IDALItemViewReader)new DALItemViewReader(da) , 
			typeof(DAL.Lagerbuchhaltung.LagerbewegungItemView))
		{
			Description = @"Lagerbewegungen - nur gewählte Einträge";
		}
		#endregion
	}
}
