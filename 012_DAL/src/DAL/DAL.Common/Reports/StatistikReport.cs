/*
 * Draws the page header of a statistics report, which lists each line top to bottom and moves Y
 * down after each one. Page numbering comes first, then the title, then an optional block of
 * description lines, then the company line, and last, if asked, the base class column header row.
 * The constructor sets the title with today's date and the "Sortiert nach:" label, and leaves the
 * description empty. The report header draws nothing.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

using DAL.Firmendaten;
using DAL.Konstante;
using DAL.Stammdaten;
using DAL.Common;

namespace DAL.Common.Reports
{
	#region LeistungsStatistik
	/// <summary>
	/// StatistikReport
	/// </summary>
	public class StatistikReport : MLReport
	{
		protected FirmenDaten fd;

        public StatistikReport(FirmenDaten fd)
            : base()
		{
			this.fd = fd;
			// The date is taken when the report object is built, not when it is printed.
			this.Überschrift = "XXXXXX - Statistik vom "+DateTime.Today.ToLongDateString();
			
			this.ListenbeschreibungText = "Sortiert nach:";
			this.Listenbeschreibung = "";
		}

        protected override float DrawReportHeader(float Y)
        {
            // Adds no height, so Y is returned unchanged.
            return Y;
        }

		protected override float DrawPageHeader(float Y)
		{
			return DrawPageHeader(Y, true, StandardFontBold);
		}

		protected float DrawPageHeader(float Y, bool DrawItemsLine, Font ItemsFont)
		{
			string s;
			s = "Seite "+this.PageNumber + "/" + PageCount;
			SizeF sizeText = g.MeasureString(s, StandardFont);
			RectangleF rectText = new RectangleF(Margins.Left - DeviceMargins.leftMargin, Y - DeviceMargins.topMargin, Margins.Width, Y+sizeText.Height);
			// The page counter is skipped on single-page reports and whenever Draw is false.
			if (Draw && PageCount > 1)
				g.DrawString(s, StandardFont, StandardBrush, rectText, sfRight);

			string vb = (ProgID + " " + Überschrift).Trim();
			Y = DrawTextLine(vb, ÜberschriftFont, Y);
		
			SizeF sizeBeschreibung = g.MeasureString(ListenbeschreibungText, StandardFont);
			SizeF sizeFirmaText = g.MeasureString("Firma: ", StandardFont);

			// The label column is as wide as the wider of the two labels plus 0.5, so that the
			// description lines and the company name start at the same x.
			float _x = Math.Max(sizeBeschreibung.Width, sizeFirmaText.Width)+0.5f;

			if (Listenbeschreibung != "")
			{
				// The label is drawn without taking its returned Y, so the first description line
				// shares its row.
				DrawTextLine(ListenbeschreibungText, StandardFont, Y);

                // Each '\n'-separated part becomes its own line, indented past the label column.
                string[] lines = Listenbeschreibung.Split("\n".ToCharArray());
				for (int i = 0; i < lines.Length; i++)
                    Y = DrawTextLine(lines[i], StandardFont, Margins.Left + _x, Y);
			}
			Y += 4;

			DrawTextLine("Firma: ", StandardFont, Y);
			Y = DrawTextLine(Firmenbezeichnung, StandardFontBold, Margins.Left+_x, Y);
	
			Y += 4;

			// If this is false, the caller gets Y after the company line and no column header row
			// is drawn.
			if (DrawItemsLine)
				return base.DrawPageHeader(Y, ItemsFont, false);
			else
				return Y;
		}
	}

	#endregion
}
