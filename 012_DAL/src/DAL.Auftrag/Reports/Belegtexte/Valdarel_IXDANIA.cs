/*
 * Contains a variant of the standard document layout and helper classes for order lists.
 * Valdarel_IXDANIA reuses Standard_IXDANIA's constructor, header, footer and sum logic and changes
 * only the column layout and Print, adding a condition-discount percent column and printing each
 * amount net of that discount. DateTimeKW formats a date as week/year. AUAGListeBase reads one row
 * per order from a data reader and keeps sums per currency; AUAGListeGesamt prints those rows page
 * by page with the sums at the end, and AuftragslisteGesamt fills it from the order list query.
 */
using System;
using System.Collections;

using DAL.Common.Reports;
using DAL.Patches;


namespace DAL.Auftrag.Reports 
{
	/// <summary>
	/// Passes every constructor form unchanged to the base class, so header parsing, discounts and
	/// configuration flags behave exactly as there.
	/// </summary>
	public class Valdarel_IXDANIA : Standard_IXDANIA 
	{
		/// <summary>
		/// These hide the base constants: this layout has 11 columns with prices, and every row
		/// array in Print uses this size.
		/// </summary>
		private const int colAnzahl = 11;
		private const int colAnzahlOhnePreis = 6;

		public Valdarel_IXDANIA(DAL.Firmendaten.FirmenDaten fd, System.Data.DataSet dsBeleg, DAL.Konfiguration.Belegart _Belegart, DAL.Common.Reports.Drucker Drucker, string Projektschalter) : base (fd, dsBeleg, _Belegart, Drucker, Projektschalter)
		{
		}

		public Valdarel_IXDANIA(DAL.Firmendaten.FirmenDaten fd, System.Data.DataSet dsBeleg, DAL.Konfiguration.Belegart _Belegart, DAL.Common.Reports.Drucker Drucker, string Projektschalter, bool Firmenlogo_drucken) : base (fd, dsBeleg, _Belegart, Drucker, Projektschalter, Firmenlogo_drucken)
		{
		}

		public Valdarel_IXDANIA(DAL.Firmendaten.FirmenDaten fd, System.Data.DataSet dsBeleg, DAL.Konfiguration.Belegart _Belegart, DAL.Common.Reports.Drucker Drucker, string Projektschalter, bool Firmenlogo_drucken, bool Kundennummer_drucken) : base (fd, dsBeleg, _Belegart, Drucker, Projektschalter, Firmenlogo_drucken, Kundennummer_drucken)
        {
		}

        /// <summary>
        /// Same as the base layout with colKondRabatt (8) inserted before the amount, which moves
        /// the amount and its sign to 9 and 10.
        /// </summary>
        protected override void InitReport()
        {
            colMenge = 0;
            colMengeVZ = 1;
            colME = 2;
            colArtikel = 3;
            colARTPH = 4;
            colBezeichnung = 5;
            colPreis = 6;
            colPreisVZ = 7;
            colKondRabatt = 8;
            colBetrag = 9;
            colBetragVZ = 10;
            colPosPreis = 11;
            
            Liefertermintext = ((DAL.Stammdaten.FirmenStammdaten)fd).Konfigurationen.Formulartext(169, Sprache).Wert.Trim();
            kwText = ((DAL.Stammdaten.FirmenStammdaten) fd).Konfigurationen.Formulartext(180, this.Sprache).Wert.Trim();
            if (kwText.Length > 0)
                kwText += " ";
            Spalten = new Spalte[(MitPreis || MitSumme) ? colAnzahl : colAnzahlOhnePreis];
            Spalten[colMenge] = new Spalte(((DAL.Stammdaten.FirmenStammdaten)fd).Konfigurationen.Formulartext(126, Sprache).Wert.Trim(), 15, false, MLReport.sfRight);
            Spalten[colMengeVZ] = new Spalte("", 2, false, MLReport.sfLeftTrim);
            Spalten[colME] = new Spalte(((DAL.Stammdaten.FirmenStammdaten)fd).Konfigurationen.Formulartext(127, Sprache).Wert.Trim(), 15, false, MLReport.sfRight);
            Spalten[colArtikel] = new Spalte(((DAL.Stammdaten.FirmenStammdaten) fd).Konfigurationen.Formulartext(128, Sprache).Wert.Trim(), 15, false, MLReport.sfRight);
            Spalten[colARTPH] = new Spalte("", 2, false, MLReport.sfLeftTrim);
            Spalten[colBezeichnung] = new Spalte(((DAL.Stammdaten.FirmenStammdaten) fd).Konfigurationen.Formulartext(129, Sprache).Wert.Trim(), 0, true, true, MLReport.sfLeftTrim);
            // Without prices and sums the layout stops at six columns.
            if (!MitPreis && !MitSumme)
                return;
            if (((DAL.Stammdaten.FirmenStammdaten)fd).Konfigurationen.PreisAnfangPos.Value)
            {
                Spalten[colPreis] = new Spalte(((DAL.Stammdaten.FirmenStammdaten)fd).Konfigurationen.Formulartext(130, Sprache).Wert.Trim(), 20, false, MLReport.sfRight);
                Spalten[colPreisVZ] = new Spalte("", 2, false, MLReport.sfLeftTrim);
                // The discount column, titled Formulartext 154 and 15 wide, is a plain Spalte in
                // both branches.
                Spalten[colKondRabatt] = new Spalte(((DAL.Stammdaten.FirmenStammdaten)fd).Konfigurationen.Formulartext(154, Sprache).Wert.Trim(), 15, false, MLReport.sfRight);
                Spalten[colBetrag] = new Spalte(((DAL.Stammdaten.FirmenStammdaten)fd).Konfigurationen.Formulartext(131, Sprache).Wert.Trim(), 20, false, MLReport.sfRight);
                Spalten[colBetragVZ] = new Spalte("", 2, false, MLReport.sfLeftTrim);
            }
            else
            {
                Spalten[colPreis] = new PreisSpalte(((DAL.Stammdaten.FirmenStammdaten)fd).Konfigurationen.Formulartext(130, Sprache).Wert.Trim(), 20, false, MLReport.sfRight, false);
                Spalten[colPreisVZ] = new PreisSpalte("", 2, false, MLReport.sfLeftTrim, false);
                Spalten[colKondRabatt] = new Spalte(((DAL.Stammdaten.FirmenStammdaten)fd).Konfigurationen.Formulartext(154, Sprache).Wert.Trim(), 15, false, MLReport.sfRight);
                Spalten[colBetrag] = new PreisSpalte(((DAL.Stammdaten.FirmenStammdaten)fd).Konfigurationen.Formulartext(131, Sprache).Wert.Trim(), 20, false, MLReport.sfRight, false);
                Spalten[colBetragVZ] = new PreisSpalte("", 2, false, MLReport.sfLeftTrim, false);
            }
        }


