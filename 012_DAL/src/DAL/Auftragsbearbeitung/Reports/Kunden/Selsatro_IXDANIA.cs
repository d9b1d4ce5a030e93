/*
 * Prints invoice-type documents page by page as a variant of the base report, with beverage
 * containers (Warengruppe 900/901) totalled apart from the other goods. The constructor loads the
 * print configuration for the Belegart, falling back to a default entry. Except for a
 * Monatsrechnung, it reorders the positions so that all 900/901 positions come last. It also
 * precomputes a "Gebinde" sum and a "Getränke" sum, which DrawAuftrassummen later prints as the
 * first two columns of the totals table. Print is called once per page and returns true while
 * another page is needed. Its progress (iIndex, Übertrag, the Summenposition lists) lives in
 * fields that are reset only when page 1 is printed. After the last position, Print runs the
 * Summenposition summary and then DrawReportFooter, which reserves the footer height before
 * drawing from the page bottom upward.
 */
using System;
using System.IO;
using System.Drawing;
using System.Data;
using System.Collections;
using DAL.Common;
using DAL.Firmendaten;
using DAL.Stammdaten;
using DAL.Konfiguration;
using DAL.Konstante;
using DAL.Common.Reports;

namespace DAL.Auftrag.Reports
{
	public class Selsatro_IXDANIA:Standard_IXDANIA
	{
		/// <summary>
		/// Column count when prices or sums are shown; it matches the nine column indexes set in
		/// InitReport and the nine-element rows built in Print.
		/// </summary>
		private const int colAnzahl = 9;
		/// <summary>
		/// Used when neither MitPreis nor MitSumme is set, so only the Menge, MengeVZ, ME and
		/// Bezeichnung columns (indexes 0 to 3) exist.
		/// </summary>
		private const int colAnzahlOhnePreis = 4;

		/// <summary>
		/// Font family name of MLReport.StandardFont, captured at the end of the constructor.
		/// </summary>
		string originalFontFamily = "";

		/// <summary>
		/// Becomes true in Print at the first position whose Warengruppe starts with "9", so the
		/// extra gap before that block is added once; it is reset when page 1 is printed.
		/// </summary>
		protected bool Warengruppe900 = false;
		/// <summary>
		/// Set during the reordering in the constructor when any position is outside group 900/901;
		/// for a Monatsrechnung no reordering runs, so it stays false and Print adds no gap.
		/// </summary>
		private bool HasNotWGRP900Pos = false;

		public Selsatro_IXDANIA(FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker, string Projektschalter):
			base(fd, dsBeleg, _Belegart, Drucker, Projektschalter)
		{
			this.fd = fd;
			
			// True when the SONDERFUNKTIONEN switch string contains "SPEDITION"; Print then checks
			// that a whole Sammelrechnung header fits before drawing it.
			Spedition = ((FirmenStammdaten)fd).Projektschalter(ProjektschalterID.SONDERFUNKTIONEN).IndexOf("SPEDITION") != -1;
			ProjektschalterKunde = Projektschalter;

			DAL.Konfiguration.Konfiguration Konfigurationen = new DAL.Konfiguration.Konfiguration(((FirmenStammdaten)fd).Database.ServerConnection, ((FirmenStammdaten)fd).Tabellennamen);

			// Each Belegart has its own configuration key for the current Auftragsart; any other
			// Belegart uses DRUCK_RECHNUNG_03.
			if (_Belegart == Belegart.Rechnung)
				Konfigurationen.Refresh(KonfigurationKennung.DRUCK_RECHNUNG_02, Auftragsart);
			else if (_Belegart == Belegart.Sammelrechnung)
				Konfigurationen.Refresh(KonfigurationKennung.DRUCK_RECHNUNG_03, Auftragsart);
			else if (_Belegart == Belegart.Gutschrift)
				Konfigurationen.Refresh(KonfigurationKennung.DRUCK_RECHNUNG_04, Auftragsart);
			else if (_Belegart == Belegart.Monatsrechnung)
				Konfigurationen.Refresh(KonfigurationKennung.DRUCK_RECHNUNG_24, Auftragsart);
			else
				Konfigurationen.Refresh(KonfigurationKennung.DRUCK_RECHNUNG_03, Auftragsart);

			// Standard Konfiguration laden
			if (((DALItem)Konfigurationen).Empty)
			{
				// Second lookup with Auftragsart 0 when nothing was found; unlike the first
				// lookup, a Lieferschein gets its own key DRUCK_RECHNUNG_25 here.
				if (_Belegart == Belegart.Rechnung)
					Konfigurationen.Refresh(KonfigurationKennung.DRUCK_RECHNUNG_02, 0);
				else if (_Belegart == Belegart.Sammelrechnung)
					Konfigurationen.Refresh(KonfigurationKennung.DRUCK_RECHNUNG_03, 0);
				else if (_Belegart == Belegart.Gutschrift)
					Konfigurationen.Refresh(KonfigurationKennung.DRUCK_RECHNUNG_04, 0);
				else if (_Belegart == Belegart.Monatsrechnung)
					Konfigurationen.Refresh(KonfigurationKennung.DRUCK_RECHNUNG_24, 0);
				else if (_Belegart == Belegart.Lieferschein)
					Konfigurationen.Refresh(KonfigurationKennung.DRUCK_RECHNUNG_25, 0);
				else
					Konfigurationen.Refresh(KonfigurationKennung.DRUCK_RECHNUNG_03, 0);
			}

			BelegKonfigurationItem Konfiguration;
			// If building the configuration item or reading a flag throws, the defaults are no
			// company logo and a printed customer number.
			try
			{
				Konfiguration = new BelegKonfigurationItem(Konfigurationen);
				FirmenLogoDrucken = Konfiguration[BelegKonfigId.FirmenlogoDrucken];
				Kundennummer_andrucken = Konfiguration[BelegKonfigId.KundennummerDrucken];
			}
			catch
			{
				FirmenLogoDrucken = false;
				Kundennummer_andrucken = true;
			}

			#region Abweichend von DAL.Auftrag.Reports.Standard_IXDANIA
			// The order date is not printed on this variant.
			Bestelldatum_andrucken = false;
			
			// Die Summen von 900er Artikelnummern werden getrennt von den anderen Artikeln summiert (Getränkegebinde usw.)
			WarengruppenSummierungen.Add("Gebinde",0d);
			// Both keys start at 0 so that the loop below can cast and add directly;
			// DrawWarengruppenZusammenfassung lists only entries with other keys.
			WarengruppenSummierungen.Add("Getränke",0d);

			// Ggf Positionen Sortieren: Alle 900er immer am Ende
			if (_Belegart != Belegart.Monatsrechnung)
			{
				// The positions are split into two lists so that the 900/901 group ends up after
				// every other position, whatever order the comparer gives.
				ArrayList a900erPositionen = new ArrayList();
				ArrayList aOtherPositionen = new ArrayList();

				foreach (Positionszeile pz in Positionszeilen)
				{
					// A position belongs to the group when its Warengruppe starts with "9" and its
					// first three characters are "900" or "901"; "9005" goes here, "950" does not.
					if (pz.Warengruppe.StartsWith("9") &&
						(pz.Warengruppe.Substring(0,3) == "900" ||
						pz.Warengruppe.Substring(0,3) == "901"))
					{
						a900erPositionen.Add(pz);
					}
					else
					{
						HasNotWGRP900Pos = true;
						aOtherPositionen.Add(pz);
					}
				}

				// Each list is sorted on its own and the two are then concatenated, so sorting
				// never mixes the groups.
				aOtherPositionen.Sort(new PositionszeilenComparer());
				a900erPositionen.Sort(new PositionszeilenComparer());

				// The new array has the same length as before, because every position went into
				// exactly one list.
				this.Positionszeilen = new Positionszeile[aOtherPositionen.Count + a900erPositionen.Count];

				int idx = 0;
				foreach (Positionszeile pz in aOtherPositionen)
				{
					Positionszeilen[idx] = pz;
					idx++;
				}

				foreach (Positionszeile pz in a900erPositionen)
				{
					Positionszeilen[idx] = pz;
					idx++;
				}
			}

			// Each group amount is Positionspreis minus Konditionenrabatt and Sonderrabatt plus
			// Biersteuer; for example 100 - 5 - 2 + 1 adds 94.
			foreach (Positionszeile pz in Positionszeilen)
			{
				if (pz.Warengruppe.StartsWith("9") &&
					(pz.Warengruppe.Substring(0,3) == "900" ||
					pz.Warengruppe.Substring(0,3) == "901"))
				{
					double v = (double)WarengruppenSummierungen["Gebinde"];
					v += pz.Positionspreis - pz.KonditionenrabattWert - pz.SonderrabattWert + pz.BiersteuerWert;
					WarengruppenSummierungen["Gebinde"] = v;
				}
				else
				{
					try
					{
						// A non-numeric article number throws and is skipped by the empty catch,
						// so it counts in neither sum; "512" counts as Getränke, "780" does not.
						int aNr = int.Parse(pz.Artikelnummer);
						if (aNr < 780)
						{
							double v = (double)WarengruppenSummierungen["Getränke"];
							v += pz.Positionspreis - pz.KonditionenrabattWert - pz.SonderrabattWert + pz.BiersteuerWert;
							WarengruppenSummierungen["Getränke"] = v;
						}
					} catch {}
				}
			}
			#endregion

			originalFontFamily = MLReport.StandardFont.FontFamily.Name;
		}


