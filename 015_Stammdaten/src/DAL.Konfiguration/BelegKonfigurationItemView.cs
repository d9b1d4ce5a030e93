using System;

namespace DAL.Konfiguration
{
	/// <summary>
	/// Die Belegeinstellung einer Belegart (Angebot, Lieferschein, Rechnung, ...): im Wert an der Stelle
	/// jedes Schalters (BelegKonfigId) 'J' oder 'N', an der Stelle 0 die Zahl der Leerzeilen zwischen den Positionen.
	/// </summary>
	public class BelegKonfigurationItemView : KonfigurationItemView
	{
		public BelegKonfigurationItemView(KonfigurationItemView Konfiguration) : base(Konfiguration)
		{
		}

		public bool this[BelegKonfigId Schalter]
		{
			get { return Gesetzt(Wert, Schalter); }
		}

		public int LeerzeilenZwischenPositionen
		{
			get
			{
				if(Wert.Length == 0 || !Char.IsDigit(Wert[0]))
					return 0;
				return Wert[0] - '0';
			}
		}

		// Steht an der Stelle des Schalters 'J' (oder 'Y')?
		internal static bool Gesetzt(string Wert, BelegKonfigId Schalter)
		{
			int Stelle = (int)Schalter;
			if(Stelle >= Wert.Length)
				return false;
			char c = Wert[Stelle];
			return c == 'J' || c == 'j' || c == 'Y' || c == 'y';
		}
	}
}
