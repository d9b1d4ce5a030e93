/*
 * Lays out a business document as a paged report with up to eight columns: description, quantity,
 * unit, price and amount, with a separate sign column beside quantity, price and amount.
 * InitReport builds the column set. Print is called once per page. It draws the report header on
 * page 1 only, then the page header, then position rows, and keeps its place in Positionszeilen
 * through iIndex between calls. A running total (Übertrag), subtotal state and group sums also
 * persist between calls and are reset on page 1. Print returns true whenever the remaining content
 * did not fit. Once all rows are printed, group summaries and then DrawReportFooter follow, and
 * the footer reserves its space upward from the bottom margin.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using DAL.Common;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Stammdaten;

namespace DAL.Auftrag.Reports
{
	/// <summary>
	/// Overrides column setup, header, footer and page printing of Standard_IXDANIA, and takes the
	/// remaining layout helpers and state from it.
	/// </summary>
	public class SELLERO_IXDANIA : Standard_IXDANIA
	{
		/// <summary>
		/// Column count when prices or sums are shown: description, quantity, quantity sign, unit,
		/// price, price sign, amount, amount sign.
		/// </summary>
		private const int colAnzahl = 8;
		/// <summary>
		/// Column count without prices: only indexes 0 to 3 exist, so price and amount indexes must
		/// not be touched in that case.
		/// </summary>
		private const int colAnzahlOhnePreis = 4;

		public SELLERO_IXDANIA(FirmenDaten fd, DataSet dsBeleg, Konfiguration.Belegart _Belegart,
			Drucker Drucker, string Projektschalter)
			: base(fd, dsBeleg, _Belegart, Drucker, Projektschalter)
		{
			// The shortest constructor turns the company logo off, and the longer overloads can
			// turn it back on.
			FirmenLogoDrucken = false;
		}

		public SELLERO_IXDANIA(FirmenDaten fd, DataSet dsBeleg, Konfiguration.Belegart _Belegart,
			Drucker Drucker, string Projektschalter, bool FirmenLogo_drucken)
			:	this(fd, dsBeleg, _Belegart, Drucker, Projektschalter)
		{
			// Runs after the chained constructors, so the flag passed here overrides the default
			// set above.
			this.fd = fd;
			FirmenLogoDrucken = FirmenLogo_drucken;
		}

		public SELLERO_IXDANIA(FirmenDaten fd, DataSet dsBeleg, Konfiguration.Belegart _Belegart,
			Drucker Drucker, string Projektschalter, bool FirmenLogo_drucken, bool Kundenummer_drucken)
			:	this(fd, dsBeleg, _Belegart, Drucker, Projektschalter, FirmenLogo_drucken)
		{
			// Controls whether the info row labelled with form text 103 appears in the header info
			// block.
			Kundennummer_andrucken = Kundenummer_drucken;
		}

		/// <summary>
		/// Fixes the column indexes and builds the Spalten array from form texts looked up by
		/// numeric key in the current Sprache.
		/// </summary>
		protected override void InitReport()
		{
			colBezeichnung	= 0;
			colMenge = 1;
			colMengeVZ = 2;
			colME = 3;
			colPreis = 4;
			colPreisVZ = 5;
			colBetrag = 6;
			colBetragVZ = 7;

			//Textkonstanten
			Liefertermintext = ((FirmenStammdaten)fd).Konfigurationen.Formulartext(169, Sprache).Wert.Trim();
			kwText			= ((FirmenStammdaten)fd).Konfigurationen.Formulartext(180, Sprache).Wert.Trim();
			// The trailing space is added only when the text is not empty, so the calendar-week
			// text built later never starts with a stray blank.
			if(kwText.Length > 0)
				kwText += " ";

			// The array size must match the early return below, because with four slots any write
			// to index 4 or higher would throw.
			Spalten = new Spalte[(MitPreis || MitSumme) ? colAnzahl : colAnzahlOhnePreis];

			Spalten[colBezeichnung] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(129, Sprache).Wert.Trim(), 0, true, true, MLReport.sfLeftTrim);

			// PreisAnfangPos picks plain Spalte or PreisSpalte, and it applies to the quantity
			// columns as well as the price columns.
			if(((FirmenStammdaten)fd).Konfigurationen.PreisAnfangPos.Value)
			{
				Spalten[colMenge] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(126, Sprache).Wert.Trim(), 15, false, MLReport.sfRight);
				Spalten[colMengeVZ] = new Spalte("", 2, false, MLReport.sfLeftTrim);
				Spalten[colME] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(127, Sprache).Wert.Trim(), 15, false, MLReport.sfRight);
			}
			else
			{
				Spalten[colMenge] = new PreisSpalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(126, Sprache).Wert.Trim(), 15, false, MLReport.sfRight);
				Spalten[colMengeVZ] = new PreisSpalte("", 2, false, MLReport.sfLeftTrim);
				Spalten[colME] = new PreisSpalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(127, Sprache).Wert.Trim(), 15, false, MLReport.sfRight);
			}

			// Without prices or sums the table ends after the unit column.
			if(!MitPreis && !MitSumme)
				return;

			if(((FirmenStammdaten)fd).Konfigurationen.PreisAnfangPos.Value)
			{
				Spalten[colPreis] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(130, Sprache).Wert.Trim(), 20, false, MLReport.sfRight);
				Spalten[colPreisVZ] = new Spalte("", 2, false, MLReport.sfLeftTrim);
				Spalten[colBetrag] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(131, Sprache).Wert.Trim(), 20, false, MLReport.sfRight);
				Spalten[colBetragVZ] = new Spalte("", 2, false, MLReport.sfLeftTrim);
			}
			else
			{
				// The PreisSpalte overload used for price and amount takes an extra trailing false
				// that the quantity columns do not pass.
				Spalten[colPreis] = new PreisSpalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(130, Sprache).Wert.Trim(), 20, false, MLReport.sfRight, false);
				Spalten[colPreisVZ] = new PreisSpalte("", 2, false, MLReport.sfLeftTrim, false);
				Spalten[colBetrag] = new PreisSpalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(131, Sprache).Wert.Trim(), 20, false, MLReport.sfRight, false);
				Spalten[colBetragVZ] = new PreisSpalte("", 2, false, MLReport.sfLeftTrim, false);
			}
		}

		/// <summary>
		/// Draws the first-page header and returns the Y where position rows may start: logo,
		/// address window, info block, heading, page and copy text, address line and intro text.
		/// </summary>
		protected override float DrawReportHeader(float Y)
		{
			//Logos zeichnen
			if(FirmenLogoDrucken)
			{
				// The logo is drawn only when a path is set and the file exists; otherwise it is
				// silently skipped.
				if(((FirmenStammdaten)fd).FirmenLogoDatei != ""	&& System.IO.File.Exists(((FirmenStammdaten)fd).FirmenLogoDatei))
				{
					DrawLogo(new Bitmap(((FirmenStammdaten)fd).FirmenLogoDatei));
				}
			}

			// The recipient address is placed so that its block ends at FensterkuvertMarginY,
			// starting at maxHeight - fth.
			float fth		= TextHeight(Anschrift, MLReport.StandardFontBig);
			float maxHeight = (float)FensterkuvertMarginY;
			float posX		= (float)FensterkuvertMarginX;

			//Addresse drucken

			string sreturnValue;
			string LieferadresseAnschrift = "";
			float t2;

			//Absenderanschrift
			if(Spedition && _Belegart == Konfiguration.Belegart.Lieferschein)
			{
				LieferadresseAnschrift = Kopfzeile.SetupAnschrift((FirmenStammdaten)fd, "",
					SpeditionsKopfDatenItem.Anrede,
					SpeditionsKopfDatenItem.Zuname, SpeditionsKopfDatenItem.Vorname,
					SpeditionsKopfDatenItem.Name2, SpeditionsKopfDatenItem.Name3,
					SpeditionsKopfDatenItem.Strasse,
					SpeditionsKopfDatenItem.Land,
					SpeditionsKopfDatenItem.PLZ, SpeditionsKopfDatenItem.Ort,
					Sprache);

				if(LieferadresseAnschrift.Length > 0)
				{
					t2 = TextHeight(LieferadresseAnschrift, MLReport.StandardFontBig);
					if(Adresse == LieferadresseAnschrift)
					{
						DrawTextLine(((FirmenStammdaten)fd).Konfigurationen.Formulartext(189, Sprache).Wert.Trim().ToUpper(), MLReport.StandardFontBold, posX,
							maxHeight - fth - t2 - TextHeight("U", MLReport.StandardFontBold) - 15);
					}
					else
					{
						DrawTextLine(((FirmenStammdaten)fd).Konfigurationen.Formulartext(189, Sprache).Wert.Trim(), MLReport.StandardFontBold, posX,
							maxHeight - fth - t2 - TextHeight("U", MLReport.StandardFontBold) - 15);
					}

					DrawTextBlock(LieferadresseAnschrift,
						MLReport.StandardFontBig, posX, maxHeight - fth - t2 - 15, 90, 0, out sreturnValue);
				}

				if(Adresse.Length == 0)
				{
					DrawTextLine(((FirmenStammdaten)fd).Konfigurationen.Formulartext(190, Sprache).Wert.Trim().ToUpper(), MLReport.StandardFontBold, posX,
						maxHeight - fth - TextHeight("U", MLReport.StandardFontBold));
				}
				else
				{
					DrawTextLine(((FirmenStammdaten)fd).Konfigurationen.Formulartext(190, Sprache).Wert.Trim(), MLReport.StandardFontBold, posX,
						maxHeight - fth - TextHeight("U", MLReport.StandardFontBold));
				}
			}
			else
			{
				// Otherwise only the VAT ID line is printed, in small font, 5 units above the
				// address block.
				if(UIDNummerAnschrift != "")
					DrawTextLine((((FirmenStammdaten)fd).Konfigurationen.Formulartext(125, Sprache).Wert.Trim() + " " + UIDNummerAnschrift).Trim(), MLReport.SmallFont, posX,
						maxHeight - fth - TextHeight("U", MLReport.SmallFont) - 5);
			}

			DrawTextBlock(Anschrift, MLReport.StandardFontBig, posX, maxHeight - fth, 90, 0, out sreturnValue);

			//Zusatzinfo - Block

			float th = TextHeight(MLReport.StandardFont)*Zusatzinfos.Length;
			float y = th < maxHeight ? maxHeight - th : 0;

			float mTB = 0, mTW = 0;

			foreach(Zusatzinfo zi in Zusatzinfos)
			{
				mTB = Math.Max(mTB, TextWidth(zi.Bezeichnung, MLReport.StandardFont));
				mTW = Math.Max(mTW, TextWidth(zi.Wert, MLReport.StandardFont));
			}
			// Values are right-aligned against the right margin with 3 units of padding, and
			// labels sit left of them at the widest label width.
			mTW	+= 3;

			float rx		= Margins.Right - mTW;
			float lx		= rx - mTB;

			foreach(Zusatzinfo zi in Zusatzinfos)
			{
				// Every info row is printed except the one whose label equals form text 103, which
				// appears only when Kundennummer_andrucken is set.
				if(zi.Bezeichnung != ((FirmenStammdaten)fd).Konfigurationen.Formulartext(103, Sprache).Wert.Trim()
					||	(zi.Bezeichnung == ((FirmenStammdaten)fd).Konfigurationen.Formulartext(103, Sprache).Wert.Trim() && Kundennummer_andrucken))
				{
					DrawTextLine(zi.Bezeichnung, MLReport.StandardFont, lx, y);
					y = DrawTextLine(zi.Wert, MLReport.StandardFont, rx, y, mTW, MLReport.sfRight);
				}
			}

			// Continues below whichever ends lower, the address window or the info block.
			Y = Math.Max(maxHeight, y);
			
			Y			+= (float)AbstandVorÜberschrift;
			//Überschrift
			Y = DrawTextLine(Überschrift, MLReport.ÜberschriftFont, Y, MLReport.sfCenter);

			string Seitentext;
			// The page number is a literal 1 because this header runs only on page 1. The text
			// appears only for multi-page reports, right-aligned at Y - h so it shares the
			// heading's last line.
			Seitentext	= ((FirmenStammdaten)fd).Konfigurationen.Formulartext(132, Sprache).Wert.Trim() + " " + 1 + " " +
			              ((FirmenStammdaten)fd).Konfigurationen.Formulartext(133, Sprache).Wert.Trim() + " " + PageCount;
			float h		= TextHeight(Seitentext, MLReport.StandardFont);
			if(PageCount > 1)
				DrawTextLine(Seitentext, MLReport.StandardFont, Y-h, MLReport.sfRight);
			// When no copy marker is printed, the same height is still skipped so the layout does
			// not shift between original and copy.
			if(Kopie_andrucken && Kopie)
				Y = DrawTextLine(((FirmenStammdaten)fd).Konfigurationen.Formulartext(134, Sprache).Wert.Trim(), MLReport.StandardFontBold, Y, MLReport.sfRight);
			else Y += TextHeight(((FirmenStammdaten)fd).Konfigurationen.Formulartext(134, Sprache).Wert.Trim(), MLReport.StandardFontBold);

			Y		+= 5;
			// The address label and block are indented by the label width plus 5 and are not
			// repeated for forwarder documents.
			if(!Spedition && Adressbezeichnung != "" && Adresse != "")
			{
				float TextWidth = base.TextWidth(Adressbezeichnung, MLReport.StandardFont);
				DrawTextLine(Adressbezeichnung, MLReport.StandardFont, Y);
				Y = DrawTextBlock(Adresse, MLReport.StandardFont, Margins.Left + TextWidth + 5, Y, out sreturnValue);
				Y		+= 5;
			}
			if(Einleitungstext.Trim() != "")
			{
				Y = DrawTextBlock(Einleitungstext.Trim(), MLReport.StandardFont, Margins.Left, Y, out sreturnValue);
				Y += 5;
			}

			return Y;
		}

		/// <summary>
		/// Computes the height needed at the bottom of the page (credit). It returns true without
		/// drawing the text parts when Y + credit would pass Margins.Bottom, and otherwise draws
		/// downward from Margins.Bottom - credit and returns false.
		/// </summary>
		protected override bool DrawReportFooter(float Y)
		{
			//Logos zeichnen
			float FooterLogoHeight = 0;
			if(FirmenLogoDrucken)
			{
				if(((FirmenStammdaten)fd).FirmenLogo2Datei != ""	&&  System.IO.File.Exists(((FirmenStammdaten)fd).FirmenLogo2Datei))
				{
					// The footer logo is drawn before the space check, and its height counts as
					// reserved space.
					FooterLogoHeight = DrawFooterLogo(new Bitmap(((FirmenStammdaten)fd).FirmenLogo2Datei));
				}
			}

			Y += 5;

			float credit = FooterLogoHeight;

			string GewichtsText = "";

			// The weight is rounded before the zero test, so values below 0.005 kg count as no
			// weight.
			TotalGewicht = Math.Round(TotalGewicht, 2);

			if(TotalGewicht != 0 && Gewichtandrucken)
			{
				GewichtsText = (((FirmenStammdaten)fd).Konfigurationen.Formulartext(175, Sprache).Wert.Trim() 
							+ " " + TotalGewicht.ToString("###,###,##0.00") + " kg").Trim();
				credit += TextHeight(GewichtsText, MLReport.StandardFont);
			}
									
			if(MitSumme)
			{
				// One VAT line, one gross value and no order discounts give 2 total lines.
				// Otherwise there is 1 line plus one per VAT rate and per gross value; for
				// example, 2 rates and 1 gross value give 4.
				int iSummenLines = 1;
				if(USTPositionen.Length == 1 && BruttoAuftragswerte.Length == 1 && Auftragsrabatte.Count == 0)
					iSummenLines++;
				else
				{
					iSummenLines += USTPositionen.Length;
					iSummenLines += BruttoAuftragswerte.Length;
				}

				// This condition must stay identical to the one that draws the exemption text
				// below, or reserved and drawn lines diverge.
				if(USTBetrag == 0 && USTBefreiungstext != "" && _Belegart != Konfiguration.Belegart.Lieferschein && _Belegart != Konfiguration.Belegart.Anfrage)
					iSummenLines++;

				// 10 extra units of spacing are reserved with the total lines.
				credit += TextHeight(MLReport.StandardFont)*iSummenLines + 10;
			}

			float colligne	= TextHeight(Zusatztext, Margins.Width, MLReport.SmallFont);
			float lic		= TextHeight(MLReport.Lizenznehmer, Margins.Width, MLReport.StandardFont);
			credit			= credit + colligne + lic;

			if(Werbetext != "") credit += TextHeight(Werbetext, Margins.Width, MLReport.StandardFont) + 5;

			// One line per product-group total, plus a 5-unit gap when there is at least one.
			credit += WarengruppenSummierungen.Count * base.TextHeight(MLReport.StandardFont);

			if(WarengruppenSummierungen.Count > 0)
				credit += 5;

			string returnValue;
			if(Y + credit > Margins.Bottom)
				return true;

			// Drawing starts exactly credit above the bottom margin, so the footer is
			// bottom-aligned whatever Y was.
			Y = Margins.Bottom - credit;

			DrawWarengruppenZusammenfassung(ref Y);
			if(GewichtsText != "")
				Y		= DrawTextLine(GewichtsText, MLReport.StandardFont, Y);

			if(Werbetext != "")
			{
				Y = DrawTextBlock(Werbetext, MLReport.StandardFont, Y, out returnValue);
				Y += 5;
			}

			if(barverkauf)
			{
				Y = DrawTextLine(BetragDankendErhalten, MLReport.StandardFont, Y);
			}

			if(MitSumme)
			{
				if(USTBetrag == 0 && USTBefreiungstext != "" && _Belegart != Konfiguration.Belegart.Lieferschein && _Belegart != Konfiguration.Belegart.Anfrage)
					Y = DrawTextLine(USTBefreiungstext, MLReport.StandardFont, Y);
				DrawAuftrassummen(Y);
			}

			// The additional text is anchored from the bottom, above the licensee line and footer
			// logo, regardless of where the totals ended.
			Y = Margins.Bottom - colligne - lic - FooterLogoHeight;
			Y = DrawTextBlock(Zusatztext,
				MLReport.SmallFont,
				Y, out returnValue);

			Y = Margins.Bottom - lic;

			return false;
		}

		/// <summary>
		/// Prints one page. It returns true when content remains for another page and otherwise
		/// returns the footer's result.
		/// </summary>
		protected override bool Print(int Pagenumber)
		{
			// Passed by reference to the collective-invoice header, which can change it across
			// delivery-note groups on this page.
			bool ftU = true;

			// State is reset on page 1 so that printing the report again restarts from the first
			// row with zero totals.
			if(Pagenumber == 1)
			{
				iIndex = 0;
				Übertrag = 0;
				SummenpositionsTexte	= new ArrayList();
				SummenpositionsWerte	= new ArrayList();
				AktuelleSummenposition	= -1;
				LastSummedSummenposition= -1;
				AktuelleZusammenfassungSummenposition = -1;
				Zwischensumme = 0;
				LastLieferscheinnummer = 0;
			}

			float Y = Margins.Top;
			if(Pagenumber == 1)
			{
				Y = DrawReportHeader(Y);
			}
			Y = DrawPageHeader(Y);
			if(base.PageNumber == 1)
			{
				if(Rechnungsart == 2)
				{
					// With Rechnungsart 2 the list of delivery notes is printed once, under the
					// page header of page 1.
					if(Lieferscheine != "")
					{
						Y = DrawTextLine(((FirmenStammdaten)fd).Konfigurationen.Formulartext(146, Sprache).Wert.Trim() + Lieferscheine, MLReport.StandardFont, Y);
						Y+= 5;
					}
				}
			}

			// DrawCutItems returns the Y after its output; only when it drew something is Y
			// advanced, with the configured blank-line spacing added.
			float hg = DrawCutItems(MLReport.StandardFont, Y);
			if(hg > Y)
				Y = hg + LeerzeilenZwischenPositionen*5;

			// Two lines plus 2 units are kept free at the bottom for the carry-over line drawn in
			// the finally block.
			float margin = TextHeight(MLReport.StandardFont)*2+2;

			Positionszeile zeile;
			try
			{
				while(iIndex < Positionszeilen.Length)
				{
					zeile	  = Positionszeilen[iIndex];
					// A page-break marker row is consumed and ends the page.
					if(zeile.Artikelnummer == "__PAGE__BREAK__")
					{
						iIndex++;
						return true;
					}

					// Summenposition
					if(zeile.Artikelnummer == "__POS__")
					{
						// When a new group starts while the previous one is not yet summed, the
						// sum is drawn and the page ends. iIndex is not advanced, so this marker
						// row is read again on the next call.
						if(LastSummedSummenposition != AktuelleSummenposition)
						{
							DrawSummenpositionSummierung(ref Y);		
							return true;
						}
					}

					// Subtotal row: it shows the amount since the last subtotal. For example, with
					// Übertrag 500 and Zwischensumme 200 it shows 300 and Zwischensumme becomes
					// 500. The unit "Leer" hides the quantity cells.
					if(zeile.Artikelnummer == "__ZWISU__")
					{
						zeile.Preis			= 0;
						zeile.Mengeneinheit	= "Leer";
						zeile.Positionspreis= Übertrag - Zwischensumme;
						zeile.Zusatztext	= "";
						Zwischensumme += zeile.Positionspreis;
					}

					// The row height estimate includes discount, tax and piece-length lines and is
					// capped at 40.
					float height	= TextHeight(zeile.Text, Spalten[colBezeichnung].Width, MLReport.StandardFont);
					if(zeile.KonditionenrabattWert != 0 && MitSumme) height += TextHeight(MLReport.StandardFont);
					if(zeile.SonderrabattWert != 0 && MitSumme) height += TextHeight(MLReport.StandardFont);
					if(zeile.BiersteuerWert != 0 && MitSumme) height += TextHeight(MLReport.StandardFont);
					if(zeile.Stücklängen != "") height += TextHeight(zeile.Stücklängen, Spalten[colBezeichnung].Width, MLReport.SmallFont);
					if(height > 40) height = 40;

					if(Y + height > Margins.Bottom - margin) return true;

					string [] items = new string[]{
													  "",
													  "",
													  "",
													  "",
													  "",
													  "",
													  "",
													  ""
												  };

					// Lieferscheindatum
					if(zeile.Lieferscheinnummer != LastLieferscheinnummer)
					{
						// Sammelrechnung prints a header for each new delivery note. With a
						// forwarder, six lines plus 10.5 units must fit or the page ends first.
						if(Rechnungsart == 1) // Sammelrechnung
						{
							if(Spedition)
							{
								// spezial: wenn auf Lieferschein gedruckt wird, dann werden die Zieladrssinfos gedruckt
								// deshalb immer eine Seite anfangen, wenn nicht klar ist, ob die Infos drauf passen
								float credit	= TextHeight(MLReport.StandardFont)*6 + 10.5f;
								if(Y + credit > Margins.Bottom - margin) return true;
							}

							Y = DrawSammelrechnungHeader(zeile.Lieferscheinnummer, zeile.Lieferscheindatum, Y, ref ftU,margin);
						}

						LastLieferscheinnummer = zeile.Lieferscheinnummer;

						// The check is repeated because the delivery-note header consumed space.
						if(Y+height>Margins.Bottom-margin) return true;
					}

					// Opens a new group with a zero running value, so the list's last element and
					// AktuelleSummenposition stay aligned.
					if(zeile.Artikelnummer == "__POS__")
					{
						SummenpositionsTexte.Add(zeile.Text);
						SummenpositionsWerte.Add((double)0);
						AktuelleSummenposition++;
					}

					string sbezeichnung = zeile.Text;
					if(_Belegart == Konfiguration.Belegart.Auftragsbestätigung)
					{
						// Dates up to the year 2000 are treated as unset. Otherwise the delivery
						// date is appended either as a date or as a calendar week.
						if(zeile.Lieferscheindatum.Year > 2000)
						{
							if(LieferdatumalsDatum)
							{
								if(Liefertermintext != "")
								{
									sbezeichnung += "\n" + Liefertermintext + " " + zeile.Lieferscheindatum.ToShortDateString();
								}
								else
								{
									sbezeichnung += "\n" + zeile.Lieferscheindatum.ToShortDateString();
								}
							}
							else
							{
								DateTimeKW dtkw	= new DateTimeKW(zeile.Lieferscheindatum);

								if(Liefertermintext != "")
								{
									sbezeichnung += "\n" + Liefertermintext + " " + kwText + dtkw;
								}
								else
								{
									sbezeichnung += "\n" + kwText + dtkw;
								}
							}
						}
					}

					items[colBezeichnung]	= sbezeichnung;
					// Magnitude and sign go into separate columns; for example, quantity -3 prints
					// "3" with "-" in the sign column.
					if(zeile.Menge != 0 && zeile.Mengeneinheit != "Leer")
					{
						items[colMenge]				= MLReport.MengenString(Math.Abs(zeile.Menge), zeile.Nachkommastellen);
						items[colMengeVZ]			= zeile.Menge < 0 ? "-" : "";
						items[colME]				= zeile.Mengeneinheit;
					}

					if(MitPreis && zeile.Preis != 0)
					{
						items[colPreis]				= MLReport.PreisString(Math.Abs(zeile.Preis), zeile.Verrechnungsmenge);
						items[colPreisVZ]			= zeile.Preis < 0 ? "-" : "";
					}
					if(MitSumme && zeile.Positionspreis != 0)
					{
						items[colBetrag]			= MLReport.BetragString(Math.Abs(zeile.Positionspreis));
						items[colBetragVZ]			= zeile.Positionspreis < 0 ? "-" : "";
					}

					// Draws a rule above the subtotal amount, starting after the widths of all
					// columns before the amount column.
					if(zeile.Artikelnummer == "__ZWISU__" && (MitPreis || MitSumme))
					{
						float x = Margins.Left;
						for(int i = 0; i < colBetrag; i++)
							x += Spalten[i].Width;

						DrawHorizontalLine(x, Y, Spalten[colBetrag].Width + Spalten[colBetragVZ].Width);
						Y++;
					}

					Y = DrawItemsLine(items, MLReport.StandardFont, Y, margin);

					// The subtotal amount is cleared after drawing so it is not added to Übertrag
					// and the group sum a second time.
					if(zeile.Artikelnummer == "__ZWISU__") zeile.Positionspreis = 0;

					Übertrag	+= zeile.Positionspreis;

					// mehrzeiliger Text
					if(zeile.Stücklängen != "")
					{
						items = new string[]{
												"",
												"",
												"",
												"",
												"",
												"",
												"",
												""
											};
						items[colBezeichnung] = zeile.Stücklängen;

						Y = DrawItemsLine(items, MLReport.SmallFont, Y);
					}

					if(zeile.KonditionenrabattWert != 0 && MitSumme)
					{
						items = new string[]{
												"",
												"",
												"",
												"",
												"",
												"",
												"",
												""
											};
						items[colBezeichnung] = zeile.Konditionenrabatt.ToString()+"% "+((FirmenStammdaten)fd).Konfigurationen.Formulartext(141, Sprache).Wert.Trim();
						items[colBetrag] = MLReport.BetragString(zeile.KonditionenrabattWert);
						// A positive discount prints with "-" because it is subtracted from the
						// running total.
						items[colBetragVZ] = zeile.KonditionenrabattWert < 0 ? "" : "-";
						Übertrag -= zeile.KonditionenrabattWert;
						Y = DrawItemsLine(items, MLReport.StandardFont, Y);
					}
					if(zeile.SonderrabattWert != 0 && MitSumme)
					{
						items = new string[]{
												"",
												"",
												"",
												"",
												"",
												"",
												"",
												""
											};
						items[colBezeichnung] = zeile.Sonderrabatt.ToString()+"% "+((FirmenStammdaten)fd).Konfigurationen.Formulartext(142, Sprache).Wert.Trim();
						items[colBetrag] = MLReport.BetragString(zeile.SonderrabattWert);
						items[colBetragVZ] = zeile.SonderrabattWert < 0 ? "" : "-";
						Übertrag -= zeile.SonderrabattWert;
						Y = DrawItemsLine(items, MLReport.StandardFont, Y);
					}
					if(zeile.BiersteuerWert != 0 && MitSumme)
					{
						items = new string[]{
												"",
												"",
												"",
												"",
												"",
												"",
												"",
												""
											};

						items[colBezeichnung] = "+ "+((FirmenStammdaten)fd).Konfigurationen.Formulartext(143, Sprache).Wert.Trim();
						items[colBetrag] = MLReport.BetragString(zeile.BiersteuerWert);
						items[colBetragVZ] = zeile.BiersteuerWert < 0 ? "-" : "";
						// Beer tax is added to the total, with a "-" sign shown only when it is
						// negative.
						Übertrag += zeile.BiersteuerWert;
						Y = DrawItemsLine(items, MLReport.StandardFont, Y);
					}

					if(AktuelleSummenposition >= 0)
					{
						// The group sum takes the row's net value: price minus both discounts plus
						// beer tax.
						double dwert = (double)SummenpositionsWerte[AktuelleSummenposition];
						dwert	+= zeile.Positionspreis;
						dwert	-= zeile.KonditionenrabattWert;
						dwert	-= zeile.SonderrabattWert;
						dwert	+= zeile.BiersteuerWert;
						SummenpositionsWerte[SummenpositionsWerte.Count-1] = dwert;
					}

					// The same array is reused to print the row's additional text in the
					// description column.
					for(int i = 0; i < items.Length; i++)
					{
						items[i] = "";
					}
					items[colBezeichnung] = zeile.Zusatztext;
					Y = DrawItemsLine(items, MLReport.StandardFont, Y, margin);
					iIndex++;

					Y+= LeerzeilenZwischenPositionen*5;
				}

				// Summe letzte Summenposition bilden bzw. Summenpositionszusammenfassung machen
				if(LastSummedSummenposition != AktuelleSummenposition)
				{
					DrawSummenpositionSummierung(ref Y);		
					return true;
				}
			}
			finally
			{
				// Runs on every exit, including the early returns, so each page except the last
				// ends with the carry-over line.
				if(PageNumber < PageCount)
					DrawÜbertrag(((FirmenStammdaten)fd).Konfigurationen.Formulartext(144, Sprache).Wert.Trim(), Margins.Bottom-margin);
			}

			// Summenposition-Zusammenfassung drucken
			if(DrawSummenpositionZusammenfassung(ref Y))
				return true;

			return DrawReportFooter(Y);
		}
	}
}
