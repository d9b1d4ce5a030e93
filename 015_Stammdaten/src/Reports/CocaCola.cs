using System;
using System.Collections;
using System.Data;
using DAL.Artikel;
using DAL.Firmendaten;
using DAL.Stammdaten;
using DAL.Statistik.DBAL;
using DAL.Statistik.Reports;

namespace Reports
{
	/// <summary>
	/// Die Einschränkungen des Exports der Artikelstatistik (DAL.Statistik.Forms.CocaColaStatistik): die der
	/// Artikelstatistik (ArtikelReportRestrictions) und die Statistik (ID einer Konstante 'STATISTIK'), für die exportiert wird.
	/// </summary>
	public struct CocaColaStatistikRestrictions
	{
		public Guid Statistik;
		public int KundeVon;
		public int KundeBis;
		public int VertreterVon;
		public int VertreterBis;
		public int BrancheVon;
		public int BrancheBis;
		public int KundengruppeVon;
		public int KundengruppeBis;
		public int VerkaufsgebietVon;
		public int VerkaufsgebietBis;
		public string Sortierkriterium;
		public DateTime DatumVon;
		public DateTime DatumBis;
		public string ArtikelVon;
		public string ArtikelBis;
		public int WarengruppeVon;
		public int WarengruppeBis;
		public string PLZVon;
		public string PLZBis;
		public string Artikelnummerliste;
		public string ArtikelnummerlisteDB;
		public bool InklAktuelleAuftraege;
		public bool WarenEmpfaenger;
	}

	/// <summary>
	/// Eine Zeile des Exports: ein Artikel (Artikelnummer wie angezeigt) bei einem Kunden (Outlet) mit der Menge im Zeitraum (laufenderMonatMenge),
	/// dazu Anschrift und Branche des Kunden, EAN, Inhalt (LiterMenge) und Einheit des Artikels und seine Packungsart.
	/// </summary>
	public class CocaColaStatistikData : ArtikelStatistikreportData
	{
		private string ort = "";
		private string adresse = "";
		private string ean = "";
		private double literMenge;
		private string einheit = "";
		private string packungsart = "";

		public string Ort
		{
			get { return ort; }
			set { ort = value; }
		}

		public string Adresse
		{
			get { return adresse; }
			set { adresse = value; }
		}

		public string EAN
		{
			get { return ean; }
			set { ean = value; }
		}

		// Der Inhalt einer Einheit des Artikels (seine Verpackungsmenge)
		public double LiterMenge
		{
			get { return literMenge; }
			set { literMenge = value; }
		}

		public string Einheit
		{
			get { return einheit; }
			set { einheit = value; }
		}

		public string Packungsart
		{
			get { return packungsart; }
			set { packungsart = value; }
		}
	}

	/// <summary>
	/// Die Daten des Exports der Artikelstatistik: die berechneten Liefermengen im Zeitraum je Kunde und Artikel
	/// (Gutschriften, Auftragsart über 10, zählen negativ), in der Reihenfolge des Sortierkriteriums; Zeilen mit der
	/// Menge 0 fallen weg.
	/// </summary>
	public class CocaCola
	{
		private ArrayList data;

		public CocaCola(FirmenDaten fd, CocaColaStatistikRestrictions Kriterien)
		{
			data = new ArrayList();
			CocaColaStatistikData zeile = null;
			string prevArtikelnummer = "";

			CocaColaSQLCommand cmd = new CocaColaSQLCommand(((FirmenStammdaten)fd).Database.ServerConnection, ((FirmenStammdaten)fd).Tabellennamen, Kriterien);
			IDataReader r = cmd.ExecuteReader();
			while (r.Read())
			{
				int Kundennummer = Convert.ToInt32(r["Kundennummer"]);
				string Artikelnummer = Convert.ToString(r["Artikelnummer"]);
				if (zeile == null || zeile.Kundennummer != Kundennummer || prevArtikelnummer != Artikelnummer)
				{
					Hinzufügen(zeile);
					zeile = new CocaColaStatistikData();
					zeile.Kundennummer = Kundennummer;
					zeile.Name = Convert.ToString(r["Vorname"]) + " " + Convert.ToString(r["Zuname"]);
					zeile.PLZBezeichnung = Convert.ToString(r["PLZ"]);
					zeile.Ort = Convert.ToString(r["Ort"]);
					zeile.Adresse = Convert.ToString(r["Strasse"]);
					zeile.Branchenummer = Convert.ToInt32(r["Branchennummer"]);
					zeile.Branchebezeichnung = Convert.ToString(r["Branchenbezeichnung"]);
					zeile.Artikelnummer = ArtikelnummerConverter.ToView(Artikelnummer);
					prevArtikelnummer = Artikelnummer;
					zeile.Artikelbezeichnung = Convert.ToString(r["Artikelbezeichnung"]);
					zeile.EAN = Convert.ToString(r["EAN"]);
					zeile.LiterMenge = Convert.ToDouble(r["Verpackungsmenge"]);
					zeile.Einheit = Convert.ToString(r["Einheit"]);
					zeile.Packungsart = Convert.ToString(r["Packungsart"]);
				}

				double menge = Convert.ToDouble(r["Liefermenge"]);
				if (Convert.ToInt32(r["Auftragsart"]) > 10 && menge > 0)
					menge *= -1;
				zeile.laufenderMonatMenge += menge;
			}
			r.Close();
			Hinzufügen(zeile);
		}

		private void Hinzufügen(CocaColaStatistikData zeile)
		{
			if (zeile != null && Math.Round(zeile.laufenderMonatMenge, 2) != 0)
				data.Add(zeile);
		}

		public ArrayList Data
		{
			get { return data; }
		}
	}
}
