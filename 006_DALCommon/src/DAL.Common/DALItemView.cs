using System;
using System.Data;

namespace DAL.Common
{
	/// <summary>
	/// Etwas, das an seiner ID erkannt wird.
	/// </summary>
	public class DALItemBase
	{
		public readonly Guid ID;

		protected DALItemBase(Guid ID)
		{
			this.ID = ID;
		}
	}

	/// <summary>
	/// Schreibgeschützte Sicht auf einen Datensatz, erkannt an seiner ID.
	/// </summary>
	public class DALItemView : DALItemBase
	{
		protected DALItemView(Guid ID) : base(ID)
		{
		}

		protected DALItemView(DataRow dr) : base((Guid)dr["ID"])
		{
		}

		// Die Sicht ihrer Art, die auf keinen Datensatz zeigt (null, wo die Art keine hat)
		public virtual DALItemView LeereSicht
		{
			get { return null; }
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

		public static bool operator ==(DALItemView a, DALItemView b)
		{
			if((object)a == null || (object)b == null)
				return (object)a == (object)b;
			return a.ID == b.ID;
		}

		public static bool operator !=(DALItemView a, DALItemView b)
		{
			return !(a == b);
		}
	}
}