        /// <summary>
        /// Follows the base Print step by step, with these differences: the condition discount has
        /// no line of its own but shows as a percent in colKondRabatt and is taken off the amount,
        /// the height estimate counts no line for it, and the delivery date is appended for
        /// Belegart.Auftrag rather than Auftragsbestätigung. The group lists are replaced on page 1
        /// instead of cleared.
        /// </summary>
        protected override bool Print(int Pagenumber)
		{
			bool bFirst = true;
            float yPos;
            if (Pagenumber == 1)
            {
                iIndex = 0;
                Übertrag = 0;
                Zwischensumme = 0;
                SummenpositionsTexte = new ArrayList();
                SummenpositionsWerte = new ArrayList();
				AktuelleSummenposition = -1;						// -1 steht für den Zeitpunkt zu dem noch nicht gestartet wurde ... also vor der ersten Summennummer
				LastSummedSummenposition = -1;
				AktuelleZusammenfassungSummenposition = -1;
                LastLieferscheinnummer = 0;
            }
            yPos = Margins.Top;

            if (Pagenumber == 1)
            {
                yPos = DrawReportHeader(yPos);
            }
			yPos = DrawPageHeader(yPos);
            
			// positioniert ans Ende des gedruckten Textes
            float maxY = DrawCutItems(StandardFont, yPos);
            if ( maxY > yPos)
				yPos = maxY + LeerzeilenZwischenPositionen * 5;
            
            // bestimme zeilenhöhe für die Tabelle der Position (mind. damit Übertrag und seite passen)
            float deltaCutline = TextHeight(StandardFont) * 2 + 2; // Höhe der Zeilen die min am Ende erhalten bleiben soll

            // deltaCutline keeps two lines plus 2 free for the carry-over drawn in the finally
            // block.
            try
            {
            if (PageNumber == 1)
            {
                if (Rechnungsart == 2)
                {
                    if (Lieferscheine != "")
                        yPos = DrawMonatsrechnung(Lieferscheine, yPos);
                }
            }

            while (iIndex < Positionszeilen.Length)
            {
				Positionszeile p = Positionszeilen[iIndex];
				
				if ( p.Artikelnummer == "__PAGE__BREAK__") // forced break
				{
					iIndex++;
					return true;
				}
				// As in the base class, a new group ends the page after the previous subtotal, and
				// the marker row is handled again on the next page.
				if ( p.Artikelnummer == "__POS__")
				{
					// gab es neue Zwischensummen-Eintragungen ?
					if ( LastSummedSummenposition != AktuelleSummenposition)
							{
							// Zeile berechnen 
							DrawSummenpositionSummierung(ref yPos);
							return true; // neue Seite Seite
						}
				}

                // Shows the amount added since the last subtotal: Übertrag 500 and Zwischensumme
                // 200 give 300, and Zwischensumme becomes 500.
                if (p.Artikelnummer == "__ZWISU__")     // ist nächstes = ISPOS --> Zwischensummen-Eintragung
                {
                    p.Preis = 0;
                    p.Mengeneinheit = "Leer";
                    p.Positionspreis = Übertrag - Zwischensumme;  // eingetragene Positionssumme reduziert um die vorhergehende Positionssumme 
                    p.Zusatztext = "";
                    Zwischensumme += p.Positionspreis;
                }

                // No extra line is counted for the condition discount because it shares the row.
                float height = TextHeight(p.Text, Spalten[colBezeichnung].Width, StandardFont);
                if (p.SonderrabattWert != 0 && MitSumme) height += TextHeight(StandardFont);
                if (p.BiersteuerWert != 0 && MitSumme) height += TextHeight(StandardFont);
                if (p.Stücklängen != "")
                    height += TextHeight(p.Stücklängen, Spalten[colBezeichnung].Width, SmallFont);

                if (height > 40) // max. 4 Zeilen -> 40 Pixel
                    height = 40;

                if (yPos + height > Margins.Bottom - deltaCutline) // Seitenumbruch
                    return true;

                // Row array sized to the 11 columns, with every cell preset to an empty string.
                Object[] Zeile = new Object[colAnzahl];
				Zeile[0] = "";
				Zeile[1] = "";
				Zeile[2] = "";
				Zeile[3] = "";
				Zeile[4] = "";
				Zeile[5] = "";
				Zeile[6] = "";
				Zeile[7] = "";
				Zeile[8] = "";
				Zeile[9] = "";
				Zeile[10] = "";

                // Delivery-note headers appear only for Sammelrechnung; with shipping mode, room
                // for six lines plus 10.5 is checked first.
                if ( p.Lieferscheinnummer != LastLieferscheinnummer)
                {
                    if (Rechnungsart == 1) // Rechnungsart Sammelrechnung
                    {
		                if (Spedition) //Wenn versendet werden soll
                        {
                            float dh = (float)((6) * TextHeight(StandardFont) + 10.5);
                            if (yPos + dh > Margins.Bottom - deltaCutline) // Seitenumbruch
                                return true;
                        }
                        yPos = DrawSammelrechnungHeader(p.Lieferscheinnummer, p.Lieferscheindatum, yPos, ref bFirst, deltaCutline);
                    }
                    LastLieferscheinnummer = p.Lieferscheinnummer;
                    if (yPos + height > Margins.Bottom - deltaCutline) // Seitenumbruch
                        return true;
                }
                if (p.Artikelnummer == "__POS__")
                {
                    SummenpositionsTexte.Add(p.Text);
                    SummenpositionsWerte.Add((double)0);
                    AktuelleSummenposition++;
                }

                if (p.Menge != 0 && p.Mengeneinheit != "Leer")
                {
                    Zeile[colMenge] = MengenString(Math.Abs(p.Menge), p.Nachkommastellen);
                    Zeile[colMengeVZ] = (p.Menge < 0) ? "-" : "";
                    Zeile[colME] = p.Mengeneinheit;
                }

                String Text1 = p.Text;

                if (p.Artikelnummer != "" && p.Artikelnummer != "__POS__" && p.Artikelnummer != "__ZWISU__")
                {
                    Zeile[colArtikel] = DAL.Artikel.ArtikelnummerConverter.ToView(p.Artikelnummer);
                    // Delivery dates after 2000 go under the text, as a date or as a week/year
                    // label.
                    if (_Belegart == DAL.Konfiguration.Belegart.Auftrag) //Liefertermin anzeigen
                    {
                        if (p.Lieferscheindatum.Year > 2000)
                        {
                            if (LieferdatumalsDatum)
                            {
                                if (this.Liefertermintext != "")
                                    Text1 += "\n" + this.Liefertermintext + " " + p.Lieferscheindatum.ToShortDateString();
                                else
                                    Text1 += "\n" + p.Lieferscheindatum.ToShortDateString();
                            }
                            else
                            {
                                DateTimeKW DatumKW = new DateTimeKW(p.Lieferscheindatum);
                                if (this.Liefertermintext != "")
                                    Text1 += "\n" + this.Liefertermintext + " " + this.kwText + DatumKW.ToString();
                                else
                                    Text1 += "\n" + this.kwText + DatumKW.ToString();
                            }
                        }
                    }
                }

				Zeile[colBezeichnung] = Text1;

                if (MitPreis && p.Preis != 0)
                {
                    Zeile[colPreis] = PreisString(Math.Abs(p.Preis), p.Verrechnungsmenge);
                    Zeile[colPreisVZ] = (p.Preis < 0) ? "-" : "";
                }

                // The amount is net of the condition discount: Positionspreis 100 with
                // KonditionenrabattWert 15 prints 85. Rows with Positionspreis 0 show no amount
                // even when they carry a discount.
                if (MitSumme && p.Positionspreis != 0)
                {
                    Zeile[colBetrag] = BetragString(Math.Abs(p.Positionspreis - p.KonditionenrabattWert));
                    Zeile[colBetragVZ] = ((p.Positionspreis - p.KonditionenrabattWert) < 0) ? "-" : "";
                }
                // The percent shows when there is a discount value and prices or sums are on,
                // formatted with 2 decimals via MengenString.
                if ((p.KonditionenrabattWert != 0) && (MitPreis || MitSumme))
                {
                    Zeile[colKondRabatt] = MengenString(Math.Abs(p.Konditionenrabatt),2) + "%" ;
                }
                
				if (p.Artikelnummer == "__ZWISU__" && (MitPreis || MitSumme))
				{
					float x = Margins.Left;
                    for (int i = 0; i < colBetrag; i++)
                        x += Spalten[i].Width;
					DrawHorizontalLine(x, yPos, Spalten[colBetrag].Width + Spalten[colBetragVZ].Width); // über den alten Betrag
					yPos++;
				}


                yPos = DrawItemsLine(Zeile, StandardFont, yPos, deltaCutline);
	            // Subtotal rows are reset after drawing so they stay out of Übertrag.
	            if (p.Artikelnummer == "__ZWISU__") p.Positionspreis = 0;  // eingetragene-Positionssumme erst nach dem Ausdruck auf 0

                Übertrag += p.Positionspreis;

                if (p.Stücklängen != "")
                {
					Zeile = new Object[colAnzahl];
					Zeile[0] = "";
					Zeile[1] = "";
					Zeile[2] = "";
					Zeile[3] = "";
					Zeile[4] = "";
					Zeile[5] = "";
					Zeile[6] = "";
					Zeile[7] = "";
					Zeile[8] = "";
					Zeile[9] = "";
					Zeile[10] = "";
					Zeile[colBezeichnung] = p.Stücklängen;
                    yPos = DrawItemsLine(Zeile, SmallFont, yPos);
                }

				// KonditionenrabattWert / Positionkonditionenrabatt

				if (p.KonditionenrabattWert != 0 && MitSumme)
                {
                    // The discount is only subtracted from Übertrag here and no line is drawn, so
                    // Übertrag matches the net amounts printed above.
                    Übertrag -= p.KonditionenrabattWert;
                }

                // SonderrabattWert
                if (p.SonderrabattWert != 0 && MitSumme)
                {
					Zeile = new Object[colAnzahl];
					Zeile[0] = "";
					Zeile[1] = "";
					Zeile[2] = "";
					Zeile[3] = "";
					Zeile[4] = "";
					Zeile[5] = "";
					Zeile[6] = "";
					Zeile[7] = "";
					Zeile[8] = "";
					Zeile[9] = "";
					Zeile[10] = "";
                    Zeile[colBezeichnung] = p.Sonderrabatt.ToString() + "% " + ((DAL.Stammdaten.FirmenStammdaten)fd).Konfigurationen.Formulartext(142, Sprache).Wert.Trim();
                    Zeile[colBetrag] = BetragString(p.SonderrabattWert);
                    // Special discounts keep their own line, with a positive value shown as "-".
                    Zeile[colBetragVZ] = (p.SonderrabattWert < 0) ? "" : "-";
                    Übertrag -= p.SonderrabattWert;
                    yPos = DrawItemsLine(Zeile, StandardFont, yPos);
                }

                // Biersteuer
                if (p.BiersteuerWert != 0 && MitSumme)
                {
					Zeile = new Object[colAnzahl];
					Zeile[0] = "";
					Zeile[1] = "";
					Zeile[2] = "";
					Zeile[3] = "";
					Zeile[4] = "";
					Zeile[5] = "";
					Zeile[6] = "";
					Zeile[7] = "";
					Zeile[8] = "";
					Zeile[9] = "";
					Zeile[10] = "";
                    Zeile[colBezeichnung] = "+ " + ((DAL.Stammdaten.FirmenStammdaten)fd).Konfigurationen.Formulartext(143, Sprache).Wert.Trim();
                    Zeile[colBetrag] = BetragString(p.BiersteuerWert);
                    Zeile[colBetragVZ] = (p.BiersteuerWert < 0) ? "-" : "";
                    Übertrag += p.BiersteuerWert;
                    yPos = DrawItemsLine(Zeile, StandardFont, yPos);
                }
                
				// Group totals subtract both discounts and add Biersteuer, as in the base class.
				if (AktuelleSummenposition >=0 ) // kommt eine Summe später
                {
                    double val = (double)SummenpositionsWerte[AktuelleSummenposition];
                    val += p.Positionspreis;
					val -= p.KonditionenrabattWert;
                    val -= p.SonderrabattWert;
                    val += p.BiersteuerWert;
                    SummenpositionsWerte[SummenpositionsWerte.Count -1] = val;
                }

				// Clears the last row array and reuses it for the Zusatztext line.
				int i1 = 0;
				for (i1 = 0;i1<Zeile.Length;i1++)
				{
					Zeile[i1] = "";
				}
				Zeile[colBezeichnung] = p.Zusatztext;
                yPos = DrawItemsLine(Zeile, StandardFont, yPos, deltaCutline);

                iIndex++;
                
				yPos += LeerzeilenZwischenPositionen * 5;
			}

            // The final group's subtotal gets its own page end after the last row.
            if ( LastSummedSummenposition != AktuelleSummenposition)
			{
				// Zeile berechnen 
				DrawSummenpositionSummierung(ref yPos);
				return true; // neue Seite Seite
			}
            }
            finally
			{
				// Runs on every exit from the try, so whenever PageNumber is below PageCount the
				// carry-over lands in the reserved bottom space.
				if (PageNumber < PageCount)
				DrawÜbertrag(((DAL.Stammdaten.FirmenStammdaten)fd).Konfigurationen.Formulartext(144, Sprache).Wert.Trim(), Margins.Bottom - deltaCutline);
			}

			// After the items, the group summary and then the footer may each ask for another
			// page.
			if (DrawSummenpositionZusammenfassung(ref yPos))
				return true; //continue on next sheet; Summary page 2
			else
				return DrawReportFooter(yPos);
		}
	}

