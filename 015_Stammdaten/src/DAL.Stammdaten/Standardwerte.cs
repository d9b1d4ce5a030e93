using System;
using DAL.Konstante;
using DAL.Textbaustein;

namespace DAL.Stammdaten
{
	/// <summary>
	/// Die Vorgaben für neue Datensätze einer Firma: zu jeder Art von Konstanten die erste
	/// (mit der kleinsten Nummer), und der leere Textbaustein.
	/// Weitere Vorgaben anderer Bereiche (KeineRechnungsanschrift) kommen in eigenen Teilen der Klasse dazu.
	/// </summary>
	public partial class Standardwerte
	{
		// Kein Textbaustein: eine Position ohne Textbaustein (Spalte Textbaustein = Guid.Empty)
		public static readonly TextbausteinItemView KeinText = new TextbausteinItemView();

		private readonly Konstanten _Konstanten;

		public Standardwerte(Konstanten Konstanten)
		{
			_Konstanten = Konstanten;
		}

		// Die Vorgabe einer Art; KonstanteItemView.Leer, wenn es keine Konstante der Art gibt
		public KonstanteItemView this[KonstanteKennung Art]
		{
			get
			{
				KonstanteViewList l = _Konstanten[Art];
				if(l.Count == 0)
					return KonstanteItemView.Leer;
				return l[0];
			}
		}

		public KonstanteItemView StandardWährung
		{
			get { return this[KonstanteKennung.Waehrung]; }
		}
	}
}
