/*
 * Builds a stock list grouped by product group. The constructor runs the query for the given
 * restrictions, reads every row into a LagerlisteData record, and prepares the heading, the
 * criteria text and the column layout. The report base then calls Print once per page. Print walks
 * the list from the inherited iIndex, draws one line per article and closes a group with
 * DrawGroupFooter whenever the Warengruppe number changes. Group and grand totals live in fields,
 * so they carry over between Print calls and are reset only on page 1.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Common.Reports;
using DALReports = DAL.Common.Reports;
using DALControls = DAL.Common.Controls;
using DAL.Datatypes;
using DAL.Concurrency;
using DAL.DataAccess;
using DAL.Artikel;
using DAL.Statistik.DBAL;
using DAL.Warenwirtschaft;
using DAL.Firmendaten;
using DALStammdaten = DAL.Stammdaten;

namespace DAL.Statistik.Reports
{
	/// <summary>
	/// Lagerliste druckt den Lagerbestand der Artikel aus der Datenbank, gruppiert nach Warengruppen
	/// </summary>
	public class Lagerliste: DALReports.StatistikReport
	{
		/// <summary>
		/// Restrictions for the query and the layout: MitPreis chooses the column set, and
		/// Kopfblatt adds a criteria sheet on page 1.
		/// </summary>
		private LagerlisteRestrictions Kriterien;

		/// <summary>
		/// Holds one LagerlisteData per result row, in query order. Print draws a group footer on
		/// every change of Warengruppe, so rows of one group must be adjacent to get a single
		/// footer per group.
		/// </summary>
		private System.Collections.ArrayList data = null;

		// Überlaufargumente für die Entladeroutine
		private int prevWGR = 0;
		private string prevWGRBezeichnung = "";
		/// <summary>
		/// GesamtMenge and GesamtBetrag are cleared only on page 1, while the Gruppe totals are
		/// cleared after every group footer.
		/// </summary>
		private Double GesamtMenge = 0;
		private Double GesamtBetrag = 0;
		private Double GruppeMenge = 0;
		private Double GruppeBetrag = 0;

		#region Konstruktor
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="fd">FirmenDatenobjekt</param>
		/// <param name="Kriterien">Einschränkungen für die Liste</param>
		public Lagerliste(FirmenDaten fd, LagerlisteRestrictions Kriterien): base(fd)
		{
			this.Kriterien = Kriterien;

			// The configuration flag is copied into the restrictions before the query command is
			// built from them.
			this.Kriterien.LagerabbuchungBeiLSDruck = ((DALStammdaten.FirmenStammdaten)fd).Konfigurationen.LagerabbuchungBeiLSDruck.Value;
			// Datenbankabfrage initialisieren

			data = new System.Collections.ArrayList();
            LagerlisteSQLCommand cmd = new LagerlisteSQLCommand(((DALStammdaten.FirmenStammdaten)fd).Database.ServerConnection, ((DALStammdaten.FirmenStammdaten)fd).Tabellennamen, Kriterien);
			IDataReader rdr = cmd.ExecuteReader();
			LagerlisteData ld = new LagerlisteData();
			// All rows are read here, so printing afterwards works only on the list in memory.
			while(rdr.Read())
			{
				ld = new LagerlisteData();
				// Converts the stored article number into its display form.
				ld.Artikelnummer = ArtikelnummerConverter.ToView(Convert.ToString(rdr["Artikelnummer"]));
				ld.Bezeichnung = Convert.ToString(rdr["Artikelbezeichnung"]);
				ld.Warengruppe = Convert.ToInt32(rdr["Nummer"]);
				ld.Warengruppebezeichnung = Convert.ToString(rdr["WGBezeichnung"]);
				// The quantity is rounded to two decimals before use, so the printed lines and the
				// totals both use the rounded value.
				ld.Menge = Math.Round(Convert.ToDouble(rdr["Menge"]), 2);

				// Math.Round keeps NaN, so NaN is replaced by 0 here; otherwise a single NaN would
				// turn every later total into NaN.
				if (Double.IsNaN(ld.Menge))
					ld.Menge = 0;

				ld.Meh = Convert.ToString(rdr["MEH"]);
				ld.Preis = Math.Round(Convert.ToDouble(rdr["Preis"]), 2);
				
				if (Double.IsNaN(ld.Preis))
					ld.Preis = 0;

				// The column holds the packaging size, and the next step turns it into a number of
				// packages.
				ld.VPMenge = Convert.ToDouble(rdr["Verpackungsmenge"]);
				
				// For example, Menge 24 with size 6 gives 4 packages. A size of 0 would divide by
				// zero, so the base quantity is used unchanged instead.
				if (ld.VPMenge == 0)
					ld.VPMenge = ld.Menge;
				else
					ld.VPMenge = ld.Menge / ld.VPMenge;
				
				ld.VPMe = Convert.ToString(rdr["VPMEH"]);

				data.Add(ld);
			}
			// The reader is closed only after the loop has finished, which is why every row must
			// be read first.
			rdr.Close();

			// Überschrift
			this.Überschrift = "Lagerbestandsliste vom " + DateTime.Today.ToShortDateString() + "\n" + Kriterien.Sortierkriterium;
			this.ListenbeschreibungText = "Kriterien";

			// Vorlage mit Platzhaltern erzeugen und anschliessend ersetzen
			this.Listenbeschreibung = "Lager von $LV$ bis $LB$\nLagerplatz von $LPV$ bis $LPB$\nWarengruppe von $WGRPV$ bis $WGRPB$\nArtikel von $AV$ bis $AB$";
			this.Listenbeschreibung = this.Listenbeschreibung.Replace("$LV$", Kriterien.LagerVon.ToString());
			this.Listenbeschreibung = this.Listenbeschreibung.Replace("$LB$", Kriterien.LagerBis.ToString());
			this.Listenbeschreibung = this.Listenbeschreibung.Replace("$LPV$", Kriterien.LagerplatzVon);
			this.Listenbeschreibung = this.Listenbeschreibung.Replace("$LPB$",Kriterien.LagerplatzBis);
			this.Listenbeschreibung = this.Listenbeschreibung.Replace("$WGRPV$", Kriterien.WarengruppeVon.ToString());
			this.Listenbeschreibung = this.Listenbeschreibung.Replace("$WGRPB$", Kriterien.WarengruppeBis.ToString());
            // An article bound that is empty in display form is printed as "0".
            string tmp_artikel_von = ArtikelnummerConverter.ToView(Kriterien.ArtikelVon);
            if (tmp_artikel_von == "")
                tmp_artikel_von = "0";
			string tmp_artikel_bis = ArtikelnummerConverter.ToView(Kriterien.ArtikelBis);
            if (tmp_artikel_bis == "")
                tmp_artikel_bis = "0";
			this.Listenbeschreibung = this.Listenbeschreibung.Replace("$AV$", tmp_artikel_von);
			this.Listenbeschreibung = this.Listenbeschreibung.Replace("$AB$", tmp_artikel_bis);

			// The column set is fixed here from MitPreis, and the cells built in Print and in the
			// footers follow the same layout.
			this.Spalten = InitSpalten();
		}
		#endregion

		#region Print
		/// <summary>
		/// Drucken von Seitennummer Pagenumber
		/// </summary>
		/// <param name="Pagenumber">Seitennummer, die gedruckt werden soll</param>
		/// <returns>true, wenn nach dem Drucken wieder auf eine Seite gedruckt werden kann, sonst false</returns>
		protected override bool Print(int Pagenumber)
		{

			// Each page starts at the top margin.
			float CurrY = base.Margins.Top;

			// Page 1 restarts from the first record and clears all running totals.
			if (Pagenumber == 1) 
			{
				iIndex = 0;
				CurrY = this.DrawReportHeader(CurrY);
				GesamtMenge = 0;
				GesamtBetrag = 0;
				GruppeMenge = 0;
				GruppeBetrag = 0;

				// Sichern der Erstwerte, falls es keiner des Warengruppenvergleichs gibt
				if (iIndex < data.Count)
				{
					// Seeds the current group with the first record's group, so that the first row
					// does not trigger a footer. With an empty list the old values stay, but no
					// footer is drawn.
					LagerlisteData ld = (LagerlisteData)data[iIndex];
					prevWGR = ld.Warengruppe;
					prevWGRBezeichnung = ld.Warengruppebezeichnung;
				}
			}


			
			// With Kopfblatt, page 1 holds only the report header and the criteria sheet.
			// Returning true makes the list start on page 2.
			if (Pagenumber == 1) 
				if (Kriterien.Kopfblatt)
				{
					CurrY = this.DrawHorizontalLine(CurrY);
					CurrY = this.DrawKopfblatt(CurrY);
					return true;
				}

			CurrY = this.DrawPageHeader(CurrY);


			while (iIndex < data.Count)
			{ 
				// If one more line would pass the bottom margin, the page ends here. iIndex still
				// points at the unprinted record, so the next call resumes with it.
				if (CurrY + this.TextHeight(DALReports.MLReport.StandardFont) > Margins.Bottom)
				{
					CurrY = this.DrawHorizontalLine(CurrY);
					return true;
				}

				LagerlisteData ld = (LagerlisteData)data[iIndex];
				// Prüfen ob neue Warengruppe
				if (ld.Warengruppe != prevWGR)
				{
					CurrY = this.DrawGroupFooter(CurrY);
					CurrY = CurrY + 2;
					GruppeMenge = 0;
					GruppeBetrag = 0;
					prevWGR = ld.Warengruppe;
					prevWGRBezeichnung = ld.Warengruppebezeichnung;
				}

				// The eight cells match the eight columns of InitSpalten; cell 2 is the narrow
				// spacer and stays empty.
				object []objs = new object[8];


				// With prices the line shows quantity, unit, price and value, where value is Menge
				// * Preis (for example, 2.50 × 4.00 = 10.00). Without prices it shows packages
				// with their unit, then the base quantity and its unit.
				if (Kriterien.MitPreis)
				{
					objs[0] = ld.Warengruppe;
					objs[1] = ld.Artikelnummer.Trim();
					objs[2] = "";
					objs[3] = ld.Bezeichnung.Trim();
					objs[4] = ld.Menge.ToString("#,##0.00");
					objs[5] = ld.Meh;
					objs[6] = ld.Preis.ToString("#,##0.00");
					objs[7] = (ld.Menge * ld.Preis).ToString("#,##0.00");
				}
				else
				{
					objs[0] = ld.Warengruppe;
					objs[1] = ld.Artikelnummer.Trim();
					objs[2] = "";
					objs[3] = ld.Bezeichnung.Trim();
					objs[4] = ld.VPMenge.ToString("#,##0.00");
					objs[5] = ld.VPMe;
					objs[6] = ld.Menge.ToString("#,##0.00");
					objs[7] = ld.Meh;
				}

				CurrY = this.DrawItemsLine(objs, DALReports.MLReport.StandardFont, CurrY);
				// The index advances only after the line is drawn, so a page break never skips a
				// record or prints it twice.
				iIndex++;

				// The value totals grow even without MitPreis, but they are printed only in the
				// MitPreis layout.
				GesamtMenge += ld.Menge;
				GesamtBetrag += ld.Menge * ld.Preis;
				GruppeMenge += ld.Menge;
				GruppeBetrag += ld.Menge * ld.Preis;
			}

			// The closing block needs about four text lines plus 5 units. If they do not fit, the
			// page ends. The next call then finds iIndex at data.Count, skips the loop and draws
			// only the footers after its page header.
			if (CurrY + 4 * this.TextHeight(DALReports.MLReport.StandardFont) + 5 > Margins.Bottom)
			{
				CurrY = this.DrawHorizontalLine(CurrY);
				return true;
			}

			// The last group's footer is drawn only when there was at least one row.
			if (data.Count > 0)
				CurrY = this.DrawGroupFooter(CurrY);

			CurrY += 5;
			CurrY = this.DrawHorizontalLine(CurrY);
			this.DrawReportFooter(CurrY);

			CurrY = Margins.Bottom - this.TextHeight(DALReports.MLReport.StandardFont);
		
			// Returning false ends the print run.
			return false;
		} 
		#endregion

		#region DrawGroupFooter
		private float DrawGroupFooter(float CurrY)
		{
			// Group names longer than 40 characters are cut. A 45-character name prints as its
			// first 40 characters followed by "...".
			string s = prevWGRBezeichnung;
			if (prevWGRBezeichnung.Length > 40)
				s = prevWGRBezeichnung.Substring(0,40) + "...";

			object[] objs = new object[8];
			// The sums go into the same columns as the per-line quantity and value, so they line
			// up under them.
			if (Kriterien.MitPreis)
			{
				objs[0] = "";
				objs[1] = "";
				objs[2] = "";
				objs[3] = "";
				objs[4] = GruppeMenge.ToString("#,##0.00");
				objs[5] = "";
				objs[6] = "";
				objs[7] = GruppeBetrag.ToString("#,##0.00");

				
			}
			else
			{
				objs[0] = "";
				objs[1] = "";
				objs[2] = "";
				objs[3] = "";
				objs[4] = "";
				objs[5] = "";
				objs[6] = GruppeMenge.ToString("#,##0.00");
				objs[7] = "";
			}
				



			// The group totals are cleared once formatted, so the next group counts from zero.
			GruppeBetrag = 0;
			GruppeMenge = 0;


			CurrY = this.DrawHorizontalLine(CurrY);
			// The caption is drawn at the Y position saved before the sum line, so it shares that
			// line at the left. The Y position that DrawTextLine returns is then carried forward.
			float left = CurrY;
			CurrY = this.DrawItemsLine(objs, DALReports.MLReport.StandardFont, CurrY);
			CurrY = this.DrawTextLine("Summe WGR. " + prevWGR.ToString() + " " + s, DALReports.MLReport.StandardFont, left, DALReports.MLReport.sfLeft, false);
			CurrY = this.DrawHorizontalLine(CurrY);

			return CurrY;
		}
		#endregion


		#region DrawReportFooter
		protected override bool DrawReportFooter(float CurrY)
		{
			// The grand totals use the same column positions as the group footer, with "Gesamt:"
			// in the first column.
			object[] objs = new object[8];
			if (Kriterien.MitPreis)
			{
				objs[0] = "Gesamt:";
				objs[1] = "";
				objs[2] = "";
				objs[3] = "";
				objs[4] = GesamtMenge.ToString("#,##0.00");
				objs[5] = "";
				objs[6] = "";
				objs[7] = GesamtBetrag.ToString("#,##0.00");
			}
			else
			{
				objs[0] = "Gesamt:";
				objs[1] = "";
				objs[2] = "";
				objs[3] = "";
				objs[4] = "";
				objs[5] = "";
				objs[6] = GesamtMenge.ToString("#,##0.00");
				objs[7] = "";
			}
			
			CurrY = this.DrawHorizontalLine(CurrY);
			float left = CurrY;
			CurrY = this.DrawItemsLine(objs, DALReports.MLReport.StandardFont, CurrY);
			// A blank text is drawn at the saved start Y, the same way the group footer places its
			// caption.
			CurrY = this.DrawTextLine(" ", DALReports.MLReport.StandardFont, left, DALReports.MLReport.sfLeft);
			CurrY = this.DrawHorizontalLine(CurrY);

			return false;
		}
		#endregion

		/// <summary>
		/// Zeichnet das Kopfblatt
		/// </summary>
		/// <param name="CurrY"></param>
		/// <returns></returns>
		private float DrawKopfblatt(float CurrY)
		{
			// The criteria sheet uses its own five columns: label, colon, lower bound, "bis" and
			// upper bound.
			DALReports.Spalte[] Spalten = new DALReports.Spalte[5];
			Spalten[0] = new DALReports.Spalte("", 40f, false, DALReports.MLReport.sfLeft);
			Spalten[1] = new DALReports.Spalte("", 2f, false, DALReports.MLReport.sfLeft);
			Spalten[2] = new DALReports.Spalte("", 30f, false, DALReports.MLReport.sfRight);
			Spalten[3] = new DALReports.Spalte("", 10f, false, DALReports.MLReport.sfLeft);
			Spalten[4] = new DALReports.Spalte("", 30f, false, DALReports.MLReport.sfRight);

			// One cell array is refilled for each criteria line.
			object[] aString = new object[5];
			aString[0] = "Von Lager";
			aString[1] = ":";
			aString[2] = Kriterien.LagerVon;
			aString[3] = "bis";
			aString[4] = Kriterien.LagerBis;
			CurrY = this.DrawTableLine(Spalten, aString, DALReports.MLReport.StandardFont, CurrY);
				
			aString[0] = "Von Lagerplatz";
			aString[1] = ":";
			aString[2] = Kriterien.LagerplatzVon;
			aString[3] = "bis";
			aString[4] = Kriterien.LagerplatzBis;
			CurrY = this.DrawTableLine(Spalten, aString, DALReports.MLReport.StandardFont, CurrY);

			aString[0] = "Von Warengruppe";
			aString[1] = ":";
			aString[2] = Kriterien.WarengruppeVon;
			aString[3] = "bis";
			aString[4] = Kriterien.WarengruppeBis;
			CurrY = this.DrawTableLine(Spalten, aString, DALReports.MLReport.StandardFont, CurrY);

			aString[0] = "Von Artikel";
			aString[1] = ":";
			// The article bounds are printed raw here, unlike the criteria text in the
			// constructor, which converts them into display form.
			aString[2] = Kriterien.ArtikelVon;
			aString[3] = "bis";
			aString[4] = Kriterien.ArtikelBis;
			CurrY = this.DrawTableLine(Spalten, aString, DALReports.MLReport.StandardFont, CurrY);
			return CurrY;
		}

		#region Tabellenköpfe definieren
		private DALReports.Spalte[] InitSpalten()
		{

			// Both layouts share the first four columns and differ only in the last four.
			DALReports.Spalte[] TempSpalten = new DALReports.Spalte[8];
			if (Kriterien.MitPreis)
			{
				TempSpalten[0] = new DALReports.Spalte("WGR.", 15f, false, DALReports.MLReport.sfRight);
				TempSpalten[1] = new DALReports.Spalte("Artikel", 25f, false, DALReports.MLReport.sfRight);
				TempSpalten[2] = new DALReports.Spalte("", 2f, false, DALReports.MLReport.sfLeftTrim);
				TempSpalten[3] = new DALReports.Spalte("Bezeichnung", 0f, true, true, DALReports.MLReport.sfLeftTrim);
				TempSpalten[4] = new DALReports.Spalte("Menge",	25f, false, DALReports.MLReport.sfRight);
				TempSpalten[5] = new DALReports.Spalte("ME", 15f, false, DALReports.MLReport.sfLeft);
				TempSpalten[6] = new DALReports.Spalte("Preis", 15f, false, DALReports.MLReport.sfRight);
				TempSpalten[7] = new DALReports.Spalte("Betrag", 25f, false, DALReports.MLReport.sfRight);
				
			}
			else
			{
				TempSpalten[0] = new DALReports.Spalte("WGR.", 15f, false, DALReports.MLReport.sfRight);
				TempSpalten[1] = new DALReports.Spalte("Artikel", 25f, false, DALReports.MLReport.sfRight);
				TempSpalten[2] = new DALReports.Spalte("", 2f, false, DALReports.MLReport.sfLeftTrim);
				TempSpalten[3] = new DALReports.Spalte("Bezeichnung", 0f, true, true, DALReports.MLReport.sfLeftTrim);
				TempSpalten[4] = new DALReports.Spalte("VP-Menge",	25f, false, DALReports.MLReport.sfRight);
				TempSpalten[5] = new DALReports.Spalte("VP-ME", 15f, false, DALReports.MLReport.sfLeft);
				TempSpalten[6] = new DALReports.Spalte("Menge",	25f, false, DALReports.MLReport.sfRight);
				TempSpalten[7] = new DALReports.Spalte("ME", 15f, false, DALReports.MLReport.sfLeft);
			}
			return TempSpalten;
		}
		#endregion
	}

	/// <summary>
	/// Holds one row of the stock list. The constructor sets every string to "" and every number to
	/// 0.
	/// </summary>
	public class LagerlisteData
	{
		#region Attribute 
		private string artikelnummer;
		private string bezeichnung;
		private int lager;
		private string lagerplatz;
		private int warengruppe;
		private string warengruppebezeichnung;
		private double menge;
		private string meh;
		private double preis;
		private double vpmenge;
		private string vpme;
		#endregion

		public LagerlisteData()
		{
			this.artikelnummer = "";
			this.bezeichnung = "";
			this.lager = 0;
			this.lagerplatz = "";
			this.warengruppe = 0;
			this.warengruppebezeichnung = "";
			this.menge = 0.0;
			this.meh = "";
			this.preis = 0.0;
			this.vpmenge = 0.0;
			this.vpme = "";
		}

		#region Properties

		public string Artikelnummer
		{
			get {return this.artikelnummer;}
			set {this.artikelnummer = value;}
		}

		public string Bezeichnung
		{
			get {return this.bezeichnung;}
			set {this.bezeichnung = value;}
		}

		public int Lager
		{
			get {return this.lager;}
			set {this.lager = value;}
		}

		public string Lagerplatz
		{
			get {return this.lagerplatz;}
			set {this.lagerplatz = value;}
		}

		public int Warengruppe
		{
			get {return this.warengruppe;}
			set {this.warengruppe = value;}
		}

		public string Warengruppebezeichnung
		{
			get {return this.warengruppebezeichnung;}
			set {this.warengruppebezeichnung = value;}
		}

		public Double Menge
		{
			get {return this.menge;}
			set {this.menge = value;}
		}

		public string Meh
		{
			get {return this.meh;}
			set {this.meh = value;}
		}

		public Double Preis
		{
			get {return this.preis;}
			set {this.preis = value;}
		}

		/// <summary>
		/// After loading, this holds the number of packages rather than the packaging size.
		/// </summary>
		public Double VPMenge
		{
			get {return this.vpmenge;}
			set {this.vpmenge = value;}
		}

		public string VPMe
		{
			get {return this.vpme;}
			set {this.vpme = value;}
		}

		#endregion
	}

}
