/*
 * Holds one row of statistics report data: numbers and names for customer, representative, goods
 * group, branch, customer group and sales region, plus an order type and five money figures for
 * the current month, the current year and the prior year. The class only stores values and
 * computes nothing. The constructor sets every number to zero and every string to empty, so a
 * fresh instance returns no null strings until a setter assigns one.
 */
namespace DAL.Statistik.Reports
{
	public class StatistikreportData
	{
		private int kundennummer;
		private string name;
		private int vertreternummer;
		private string vertretername;
		private int warengruppenummer;
		private string warengruppebezeichnung;
		/// <summary>
		/// Running-period figures; their values are exposed under the properties laufenderMonat,
		/// laufendesJahr and laufendesJahrRohaufschlag.
		/// </summary>
		private double lfdMonat;
		private double lfdJahr;
		private double lfdJahrRohaufschlag;
		/// <summary>
		/// The prior-year figures back the Vorjahresvergleich and Vorjahresumsatz properties.
		/// </summary>
		private double vjVergleich;
		private double vjUmsatz;
		private int auftragsart;
		private int branchenummer;
		private string branchebezeichnung;
		private int kundengruppenummer;
		private string kundengruppebezeichnung;
		private int verkaufsgebietnummer;
		private string verkaufsgebietbezeichnung;

		/// <summary>
		/// Explicit defaults make an unfilled row print as zeros and blanks.
		/// </summary>
		public StatistikreportData()
		{
			kundennummer = 0;
			name = "";
			vertreternummer = 0;
			vertretername = "";
			warengruppenummer = 0;
			warengruppebezeichnung = "";
			lfdMonat = 0.0;
			lfdJahr = 0.0;
			lfdJahrRohaufschlag = 0.0;
			vjVergleich = 0.0;
			vjUmsatz = 0.0;
			auftragsart = 0;
			branchenummer = 0;
			branchebezeichnung = "";
			kundengruppenummer = 0;
			kundengruppebezeichnung = "";
			verkaufsgebietnummer = 0;
			verkaufsgebietbezeichnung ="";
		}

		/// <summary>
		/// Each property stores whatever value it is given and does no checks, so null strings and
		/// negative numbers are kept as passed.
		/// </summary>
		public int Kundennummer
		{
			get
			{
				return kundennummer;
			}
			set
			{
				kundennummer = value;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public int Vertreternummer
		{
			get
			{
				return vertreternummer;
			}
			set
			{
				vertreternummer = value;
			}
		}

		public string Vertretername
		{
			get
			{
				return vertretername;
			}
			set
			{
				vertretername = value;
			}
		}

		public int Warengruppenummer
		{
			get
			{
				return warengruppenummer;
			}
			set
			{
				warengruppenummer = value;
			}
		}

		public string Warengruppebezeichnung
		{
			get
			{
				return warengruppebezeichnung;
			}
			set
			{
				warengruppebezeichnung = value;
			}
		}

		public double laufenderMonat
		{
			get
			{
				return lfdMonat;
			}
			set
			{
				lfdMonat = value;
			}
		}

		public double laufendesJahr
		{
			get
			{
				return lfdJahr;
			}
			set
			{
				lfdJahr = value;
			}
		}

		public double laufendesJahrRohaufschlag
		{
			get
			{
				return lfdJahrRohaufschlag;
			}
			set
			{
				lfdJahrRohaufschlag = value;
			}
		}

		public double Vorjahresvergleich
		{
			get
			{
				return vjVergleich;
			}
			set
			{
				vjVergleich = value;
			}
		}

		public double Vorjahresumsatz
		{
			get
			{
				return vjUmsatz;
			}
			set
			{
				vjUmsatz = value;
			}
		}

		/// <summary>
		/// Auftragsart is stored here as a plain int, separate from the name and number pairs.
		/// </summary>
		public int Auftragsart
		{
			get
			{
				return auftragsart;
			}
			set
			{
				auftragsart = value;
			}
		}

		public int Branchenummer
		{
			get
			{
				return branchenummer;
			}
			set
			{
				branchenummer = value;
			}
		}

		public string Branchebezeichnung
		{
			get
			{
				return branchebezeichnung;
			}
			set
			{
				branchebezeichnung = value;
			}
		}

		public int Kundengruppenummer
		{
			get
			{
				return kundengruppenummer;
			}
			set
			{
				kundengruppenummer = value;
			}
		}

		public string Kundengruppebezeichnung
		{
			get
			{
				return kundengruppebezeichnung;
			}
			set
			{
				kundengruppebezeichnung = value;
			}
		}

		public int Verkaufsgebietnummer
		{
			get
			{
				return verkaufsgebietnummer;
			}
			set
			{
				verkaufsgebietnummer = value;
			}
		}

		public string Verkaufsgebietbezeichnung
		{
			get
			{
				return verkaufsgebietbezeichnung;
			}
			set
			{
				verkaufsgebietbezeichnung = value;
			}
		}
	}
}
