/*
 * Prints an order list, whose heading marks it as including the archive, grouped by date with
 * optional per-currency subtotals after each date; the constructor loads the rows through
 * AuftragslisteSQLCommand. Print draws one page per call, picking up from iIndex, LetztesDatum and
 * Tagessummen, which hold the next row, the last printed date and the open totals between calls.
 * Only page 1 resets that state, so printing has to begin there.
 */
using System;
using System.Collections.Generic;
using DAL.Firmendaten;
using DAL.Common.Reports;
using DAL.Auftrag.Reports.DBAL;
using System.Collections;

namespace DAL.Auftrag.Reports
{
    public class AuftragslisteGesamtPLZ : AUAGListeBase
    {
        protected DateTime LetztesDatum = DateTime.MinValue;
        /// <summary>
        /// Open per-currency totals for the current date; printed in sorted key order.
        /// </summary>
        protected SortedList Tagessummen = new SortedList();
        /// <summary>
        /// When false, DrawTagessummen leaves Y as it is and no subtotal blocks are printed.
        /// </summary>
        protected bool bTagessummen = false;
        public AuftragslisteGesamtPLZ(FirmenDaten fd, int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis, int PLZVon, int PLZBis, DateTime DatumVon, DateTime DatumBis, bool bSortiertNachLieferdatum, bool Tagessummen)
            : base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis, bSortiertNachLieferdatum ? Sortierdatum.Lieferdatum : Sortierdatum.Auftragsdatum)
        {
            Überschrift = "Auftragsliste gesamt nach PLZ sortiert inkl. Archiv vom " + DateTime.Today.ToShortDateString();
            Listenbeschreibung += "\nPLZ von " + PLZVon.ToString() + " bis " + PLZBis.ToString();
            if (bSortiertNachLieferdatum)
                Listenbeschreibung += "\nsortiert nach Lieferdatum";
            else
                Listenbeschreibung += "\nsortiert nach Auftragsdatum";
            AuftragslisteSQLCommand cmd = new AuftragslisteSQLCommand(fd.Database.ServerConnection, fd.Tabellennamen, VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, PLZVon, PLZBis, DatumVon, DatumBis, bSortiertNachLieferdatum,false);
            ReadKopfzeilen(cmd.ExecuteReader());
            Listenbeschreibung = "PLZ/" + Listenbeschreibung;
            // Only the flag is set here, since the parameter Tagessummen hides the field.
            bTagessummen = Tagessummen;

            // Print and DrawTagessummen fill nine-cell arrays by these indexes; column 8 carries
            // just the minus sign for the amount in column 7.
            Spalten = new Spalte[9];
            Spalten[0] = new Spalte("Auftrag", 17f, false, MLReport.sfLeftTrim);
            Spalten[1] = new Spalte("Status", 25f, false, MLReport.sfLeftTrim);
            Spalten[2] = new Spalte("Adr-Nr", 15f, false, MLReport.sfRight);
            Spalten[3] = new Spalte("Name", 70f, true, MLReport.sfLeftTrim);
            Spalten[4] = new Spalte("PLZ", 15f, false, MLReport.sfLeftTrim);
            Spalten[5] = new Spalte("Ort", 70f, true, MLReport.sfLeftTrim);
            Spalten[6] = new Spalte("WKZ", 12f, false, MLReport.sfLeftTrim);
            Spalten[7] = new Spalte("Auftragswert", 25f, false, MLReport.sfRight);
            Spalten[8] = new Spalte("", 3f, false, MLReport.sfLeftTrim);
        }

        /// <summary>
        /// Gives back the new Y, or 0 if the block would not fit; then nothing is drawn and the
        /// totals are kept so the next page can retry.
        /// </summary>
        protected virtual float DrawTagessummen(float Y, DateTime Datum)
        {
            if (!bTagessummen) return Y;
            int Anz = Tagessummen.Keys.Count;
            //Position links vom Betrag
            float x1 = Margins.Left;
            // x1 ends at Margins.Left + 17+25+15+70, the start of column 4, placing the label left
            // of the currency and amount cells.
            for (int i = 0; i < 4; i++)
                x1 += Spalten[i].Width;


            // Needs one text line per currency and the two 3-unit gaps: three currencies at text
            // height 4 need 3*4+6 = 18 units.
            if (Y + TextHeight(MLReport.StandardFont) * Anz + 6 > Margins.Bottom)
                return 0;
            Y += 3;
            // This Y is not advanced, so the label and the first currency line share a row.
            DrawTextLine("Auftragswert " + Datum.ToShortDateString() + " :", MLReport.StandardFontBold, x1, Y);
            object[] Zeile = new object[9];
            foreach (string Währung in Tagessummen.Keys)
            {
                Zeile[6] = Währung;
                double Wert = (double)Tagessummen[Währung];
                // The sign goes to its own cell: a total of -80 is printed as BetragString(80)
                // with "-".
                double WertMitVZ = Wert < 0 ? -Wert : Wert;
                Zeile[7] = MLReport.BetragString(WertMitVZ);
                Zeile[8] = Wert < 0 ? "-" : "";
                Y = DrawItemsLine(Zeile, MLReport.StandardFont, Y);
            }
            Y += 3;

            Tagessummen = new SortedList();

            return Y;

        }

