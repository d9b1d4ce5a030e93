/*
 * Reads printer metrics through GDI GetDeviceCaps for a device-context handle and derives pixels
 * per millimetre on each axis. From these it computes the unprintable offsets and the printable
 * area's outer edges in millimetres. The stored ratios are then reused to convert pixel rectangles
 * to millimetres. All values are fixed once the constructor has run.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DAL.Common.Reports
{
	/// <summary>
	/// Summary description for MarginInfo.
	/// </summary>
	/// 
	public class MarginInfo
	{
		#region GetDeviceCaps
		private const short HORZSIZE    = 4;	// Width in millimeters
		private const short VERTSIZE    = 6;	// Height in millimeters
		private const short HORZRES     = 8;	// Width in pixels
		private const short VERTRES     = 10;	// Height in pixels
		private const short PHYSICALOFFSETX = 112;	// X-margin of printable area
		private const short PHYSICALOFFSETY = 113;	// Y-margin of printable area

		[DllImport("gdi32.dll")]
		static extern int GetDeviceCaps([In]IntPtr hDc, [In]int funct);
		#endregion

		public readonly float leftMargin=0;
		public readonly float topMargin=0;
		public readonly float rightMargin=0;
		public readonly float bottomMargin=0;

		float pixelX = 0;
		float pixelY = 0;

		/// <summary>
		/// initializes the margins
		/// </summary>
		/// <param name="deviceHandle"></param>
		public MarginInfo(IntPtr deviceHandle)
		{
			float phOffX	= Convert.ToSingle(GetDeviceCaps(deviceHandle, PHYSICALOFFSETX));
			float phOffY	= Convert.ToSingle(GetDeviceCaps(deviceHandle, PHYSICALOFFSETY));
			
			float horResolution  = Convert.ToSingle(GetDeviceCaps(deviceHandle, HORZRES));		// px
			float verResolution  = Convert.ToSingle(GetDeviceCaps(deviceHandle, VERTRES));		// px
			float horSize   = Convert.ToSingle(GetDeviceCaps(deviceHandle, HORZSIZE));	// mm
			float verSize   = Convert.ToSingle(GetDeviceCaps(deviceHandle, VERTSIZE));	// mm

			// Pixels per millimetre: for example, 4960 px across 210 mm gives about 23.6 px/mm. A
			// size of zero produces infinity or NaN rather than an exception, because float
			// division does not throw.
			float pxX = horResolution / horSize;
			float pxY = verResolution / verSize;

			this.pixelX = pxX;
			this.pixelY = pxY;

			// The physical offset in pixels divided by px/mm gives the margin in mm; for example,
			// 100 px / 23.6 is about 4.2 mm.
			this.leftMargin		= phOffX / pxX;	// mm
			this.topMargin		= phOffY / pxY;	// mm
			
			// Bottom and right are edge positions measured from the page edge (offset plus
			// printable size), not margin widths.
			this.bottomMargin   = this.topMargin+verSize;
			this.rightMargin    = this.leftMargin+horSize;
		}
		public RectangleF ConvertPixelToMillimeter(RectangleF pixelRect)
		{
			RectangleF rect = new RectangleF();
			rect.Width  = pixelRect.Width / this.pixelX;
			rect.Height = pixelRect.Height / this.pixelY;
			rect.X      = pixelRect.Left / this.pixelX;
			rect.Y      = pixelRect.Top / this.pixelY;

			return rect;
		}
	}
}
