using System;

namespace DAL.Konstante
{
	/// <summary>
	/// Die Umsatzsteuersätze (in Prozent) eines Umsatzsteuerschlüssels je Umsatzsteuergruppe
	/// (Index: Wert der Umsatzsteuergruppe, siehe Gruppenwerte).
	/// </summary>
	public class UmsatzsteuerschlüsselView
	{
		private readonly Gruppenwerte _Werte;

		public UmsatzsteuerschlüsselView(KonstanteItemView Umsatzsteuerschlüssel)
		{
			_Werte = new Gruppenwerte(Umsatzsteuerschlüssel);
		}

		public double this[string Umsatzsteuergruppe]
		{
			get { return _Werte.Zahl(Umsatzsteuergruppe); }
		}
	}
}
