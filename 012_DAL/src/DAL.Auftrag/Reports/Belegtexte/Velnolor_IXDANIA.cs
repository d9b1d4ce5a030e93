/*
 * Prints the item rows of a document report through a subclass of Standard_IXDANIA. InitReport
 * builds the column layout: 14 columns when prices or sums are shown, otherwise 12. Print is
 * called once per page. Running state such as iIndex, Übertrag, Zwischensumme, the Summenposition
 * lists and LastLieferscheinnummer lives in fields between calls and is reset only on page 1, so
 * pages must be printed in order from page 1. Print returns true whenever another page is needed,
 * and the next call resumes at iIndex.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;

using DAL.Firmendaten;
using DAL.Common.Reports;
using DAL.Stammdaten;
using DAL.Konfiguration;

namespace DAL.Auftrag.Reports
{
	/// <summary>
	/// Overrides the column setup and per-page item printing of Standard_IXDANIA. The article code
	/// is split into three fields separated by slash columns.
	/// </summary>
	public class Velnolor_IXDANIA : Standard_IXDANIA
	{
		const int colAnzahl = 14;
		const int colAnzahlOhnePreis = 12;
		/// <summary>
		/// Passes every argument to the base constructor unchanged. The two overloads below chain
		/// through this one and set their flag only after it has run.
		/// </summary>
		public Velnolor_IXDANIA(FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker, string Projektschalter) : base(fd, dsBeleg, _Belegart, Drucker, Projektschalter)
		{
		}
		public Velnolor_IXDANIA(FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker, string Projektschalter, bool Firmenlogo_drucken) : this(fd, dsBeleg, _Belegart, Drucker, Projektschalter)
		{
			FirmenLogoDrucken = Firmenlogo_drucken;
		}
		public Velnolor_IXDANIA(FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker, string Projektschalter, bool Firmenlogo_drucken, bool Kundennummer_drucken) : this(fd, dsBeleg, _Belegart, Drucker, Projektschalter, Firmenlogo_drucken)
		{
			Kundennummer_andrucken = Kundennummer_drucken;			
		}
		override protected void InitReport()
		{
			colArtikel = 0;
			colT1 = 1;
			colSize = 2;
			colT2 = 3;
			colColorit = 4;
			colARTPH = 5;
			colBezeichnung = 6;
			colMenge = 7;
			colMengeVZ = 8;
			colME = 9;
			colPreis = 10;
			colPreisVZ = 11;
			// Betrag takes index 12, which equals colAnzahlOhnePreis, so Betrag and its sign
			// column exist only in the 14-column array.
			colBetrag = colAnzahlOhnePreis;
			colBetragVZ = 13;

			Liefertermintext = ((FirmenStammdaten)fd).Konfigurationen.Formulartext(169, Sprache).Wert.Trim();
			kwText = ((FirmenStammdaten)fd).Konfigurationen.Formulartext(180, Sprache).Wert.Trim();
			// A trailing space is added only to non-empty text, so the week number is not glued to
			// it and an empty setting adds no stray space.
			if(kwText.Length > 0)
				kwText += " ";
			// With neither prices nor sums the array has 12 slots, indices 0 to 11. The early
			// returns below stop before writing indices 12 and 13.
			Spalten = new Spalte[MitPreis || MitSumme ? colAnzahl : colAnzahlOhnePreis ];
			Spalten[colArtikel] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(128, Sprache).Wert.Trim(), 15f, false, MLReport.sfLeft);
			Spalten[colT1] = new Spalte("/", 2f, false, MLReport.sfLeft);
			Spalten[colSize] = new Spalte("Size", 10f, false, MLReport.sfLeft);
			Spalten[colT2] = new Spalte("/", 2f, false, MLReport.sfLeft);
			Spalten[colColorit] = new Spalte("Col", 10f, false, MLReport.sfLeft);
			Spalten[colARTPH] = new Spalte("", 2f, false, MLReport.sfLeftTrim);
			Spalten[colBezeichnung] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(129, Sprache).Wert.Trim(), 0f, true, true, MLReport.sfLeftTrim);
			Spalten[colMenge] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(126, Sprache).Wert.Trim(), 20f, false, MLReport.sfRight);
			Spalten[colMengeVZ] = new Spalte("", 2f, false, MLReport.sfLeftTrim);
			Spalten[colME] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(127, Sprache).Wert.Trim(), 15f, false, MLReport.sfRight);
			if(((FirmenStammdaten)fd).Konfigurationen.PreisAnfangPos.Value)
			{
				Spalten[colPreis] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(130, Sprache).Wert.Trim(), 20f, false, MLReport.sfRight);
				Spalten[colPreisVZ] = new Spalte("", 2f, false, MLReport.sfLeftTrim);
				if(!MitPreis && !MitSumme)
					return;
				Spalten[colBetrag] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(131, Sprache).Wert.Trim(), 20f, false, MLReport.sfRight);					
				Spalten[colBetragVZ] = new Spalte("", 2f, false, MLReport.sfLeftTrim);					
			}
			else
			{
				Spalten[colPreis] = new PreisSpalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(130, Sprache).Wert.Trim(), 20f, false, MLReport.sfRight, false);
				Spalten[colPreisVZ] = new PreisSpalte("", 2f, false, MLReport.sfLeftTrim, false);
				if(!MitPreis && !MitSumme)
					return;
				Spalten[colBetrag] = new PreisSpalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(131, Sprache).Wert.Trim(), 20f, false, MLReport.sfRight, false);					
				Spalten[colBetragVZ] = new PreisSpalte("", 2f, false, MLReport.sfLeftTrim, false);					
			}
		}

		override protected bool Print(int Pagenumber)
		{
			bool first = true;
			// Druckt die Artikelzeilen zwischen der Kopfzeile und
			// der Fußzeile
			int i;
			float y;
			object[] eol = new object[colAnzahl];
			float normalRowHeight;
			string erg;

			// Variablen für Sammelrechnungen
			float sammelRechnungsHeader_needsHeight;

			// Hilfsvariablen
			Positionszeile positionszeile;
			DateTimeKW datumkw;

			float noaddsfooterheight;

			// Page 1 starts a new pass, so all running totals and group state from an earlier
			// print run are cleared here.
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

			y = Margins.Top;

			// Bei der ersten Seite wird der Kopf (Briefpapier und Adresse)
			// ausgedruckt.
			// Bei den folgenden Seiten wird nur ein Seitenkopf ausgedruckt .
			if(Pagenumber == 1)
			{
				y = DrawReportHeader(y);
			}
			y = DrawPageHeader(y);
			// DrawCutItems returns a vertical position. If it lies below the current y, printing
			// continues under it plus the usual gap between positions.
			noaddsfooterheight = DrawCutItems(StandardFont, y);
			if(noaddsfooterheight > y)
				y = noaddsfooterheight + LeerzeilenZwischenPositionen * 5;

			// Im Vorhinein muss die Höhe errechnet werden, da sonst nicht
			// festgestellt werden kann ob die gesamte Zeile auf die Seite
			// passt

			noaddsfooterheight = TextHeight(StandardFont) * 2 + 2;

			// The finally block runs on every return inside this try, including the early
			// page-break returns.
			try
			{
				if(PageNumber == 1)
				{
					if(Rechnungsart == 2)
					{
						if(Lieferscheine != "")
						{
							y = DrawMonatsrechnung(Lieferscheine, y);
						}						
					}
				}
				while(iIndex < Positionszeilen.Length)
				{
					positionszeile = Positionszeilen[iIndex];
					// A page-break marker is consumed by advancing iIndex before returning, so the
					// next page starts after it.
					if(positionszeile.Artikelnummer == "__PAGE__BREAK__")
					{
						iIndex++;
						return true;
					}
					if(positionszeile.Artikelnummer == "__POS__")
					{
						// The open group is summed before a new group starts. iIndex is not
						// advanced, so the same marker row is read again on the next page.
						if(LastSummedSummenposition != AktuelleSummenposition)
						{
							DrawSummenpositionSummierung(ref y);
							return true;
						}
					}
					if(positionszeile.Artikelnummer == "__ZWISU__")
					{
						// The subtotal row shows the amount added since the last subtotal. With
						// Übertrag 300 and Zwischensumme 100 it prints 200, and Zwischensumme
						// becomes 300. The unit "Leer" hides its quantity.
						positionszeile.Preis = 0;
						positionszeile.Mengeneinheit = "Leer";
						positionszeile.Positionspreis = Übertrag - Zwischensumme;
						positionszeile.Zusatztext = "";
						Zwischensumme += positionszeile.Positionspreis;
					}

					// The height is computed before drawing so that a row is never split across
					// pages. It includes one extra line per discount or tax line and the
					// piece-length text, and it is capped at 40.
					normalRowHeight = TextHeight(positionszeile.Text, Spalten[colBezeichnung].Width, StandardFont);
					if(positionszeile.KonditionenrabattWert != 0 && MitSumme)
						normalRowHeight += TextHeight(StandardFont);
					if(positionszeile.SonderrabattWert != 0 && MitSumme)
						normalRowHeight += TextHeight(StandardFont);
					if(positionszeile.BiersteuerWert != 0 && MitSumme)
						normalRowHeight += TextHeight(StandardFont);
					if(positionszeile.Stücklängen != "")
						normalRowHeight += TextHeight(positionszeile.Stücklängen, Spalten[colBezeichnung].Width, SmallFont);
					if(normalRowHeight > 40)
						normalRowHeight = 40;

					// Überprüfen ob die nächste Zeile auf die Seite passt
					if(y + normalRowHeight > Margins.Bottom - noaddsfooterheight)
						return true;
					
					// Einen vorhanden Text aus den einzelnen Spalten an die richtige Stelle bringen
					for(i = 0; i < colAnzahl; i++)
						eol[i] = "";

					// A change of delivery-note number starts a new block. Only Rechnungsart 1
					// draws a header for it, and with Spedition that header first needs room for
					// six lines plus 10.5.
					if(positionszeile.Lieferscheinnummer != LastLieferscheinnummer)
					{
						if(Rechnungsart == 1)
						{
							
							if(Spedition)
							{
								sammelRechnungsHeader_needsHeight = TextHeight(StandardFont) * 6 + 10.5f;	// 6 zeilen mit abstand
								if(y + sammelRechnungsHeader_needsHeight > Margins.Bottom - noaddsfooterheight)
									return true;
							}

							y = DrawSammelrechnungHeader(positionszeile.Lieferscheinnummer, positionszeile.Lieferscheindatum, y, ref first, noaddsfooterheight);
						}
						LastLieferscheinnummer = positionszeile.Lieferscheinnummer;

						// The fit check is repeated because the block header has used up vertical
						// space.
						if(y + normalRowHeight > Margins.Bottom - noaddsfooterheight)
							return true;
					}
					if(positionszeile.Artikelnummer == "__POS__")
					{
						SummenpositionsTexte.Add(positionszeile.Text);
						SummenpositionsWerte.Add(0.0);
						AktuelleSummenposition++;
					}
					
					if(positionszeile.Menge != 0 && positionszeile.Mengeneinheit != "Leer")
					{
						// The column shows the magnitude and the sign goes in a separate column,
						// so -3 prints as "3" with "-".
						eol[colMenge] = MengenString(System.Math.Abs(positionszeile.Menge), positionszeile.Nachkommastellen);
						eol[colMengeVZ] = (positionszeile.Menge < 0 ? "-" : "");
						eol[colME] = positionszeile.Mengeneinheit;
					}
					
					erg = positionszeile.Text;

					// Empty article numbers and the two marker rows get no code columns.
					if(positionszeile.Artikelnummer != "" && positionszeile.Artikelnummer != "__POS__" && positionszeile.Artikelnummer != "__ZWISU__")
					{
						// Padding to 20 characters keeps the Substring calls in range for short
						// codes. "AB12" gives "AB12" with empty size and colour fields.
						// "ART0000001XL   RED  " gives "ART0000001", "XL" and "RED".
						positionszeile.Artikelcode = positionszeile.Artikelcode.PadRight(20, ' ');
						eol[colArtikel] = positionszeile.Artikelcode.Substring(0, 10).Trim();
						eol[colT1] = "/";
						eol[colSize] = positionszeile.Artikelcode.Substring(10, 5).Trim();
						eol[colT2] = "/";
						eol[colColorit] = positionszeile.Artikelcode.Substring(15, 5).Trim();

						if(_Belegart == Belegart.Bestellungsbestätigung)
						{
							// Dates in or before the year 2000 add no delivery line. Otherwise the
							// line shows either the full date or the calendar week, depending on
							// LieferdatumalsDatum.
							if(positionszeile.Lieferscheindatum.Year > 2000)
							{
								if(LieferdatumalsDatum)
								{
									if(Liefertermintext != "")
										erg += "\n" + Liefertermintext + " " + positionszeile.Lieferscheindatum.ToShortDateString();
									else
										erg += "\n" + positionszeile.Lieferscheindatum.ToShortDateString();
								}
								else
								{
									datumkw = new DateTimeKW(positionszeile.Lieferscheindatum);
									if(Liefertermintext != "")
										erg += "\n" + Liefertermintext + " " +  kwText + datumkw.ToString();
									else
										erg += "\n" + kwText + datumkw.ToString();
								}
							}
						}
					}
					eol[colBezeichnung] = erg;

					// Preis und Verrechnungsmenge
					if(MitPreis && positionszeile.Preis != 0)
					{
						eol[colPreis] = PreisString(System.Math.Abs(positionszeile.Preis), positionszeile.Verrechnungsmenge);
						eol[colPreisVZ] = (positionszeile.Preis < 0 ? "-" : "");
					}
					
					// Positionspreis
					if(MitSumme && positionszeile.Positionspreis != 0)
					{
						eol[colBetrag] = BetragString(System.Math.Abs(positionszeile.Positionspreis));
						eol[colBetragVZ] = (positionszeile.Positionspreis < 0 ? "-" : "");
					}

					// Eine extra Zeile für die Zwischensumme, um eine Linie darüber zu zeichnen
					if(positionszeile.Artikelnummer == "__ZWISU__" && (MitPreis || MitSumme))
					{
						// Summing the widths of all columns left of Betrag gives the x position
						// where the rule over the amount and its sign starts.
						float linex = Margins.Left;
						for(int j = 0; j < colBetrag; j++)
							linex += Spalten[j].Width;
						DrawHorizontalLine(linex, y, Spalten[colBetrag].Width + Spalten[colBetragVZ].Width);
						// Moves the row one unit down so the rule stays above its text.
						y++;
					}

					y = DrawItemsLine(eol, StandardFont, y, noaddsfooterheight);
					// The subtotal is drawn first and then zeroed, so it is not added to Übertrag
					// a second time.
					if(positionszeile.Artikelnummer == "__ZWISU__")
					{
						// Beim letzten Druck die Zwischensumme abziehen, so dass die
						// Gesamtsumme passt
						positionszeile.Positionspreis = 0;
					}
					Übertrag += positionszeile.Positionspreis;

					if(positionszeile.Stücklängen != "")
					{
						eol = new object[colAnzahl];
						for(i = 0; i < colAnzahl; i++)
							eol[i] = "";
						eol[colBezeichnung] = positionszeile.Stücklängen;
						y = DrawItemsLine(eol, SmallFont, y);
					}
					if(positionszeile.KonditionenrabattWert != 0 && MitSumme)
					{
						eol = new object[colAnzahl];
						for(i = 0; i < colAnzahl; i++)
							eol[i] = "";
						eol[colBezeichnung] = positionszeile.Konditionenrabatt.ToString() + "% " + ((FirmenStammdaten)fd).Konfigurationen.Formulartext(141, Sprache).Wert.Trim();
						eol[colBetrag] = BetragString(positionszeile.KonditionenrabattWert);
						// A positive discount prints with "-" and is subtracted from the
						// carry-over. The tax line at 329 keeps its own sign and is added instead.
						eol[colBetragVZ] =  (positionszeile.KonditionenrabattWert < 0 ? "" : "-");
						Übertrag -= positionszeile.KonditionenrabattWert;
						y = DrawItemsLine(eol, StandardFont, y);
					}
					if(positionszeile.SonderrabattWert != 0 && MitSumme)
					{
						eol = new object[colAnzahl];
						for(i = 0; i < colAnzahl; i++)
							eol[i] = "";
						eol[colBezeichnung] = positionszeile.Sonderrabatt.ToString() + "% " + ((FirmenStammdaten)fd).Konfigurationen.Formulartext(142, Sprache).Wert.Trim();
						eol[colBetrag] = BetragString(positionszeile.SonderrabattWert);
						eol[colBetragVZ] =  (positionszeile.SonderrabattWert < 0 ? "" : "-");
						Übertrag -= positionszeile.SonderrabattWert;
						y = DrawItemsLine(eol, StandardFont, y);
					}
					if(positionszeile.BiersteuerWert != 0 && MitSumme)
					{
						eol = new object[colAnzahl];
						for(i = 0; i < colAnzahl; i++)
							eol[i] = "";
						eol[colBezeichnung] = "+ " + ((FirmenStammdaten)fd).Konfigurationen.Formulartext(143, Sprache).Wert.Trim();
						eol[colBetrag] = BetragString(positionszeile.BiersteuerWert);
						eol[colBetragVZ] =  (positionszeile.BiersteuerWert < 0 ? "-" : "");
						Übertrag += positionszeile.BiersteuerWert;
						y = DrawItemsLine(eol, StandardFont, y);
					}

					// While a group is open, each row's net amount is added to the group's running
					// value: the position price, minus both discounts, plus the tax.
					if(AktuelleSummenposition >= 0)
					{
						double summenpositionsWert = (double)SummenpositionsWerte[AktuelleSummenposition];

						summenpositionsWert += positionszeile.Positionspreis;
						summenpositionsWert -= positionszeile.KonditionenrabattWert;
						summenpositionsWert -= positionszeile.SonderrabattWert;
						summenpositionsWert += positionszeile.BiersteuerWert;

						SummenpositionsWerte[SummenpositionsWerte.Count - 1] = summenpositionsWert;
					}

					// Die Einzelposition kann auch Zusatztext enthalten
					for(i = 0; i < eol.Length; i++)
					{
						eol[i] = "";
					}
					// A second row carries any extra text of the position. For subtotal rows this
					// text was cleared earlier.
					eol[colBezeichnung] = positionszeile.Zusatztext;
					y = DrawItemsLine(eol, StandardFont, y, noaddsfooterheight);

					iIndex++;
					// The gap between positions is five units for each configured blank line.
					y += LeerzeilenZwischenPositionen * 5;
				}
				// When all rows are printed, an open group still gets its summation on a page of
				// its own before the summary and the footer.
				if(LastSummedSummenposition != AktuelleSummenposition)
				{
					DrawSummenpositionSummierung(ref y);
					return true;
				}
			}
			// Wenn es noch eine weitere Seite gibt, dann muss die Übertrag-Zeile gedruckt werden
			finally
			{
				// On every page but the last, the carry-over line is drawn at the top of the
				// reserved footer area.
				if(PageNumber < PageCount)
					DrawÜbertrag(((FirmenStammdaten)fd).Konfigurationen.Formulartext(144, Sprache).Wert.Trim(), Margins.Bottom - noaddsfooterheight);
			}

			// The group summary can itself span pages. Only when it is finished does the report
			// footer decide the return value.
			if(DrawSummenpositionZusammenfassung(ref y))
				return true;
			else
				return DrawReportFooter(y);
		}
	}
}