    #region Hilfsklassen Auftragsliste


    /// <summary>
    /// Formats a date as "week/year" with weeks starting on Monday and week 1 being the first with
    /// at least four days in the new year.
    /// </summary>
    public class DateTimeKW
    {
        #region Private Variablen
        private DateTime _Datum;
        #endregion
        #region Konstruktor
        public DateTimeKW(DateTime Datum)
        {
            this._Datum = Datum;
        }
        #endregion
        #region Überschriebene Methoden
        public override string ToString()
        {
            System.Globalization.GregorianCalendar gCalendar = new System.Globalization.GregorianCalendar();
            int Wochenzahl = gCalendar.GetWeekOfYear(this._Datum, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
            // GetWeekOfYear with FirstFourDayWeek can return 53 for late-December days that belong
            // to week 1 of the next year; if the date one week later is in week 2, the week is
            // reported as 1.
            if (Wochenzahl > 52)
            {
                DateTime DatumNaechsteWoche = this._Datum.AddDays(7);
                int Wochenzahl_Check = gCalendar.GetWeekOfYear(DatumNaechsteWoche, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);
                if (Wochenzahl_Check == 2)
                {
                    Wochenzahl = 1;
                }
            }

            // Week 1 in December is labelled with the next year, so such a day reads "1/" followed
            // by the following year.
            if (Wochenzahl == 1 && this._Datum.Month == 12)
            {
                int JahrPlus = this._Datum.Year + 1;
                return Wochenzahl.ToString() + "/" + JahrPlus.ToString();
            }
            else
            {
                return Wochenzahl.ToString() + "/" + this._Datum.Year.ToString();
            }
        }
        #endregion
    }

