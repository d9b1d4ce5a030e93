/*
 * Turns one order position, with the data of its order, customer and article, into one line of a
 * semicolon-separated export, and Kopf() supplies the matching header line. ToString() collects
 * the public fields into an array in the header's column order. It passes most text fields through
 * Text so that no separator or line break inside a value can split the line, then joins the array
 * with ';'. Kopf and the array in ToString must list the same 45 columns in the same order, so
 * adding a field means changing both.
 */
using System;
using System.Text;

namespace DAL.Statistik
{
	/// <summary>
	/// Ein Satz des Statistik-Exports (DAL.Statistik.Forms.CSVExportControl): eine Auftragsposition mit den Daten
	/// ihres Auftrags, Kunden und Artikels. Kopf() ist die Kopfzeile der CSV-Datei, ToString() die Zeile des Satzes;
	/// die Spalten stehen in der Reihenfolge der Felder, durch ';' getrennt.
	/// </summary>
	public class Statistik
	{
		#region Felder
		public string LKZ = "";
		public string Firma = "";
		public string RA_Code = "";
		public int Verwaltungsnummer;
		public int Positionsnummer;
		public string Textart = "";
		public int Textnummer;
		public string Artikelnummer = "";
		public string Lagerartikel = "";
		public double Bestellmenge;
		public double Menge;
		public double RueckstandsMenge;
		public double Preis;
		public double Verrechnungsmenge;
		public int Preiscode;
		public double Konditionenrabatt;
		public double Sonderrabatt;
		public int Vertreter1;
		public int Vertreter2;
		public double Provision;
		public string VerrechnungsmengeEinheit = "";
		public double UstKennzeichen;
		public int Erloeskonto;
		public int Warengruppe;
		public double Positionswert;
		public double MwstBetrag;
		public string Artikelbezeichnung = "";
		public string RabattKennzeichen = "";
		public int Nachkommastellen;
		public string Rueckstand = "";
		public string Adressart = "";
		public int Adressnummer;
		public string Landcode = "";
		public int Kundengruppe;
		public int Verkaufsgebiet;
		public double Einstandspreis;
		public int Rechnungsnummer;
		public DateTime Rechnungsdatum;
		public int WKZ;
		public float Waehrungskurs;
		public double Auftragswert;
		public double Auftragsrabatt;
		public string Rechnungsart = "";
		public int Lieferantnummer;
		public string Bearbeiter = "";
		#endregion

		/// <summary>
		/// Separator between columns. Text also replaces it inside values with a space, so a value
		/// containing ';' cannot shift the following columns.
		/// </summary>
		private const string Trennzeichen = ";";

		/// <summary>
		/// Die Kopfzeile: die Namen der Spalten
		/// </summary>
		public static string Kopf()
		{
			// Contains 45 names, one for each entry of the array in ToString, with no separator at
			// the end.
			return "LKZ;Firma;RA_Code;Verwaltungsnummer;Positionsnummer;Textart;Textnummer;Artikelnummer;Lagerartikel;"
				+ "Bestellmenge;Menge;RueckstandsMenge;Preis;Verrechnungsmenge;Preiscode;Konditionenrabatt;Sonderrabatt;"
				+ "Vertreter1;Vertreter2;Provision;VerrechnungsmengeEinheit;UstKennzeichen;Erloeskonto;Warengruppe;Positionswert;"
				+ "MwstBetrag;Artikelbezeichnung;RabattKennzeichen;Nachkommastellen;Rueckstand;Adressart;Adressnummer;Landcode;"
				+ "Kundengruppe;Verkaufsgebiet;Einstandspreis;Rechnungsnummer;Rechnungsdatum;WKZ;Waehrungskurs;Auftragswert;"
				+ "Auftragsrabatt;Rechnungsart;Lieferantnummer;Bearbeiter";
		}

		/// <summary>
		/// Die Zeile des Satzes. Texte verlieren Trennzeichen und Zeilenumbrüche, damit der Satz eine Zeile bleibt.
		/// </summary>
		public override string ToString()
		{
			// Numbers are boxed and written through their own ToString, so decimal separators
			// follow the current culture. The date is written with two-digit day and month and a
			// four-digit year, independent of culture.
			object[] Spalten = new object[] { Text(LKZ), Text(Firma), Text(RA_Code), Verwaltungsnummer, Positionsnummer, Text(Textart), Textnummer,
				Text(Artikelnummer), Lagerartikel, Bestellmenge, Menge, RueckstandsMenge, Preis, Verrechnungsmenge, Preiscode, Konditionenrabatt,
				Sonderrabatt, Vertreter1, Vertreter2, Provision, Text(VerrechnungsmengeEinheit), UstKennzeichen, Erloeskonto, Warengruppe,
				Positionswert, MwstBetrag, Text(Artikelbezeichnung), RabattKennzeichen, Nachkommastellen, Rueckstand, Text(Adressart), Adressnummer,
				Text(Landcode), Kundengruppe, Verkaufsgebiet, Einstandspreis, Rechnungsnummer, Rechnungsdatum.ToString("dd.MM.yyyy"), WKZ,
				Waehrungskurs, Auftragswert, Auftragsrabatt, Text(Rechnungsart), Lieferantnummer, Text(Bearbeiter) };

			StringBuilder Zeile = new StringBuilder();
			// The separator is written before every column except the first, so 45 columns give 44
			// separators and the line neither starts nor ends with ';'.
			for(int i = 0; i < Spalten.Length; i++)
			{
				if(i > 0)
					Zeile.Append(Trennzeichen);
				Zeile.Append(Spalten[i]);
			}
			return Zeile.ToString();
		}

		/// <summary>
		/// A null value becomes an empty column. "\r\n" is replaced before the single '\r' and
		/// '\n', so a Windows line break becomes one space, not two.
		/// </summary>
		private static string Text(string Wert)
		{
			if(Wert == null)
				return "";
			return Wert.Replace(Trennzeichen, " ").Replace("\r\n", " ").Replace("\n", " ").Replace("\r", " ");
		}
	}
}
