/*
 * Prints stock for an inventory in one of two forms: a count sheet with blank quantity fields to
 * fill in by hand, or a record of the stored stock. The constructor builds the heading and a
 * multi-line description of the storage, location, product group and article ranges. It then
 * fetches the matching inventory entries for the reference date through fd.InventurViewList and
 * copies them into an array. Print works through that array page by page, using the inherited
 * iIndex cursor. In count mode it can add extra space above each row.
 */
using System;
using System.Drawing.Printing;
using DAL.Common;
using DAL.Firmendaten;
using DAL.Inventur.Reports;
using DAL.Konstante;
using DAL.Artikel;
using DAL.Common.Reports;
using DAL.Stammdaten;

namespace DAL.Inventur.Reports
{
    public class Artikelbestand : MLReport
    {
        private InventurItemView[] Inventureinträge;
        private bool Zählliste = false;
        // bei Fliesen-Stückelung: Zeilenabstand im Druckprotokoll für genügend Platz zum Schreiben
        private int Zähllistezeilenabstand = 0;
        /// <summary>
        /// The range bounds are passed both to the description text and to the inventory query, so
        /// the printed description matches what is listed.
        /// </summary>
        public Artikelbestand(FirmenDaten fd, KonstanteItemView LagerVon, KonstanteItemView LagerBis,
            KonstanteItemView WarengruppVon, KonstanteItemView WarengruppeBis,
            string LagerplatzVon, string LagerplatzBis, string ArtikelnummerVon, string ArtikelnummerBis,
            DateTime Inventurstichtag, InventurViewListSortColumns SortColumn,
        bool zaehlliste)
            : base(Drucker.NULL)
        {
            Zählliste = zaehlliste;

            if (Zählliste)
            {
                Überschrift = "Inventuraufnahmeliste (Zählliste) vom " + DateTime.Today.ToShortDateString();
                // wenn Fliesen-Stückelung im Projektschalter aktiviert:
                // erhöhter Zeilenabstand.
                if (fd.Projektschalter(ProjektschalterID.IgnorierteVergleichsfelder).IndexOf("FLIESEN") != -1)
                {
                    // The 10 units are added above every row in Print and are counted in the
                    // page-break test.
                    Zähllistezeilenabstand = 10;
                }
            }
            else
            {
                Überschrift = "Abspeichern des Artikelbestandes vom " + DateTime.Today.ToShortDateString();
            }


            ListenbeschreibungText = "Inventurstichtag:";
            Listenbeschreibung = Inventurstichtag.ToLongDateString();

            // If both storage bounds compare equal, the line names that one storage with number
            // and label; otherwise it shows only the two numbers.
            if (LagerVon == LagerBis)
            {
                Listenbeschreibung = Listenbeschreibung + "\nLager: " + LagerVon.Nummer + " " + LagerVon.Bezeichnung;
            }
            else
            {
                Listenbeschreibung = Listenbeschreibung + "\nLager von " + LagerVon.Nummer + " bis " + LagerBis.Nummer;
            }

            Listenbeschreibung = Listenbeschreibung + "\nLagerplatz von " + LagerplatzVon + " bis " + LagerplatzBis;
            Listenbeschreibung = Listenbeschreibung + "\nWarengruppe von " + WarengruppVon.Nummer + " bis " + WarengruppeBis.Nummer;
            // The article bounds are shown in display form through ArtikelnummerConverter, while
            // the raw values go to the query.
            Listenbeschreibung = Listenbeschreibung + "\nArtikel von " + ArtikelnummerConverter.ToView(ArtikelnummerVon) +
                " bis " + ArtikelnummerConverter.ToView(ArtikelnummerBis);

            InventurViewList Inventur;
            Inventur = fd.InventurViewList(LagerVon, LagerBis, WarengruppVon,
                WarengruppeBis, LagerplatzVon, LagerplatzBis, ArtikelnummerVon, ArtikelnummerBis, Inventurstichtag);

            // SortColumn is set before the entries are copied, so the array and the printout take
            // the order the list gives under that column.
            Inventur.SortColumn = SortColumn;
            // Print reads only this array, so the page count rests on this copy.
            Inventureinträge = new InventurItemView[Inventur.Count];

            for (int i = 0; i < Inventureinträge.Length; i++)
                Inventureinträge[i] = (InventurItemView)Inventur[i];

            Spalten = new Spalte[5];
            Spalten[0] = new Spalte("WGR", 15, false, MLReport.sfRight);
            Spalten[1] = new Spalte("LG-PL.", 15, false, MLReport.sfLeftTrim);
            Spalten[2] = new Spalte("Artikel", 15, false, MLReport.sfRight);
            Spalten[3] = new Spalte("Bezeichnung", 0, true, true, MLReport.sfLeftTrim);
            Spalten[4] = new Spalte("Bestand", 35, false, MLReport.sfRight);
        }
        protected override bool Print(int Pagenumber)
        {
            if (Pagenumber == 1) iIndex = 0;

            //Seitenkopf zeichnen
            float y = Margins.Top;
            if (Pagenumber == 1) y = DrawReportHeader(y);

            y = DrawPageHeader(y);
            // Adds a 4-unit gap under the page header.
            y += 4;

            //Kopfpositionen übernehmen
            float tmp = DrawCutItems(StandardFont, y);
            if (tmp > y) y = tmp + 2;

            while (iIndex < Inventureinträge.Length)
            {
                // The row spacing is part of the test, so a count-sheet row and its writing space
                // always land on the same page.
                if (y + TextHeight(StandardFont) + Zähllistezeilenabstand> Margins.Bottom)
                {
                    return true;
                }
                else
                {
                    InventurItemView Art = Inventureinträge[iIndex];
                    // The row is drawn at y plus the spacing; with spacing 10 and y at 500, the
                    // text starts at 510. In count mode the quantity column gets a blank line
                    // pattern to write on instead of the formatted stock.
                    y = DrawItemsLine(new object[] { Art.Warengruppe, Art.Lagerplatz, Art.Artikelnummer, Art.Bezeichnung,
                        (Zählliste ? "__________,____" : MLReport.MengenString(Art.Bestand,2)) }, StandardFont, y + Zähllistezeilenabstand, 0);
                    // Leaves a 2-unit gap under each row.
                    y = y + 2;
                    iIndex++;
                }
            }

            if (iIndex < Inventureinträge.Length) return true;

            return DrawReportFooter(y);
        }
    }
}
