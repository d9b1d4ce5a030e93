using System;

namespace DAL.Konstante
{
	/// <summary>
	/// Die Wareneingangskonten einer Wareneinkaufskontokonstante je Kontogruppe
	/// (Index: die Gruppenkonstante, ihr Wert ist die Stelle, siehe Gruppenwerte).
	/// </summary>
	public class WareneingangskontoView
	{
		private readonly Gruppenwerte _Werte;

		public WareneingangskontoView(KonstanteItemView Wareneinkaufskonto)
		{
			_Werte = new Gruppenwerte(Wareneinkaufskonto);
		}

		public int this[KonstanteItemView Kontogruppe]
		{
			get { return (int)_Werte.Zahl(Kontogruppe == null ? "" : Kontogruppe.Wert); }
		}
	}
}
