using System;
using System.Data;

namespace DAL.Common
{
	/// <summary>
	/// Schreibgeschützte Sicht auf einen Datensatz, erkannt an seiner ID.
	/// </summary>
	public class DALItemView
	{
		public readonly Guid ID;

		protected DALItemView(Guid ID)
		{
			this.ID = ID;
		}

		protected DALItemView(DataRow dr)
		{
			ID = (Guid)dr["ID"];
		}

		public override bool Equals(object obj)
		{
			DALItemView v = obj as DALItemView;
			return v != null && v.GetType() == GetType() && v.ID == ID;
		}

		public override int GetHashCode()
		{
			return ID.GetHashCode();
		}
	}
}
