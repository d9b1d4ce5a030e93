using System;
using System.Data;
using DAL.Common;

namespace DAL.Verkaufskondition
{
	/// <summary>
	/// Eine Verkaufskondition (eine Zeile von $VERKAUFSKONDITIONEN$): für einen Kunden, eine Preisliste,
	/// einen Artikel oder eine Warengruppe in einem Zeitraum bis zu fünf Mengenstaffeln, jede mit
	/// Rabatt und (Fix-)Verkaufspreis.
	/// </summary>
	public class VerkaufskonditionItem : DALItemRow
	{
		public VerkaufskonditionItem(DataRow drVerkaufskondition) : base(drVerkaufskondition)
		{
		}

		// Der Fixpreis der Staffel der Menge; 0: kein Fixpreis
		public double Verkaufspreis(double Menge)
		{
			return (double)this["Verkaufspreis_" + Staffel(Menge).ToString()];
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

		#region Staffeln
		public double Bis_Menge_1
		{
			get { return (double)this["Bis_Menge_1"]; }
		}

		public double Bis_Menge_2
		{
			get { return (double)this["Bis_Menge_2"]; }
		}

		public double Bis_Menge_3
		{
			get { return (double)this["Bis_Menge_3"]; }
		}

		public double Bis_Menge_4
		{
			get { return (double)this["Bis_Menge_4"]; }
		}

		public double Bis_Menge_5
		{
			get { return (double)this["Bis_Menge_5"]; }
		}

		public double Rabatt_1
		{
			get { return (double)this["Rabatt_1"]; }
		}

		public double Rabatt_2
		{
			get { return (double)this["Rabatt_2"]; }
		}

		public double Rabatt_3
		{
			get { return (double)this["Rabatt_3"]; }
		}

		public double Rabatt_4
		{
			get { return (double)this["Rabatt_4"]; }
		}

		public double Rabatt_5
		{
			get { return (double)this["Rabatt_5"]; }
		}

		public double Verkaufspreis_1
		{
			get { return (double)this["Verkaufspreis_1"]; }
		}

		public double Verkaufspreis_2
		{
			get { return (double)this["Verkaufspreis_2"]; }
		}

		public double Verkaufspreis_3
		{
			get { return (double)this["Verkaufspreis_3"]; }
		}

		public double Verkaufspreis_4
		{
			get { return (double)this["Verkaufspreis_4"]; }
		}

		public double Verkaufspreis_5
		{
			get { return (double)this["Verkaufspreis_5"]; }
		}
		#endregion
	}
}
