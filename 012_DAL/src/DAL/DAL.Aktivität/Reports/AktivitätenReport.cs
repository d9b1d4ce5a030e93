/*
 * Prints a list of activities over as many pages as needed. The constructor copies the entries of
 * an activity view list into a local ArrayList. It also sets the heading, using today's date, and
 * the description, from the list's sort column and description text. Print is called once per page
 * and lays out rows until the page is full, with the shared iIndex cursor carrying the position
 * from one page to the next.
 */
using System;
using System.Drawing.Printing;
using System.Collections;
using DAL.Common.Reports;
using DAL.Common;
using DAL.Konstante;
using DAL.Stammdaten;
using DAL.Kontakt;
using DAL.Firmendaten;

namespace DAL.Aktivität.Reports
{
    public class AktivitätenReport : MLReport
    {
        protected ArrayList Aktivitäten = new ArrayList();

        public AktivitätenReport(AktivitätViewList AktivitätViewList, KontaktItemView Verantwortlicher)
            : base(Drucker.NULL)
        {
            Überschrift = "Aktivitätenübersicht vom " + DateTime.Today.ToLongDateString();
            Listenbeschreibung = AktivitätViewList.SortColumn.ToString()
                + "\n" + AktivitätViewList.Description;

            foreach (AktivitätItemView Art in AktivitätViewList)
            {
                Aktivitäten.Add(Art);
            }
            Spalten = new Spalte[5];
            Spalten[0] = new Spalte("Datum", 20, false, MLReport.sfLeftTrim);
            Spalten[1] = new Spalte("Name", 30, false, MLReport.sfLeftTrim);
            Spalten[2] = new Spalte("Text", 0, true, true, MLReport.sfLeftTrim);
            Spalten[3] = new Spalte("Verantwortlicher", 30, false, MLReport.sfLeftTrim);
            Spalten[4] = new Spalte("Status", 25, false, MLReport.sfLeftTrim);


        }
        protected override bool Print(int Pagenumber)
        {
            // iIndex lives on past each call; setting it back to zero on the first page starts
            // every new print run with the first activity.
            if (Pagenumber == 1) iIndex = 0;

            //Seitenkopf zeichnen
            float y = Margins.Top;
            if (Pagenumber == 1) y = DrawReportHeader(y);
            y = DrawPageHeader(y);

            //Kopfpositionen übernehmen
            float tmp = DrawCutItems(StandardFont, y);
            // The position from DrawCutItems is taken, plus a 3-unit gap, only if it lies below
            // the current y.
            if (tmp > y) y = tmp + 3;

            while (iIndex < Aktivitäten.Count)
            {
                // If one more StandardFont line would cross the bottom margin, returning true asks
                // for another page, and iIndex still points at the row that did not fit.
                if (y + TextHeight(StandardFont) > Margins.Bottom)
                {
                    return true;
                }
                else
                {
                    AktivitätItemView Art = (AktivitätItemView)Aktivitäten[iIndex];

                    // Substring(4) drops the first four characters of the status text, so that
                    // text must be at least four characters long.
                    y = DrawItemsLine(new object[] { Art.Termin.ToShortDateString(),
                        Art.Kontakt,
                        Art.Bemerkung,
                        Art.Verantwortlicher,
                        Art.Status.Substring(4)}, SmallFont, y);
                    y = y + 3;
                    iIndex++;
                }
            }
            if (iIndex < Aktivitäten.Count) return true;

            // Once every row is drawn, the footer's result decides whether another page follows.
            return DrawReportFooter(y);
        }
    }
}
