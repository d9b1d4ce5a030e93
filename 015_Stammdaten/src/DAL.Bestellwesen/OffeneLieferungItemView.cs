using System;
using System.Data;
using DAL.Common;
using DAL.Artikel;

namespace DAL.Bestellwesen
{
	/// <summary>
	/// Eine noch offene Lieferung: die bestellte, noch nicht gelieferte Menge eines Artikels bei einem
	/// Lieferanten (Zuname, Vorname, Lieferantennummer) mit Liefertermin, dazu Bestand, Höchstbestand,
	/// Auftragsmenge und die schon bestellte Menge (InBeMenge) des Artikels
	/// (Liste: DAL.Bestellwesen.Reports.OffeneLieferungenReport).
	/// </summary>
	public class OffeneLieferungItemView : DALItemView
	{
		public readonly DateTime Lieferdatum;
		public readonly int Lieferantennummer;
		public readonly string Zuname;
		public readonly string Vorname;
		public readonly string Artikelnummer;
		public readonly string Bezeichnung;
		public readonly string Mengeneinheit;
		public readonly double OffeneMenge;
		public readonly double Höchstbestand;
		public readonly double Auftragsmenge;
		public readonly double Einkaufspreis;
		public readonly double Bestand;
		public readonly double InBeMenge;

		public OffeneLieferungItemView(DataRow dr) : base(dr)
		{
			Lieferdatum = (DateTime)dr["Lieferdatum"];
			Lieferantennummer = (int)dr["Lieferantennummer"];
			Zuname = (string)dr["Zuname"];
			Vorname = (string)dr["Vorname"];
			Artikelnummer = ArtikelnummerConverter.ToView((string)dr["Artikelnummer"]);
			Bezeichnung = (string)dr["Bezeichnung"];
			Mengeneinheit = (string)dr["Mengeneinheit"];
			OffeneMenge = (double)dr["OffeneMenge"];
			Höchstbestand = (double)dr["Höchstbestand"];
			Auftragsmenge = (double)dr["Auftragsmenge"];
			Einkaufspreis = (double)dr["Einkaufspreis"];
			Bestand = (double)dr["Bestand"];
			InBeMenge = (double)dr["InBeMenge"];
		}
	}

	/// <summary>
	/// Die Auswahl der offenen Lieferungen: Liefertermine von DatumVon bis DatumBis, sortiert nach Sortierkriterium.
	/// </summary>
	public struct OffeneLieferungRestrictions
	{
		public DateTime DatumVon;
		public DateTime DatumBis;
		public string Sortierkriterium;
	}
}
