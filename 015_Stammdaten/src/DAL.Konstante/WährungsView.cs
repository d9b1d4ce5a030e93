using System;
using System.Collections;
using System.Globalization;

namespace DAL.Konstante
{
	/// <summary>
	/// Ein Währungskurs, wie er im Wert einer Währungskonstante (und in den Spalten "Währungskurs"
	/// von Aufträgen und Lagerbewegungen) steht: Paare aus Währungszeichen und Kurs, durch Leerzeichen
	/// getrennt, z.B. "EUR 1" oder "USD 1,085 EUR 0,9217".
	/// Die erste Währung ist die Hauptwährung des Belegs, ihr Kurs der Kurs zur Hauswährung;
	/// die Kurse der weiteren Währungen rechnen einen Betrag der Hauptwährung in diese Währung um.
	/// </summary>
	public class WährungsView
	{
		public readonly ArrayList Währungen = new ArrayList();
		public readonly ArrayList Umrechnungskurse = new ArrayList();

		public WährungsView(string Währungskurs)
		{
			string Währung = null;
			foreach(string Teil in (Währungskurs == null ? "" : Währungskurs).Split(' ', '\t', ';', '\r', '\n'))
			{
				if(Teil == "")
					continue;
				double Kurs;
				if(Währung != null && double.TryParse(Teil.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out Kurs))
				{
					Währungen.Add(Währung);
					Umrechnungskurse.Add(Kurs);
					Währung = null;
					continue;
				}
				// Ein Währungszeichen ohne Kurs hat den Kurs 1
				if(Währung != null)
				{
					Währungen.Add(Währung);
					Umrechnungskurse.Add(1.0);
				}
				Währung = Teil;
			}
			if(Währung != null)
			{
				Währungen.Add(Währung);
				Umrechnungskurse.Add(1.0);
			}
		}

		public WährungsView(KonstanteItemView Währung) : this(Währung.Wert)
		{
		}

		public string Hauptwährung
		{
			get { return Währungen.Count > 0 ? (string)Währungen[0] : ""; }
		}

		// Rechnet einen Betrag der Hauptwährung in die Währung um; ist sie nicht im Kurs, bleibt der Betrag
		public double Umrechnen(double Betrag, string Währung)
		{
			int Index = Währungen.IndexOf(Währung == null ? "" : Währung.Trim());
			if(Index <= 0)
				return Betrag;
			return Betrag * (double)Umrechnungskurse[Index];
		}
	}
}
