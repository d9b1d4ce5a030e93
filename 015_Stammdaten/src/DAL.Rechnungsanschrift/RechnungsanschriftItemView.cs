using System;
using System.Data;
using DAL.Common;
using DAL.Kontakt;

namespace DAL.Rechnungsanschrift
{
	/// <summary>
	/// Eine Rechnungsanschrift eines Kunden (Tabelle $RECHNUNGSANSCHRIFTEN$): die Anschrift, an die seine
	/// Rechnungen gehen, und die Adresse (AnschriftID), zu der sie gehört. Die Zeile braucht die Spalten
	/// ID, AnschriftID, Zuname, Vorname, PLZ und Ort, dazu Anschriftnummer (die Nummer jener Adresse, DBNull wenn keine).
	/// </summary>
	public class RechnungsanschriftItemView : DALItemView
	{
		public readonly Guid AnschriftID;
		public readonly string Zuname;
		public readonly string Vorname;
		public readonly string PLZ;
		public readonly string Ort;
		// Nummer der Adresse (AnschriftID), zu der die Anschrift gehört; 0 wenn keine
		public readonly int Anschriftnummer;

		// Keine Rechnungsanschrift (ID und AnschriftID Guid.Empty)
		public static readonly RechnungsanschriftItemView Leer = new RechnungsanschriftItemView();

		private RechnungsanschriftItemView() : base(Guid.Empty)
		{
			AnschriftID = Guid.Empty;
			Zuname = "";
			Vorname = "";
			PLZ = "";
			Ort = "";
			Anschriftnummer = 0;
		}

		public RechnungsanschriftItemView(DataRow drRechnungsanschrift) : base(drRechnungsanschrift)
		{
			AnschriftID = (Guid)drRechnungsanschrift["AnschriftID"];
			Zuname = (string)drRechnungsanschrift["Zuname"];
			Vorname = (string)drRechnungsanschrift["Vorname"];
			PLZ = (string)drRechnungsanschrift["PLZ"];
			Ort = (string)drRechnungsanschrift["Ort"];
			Anschriftnummer = drRechnungsanschrift["Anschriftnummer"] == DBNull.Value ? 0 : Convert.ToInt32(drRechnungsanschrift["Anschriftnummer"]);
		}

		// Der Kunde selbst als Rechnungsempfänger: keine Zeile der Rechnungsanschriften (ID Guid.Empty)
		public RechnungsanschriftItemView(KontaktItemView Kunde) : base(Guid.Empty)
		{
			AnschriftID = Kunde.ID;
			Zuname = Kunde.Zuname;
			Vorname = Kunde.Vorname;
			PLZ = Kunde.PLZ;
			Ort = Kunde.Ort;
			Anschriftnummer = Kunde.Nummer;
		}

		public override string ToString()
		{
			string Name = (Zuname + " " + Vorname).Trim();
			string Anschrift = (PLZ + " " + Ort).Trim();
			if(Name == "" || Anschrift == "")
				return Name + Anschrift;
			return Name + ", " + Anschrift;
		}
	}
}
