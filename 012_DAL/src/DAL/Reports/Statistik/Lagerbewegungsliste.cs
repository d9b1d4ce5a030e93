/*
 * Prints the stock-movement report page by page from the restricted list. The constructor builds
 * the adapter and list from the company data, loads the contact list and sets the title,
 * description and columns. Print is called once per page and returns true while more pages follow.
 * Page one resets the row cursor and the group state. If a cover sheet is requested, page one
 * shows only the filter criteria and the rows start on page two. Otherwise rows are grouped under
 * an article header whenever the article number changes, which relies on the query's article
 * ordering.
 */
using System;
using System.Drawing;
using DAL.Common;
using DAL.Firmendaten;
using DAL.Lagerbuchhaltung;
using DAL.Common.Reports;

namespace DAL.Statistik.Reports
{
	public class Lagerbewegungsliste : StatistikReport
	{
		private LagerbewegungslisteRestrictions Kriterien;
		private LagerbewegungRestrictedViewList lagerbewegungen;
		private Lagerbewegung lagerbewegung;
		private LagerbewegungItem lbw;
		private DAL.Kontakt.KontaktViewList Kontakte;

		/// <summary>
		/// Last article printed, used to detect a group change; reset on page one so a reprint
		/// starts new groups.
		/// </summary>
		private string prevArtikelnummer = "";

		public Lagerbewegungsliste(FirmenDaten fd , LagerbewegungslisteRestrictions Kriterien) : base (fd)
		{
			this.Kriterien = Kriterien;

			LagerbewegungRestrictedViewDataAdapter lbwvda =	new LagerbewegungRestrictedViewDataAdapter(((DAL.Stammdaten.FirmenStammdaten)fd).Database.ServerConnection , ((DAL.Stammdaten.FirmenStammdaten)fd).Tabellennamen, Kriterien);
			lagerbewegungen = new LagerbewegungRestrictedViewList(lbwvda);
			lagerbewegung = new Lagerbewegung(((DAL.Stammdaten.FirmenStammdaten)fd));
			Kontakte = ((DAL.Stammdaten.FirmenStammdaten)fd).KontaktViewList;

			Überschrift = "Lagerbewegungsliste vom " + DateTime.Today.ToShortDateString();
			ListenbeschreibungText = "";
			Listenbeschreibung = "Zeitraum vom: " + Kriterien.DatumVon.ToShortDateString() + " - " + Kriterien.DatumBis.ToShortDateString()
				+ "\nSortiert nach: " + Kriterien.Sortierkriterium ;

			Spalten = InitSpalten();
		}


