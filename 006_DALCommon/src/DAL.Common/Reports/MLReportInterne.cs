/*
 * Draws the report header, footer, page number and column header for a report built on MLReport.
 * Each method takes a running vertical position Y and returns the Y below what it laid out. Text
 * is measured with g and drawn only when Draw is true, but Y advances either way.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace DAL.Common.Reports
{
	public class MLReportInterne:MLReport
	{
		#region constructors
		protected MLReportInterne(Drucker Drucker):base(Drucker)
		{
		}
		#endregion

		#region override Points
		/// <summary>
		/// Lays out, in order: a right-aligned "Seite" label (drawn only when PageCount exceeds 1),
		/// the ProgID and Überschrift title, the Listenbeschreibung lines, the Firma line and the
		/// column header.
		/// </summary>
		protected override float DrawReportHeader(float Y)
		{
			string Page="Seite: "+PageNumber.ToString();
			SizeF s=g.MeasureString(Page,StandardFont);				
			// The rectangle is shifted by the device margins because g draws relative to the
			// printable area, not the paper edge.
			RectangleF rf=new RectangleF(Margins.Left-DeviceMargins.leftMargin,Y-DeviceMargins.topMargin,Margins.Width,Y+s.Height);

			if((Draw==true) && (PageCount>1))
				g.DrawString(Page,StandardFont,StandardBrush,rf,sfRight);
				
			Y+=s.Height;

			Y=DrawTextLine(ProgID+" "+this.Überschrift,ÜberschriftFont,Y);
			SizeF StringSize=g.MeasureString(ListenbeschreibungText,StandardFont);
			SizeF StringSize1=g.MeasureString("Firma: ",StandardFont);

			if(Listenbeschreibung!="")
			{
				Y+=2;
				// The label shares the first description line's Y, so its returned Y is discarded
				// and the lines are indented by the label width.
				DrawTextLine(ListenbeschreibungText,StandardFont,Y);
				string[] Line=Listenbeschreibung.Split("\n".ToCharArray());
				for(int i=0;i<Line.Length;i++) 
					Y=DrawTextLine(Line[i],StandardFont,Margins.Left+StringSize.Width,Y);
			}
			Y+=4;
			DrawTextLine("Firma: ",StandardFont,Y);
			Y=DrawTextLine(Firmenbezeichnung,StandardFontBold,Margins.Left+StringSize1.Width,Y);
			Y+=4;

			Y=DrawPageHeader(Y);

			return Y;
		}
		/// <summary>
		/// Returns true when the Lizenznehmer text no longer fits below Y, signalling no room;
		/// otherwise places it right-aligned just above the bottom margin and returns false.
		/// </summary>
		protected override bool DrawReportFooter(float Y)
		{
			SizeF s=g.MeasureString(Lizenznehmer,StandardFont,Margins.Size);

			if(Y+s.Height>Margins.Bottom) return true;

			RectangleF rf=new RectangleF(Margins.Left-DeviceMargins.leftMargin,Margins.Bottom-s.Height-DeviceMargins.topMargin,Margins.Width,s.Height);
			string l="Dieses Programm wurde unrechtsmäßig erworben!";
			if(Lizenznehmer!=null && Lizenznehmer!="") l=Lizenznehmer;
				if(Draw==true)
				g.DrawString(l,StandardFont,StandardBrush,rf,sfRight);
			return false;
		}
		protected override float DrawPageNumber(float Y)
		{
			string Page="Seite "+PageNumber.ToString()+"/"+PageCount.ToString();			
			SizeF s=g.MeasureString(Page,StandardFont);
			
			RectangleF rf=new RectangleF(Margins.Left-DeviceMargins.leftMargin,Y-DeviceMargins.topMargin,Margins.Width,Y+s.Height);

			if(Draw==true)
				g.DrawString(Page,StandardFont,StandardBrush,rf,sfRight);

			// Advances by one standard line height, measured on "X", whatever the label's size.
			Y+=g.MeasureString("X",StandardFont).Height;
			return Y;
		}
		protected override float DrawPageHeader(float Y)
		{
			return DrawPageHeader(Y,StandardFontBold);
		}

		/// <summary>
		/// Column titles from Spalten are framed by a horizontal rule above and below.
		/// </summary>
		protected override float DrawPageHeader(float Y,Font Font)
		{			
			Y=DrawHorizontalLine(Y);
			Y=DrawItemsLine(Spalten,Font,Y);
			Y=DrawHorizontalLine(Y);

			return Y;		
		}
		#endregion
	}
}
