/*
 * Produces a commission statement for one representative over a date range. The constructor runs a
 * query, turns each row into a Prosvisionszeile that computes its commission amount, and adds that
 * amount to a per-currency total. Print is called once per page and continues through the rows
 * from the shared iIndex, writing invoice details only on the first row of each invoice. After the
 * last row it draws the currency totals and the footer, and it returns true whenever another page
 * is needed.
 */
using System;
using System.Collections;
using DAL.Common;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Auftrag;
using DAL.Auftrag.Reports;
using DAL.Statistik;

namespace DAL.Statistik.Reports
{
	/// <summary>
	/// One query row, read by column position 0 to 7; every field is set once in the constructor.
	/// </summary>
	public class Prosvisionszeile
	{
		public readonly int	Rechnungsnummer = 0;
		public readonly DateTime Rechnungsdatum = DateTime.MinValue;
		public readonly int Kundennummer = 0;
		public readonly string Name = "";
		public readonly double Provisionsbasis = 0;
		public readonly double Provisionsbetrag = 0;
		public readonly double Provision = 0;
		public readonly string Währung;

		public Prosvisionszeile(System.Data.IDataReader rd)
		{
			Rechnungsnummer		=	rd.GetInt32(0);
			Rechnungsdatum		=	rd.GetDateTime(1);
			Kundennummer		=	rd.GetInt32(2);
			// Columns 3 and 4 are joined with a single space.
			Name				=	rd.GetString(3) + " " + rd.GetString(4);

			Provisionsbasis		=	rd.GetDouble(5);
			Provision			=	rd.GetDouble(6);
			// Provision is a percentage: a basis of 250.0 at 4 gives 4 * 250 / 100 = 10.0.
			Provisionsbetrag	=	Provision * Provisionsbasis / 100.0;
			Währung				=	rd.GetString(7);
		}
	}


	public class Provisionsabrechnung : DAL.Common.Reports.MLReport
	{
		/// <summary>
		/// Rows in query order; Print walks them by iIndex.
		/// </summary>
		protected ArrayList Prosvisionszeilen = new ArrayList();
		/// <summary>
		/// Totals keyed by currency string with boxed double values, kept in sorted key order,
		/// which is the order the totals print in.
		/// </summary>
		protected SortedList Prosvisionssummen = new SortedList();
		/// <summary>
		/// -1 means no invoice has been printed yet. It is reset on page 1 and kept across later
		/// pages, so an invoice continued on a new page does not repeat its details.
		/// </summary>
		private int LetzteRechnungsnummer = -1;

		public Provisionsabrechnung(FirmenDaten fd, DAL.Kontakt.KontaktItemView Vertreter, DateTime Auswertungsdatum, DateTime DatumVon, DateTime DatumBis)
			: base(Drucker.Undefiniert)
		{
			this.Überschrift					= "Provisionsabrechnung vom " + Auswertungsdatum.ToLongDateString();
			this.ListenbeschreibungText			= "";
			this.Listenbeschreibung				= "Zeitraum vom " + DatumVon.ToShortDateString() + " bis " + DatumBis.ToShortDateString() + 
				"\nVertreter: " + Vertreter.Nummer + " " + Vertreter.Name;

			DBAL.ProvisionsabrechnungSQLCommand provabrune;
			provabrune = new DAL.Statistik.DBAL.ProvisionsabrechnungSQLCommand(fd.Database.ServerConnection, fd.Tabellennamen, Vertreter.ID, DatumVon, DatumBis);
			System.Data.IDataReader rd = provabrune.ExecuteReader();
			try
			{
				while (rd.Read())
				{
					Prosvisionszeile zeile = new Prosvisionszeile(rd);
					this.Prosvisionszeilen.Add(zeile);
					// The first row of a currency stores its amount, and later rows add to it; EUR
					// rows of 10.0 and 5.5 give 15.5.
					if (this.Prosvisionssummen.ContainsKey(zeile.Währung)) 	this.Prosvisionssummen[zeile.Währung] = (double)this.Prosvisionssummen[zeile.Währung] + zeile.Provisionsbetrag;
					else													this.Prosvisionssummen[zeile.Währung] = zeile.Provisionsbetrag;
				}
			}
			finally
			{
				// Closed in finally so the reader is released even if building a row throws.
				rd.Close();
			}

			// Column 4 shows the currency, and the narrow columns 6 and 9 receive "-" for a
			// negative basis or amount.
			this.Spalten = new Spalte[10];
			this.Spalten[0]		= new Spalte("Rech-Nr"	, 17.0f	, false	, sfLeftTrim	);
			this.Spalten[1]		= new Spalte("RE-Datum"	, 20.0f	, false	, sfRight		);
			this.Spalten[2]		= new Spalte("Adr-Nr"	, 15.0f	, false	, sfRight		);
			this.Spalten[3]		= new Spalte("Name"			, 70.0f	, true	, sfLeftTrim 	);
			this.Spalten[4]		= new Spalte(""			, 10.0f	, false	, sfLeftTrim 	);
			this.Spalten[5]		= new Spalte("Prov-Basis", 20.0f	, false	, sfRight		);
			this.Spalten[6]		= new Spalte(""			,  3.0f	, false	, sfLeftTrim 	);
			this.Spalten[7]		= new Spalte("Prov %"	, 15.0f	, false	, sfRight		);
			this.Spalten[8]		= new Spalte("Prov-Betrag"	, 22.0f	, false	, sfRight		);
			this.Spalten[9]		= new Spalte(""			,  3.0f	, false	, sfLeftTrim 	);
		}

