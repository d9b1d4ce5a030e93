/*
 * Prints one line per automatically created order, taking its number, supplier name, PLZ and Ort
 * from each BestellKopfzeile's KopfzeileItem. Print is called per page and resumes at iIndex. It
 * draws the report header only on page 1 and a page header on every page, and adds the report
 * footer after the last order.
 */
using System;
using DAL.Common.Reports;
using System.Data.OleDb;
using DAL.Stammdaten;
using DAL.Firmendaten;
using DAL.Auftrag;
using DAL.Auftrag.Reports;
using DAL.Auftrag.Reports.DBAL;

namespace DAL.Bestellwesen.Reports
{
	public class ErzeugteBestellungen : MLReport
	{
		private BestellKopfzeile[] Bestellungen;

		public ErzeugteBestellungen(FirmenDaten fd, BestellKopfzeile[] Bestellungen) : 
			base(Drucker.BriefpapierEinlage)
		{
			Überschrift = "Liste der autom. erstellten Bestellaufträge vom " + DateTime.Today.ToShortDateString();
			this.Bestellungen = Bestellungen;

			Spalten = new Spalte[4];
			Spalten[0] = new Spalte("Auf-Nr", 15f, sfLeftTrim);
			Spalten[1] = new Spalte("Lieferant", 0f, true, sfLeftTrim);
			Spalten[2] = new Spalte("PLZ", 20f, sfLeftTrim);
			Spalten[3] = new Spalte("Ort", 35f, sfLeftTrim);
		}


		protected override bool Print(int Pagenumber)
		{
			if(Pagenumber == 1) iIndex = 0;
			float Y = Margins.Top;
			if(Pagenumber == 1) Y = DrawReportHeader(Y);

			Y = DrawPageHeader(Y);

			float fMinTextHöhe = TextHeight(SmallFont) * 2f;
			for(; iIndex < Bestellungen.Length; iIndex++)
			{
				// One standard line must fit above the bottom margin; otherwise true ends the page
				// and the same order opens the next.
				if(Y + TextHeight(StandardFont) > Margins.Bottom) return true;

				BestellKopfzeile Bestellung = Bestellungen[iIndex];
				KopfzeileItem Item = Bestellung.KopfzeileItem;
				object[] items = new object[4];
				items[0] = Item.Verwaltungsnummer; //Auftragsnummer
				// Zuname and Vorname, joined by a space, share the Lieferant column.
				items[1] = Item.Zuname + " " + Item.Vorname;
				items[2] = Item.PLZ;
				items[3] = Item.Ort;

				Y = DrawItemsLine(items, StandardFont, Y);
			}
			
			if(iIndex < Bestellungen.Length) return true;
			else return DrawReportFooter(Y);
		}
	}
}
