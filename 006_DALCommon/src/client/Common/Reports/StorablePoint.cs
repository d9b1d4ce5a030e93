/*
 * Holds an integer point that persists through IPersitConfig as the "X" and "Y" attributes of an
 * XML element, parsed back with int.Parse.
 */
using System.Drawing;
using System.Xml;

namespace DAL.Common.Reports
{
	public class StorablePoint : IPersitConfig
	{

		#region IPersitXml Members

		public int X, Y;
		
		public StorablePoint()
		{
		}

		public StorablePoint (Point pt)
		{
			X = pt.X;
			Y = pt.Y;
		}

		public void Read(XmlElement e)
		{
			X = int.Parse(e.GetAttribute("X"));
			Y = int.Parse(e.GetAttribute("Y"));
		}

		public void Write(XmlElement e)
		{
			e.SetAttribute("X",X.ToString());
			e.SetAttribute("Y",Y.ToString());
		}

		#endregion
	}
}
