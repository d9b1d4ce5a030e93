using System;
using System.Data;
using DAL.Common;

namespace DAL.Verkaufskondition
{
	/// <summary>
	/// Eine Zeile der Liste der Verkaufskonditionen eines Kunden ($VERKAUFSKONDITIONEN$).
	/// </summary>
	public class VerkaufskonditionItemView : DALItemView
	{
		public VerkaufskonditionItemView(DataRow dr) : base(dr)
		{
		}
	}
}
