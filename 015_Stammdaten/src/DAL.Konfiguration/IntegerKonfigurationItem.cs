using System;

namespace DAL.Konfiguration
{
	/// <summary>
	/// Eine Programmeinstellung mit einer Zahl als Wert (z.B. die letzte vergebene Belegnummer).
	/// </summary>
	public class IntegerKonfigurationItem
	{
		private readonly KonfigurationItem _Item;

		public IntegerKonfigurationItem(KonfigurationItem Item)
		{
			_Item = Item;
		}

		public int Value
		{
			get { return Convert.ToInt32(_Item.Wert); }
			set { _Item.Wert = value.ToString(); }
		}
	}
}
