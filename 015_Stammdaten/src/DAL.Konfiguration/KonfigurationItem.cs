using System;
using System.Data;
using DAL.Common;

namespace DAL.Konfiguration
{
	/// <summary>
	/// Der Datensatz einer Programmeinstellung (Konfiguration); ihr Wert ist änderbar.
	/// </summary>
	public class KonfigurationItem : DALItemRow
	{
		public KonfigurationItem(DataRow drKonfiguration) : base(drKonfiguration)
		{
		}

		public string Wert
		{
			get { return (string)this["Wert"]; }
			set { this["Wert"] = value; }
		}
	}
}
