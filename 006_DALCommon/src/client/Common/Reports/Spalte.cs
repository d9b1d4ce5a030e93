/*
 * Describes the columns of a report table: a caption, a width, whether that width may be scaled, a
 * StringFormat, and a multi-line flag. A price-column subtype adds a read-only top-alignment flag.
 * ToString returns the caption.
 */
using System.Drawing;

namespace DAL.Common.Reports
{
	/// <summary>
	/// Summary description for Spalte.
	/// </summary>
	public class Spalte
	{
		public string Bezeichnung;
		public float Width;
		public bool Scaleable;
		public StringFormat StringFormat;
		public bool MultiLine;

		/// <summary>
		/// Chains to the four-argument constructor, which also sets MultiLine to false.
		/// </summary>
		public Spalte(string Bezeichnung, float Width, StringFormat StringFormat) : this(Bezeichnung, Width, false, StringFormat)
		{
		}

		public Spalte(string Bezeichnung, float Width, bool Scaleable,StringFormat StringFormat)
		{
			this.Bezeichnung = Bezeichnung;
			this.Scaleable=Scaleable;
			this.Width=Width;
			this.StringFormat=StringFormat;
			this.MultiLine=false;
		}

		public Spalte(string Bezeichnung, float Width, bool Scaleable,bool MultiLine,StringFormat StringFormat)
		{
			this.Bezeichnung = Bezeichnung;
			this.Scaleable=Scaleable;
			this.Width=Width;
			this.StringFormat=StringFormat;
			this.MultiLine=MultiLine;
		}


		public override string ToString ()
		{
			return this.Bezeichnung;
		}
	}
	/// <summary>
	/// Both constructors pass through to the base four-argument constructor, so MultiLine is always
	/// false for price columns; only AlignTop varies, and it defaults to false.
	/// </summary>
	public class PreisSpalte: Spalte
	{

		private bool aligntop = false;

		public PreisSpalte(string Bezeichnung, float Width, bool Scaleable,StringFormat StringFormat) : base (Bezeichnung,Width,Scaleable,StringFormat)
		{
			aligntop=false;
		}
		public PreisSpalte(string Bezeichnung, float Width, bool Scaleable,StringFormat StringFormat,bool AlignTop) : base (Bezeichnung,Width,Scaleable,StringFormat)
		{
			aligntop=AlignTop;
		}

		public bool AlignTop
		{
			get
			{
				return aligntop;
			}
		}
		public override string ToString ()
		{
			return this.Bezeichnung;
		}
	}
}
