/*
 * Holds the graduated selling prices of one article as ten pairs, each a minimum quantity and a
 * price, and each readable and writable through its own property. Verkaufspreis(Menge) scans all
 * ten pairs and returns the price of the largest minimum quantity the given amount reaches.
 */
using System;
using System.Data;
using DAL.Common;

namespace DAL.Artikel
{
	/// <summary>
	/// Die Staffelpreise eines Artikels (eine Zeile von $ARTIKELSTAFFELPREIS$): bis zu zehn
	/// Verkaufspreise, jeder ab einer Menge. Ein Artikel ohne Staffelpreise hat eine leere Staffel,
	/// die in die Tabelle kommt, sobald ein Wert gesetzt wird.
	/// </summary>
	public class ArtikelstaffelpreiseItem : DALItemRow
	{
		public ArtikelstaffelpreiseItem(DataRow drStaffelpreise) : base(drStaffelpreise)
		{
		}

		// Der Preis der höchsten Staffel, deren Menge erreicht ist; 0 ohne passende Staffel
		public double Verkaufspreis(double Menge)
		{
			// Both start at 0, so a quantity below every threshold, or a staffel with no filled
			// pairs, yields 0.
			double Preis = 0;
			double Ab = 0;
			// All ten pairs are checked without stopping early, and Ab keeps the highest threshold
			// met so far, so the pairs need not be stored in ascending order.
			for(int i = 1; i <= 10; i++)
			{
				double AbMenge = (double)this["Ab_Menge" + i.ToString()];
				double StaffelPreis = (double)this["Preis" + i.ToString()];
				// Pairs with a zero quantity or zero price are skipped, and Math.Abs lets negative
				// quantities use the same tiers. On equal thresholds the later pair wins. Example:
				// with Ab_Menge1 10 at 5.00 and Ab_Menge2 50 at 4.00, Menge -60 matches both and
				// returns 4.00, Menge 20 returns 5.00 and Menge 5 returns 0.
				if(AbMenge > 0 && StaffelPreis > 0 && Math.Abs(Menge) >= AbMenge && AbMenge >= Ab)
				{
					Preis = StaffelPreis;
					Ab = AbMenge;
				}
			}
			return Preis;
		}

		#region Staffeln
		/// <summary>
		/// Ab_Menge1 pairs with Preis1 by its number in Verkaufspreis, and likewise for the other
		/// nine pairs.
		/// </summary>
		public double Ab_Menge1
		{
			get { return (double)this["Ab_Menge1"]; }
			set { this["Ab_Menge1"] = value; }
		}

		public double Preis1
		{
			get { return (double)this["Preis1"]; }
			set { this["Preis1"] = value; }
		}

		public double Ab_Menge2
		{
			get { return (double)this["Ab_Menge2"]; }
			set { this["Ab_Menge2"] = value; }
		}

		public double Preis2
		{
			get { return (double)this["Preis2"]; }
			set { this["Preis2"] = value; }
		}

		public double Ab_Menge3
		{
			get { return (double)this["Ab_Menge3"]; }
			set { this["Ab_Menge3"] = value; }
		}

		public double Preis3
		{
			get { return (double)this["Preis3"]; }
			set { this["Preis3"] = value; }
		}

		public double Ab_Menge4
		{
			get { return (double)this["Ab_Menge4"]; }
			set { this["Ab_Menge4"] = value; }
		}

		public double Preis4
		{
			get { return (double)this["Preis4"]; }
			set { this["Preis4"] = value; }
		}

		public double Ab_Menge5
		{
			get { return (double)this["Ab_Menge5"]; }
			set { this["Ab_Menge5"] = value; }
		}

		public double Preis5
		{
			get { return (double)this["Preis5"]; }
			set { this["Preis5"] = value; }
		}

		public double Ab_Menge6
		{
			get { return (double)this["Ab_Menge6"]; }
			set { this["Ab_Menge6"] = value; }
		}

		public double Preis6
		{
			get { return (double)this["Preis6"]; }
			set { this["Preis6"] = value; }
		}

		public double Ab_Menge7
		{
			get { return (double)this["Ab_Menge7"]; }
			set { this["Ab_Menge7"] = value; }
		}

		public double Preis7
		{
			get { return (double)this["Preis7"]; }
			set { this["Preis7"] = value; }
		}

		public double Ab_Menge8
		{
			get { return (double)this["Ab_Menge8"]; }
			set { this["Ab_Menge8"] = value; }
		}

		public double Preis8
		{
			get { return (double)this["Preis8"]; }
			set { this["Preis8"] = value; }
		}

		public double Ab_Menge9
		{
			get { return (double)this["Ab_Menge9"]; }
			set { this["Ab_Menge9"] = value; }
		}

		public double Preis9
		{
			get { return (double)this["Preis9"]; }
			set { this["Preis9"] = value; }
		}

		public double Ab_Menge10
		{
			get { return (double)this["Ab_Menge10"]; }
			set { this["Ab_Menge10"] = value; }
		}

		public double Preis10
		{
			get { return (double)this["Preis10"]; }
			set { this["Preis10"] = value; }
		}
		#endregion
	}
}
