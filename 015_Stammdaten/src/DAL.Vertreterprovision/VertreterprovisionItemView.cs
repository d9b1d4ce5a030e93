using System;
using System.Data;
using DAL.Common;

namespace DAL.Vertreterprovision
{
	/// <summary>
	/// Eine Zeile der Liste der Vertreterprovisionen eines Vertreters ($VERTRETERPROVISIONEN$).
	/// </summary>
	public class VertreterprovisionItemView : DALItemView
	{
		public VertreterprovisionItemView(DataRow dr) : base(dr)
		{
		}
	}
}
