/*
 * Prints the order proposals from a BestellvorschlagViewList, two rows per proposal. Spalten and
 * Spalten1 hold the titles of the first and second row column by column, and DrawPageHeader draws
 * both title rows on every page. Print is called per page, resumes at iIndex, and draws the report
 * header only on page 1. It returns true while proposals remain and draws the report footer after
 * the last one.
 */
using System;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Stammdaten;

namespace DAL.Bestellwesen.Reports
{
	public class Bestellvorschlagsliste : MLReport
	{
		private BestellvorschlagViewList Bestellvorschläge;
		private Spalte[] Spalten1;

		public Bestellvorschlagsliste(FirmenDaten fd, BestellvorschlagViewList Bestellvorschläge) : 
			base(Drucker.BriefpapierEinlage)
		{
			Überschrift = "Bestellvorschlagsliste vom " + DateTime.Today.ToShortDateString();
			this.Bestellvorschläge = Bestellvorschläge;

			Spalten = new Spalte[7];
			Spalten[0] = new Spalte("Lfd-Nr", 15f, sfLeftTrim);
			Spalten[1] = new Spalte("Name", 35f, sfLeftTrim);
			Spalten[2] = new Spalte("Art-Nr", 15f, sfLeftTrim);
			Spalten[3] = new Spalte("Bezeichnung", 0f, true, true, sfLeftTrim);
			Spalten[4] = new Spalte("Vorschl-Menge", 25f, sfRight);
			Spalten[5] = new Spalte("H-Bestandd", 20f, sfRight);
			Spalten[6] = new Spalte("Auf-Menge", 20f, sfRight);

			// The empty titles in columns 1 and 3 leave room under Name and Bezeichnung.
			Spalten1 = new Spalte[7];
			Spalten1[0] = new Spalte("Lief-Nr", 15f, sfLeftTrim);
			Spalten1[1] = new Spalte("", 35f, sfLeftTrim);
			Spalten1[2] = new Spalte("VR-ME", 15f, sfLeftTrim);
			Spalten1[3] = new Spalte("", 0f, true, true, sfLeftTrim);
			Spalten1[4] = new Spalte("EK-Preis", 25f, sfRight);
			Spalten1[5] = new Spalte("Bestand", 20f, sfRight);
			Spalten1[6] = new Spalte("in Best-Menge", 20f, sfRight);
		}

		protected float DrawPageHeader(int Pagenumber, float Y)
		{
			// Page 1 skips the page number because the report header sits above it.
			if(Pagenumber != 1) Y = DrawPageNumber(Y);

			Y = DrawHorizontalLine(Y);
			Y = DrawItemsLine(Spalten, SmallFontBold, Y);
			Y = DrawItemsLine(Spalten1, SmallFontBold, Y);
			Y = DrawHorizontalLine(Y);

			return Y;
		}

		protected override bool Print(int Pagenumber)
		{
			if(Pagenumber == 1) iIndex = 0;
			float Y = Margins.Top;
			if(Pagenumber == 1) Y = DrawReportHeader(Y);

			Y = DrawPageHeader(Pagenumber, Y);

			// Each proposal takes at least two small lines; a Bezeichnung wrapped to more lines
			// makes it taller.
			float fMinTextHöhe = TextHeight(SmallFont) * 2f;
			for(; iIndex < Bestellvorschläge.Count; iIndex++)
			{
				BestellvorschlagItemView BestShl = (BestellvorschlagItemView)Bestellvorschläge[iIndex];
				float fHeight = TextHeight(BestShl.Bezeichnung, Spalten[3].Width, SmallFont);
				fHeight = fHeight < fMinTextHöhe ? fMinTextHöhe : fHeight;
				
				// A proposal that doesn't fit ends the page without advancing iIndex, so the next
				// page begins with it.
				if (Y + fHeight > Margins.Bottom) return true;

				float fYMerk = Y;
				object[] items = new object[7];
				items[0] = BestShl.Nummer.ToString();
				items[1] = BestShl.Lieferant_Zuname;
				items[2] = BestShl.Artikelnummer.ToString();
				items[3] = BestShl.Bezeichnung;
				items[4] = BestShl.Vorschlagsmenge;
				items[5] = BestShl.Höchstbestand;
				items[6] = BestShl.Auf_Menge;

				Y = DrawItemsLine(items, SmallFont, Y);

				items[0] = BestShl.LieferantNummer;
				items[1] = BestShl.Lieferant_Vorname;
				items[2] = BestShl.Mengeneinheit;
				// An empty cell keeps the second row clear of a wrapped Bezeichnung.
				items[3] = "";
				items[4] = BestShl.EinkaufspreisMitWährung;
				items[5] = BestShl.Bestand;
				items[6] = BestShl.InBeMenge;

				// The second row starts one line below the first row's top. Y keeps whichever end
				// is lower: a three-line Bezeichnung ends at three lines, while the second row
				// ends at two.
				fYMerk = DrawItemsLine(items, SmallFont, fYMerk + TextHeight(SmallFont));
				Y = fYMerk > Y ? fYMerk : Y;
				
				Y += 4f;
			}

			if(iIndex < Bestellvorschläge.Count) return true;
			else return DrawReportFooter(Y);
		}
	}
}