    /// <summary>
    /// Base for order and offer lists: the constructor sets the labels and selection text from the
    /// sort date and ranges, ReadKopfzeilen fills Aufträge and the per-currency sums, and
    /// DrawAuftragssummen prints those sums before the footer.
    /// </summary>
    public class AUAGListeBase : MLReport
    {
        protected Sortierdatum Sortierdatum;							
        protected System.Collections.ArrayList Aufträge = new System.Collections.ArrayList();
        /// <summary>
        /// Keyed by currency; SortedList keeps the currencies in key order for printing.
        /// </summary>
        protected System.Collections.SortedList Auftragssummen = new System.Collections.SortedList();

        // Die Bezeichnung, wie das Datum, das zur Sortierung herangezogen wird, heißt
        protected string Datumsbezeichnung = "";
        protected string KopfzeileBezeichnung = "";
        protected string KopfzeilewertBezeichnung = "";

        protected AUAGListeBase(int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis
            , DateTime DatumVon, DateTime DatumBis, Sortierdatum sd)
            : base(Drucker.Laserdrucker)
        {
            Sortierdatum = sd;

            // Only the offer date sets a title here; the other sort modes leave Überschrift to
            // subclasses.
            switch (sd)
            {
                case Sortierdatum.Angebotsdatum:
                    Überschrift = "Angebotsliste vom " + DateTime.Today.ToShortDateString();
                    Datumsbezeichnung = "Datum";
                    KopfzeileBezeichnung = "Angebot";
                    KopfzeilewertBezeichnung = "Angebotswert";
                    break;
                case Sortierdatum.Lieferdatum:
                    Datumsbezeichnung = "Lieferdatum";
                    KopfzeileBezeichnung = "Auftrag";
                    KopfzeilewertBezeichnung = "Auftragswert";
                    break;
                case Sortierdatum.Auftragsdatum:
                    Datumsbezeichnung = "Auftragsdatum";
                    KopfzeileBezeichnung = "Auftrag";
                    KopfzeilewertBezeichnung = "Auftragswert";
                    break;
            }


            // The selection text lists the date range, the number range and the customer range on
            // three lines.
            ListenbeschreibungText = "Auswahlkriterien: ";
            this.Listenbeschreibung = Datumsbezeichnung + " vom " + DatumVon.ToShortDateString() + " bis " + DatumBis.ToShortDateString();
            this.Listenbeschreibung = this.Listenbeschreibung + "\n" + KopfzeileBezeichnung + "snummer von " + VerwaltungsnummerVon + " bis " + VerwaltungsnummerBis;
            this.Listenbeschreibung = this.Listenbeschreibung + "\nKundenummer von " + KontaktnummerVon.ToString() + " bis " + KontaktnummerBis.ToString();
        }



