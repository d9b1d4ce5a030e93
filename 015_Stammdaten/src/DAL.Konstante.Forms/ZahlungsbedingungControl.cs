using System;
using System.Windows.Forms;

namespace DAL.Konstante.Forms
{
	/// <summary>
	/// Zeigt eine Zahlungsbedingung als Text (z.B. "14 Tage Skonto 2%, 30 Tage netto").
	/// ZahlungsbedingungChanged folgt der Auswahl einer ComboBoxKonstante der Zahlungsbedingungen.
	/// </summary>
	public class ZahlungsbedingungControl : Label
	{
		private KonstanteItemView _Zahlungsbedingung = null;

		public KonstanteItemView Zahlungsbedingung
		{
			get { return _Zahlungsbedingung; }
			set
			{
				_Zahlungsbedingung = value;
				if(value == null || value == KonstanteItemView.Leer)
					Text = "keine Angabe";
				else
					Text = new ZahlungsbedingungItemView(value).ToString();
			}
		}

		public void ZahlungsbedingungChanged(object sender, EventArgs e)
		{
			ComboBoxKonstante ComboBox = sender as ComboBoxKonstante;
			if(ComboBox != null)
				Zahlungsbedingung = ComboBox.SelectedKonstante;
		}
	}
}
