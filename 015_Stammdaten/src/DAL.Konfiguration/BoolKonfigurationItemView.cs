using System;

namespace DAL.Konfiguration
{
	/// <summary>
	/// Eine Einstellung, die ein- oder ausgeschaltet ist: Wert 'J' (oder 'Y') ist ein.
	/// </summary>
	public class BoolKonfigurationItemView : KonfigurationItemView
	{
		public BoolKonfigurationItemView(KonfigurationItemView Konfiguration) : base(Konfiguration)
		{
		}

		public bool Value
		{
			get
			{
				if(Wert.Length == 0)
					return false;
				char c = Wert[0];
				return c == 'J' || c == 'j' || c == 'Y' || c == 'y';
			}
		}
	}
}