        /// <summary>
        /// Expects rows of one order to be adjacent, since only the previous order number is
        /// compared: the first row per number is kept and added to its currency's sum, and later
        /// rows with the same number are skipped. The reader is closed even when reading a row
        /// fails.
        /// </summary>
        protected virtual void ReadKopfzeilen(System.Data.IDataReader rd)
        {
            try
            {
                int letzteAuftragsNr = -1;
                while (rd.Read())
                {
                    AuftraglistenZeile alz = new AuftraglistenZeile(rd, this.Sortierdatum);

                    if (letzteAuftragsNr == alz.Auftragsnummer) // Wenn es sich hierbei um einen anderen Artikel zum letzten Auftrag handelt, dann kommt dieser jetzt zum Zuge
                    {	// wenn der aktuelle Eintrag zum vorherigen Auftrag gehört, dann tu nichts und lese den nächsten
                    }
                    else
                    {
                        letzteAuftragsNr = alz.Auftragsnummer;

                        if (Auftragssummen.ContainsKey(alz.Währung)) Auftragssummen[alz.Währung] = (double)Auftragssummen[alz.Währung] + alz.Auftragswert;
                        else Auftragssummen[alz.Währung] = alz.Auftragswert;
                        Aufträge.Add(alz);
                    }
                }
            }
            finally
            {
                rd.Close();
            }
        }
        /// <summary>
        /// Returns true when the heading, one line per currency and the rule do not fit, so the
        /// sums move to the next page; otherwise it ends with the report footer's result.
        /// </summary>
        protected virtual bool DrawAuftragssummen(float Y)
        {
            int alleWährungen = Auftragssummen.Keys.Count;

            if (Y + TextHeight(StandardFont) * (alleWährungen + 2) > Margins.Bottom)		//Kein Platz mehr, um die Summe auszudrucken
            {
                return true;
            }
            Y = DrawHorizontalLine(Y);
            // The heading is drawn without moving Y, so the first currency shares its line; with
            // no currencies Y moves down one line instead.
            DrawTextLine(KopfzeilewertBezeichnung + " gesamt:", StandardFontBold, Margins.Left, Y);
            if (Auftragssummen.Keys.Count == 0) Y += TextHeight(StandardFontBold);

            Object[] Zeile = new Object[Spalten.Length];

            foreach (string Wkz in Auftragssummen.Keys)
            {
                double d = (double)Auftragssummen[Wkz];
                double Betrag = (d < 0) ? -d : d;
                // Currency, amount and sign go into the last three columns of the list layout; the
                // other cells stay null.
                Zeile[Spalten.Length - 3] = Wkz;
                Zeile[Spalten.Length - 2] = MLReport.BetragString(Betrag);
                Zeile[Spalten.Length - 1] = (d < 0) ? "-" : "";
                Y = DrawItemsLine(Zeile, StandardFont, Y);
            }

            Y = DrawHorizontalLine(Y);
            Y = DrawHorizontalLine(Y);
            return DrawReportFooter(Y);
        }
    }



