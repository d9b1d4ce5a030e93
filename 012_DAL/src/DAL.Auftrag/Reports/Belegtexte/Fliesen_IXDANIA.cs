/*
 * Prints a document's position lines in a ten-column grid, on top of the Standard_IXDANIA report
 * base. InitReport builds the columns: price and amount columns when prices or sums are shown,
 * otherwise packaging-quantity columns that reuse the same indices. A credit note (Gutschrift)
 * always gets the packaging layout. Print runs once per page and resumes at the shared iIndex,
 * walking Positionszeilen and treating marker rows as page breaks, group starts (__POS__) and
 * subtotals (__ZWISU__); it returns true whenever another page is needed. The running totals and
 * per-group lists live in fields across calls and are reset only when page 1 is printed, so pages
 * must be printed in order starting at 1.
 */
using System;
using System.Collections;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Stammdaten;

namespace DAL.Auftrag.Reports
{
    public class Fliesen_IXDANIA : Standard_IXDANIA
    {
        /// <summary>
        /// Both counts are 10, so Spalten has ten entries in either layout, matching the
        /// ten-element rows that Print fills.
        /// </summary>
        private const int colAnzahl = 10;
        private const int colAnzahlOhnePreis = 10;

        #region Konstruktor
        public Fliesen_IXDANIA(FirmenDaten fd, System.Data.DataSet dsBeleg, Konfiguration.Belegart _Belegart, Drucker Drucker, string Projektschalter)
            : base(fd, dsBeleg, _Belegart, Drucker, Projektschalter)
        {
        }

        /// <summary>
        /// Chains through the five-argument constructor, so the logo flag is set after the base
        /// constructor has run.
        /// </summary>
        public Fliesen_IXDANIA(FirmenDaten fd, System.Data.DataSet dsBeleg, Konfiguration.Belegart _Belegart, Drucker Drucker, string Projektschalter, bool Firmenlogo_drucken)
            : this(fd, dsBeleg, _Belegart, Drucker, Projektschalter)
        {
            FirmenLogoDrucken = Firmenlogo_drucken;
        }

        /// <summary>
        /// Builds on the logo constructor and then sets the customer-number flag, so both flags are
        /// in place once this returns.
        /// </summary>
        public Fliesen_IXDANIA(FirmenDaten fd, System.Data.DataSet dsBeleg, Konfiguration.Belegart _Belegart, Drucker Drucker, string Projektschalter, bool Firmenlogo_drucken, bool Kundennummer_drucken)
            : this(fd, dsBeleg, _Belegart, Drucker, Projektschalter, Firmenlogo_drucken)
        {
            Kundennummer_andrucken = Kundennummer_drucken;
        }


        #endregion

