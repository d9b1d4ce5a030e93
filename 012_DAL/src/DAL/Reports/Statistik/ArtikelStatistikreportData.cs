/*
 * Holds one row of the article statistics as plain get/set properties over private fields. The one
 * derived value is PLZ, the number built from the postcode text.
 */
namespace DAL.Statistik.Reports
{
	/// <summary>
	/// Eine Zeile der Artikelstatistik: die Werte der Kundenstatistik (StatistikreportData) mit Artikel und Postleitzahl
	/// des Kunden und, je Zeitraum, Menge und Wert.
	/// </summary>
	public class ArtikelStatistikreportData : StatistikreportData
	{
		private string artikelnummer;
		private string artikelbezeichnung;
		private string plzbezeichnung;
		private double lfdMonatMenge;
		private double lfdMonatWert;
		private double lfdJahrMenge;
		private double lfdJahrWert;
		private double vjVergleichMenge;
		private double vjVergleichWert;

		/// <summary>
		/// Strings start empty and amounts at zero, so unset fields never read as null.
		/// </summary>
		public ArtikelStatistikreportData()
		{
			artikelnummer = "";
			artikelbezeichnung = "";
			plzbezeichnung = "";
			lfdMonatMenge = 0.0;
			lfdMonatWert = 0.0;
			lfdJahrMenge = 0.0;
			lfdJahrWert = 0.0;
			vjVergleichMenge = 0.0;
			vjVergleichWert = 0.0;
		}

		public string Artikelnummer
		{
			get
			{
				return artikelnummer;
			}
			set
			{
				artikelnummer = value;
			}
		}

		public string Artikelbezeichnung
		{
			get
			{
				return artikelbezeichnung;
			}
			set
			{
				artikelbezeichnung = value;
			}
		}

		// Die Postleitzahl, wie sie in der Adresse steht
		public string PLZBezeichnung
		{
			get
			{
				return plzbezeichnung;
			}
			set
			{
				plzbezeichnung = value;
			}
		}

		// Die Postleitzahl als Zahl aus ihren Ziffern (zum Gruppieren)
		public int PLZ
		{
			// Only the digits count, read left to right: "D-12345" gives 12345, "01067" gives 1067
			// because the leading zero drops, and text without digits gives 0.
			get
			{
				int plz = 0;
				foreach(char c in plzbezeichnung)
					if(c >= '0' && c <= '9')
						plz = plz * 10 + (c - '0');
				return plz;
			}
		}

		public double laufenderMonatMenge
		{
			get
			{
				return lfdMonatMenge;
			}
			set
			{
				lfdMonatMenge = value;
			}
		}

		public double laufenderMonatWert
		{
			get
			{
				return lfdMonatWert;
			}
			set
			{
				lfdMonatWert = value;
			}
		}

		public double laufendesJahrMenge
		{
			get
			{
				return lfdJahrMenge;
			}
			set
			{
				lfdJahrMenge = value;
			}
		}

		public double laufendesJahrWert
		{
			get
			{
				return lfdJahrWert;
			}
			set
			{
				lfdJahrWert = value;
			}
		}

		public double VorjahresvergleichMenge
		{
			get
			{
				return vjVergleichMenge;
			}
			set
			{
				vjVergleichMenge = value;
			}
		}

		public double VorjahresvergleichWert
		{
			get
			{
				return vjVergleichWert;
			}
			set
			{
				vjVergleichWert = value;
			}
		}
	}
}