    public class AuftraglistenZeile
    {
        public DateTime Datum;									// das Datum nach dem sortiert wird
        public DateTime Angebotsdatum;
        public DateTime Auftragsdatum;
        public DateTime Lieferdatum;
        public int Auftragsnummer;
        public string Status;
        public int Adressnummer;
        public string Name;
        public string PLZ;
        public string Ort;
        public string Währung;
        public int Auftragsart;
        public double Auftragswert;

        /// <summary>
        /// Reads columns by position 0 to 12, so the query must return them in this order: number,
        /// three dates, status, address number, first and last name, postcode, town, order type,
        /// value and currency.
        /// </summary>
        public AuftraglistenZeile(System.Data.IDataReader rd, Sortierdatum sd)
        {
            int i = 0;
            Auftragsnummer = rd.GetInt32(i++);
            Angebotsdatum = rd.GetDateTime(i++);
            Lieferdatum = rd.GetDateTime(i++);
            Auftragsdatum = rd.GetDateTime(i++);

            Status = rd.GetString(i++);
            Adressnummer = rd.GetInt32(i++);
            string Vorname = rd.GetString(i++);
            string Nachname = rd.GetString(i++);
            // Name is "last first", or just the last name when there is no first name.
            Name = (Vorname == "") ? Nachname : Nachname + " " + Vorname;
            PLZ = rd.GetString(i++);
            Ort = rd.GetString(i++);
            Auftragsart = rd.GetInt32(i++);

            Auftragswert = rd.GetDouble(i++);
            // Order types above 10 get a negative value, which also counts negatively in the
            // currency sums.
            if (Auftragsart > 10)
                Auftragswert *= -1;
            Währung = rd.GetString(i++);

            // Datum is the date used for display; it stays DateTime.MinValue for any other
            // Sortierdatum.
            switch (sd)
            {
                case Sortierdatum.Angebotsdatum:
                    Datum = Angebotsdatum;
                    break;
                case Sortierdatum.Auftragsdatum:
                    Datum = Auftragsdatum;
                    break;
                case Sortierdatum.Lieferdatum:
                    Datum = Lieferdatum;
                    break;
            }
        }
    }

