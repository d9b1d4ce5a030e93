using System;

namespace DAL.Konfiguration
{
	/// <summary>
	/// Die Schalter (BelegKonfigId) einer gelesenen Belegeinstellung (Konfiguration).
	/// Eine leere Konfiguration hat keine: das Lesen eines Schalters wirft dann eine Ausnahme.
	/// </summary>
	public class BelegKonfigurationItem
	{
		private readonly KonfigurationItem _Item;

		public BelegKonfigurationItem(KonfigurationItem Item)
		{
			_Item = Item;
		}

		public bool this[BelegKonfigId Schalter]
		{
			get { return BelegKonfigurationItemView.Gesetzt(_Item.Wert, Schalter); }
		}
	}
}
