using System;
using System.Globalization;

namespace DAL.Konstante
{
	/// <summary>
	/// Werte einer Konstante je Gruppe: der Wert der Konstante ist eine Liste, durch Leerzeichen getrennt
	/// (z.B. Umsatzsteuerschlüssel "20 0 0", Erlöskonto "4000 4100 4200"); der Wert der Gruppenkonstante
	/// (Umsatzsteuergruppe, Erlös-/Wareneinkaufskontogruppe) ist die Stelle in der Liste, ab 1.
	/// Zu einer unbekannten Stelle gilt der erste Wert.
	/// </summary>
	internal class Gruppenwerte
	{
		private readonly string[] _Werte;

		internal Gruppenwerte(KonstanteItemView Konstante)
		{
			_Werte = Konstante.Wert.Trim().Split(new char[] { ' ', '\t', ';' }, StringSplitOptions.RemoveEmptyEntries);
		}

		internal string this[string Gruppe]
		{
			get
			{
				if(_Werte.Length == 0)
					return "";
				int Stelle;
				if(!int.TryParse(Gruppe == null ? "" : Gruppe.Trim(), out Stelle) || Stelle < 1 || Stelle > _Werte.Length)
					Stelle = 1;
				return _Werte[Stelle - 1];
			}
		}

		internal double Zahl(string Gruppe)
		{
			double z;
			if(double.TryParse(this[Gruppe].Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out z))
				return z;
			return 0;
		}
	}
}