    /// <summary>
    /// Order list row with one item attached; the item columns follow the 13 base columns.
    /// </summary>
    public class AuftraglisteEinzelpositionZeile : AuftraglistenZeile
    {
        public readonly bool Empty;		// kein Positionsdatensatz vorhanden
        public readonly double Bestellmenge;
        public readonly int Nachkommastellen;
        public readonly string Mengeneinheit;
        public readonly string Bezeichnung;
        public readonly double Preis;
        public readonly double Verrechnungsmenge;
        public readonly double Konditionenrabatt;
        public readonly double Sonderrabatt;
        public readonly string Zusatztext;
        public readonly string Artikelnummer;
        public readonly double Biersteuer;
        public readonly double Einstandspreis;
        public readonly int Positionsnummer;
        public readonly PositionszeilenTyp Typ;
        public readonly Guid ArtikelID;

        public AuftraglisteEinzelpositionZeile(System.Data.IDataReader rd, Sortierdatum sd)
            : base(rd, sd)
        {
            // Item data starts at position 13, right after the base columns. A DBNull quantity
            // marks an order without items: Empty is set and all item fields keep their defaults.
            int i = 13;
            object test = rd.GetValue(i++);
            if (test == System.DBNull.Value)
            {
                Empty = true;
            }
            else
            {
                Empty = false;
                Bestellmenge = (double)test;
                Nachkommastellen = rd.GetInt32(i++);
                Mengeneinheit = rd.GetString(i++);
                Bezeichnung = rd.GetString(i++);
                Preis = rd.GetDouble(i++);
                Verrechnungsmenge = rd.GetDouble(i++);
                Konditionenrabatt = rd.GetDouble(i++);
                Sonderrabatt = rd.GetDouble(i++);
                Zusatztext = rd.GetString(i++);
                Artikelnummer = rd.GetString(i++);
                Guid txArtikel = rd.GetGuid(i++);
                // Typ is derived from the article number and the Guid read just before it.
                Typ = Position.Typ(this.Artikelnummer, txArtikel);
                Positionsnummer = rd.GetInt32(i++);
                Biersteuer = rd.GetDouble(i++);
                ArtikelID = rd.GetGuid(i++);
                Einstandspreis = rd.GetDouble(i++);
            }
        }

        /// <summary>
        /// Computed on each access from price, quantity and discounts by Position.Positionswert.
        /// </summary>
        public double Bestellwert
        {
            get
            {
                return Position.Positionswert(Preis, Bestellmenge, Verrechnungsmenge, Konditionenrabatt, Sonderrabatt, Biersteuer);
            }
        }
        /// <summary>
        /// Description with the extra text on a second line when there is one.
        /// </summary>
        public string Text
        {
            get
            {
                if (Zusatztext != "")
                    return Bezeichnung + "\n" + Zusatztext;
                else
                    return Bezeichnung;
            }
        }
    }

