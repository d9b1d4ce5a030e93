/*
 * Reads and writes an integer Lagernummer in ConfigurationSettings.LocalSettings, stored as text
 * under the key Firmenbezeichnung plus " Lagernummer".
 */
using System;

namespace DAL.Common.Localsettings
{
	public class LocalSettings
	{
		private string Firmenbezeichnung="";
		public LocalSettings(string Firmenbezeichnung)
		{
			this.Firmenbezeichnung=Firmenbezeichnung;
		}
		#region
		public int Lagernummer
		{
			get
			{
				string Value=ConfigurationSettings.LocalSettings[Firmenbezeichnung+" Lagernummer"];
				// A missing or empty entry reads as -1.
				if(Value==null || Value=="") Value="-1";
				return Convert.ToInt32(Value);
			}
			set
			{

				ConfigurationSettings.LocalSettings[Firmenbezeichnung+" Lagernummer"]=value.ToString();
			}
		}

		#endregion
	}
	
}