		protected override bool Print(int Pagenumber)
		{
			float CurrY = Margins.Top;
			// Page one restarts from the first row, so the report can be printed again with the
			// same instance.
			if(Pagenumber == 1)
			{
				iIndex = 0;
				prevArtikelnummer = "";
				// The report header is drawn only when there is at least one row.
				if(iIndex < lagerbewegungen.Count)
					CurrY = DrawReportHeader(CurrY);
			}
			if(Pagenumber == 1 && Kriterien.Kopfblatt)
			{
				CurrY = DrawKopfblatt(CurrY);
				// The cover sheet fills page one and returns true, leaving iIndex at 0 so the rows
				// begin on the next page.
				return true;
			}

			CurrY = DrawPageHeader(CurrY, true, SmallFontBold);

			while(iIndex < lagerbewegungen.Count)
			{
				// When the next line would cross the bottom margin, the page is closed with a rule
				// and returns true; the same iIndex resumes on the next page.
				if(CurrY + TextHeight(StandardFont) > Margins.Bottom)
				{
					CurrY = DrawHorizontalLine(CurrY);
					return true;
				}
				lagerbewegung.Refresh((LagerbewegungItemView)lagerbewegungen[iIndex]);
				lbw = lagerbewegung;
				
				if(prevArtikelnummer != lbw.Artikel.ArtikelnummerDB)
				{
					CurrY = DrawGroupHeader(lbw.Artikel.ArtikelnummerView, lbw.ArtikelBezeichnung, CurrY );
					CurrY = DrawItemsLine((object[])Spalten, SmallFont, CurrY);
					prevArtikelnummer = lbw.Artikel.ArtikelnummerDB;
				}

				// Thirteen cells, one for each column built by InitSpalten, in the same order.
				object[] zeile = new object[13];
				// A non-zero Verrechnungsmenge scales the quantity up and the purchase price down:
				// quantity 2 with 12 gives 24, and price 36 with 12 gives 3.
				if(lbw.Verrechnungsmenge != 0)
				{
					zeile[0] = (lbw.Menge * lbw.Verrechnungsmenge).ToString("#,##0.00");
				}
				else
				{
					zeile[0] = lbw.Menge.ToString("#,##0.00");
				}
				zeile[1] = "";
				zeile[2] = lbw.ProduktionsID;
				if(lbw.Verrechnungsmenge != 0)
					zeile[3] = (lbw.Einkaufspreis/lbw.Verrechnungsmenge).ToString("#,##0.00");
				else
					zeile[3] = lbw.Einkaufspreis.ToString("#,##0.00");
				// Rows with a VerwaltungsID show the VK price and the order-type text; all other
				// rows show the ES price and the record-type text (cell 12).
				if(lbw.VerwaltungsID != Guid.Empty)
					zeile[4] = lbw.VK_Preis.ToString("#,##0.00");
				else
					zeile[4] = lbw.ES_Preis.ToString("#,##0.00");
				zeile[5] = lbw.Konditionenrabatt.ToString("#,##0.00");
				zeile[6] = lbw.Sonderrabatt.ToString("#,##0.00");
				zeile[7] = lbw.Zuschlag.ToString("#,##0.00");
				// The document number is used when positive; otherwise the order number is used,
				// and if neither is positive the cell stays blank.
				if(lbw.Belegnummer > 0)
					zeile[8] = lbw.Belegnummer.ToString();
				else if(lbw.Auftragsnummer > 0)
					zeile[8] = lbw.Auftragsnummer.ToString();
				else
					zeile[8] = "";
				zeile[9] = lbw.Datum.ToString("dd.MM.yyyy");
				// The supplier's number and match code come from the contact list; an empty ID or
				// a missing contact leaves both cells blank.
				if(lbw.LieferantID != Guid.Empty)
				{
					int index = Kontakte.IndexOf(lbw.LieferantID);
					if(index != -1)
					{
						DAL.Kontakt.KontaktItemView kiv = (DAL.Kontakt.KontaktItemView)Kontakte[index];
						zeile[10] = kiv.Nummer.ToString();
						zeile[11] = kiv.MatchCode;
					}
					else
					{
						zeile[10] = "";
						zeile[11] = "";
					}
				}
				else
				{
					zeile[10] = "";
					zeile[11] = "";
				}
				if(lbw.VerwaltungsID != Guid.Empty)
					zeile[12] = lbw.Auftragsart.Bezeichnung;
				else
					zeile[12] = lbw.Satzart.Bezeichnung;
				
				CurrY = DrawItemsLine(zeile , SmallFont, CurrY);
				iIndex++;
			
			}
			return false;
		}
		/// <summary>
		/// Draws the article line with the number right-aligned in 20 characters and the
		/// description cut to 45, with 4 units of space above and 5 below.
		/// </summary>
		private float DrawGroupHeader(string Artikelnummer, string Bezeichnung , float CurrY)
		{
			string DrawTxt = "Artikel: " + "#ARTIKELNR#  " + "#ARTIKELBEZ#";
			if(Bezeichnung.Length > 45) Bezeichnung = Bezeichnung.Substring(0,45);
			DrawTxt = DrawTxt.Replace("#ARTIKELNR#", Artikelnummer.PadLeft(20, Convert.ToChar(" ")));
			DrawTxt = DrawTxt.Replace("#ARTIKELBEZ#", Bezeichnung );

			CurrY = CurrY + 4;
			CurrY = DrawTextLine(DrawTxt, StandardFontBold, CurrY , sfLeft);
			CurrY = CurrY + 5;

			return CurrY;
		}

		/// <summary>
		/// Draws no footer for this report.
		/// </summary>
		protected override bool DrawReportFooter(float CurrY)
		{
			return false;
		}

