using System;
using System.Globalization;

namespace DAL.Konstante
{
	/// <summary>
	/// Eine Zahlungsbedingung: der Wert der Zahlungsbedingungskonstante nennt, durch Leerzeichen getrennt,
	/// Tage1 Prozent1 Tage2 Prozent2 Tage3, z.B. "8 3 14 2 30": 8 Tage 3% Skonto, 14 Tage 2% Skonto, 30 Tage netto.
	/// Fehlende Angaben sind 0.
	/// </summary>
	public class ZahlungsbedingungItemView
	{
		public readonly int Tage1;
		public readonly int Tage2;
		public readonly int Tage3;
		private readonly double _Prozent1;
		private readonly double _Prozent2;
		private readonly string _Bezeichnung;

		public ZahlungsbedingungItemView(KonstanteItemView Zahlungsbedingung)
		{
			_Bezeichnung = Zahlungsbedingung.Bezeichnung;
			string[] Teile = Zahlungsbedingung.Wert.Trim().Split(new char[] { ' ', '\t', ';' }, StringSplitOptions.RemoveEmptyEntries);
			Tage1 = (int)Zahl(Teile, 0);
			_Prozent1 = Zahl(Teile, 1);
			Tage2 = (int)Zahl(Teile, 2);
			_Prozent2 = Zahl(Teile, 3);
			Tage3 = (int)Zahl(Teile, 4);
		}

		private static double Zahl(string[] Teile, int Index)
		{
			double z;
			if(Index < Teile.Length && double.TryParse(Teile[Index].Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out z))
				return z;
			return 0;
		}

		// Der Text der Zahlungsbedingung mit den Wörtern der Belegsprache, z.B. "14 Tage Skonto 2%, 30 Tage netto";
		// ohne Tage die Bezeichnung der Konstante
		public string ToStringSprache(string Netto, string Skonto)
		{
			string Text = "";
			if(Tage1 > 0 && _Prozent1 != 0)
				Text += Tage1.ToString() + " " + Skonto + " " + _Prozent1.ToString("0.##") + "%";
			if(Tage2 > 0 && _Prozent2 != 0)
				Text += (Text == "" ? "" : ", ") + Tage2.ToString() + " " + Skonto + " " + _Prozent2.ToString("0.##") + "%";
			if(Tage3 > 0)
				Text += (Text == "" ? "" : ", ") + Tage3.ToString() + " " + Netto;
			return Text == "" ? _Bezeichnung : Text;
		}

		public override string ToString()
		{
			return ToStringSprache("Tage netto", "Tage Skonto");
		}
	}
}
