using System;
using System.Data;
using DAL.Common;

namespace DAL.Einkaufskondition
{
	/// <summary>
	/// Eine Zeile der Liste der Einkaufskonditionen eines Lieferanten ($EINKAUFSKONDITIONEN$).
	/// </summary>
	public class EinkaufskonditionItemView : DALItemView
	{
		public EinkaufskonditionItemView(DataRow dr) : base(dr)
		{
		}
	}
}
