using System;

namespace DAL.Konstante
{
	/// <summary>
	/// Die Erlöskonten einer Erlöskontokonstante je Erlöskontogruppe
	/// (Index: Wert der Erlöskontogruppe, siehe Gruppenwerte).
	/// </summary>
	public class ErlöskontoView
	{
		private readonly Gruppenwerte _Werte;

		public ErlöskontoView(KonstanteItemView Erlöskonto)
		{
			_Werte = new Gruppenwerte(Erlöskonto);
		}

		public int this[string Erlöskontogruppe]
		{
			get { return (int)_Werte.Zahl(Erlöskontogruppe); }
		}
	}
}
