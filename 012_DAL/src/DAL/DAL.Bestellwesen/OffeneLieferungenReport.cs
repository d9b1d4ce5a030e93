/*
 * Builds a printable list of deliveries that are still open, headed with today's date, the
 * requested period and the sort criterion. Each delivery takes two stacked rows laid out by two
 * parallel column sets, and its description runs down column 3 beside them. The page header prints
 * both header rows. Print is called once per page and continues from the shared iIndex, so a page
 * break resumes at the first item that did not fit; the last page ends with the report footer.
 */
using System;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Bestellwesen;


namespace DAL.Bestellwesen.Reports
{
	/// <summary>
	/// Insgesamt offene Lieferungen
	/// </summary>
	public class OffeneLieferungenReport : MLReport
	{
		/// <summary>
		/// Items are printed in array order, and iIndex marks the next one across pages.
		/// </summary>
		private OffeneLieferungItemView[] OffeneLieferungen;
		/// <summary>
		/// Second header row, aligned column by column with Spalten; it labels the values printed
		/// in each item's second row.
		/// </summary>
		private Spalte[] Spalten1;

		public OffeneLieferungenReport(FirmenDaten fd, OffeneLieferungItemView[] OffeneLieferungen, OffeneLieferungRestrictions k)
			: base(Drucker.Undefiniert)
		{
			this.Überschrift				= "Liste der noch offenen Lieferungen vom " + DateTime.Today.ToShortDateString();
			this.ListenbeschreibungText		= "";
			this.Listenbeschreibung		= "Zeitraum vom: " + k.DatumVon.ToShortDateString() + " - " + k.DatumBis.ToShortDateString() + "\nSortiert nach: " + k.Sortierkriterium;
			this.OffeneLieferungen = OffeneLieferungen;

			this.Spalten = new Spalte[7];
			this.Spalten[0] = new Spalte("Lief-Datum"	, 20, false, sfLeftTrim);
			this.Spalten[1] = new Spalte("Name"			, 30, false, sfLeftTrim);
			this.Spalten[2] = new Spalte("Art-Nr."		, 20, false, sfRight);
			// Column 3 of both rows holds the description; the data rows leave it empty and a
			// separate draw fills it.
			this.Spalten[3] = new Spalte("Bezeichnung"	, 0, true, true, sfLeft);
			this.Spalten[4] = new Spalte("Offene Menge"	, 20, false, sfRight);
			this.Spalten[5] = new Spalte("H-Bestand"	, 20, false, sfRight);
			this.Spalten[6] = new Spalte("Auftragsmenge", 20, false, sfRight);

			this.Spalten1 = new Spalte[7];
			this.Spalten1[0] = new Spalte("Lief-Nr"		, 20, false, sfLeftTrim);
			this.Spalten1[1] = new Spalte(""			, 30, false, sfLeftTrim);
			this.Spalten1[2] = new Spalte("Einheit"		, 20, false, sfRight);
			this.Spalten1[3] = new Spalte(""			, 35, true, true, sfLeft);
			this.Spalten1[4] = new Spalte("EK-Preis"	, 20, false, sfRight);
			this.Spalten1[5] = new Spalte("Bestand"	, 20, false, sfRight);
			this.Spalten1[6] = new Spalte("in Best-Menge"	, 20, false, sfRight);
		}

		protected override float DrawPageHeader(float Y)
		{
			// Page 1 already has the report header above, so the page number is drawn only on
			// later pages.
			if (this.PageNumber != 1)
				Y = DrawPageNumber(Y);

			Y = DrawHorizontalLine(Y);
			Y = this.DrawItemsLine(Spalten, SmallFontBold, Y);
			Y = this.DrawItemsLine(Spalten1, SmallFontBold, Y);
			Y = DrawHorizontalLine(Y);
			return Y;
		}

		protected override bool Print(int Pagenumber)
		{
			// Printing page 1 again restarts from the first item.
			if (Pagenumber == 1) this.iIndex = 0;
			float Y = Margins.Top;
			if (Pagenumber == 1) Y = this.DrawReportHeader(Y);
			Y = this.DrawPageHeader(Y);

			// An item is started only if two SmallFont lines fit, one for each of its rows.
			float TextHöhe = this.TextHeight(SmallFont) * 2;
			while (iIndex < OffeneLieferungen.Length)
			{
				DAL.Bestellwesen.OffeneLieferungItemView OffeneLieferung =  OffeneLieferungen[iIndex];
				float TextHöheBezeichnung = this.TextHeight(OffeneLieferung.Bezeichnung, SmallFont);
				// If the wrapped description or the two rows would cross the bottom margin, the
				// page ends with iIndex unchanged, so the next page begins with this same item.
				if (Y + TextHöheBezeichnung > Margins.Bottom)
					return true;
				if (Y + TextHöhe > Margins.Bottom)
					return true;
				// Keeps the item's top edge so the description can be drawn beside both rows.
				float NY = Y;
				Y = DrawItemsLine(new object[] {
												   OffeneLieferung.Lieferdatum.ToShortDateString(), OffeneLieferung.Zuname + " " + OffeneLieferung.Vorname,
												   OffeneLieferung.Artikelnummer.ToString(), "",
												   MengenString(OffeneLieferung.OffeneMenge, 2), MengenString(OffeneLieferung.Höchstbestand, 2), MengenString(OffeneLieferung.Auftragsmenge, 2)}, StandardFont,
					Y);
				float Y2 = DrawItemsLine(new object[] {
														   OffeneLieferung.Lieferantennummer.ToString(), "",
														   OffeneLieferung.Mengeneinheit, "", OffeneLieferung.Einkaufspreis.ToString(),
														   MengenString(OffeneLieferung.Bestand, 2), MengenString(OffeneLieferung.InBeMenge, 2)}, StandardFont,
					Y);
				// Drawn from NY rather than Y, so a description that wraps over several lines sits
				// next to the two rows.
				float Y3 = DrawItemsLine(new object[] {
														   "", "", "", OffeneLieferung.Bezeichnung, "", "", ""}, StandardFont,
					NY);
				// The next item starts below whichever part ends lower: rows ending at 120 and a
				// description ending at 135 give 135, plus a gap of 4, which is 139.
				Y = System.Math.Max(Y2, Y3);
				Y += 4;
				iIndex++;
			}
			if (iIndex < OffeneLieferungen.Length)
				return true;
			// The footer's result decides whether another page is requested.
			return DrawReportFooter(Y);
		}
	}
}