        /// <summary>
        /// Returns true whenever it stops on a full page, with iIndex left at the first unprinted
        /// row.
        /// </summary>
        protected override bool Print(int Pagenumber)
        {
            //Initialisierungen beim ersten Aufruf
            if (Pagenumber == 1)
            {
                LetztesDatum = DateTime.MinValue;
                Tagessummen = new SortedList();
                iIndex = 0;
            }

            float Y = Margins.Top;
            //evtl. Überschrift auf der zweiten Seite
            if (Pagenumber > 0)
                Y = DrawReportHeader(Y);

            Y = DrawPageHeader(Y, false);
            //Druck der Zeilen
            while (iIndex < Aufträge.Count)
            {
                //Prüfen ob es noch auf die Seite passt
                if (Y + TextHeight(MLReport.StandardFont) > Margins.Bottom)
                    return true;

                AuftraglistenZeile Auftrag = (AuftraglistenZeile)Aufträge[iIndex];

                //bei Änderung des Datums alte Daten drucken
                if (Auftrag.Datum != LetztesDatum && iIndex > 0)
                {
                    // On 0 the page ends before this row; with LetztesDatum and the totals
                    // untouched, the next page prints these totals first.
                    Y = DrawTagessummen(Y, LetztesDatum);
                    if (Y == 0)
                        return true;
                }

                //neue Überschrift beim Datum ausgeben
                if (LetztesDatum != Auftrag.Datum)
                {
                    //genug Platz auf der Seite für Datum- und Überschriftzeile
                    if (Y + TextHeight(MLReport.StandardFont) * 2 > Margins.Bottom)
                        return true;
                    Y = DrawTextLine(Auftrag.Datum.ToShortDateString(), MLReport.StandardFontBold, Y);
                }

                object[] Zeile = new object[9];
                Zeile[0] = Auftrag.Auftragsnummer;
                Zeile[1] = Auftrag.Status;
                Zeile[2] = Auftrag.Adressnummer;
                Zeile[3] = Auftrag.Name;
                Zeile[4] = Auftrag.PLZ;
                Zeile[5] = Auftrag.Ort;
                Zeile[6] = Auftrag.Währung;
                double Wert = Auftrag.Auftragswert < 0 ? -Auftrag.Auftragswert : Auftrag.Auftragswert;
                Zeile[7] = MLReport.BetragString(Wert);
                Zeile[8] = Auftrag.Auftragswert < 0 ? "-" : "";

                Y = DrawItemsLine(Zeile, MLReport.StandardFont, Y);
                // Moved on only after drawing, so a page break earlier in this pass retries the
                // same row; afterwards the amount is added to its currency's total, creating the
                // entry on first use.
                LetztesDatum = Auftrag.Datum;
                iIndex++;

                //Daten aktualisieren
                if (Tagessummen.ContainsKey(Auftrag.Währung))
                    Tagessummen[Auftrag.Währung] = (double)Tagessummen[Auftrag.Währung] + Auftrag.Auftragswert;
                else
                    Tagessummen[Auftrag.Währung] = Auftrag.Auftragswert;

            }

            // Pushing iIndex past Count before the final totals makes a later call skip this block
            // and go to DrawAuftragssummen, so the totals are not printed again.
            if (iIndex == Aufträge.Count)
            {
                //erst den Index inkrementieren um den letzten Tag korrekt auszuwerten
                iIndex++;
                Y = DrawTagessummen(Y, LetztesDatum);
                if (Y == 0)
                {
                    // The final totals did not fit; back to Count so the next page tries again.
                    iIndex--;
                    return true;
                }
            }

            if (iIndex < Aufträge.Count)
                return true;

            return DrawAuftragssummen(Y);
        }
    }
}
