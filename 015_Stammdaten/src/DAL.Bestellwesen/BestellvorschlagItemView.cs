using System;
using System.Data;
using DAL.Common;
using DAL.Artikel;

namespace DAL.Bestellwesen
{
	/// <summary>
	/// Ein Bestellvorschlag ($BESTELLVORSCHLAG$): die vorgeschlagene Bestellmenge eines Artikels beim Lieferanten
	/// (Nummer, Zuname, Vorname) mit Höchstbestand, Bestand, Auftragsmenge (Auf_Menge), schon bestellter Menge
	/// (InBeMenge) und dem Einkaufspreis mit seiner Währung; Mengeneinheit ist die Verrechnungsmengeneinheit.
	/// </summary>
	public class BestellvorschlagItemView : DALItemView
	{
		public readonly int Nummer;
		public readonly int LieferantNummer;
		public readonly string Lieferant_Zuname;
		public readonly string Lieferant_Vorname;
		public readonly string Artikelnummer;
		public readonly string Bezeichnung;
		public readonly string Mengeneinheit;
		public readonly double Vorschlagsmenge;
		public readonly double Höchstbestand;
		public readonly double Bestand;
		public readonly double Auf_Menge;
		public readonly double InBeMenge;
		public readonly double Einkaufspreis;
		public readonly string Währung;

		public BestellvorschlagItemView(DataRow dr) : base(dr)
		{
			Nummer = (int)dr["Nummer"];
			LieferantNummer = (int)dr["LieferantNummer"];
			Lieferant_Zuname = (string)dr["Lieferant_Zuname"];
			Lieferant_Vorname = (string)dr["Lieferant_Vorname"];
			Artikelnummer = ArtikelnummerConverter.ToView((string)dr["Artikelnummer"]);
			Bezeichnung = (string)dr["Bezeichnung"];
			Mengeneinheit = (string)dr["Mengeneinheit"];
			Vorschlagsmenge = (double)dr["Vorschlagsmenge"];
			Höchstbestand = (double)dr["Höchstbestand"];
			Bestand = (double)dr["Bestand"];
			Auf_Menge = (double)dr["Auf_Menge"];
			InBeMenge = (double)dr["InBeMenge"];
			Einkaufspreis = (double)dr["Einkaufspreis"];
			Währung = (string)dr["Währung"];
		}

		// Der Einkaufspreis mit der Währung, z.B. "12,50 EUR"
		public string EinkaufspreisMitWährung
		{
			get { return (Einkaufspreis.ToString("#,##0.00") + " " + Währung).Trim(); }
		}
	}
}