		/// <summary>
		/// Prints the cover sheet: a page counter when there is more than one page, the title, the
		/// description lines, the company name and a table listing every filter bound.
		/// </summary>
		private float DrawKopfblatt(float CurrY)
		{
			string PageTxt = "Seite " + PageNumber.ToString() + @"/" + PageCount;
			SizeF AnzahlGröße = g.MeasureString(PageTxt , StandardFont);
			RectangleF rect = new RectangleF(Margins.Left - DeviceMargins.leftMargin , CurrY - DeviceMargins.topMargin , Margins.Width , CurrY + AnzahlGröße.Height );
			if(Draw && PageCount > 1) g.DrawString(PageTxt, StandardFont , StandardBrush, rect,  sfRight);

			string DrawTxt = ProgID + " " + Überschrift;
			DrawTxt = DrawTxt.Trim();

			CurrY = DrawTextLine(DrawTxt, ÜberschriftFont, CurrY);

			SizeF ListenbeschreibungGröße = g.MeasureString(ListenbeschreibungText, StandardFont);
			SizeF FormularGröße = g.MeasureString("Firma: " , StandardFont);
			// Values are indented past the wider of the two labels, plus half a unit.
			float BeschriftungX = Math.Max(ListenbeschreibungGröße.Width, FormularGröße.Width) + 0.5f;

			if(Listenbeschreibung != "")
			{
				DrawTextLine(ListenbeschreibungText, StandardFont , CurrY);
				// The description holds newline-separated lines; each one is drawn at the indented
				// value position.
				string[] ListB = Listenbeschreibung.Split("\n".ToCharArray());
				for(int i = 0; i < ListB.Length; i++)
					CurrY = DrawTextLine(ListB[i], StandardFont,  Margins.Left + BeschriftungX, CurrY);
			}

			CurrY += 4; //Leerzeile
			DrawTextLine("Firma: " , StandardFont,  CurrY);
			CurrY = DrawTextLine(Firmenbezeichnung, StandardFontBold,  Margins.Left + BeschriftungX, CurrY);

			CurrY += 4; //Leerzeile
			// Five columns: label, colon, lower bound, "bis", upper bound. Lines with only one
			// value leave the last two cells empty.
			Spalte[] sp = new Spalte[5];
			sp[0] = new Spalte("", 40, false, sfLeft);
			sp[1] = new Spalte("", 2, false, sfLeft);
			sp[2] = new Spalte("", 60, false, sfRight);
			sp[3] = new Spalte("", 10, false, sfLeft);
			sp[4] = new Spalte("", 60, false, sfRight);
			object[] items = new object[5];
			items[0] = "Von Satzart";
			items[1] = ":";
			items[2] = Kriterien.SatzartVon.Bezeichnung;
			items[3] = "bis";
			items[4] = Kriterien.SatzartBis.Bezeichnung;
			
			CurrY = DrawTableLine(sp, items, StandardFont, CurrY);
			items[0] = "Von Lager";
			items[1] = ":";
			items[2] = Kriterien.LagerVon.Bezeichnung;
			items[3] = "bis";
			items[4] = Kriterien.LagerBis.Bezeichnung;
			CurrY = DrawTableLine(sp, items, StandardFont, CurrY);

			items[0] = "Von Artikel";
			items[1] = ":";
			items[2] = Kriterien.ArtikelVon;
			items[3] = "bis";
			items[4] = Kriterien.ArtikelBis;
			CurrY = DrawTableLine(sp, items, StandardFont, CurrY);

			items[0] = "Von Lagerplatz";
			items[1] = ":";
			items[2] = Kriterien.LagerplatzVon;
			items[3] = "bis";
			items[4] = Kriterien.LagerplatzBis;
			CurrY = DrawTableLine(sp, items, StandardFont, CurrY);

			items[0] = "Abgänge grösser";
			items[1] = ":";
			items[2] = Kriterien.Abgänge_grösser.ToString();
			items[3] = "";
			items[4] = "";
			CurrY = DrawTableLine(sp, items, StandardFont, CurrY);
			
			items[0] = "Sortiert nach";
			items[1] = ":";
			items[2] = Kriterien.Sortierkriterium;
			items[3] = "";
			items[4] = "";
			CurrY = DrawTableLine(sp, items, StandardFont, CurrY);

			items[0] = "Kopfblatt drucken";
			items[1] = ":";
			if(Kriterien.Kopfblatt)
			{
				items[2] = "J";
			}
			else
			{
				items[2] = "N";
			}
			items[3] = "(J/N)";
			items[4] = "";
			CurrY = DrawTableLine(sp, items, StandardFont, CurrY);

			return CurrY;
		}

		/// <summary>
		/// Column layout for the rows; cell 1 is an unlabeled spacer that the row code always
		/// leaves empty.
		/// </summary>
		private Spalte[] InitSpalten()
		{
			Spalte[] sp = new Spalte[13];
			sp[0] = new Spalte("Menge", 10, false, sfRight);
			sp[1] = new Spalte("", 2, false, sfRight);
			sp[2] = new Spalte("Prod-ID", 20, false, sfLeftTrim);
			sp[3] = new Spalte("EK-Preis", 15, false, sfRight);
			sp[4] = new Spalte("ES/VK-Preis", 20, false, sfRight);
			sp[5] = new Spalte("K-Rab", 10, false, sfRight);
			sp[6] = new Spalte("S-Rab", 10, false, sfRight);
			sp[7] = new Spalte("Zuschlag", 15, false, sfRight);
			sp[8] = new Spalte("Bel-Nr", 15, false, sfRight);
			sp[9] = new Spalte("Bel-Datum", 15, false, sfRight);
			sp[10] = new Spalte("Adr-Nr", 15, false, sfRight);
			sp[11] = new Spalte("Matchcode", 25, false, sfLeftTrim);
			sp[12] = new Spalte("Belegart/Text", 25, false, sfLeftTrim);

			return sp;
		}

	}
}
