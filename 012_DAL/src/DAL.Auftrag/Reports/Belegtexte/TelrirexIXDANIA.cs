/*
 * Prints a business document page by page: each Print call fills one page and returns true while
 * another page is needed. The first call resets the running state, and the page counter and the
 * carry-over total (Übertrag) persist between calls, as do the group sums and the summary index.
 * Position rows are laid out in the column indices and Spalten array that InitReport builds, with
 * eight columns when prices or sums are shown and four otherwise. Marker article numbers in the
 * rows force page breaks, open sum groups or insert subtotals. After the last row the group
 * summary and then the footer with VAT totals follow, each of which can push the rest onto a
 * further page.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using DAL.Common.Reports;
using System.Data.OleDb;
using DAL.Firmendaten;
using DAL.Konfiguration;
using DAL.Stammdaten;
using System.IO;

namespace DAL.Auftrag.Reports
{
	/// <summary>
	/// Report variant with a fixed eight-column layout, a header with an optional forwarder address
	/// and a right-hand info block, and footer totals per VAT rate and currency.
	/// </summary>
	public class TelrirexIXDANIA: Standard_IXDANIA
	{
		/// <summary>
		/// Column count when prices or sums are printed; the loops in DrawAuftrassummen and
		/// DrawSummenpositionSummierung compare against it.
		/// </summary>
		private const int colAnzahl = 8;
		/// <summary>
		/// Column count without prices: description, quantity, quantity sign and unit only.
		/// </summary>
		private const int colAnzahlOhnePreis = 4;

		public TelrirexIXDANIA(FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker, string Projektschalter):base(fd, dsBeleg, _Belegart, Drucker, Projektschalter)
		{
			// Collapses doubled line breaks in the address, one pass: "a\n\nb" becomes "a\nb",
			// while three breaks in a row become two.
			Anschrift = Anschrift.Replace("\n\n","\n");
		}

		/// <summary>
		/// Runs the base constructor chain first, then stores fd again and the logo flag read by
		/// the header and footer methods.
		/// </summary>
		public TelrirexIXDANIA(FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker, string Projektschalter, bool FirmenLogo_drucken):this(fd, dsBeleg, _Belegart, Drucker, Projektschalter)
		{
			this.fd = fd;
			FirmenLogoDrucken = FirmenLogo_drucken;
		}

		/// <summary>
		/// Adds the flag that decides whether the customer-number line in the info block is
		/// printed.
		/// </summary>
		public TelrirexIXDANIA(FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker, string Projektschalter, bool FirmenLogo_drucken, bool Kundennummer_drucken):this(fd, dsBeleg, _Belegart, Drucker, Projektschalter, FirmenLogo_drucken)
		{
			Kundennummer_andrucken = Kundennummer_drucken;
		}

		/// <summary>
		/// Fixes the column indices used by every drawing method and builds the header columns from
		/// numbered form texts in the document language.
		/// </summary>
		protected override void InitReport()
		{
			colBezeichnung = 0;
			colMenge = 1;
			colMengeVZ = 2;
			colME = 3;
			colPreis = 4;
			colPreisVZ = 5;
			colBetrag = 6;
			colBetragVZ = 7;

			// Label placed before each delivery date that Print appends to order rows.
			Liefertermintext = ((FirmenStammdaten)fd).Konfigurationen.Formulartext(169, Sprache).Wert.Trim();
			kwText = ((FirmenStammdaten)fd).Konfigurationen.Formulartext(180, Sprache).Wert.Trim();
			// Trailing space so the calendar-week label and the week number read as "label week"
			// when concatenated.
			if(kwText.Length > 0)
				kwText += " ";

			// Array length decides the layout: 8 entries when prices or sums are shown, else 4;
			// the code elsewhere tests Spalten.Length to tell the layouts apart.
			Spalten = new Spalte[(MitPreis || MitSumme)?colAnzahl:colAnzahlOhnePreis];
			Spalten[0] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(129, Sprache).Wert.Trim(), 100, false, true, MLReport.sfLeftTrim);
			Spalten[1] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(126, Sprache).Wert.Trim(), 17, false, MLReport.sfRight);
			Spalten[2] = new Spalte("", 2, false, MLReport.sfLeftTrim);
			Spalten[3] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(127, Sprache).Wert.Trim(), 7, false, MLReport.sfLeftTrim);
			// Without prices the array has only four slots, so filling the price columns would go
			// out of range.
			if(!MitPreis && !MitSumme)
				return;
			// The configuration flag chooses between plain Spalte and PreisSpalte objects for the
			// price and amount columns; widths and alignment are the same in both branches.
			if(((FirmenStammdaten)fd).Konfigurationen.PreisAnfangPos.Value)
			{
				Spalten[4] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(130, Sprache).Wert.Trim(), 20, false, MLReport.sfRight);
				Spalten[5] = new Spalte("", 2, false, MLReport.sfLeftTrim);
				Spalten[6] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(131, Sprache).Wert.Trim(), 30, false, MLReport.sfRight);
				Spalten[7] = new Spalte("", 2, false, MLReport.sfLeftTrim);
			}
			else
			{
				Spalten[4] = new PreisSpalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(130, Sprache).Wert.Trim(), 20, false, MLReport.sfRight,false);
				Spalten[5] = new PreisSpalte("", 2, false, MLReport.sfLeftTrim,false);
				Spalten[6] = new PreisSpalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(131, Sprache).Wert.Trim(), 30, false, MLReport.sfRight,false);
				Spalten[7] = new PreisSpalte("", 2, false, MLReport.sfLeftTrim,false);
			}
		}

		/// <summary>
		/// Draws the first-page header and returns the Y where position rows may start. The address
		/// block is anchored so that its bottom edge sits at the window-envelope margin, and other
		/// blocks are stacked upward from there.
		/// </summary>
		protected override float DrawReportHeader(float Y)
		{
			if(FirmenLogoDrucken) 
			{
				// The logo is drawn only when a file name is configured and the file exists.
				if(!((((FirmenStammdaten)fd).FirmenLogoDatei == "") || (!(System.IO.File.Exists(((FirmenStammdaten)fd).FirmenLogoDatei)))))
				{
					DrawLogo(new Bitmap(((FirmenStammdaten)fd).FirmenLogoDatei));
				}
			}

			// Height of the address block; subtracting it from the envelope Y gives the block's
			// top edge.
			float yMax = TextHeight(Anschrift, StandardFontBig);
			float fensterkuvertY = (float)FensterkuvertMarginY;
			float fensterkuvertX = (float)FensterkuvertMarginX;
			string strOut;

			string spediteur = "";
			float spediteurHeight;

			// On delivery notes with a forwarder, the forwarder's address is drawn above the
			// customer address, each under its own bold label.
			if(Spedition && _Belegart == Belegart.Lieferschein)
			{
				spediteur = Kopfzeile.SetupAnschrift((FirmenStammdaten)fd, "", SpeditionsKopfDatenItem.Anrede, SpeditionsKopfDatenItem.Zuname, SpeditionsKopfDatenItem.Vorname, SpeditionsKopfDatenItem.Name2, SpeditionsKopfDatenItem.Name3, SpeditionsKopfDatenItem.Strasse, SpeditionsKopfDatenItem.Land, SpeditionsKopfDatenItem.PLZ, SpeditionsKopfDatenItem.Ort, Sprache);
				if(spediteur.Length > 0)
				{
					spediteurHeight = TextHeight(spediteur, StandardFontBig);

					// When the delivery address equals the forwarder address the label is printed
					// in upper case.
					if(Adresse == spediteur)
					{
						DrawTextLine(((FirmenStammdaten)fd).Konfigurationen.Formulartext(189, Sprache).Wert.Trim().ToUpper(), StandardFontBold, fensterkuvertX, fensterkuvertY - yMax - spediteurHeight - TextHeight("U", StandardFontBold) - 15);
					}
					else
					{
						DrawTextLine(((FirmenStammdaten)fd).Konfigurationen.Formulartext(189, Sprache).Wert.Trim(), StandardFontBold, fensterkuvertX, fensterkuvertY - yMax - spediteurHeight - TextHeight("U", StandardFontBold) - 15);
					}
					DrawTextBlock(spediteur, StandardFontBig, fensterkuvertX, fensterkuvertY - yMax - spediteurHeight - 15, 90, 0, out strOut);
				}

				// An empty delivery address likewise switches the recipient label to upper case.
				if(Adresse.Length == 0)
				{
					DrawTextLine(((FirmenStammdaten)fd).Konfigurationen.Formulartext(190, Sprache).Wert.Trim().ToUpper(), StandardFontBold, fensterkuvertX, fensterkuvertY - yMax - TextHeight("U", StandardFontBold));
				}
				else
				{
					DrawTextLine(((FirmenStammdaten)fd).Konfigurationen.Formulartext(190, Sprache).Wert.Trim(), StandardFontBold, fensterkuvertX, fensterkuvertY - yMax - TextHeight("U", StandardFontBold));
				}
			}
			else
			{
				// Without a forwarder, a small line with the VAT ID label and number sits just
				// above the address when an ID is set.
				if(UIDNummerAnschrift != "")
					DrawTextLine((((FirmenStammdaten)fd).Konfigurationen.Formulartext(125, Sprache).Wert.Trim() + " " + UIDNummerAnschrift).Trim(), SmallFont, fensterkuvertX, fensterkuvertY - yMax - TextHeight("U", SmallFont) - 5);
			}

			// Addressfeld drucken
			DrawTextBlock(Anschrift, StandardFontBig, fensterkuvertX, fensterkuvertY - yMax, 90, 0, out strOut);

			// The info block is placed so it ends at the envelope margin; if it is taller than
			// that margin it starts at 0 instead. One line height is added because DrawTextLine is
			// given the line's baseline region below that Y.
			float zusatzinfosHeight = TextHeight(StandardFont) * Zusatzinfos.Length;
			float zusatzinfosY = zusatzinfosHeight < fensterkuvertY ? fensterkuvertY - zusatzinfosHeight : 0;
			zusatzinfosY += TextHeight(StandardFont);
			// Bezeichnmungsbereite bestimmen
			float zusatzinfosWidthBezeichnung = 0;
			float zusatzinfosWidthWert = 0;
			foreach(Zusatzinfo zi in Zusatzinfos)
			{
				zusatzinfosWidthBezeichnung = Math.Max(zusatzinfosWidthBezeichnung, TextWidth(zi.Bezeichnung, StandardFont));
				zusatzinfosWidthWert = Math.Max(zusatzinfosWidthWert, TextWidth(zi.Wert, StandardFont));
			}
			// Three units of padding to the right of the widest value.
			zusatzinfosWidthWert += 3;

			float zusatzinfosX = Margins.Right - zusatzinfosWidthWert;
			float zusatzinfosBezeichnungX = zusatzinfosX - zusatzinfosWidthBezeichnung;

			// Moves the block so labels start at x = 133 and values start after the widest label;
			// with a widest label of 40, values start at 173.
			zusatzinfosX = zusatzinfosX + 133 - zusatzinfosBezeichnungX;
			zusatzinfosBezeichnungX = 133;

			foreach(Zusatzinfo zi in Zusatzinfos)
			{
				// The row whose label matches form text 103 is printed only when
				// Kundennummer_andrucken is set; all other rows are always printed.
				if(zi.Bezeichnung != ((FirmenStammdaten)fd).Konfigurationen.Formulartext(103, Sprache).Wert.Trim() || (zi.Bezeichnung == ((FirmenStammdaten)fd).Konfigurationen.Formulartext(103, Sprache).Wert.Trim() && Kundennummer_andrucken))
				{
					DrawTextLine(zi.Bezeichnung, StandardFont, zusatzinfosBezeichnungX, zusatzinfosY);
					zusatzinfosY = DrawTextLine(zi.Wert, StandardFont, zusatzinfosX, zusatzinfosY, zusatzinfosWidthWert, sfRight);
				}
			}

			Y = Math.Max(fensterkuvertY, zusatzinfosY);

			Y += (float)AbstandVorÜberschrift;
			// The heading is drawn at the left margin at the fixed vertical position 105, and the
			// returned Y becomes the flow position for what follows.
			Y = DrawTextLine(Überschrift, StandardFont, Margins.Left, 105);
			// Page label such as "Seite 1 von N", drawn right-aligned just above the heading's end
			// only when the document has more than one page.
			string seitenBez = ((FirmenStammdaten)fd).Konfigurationen.Formulartext(132, Sprache).Wert.Trim() + " 1 " + ((FirmenStammdaten)fd).Konfigurationen.Formulartext(133, Sprache).Wert.Trim() + " " + PageCount;
			float heightSeitenBez = TextHeight(seitenBez, StandardFont);
			if(PageCount > 1)
				DrawTextLine(seitenBez, StandardFont, Y - heightSeitenBez, sfRight);

			// When no copy mark is printed its height is still added, so the layout below is the
			// same with or without it.
			if(Kopie_andrucken && Kopie)
				Y = DrawTextLine(((FirmenStammdaten)fd).Konfigurationen.Formulartext(134, Sprache).Wert.Trim(), StandardFontBold, Y, sfRight);
			else
				Y += TextHeight(((FirmenStammdaten)fd).Konfigurationen.Formulartext(134, Sprache).Wert.Trim(), StandardFontBold);
			Y += 5;
			// The introductory text is optional; blank or whitespace-only text is skipped together
			// with its trailing gap.
			if(Einleitungstext.Trim() != "")
			{
				Y = DrawTextBlock(Einleitungstext.Trim(), StandardFont, Margins.Left, Y, out strOut);
				Y += 5;
			}

			return Y;
		}

		/// <summary>
		/// Header for every page drawn through this method: logo and page info after page one,
		/// forwarder data on page one of a delivery note, then page number and carry-over line.
		/// </summary>
		protected override float DrawPageHeader(float Y)
		{
			if(PageNumber != 1)
			{
				if(FirmenLogoDrucken) 
				{
					if(!((((FirmenStammdaten)fd).FirmenLogoDatei == "") || (!(System.IO.File.Exists(((FirmenStammdaten)fd).FirmenLogoDatei)))))
					{
						Y = DrawLogo(new Bitmap(((FirmenStammdaten)fd).FirmenLogoDatei), Y);
					}
				}
				// Seite 2 ff Seitenkopf
				DrawPageInfo(Y, Überschrift);
			}
			// Speditionsdaten beim Lieferschein
			if(PageNumber == 1 && _Belegart == Belegart.Lieferschein && Spedition) 
			{
				// The Y returned by the forwarder block moves the following page number and
				// carry-over line down.
				Y = DrawSpeditionsDaten(Y, 0);
			}

			Y = DrawPageNumber(Y, ((FirmenStammdaten)fd).Konfigurationen.Formulartext(132, Sprache).Wert.Trim(), ((FirmenStammdaten)fd).Konfigurationen.Formulartext(133, Sprache).Wert.Trim());
			// Fixed gap between the page number and the carry-over line.
			Y += 12;

			// Übertrag
			Y = DrawÜbertrag(((FirmenStammdaten)fd).Konfigurationen.Formulartext(135, Sprache).Wert.Trim(), Y);
			Y += 2;
			return Y;
		}

		/// <summary>
		/// Returns true when the footer does not fit below Y, so the caller needs another page;
		/// otherwise draws it anchored to the bottom margin and returns false. vyPos accumulates
		/// the height of everything stacked above the bottom margin.
		/// </summary>
		protected override bool DrawReportFooter(float Y) 
		{
			float logoHeight = 0;
			if(FirmenLogoDrucken) {
				if(!((((FirmenStammdaten)fd).FirmenLogo2Datei == "") || (!(System.IO.File.Exists(((FirmenStammdaten)fd).FirmenLogo2Datei))))) {
					logoHeight = DrawFooterLogo(new Bitmap(((FirmenStammdaten)fd).FirmenLogo2Datei));
				}
			}
			Y += 5;
			float vyPos = logoHeight;
			string mess = "";
			
			// Rounded first so a weight that rounds to 0.00 suppresses the weight line.
			TotalGewicht = System.Math.Round(TotalGewicht,2);
			if(TotalGewicht != 0 && Gewichtandrucken)
			{
				mess = (((FirmenStammdaten)fd).Konfigurationen.Formulartext(175, Sprache).Wert.Trim() + " " + TotalGewicht.ToString("###,###,##0.00") + " kg").Trim();
				vyPos += TextHeight(mess, StandardFont);
			}

			if(MitSumme)
			{
				// One header line plus either one combined line (single VAT rate, single currency,
				// no order discounts) or one line per VAT rate plus one per currency; with two
				// rates and one currency that is 1 + 2 + 1 = 4 lines.
				int lines = 1;
				if(USTPositionen.Length == 1 && BruttoAuftragswerte.Length == 1 && Auftragsrabatte.Count == 0)
					lines++;
				else
				{
					lines += USTPositionen.Length;
					lines += BruttoAuftragswerte.Length;
				}
				// The VAT-exemption note takes one more line only when no VAT is charged and the
				// document is neither a delivery note nor a quotation; the same test guards the
				// drawing below.
				if(USTBetrag == 0 && USTBefreiungstext != "" && _Belegart != Belegart.Lieferschein && _Belegart != Belegart.Angebot)
					lines ++;
				vyPos += TextHeight(StandardFont) * lines + 10;
			}

			float zusatzTextHeight = TextHeight(Zusatztext, Margins.Width, SmallFont);
			float lizenznehmerHeight = TextHeight(Lizenznehmer, Margins.Width, StandardFont);
			vyPos = vyPos + zusatzTextHeight + lizenznehmerHeight;
			if(Werbetext != "")
				vyPos = vyPos + TextHeight(Werbetext, Margins.Width, StandardFont) + 5;

			string t, z;

			// If the reserved block would overlap the current content, nothing is drawn and the
			// caller starts a new page.
			if(Y + vyPos > Margins.Bottom)
				return true;
			// Drawing starts at the top of the reserved block so it ends at the bottom margin.
			Y = Margins.Bottom - vyPos;
			if(mess != "")
				Y = DrawTextLine(mess, StandardFont, Y);
			if(Werbetext != "")
			{
				Y = DrawTextBlock(Werbetext, StandardFont, Y, out t);
				Y += 5;
			}
			if(barverkauf)
			{
				Y = DrawTextLine(BetragDankendErhalten, StandardFont, Y);
			}

			if(MitSumme)
			{
				if(USTBetrag == 0 && USTBefreiungstext != "" && _Belegart != Belegart.Lieferschein && _Belegart != Belegart.Angebot)
					Y = DrawTextLine(USTBefreiungstext, StandardFont, Y);

				DrawAuftrassummen(Y);
			}

			// Additional text sits directly above the licensee text and the footer logo height,
			// independent of the totals drawn above it.
			Y = Margins.Bottom - zusatzTextHeight - lizenznehmerHeight - logoHeight;

			Y = DrawTextBlock(Zusatztext, SmallFont, Y, out z);

			Y = Margins.Bottom - lizenznehmerHeight;
			// The licensee text is right-aligned on the last lines above the bottom margin.
			Y = DrawTextBlock(Lizenznehmer, StandardFont, Y, sfRight, out z);

			return false;
		}

		/// <summary>
		/// Draws the VAT and total table with eleven columns: net before discount, discount, net,
		/// rate, VAT, currency and gross. Amounts are printed as absolute values with the sign in
		/// the column next to them. Delivery notes and documents without sums get nothing.
		/// </summary>
		protected override float DrawAuftrassummen(float Y)
		{
			if (!MitSumme || _Belegart == Belegart.Lieferschein)
				return Y;

			Spalte[] items = new Spalte[11];
			// The discount heading columns are labelled only when order discounts exist.
			items[0] = new Spalte((Auftragsrabatte.Count != 0)?"Netto vor Rabatt":"", 44, false, sfRight);
			items[1] = new Spalte((Auftragsrabatte.Count != 0)?Rabattbezeichnung:"", 32, false, sfRight);
			items[2] = new Spalte("", 2, false, sfRight);
			items[3] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(136, Sprache).Wert.Trim(), 20, false, sfRight);
			items[4] = new Spalte("", 2, false, sfLeftTrim);
			items[5] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(137, Sprache).Wert.Trim(), 20, false, sfRight);
			items[6] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(138, Sprache).Wert.Trim(), 30, false, sfRight);
			items[7] = new Spalte("", 2, false, sfLeftTrim);
			items[8] = new Spalte("", 10, false, sfLeftTrim);
			items[9] = new Spalte(Betragbezeichnung, 30, false, sfRight);
			items[10] = new Spalte("", 5, false, sfLeftTrim);
			// The column set goes through Scale before its header line is drawn.
			Scale(items);
			Y = DrawItemsLine(items, items, StandardFont, Y);
			Y += (float)0.3;

			// Simple case: one VAT rate, one currency and no discounts fit on one line. VAT is
			// derived as gross minus net, for example gross 120 and net 100 give 20.
			if(USTPositionen.Length == 1 && BruttoAuftragswerte.Length == 1 && Auftragsrabatte.Count == 0)
			{
				double Auftragswert = ((Standard_IXDANIA.BruttoAuftragswert)BruttoAuftragswerte[0]).Betrag - Gesamtauftragsrabatt;
				object[] USTzeile = new object[]{"", "", "", "", "", "", "", "", "", "", ""};
				USTzeile[3] = MLReport.BetragString(System.Math.Abs(USTPositionen[0].Netto));
				USTzeile[4] = (USTPositionen[0].Netto < 0)?"-":"";
				USTzeile[5] = MLReport.BetragString(USTPositionen[0].Umsatzsteuer);
				USTzeile[6] = MLReport.BetragString(System.Math.Abs((Auftragswert - USTPositionen[0].Netto)));
				USTzeile[7] = ((Auftragswert - USTPositionen[0].Netto) < 0)?"-":"";
				USTzeile[8] = ((Standard_IXDANIA.BruttoAuftragswert)BruttoAuftragswerte[0]).Währung;
				USTzeile[9] = MLReport.BetragString(System.Math.Abs(Auftragswert));
				USTzeile[10] = (Auftragswert < 0)?"-":"";
				Y = DrawItemsLine(items, USTzeile, StandardFont, Y);
			}
			else
			{
				for(int i = 0; i < USTPositionen.Length; i ++)
				{
					object[] USTzeile = new object[]{"", "", "", "", "", "", "", "", "", "", ""};
					// Discount columns are filled only for VAT positions that have an entry in
					// Auftragsrabatte; the pre-discount net is net plus the stored discount value.
					if(Auftragsrabatte.ContainsKey(USTPositionen[i]))
					{
						double rabatt = (double)Auftragsrabatte[USTPositionen[i]];
						double Auftragswert = ((USTPosition)USTPositionen[i]).Netto + rabatt;

						USTzeile[0] = Auftragswert < 0 ?MLReport.BetragString(System.Math.Abs(Auftragswert)) + "-":
							MLReport.BetragString(System.Math.Abs(Auftragswert)) + " ";
						USTzeile[1] = MLReport.BetragString(System.Math.Abs(rabatt));
						USTzeile[2] = (rabatt < 0)?"-":"";
					}
					USTzeile[3] = MLReport.BetragString(System.Math.Abs(((USTPosition)USTPositionen[i]).Netto));
					USTzeile[4] = (USTPositionen[i].Netto < 0)?"-":"";
					USTzeile[5] = MLReport.BetragString(((USTPosition)USTPositionen[i]).Umsatzsteuer);
					USTzeile[6] = MLReport.BetragString(System.Math.Abs(((USTPosition)USTPositionen[i]).Umsatzsteuerbetrag));
					USTzeile[7] = (USTPositionen[i].Umsatzsteuerbetrag < 0)?"-":"";
					Y = DrawItemsLine(items, USTzeile, StandardFont, Y);
				}
				// One gross-total line per currency, each reduced by the overall order discount.
				foreach(Standard_IXDANIA.BruttoAuftragswert ba in BruttoAuftragswerte)
				{
					object[] USTzeile = new object[]{"", "", "", "", "", "", "", "", "", "", ""};
					USTzeile[8] = ba.Währung;
					double Auftragswert = ba.Betrag - Gesamtauftragsrabatt;
					USTzeile[9] = MLReport.BetragString(System.Math.Abs(Auftragswert));
					USTzeile[10] = (Auftragswert < 0)?"-":"";
					Y = DrawItemsLine(items, USTzeile, StandardFont, Y);
				}
			}

			// Summing the first eight column widths gives the x where the currency column starts,
			// so the double rule spans currency, gross amount and sign.
			float x = Margins.Left;
			for(int i = 0; i < colAnzahl; i ++)
				x += items[i].Width;
			float breiteWert = items[8].Width + items[9].Width + items[10].Width;
			DrawHorizontalLine(x, Y, breiteWert);
			Y += (float)0.5;
			DrawHorizontalLine(x, Y, breiteWert);

			return Y + (float)0.5;
		}

		/// <summary>
		/// Prints the running carry-over in the amount columns with the given label; it is skipped
		/// when the total is zero or sums are hidden.
		/// </summary>
		protected override float DrawÜbertrag(string Text, float Y)
		{
			if(Übertrag == 0 || !MitSumme)
				return Y;
			object[] items = new object[]{Text, "", "", "", "", "", "", ""};
			items[6] = MLReport.BetragString((Übertrag < 0)?-Übertrag:Übertrag);
			items[7] = (Übertrag < 0)?"-":"";
			return DrawItemsLine(items, StandardFont, Y);
		}

		#region SummenpositionsMethods
		/// <summary>
		/// Draws the sum of the current group under a rule and closes with a double rule. Returns
		/// false when nothing was drawn, either because no group exists or because the line plus
		/// its gaps would cross the bottom margin. Setting LastSummedSummenposition marks the group
		/// as done, so Print does not sum it again.
		/// </summary>
		protected override bool DrawSummenpositionSummierung(ref float CurrY) 
		{
			if(SummenpositionsTexte.Count == 0)
				return false;
			float fObj = TextHeight(StandardFont) + 5;
			float fObj2 = TextHeight(StandardFont) + 2;

			if (CurrY + (fObj) > Margins.Bottom - (fObj2)) 
			{
				return false;
			} 
			else 
			{
				// In the four-column layout there is no amount column, so the group is only marked
				// as summed.
				if(Spalten.Length < colAnzahl)
				{
					LastSummedSummenposition = AktuelleSummenposition;
					return true;
				}
				float x = Margins.Left;
				for (int i = 0; i < colBetrag; i ++)
					x += Spalten[i].Width;
				float breiteWert = Spalten[colBetrag].Width + Spalten[colBetragVZ].Width;
				DrawHorizontalLine(x, CurrY, breiteWert);
				CurrY += (float) 0.5;

				object[] item = new object[]{"", "", "", "", "", "", "", ""};
				// The current group's total, accumulated by Print while drawing its rows.
				double betrag = (double)SummenpositionsWerte[AktuelleSummenposition];
				item[colBetrag] = MLReport.BetragString(System.Math.Abs(betrag));
				item[colBetragVZ] = (betrag < 0)?"-":"";
				CurrY = DrawItemsLine(item, StandardFont, CurrY, fObj2);

				DrawHorizontalLine(x, CurrY, breiteWert);
				CurrY += (float) 0.5;

				DrawHorizontalLine(x, CurrY, breiteWert);

				LastSummedSummenposition = AktuelleSummenposition;
				return true;
			}
		}

		/// <summary>
		/// Prints the list of all group texts and totals after the positions, continuing across
		/// pages. Returns true while entries remain so the caller requests another page, and false
		/// when the list is finished.
		/// </summary>
		protected override bool DrawSummenpositionZusammenfassung(ref float CurrY) 
		{
			if (SummenpositionsWerte.Count == 0)
				return false;
			object[] item = new object[]{"", "", "", "", "", "", "", ""};
			// -1 means the title has not been drawn yet; the index then moves to 0 and keeps its
			// value across pages, so the title appears only once.
			if (AktuelleZusammenfassungSummenposition == -1)
			{
				item[0] = ((FirmenStammdaten)fd).Konfigurationen.Formulartext(139, Sprache).Wert.Trim();
				CurrY = DrawItemsLine(Spalten, item, StandardFontBig, CurrY);
				AktuelleZusammenfassungSummenposition = 0;
			}
			CurrY +=5;

			// Each loop draws one entry while one more standard line fits above the bottom margin.
			// Texts and values are added in pairs by Print, so both lists have the same length.
			while (CurrY + TextHeight(StandardFont) < (Margins.Bottom - 1)) 
			{
				double betrag = (double)SummenpositionsWerte[AktuelleZusammenfassungSummenposition];
				item[0] = (string)SummenpositionsTexte[AktuelleZusammenfassungSummenposition];
				item[colBetrag] = MLReport.BetragString(System.Math.Abs(betrag));
				item[colBetragVZ] = (betrag < 0)?"-":"";
				CurrY = DrawItemsLine(Spalten, item, StandardFont, CurrY);
				AktuelleZusammenfassungSummenposition ++;
				if (AktuelleZusammenfassungSummenposition == SummenpositionsTexte.Count) 
				{
					return false;
				}
			}
			return true;
		}
		#endregion

		/// <summary>
		/// Returns true when another page must follow.
		/// </summary>
		protected override bool Print(int Pagenumber)
		{
			bool zweispaltig = true;
			// Page one resets every value carried between calls, so a repeated print run starts
			// from scratch.
			if(Pagenumber == 1)
			{
				iIndex = 0;
				Übertrag = 0;
				Zwischensumme = 0;
				SummenpositionsTexte = new ArrayList();
				SummenpositionsWerte = new ArrayList();
				AktuelleSummenposition = -1;
				LastSummedSummenposition = -1;
				AktuelleZusammenfassungSummenposition = -1;
				LastLieferscheinnummer = 0;
			}
			float Y = Margins.Top;
			if(Pagenumber == 1)
				Y = DrawReportHeader(Y);
			else
				Y = DrawPageHeader(Y);

			// For collective invoices of type 2, the list of delivery notes is printed once, on
			// the first page, before the positions.
			if(base.PageNumber == 1)
			{
				if(Rechnungsart == 2)
				{
					if(Lieferscheine != "")
					{
						Y = DrawTextLine(((FirmenStammdaten)fd).Konfigurationen.Formulartext(146, Sprache).Wert.Trim() + " " + Lieferscheine, StandardFont, Y);
						Y += 5;
					}
				}
			}

			// If DrawCutItems moved Y, the usual gap between positions is added after the
			// continued content.
			float cutY = DrawCutItems(StandardFont, Y);
			if(cutY > Y)
				Y = cutY + LeerzeilenZwischenPositionen * 5;
			Y += 2 * TextHeight(StandardFont);

			// Space kept free at the page bottom for the carry-over line drawn in the finally
			// block.
			float abstandVonFußOhneFußText = TextHeight(StandardFont) * 2 + 2;

			try
			{
				while(iIndex < Positionszeilen.Length)
				{
					Positionszeile pz = Positionszeilen[iIndex];
					// Forced page break: the marker row is consumed and the page ends.
					if(pz.Artikelnummer == "__PAGE__BREAK__")
					{
						iIndex ++;
						return true;
					}
					// A new group starts. If the previous group has not been summed yet, its sum
					// is drawn and the page ends without advancing iIndex, so the next call sees
					// the same marker row with the sum already done. If the sum did not fit, the
					// next page tries it again.
					if(pz.Artikelnummer == "__POS__")
					{
						if(LastSummedSummenposition != AktuelleSummenposition)
						{
							DrawSummenpositionSummierung(ref Y);
							return true;
						}
					}

					// A subtotal row shows everything added since the last subtotal: with Übertrag
					// 300 and Zwischensumme 100 it prints 200, and Zwischensumme becomes 300. The
					// "Leer" unit keeps its quantity from being printed.
					if(pz.Artikelnummer == "__ZWISU__")
					{
						pz.Preis = 0;
						pz.Mengeneinheit = "Leer";
						pz.Positionspreis = Übertrag - Zwischensumme;
						pz.Zusatztext = "";
						Zwischensumme += pz.Positionspreis;
					}

					// Height estimate for the row: the description plus the discount lines and the
					// piece-length text when present.
					float hStd = TextHeight(pz.Text, Spalten[colBezeichnung].Width, StandardFont);
					if(pz.KonditionenrabattWert != 0 && MitSumme)
						hStd += TextHeight(StandardFont);
					if(pz.SonderrabattWert != 0 && MitSumme)
						hStd += TextHeight(StandardFont);
					if(pz.Stücklängen != "")
						hStd += TextHeight(pz.Stücklängen, Spalten[colBezeichnung].Width, SmallFont);
					// The estimate is capped at 40, so a row with a taller text still starts on
					// this page whenever 40 units fit.
					if(hStd > 40)
						hStd = 40;
					if(Y + hStd > Margins.Bottom - abstandVonFußOhneFußText)
					{
						return true;
					}

					object[] item = new object[]{"", "", "", "", "", "", "", ""};
					// A change of delivery-note number starts a new section. On collective
					// invoices of type 1 a section header is drawn, and with a forwarder, space
					// for six lines plus 10.5 must be free first.
					if(pz.Lieferscheinnummer != LastLieferscheinnummer)
					{
						if(Rechnungsart == 1)
						{
							if(Spedition)
							{
								float rechnungsheight = 6 * TextHeight(StandardFont) + 10.5F;
								if(Y + rechnungsheight > Margins.Bottom - abstandVonFußOhneFußText)
								{
									return true;
								}
							}
							Y = DrawSammelrechnungHeader(pz.Lieferscheinnummer, pz.Lieferscheindatum, Y, ref zweispaltig, abstandVonFußOhneFußText);
						}

						LastLieferscheinnummer = pz.Lieferscheinnummer;
						// After the section header the row must still fit; if not, it moves to the
						// next page and the number is already recorded, so the header is not
						// repeated.
						if(Y + hStd > Margins.Bottom - abstandVonFußOhneFußText)
						{
							return true;
						}
					}
					// The group is registered only after the page checks, so a row moved to the
					// next page is not counted twice.
					if(pz.Artikelnummer == "__POS__")
					{
						SummenpositionsTexte.Add(pz.Text);
						SummenpositionsWerte.Add((double)0);
						AktuelleSummenposition ++;
					}
					string txt = pz.Text;
					if(_Belegart == Belegart.Bestellung)
					{
						// On orders, a delivery date later than the year 2000 is appended to the
						// text, either as a date or as a calendar week through DateTimeKW,
						// depending on LieferdatumalsDatum.
						if(pz.Lieferscheindatum.Year > 2000)
						{
							if(LieferdatumalsDatum)
							{
								if(Liefertermintext != "")
									txt += "\n" + Liefertermintext + " " +  pz.Lieferscheindatum.ToShortDateString();
								else
									txt += "\n" + pz.Lieferscheindatum.ToShortDateString();
							}
							else
							{
								DateTimeKW liefertermin = new DateTimeKW(pz.Lieferscheindatum);
								if(Liefertermintext != "")
									txt += "\n" + Liefertermintext + " " + kwText + liefertermin.ToString();
								else
									txt += "\n" + kwText + liefertermin.ToString();
							}
						}
					}
					item[0] = txt;
					if(pz.Menge != 0 && pz.Mengeneinheit != "Leer")
					{
						string m = MLReport.MengenString(pz.Menge, pz.Nachkommastellen);
						// A trailing minus produced by the formatter is removed because the sign
						// is printed in its own column.
						if(m.EndsWith("-"))
							m = m.Substring(0, m.Length - 1);
						item[colMenge] = m;
						item[colMengeVZ] = (pz.Menge < 0)?"-":"";
						item[colME] = pz.Mengeneinheit;
					}
					if(pz.Preis != 0)
					{
						item[colPreis] = MLReport.PreisString(System.Math.Abs(pz.Preis), pz.Verrechnungsmenge);
						item[colPreisVZ] = (pz.Preis < 0)?"-":"";
					}
					if(pz.Positionspreis != 0)
					{
						string pr = MLReport.BetragString(System.Math.Abs(pz.Positionspreis));
						if(pr.EndsWith("-"))
						{
							pr = pr.Substring(0, pr.Length -1);
						}
						item[colBetrag] = pr;
						item[colBetragVZ] = (pz.Positionspreis < 0)?"-":"";
					}

					// A subtotal gets a rule above the price-sign and amount columns, which start
					// after the first five column widths; this only applies in the eight-column
					// layout.
					if(pz.Artikelnummer == "__ZWISU__" && Spalten.Length == colAnzahl)
					{
						float x = Margins.Left;
						for(int i = 0; i < 5; i ++)
						{
							x += Spalten[i].Width;
						}
						float breiteWert = Spalten[5].Width + Spalten[6].Width;
						DrawHorizontalLine(x, Y, breiteWert);
						Y += 1;
					}

					Y = DrawItemsLine(item, StandardFont, Y, abstandVonFußOhneFußText);

					// The subtotal amount is reset to 0 after drawing so it is not added to the
					// running total a second time.
					if(pz.Artikelnummer == "__ZWISU__")
						pz.Positionspreis = 0;
					Übertrag += pz.Positionspreis;

					if(pz.Stücklängen != "")
					{
						object[] item2 = new object[]{pz.Stücklängen, "", "", "", "", "", "", ""};
						Y = DrawItemsLine(item2, SmallFont, Y);
					}
					if(pz.KonditionenrabattWert != 0 && MitSumme)
					{
						object[] item3 = new object[]{pz.Konditionenrabatt + "% " + ((FirmenStammdaten)fd).Konfigurationen.Formulartext(141, Sprache).Wert.Trim(), "", "", "", "", "", "", ""};
						item3[colBetrag] = MLReport.BetragString(pz.KonditionenrabattWert);
						// The sign column shows "-" for a positive discount and stays empty for a
						// negative one, since the discount is subtracted from the carry-over.
						item3[colBetragVZ] = (pz.KonditionenrabattWert < 0)?"":"-";
						Übertrag -= pz.KonditionenrabattWert;
						Y = DrawItemsLine(item3, StandardFont, Y);
					}
					if(pz.SonderrabattWert != 0 && MitSumme)
					{
						object[] item3 = new object[]{pz.Sonderrabatt + "% " + ((FirmenStammdaten)fd).Konfigurationen.Formulartext(142, Sprache).Wert.Trim(), "", "", "", "", "", "", ""};
						item3[colBetrag] = MLReport.BetragString(pz.SonderrabattWert);
						item3[colBetragVZ] = (pz.SonderrabattWert < 0)?"":"-";
						Übertrag -= pz.SonderrabattWert;
						Y = DrawItemsLine(item3, StandardFont, Y);
					}
					// Adds the row's net amount after discounts to the current group. The last
					// list entry is always the current group, because groups are appended in
					// order.
					if(AktuelleSummenposition >= 0)
					{
						double x = (double)SummenpositionsWerte[AktuelleSummenposition];
						x += pz.Positionspreis;
						x -= pz.KonditionenrabattWert;
						x -= pz.SonderrabattWert;
						SummenpositionsWerte[SummenpositionsWerte.Count - 1] = x;
					}
					if(pz.Zusatztext != "")
					{
						// The item array is reused for the additional text, so every column is
						// cleared first.
						for(int iZusatztext = 0; iZusatztext < item.Length; iZusatztext ++)
						{
							item[iZusatztext] = "";
						}
						item[0] = pz.Zusatztext;
						Y = DrawItemsLine(item, StandardFont, Y, abstandVonFußOhneFußText);
					}
					iIndex ++;
					Y += LeerzeilenZwischenPositionen * 5;
				}
				// After the last row, a still unsummed group is closed and the page ends, so the
				// summary and footer follow on the next call.
				if(LastSummedSummenposition != AktuelleSummenposition)
				{
					DrawSummenpositionSummierung(ref Y);
					return true;
				}
			}
			finally
			{
				// Every page except the last gets the carry-over line at its bottom, including
				// pages left early through a return inside the loop.
				if(PageNumber < PageCount)
					DrawÜbertrag(((FirmenStammdaten)fd).Konfigurationen.Formulartext(144, Sprache).Wert.Trim(), Margins.Bottom - abstandVonFußOhneFußText);
			}
			// The group summary comes before the footer; while it has entries left, further pages
			// are requested.
			if(DrawSummenpositionZusammenfassung(ref Y))
				return true;
			return DrawReportFooter(Y);
		}
	}
}
