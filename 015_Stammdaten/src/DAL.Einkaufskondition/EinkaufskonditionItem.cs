using System;
using System.Data;
using DAL.Common;

namespace DAL.Einkaufskondition
{
	/// <summary>
	/// Eine Einkaufskondition (eine Zeile von $EINKAUFSKONDITIONEN$): für einen Lieferanten, eine Preisliste,
	/// einen Artikel oder eine Warengruppe in einem Zeitraum bis zu fünf Mengenstaffeln, jede mit
	/// Rabatt und (Fix-)Einkaufspreis.
	/// </summary>
	public class EinkaufskonditionItem : DALItemRow
	{
		public EinkaufskonditionItem(DataRow drEinkaufskondition) : base(drEinkaufskondition)
		{
		}

		// Der Fixpreis der Staffel der Menge; 0: kein Fixpreis
		public double Einkaufspreis(double Menge)
		{
			return (double)this["Einkaufspreis_" + Staffel(Menge).ToString()];
		}

		public double Rabatt(double Menge)
		{
			return (double)this["Rabatt_" + Staffel(Menge).ToString()];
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