		/// <summary>
		/// Runs the main constructor first, so this flag overrides the FirmenlogoDrucken value read
		/// from the configuration.
		/// </summary>
		public Selsatro_IXDANIA(FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker, string Projektschalter, bool FirmenLogo_drucken):
			this(fd, dsBeleg, _Belegart, Drucker, Projektschalter)
		{
			FirmenLogoDrucken = FirmenLogo_drucken;
		}

		/// <summary>
		/// Chains through the logo overload, so both explicit flags win over the configuration
		/// values.
		/// </summary>
		public Selsatro_IXDANIA(FirmenDaten fd, DataSet dsBeleg, Belegart _Belegart, Drucker Drucker, string Projektschalter, bool FirmenLogo_drucken, bool Kundennummer_drucken):
			this(fd, dsBeleg, _Belegart, Drucker, Projektschalter, FirmenLogo_drucken)
		{
			Kundennummer_andrucken = Kundennummer_drucken;
		}

		/// <summary>
		/// The column indexes are fixed, but the Spalten array only has indexes 4 to 8 when prices
		/// or sums are printed; code that touches those columns must check MitPreis/MitSumme or the
		/// array length.
		/// </summary>
		protected override void InitReport()
		{
			colMenge = 0;
			colMengeVZ = 1;
			colME = 2;
			colBezeichnung = 3;
			colPreis = 4;
			colPreisVZ = 5;
			colKondRabatt = 6;
			colBetrag = 7;
			colBetragVZ = 8;

			#region Abweichend von Standard_IXDANIA
			Liefertermintext = ((FirmenStammdaten)fd).Konfigurationen.Formulartext(169, Sprache).Wert.Trim();
			kwText = ((FirmenStammdaten)fd).Konfigurationen.Formulartext(180, Sprache).Wert.Trim();
			// The trailing space is added only when the text exists, so an empty text adds no
			// leading blank before the calendar week in Print.
			if (kwText.Length > 0) kwText += " ";
			#endregion

			Spalten = new Spalte[(MitPreis || MitSumme) ? colAnzahl : colAnzahlOhnePreis];
															
																			
			Spalten[colMenge] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(126, Sprache).Wert.Trim(),15,false,sfRight); 
			Spalten[colMengeVZ] = new Spalte("",2,false,sfLeftTrim);															
			Spalten[colME] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(127, Sprache).Wert.Trim(),15,false,sfRight);
			Spalten[colBezeichnung] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(129, Sprache).Wert.Trim(),0,true,true,sfLeftTrim);
			
			// Without prices or sums the table has only four columns, and the array created above
			// has no room for the price columns.
			if (!MitPreis && !MitSumme) return;

			//Preise sind einmalig am Anfang der Position
			if (((FirmenStammdaten)fd).Konfigurationen.PreisAnfangPos.Value)
			{ 
				Spalten[colPreis] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(130, Sprache).Wert.Trim(),20,false,sfRight);
				Spalten[colPreisVZ] = new Spalte("",2,false,sfLeftTrim);
				Spalten[colKondRabatt] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(154, Sprache).Wert.Trim(),10,false,sfRight);
				Spalten[colBetrag] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(131, Sprache).Wert.Trim(),22,false,sfRight);
				Spalten[colBetragVZ] = new Spalte("",2,false,sfLeftTrim);
			}
			else // Preise sind in jeder Unterzeile
			{
				// When prices are not fixed at the start of a position, the price and amount
				// columns use PreisSpalte instead of a plain Spalte.
				Spalten[colPreis] = new PreisSpalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(130, Sprache).Wert.Trim(),20,false,sfRight,false);
				Spalten[colPreisVZ] = new PreisSpalte("",2,false,sfLeftTrim,false);
				Spalten[colKondRabatt] = new PreisSpalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(154, Sprache).Wert.Trim(),10,false,sfRight);
				Spalten[colBetrag] = new PreisSpalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(131, Sprache).Wert.Trim(),22,false,sfRight,false);
				Spalten[colBetragVZ] = new PreisSpalte("",2,false,sfLeftTrim,false);
			}
		}


		/// <summary>
		/// Returns true when the page is full or a forced break occurs, so the caller prints
		/// another page; returns false only when DrawReportFooter has fitted the footer.
		/// </summary>
		protected override bool Print(int Pagenumber)
		{
			bool ReportEndReached = true;
			// The header is drawn in the original font and the position body in a Courier New font
			// of the same size and unit.
			Font olfont = StandardFont;

			#region Abweichend von DAL.Auftrag.Reports.Standard_IXDANIA
			Font myFont = new System.Drawing.Font("Courier New",olfont.Size, olfont.Unit);
			StandardFont = myFont;
			#endregion

			// A print run restarts from page 1, so all progress fields are reset there; on later
			// pages the loop resumes at iIndex.
			if (Pagenumber == 1)
			{
				Warengruppe900 = false;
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

			float CurrY = Margins.Top;

			// Report üblich drucken
			StandardFont = olfont;

			if (Pagenumber == 1)
			{
				CurrY = DrawReportHeader(CurrY);
			}

			CurrY = DrawPageHeader(CurrY);

			#region Abweichend von DAL.Auftrag.Reports.Standard_IXDANIA
			StandardFont = myFont;

			// The Monatsrechnung delivery note block is printed only on the first page, only for
			// Rechnungsart 2, and only when Lieferscheine is non-empty.
			if (PageNumber == 1)
			{
				if (Rechnungsart == 2)
				{
					if (Lieferscheine !="")
					{
						CurrY = DrawMonatsrechnung(Lieferscheine, CurrY);
					}
				}
			}
			#endregion

			// If DrawCutItems moved Y, the positions start below it plus the normal gap between
			// positions.
			float NextY = DrawCutItems(StandardFont, CurrY);

			if (NextY > CurrY)
				CurrY = NextY + LeerzeilenZwischenPositionen*5;

			// Two text lines plus 2 stay free at the bottom of every page for the Übertrag line
			// drawn in the finally block.
			float SummenpositionHeight = TextHeight(StandardFont) * 2 + 2;

			try
			{
				// Alle Zeilen der Reihe nach abarbeiten, bis das Ende des Blattes oder des Berichts erreicht wird

				while (iIndex < Positionszeilen.Length)
				{
					Positionszeile ptr = Positionszeilen[iIndex];

					#region Abweichend von DAL.Auftrag.Reports.Standard_IXDANIA
					// The test here is only StartsWith("9"), so the first such position adds a gap
					// of (LeerzeilenZwischenPositionen+1)*5; with one empty line that is 10 units.
					if (ptr.Warengruppe.StartsWith("9")&!Warengruppe900)
					{
						if(HasNotWGRP900Pos)
							CurrY += (LeerzeilenZwischenPositionen+1)*5;
						
						Warengruppe900=true;
					}
					#endregion

					// iIndex is advanced before returning, so the break marker is consumed and the
					// next page continues with the following position.
					if (ptr.Artikelnummer == "__PAGE__BREAK__")
					{
						iIndex++;
						return true;
					}

					// When a new Summenposition starts while the previous one has no sum block
					// yet, the sum block is drawn and the page ends; the next call sees both
					// counters equal and processes this marker normally.
					if (ptr.Artikelnummer == "__POS__")
					{
						if (LastSummedSummenposition != AktuelleSummenposition)
						{
							DrawSummenpositionSummierung(ref CurrY); // Die letzte Summenposition ist zwar alle belegt, wurde aber noch nicht mit
							// Titel gezogen, und wird deswegen in einem zusätzlichen Lauf abgearbeitet
							return true;
						}
					}

					// The subtotal shows the amount since the previous subtotal: with Übertrag 500
					// and Zwischensumme 200 it prints 300, and Zwischensumme becomes 500; "Leer"
					// suppresses the quantity columns.
					if (ptr.Artikelnummer == "__ZWISU__")
					{
						ptr.Preis = 0;
						ptr.Mengeneinheit = "Leer";
						ptr.Positionspreis = Übertrag - Zwischensumme;
						ptr.Zusatztext = "";
						Zwischensumme += ptr.Positionspreis;
					}

					// Height of the position text wrapped to the Bezeichnung column, plus one line
					// each for the Sonderrabatt and Biersteuer lines drawn below.
					float Hoehe = TextHeight(ptr.Text, Spalten[colBezeichnung].Width, StandardFont);

					#region Abweichend  von DAL.Auftrag.Reports.Standard_IXDANIA
					if (ptr.SonderrabattWert != 0 && MitSumme) Hoehe += TextHeight(StandardFont);
					if (ptr.BiersteuerWert != 0 && MitSumme) Hoehe += TextHeight(StandardFont);
					#endregion

					if (ptr.Stücklängen != "") Hoehe += TextHeight(ptr.Stücklängen, Spalten[colBezeichnung].Width, SmallFont);

					// The height used for the fit test is capped at 40, so a very long position is
					// still started on the current page.
					if (Hoehe > 40) Hoehe = 40;

					// Wenn kein Platz im Blatt mehr ist, annullieren und bis zur Fußzeile drucken
					if (CurrY + Hoehe > Margins.Bottom - SummenpositionHeight)
						return true;

					object[] Zeile = new object[colAnzahl] {"", "", "", "", "", "", "", "", ""};

					#region Abweichend von DAL.Auftrag.Reports.Standard_IXDANIA
					// When the delivery note number changes, a Sammelrechnung header is drawn for
					// Rechnungsart 1; with Spedition the page ends first unless six lines plus
					// 10.5 still fit.
					if (ptr.Lieferscheinnummer != LastLieferscheinnummer)
					{
						if (Rechnungsart == 1)
						{
							if (Spedition)
							{
								float Hoehe2 = 6 * TextHeight(StandardFont) + 10.5F; // Höhe der Sammelrechnungsköpfe, um sicherzustellen, dass man die Köpfe vollständig draufdrucken kann
								if (CurrY + Hoehe2 > Margins.Bottom - SummenpositionHeight)
									return true;
							}

							CurrY = DrawSammelrechnungHeader(ptr.Lieferscheinnummer, ptr.Lieferscheindatum, CurrY, ref ReportEndReached, SummenpositionHeight);
						}

						// The number is stored before the second fit test, so if the page ends
						// here the header is not repeated on the next page.
						LastLieferscheinnummer = ptr.Lieferscheinnummer;

						// Wenn kein Platz im Blatt mehr ist, annullieren und bis zur Fußzeile drucken
						if (CurrY + Hoehe > Margins.Bottom - SummenpositionHeight)
							return true;
					}
					#endregion

					// Opens a new Summenposition with value 0; AktuelleSummenposition starts at
					// -1, so it always equals the index of the last added entry.
					if (ptr.Artikelnummer == "__POS__")
					{
						// Titel der neuen Summenteilposition noch ergänzen
						SummenpositionsTexte.Add(ptr.Text);
						SummenpositionsWerte.Add(0.0);
						AktuelleSummenposition ++;
					}

					// Quantities are printed as absolute values, with the sign in its own narrow
					// column.
					if (ptr.Menge != 0 && ptr.Mengeneinheit != "Leer")
					{
						Zeile[colMenge] = MLReport.MengenString(System.Math.Abs(ptr.Menge),ptr.Nachkommastellen);
						Zeile[colMengeVZ] = ptr.Menge < 0 ? "-" : "" ;
						Zeile[colME] = ptr.Mengeneinheit;
					}

					#region Abweichend von DAL.Auftrag.Reports.Standard_IXDANIA
					string PosText = ptr.Text;
					if (_Belegart == Belegart.Sammelrechnung)
					{
						// A year after 2000 is taken to mean the delivery date is set.
						// LieferdatumalsDatum chooses between a short date and a calendar week,
						// each on a new line under the text.
						if (ptr.Lieferscheindatum.Year > 2000)	// Datumsfeld ist belegt
						{
							if (LieferdatumalsDatum)
							{
								if(Liefertermintext!="")
								{
									PosText = PosText + "\n" + Liefertermintext + " " + ptr.Lieferscheindatum.ToShortDateString();
								}
								else
								{
									PosText = PosText + "\n" + ptr.Lieferscheindatum.ToShortDateString();
								}
							}
							else
							{
								DateTimeKW dtKW = new DateTimeKW(ptr.Lieferscheindatum);
								if(Liefertermintext!="")
								{
									PosText = PosText + "\n" + Liefertermintext + " " + kwText + dtKW.ToString();
								}
								else
								{
									PosText = PosText + "\n" + kwText + dtKW.ToString();
								}
							}
						}
					}
					Zeile[colBezeichnung] = PosText ;
					#endregion

					// The price is printed only with MitPreis and only when it is non-zero.
					if (MitPreis && ptr.Preis != 0)
					{
						// The absolute value of a Preis is printed here because
						// the sign is printed separately.

						Zeile[colPreis] = MLReport.PreisString(System.Math.Abs(ptr.Preis),ptr.Verrechnungsmenge);
						Zeile[colPreisVZ] = ptr.Preis < 0 ? "-" : "" ;
					}

					if (ptr.KonditionenrabattWert != 0)
					{
						// Shows the Konditionenrabatt percentage with no decimals, whenever the
						// discount amount is non-zero.
						Zeile[colKondRabatt] = MLReport.MengenString(System.Math.Abs(ptr.Konditionenrabatt),0)+"%";
					}

					if (MitSumme && ptr.Positionspreis != 0)
					{
						// The printed amount is net of the Konditionenrabatt, but its sign comes
						// from Positionspreis alone; Positionspreis 100 with discount 10 prints
						// 90.
						Zeile[colBetrag] = MLReport.BetragString(System.Math.Abs(ptr.Positionspreis - ptr.KonditionenrabattWert));
						Zeile[colBetragVZ] = ptr.Positionspreis < 0 ? "-" : "" ;
					}

					if (ptr.Artikelnummer == "__ZWISU__" && (MitPreis || MitSumme))
					{
						// Draws a rule over the Betrag and sign columns; its x position is the
						// left margin plus the widths of all columns before colBetrag.
						float x = Margins.Left;
						for (int j = 0; j < colBetrag; j++) x+= Spalten[j].Width;
						DrawHorizontalLine(x, CurrY, Spalten[colBetrag].Width + Spalten[colBetragVZ].Width);
						CurrY++;
					}

					#region Abweichend von DAL.Auftrag.Reports.Standard_IXDANIA
					CurrY = DrawItemsLine(Zeile, StandardFont, CurrY, SummenpositionHeight);
					#endregion

					if (ptr.Artikelnummer == "__ZWISU__") ptr.Positionspreis = 0; // wird in Übertrag berücksichtigt!
					// Sonderrabatt and Biersteuer change Übertrag in the blocks below, and only
					// when MitSumme is set.
					Übertrag += ptr.Positionspreis - ptr.KonditionenrabattWert; // Übertrag wird hier direkt berechnet, der Sonderrabatt ist hier dann schon enthalten

					if (ptr.Stücklängen != "")
					{
						// The piece lengths are printed as a separate line in the small font, in
						// the Bezeichnung column.
						Zeile = new object[colAnzahl] {"", "", "", "", "", "", "", "", ""};
						Zeile[colBezeichnung] = ptr.Stücklängen;
						CurrY = DrawItemsLine(Zeile, SmallFont, CurrY);
					}

					#region Abweichend  von DAL.Auftrag.Reports.Standard_IXDANIA
					if (ptr.SonderrabattWert != 0 && MitSumme)
					{
						Zeile = new object[colAnzahl] {"", "", "", "", "", "", "", "", ""};
						// Indents by ten spaces. A positive Sonderrabatt is a deduction, shown as
						// "- 3% ..." with a "-" sign column, while a negative one gets no minus
						// sign.
						string posBezeichng = " ".PadLeft(10, System.Convert.ToChar(" "));
						posBezeichng += ptr.SonderrabattWert < 0 ? "  " : "- ";
						posBezeichng += ptr.Sonderrabatt.ToString() + "% " + ((FirmenStammdaten)fd).Konfigurationen.Formulartext(142, Sprache).Wert.Trim();
						Zeile[colBezeichnung]= posBezeichng;
						
						Zeile[colBetrag] = MLReport.BetragString(ptr.SonderrabattWert,false);
						Zeile[colBetragVZ] = ptr.SonderrabattWert < 0 ? "" : "-" ;

						Übertrag -= ptr.SonderrabattWert; // Übertrag wird hier direkt berechnet

						CurrY = DrawItemsLine(Zeile, StandardFont, CurrY);
					}
					#endregion

					#region Abweichend  von DAL.Auftrag.Reports.Standard_IXDANIA
					if (ptr.BiersteuerWert != 0 && MitSumme)
					{
						// The beer tax line is built like the Sonderrabatt line, with a "+" prefix
						// and the sign taken from the tax value.
						Zeile = new object[ colAnzahl] {"", "", "", "", "", "", "", "", ""};
						string posBezeichng = " ".PadLeft(10, System.Convert.ToChar(" ")) + "+ " + ((FirmenStammdaten)fd).Konfigurationen.Formulartext(143, Sprache).Wert.Trim();
						Zeile[colBezeichnung]= posBezeichng;
						
						Zeile[colBetrag] = MLReport.BetragString(ptr.BiersteuerWert,false);
						Zeile[colBetragVZ] = ptr.BiersteuerWert < 0 ? "-" : "" ;

						Übertrag += ptr.BiersteuerWert; // Übertrag wird hier direkt berechnet

						CurrY = DrawItemsLine(Zeile, StandardFont, CurrY);
					}
					#endregion

					#region Abweichend  von DAL.Auftrag.Reports.Standard_IXDANIA
					// Adds the position's net value to the open Summenposition; for example price
					// 100, Konditionenrabatt 10, Sonderrabatt 5 and Biersteuer 2 add 87.
					if (AktuelleSummenposition >= 0)
					{
						double SummenpositionWert = (double)SummenpositionsWerte[AktuelleSummenposition];
						SummenpositionWert += ptr.Positionspreis;
						SummenpositionWert -= ptr.KonditionenrabattWert; //Konditionenrabatt wird nicht im Positionpreis berücksichtigt
						SummenpositionWert -= ptr.SonderrabattWert; //Sonderrabatt wird nicht im Positionpreis berücksichtigt
						SummenpositionWert += ptr.BiersteuerWert; //Biersteuer wird nicht im Positionpreis berücksichtigt

						SummenpositionsWerte[SummenpositionsWerte.Count - 1] = SummenpositionWert; // Summenposition wird hier direkt berechnet
					}
					#endregion

					// Nachfolgende leere Zeile mit Zusatztext verwenden
					for (int j = 0; j < Zeile.Length; j ++)
					{
						Zeile[j] = "";
					}

					Zeile[colBezeichnung] = ptr.Zusatztext;

					CurrY = DrawItemsLine(Zeile, StandardFont, CurrY, SummenpositionHeight);
					iIndex++;

					CurrY += LeerzeilenZwischenPositionen*5;
				}

				// Zeilenende ist erreicht worden
				// Einen Zusatzschleifendurchlauf generieren wenn die letze Summenposition noch geschlossen werden muss
				if (LastSummedSummenposition != AktuelleSummenposition)
				{
					DrawSummenpositionSummierung(ref CurrY);
					return true;
				}
			}
			finally
			{
				// Runs on every exit from the loop, including early returns, and draws the
				// carried-over amount in the reserved bottom area on every page but the last.
				if (PageNumber < PageCount) DrawÜbertrag(((FirmenStammdaten)fd).Konfigurationen.Formulartext(144, Sprache).Wert.Trim(), Margins.Bottom - SummenpositionHeight);
			}

			StandardFont = olfont;
			// Returns true when not all Summenposition lines fit, so the summary continues on the
			// next page before the footer is tried.
			if (DrawSummenpositionZusammenfassung(ref CurrY)) return true;

			return DrawReportFooter(CurrY);
		}

		/// <summary>
		/// Returns false when there are no Summenpositionen or the block does not fit, so Print
		/// retries on the next page. Without price columns it only marks the position as summed.
		/// </summary>
		protected override bool DrawSummenpositionSummierung(ref float CurrY)
		{
			if (SummenpositionsTexte.Count == 0) return false;

			float FooterMinHoehe = TextHeight(StandardFont) * 1 + 5;
			float TrennStrichHoehe = TextHeight(StandardFont) + 2;

			if (CurrY + FooterMinHoehe > Margins.Bottom - TrennStrichHoehe)
				return false;
			if (colBetragVZ >= Spalten.Length)
			{
				LastSummedSummenposition = AktuelleSummenposition;
				return true;
			}

			float yKoord  = Margins.Left;
			// The rules start after the widths of columns 0 to 5 and span only the Betrag and sign
			// columns.
			for (int j = 0; j < 6; j++) yKoord += Spalten[j].Width;
			float Gesamtbreite = Spalten[colBetrag].Width + Spalten[colBetragVZ].Width;

			// Ersten Trennstrich ziehen
			DrawHorizontalLine(yKoord, CurrY, Gesamtbreite);
			// The sum is framed by one rule above and a double rule below, each offset by 0.5.
			CurrY += 0.5F;

			string[] St = new string[colAnzahl] {"", "", "", "", "", "", "", "", ""};

			double Betrag = (double)SummenpositionsWerte[AktuelleSummenposition];

			St[colBetrag] = MLReport.BetragString(System.Math.Abs(Betrag));
			St[colBetragVZ] = Betrag < 0 ? "-" : "" ;

			CurrY = DrawItemsLine(St, StandardFont, CurrY, TrennStrichHoehe);

			// Zweiten Trennstrich ziehen
			DrawHorizontalLine(yKoord, CurrY, Gesamtbreite);
			CurrY += 0.5F;
			DrawHorizontalLine(yKoord, CurrY, Gesamtbreite);

			LastSummedSummenposition = AktuelleSummenposition;

			return true;
		}


		/// <summary>
		/// The heading is printed once, tracked by the index moving from -1 to 0. Lines follow
		/// while they fit; the method returns false after the last entry and true when the page
		/// filled first, resuming at the stored index on the next call.
		/// </summary>
		protected override bool DrawSummenpositionZusammenfassung(ref float CurrY)
		{
			if (SummenpositionsTexte.Count == 0) return false;

			string[] St = new string[colAnzahl] {"", "", "", "", "", "", "", "", ""};

			// Überschrift drucken
			if (AktuelleZusammenfassungSummenposition == -1)
			{
				St[colBezeichnung] = ((FirmenStammdaten)fd).Konfigurationen.Formulartext(139, Sprache).Wert.Trim();
				CurrY = DrawItemsLine(Spalten, St, StandardFontBig, CurrY);
				AktuelleZusammenfassungSummenposition = 0;
			}

			CurrY += 5;

			while(CurrY + TextHeight(StandardFont) < Margins.Bottom - 1)
			{
				double Betrag = (double)SummenpositionsWerte[AktuelleZusammenfassungSummenposition];

				St[colBezeichnung] =  (string)SummenpositionsTexte[AktuelleZusammenfassungSummenposition];
				St[colBetrag] = MLReport.BetragString(System.Math.Abs(Betrag));
				St[colBetragVZ] = Betrag < 0 ? "-" : "" ;
				CurrY = DrawItemsLine(Spalten, St, StandardFont, CurrY);

				AktuelleZusammenfassungSummenposition ++;

				if (AktuelleZusammenfassungSummenposition == SummenpositionsTexte.Count) return false; // alle Summenpositionen abgearbeitet!
			}

			return true;
		}
		
		
		
		/// <summary>
		/// Lists every group sum except the two fixed Gebinde and Getränke entries, which go into
		/// the totals table instead. idx ends as the number of entries that were skipped.
		/// </summary>
		protected override void DrawWarengruppenZusammenfassung(ref float CurrY)
		{
			string[] St = new string[ colAnzahl] {"", "", "", "", "", "", "", "", ""};
			int idx = WarengruppenSummierungen.Count;

			foreach (DictionaryEntry WarengruppenSumme in WarengruppenSummierungen)
			{
				string Warengruppe = (string)WarengruppenSumme.Key;
				double Betrag = (double)WarengruppenSumme.Value;

				if (Warengruppe != "Gebinde" && Warengruppe != "Getränke")
				{
					St[colBezeichnung] = ((FirmenStammdaten)fd).Konfigurationen.Formulartext(140, Sprache).Wert.Trim() + " " + Warengruppe + " = " + (Betrag<0?"-":"") + MLReport.BetragString(System.Math.Abs(Betrag));
					CurrY = DrawItemsLine(Spalten, St, StandardFont, CurrY);

					idx--;
				}
			}
			
			if (idx > 0) CurrY += 5;
		}
		
		
		/// <summary>
		/// Prints nothing and returns Y unchanged when the carried-over amount is zero or sums are
		/// not printed.
		/// </summary>
		protected override float DrawÜbertrag(string Text, float Y)
		{
			if (Übertrag == 0 || !MitSumme) return Y;

			string[] St = new string[ colAnzahl] {"", "", "", "", "", "", "", "", ""};

			St[colBezeichnung] = Text;
			St[colBetrag] = MLReport.BetragString(Übertrag < 0 ? -Übertrag : Übertrag);
			St[colBetragVZ] = Übertrag < 0 ? "-" : "" ;
			
			return DrawItemsLine(St, StandardFont, Y);
		}


		/// <summary>
		/// Skipped for a Gutschrift. It switches to Times New Roman for the duration and prints
		/// discount lines per VAT rate. It then prints a 13-column totals table whose first two
		/// value columns are the Gebinde and Getränke sums.
		/// </summary>
		protected override float DrawAuftrassummen(float Y)
		{
			#region abweichend von DAL.Auftrag.Reports.Standard_IXDANIA
			if (!MitSumme || _Belegart == Belegart.Gutschrift) return Y;
			#endregion

			Font Alter_StandardFont = StandardFont;
			StandardFont = new Font("Times New Roman", Alter_StandardFont.Size, Alter_StandardFont.Unit);
			
			int i;
			Spalte[] Spalten = new Spalte[1];
			Spalten[0] = new Spalte("", 25, true, sfLeft);
			base.Scale(Spalten);
			
			#region abweichend von DAL.Auftrag.Reports.Standard_IXDANIA
			if (Auftragsrabatte.Count > 0)
			{
				bool HasUST = false;
				
				for (int js=0;js<USTPositionen.Length;js++)
				{
					string[] St = new string[1];

					if (Auftragsrabatte.ContainsKey((Object)USTPositionen[js]))
					{
						double Rabattbetrag = (double)Auftragsrabatte[USTPositionen[js]];

						// The discount text is removed from Rabattbezeichnung and appended again
						// with the VAT rate, then the amount is right-padded to 15 characters with
						// a trailing minus when negative.
						St[0] = Rabattbezeichnung.Replace(((FirmenStammdaten)fd).Konfigurationen.Formulartext(151, Sprache).Wert.Trim() + " ", "") + " " + 
							((FirmenStammdaten)fd).Konfigurationen.Formulartext(151, Sprache).Wert.Trim() + " (" + USTPositionen[js].Umsatzsteuer + "% " + ((FirmenStammdaten)fd).Konfigurationen.Formulartext(155, Sprache).Wert.Trim() +") =";

						St[0] += MLReport.BetragString(System.Math.Abs(Rabattbetrag)).PadLeft(15,System.Convert.ToChar(" "));
						St[0] += Rabattbetrag < 0 ? "-" : "";
		
						Y = DrawItemsLine(Spalten, St, StandardFont, Y);
					}
				}

				if (HasUST) Y+= 5;
			}
			#endregion

			#region abweichend von DAL.Auftrag.Reports.Standard_IXDANIA
			// Thirteen columns: Gebinde, gap, Getränke, gap, a zero-width filler, Netto, sign,
			// rate, tax, sign, currency, total and sign.
			Spalten = new Spalte[13];
			Spalten[0] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(156, Sprache).Wert.Trim() + " " + ((FirmenStammdaten)fd).Konfigurationen.Formulartext(158, Sprache).Wert.Trim(), 25, false, sfRight);
			Spalten[1] = new Spalte("", 2, true, sfRight);
			Spalten[2] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(156, Sprache).Wert.Trim() + " " + ((FirmenStammdaten)fd).Konfigurationen.Formulartext(157, Sprache).Wert.Trim(), 25, false, sfRight);
			Spalten[3] = new Spalte("", 2, false, sfRight);
			Spalten[4] = new Spalte("", 0, false, sfRight);
			Spalten[5] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(136, Sprache).Wert.Trim(), 20, false, sfRight);
			Spalten[6] = new Spalte("", 2, true, sfRight);
			Spalten[7] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(137, Sprache).Wert.Trim(), 20, false, sfRight);
			Spalten[8] = new Spalte(((FirmenStammdaten)fd).Konfigurationen.Formulartext(138, Sprache).Wert.Trim(), 30, false, sfRight);
			Spalten[9] = new Spalte("", 2, true, sfRight);
			Spalten[10] = new Spalte("", 10, false, sfLeftTrim);
			Spalten[11] = new Spalte(Betragbezeichnung, 30, false, sfRight);
			Spalten[12] = new Spalte("", 2, false, sfRight);
			
			base.Scale(Spalten);
			#endregion

			// Spalten is passed as both layout and content, which prints the column captions as a
			// header row.
			Y = DrawItemsLine(Spalten, Spalten, StandardFont, Y);
			Y += 0.3f;

			#region abweichend von DAL.Auftrag.Reports.Standard_IXDANIA
			double SummeGetraenke = 0;
			double SummeGebinde = 0;
			string TitelGetraenke = "";
			string TitelGebinde = "";

			foreach (DictionaryEntry WarengruppenSumme in WarengruppenSummierungen)
			{
				string Warengruppe = (string)WarengruppenSumme.Key;
				double Betrag = (double)WarengruppenSumme.Value;

				if (Warengruppe == "Gebinde")
				{
					TitelGebinde = ((FirmenStammdaten)fd).Konfigurationen.Formulartext(140, Sprache).Wert.Trim() + " " + ((FirmenStammdaten)fd).Konfigurationen.Formulartext(158, Sprache).Wert.Trim();
					SummeGebinde = Betrag;
				}
				else if (Warengruppe == "Getränke")
				{
					TitelGetraenke = ((FirmenStammdaten)fd).Konfigurationen.Formulartext(140, Sprache).Wert.Trim() + " " + ((FirmenStammdaten)fd).Konfigurationen.Formulartext(157, Sprache).Wert.Trim();
					SummeGetraenke = Betrag;
				}
			}

			// When the heading contains form text 113, both group sums are printed as positive
			// amounts.
			if (Überschrift.IndexOf(((FirmenStammdaten)fd).Konfigurationen.Formulartext(113, Sprache).Wert.Trim()) > -1)
			{
				if (SummeGetraenke < 0) SummeGetraenke *= -1;
				if (SummeGebinde < 0) SummeGebinde *= -1;
			}
			#endregion

			// With one VAT rate, one gross value and no order discounts, a single row holds
			// everything, and the tax is derived as total minus net: gross 119, no discount and
			// net 100 give tax 19.
			if (USTPositionen.Length == 1 && BruttoAuftragswerte.Length == 1 && Auftragsrabatte.Count == 0)
			{
				double Summe = (double)BruttoAuftragswerte[0].Betrag - Gesamtauftragsrabatt;

				string[] St = new string[13] {"", "", "", "", "", "", "", "", "", "", "", "", ""};

				#region abweichend von DAL.Auftrag.Reports.Standard_IXDANIA
				St[0] = MLReport.BetragString(SummeGebinde);
				St[1] = "";								// Abstand
				St[2] = MLReport.BetragString(SummeGetraenke);
				St[3] = "";								// Abstand

				St[5] = MLReport.BetragString(System.Math.Abs(USTPositionen[0].Netto));
				St[6] = USTPositionen[0].Netto < 0 ? "-" : "";
				St[7] = MLReport.BetragString(USTPositionen[0].Umsatzsteuer);
				St[8] = MLReport.BetragString(System.Math.Abs(Summe - USTPositionen[0].Netto));
				St[9] = Summe - USTPositionen[0].Netto < 0 ? "-" : "";
				St[10] = BruttoAuftragswerte[0].Währung;
				St[11] = MLReport.BetragString(System.Math.Abs(Summe));
				St[12] = Summe < 0 ? "-" : "";
				#endregion

				Y = DrawItemsLine(Spalten, St, StandardFont, Y);
			}
			else
			{
				// One row per VAT rate. tempY keeps the Y from before the last rate row, so the
				// first gross total is drawn on that same line in columns 10 to 12.
				float tempY = Y;
				for (int j=0;j<USTPositionen.Length;j++)
				{
					string[] St = new string[ 13] {"", "", "", "", "", "", "", "", "", "", "", "", ""};

					#region abweichend von DAL.Auftrag.Reports.Standard_IXDANIA
					St[0] = MLReport.BetragString(SummeGebinde);
					St[1] = "";								// Abstand
					St[2] = MLReport.BetragString(SummeGetraenke);
					St[3] = "";								// Abstand

					St[5] = MLReport.BetragString(System.Math.Abs(USTPositionen[j].Netto));
					St[6] = USTPositionen[j].Netto < 0 ? "-" : "";
					St[7] = MLReport.BetragString(USTPositionen[j].Umsatzsteuer);
					St[8] = MLReport.BetragString(System.Math.Abs(USTPositionen[j].Umsatzsteuerbetrag));
					St[9] = USTPositionen[j].Umsatzsteuerbetrag < 0 ? "-" : "";
					#endregion

					tempY = Y;
					Y = DrawItemsLine(Spalten, St, StandardFont, Y);
					if (j<USTPositionen.Length-1) tempY = Y;
				}

				Y = tempY;
				foreach (BruttoAuftragswert BruttoAuftragsSumme in BruttoAuftragswerte)
				{
					string[] St = new string[ 13] {"", "", "", "", "", "", "", "", "", "", "", "", ""};

					St[10] = BruttoAuftragsSumme.Währung;
					double Betrag = (double)BruttoAuftragsSumme.Betrag - Gesamtauftragsrabatt;
					St[11] = MLReport.BetragString(System.Math.Abs(Betrag));
					St[12] = Betrag < 0 ? "-" : "" ;

					Y = DrawItemsLine(Spalten, St, StandardFont, Y);
				}
			}

			// The double rule starts after the widths of columns 0 to 9 and spans the currency,
			// total and sign columns.
			float TrennStrichStartCol = Margins.Left;

			for (i = 0; i < 10; i ++) TrennStrichStartCol += Spalten[i].Width;

			float TrennStrichBreite = Spalten[10].Width + Spalten[11].Width + Spalten[12].Width;

			DrawHorizontalLine(TrennStrichStartCol, Y, TrennStrichBreite);
			Y += 0.5f;
			DrawHorizontalLine(TrennStrichStartCol, Y, TrennStrichBreite);

			// Restores the font swapped at the start, so later drawing uses the caller's font.
			StandardFont = Alter_StandardFont;
			return Y + 0.5f;
		}


		// die Standard_IXDANIA-Version wird erweitert um die Ausgabe des FirmenlogoDrucken und Schriftart. 
		protected override bool DrawReportFooter(float Y)
		{
			float FirmenLogo_height = 0F;

			if (FirmenLogoDrucken)
			{
				// The logo is drawn only when the path is set and the file exists; the bitmap is
				// disposed once DrawFooterLogo returns its height.
				if (((FirmenStammdaten)fd).FirmenLogo2Datei != "" && System.IO.File.Exists(((FirmenStammdaten)fd).FirmenLogo2Datei))
				{
					using (var img = new Bitmap(((FirmenStammdaten)fd).FirmenLogo2Datei))
					{
						FirmenLogo_height = base.DrawFooterLogo((Image)img);
					}
				}
			}

            Y += 5;

			float AddHoehe = FirmenLogo_height;
			string Stueckgewicht = "";

			// Rounding to two decimals happens before the zero test, so a weight of 0.004 prints
			// no weight line.
			TotalGewicht = System.Math.Round(TotalGewicht,2);

			if (TotalGewicht != 0 && Gewichtandrucken)
			{
				Stueckgewicht = (((FirmenStammdaten)fd).Konfigurationen.Formulartext(175, Sprache).Wert.Trim() + " " + TotalGewicht.ToString("###,###,##0.00")+" kg").Trim();
				AddHoehe += TextHeight(Stueckgewicht, StandardFont);
			}

			if (MitSumme)
			{
				// Lines reserved for the totals table: one header line plus either one combined
				// row or one row per VAT rate and per gross value, plus one line for the VAT
				// exemption text.
				int CheckLines = 1;

				if (USTPositionen.Length == 1 && BruttoAuftragswerte.Length == 1 && Auftragsrabatte.Count == 0)
					CheckLines ++;
				else
				{
					CheckLines += USTPositionen.Length;
					CheckLines += BruttoAuftragswerte.Length;
				}

				if (USTBetrag == 0 && USTBefreiungstext != "" && _Belegart != Belegart.Gutschrift && _Belegart != Belegart.Lieferschein) CheckLines ++;

				AddHoehe += TextHeight(StandardFont) * CheckLines + 5;
			}

			float ZusatztextHoehe = TextHeight(Zusatztext, Margins.Width, SmallFont);
			float LizenzehmerHoehe = TextHeight(Lizenznehmer, Margins.Width, StandardFont);

			AddHoehe += ZusatztextHoehe + LizenzehmerHoehe + 5;

			if (Werbetext !="") AddHoehe += TextHeight(Werbetext, Margins.Width, StandardFont) +5;

			#region abweichend von DAL.Auftrag.Reports.Standard_IXDANIA
			int WGAnzahl = 0;
			foreach (DictionaryEntry WarengruppenSumme in WarengruppenSummierungen)
			{
				string Warengruppe = (string)WarengruppenSumme.Key;
				double Betrag = (double)WarengruppenSumme.Value;

				if (Warengruppe != "Gebinde" && Warengruppe != "Getränke")
				{
					WGAnzahl++;
				}
			}
			// Each order discount line and each listed group sum line takes one text line, plus a
			// 5-unit gap when there are any.
			AddHoehe += Auftragsrabatte.Count * TextHeight(StandardFont);
			if (Auftragsrabatte.Count > 0)
				AddHoehe +=5;

			AddHoehe += WGAnzahl * TextHeight(StandardFont);
			if (WGAnzahl > 0)
				AddHoehe +=5;
			#endregion

			// Both positions are cut to a whole unit and raised by 1 before comparing; for example
			// 250.4 becomes 251 and 270.7 becomes 271.
			float CurrY = Y + AddHoehe - ((Y + AddHoehe) % 1) + 1;
			float EndY = Margins.Bottom - ((Margins.Bottom) % 1) + 1;

			if (CurrY > EndY)
				return true;

			// Blocks are laid out downward from this point, so the footer ends at the bottom
			// margin whatever Y was.
			Y = Margins.Bottom - AddHoehe;


			#region abweichend von DAL.Auftrag.Reports.Standard_IXDANIA ###

			DrawWarengruppenZusammenfassung(ref Y);

			#endregion

			if (Stueckgewicht != "") Y = DrawTextLine(Stueckgewicht, StandardFont, Y);

			string Sonstiges = null;
			string Unterschrift = null;

			if (Werbetext != "")
			{
				Y = DrawTextBlock(Werbetext, new System.Drawing.Font("Times New Roman",StandardFont.Size, StandardFont.Unit),Y, ref Sonstiges);
				Y += 5;
			}

			if (MitSumme)
			{
				if (USTBetrag == 0 && USTBefreiungstext != "" && _Belegart != Belegart.Gutschrift && _Belegart != Belegart.Lieferschein) Y = DrawTextLine(USTBefreiungstext, StandardFont, Y);
				// The Y returned by DrawAuftrassummen is not used, because the next step places Y
				// from the bottom margin.
				DrawAuftrassummen(Y);
			}

			// The Zusatztext block sits directly above the Lizenznehmer text and the logo height,
			// 1 unit above the bottom margin.
			Y = Margins.Bottom - ZusatztextHoehe - LizenzehmerHoehe - FirmenLogo_height - 1;

			Y = DrawTextBlock(Zusatztext, SmallFont, Y, ref Unterschrift);

			Y = Margins.Bottom  - LizenzehmerHoehe - 1;

			return false;
		}
	}
}