        protected override void InitReport()
        {
            // The indices fix the left-to-right order of the columns; Print finds a column's x
            // position by adding the widths of all lower indices.
            colMenge = 0;
            colMengeVZ = 1;
            colME = 2;
            colArtikel = 3;
            colARTPH = 4;
            colBezeichnung = 5;
            colPreis = 6;
            colPreisVZ = 7;
            colBetrag = 8;
            colBetragVZ = 9;

            // The packaging columns share indices 6 to 9 with price, price sign, amount and amount
            // sign. Only one of the two sets is created below, chosen by MitPreis and MitSumme.
            colVPMenge = 6;
            colVPMengeVZ = 7;
            colVPME = 8;
            colVPMengeFaktor = 9;

            // Headers and labels are read from the configured form texts for the current Sprache
            // and trimmed. An empty Liefertermintext makes Print add the date or week without a
            // label.
            Liefertermintext = ((FirmenStammdaten)fd).Konfigurationen.Formulartext(169, Sprache).Wert.Trim();
            kwText = ((FirmenStammdaten)fd).Konfigurationen.Formulartext(180, Sprache).Wert.Trim();
            // The separating space is added only to a non-empty text, so kwText + week never
            // starts with a stray space.
            if (kwText.Length > 0) kwText += (" ");

            // Clearing both flags here forces a credit note into the packaging-column layout,
            // whatever the flags held before.
            if (_Belegart == Konfiguration.Belegart.Gutschrift)
            {
                MitPreis = false;
                MitSumme = false;
            }

            // Whichever branch is taken, the array has 10 slots because both constants are equal.
            Spalten = new Spalte[MitPreis || MitSumme ? colAnzahl : colAnzahlOhnePreis];

            Spalten[colArtikel] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(128, Sprache).Wert.Trim(), 15, false, MLReport.sfRight);
            Spalten[colARTPH] = new Spalte("", 2, false, MLReport.sfLeftTrim);
            // The description column is the one whose Width Print uses to measure wrapped text
            // heights.
            Spalten[colBezeichnung] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(129, Sprache).Wert.Trim(), 0, true, true, MLReport.sfLeftTrim);
            Spalten[colMenge] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(126, Sprache).Wert.Trim(), 15, false, MLReport.sfRight);
            Spalten[colMengeVZ] = new Spalte("", 2, false, MLReport.sfLeftTrim);
            Spalten[colME] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(127, Sprache).Wert.Trim(), 15, false, MLReport.sfRight);

            // No price and no sum: columns 6 to 9 show packaging quantity, its sign, its unit and
            // the per-package factor.
            if (!MitPreis && !MitSumme)
            {
                Spalten[colVPMenge] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(163, Sprache).Wert.Trim(), 20, false, MLReport.sfRight);
                Spalten[colVPMengeVZ] = new Spalte("", 2, false, MLReport.sfLeftTrim);
                Spalten[colVPME] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(164, Sprache).Wert.Trim(), 20, false, MLReport.sfLeftTrim);
                Spalten[colVPMengeFaktor] = new Spalte("", 20, false, MLReport.sfRight);
            }
            else
            {

                // PreisAnfangPos chooses plain Spalte or PreisSpalte, called with an extra false
                // argument, for the same four columns; headers, widths and formats are the same in
                // both branches.
                if (((FirmenStammdaten)fd).Konfigurationen.PreisAnfangPos.Value)
                {
                    Spalten[colPreis] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(130, Sprache).Wert.Trim(), 20, false, MLReport.sfRight);
                    Spalten[colPreisVZ] = new Spalte("", 2, false, MLReport.sfLeftTrim);
                    Spalten[colBetrag] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(131, Sprache).Wert.Trim(), 20, false, MLReport.sfRight);
                    Spalten[colBetragVZ] = new Spalte("", 2, false, MLReport.sfLeftTrim);
                }
                else
                {
                    Spalten[colPreis] = new PreisSpalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(130, Sprache).Wert.Trim(), 20, false, MLReport.sfRight, false);
                    Spalten[colPreisVZ] = new PreisSpalte("", 2, false, MLReport.sfLeftTrim, false);
                    Spalten[colBetrag] = new PreisSpalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(131, Sprache).Wert.Trim(), 20, false, MLReport.sfRight, false);
                    Spalten[colBetragVZ] = new PreisSpalte("", 2, false, MLReport.sfLeftTrim, false);
                }
            }
        }
        
        protected override bool Print(int Pagenumber)
        {
            bool normal = true;

            // Only the first page resets the cursor and totals; later pages go on from where the
            // previous call returned.
            if (Pagenumber == 1)
            {
                iIndex = 0;
                Übertrag = 0;
                Zwischensumme = 0;

                SummenpositionsTexte = new ArrayList();
                SummenpositionsWerte = new ArrayList();
                // -1 means no group has been opened. A subtotal is pending whenever
                // AktuelleSummenposition and LastSummedSummenposition differ.
                AktuelleSummenposition = -1;
                LastSummedSummenposition = -1;
                AktuelleZusammenfassungSummenposition = -1;

                // Starting at 0 makes the first line with a non-zero delivery note number count as
                // a change of delivery note.
                LastLieferscheinnummer = 0;
            }

            float yPos = Margins.Top;

            if (Pagenumber == 1)
            {
                // Seitenkopf und Reportkopf drucken
                yPos = DrawReportHeader(yPos);
            }

            // Seitenkopf drucken
            yPos = DrawPageHeader(yPos);

            float yCutItems = DrawCutItems(StandardFont, yPos);
            // Extra spacing is added only when DrawCutItems actually moved the position down.
            if (yCutItems > yPos) yPos = yCutItems + (LeerzeilenZwischenPositionen) * (5);

            // Two lines plus 2 units are kept free at the bottom. The finally block draws the
            // carry-over text there on every page but the last.
            float fFooterspace = TextHeight(StandardFont) * 2 + 2;


            // Positionszeilen
            try
            {
                #region Monatsrechnung
                // The monthly invoice block is drawn once, on page 1, and only for Rechnungsart 2
                // with a non-empty Lieferscheine text.
                if (PageNumber == 1)
                {
                    if (Rechnungsart == 2)
                    {
                        if (Lieferscheine != "")
                        {
                            yPos = DrawMonatsrechnung(Lieferscheine, yPos);
                        }
                    }
                }
                #endregion

                // iIndex advances only when a line is fully printed or skipped as a marker. Any
                // early return leaves it pointing at the line to print on the next page.
                while (iIndex < Positionszeilen.Length)
                {
                    Positionszeile Positionszeile = Positionszeilen[iIndex];

                    #region Pagebreak
                    // The marker is consumed before returning, so the next page starts with the
                    // line after it and the marker itself prints nothing.
                    if (Positionszeile.Artikelnummer == "__PAGE__BREAK__")
                    {
                        iIndex++;
                        return true;
                    }
                    #endregion
                    #region Position
                    if (Positionszeile.Artikelnummer == "__POS__")
                    {

                        //
                        // Summenpositionsinformationen sammeln
                        //
                        if (LastSummedSummenposition != AktuelleSummenposition)
                        {
                            // Die Zwischensumme der letzten Summenposition muss hier ausgegeben werden
                            DrawSummenpositionSummierung(ref yPos);
                            return true;
                        }

                    }
                    #endregion
                    #region ZWISU
                    // A subtotal line shows what was added since the previous subtotal. With
                    // Übertrag 500 and Zwischensumme 200 it shows 300, and Zwischensumme becomes
                    // 500. Mengeneinheit "Leer" keeps the quantity and packaging columns empty.
                    if (Positionszeile.Artikelnummer == "__ZWISU__")
                    {
                        Positionszeile.Preis = 0;
                        Positionszeile.Mengeneinheit = "Leer";

                        Positionszeile.Positionspreis = Übertrag - Zwischensumme;
                        Positionszeile.Zusatztext = "";
                        Positionszeile.VerpackungsmengeEinheit = "";
                        Positionszeile.Verpackungsmenge = 0;

                        Zwischensumme += Positionszeile.Positionspreis;
                    }
                    #endregion

                    // The estimate covers the wrapped description, one standard line each for
                    // discounts and beer tax when sums are printed, and the small-font piece
                    // lengths.
                    float fTextHeight = TextHeight(Positionszeile.Text, Spalten[colBezeichnung].Width, StandardFont);

                    if (Positionszeile.KonditionenrabattWert != 0 && MitSumme)
                        fTextHeight += TextHeight(StandardFont);
                    if (Positionszeile.SonderrabattWert != 0 && MitSumme)
                        fTextHeight += TextHeight(StandardFont);
                    if (Positionszeile.BiersteuerWert != 0 && MitSumme)
                        fTextHeight += TextHeight(StandardFont);
                    if (Positionszeile.Stücklängen != "") fTextHeight += TextHeight(Positionszeile.Stücklängen, Spalten[colBezeichnung].Width, SmallFont);

                    // Capping at 40 lets a very tall entry still be placed on a fresh page instead
                    // of never fitting.
                    if (fTextHeight > 40)
                        fTextHeight = 40;

                    // If the line does not fit above the reserved footer area, the page ends and
                    // the same line is tried again on the next page.
                    if (yPos + fTextHeight > Margins.Bottom - fFooterspace)
                        return true;

                    // One empty cell per column; cells left empty print nothing.
                    object[] objRow = { "", "", "", "", "", "", "", "", "", "" };


                    //----------------------------------------
                    // Überschrift für Lieferscheine drucken
                    //----------------------------------------
                    if (Positionszeile.Lieferscheinnummer != LastLieferscheinnummer)
                    {
                        // Only a collective invoice (Rechnungsart 1) draws a header for each
                        // delivery note; other kinds just record the new number.
                        if (Rechnungsart == 1) // Sammelrechnung
                        {
                            if (Spedition)
                            {
                                // With Spedition set, room is checked for six standard lines plus
                                // 10.5 before the header is drawn, so the block is not started too
                                // close to the footer.
                                float Speditionsblockhöhe = 6 * TextHeight(StandardFont) + 10.5f;

                                if (yPos + Speditionsblockhöhe > Margins.Bottom - fFooterspace)
                                    return true;
                            }

                            yPos = DrawSammelrechnungHeader(Positionszeile.Lieferscheinnummer, Positionszeile.Lieferscheindatum, yPos, ref normal, fFooterspace);
                        }

                        // The number is recorded before the second fit check. If that check ends
                        // the page, the header is not drawn again and the line continues on the
                        // next page.
                        LastLieferscheinnummer = Positionszeile.Lieferscheinnummer;

                        // The header took space, so the line's fit is checked again against the
                        // new position.
                        if (yPos + fTextHeight > Margins.Bottom - fFooterspace)
                            return true;
                    }
                    // A new group is opened only after the line is known to fit. Text and a zero
                    // value are added together and the counter moves on, so AktuelleSummenposition
                    // always equals the last list index.
                    if (Positionszeile.Artikelnummer == "__POS__")
                    {
                        SummenpositionsTexte.Add(Positionszeile.Text);
                        SummenpositionsWerte.Add((Double)0.0);
                        AktuelleSummenposition++;
                    }

                    //--------------------------------
                    // Zeileninformationen auffüllen
                    //--------------------------------

                    // Mengeneinheit (nur wenn die Position nicht explizit gesperrt wurde)
                    if (Positionszeile.Menge != 0 && Positionszeile.Mengeneinheit != "Leer")
                    {
                        // The magnitude and the sign go in separate columns: a quantity of -3 puts
                        // 3 in colMenge and "-" in colMengeVZ.
                        objRow[colMenge] = MLReport.MengenString(Math.Abs(Positionszeile.Menge), Positionszeile.Nachkommastellen);
                        objRow[colMengeVZ] = Positionszeile.Menge < 0 ? "-" : "";
                        objRow[colME] = Positionszeile.Mengeneinheit;
                    }

                    string Bezeichnungsstring;

                    Bezeichnungsstring = Positionszeile.Text;

                    // Marker rows show no article number and never get a delivery date line.
                    if (Positionszeile.Artikelnummer != "" && Positionszeile.Artikelnummer != "__POS__" && Positionszeile.Artikelnummer != "__ZWISU__")
                    {
                        objRow[colArtikel] = DAL.Artikel.ArtikelnummerConverter.ToView(Positionszeile.Artikelnummer);

                        // Liefertermin drucken
                        if (_Belegart == Konfiguration.Belegart.Lieferschein)
                        {
                            // Dates in or before year 2000, which includes DateTime's default
                            // value, add no delivery line.
                            if (Positionszeile.Lieferscheindatum.Year > 2000)
                            {
                                // LieferdatumalsDatum picks the short date; otherwise the date is
                                // turned into a calendar week and printed after kwText.
                                if (LieferdatumalsDatum == true)
                                {
                                    if (Liefertermintext != "")
                                    {
                                        Bezeichnungsstring = Bezeichnungsstring + "\n" + Liefertermintext + " " + Positionszeile.Lieferscheindatum.ToShortDateString();
                                    }
                                    else
                                    {
                                        Bezeichnungsstring = Bezeichnungsstring + "\n" + Positionszeile.Lieferscheindatum.ToShortDateString();
                                    }
                                }
                                else
                                {
                                    DateTimeKW KW = new DateTimeKW(Positionszeile.Lieferscheindatum);
                                    if (Liefertermintext != "")
                                    {
                                        Bezeichnungsstring = Bezeichnungsstring + "\n" + Liefertermintext + " " + kwText + KW.ToString();
                                    }
                                    else
                                    {
                                        Bezeichnungsstring = Bezeichnungsstring + "\n" + kwText + KW.ToString();
                                    }
                                }


                            }

                        }
                    }

                    objRow[colBezeichnung] = Bezeichnungsstring;

                    // Preise, Beträge, Mengen, MBEH
                    // nur wenn die Position nicht explizit gesperrt wurde
                    //----------------------------------------
                    if (MitPreis || MitSumme)
                    {
                        // Prices and amounts of zero leave their cells empty. Magnitude and sign
                        // are split as for the quantity.
                        if (MitPreis && Positionszeile.Preis != 0)
                        {
                            objRow[colPreis] = MLReport.PreisString(Math.Abs(Positionszeile.Preis), Positionszeile.Verrechnungsmenge);
                            objRow[colPreisVZ] = Positionszeile.Preis < 0 ? "-" : "";
                        }
                        if (MitSumme && Positionszeile.Positionspreis != 0)
                        {
                            objRow[colBetrag] = MLReport.BetragString(Math.Abs(Positionszeile.Positionspreis));
                            objRow[colBetragVZ] = Positionszeile.Positionspreis < 0 ? "-" : "";
                        }
                    }
                    else
                    {
                        // Packaging data is printed only when the packaging unit differs from the
                        // sales unit and a real quantity is present.
                        if (Positionszeile.Mengeneinheit != Positionszeile.VerpackungsmengeEinheit && Positionszeile.Menge != 0 && Positionszeile.Mengeneinheit != "Leer")
                        {
                            // The quantity is divided by the packaging size and shown with no
                            // decimals, e.g. 12 / 1.5 = 8 packages. A zero packaging size divides
                            // by 1 so no division by zero occurs.
                            if (Positionszeile.Verpackungsmenge != 0)
                                objRow[colVPMenge] = MLReport.MengenString(Math.Abs(Positionszeile.Menge / Positionszeile.Verpackungsmenge), 0);
                            else
                                objRow[colVPMenge] = MLReport.MengenString(Math.Abs(Positionszeile.Menge / 1), 0);
                                
                            objRow[colVPMengeVZ] = Positionszeile.Menge < 0 ? "-" : "";
                            if (Positionszeile.VerpackungsmengeEinheit != "Leer")
                                objRow[colVPME] = Positionszeile.VerpackungsmengeEinheit;
                            else
                                objRow[colVPME] = "";
                            // The factor is always printed with three decimals, even when the
                            // packaging unit is "Leer" and the unit cell stays empty.
                            objRow[colVPMengeFaktor] = MLReport.MengenString(Math.Abs(Positionszeile.Verpackungsmenge), 3);
                        }
                    }

                    if (Positionszeile.Artikelnummer == "__ZWISU__")
                    {
                        // Spaltenstart für Betrag
                        float x = Margins.Left;
                        // Adds the widths of columns 0 to 7 to get the left edge of the amount
                        // column. The rule then spans the amount and its sign column.
                        for (int i = 0; i < colBetrag; i++)
                            x += Spalten[i].Width;

                        DrawHorizontalLine(x, yPos, Spalten[colBetrag].Width + Spalten[colBetragVZ].Width);
                        yPos += 1;
                    }


                    //--------------
                    // Zeile drucken
                    //--------------
                    yPos = DrawItemsLine(objRow, StandardFont, yPos, fFooterspace);

                    // The subtotal amount was already counted into Zwischensumme. Zeroing it keeps
                    // it out of Übertrag and out of the group total below.
                    if (Positionszeile.Artikelnummer == "__ZWISU__")
                        Positionszeile.Positionspreis = 0;

                    // Übertrag is the running carry-over total across pages, which the subtotal
                    // lines and the carry-over text use.
                    Übertrag += Positionszeile.Positionspreis;

                    // ggf. die Stücklängen drucken
                    if (Positionszeile.Stücklängen != "")
                    {
                        // Piece lengths go in the description column in the small font, without
                        // the footer-space argument passed for the main row.
                        object[] Stückrow = { "", "", "", "", "", "", "", "", "", "" };
                        Stückrow[colBezeichnung] = Positionszeile.Stücklängen;
                        yPos = DrawItemsLine(Stückrow, SmallFont, yPos);
                    }

                    // Drucken von Konditionen- und Sonderrabatten --------------------
                    if (Positionszeile.KonditionenrabattWert != 0 && MitSumme)
                    {
                        object[] Konditionenrabattrow = { "", "", "", "", "", "", "", "", "", "" };

                        // The label is the discount percentage plus a configured text.
                        Konditionenrabattrow[colBezeichnung] = Positionszeile.Konditionenrabatt.ToString() + "% " + ((FirmenStammdaten)fd).Konfigurationen.Formulartext(141, Sprache).Wert.Trim();
                        Konditionenrabattrow[colBetrag] = MLReport.BetragString(Positionszeile.KonditionenrabattWert);
                        // A positive discount value prints with "-" and is taken off Übertrag,
                        // e.g. 5.00 shows as "-" 5.00 and lowers the carry-over by 5.
                        Konditionenrabattrow[colBetragVZ] = Positionszeile.KonditionenrabattWert < 0 ? "" : "-";
                        Übertrag -= Positionszeile.KonditionenrabattWert;

                        yPos = DrawItemsLine(Konditionenrabattrow, MLReport.StandardFont, yPos);
                    }
                    if (Positionszeile.SonderrabattWert != 0 && MitSumme)
                    {
                        object[] Sonderrabattrow = { "", "", "", "", "", "", "", "", "", "" };

                        Sonderrabattrow[colBezeichnung] = Positionszeile.Sonderrabatt.ToString() + "% " + ((FirmenStammdaten)fd).Konfigurationen.Formulartext(142, Sprache).Wert.Trim();
                        Sonderrabattrow[colBetrag] = MLReport.BetragString(Positionszeile.SonderrabattWert);
                        Sonderrabattrow[colBetragVZ] = Positionszeile.SonderrabattWert < 0 ? "" : "-";
                        // The special discount follows the same sign and subtraction rules as the
                        // conditions discount.
                        Übertrag -= Positionszeile.SonderrabattWert;

                        yPos = DrawItemsLine(Sonderrabattrow, MLReport.StandardFont, yPos);
                    }
                    # region Biersteuer
                    // Beer tax works the other way round from the discounts: it keeps its own sign
                    // and is added to Übertrag.
                    if (Positionszeile.BiersteuerWert != 0 && MitSumme)
                    {
                        object[] Biersteuer = { "", "", "", "", "", "", "", "", "", "" };

                        Biersteuer[colBezeichnung] = "+ " + ((FirmenStammdaten)fd).Konfigurationen.Formulartext(143, Sprache).Wert.Trim();
                        Biersteuer[colBetrag] = MLReport.BetragString(Positionszeile.BiersteuerWert);
                        Biersteuer[colBetragVZ] = Positionszeile.BiersteuerWert < 0 ? "-" : "";
                        Übertrag += Positionszeile.BiersteuerWert;

                        yPos = DrawItemsLine(Biersteuer, MLReport.StandardFont, yPos);
                    }
                    #endregion
                    //----------------------------------------------------------------

                    //--------------------------------------------
                    // Aufsummieren der Zwischensumme der Position
                    //--------------------------------------------

                    if (AktuelleSummenposition >= 0)
                    {
                        // Group total = position price - conditions discount - special discount +
                        // beer tax; e.g. 100 - 5 - 2 + 1 adds 94. The discounts are counted here
                        // even when MitSumme is off.
                        double posWert = (Double)SummenpositionsWerte[AktuelleSummenposition];
                        posWert += Positionszeile.Positionspreis;
                        posWert -= Positionszeile.KonditionenrabattWert;
                        posWert -= Positionszeile.SonderrabattWert;
                        posWert += Positionszeile.BiersteuerWert;

                        // Writing at Count - 1 hits the same slot that was read, because each Add
                        // is paired with one increment of AktuelleSummenposition.
                        SummenpositionsWerte[SummenpositionsWerte.Count - 1] = posWert;
                    }


                    //----------------------------------
                    // Zusatztext drucken
                    //----------------------------------
                    for (int i = 0; i < objRow.Length; i++)
                    {
                        // The row array is reused for the additional text, so every cell is
                        // cleared first to avoid printing the position's values twice.
                        objRow[i] = "";
                    }
                    objRow[colBezeichnung] = Positionszeile.Zusatztext;
                    yPos = DrawItemsLine(objRow, MLReport.StandardFont, yPos, fFooterspace);
                    // Moving on only here means a page that ends earlier prints the whole line
                    // again, additional text included.
                    iIndex++;

                    yPos += (float)(LeerzeilenZwischenPositionen) * (5);

                }

                // Gab es noch Summenpositionen ?
                if (LastSummedSummenposition != AktuelleSummenposition)
                {
                    // After the last line, any open group still gets its subtotal, on a new page
                    // call if needed.
                    DrawSummenpositionSummierung(ref yPos);
                    return true;
                }

            }
            finally
            {
                // Runs on every exit from the loop, early page breaks included, so each page
                // except the last ends with the carry-over text at the reserved footer position.
                if (PageNumber < PageCount)
                {
                    DrawÜbertrag(((FirmenStammdaten)fd).Konfigurationen.Formulartext(144, Sprache).Wert.Trim(), Margins.Bottom - fFooterspace);
                }
            }

            // Summenpositionszusammenfassung
            if (DrawSummenpositionZusammenfassung(ref yPos))
                return true;

            // Seitenfuß und Reportfuß drucken
            return DrawReportFooter(yPos);

        }

    }

}
