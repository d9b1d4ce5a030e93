/*
 * Builds and prints a dunning letter that lists a customer's open items. The constructor does
 * every lookup once. It formats the address block and copies the open items into an array. It then
 * finds the highest dunning level among them and uses that level to pick the heading, fee, header
 * text and closing text from the company constants and text blocks. Print draws one page per call:
 * page 1 adds the logo and address, and every page repeats the heading, header text and customer
 * line. The shared index iIndex carries the item table across pages until the totals and closing
 * text end the output with a false return.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

using DAL.Common;
using DAL.Common.Controls;
using DALDatatypes = DAL.Datatypes;
using DAL.Stammdaten;
using DAL.Auftrag;
using DAL.Artikel;
using DAL.Rechnungsjournal;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Warenwirtschaft;
using DAL.Transaction;
using DAL.Common.Anwendung;
using DAL.Kontakt;
using DAL.Konfiguration;

namespace DAL.Auftragsbearbeitung.Reports
{
	/// <summary>
	/// Druckt ein Mahnschreiben mit den offenen Posten eines Kunden.
	/// </summary>
	public class Mahnung: DAL.Common.Reports.MLReportInterne
	{
		protected DAL.Firmendaten.FirmenDaten fd;
		/// <summary>
		/// Position of the envelope window: X is the left edge of the address, and Y is the line on
		/// which the address block must end.
		/// </summary>
		private System.Drawing.Point FensterkuvertMargin;

		private bool PrintFirmenLogo=false;
		protected System.Collections.ArrayList OffeneRechnungen = new System.Collections.ArrayList();
		private DAL.Kontakt.KontaktItemView Kontakt;
		private string Anschrift = "";
		private string Druckdatum = "";
		private string Mahndatum = "";
		/// <summary>
		/// Open items, kept in the order of the list passed to the constructor; Print walks through
		/// them with iIndex.
		/// </summary>
		private DAL.Rechnungsjournal.OffenePostenItem[] oplist;
		/// <summary>
		/// Highest dunning level across all items. It stays 0 when the list is empty, and then only
		/// entries numbered 0 or less get picked.
		/// </summary>
		private int Mahnzahl = 0;
		private string Mahnueberschrift = "";
		/// <summary>
		/// Sum of the open amounts printed so far. It is reset on page 1 and carried over later
		/// pages, so the total covers every item.
		/// </summary>
		private double FälligerBetrag = 0;
		private double GesamtSaldo = 0;
		private double Mahnspesen = 0;
		private string Mahnkopf = "";
		private bool bMahnspesen = true;
		private string Mahntext = "";
		private string Währung = "";
		
		/// <summary>
		/// The seven-argument constructor runs first, so the logo flag given here replaces the one
		/// read from the receipt configuration.
		/// </summary>
		public Mahnung(DAL.Kontakt.KontaktItemView kiv, System.DateTime Mahndatum, System.Collections.ArrayList OP, double GesamtSaldo, DAL.Firmendaten.FirmenDaten fd, bool bMahnspesen, string Währung, Boolean DruckFirmenLogo): this(kiv, Mahndatum, OP, GesamtSaldo, fd, bMahnspesen, Währung)
		{
			this.PrintFirmenLogo = DruckFirmenLogo;
		}

		public Mahnung(DAL.Kontakt.KontaktItemView kiv, System.DateTime Mahndatum, System.Collections.ArrayList OP, double GesamtSaldo, DAL.Firmendaten.FirmenDaten fd, bool bMahnspesen, string Währung):base(DAL.Common.Reports.Drucker.Standard)
		{
			this.fd = fd;
			this.Kontakt = kiv;
			this.Überschrift = "";
			this.Listenbeschreibung = "";
			
			// fördert den PrintFirmenLogo Parameter für den Druck zutage

			DAL.Konfiguration.Konfiguration config = new DAL.Konfiguration.Konfiguration (((DAL.Stammdaten.FirmenStammdaten)fd).Database.ServerConnection, ((DAL.Stammdaten.FirmenStammdaten)fd).Tabellennamen);
			// Loads the receipt settings to read the logo flag; the eight-argument overload
			// overrides this value afterwards.
			config.Refresh(DAL.Konfiguration.KonfigurationKennung.Beleg, 0);
			DAL.Konfiguration.BelegKonfigurationItem belegKonfig = new DAL.Konfiguration.BelegKonfigurationItem(config);
			this.PrintFirmenLogo = belegKonfig[DAL.Konfiguration.BelegKonfigId.Logo];


			// Each part is added only when it is non-empty. Vorname ends with a space, so it
			// shares a line with Zuname. For example, Land "AT", PLZ "1010" and Ort "Wien" end the
			// block as "AT-1010 Wien".
			if (this.Kontakt.Anrede != "")
				this.Anschrift = this.Kontakt.Anrede + "\n";
			if (this.Kontakt.Titel != "")
				this.Anschrift = this.Anschrift + this.Kontakt.Titel + "\n";
			if (this.Kontakt.Vorname != "")
				this.Anschrift = this.Anschrift + this.Kontakt.Vorname + " ";
			if (this.Kontakt.Zuname != "")
				this.Anschrift = this.Anschrift + this.Kontakt.Zuname + "\n";
			if (this.Kontakt.Name2 != "")
				this.Anschrift = this.Anschrift + this.Kontakt.Name2 + "\n";
			if (this.Kontakt.Name3 != "")
				this.Anschrift = this.Anschrift + this.Kontakt.Name3 + "\n";
			if (this.Kontakt.Strasse != "")
				this.Anschrift = this.Anschrift + this.Kontakt.Strasse + "\n";
			if (this.Kontakt.Land != "")
				this.Anschrift = this.Anschrift + this.Kontakt.Land + "-";
			if (this.Kontakt.PLZ != "")
				this.Anschrift = this.Anschrift + this.Kontakt.PLZ + " ";
			if (this.Kontakt.Ort != "")
				this.Anschrift = this.Anschrift + this.Kontakt.Ort;

			
			this.Druckdatum = DateTime.Now.ToShortDateString();
			this.Mahndatum = Mahndatum.ToShortDateString();
			this.bMahnspesen = bMahnspesen;
			this.GesamtSaldo = GesamtSaldo;
			this.oplist = new OffenePostenItem[ OP.Count];
			for (int i=0; i < OP.Count; i++)
			{
				// Elements that are not OffenePosten throw InvalidCastException here.
				this.oplist[i] = (OffenePostenItem)(DAL.Rechnungsjournal.OffenePosten)OP[i];
				this.Währung = Währung;
			}
			foreach (OffenePostenItem op in this.oplist)
			{
				if (Mahnzahl < op.Mahnzahl)
					Mahnzahl = op.Mahnzahl;
			}
			
			DAL.Konstante.KonstanteViewList konstList = ((FirmenStammdaten)fd).Konstanten.Mahnüberschrift;
			if (konstList != null)
			{
				// Every entry whose Nummer is at most Mahnzahl overwrites the one before, so the
				// last match in list order wins. With Mahnzahl 2 and entries numbered 1, 2, 3 in
				// that order, entry 2 supplies the heading.
				foreach(DAL.Konstante.KonstanteItemView kiv1 in konstList)
				{
					if (this.Mahnzahl >= kiv1.Nummer)
					{
						this.Mahnueberschrift = kiv1.Wert;
					}
				}
			}

			konstList = ((FirmenStammdaten)fd).Konstanten.Mahnspesen;
			if (konstList != null)
			{
				foreach(DAL.Konstante.KonstanteItemView kiv1 in konstList)
				{
					if (this.Mahnzahl >= kiv1.Nummer)
					{
						// The constant holds the fee in hundredths, so "500" gives 5.0. Parsing
						// uses the current culture and throws on a value that is not numeric.
						this.Mahnspesen = double.Parse(kiv1.Wert)/100;
					}
				}
			}
			konstList = ((FirmenStammdaten)fd).Konstanten.Mahnkopf;
			if (konstList != null)
			{
				foreach(DAL.Konstante.KonstanteItemView kiv1 in konstList)
				{
					if (this.Mahnzahl >= kiv1.Nummer)
					{
						this.Mahnkopf = kiv1.Wert;
					}
				}
			}
			
			// Only text blocks with Kennung "MAHN" count, and the same last-match rule picks the
			// closing text.
			foreach (DAL.Textbaustein.TextbausteinItemView tbiv in ((FirmenStammdaten)fd).Textbausteine)
			{
				if (tbiv.Kennung == "MAHN")
				{
					if (this.Mahnzahl >= tbiv.Nummer)
					{
						this.Mahntext = tbiv.Text;
					}
				}
			}

			
			this.FensterkuvertMargin = StorablePageSettings.GetFensterkuvertMargin(DAL.Common.Reports.MLReport.Firmenbezeichnung);

			// Ten columns with widths 25, 25, 25, 35, 2, 35, 2, 35, 2, 10. Each 2-wide column
			// holds only a minus sign for the amount to its left.
			this.Spalten = new DAL.Common.Reports.Spalte[10];
			this.Spalten[0] = new DAL.Common.Reports.Spalte("Re.Nummer", 25, false, false, DAL.Common.Reports.MLReport.sfRight);
			this.Spalten[1] = new DAL.Common.Reports.Spalte("Re.Datum", 25, false, false, DAL.Common.Reports.MLReport.sfRight);
			this.Spalten[2] = new DAL.Common.Reports.Spalte("Fällig", 25, false, false, DAL.Common.Reports.MLReport.sfRight);
			this.Spalten[3] = new DAL.Common.Reports.Spalte("Re.Betrag", 35, false, false, DAL.Common.Reports.MLReport.sfRight);
			this.Spalten[4] = new DAL.Common.Reports.Spalte("", 2, false, DAL.Common.Reports.MLReport.sfLeftTrim);
			this.Spalten[5] = new DAL.Common.Reports.Spalte("Zahlung", 35, false, false, DAL.Common.Reports.MLReport.sfRight);
			this.Spalten[6] = new DAL.Common.Reports.Spalte("", 2, false, DAL.Common.Reports.MLReport.sfLeftTrim);
			this.Spalten[7] = new DAL.Common.Reports.Spalte("offener Betrag", 35, false, false, DAL.Common.Reports.MLReport.sfRight);
			this.Spalten[8] = new DAL.Common.Reports.Spalte("", 2, false, DAL.Common.Reports.MLReport.sfLeftTrim);
			this.Spalten[9] = new DAL.Common.Reports.Spalte("MKZ", 10, false, false, DAL.Common.Reports.MLReport.sfRight);


		}

		protected override bool Print(int Pagenumber)
		{

			// The columns are rebuilt on every call because the totals block below switches column
			// 5 to left-trimmed format. Without the rebuild, that format would carry into a later
			// page or print run.
			this.Spalten= new DAL.Common.Reports.Spalte[10];
			this.Spalten[0] = new DAL.Common.Reports.Spalte("Re.Nummer", 25, false, false, DAL.Common.Reports.MLReport.sfRight);
			this.Spalten[1] = new DAL.Common.Reports.Spalte("Re.Datum", 25, false, false, DAL.Common.Reports.MLReport.sfRight);
			this.Spalten[2] = new DAL.Common.Reports.Spalte("Fällig", 25, false, false, DAL.Common.Reports.MLReport.sfRight);
			this.Spalten[3] = new DAL.Common.Reports.Spalte("Re.Betrag", 35, false, false, DAL.Common.Reports.MLReport.sfRight);
			this.Spalten[4] = new DAL.Common.Reports.Spalte("", 2, false, DAL.Common.Reports.MLReport.sfLeftTrim);
			this.Spalten[5] = new DAL.Common.Reports.Spalte("Zahlung", 35, false, false, DAL.Common.Reports.MLReport.sfRight);
			this.Spalten[6] = new DAL.Common.Reports.Spalte("", 2, false, DAL.Common.Reports.MLReport.sfLeftTrim);
			this.Spalten[7] = new DAL.Common.Reports.Spalte("offener Betrag", 35, false, false, DAL.Common.Reports.MLReport.sfRight);
			this.Spalten[8] = new DAL.Common.Reports.Spalte("", 2, false, DAL.Common.Reports.MLReport.sfLeftTrim);
			this.Spalten[9] = new DAL.Common.Reports.Spalte("MKZ", 10, false, false, DAL.Common.Reports.MLReport.sfRight);


			float CurrY = (float)this.Margins.Top;
			float NextLineCurrY;
			string sizedString;
			string Anrede = null;
			if (Pagenumber == 1)
			{
				if (PrintFirmenLogo)
				{
					if (((DAL.Stammdaten.FirmenStammdaten)this.fd).FirmenLogoDatei != "")
					{
						if (System.IO.File.Exists(((DAL.Stammdaten.FirmenStammdaten)this.fd).FirmenLogoDatei))
						{
							this.DrawLogo(new System.Drawing.Bitmap(((DAL.Stammdaten.FirmenStammdaten)this.fd).FirmenLogoDatei) as Image);
						}
					}
				}
				this.FälligerBetrag = 0;

				// den Text entsprechend nach oben schieben
								
				// Anschrift einfügen
				NextLineCurrY = this.TextHeight(this.Anschrift, MLReport.StandardFontBig);
				// Starts the address high enough that it ends on the window line: with Y at 200
				// and a block 60 high, drawing begins at 140.
				CurrY = this.FensterkuvertMargin.Y - NextLineCurrY;

				CurrY = this.DrawTextBlock(this.Anschrift, MLReport.StandardFontBig, this.FensterkuvertMargin.X, CurrY, ref Anrede);
				// Resetting the item index on page 1 lets the same object be printed again from
				// the first item.
				this.iIndex = 0;
			}
			CurrY = CurrY + 15;
			CurrY = this.DrawTextLine(this.Mahnueberschrift, MLReport.ÜberschriftFont, CurrY ,MLReport.sfCenter);
			CurrY = CurrY + 6;

			Anrede = null;
			CurrY = this.DrawTextBlock(this.Mahnkopf, MLReport.StandardFont, CurrY, ref Anrede);
			CurrY = CurrY + 6;
			// Keeps this Y so the balance is drawn on the same line, right-aligned, opposite the
			// customer number.
			NextLineCurrY = CurrY;
			sizedString = "Kunden-Nr.   " + this.Kontakt.Nummer + "     Kontenbewegungen berücksichtig bis:  " + this.Mahndatum;
			CurrY = this.DrawTextLine(sizedString, MLReport.StandardFont, CurrY , MLReport.sfLeft);
			// The balance shows only its magnitude; its sign is not printed.
			sizedString = "aktueller Kontostand: " + DAL.Common.Reports.MLReport.BetragString(Math.Abs(this.GesamtSaldo)) + " " + Währung;
			NextLineCurrY = this.DrawTextLine(sizedString, MLReport.StandardFont, NextLineCurrY , MLReport.sfRight);
			CurrY = this.DrawPageHeader(CurrY);
			while (this.iIndex <= this.oplist.GetUpperBound(0))
			{
				// If another row would pass the bottom margin, the table is closed with a rule and
				// true requests another page; iIndex keeps the position.
				if (CurrY + this.TextHeight(MLReport.StandardFont) > Margins.Bottom)
				{
					CurrY = this.DrawHorizontalLine(CurrY);
					return true;
				}
				OffenePostenItem op = (OffenePostenItem)this.oplist[this.iIndex];
				object[] objs = new object[10];
				objs[0] = op.Beleg_Nummer;
				objs[1] = op.Beleg_Datum.ToShortDateString();
				objs[2] = op.Fällig.ToShortDateString();
				objs[3] = DAL.Common.Reports.MLReport.BetragString(Math.Abs(op.Auftragswert));
				// Amounts are printed as magnitudes, with any minus placed in the narrow column
				// that follows.
				objs[4] = op.Auftragswert<0?"-":"";
				objs[5] = DAL.Common.Reports.MLReport.BetragString(Math.Abs(op.Zahlung));
				objs[6] = op.Auftragswert<0?"-":"";
				double offen = op.Auftragswert-op.Zahlung;
				objs[7] = DAL.Common.Reports.MLReport.BetragString(Math.Abs(offen));
				objs[8] = offen<0?"-":"";
				objs[9] = op.Mahnzahl.ToString("0");
				// Settled items, where offen is 0, add nothing and are not drawn, but they still
				// advance the index.
				this.FälligerBetrag = this.FälligerBetrag + offen;
				if (offen != 0)
					CurrY = this.DrawItemsLine(objs,MLReport.StandardFont, CurrY);
				iIndex = iIndex +1;
			}
			// The totals rules start after columns 0 to 4, which is 25+25+25+35+2 = 112 from the
			// left margin. They span columns 5 to 9, which is 35+2+35+2+10 = 84 wide.
			float CurrX = this.Margins.Left;
			for (int iIndex=0; iIndex<5; iIndex++)
				CurrX = CurrX + this.Spalten[iIndex].Width;
			float Width = 0;
			for (int iIndex=5; iIndex<this.Spalten.Length; iIndex++)
			{
				Width = Width + this.Spalten[iIndex].Width;
			}
			CurrY = this.DrawHorizontalLine(CurrX, CurrY, Width);

			this.Spalten[5].StringFormat = DAL.Common.Reports.MLReport.sfLeftTrim;
			string[] zeilenbuffer = new string[10];
			zeilenbuffer[5] = "fälliger Betrag";
			zeilenbuffer[6] = "";
			zeilenbuffer[7] = DAL.Common.Reports.MLReport.BetragString(Math.Abs(this.FälligerBetrag));
			zeilenbuffer[8] = this.FälligerBetrag<0?"-":"";
			CurrY = this.DrawItemsLine(zeilenbuffer, MLReport.StandardFont, CurrY);
			if (this.bMahnspesen)
			{
				zeilenbuffer[5] = "Mahnspesen";
				zeilenbuffer[7] = DAL.Common.Reports.MLReport.BetragString(Mahnspesen);
				zeilenbuffer[8] = Mahnspesen<0?"-":"";
				CurrY = this.DrawItemsLine(zeilenbuffer, MLReport.StandardFont, CurrY);
			}
			// The grand total adds the fee only when fees are enabled: 300 open plus a 5 fee gives
			// 305.
			double Faellig = this.FälligerBetrag;
			if (this.bMahnspesen)
				Faellig = Faellig + Mahnspesen;
			CurrY = this.DrawHorizontalLine(CurrX, CurrY, Width);
			zeilenbuffer[5] = "FÄLLIG GESAMT";
			zeilenbuffer[7] = DAL.Common.Reports.MLReport.BetragString(Math.Abs(Faellig));
			zeilenbuffer[8] = Faellig<0?"-":"";
			zeilenbuffer[9] = Währung;
			CurrY = this.DrawItemsLine(zeilenbuffer, MLReport.StandardFont, CurrY);
			CurrY = this.DrawHorizontalLine(CurrX, CurrY, Width);
			// A second rule drawn 0.5 below the first gives the double underline under the grand
			// total.
			CurrY = CurrY + 0.5f;
			CurrY = this.DrawHorizontalLine(CurrX, CurrY, Width);
			CurrY = CurrY + 10.0f;

			Anrede = null;
			CurrY = this.DrawTextBlock(this.Mahntext, MLReport.StandardFont, CurrY, ref Anrede);
			// Returning false reports that no further page follows.
			return false;
		}
	}
}
