using System;
using System.Data;
using DAL.Common;

namespace DAL.Kontakt
{
	/// <summary>
	/// Eine Adresse der Firma (Tabelle $ADRESSEN$): ein Kunde (Art 'K'), Lieferant ('L'), Vertreter ('V') usw.
	/// Die Zeile braucht die Spalten ID, Nummer, MatchCode, Art, Titel, Anrede, Zuname, Vorname, Name2, Name3,
	/// Strasse, Land, PLZ, Ort, Telefon, Mobiltelefon und Fax der Adresstabelle.
	/// Zwei Sichten sind gleich (==), wenn ihre IDs gleich sind.
	/// </summary>
	public class KontaktItemView : DALItemView
	{
		public readonly int Nummer;
		public readonly string MatchCode;
		public readonly string Art;
		public readonly string Titel;
		public readonly string Anrede;
		public readonly string Zuname;
		public readonly string Vorname;
		public readonly string Name2;
		public readonly string Name3;
		public readonly string Strasse;
		public readonly string Land;
		public readonly string PLZ;
		public readonly string Ort;
		public readonly string Telefon;
		public readonly string Mobiltelefon;
		public readonly string Fax;

		// Keine Adresse: eine Spalte, die auf keine Adresse zeigt (ID Guid.Empty)
		public static readonly KontaktItemView KeineAdresse = new KontaktItemView("", "");
		// Alle Adressen: kein Filter auf eine Adresse (ID Guid.Empty wie KeineAdresse)
		public static readonly KontaktItemView AlleAdressen = new KontaktItemView("ALLE ADRESSEN", "Alle Adressen");

		private KontaktItemView(string MatchCode, string Zuname) : base(Guid.Empty)
		{
			Nummer = 0;
			this.MatchCode = MatchCode;
			Art = "";
			Titel = "";
			Anrede = "";
			this.Zuname = Zuname;
			Vorname = "";
			Name2 = "";
			Name3 = "";
			Strasse = "";
			Land = "";
			PLZ = "";
			Ort = "";
			Telefon = "";
			Mobiltelefon = "";
			Fax = "";
		}

		public KontaktItemView(DataRow drKontakt) : base(drKontakt)
		{
			Nummer = (int)drKontakt["Nummer"];
			MatchCode = (string)drKontakt["MatchCode"];
			Art = (string)drKontakt["Art"];
			Titel = (string)drKontakt["Titel"];
			Anrede = (string)drKontakt["Anrede"];
			Zuname = (string)drKontakt["Zuname"];
			Vorname = (string)drKontakt["Vorname"];
			Name2 = (string)drKontakt["Name2"];
			Name3 = (string)drKontakt["Name3"];
			Strasse = (string)drKontakt["Strasse"];
			Land = (string)drKontakt["Land"];
			PLZ = (string)drKontakt["PLZ"];
			Ort = (string)drKontakt["Ort"];
			Telefon = (string)drKontakt["Telefon"];
			Mobiltelefon = (string)drKontakt["Mobiltelefon"];
			Fax = (string)drKontakt["Fax"];
		}

		// Die Sicht auf eine gelesene Adresse (auch new KontaktItemView(Kontakt), über KontaktItem)
		public KontaktItemView(KontaktItem Kontakt) : base(Kontakt.ID)
		{
			Nummer = Kontakt.Kontaktnummer;
			MatchCode = Kontakt.MatchCode;
			Art = Kontakt.Art;
			Titel = Kontakt.Titel;
			Anrede = Kontakt.Anrede;
			Zuname = Kontakt.Zuname;
			Vorname = Kontakt.Vorname;
			Name2 = Kontakt.Name2;
			Name3 = Kontakt.Name3;
			Strasse = Kontakt.Strasse;
			Land = Kontakt.Land;
			PLZ = Kontakt.PLZ;
			Ort = Kontakt.Ort;
			Telefon = Kontakt.Telefon;
			Mobiltelefon = Kontakt.Mobiltelefon;
			Fax = Kontakt.Fax;
		}

		// Zuname und Vorname
		public string Name
		{
			get { return (Zuname + " " + Vorname).Trim(); }
		}

		// Strasse, Land-PLZ Ort in einer Zeile
		public string Adresse
		{
			get
			{
				string Anschrift = Ortszeile;
				if(Strasse == "")
					return Anschrift;
				if(Anschrift == "")
					return Strasse;
				return Strasse + ", " + Anschrift;
			}
		}

		private string Ortszeile
		{
			get
			{
				string s = (PLZ + " " + Ort).Trim();
				if(Land != "")
					s = Land + "-" + s;
				return s;
			}
		}

		public override string ToString()
		{
			string s = Name;
			if(Name2 != "")
				s += "\n" + Name2;
			if(Name3 != "")
				s += "\n" + Name3;
			if(Strasse != "")
				s += "\n" + Strasse;
			if(Ortszeile != "")
				s += "\n" + Ortszeile;
			return s;
		}

	}
}
