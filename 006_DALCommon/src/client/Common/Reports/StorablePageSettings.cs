/*
 * Extends PageSettings so margins, orientation, paper kind, paper source and printer name can be
 * written to XML attributes and read back. Static helpers load and save per-Firmenname values in
 * ConfigurationSettings.PrinterSettings under keys made from Firmenname, a space and a suffix.
 * Each getter falls back to fixed defaults when nothing usable is stored. SetDefaultSettings wraps
 * the given settings in this class before saving them.
 */
using System.Drawing.Printing;
using System.Xml;

using System.Drawing;

namespace DAL.Common.Reports
{
	/// <summary>
	/// Summary description for StorablePageSettings.
	/// </summary>
	public class StorablePageSettings : PageSettings , IPersitConfig
	{

		public StorablePageSettings()
		{
		}

		/// <summary>
		/// Copies the five settings that Write stores, so a copy made from plain PageSettings can
		/// be written to XML.
		/// </summary>
		public StorablePageSettings (PageSettings other)
		{
			this.Margins=other.Margins;
			this.Landscape=other.Landscape;
			this.PaperSize=other.PaperSize;
			this.PaperSource=other.PaperSource	;
			this.PrinterSettings.PrinterName=other.PrinterSettings.PrinterName;
		}

		/// <summary>
		/// GetAttribute returns an empty string for a missing attribute, so a missing margin or
		/// Landscape makes the parse throw a FormatException. The printer name is set before the
		/// paper lookups, so the size and source lists come from that printer.
		/// </summary>
		public void Read(XmlElement e)
		{
			this.Margins.Left=int.Parse(e.GetAttribute ("MarginsLeft"));
			this.Margins.Top=int.Parse(e.GetAttribute ("MarginsTop"));
			this.Margins.Right=int.Parse(e.GetAttribute ("MarginsRight"));
			this.Margins.Bottom=int.Parse(e.GetAttribute ("MarginsBottom"));
			this.Landscape=bool.Parse(e.GetAttribute ("Landscape"));
			this.PrinterSettings.PrinterName = e.GetAttribute ("PrinterName");
			string paperKind = e.GetAttribute ("PaperKind");
			// Matches by Kind name only and takes the first hit; if none matches, the current
			// paper size stays.
			foreach (PaperSize size in this.PrinterSettings.PaperSizes)
				if (size.Kind.ToString() == paperKind)
				{
					this.PaperSize = size;
					break;
				}
			string paperSource = e.GetAttribute ("PaperSource");
			foreach (PaperSource source in this.PrinterSettings.PaperSources)
				if (source.Kind.ToString() == paperSource)
				{
					this.PaperSource = source;
					break;
				}
		}
		/// <summary>
		/// Paper size and source are stored by Kind name, which is how Read matches them again.
		/// </summary>
		public void Write(XmlElement e)
		{
			e.SetAttribute ("MarginsLeft",this.Margins.Left.ToString());
			e.SetAttribute ("MarginsTop",this.Margins.Top.ToString());
			e.SetAttribute ("MarginsRight",this.Margins.Right.ToString());
			e.SetAttribute ("MarginsBottom",this.Margins.Bottom.ToString());
			e.SetAttribute ("Landscape",this.Landscape.ToString());
			e.SetAttribute ("PaperKind",this.PaperSize.Kind.ToString());
			e.SetAttribute ("PaperSource",this.PaperSource.Kind.ToString());
			e.SetAttribute ("PrinterName",this.PrinterSettings.PrinterName);
		}
		/// <summary>
		/// Reads the key "&lt;Firmenname&gt; Fensterkuvert"; a missing entry or one that is not a
		/// StorablePoint gives the default point (25, 90).
		/// </summary>
		public static Point GetFensterkuvertMargin (string Firmenname)
		{
		
			string Name = Firmenname+" Fensterkuvert";
			StorablePoint  o = ConfigurationSettings.PrinterSettings.LoadObject (Name) as StorablePoint;

			if (o==null)
				return new Point (25, 90);
			else
			return new Point (o.X,o.Y);
		}

		public static void SetFensterkuvertMargin(string Firmenname, Point pt)
		{
			string Name = Firmenname+" Fensterkuvert";
			ConfigurationSettings.PrinterSettings.SaveObject(Name, new StorablePoint(pt));

		}
		/// <summary>
		/// Defaults to 15 when nothing is stored; a stored value that is not a boxed double makes
		/// the cast throw.
		/// </summary>
		public static double GetAbstandVorÜberschrift(string Firmenname)
		{
			string Name = Firmenname+" AbstandVorUeberschrift";
			object o = ConfigurationSettings.PrinterSettings.LoadObject(Name);
			if(o == null)
				return 15;
			else return (double)o;

		}
		public static void SetAbstandVorÜberschrift(string Firmenname, double Value)
		{
			string Name = Firmenname+" AbstandVorUeberschrift";
			ConfigurationSettings.PrinterSettings.SaveObject(Name,Value);

		}
		/// <summary>
		/// Looks up settings for this Drucker first, then the entry for Drucker.StandardDrucker,
		/// and finally builds new settings with margins left 39, right 20, top 20, bottom 59, in
		/// hundredths of an inch.
		/// </summary>
		public static PageSettings GetDefaultSettings(string Firmenname,Drucker Drucker)
		{
			string Name = Firmenname+" "+Drucker.ToString ();
			PageSettings ps = ConfigurationSettings.PrinterSettings.LoadObject(Name) as PageSettings;

			// default to standard settings, when there are no special settings 
			Name = Firmenname+" "+Drucker.StandardDrucker.ToString ();
			if (ps==null)
				ps=ConfigurationSettings.PrinterSettings.LoadObject(Name) as PageSettings;;


			if (ps==null)
			{
				ps=new PageSettings();
				ps.Margins.Left=39;
				ps.Margins.Right=20;
				ps.Margins.Top=20;
				ps.Margins.Bottom=59;
			}
				
			return ps;
		}
		/// <summary>
		/// Saves only under this Drucker's key; the StandardDrucker entry that GetDefaultSettings
		/// falls back on is written only when Drucker is StandardDrucker.
		/// </summary>
		public static void SetDefaultSettings(string Firmenname, Drucker Drucker,PageSettings ps)
		{
			string Name = Firmenname+" "+Drucker.ToString ();
			StorablePageSettings sps = new StorablePageSettings(ps);
			ConfigurationSettings.PrinterSettings.SaveObject(Name,sps);
		}
	}
}
