/*
 * Builds a printable list of constants, either from every item of a view list (showing its
 * description as the selection) or only from items whose Nummer lies in a range. Print draws a
 * header, one row per item and a closing count, resuming each page at iIndex.
 */
using System;
using System.Collections;
using DAL.Common.Reports;

namespace DAL.Konstante.Reports
{
	public class Konstantenliste : MLReportInterne
	{
		protected  ArrayList Konst = new ArrayList();

		public Konstantenliste(KonstanteViewList Konstantenlist) 
			: base(Drucker.BriefpapierEinlage)
		{
			Überschrift = "Konstantenliste vom: " + DateTime.Today.ToShortDateString();
			Listenbeschreibung = Konstantenlist.Description;
			if(Listenbeschreibung != "")
			{
				ListenbeschreibungText = "Auswahl:";
			}
            
			foreach (KonstanteItemView Item in Konstantenlist)
				Konst.Add(Item);

			Spalten = new Spalte[4] ;
			Spalten[0] = new Spalte("Kennung", 40f, sfLeftTrim);
			Spalten[1] = new Spalte("Nr.", 10f, sfRight);
			Spalten[2] = new Spalte("Bezeichnung", 0f, true, sfLeftTrim);
			Spalten[3] = new Spalte("Wert", 0f, true, true, sfLeftTrim);
		}

		public Konstantenliste(KonstanteViewList Konstantenlist, int VonNummer, int BisNummer) 
			: base(Drucker.BriefpapierEinlage)
		{
			Überschrift = "Konstantenliste vom: " + DateTime.Today.ToShortDateString();
            
			foreach (KonstanteItemView Item in Konstantenlist)
			{
				// Both bounds are inclusive: VonNummer 5 and BisNummer 7 keep numbers 5, 6 and 7.
				if(Item.Nummer >= VonNummer & Item.Nummer <= BisNummer)
				{
					Konst.Add(Item);
				}
			}

			Spalten = new Spalte[4] ;
			Spalten[0] = new Spalte("Kennung", 40f, sfLeftTrim);
			Spalten[1] = new Spalte("Nr.", 10f, sfRight);
			Spalten[2] = new Spalte("Bezeichnung", 0f, true, sfLeftTrim);
			Spalten[3] = new Spalte("Wert", 0f, true, true, sfLeftTrim);
		}

		protected override bool Print(int Pagenumber)
		{
			// Later pages continue from the iIndex left by the previous call.
			if(Pagenumber == 1) iIndex = 0;
			float Y = Margins.Top;
			Y = DrawReportHeader(Y);

			float fTemp = DrawCutItems(StandardFont, Y);
			// The 3-unit gap is added only when cut items actually advanced Y.
			if(fTemp > Y) Y = fTemp + 3.0f;

			for(; iIndex < this.Konst.Count; iIndex++)
			{
				// Returning true asks for another page; iIndex still points at the unprinted item.
				if(Y + TextHeight(StandardFont) > Margins.Bottom) 
				{
					Y = DrawHorizontalLine(Y);
					return true;
				}
				KonstanteItemView Konst = (KonstanteItemView)this.Konst[iIndex];
				object[] Items = new object[4];
				Items[0] = Konst.Kennung;
				Items[1] = Konst.Nummer;
				Items[2] = Konst.bezeichnung;
				Items[3] = Konst.wert;
				Y = this.DrawItemsLine(Items, StandardFont, Y);
			}

			Y+= 5;
			Y = DrawHorizontalLine(Y);
			// The count covers every listed item, not only this page.
			Y = DrawTextLine(Konst.Count + " Sätze gelistet", StandardFont, Y);
			return false;
		}
	}
}