    public class AUAGListeGesamt : AUAGListeBase
    {
        public AUAGListeGesamt(int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis
            , DateTime DatumVon, DateTime DatumBis, Sortierdatum Sortierdatum)
            : base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis, Sortierdatum)
        {
            // Nine columns; the last three (currency, value, sign) are where DrawAuftragssummen
            // writes the sums.
            Spalten = new Spalte[9];

            Spalten[0] = new Spalte(KopfzeileBezeichnung, 17, false, sfLeftTrim);
            Spalten[1] = new Spalte(Datumsbezeichnung, 25, false, sfRight);
            Spalten[2] = new Spalte("Status", 25, false, sfLeftTrim);
            Spalten[3] = new Spalte("Adr-Nr", 15, false, sfRight);
            Spalten[4] = new Spalte("Name", 70, true, sfLeftTrim);
            Spalten[5] = new Spalte("Ort", 70, true, sfLeftTrim);
            Spalten[6] = new Spalte("WKZ", 12, false, sfLeftTrim);
            Spalten[7] = new Spalte(KopfzeilewertBezeichnung, 25, false, sfRight);
            Spalten[8] = new Spalte("", 3, false, sfLeftTrim);
        }

        /// <summary>
        /// Prints as many orders as fit, continuing at iIndex on later pages, and returns true
        /// while orders remain; once all are printed the sums follow, which may need one more page.
        /// </summary>
        protected override bool Print(int Pagenumber)
        {
            float Y;
            if (Pagenumber == 1) iIndex = 0;
            Y = Margins.Top;
            // The report header is drawn on every page with a positive number, not only on the
            // first.
            if (Pagenumber > 0) Y = DrawReportHeader(Y);
            Y = DrawPageHeader(Y, false);

            // A row is drawn only when one standard line still fits above the bottom margin.
            while (Y + TextHeight(StandardFont) < Margins.Bottom - 1 && iIndex < Aufträge.Count)
            {
                AuftraglistenZeile alz = (AuftraglistenZeile)Aufträge[iIndex];
                Object[] Zeile = new Object[9];
                Zeile[0] = alz.Auftragsnummer;
                Zeile[1] = alz.Datum.ToShortDateString();
                Zeile[2] = alz.Status;
                Zeile[3] = alz.Adressnummer;
                Zeile[4] = alz.Name;
                Zeile[5] = alz.Ort;
                Zeile[6] = alz.Währung;
                double d = (alz.Auftragswert < 0) ? -alz.Auftragswert : alz.Auftragswert;
                Zeile[7] = MLReport.BetragString(d);
                Zeile[8] = (alz.Auftragswert < 0) ? "-" : "";
                Y = DrawItemsLine(Zeile, StandardFont, Y);
                iIndex++;
            }
            if (iIndex < Aufträge.Count) return true;
            return DrawAuftragssummen(Y);
        }
    }



    /// <summary>
    /// Order list sorted by delivery date or order date; the constructor adds the PLZ range and the
    /// sort mode to the selection text, then runs the query and reads its rows right away.
    /// </summary>
    public class AuftragslisteGesamt : AUAGListeGesamt
    {
        public AuftragslisteGesamt(DAL.Firmendaten.FirmenDaten fd, int VerwaltungsnummerVon, int VerwaltungsnummerBis
            , int KontaktnummerVon, int KontaktnummerBis, int PLZVon, int PLZBis, DateTime DatumVon, DateTime DatumBis
            , bool bSortiertNachLieferdatum, bool bSortiertNachPLZ)
            : base(VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, DatumVon, DatumBis
            , bSortiertNachLieferdatum ? Sortierdatum.Lieferdatum : Sortierdatum.Auftragsdatum)
        {
            this.Überschrift = "Auftragsliste gesamt inkl. Archiv vom " + DateTime.Today.ToShortDateString();
            if (bSortiertNachPLZ)	// Falls Auftragslisten sortiert nach PLZ
            {
                this.Listenbeschreibung += "\nPLZ von " + PLZVon.ToString() + " bis " + PLZBis.ToString();
            }
            if (bSortiertNachLieferdatum)
                this.Listenbeschreibung += "\nsortiert nach Lieferdatum";
            else
                this.Listenbeschreibung += "\nsortiert nach Auftragsdatum";

            // The query gets the same ranges and the sort flag, with false as its last argument;
            // its reader is consumed and closed by ReadKopfzeilen.
            DAL.Auftrag.Reports.DBAL.AuftragslisteSQLCommand sqlCommand = new DAL.Auftrag.Reports.DBAL.AuftragslisteSQLCommand(((DAL.Stammdaten.FirmenStammdaten)fd).Database.ServerConnection,
                ((DAL.Stammdaten.FirmenStammdaten)fd).Tabellennamen, VerwaltungsnummerVon, VerwaltungsnummerBis, KontaktnummerVon, KontaktnummerBis, PLZVon, PLZBis,
                DatumVon, DatumBis, bSortiertNachLieferdatum, false);
            ReadKopfzeilen(sqlCommand.ExecuteReader());
        }
    }


    #endregion
}