		protected bool DrawProvisionssummen(float Y)
		{
			int SummenZeileniAnzahl = this.Prosvisionssummen.Keys.Count;
			// The whole totals block needs one line per currency plus two. If that does not fit,
			// it returns true; on the next page iIndex already equals the row count, so Print
			// comes straight back here.
			if ((Y + TextHeight(StandardFont)*(SummenZeileniAnzahl+2)) > Margins.Bottom)
				return true;
			Y = DrawHorizontalLine(Y);

			DrawTextLine("Gesamtsumme:", StandardFontBold, Margins.Left, Y);
			// The label is drawn without moving Y, so the first currency total shares its line.
			// With no currencies, Y is advanced here instead.
			if (this.Prosvisionssummen.Keys.Count == 0) Y += TextHeight(StandardFontBold);
			// Reused for every currency; only columns 4, 8 and 9 are overwritten.
			object[] summe = {"", "", "", "", "", "", "", "", "", ""};
			foreach (string key in this.Prosvisionssummen.Keys)
			{
				summe[4] = key;
				double Betrag = (double)this.Prosvisionssummen[key];
				summe[8] = DAL.Common.Reports.MLReport.BetragString(Betrag);
				summe[9] = (Betrag < 0) ? "-" : "";
				Y = DrawItemsLine(summe, StandardFont, Y);
			}
			Y = DrawHorizontalLine(Y);
			Y = DrawHorizontalLine(Y);
			return DrawReportFooter(Y);
		}

		protected override bool Print(int Pagenumber)
		{
			if (Pagenumber == 1) iIndex = 0;
			float Y = Margins.Top;
			if (Pagenumber == 1){
				this.LetzteRechnungsnummer = -1;
				Y = DrawReportHeader(Y);}
			Y = DrawPageHeader(Y);

			// Rows are drawn while one more standard line fits above the bottom margin minus 1.
			while (Y + TextHeight(StandardFont) < Margins.Bottom - 1 && iIndex < Prosvisionszeilen.Count)
			{
				object[] zeile = { "", "", "", "", "", "", "", "", "", ""};
				Prosvisionszeile Kopf = (Prosvisionszeile)Prosvisionszeilen[iIndex];
				// Invoice number, date, customer and name appear only when the invoice number
				// changes. This relies on the rows of one invoice following each other; later rows
				// of that invoice show only the commission columns.
				if (Kopf.Rechnungsnummer != this.LetzteRechnungsnummer)
				{
					this.LetzteRechnungsnummer = Kopf.Rechnungsnummer;
					zeile[0] =  Kopf.Rechnungsnummer;
					zeile[1] =  Kopf.Rechnungsdatum.ToShortDateString();
					zeile[2] =  Kopf.Kundennummer;
					zeile[3] =  Kopf.Name;
				}
					zeile[4] =	Kopf.Währung;
					zeile[5] =  DAL.Common.Reports.MLReport.BetragString(Kopf.Provisionsbasis);
					zeile[6] =  (Kopf.Provisionsbasis < 0) ? "-" : "";
					zeile[7] =  Kopf.Provision;
					zeile[8] =  DAL.Common.Reports.MLReport.BetragString(Kopf.Provisionsbetrag);
					zeile[9] =  (Kopf.Provisionsbetrag < 0) ? "-" : "";

				Y = DrawItemsLine(zeile, StandardFont, Y);
				iIndex++;
			}
			// Rows remain, so another page is requested; otherwise the totals block decides the
			// result.
			if (iIndex < Prosvisionszeilen.Count) return true;
			else return this.DrawProvisionssummen(Y);
		}
	}
}
