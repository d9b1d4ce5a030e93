using System;

namespace DAL.Konstante
{
	/// <summary>
	/// Eine Preisliste mit ihrer Währung: der Wert der Preislistenkonstante nennt die Bezeichnung
	/// der Währungskonstante (z.B. "EUR"). Ohne (gefundene) Währung gilt die erste Währung der Firma.
	/// </summary>
	public class PreislistenKonstanteView
	{
		public readonly KonstanteItemView Währung;

		public PreislistenKonstanteView(KonstanteItemView Preisliste, KonstanteViewList Währungen)
		{
			string Zeichen = Preisliste == null ? "" : Preisliste.Wert.Trim();
			Währung = Währungen.Count > 0 ? Währungen[0] : KonstanteItemView.Leer;
			foreach(KonstanteItemView w in Währungen)
			{
				if(Zeichen != "" && string.Compare(w.Bezeichnung.Trim(), Zeichen, true) == 0)
				{
					Währung = w;
					break;
				}
			}
		}
	}
}
