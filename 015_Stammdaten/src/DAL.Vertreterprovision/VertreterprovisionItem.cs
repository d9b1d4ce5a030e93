using System;
using System.Data;
using DAL.Common;

namespace DAL.Vertreterprovision
{
	/// <summary>
	/// Eine Vertreterprovision (eine Zeile von $VERTRETERPROVISIONEN$): für einen Vertreter und einen Kunden,
	/// eine Preisliste, einen Artikel oder eine Warengruppe in einem Zeitraum bis zu fünf Mengenstaffeln,
	/// jede mit einem Provisionssatz.
	/// </summary>
	public class VertreterprovisionItem : DALItemRow
	{
		public VertreterprovisionItem(DataRow drVertreterprovision) : base(drVertreterprovision)
		{
		}

		// Der Provisionssatz der Staffel der Menge
		public double Provision(double Menge)
		{
			return (double)this["Provision_" + Staffel(Menge).ToString()];
		}

		// Die Staffel (1 bis 5) einer Menge: die erste, bis zu deren Menge sie reicht, darüber die letzte
		// belegte; ohne Bis-Mengen gilt die erste
		private int Staffel(double Menge)
		{
			int Letzte = 1;
			for(int i = 1; i <= 5; i++)
			{
				double BisMenge = (double)this["Bis_Menge_" + i.ToString()];
				if(BisMenge <= 0)
					break;
				Letzte = i;
				if(Math.Abs(Menge) <= BisMenge)
					return i;
			}
			return Letzte;
		}
	}
}
