/*
 * Prints and exports an invoice journal. The constructor copies the given RechnungsjournalItemView
 * rows into Journaleinträge and totals Bruttowert and USTBetrag per currency and per Rechnungsart
 * into ReSummen and USTSummen. It also defines the eleven output columns. Print runs once per
 * page: it draws rows from iIndex onward, returns true whenever the page is full, and after the
 * last row draws the sum block through DrawRESummen. Save writes the same rows and sums to a
 * semicolon-separated text file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DAL.Auftragsbearbeitung;
using DAL.Stammdaten;
using DAL.Konstante;
using DAL.Inventur;
using DAL.Firmendaten;
using System.IO;

namespace DAL.Rechnungsjournal.Reports
{
    public class Rechnungsjournal : DAL.Common.Reports.StatistikReport
    {
        protected System.Collections.ArrayList Journaleinträge = new System.Collections.ArrayList();
        /// <summary>
        /// Maps Währung to a SortedList that maps Rechnungsart to the summed Bruttowert as a
        /// double. Both levels keep their keys sorted, which fixes the order of the sum lines, and
        /// DrawRESummen and Save read the keys back as strings.
        /// </summary>
        protected System.Collections.SortedList ReSummen = new System.Collections.SortedList();
        /// <summary>
        /// Has the same shape as ReSummen but sums USTBetrag. The constructor adds keys to both
        /// lists together, so every key in one has a partner in the other.
        /// </summary>
        protected System.Collections.SortedList USTSummen = new System.Collections.SortedList();

            public Rechnungsjournal(FirmenDaten fd, RechnungsjournalViewList Rechnungen)
            : base(fd)
        {
            this.fd = fd;

            Überschrift = "Rechnungsjournal vom " + System.DateTime.Today.ToShortDateString();
            ListenbeschreibungText = "Variante: ";
            // Newlines become spaces so the description prints on one line.
            Listenbeschreibung = Rechnungen.Description.Replace("\n", " ");

            foreach (RechnungsjournalItemView j in Rechnungen)
                Journaleinträge.Add(j);

            // Compute sum
            foreach (RechnungsjournalItemView ri in Rechnungen)
            {
                // Example: two EUR rows of Rechnungsart R with Bruttowert 100 and -30 give
                // ReSummen["EUR"]["R"] = 70. A new currency or Rechnungsart starts at 0.0 in both
                // lists first.
                if (!ReSummen.ContainsKey(ri.Währung))
                {
                    ReSummen.Add(ri.Währung, new SortedList());
                    USTSummen.Add(ri.Währung, new SortedList());
                }

                SortedList RESummen = (SortedList)ReSummen[ri.Währung];
                SortedList USTSummen_tmp = (SortedList)USTSummen[ri.Währung];
                if (!RESummen.ContainsKey(ri.Rechnungsart))
                {
                    RESummen.Add(ri.Rechnungsart, 0.0);
                    USTSummen_tmp.Add(ri.Rechnungsart, 0.0);
                }
                RESummen[ri.Rechnungsart] = (double)RESummen[ri.Rechnungsart] + ri.Bruttowert;
                USTSummen_tmp[ri.Rechnungsart] = (double)USTSummen_tmp[ri.Rechnungsart] + ri.USTBetrag;
            }

            // The column order must match the eleven values built per row in Print and Save:
            // number, date, customer, name, currency, amount magnitude, its sign, VAT magnitude,
            // its sign, Rechnungsart and paid date. The untitled columns hold the currency and the
            // minus signs.
            Spalten = new DAL.Common.Reports.Spalte[11];
            int i = 0;
            Spalten[i++] = new DAL.Common.Reports.Spalte("Rech-Nr", 17, false, DAL.Common.Reports.MLReport.sfLeftTrim);
            Spalten[i++] = new DAL.Common.Reports.Spalte("RE-Datum", 20, false, DAL.Common.Reports.MLReport.sfRight);
            Spalten[i++] = new DAL.Common.Reports.Spalte("Adr-Nr", 15, false, DAL.Common.Reports.MLReport.sfRight);
            Spalten[i++] = new DAL.Common.Reports.Spalte("Name", 0, true, DAL.Common.Reports.MLReport.sfLeftTrim);
            Spalten[i++] = new DAL.Common.Reports.Spalte("", 10, false, DAL.Common.Reports.MLReport.sfLeftTrim);
            Spalten[i++] = new DAL.Common.Reports.Spalte("RE-Betrag", 25, false, DAL.Common.Reports.MLReport.sfRight);
            Spalten[i++] = new DAL.Common.Reports.Spalte("", 3, false, DAL.Common.Reports.MLReport.sfLeftTrim);
            Spalten[i++] = new DAL.Common.Reports.Spalte("UST-Betrag", 20, false, DAL.Common.Reports.MLReport.sfRight);
            Spalten[i++] = new DAL.Common.Reports.Spalte("", 3, false, DAL.Common.Reports.MLReport.sfLeftTrim);
            Spalten[i++] = new DAL.Common.Reports.Spalte("RA", 17, false, DAL.Common.Reports.MLReport.sfLeftTrim);
            Spalten[i++] = new DAL.Common.Reports.Spalte("Bezahlt am", 20, false, DAL.Common.Reports.MLReport.sfRight);
        }

        protected bool DrawRESummen(float Y)
        {
            // Each currency needs one line per Rechnungsart plus a total line and a blank line.
            // With two currencies having 3 and 1 Rechnungsarten, NumLines is 8, and the check
            // below asks for 10 line heights.
            int NumLines = 0;
            foreach (SortedList ri in ReSummen.Values)
                NumLines += ri.Count + 2;

            // If the whole block does not fit, nothing is drawn and true requests another page.
            // Print then calls this method again at the top of the next page, since all rows are
            // already out.
            if (Y + TextHeight(StandardFont) * (NumLines + 2) > Margins.Bottom)
                return true;

            Y = DrawHorizontalLine(Y);
            Y += TextHeight(StandardFont);

            // This is the X position of the Name column. The bold Gesamtsumme label is drawn there
            // on the same line as the totals, because DrawTextLine's result is not used to advance
            // Y.
            float StartLR = Margins.Left;
            for (int i = 0; i < 3; i++)
                StartLR += Spalten[i].Width;

            object[] Daten = new object[]
                {
                        "", "", "", "", "", "", "", "", "", "", "", ""
                };

            foreach (string wk in ReSummen.Keys)
            {
                SortedList RE = (SortedList)ReSummen[wk];
                SortedList UST = (SortedList)USTSummen[wk];

                double REFremd = 0, USTFremd = 0;

                Daten[4] = wk;

                foreach (string RA in RE.Keys)
                {
                    Daten[3] = RA;
                    double d = (double)RE[RA];
                    REFremd += d;
                    // Amounts print as a magnitude plus a separate sign column, so -30.5 gives
                    // BetragString(30.5) followed by "-".
                    Daten[5] = BetragString(d < 0 ? -d : d);
                    Daten[6] = d < 0 ? "-" : "";
                    d = (double)UST[RA];

                    USTFremd += d;
                    Daten[7] = BetragString(d < 0 ? -d : d);
                    Daten[8] = d < 0 ? "-" : "";

                    Y = DrawItemsLine(Daten, StandardFont, Y);
                }

                DrawTextLine("Gesamtsumme", StandardFontBold, StartLR, Y);
                // Daten is reused for every line. Clearing Name keeps the last Rechnungsart from
                // printing over the label, and the next currency's rows set it again.
                Daten[3] = "";
                Daten[5] = BetragString(REFremd < 0 ? -REFremd : REFremd);
                Daten[6] = REFremd < 0 ? "-" : "";
                Daten[7] = BetragString(USTFremd < 0 ? -USTFremd : USTFremd);
                Daten[8] = USTFremd < 0 ? "-" : "";
                Y = DrawItemsLine(Daten, StandardFont, Y);

                Y += TextHeight(StandardFont);
            }

            Y -= TextHeight(StandardFont);

            Y = DrawHorizontalLine(Y);

            Y = DrawHorizontalLine(Y);

            return DrawReportFooter(Y);
        }

        protected override bool Print(int Pagenumber)
        {
            // Resetting at page 1 lets the report be printed again from the first row.
            if (Pagenumber == 1)
                iIndex = 0;

            float Y = Margins.Top;

            if (Pagenumber == 1)
                Y = DrawReportHeader(Y);

            Y = DrawPageHeader(Y);

            while (iIndex < Journaleinträge.Count)
            {
                // Drawing stops when one more line would cross the bottom margin, and the next
                // call resumes at iIndex.
                if (Y + TextHeight(StandardFont) > Margins.Bottom)
                    return true;

                RechnungsjournalItemView j = (RechnungsjournalItemView)Journaleinträge[iIndex];
                KonstanteViewList ktv = fd.Konstanten.Auftragsart;
                KonstanteItemView kti = ktv[j.RechnungsartID];

                // The paid date appears when the absolute Zahlung is within 0.001 of the absolute
                // Bruttowert, or when the Auftragsart constant for RechnungsartID has Nummer 4.
                // Example: Bruttowert 100 with Zahlung 99.5 leaves 0.5, so the cell stays empty
                // unless Nummer is 4.
                Y = DrawItemsLine(new object[] {
                        j.Rechnungsnummer, j.Rechnungsdatum.ToShortDateString(), j.Kundennummer, j.Zuname + " " + j.Vorname, j.Währung,
                        BetragString(j.Bruttowert<0?-j.Bruttowert:j.Bruttowert), j.Bruttowert<0?"-":"",
                        BetragString(j.USTBetrag<0?-j.USTBetrag:j.USTBetrag), j.USTBetrag<0?"-":"",
                        j.Rechnungsart.ToString(),
                        (System.Math.Abs(j.Bruttowert) -System.Math.Abs(j.Zahlung)) <= 0.001f | kti.Nummer == 4 ? j.BezahltAm.ToShortDateString() : ""
                }, StandardFont, Y);

                iIndex++;
            }

            if (iIndex < Journaleinträge.Count)
                return true;

            // If not even one line is left on the page, the sums start on a new page.
            if (Y + TextHeight(StandardFont) > Margins.Bottom)
                return true;

            return DrawRESummen(Y);
        }

        public void Save(string fileName)
        {
            // Any exception while opening or writing ends in the empty catch, so Save returns
            // normally without telling the caller, and the file may be incomplete.
            try
            {
                // Passing false overwrites an existing file, and Encoding.Default is the system's
                // default encoding.
                using (StreamWriter W = new StreamWriter(fileName, false, Encoding.Default))
                {
                    // First line, list of columns
                    foreach (DAL.Common.Reports.Spalte s in Spalten)
                    {
                        W.Write(s.Bezeichnung);
                        W.Write(";");
                    }
                    W.WriteLine();

                    foreach (RechnungsjournalItemView j in Journaleinträge)
                    {
                        KonstanteViewList ktv = fd.Konstanten.Auftragsart;
                        KonstanteItemView kti = ktv[j.RechnungsartID];

                        object[] RowData = new object[] {
                                j.Rechnungsnummer, j.Rechnungsdatum.ToShortDateString(), j.Kundennummer, j.Zuname + " " + j.Vorname, j.Währung,
                                BetragString(j.Bruttowert<0?-j.Bruttowert:j.Bruttowert), j.Bruttowert<0?"-":"",
                                BetragString(j.USTBetrag<0?-j.USTBetrag:j.USTBetrag), j.USTBetrag<0?"-":"",
                                        j.Rechnungsart.ToString(),
                                        (System.Math.Abs(j.Bruttowert) -System.Math.Abs(j.Zahlung)) <= 0.001f | kti.Nummer == 4 ? j.BezahltAm.ToShortDateString() : ""
                        };

                        // Every value, including the last, is followed by a semicolon, so each
                        // line ends with one.
                        foreach (object o in RowData)
                        {
                            W.Write(o);
                            W.Write(";");
                        }

                        W.WriteLine();
                    }

                    // Summenwerte
                    object[] RealRowData = {"", "", "", "", "", "", "", "", "", "", "", ""};
                    // Each currency gets one line per Rechnungsart, then an empty line, a line
                    // holding only Gesamtsumme, and the currency's total row. Unlike Print, the
                    // label sits on its own line here.
                    foreach(string wk in ReSummen.Keys)
                    {
                        SortedList RE = (SortedList)ReSummen[wk];
                        SortedList UST = (SortedList)USTSummen[wk];
                        double REFremd = 0, USTFremd = 0;
                        RealRowData[4] = wk;

                        foreach(string RA in RE.Keys)
                        {
                            RealRowData[3] = RA;
                            double d = (double)RE[RA];
                            REFremd += d;
                            RealRowData[5] = BetragString(d < 0 ? -d : d);
                            RealRowData[6] = d < 0 ? "-" : "";
                            d = (double)UST[RA];

                            USTFremd += d;
                            RealRowData[7] = BetragString(d < 0 ? -d : d);
                            RealRowData[8] = d < 0 ? "-" : "";

                            foreach (object o in RealRowData)
                            {
                                W.Write(o);
                                W.Write(";");
                            }
                            W.WriteLine();

                        }
                        W.WriteLine();
                        W.WriteLine("Gesamtsumme");
                        RealRowData[3] = "";
                        RealRowData[5] = BetragString(REFremd < 0 ? -REFremd : REFremd);
                        RealRowData[6] = REFremd < 0 ? "-" : "";
                        RealRowData[7] = BetragString(USTFremd < 0 ? -USTFremd : USTFremd);
                        RealRowData[8] = USTFremd < 0 ? "-" : "";

                        foreach (object o in RealRowData)
                        {
                            W.Write(o);
                            W.Write(";");
                        }
                        W.WriteLine();
                    }
                    W.Flush();
                    W.Close();
                }
            }
            catch
            {
                // Irgendwas ist schief gelaufen... 
            }
        }
    }
}
