/*
 * Computes money amounts for order lines. Betrag rounds values, Position derives a line's price,
 * discounts, beer tax and net value and decides what kind of line it is, and USTPosition adds
 * rounded sales tax to a net amount. Positionswert chains the Position helpers, and every discount
 * and tax amount passes through Betrag.Round.
 */
using System;
using DAL.Stammdaten;

namespace DAL.Auftrag
{
	public class Betrag
	{
		public static double Round(double value)
		{
			return Round(value, 2);
		}
		/// <summary>
		/// Scales by ten to the power of Nachkommastellen, rounds halves away from zero, then
		/// scales back. For example, 0.125 becomes 12.5, then 13, then 0.13, and -0.125 becomes
		/// -0.13. A negative count leaves the factor at 1.
		/// </summary>
		public static double Round(double value, int Nachkommastellen)
		{
			int grundbasis = 1;
			while (Nachkommastellen-- > 0)
				grundbasis *= 10;
			value *= grundbasis;
			if (value > 0)
			{
				if ((value - Math.Floor(value)) >= 0.5)
					value = Math.Ceiling(value);
				else
					value = Math.Floor(value);
			}
			else
			{
				if ((Math.Ceiling(value) - value) >= 0.5)
					value = Math.Floor(value);
				else
					value = Math.Ceiling(value);
			}
			return value / grundbasis;
		}
	}

	public class Position
	{
		/// <summary>
		/// A Verrechnungsmenge of 0 or 1 means no division. For example, Preis 12.5, Menge 3 and
		/// Verrechnungsmenge 100 give 37.5 / 100 = 0.375, rounded to 0.38.
		/// </summary>
		public static double Positionspreis(double Preis, double Menge, double Verrechnungsmenge)
		{
			double theValue = Preis * Menge;
			if (theValue == 0)
				return 0;
			else if (Verrechnungsmenge != 0 && Verrechnungsmenge != 1)
				return Betrag.Round(theValue / Verrechnungsmenge);
			else
				return Betrag.Round(theValue);
		}
		public static double Positionswert 
			(double Preis, double Menge, double Verrechnungsmenge ,
			 double Konditionenrabatt, double Sonderrabatt, double Biersteuer)
		{
			double thePositionspreis = Positionspreis(Preis, Menge, Verrechnungsmenge);
			double theKonditionenrabattWert = KonditionenrabattWert(thePositionspreis, Konditionenrabatt);
			// The special discount is taken on the price already reduced by the condition
			// discount, so 100 at 10% and 5% gives 10 and then 4.5.
			double theSonderrabattWert = SonderrabattWert(thePositionspreis, theKonditionenrabattWert, Sonderrabatt);
			// Beer tax is added unrounded and only when the line price is not zero.
			double theBiersteuerWert = BiersteuerWert(thePositionspreis, Menge, Biersteuer);	
			return (thePositionspreis - theKonditionenrabattWert - theSonderrabattWert + theBiersteuerWert);
		}
		public static double BiersteuerWert(double Positionspreis, double Menge, double Biersteuer)
		{
			if (Positionspreis != 0)
				return Menge * Biersteuer;
			else 
				return 0;
		}
		public static double KonditionenrabattWert(double Positionspreis, double Konditionenrabatt)
		{
			return Betrag.Round((Positionspreis * Konditionenrabatt / 100));
		}
		public static double SonderrabattWert(double Positionspreis, double KonditionenrabattWert, double Sonderrabatt)
		{
			return Betrag.Round((Positionspreis - KonditionenrabattWert) * Sonderrabatt / 100);
		}
		/// <summary>
		/// An article ID wins over a text block ID, and with neither set the line is plain text.
		/// </summary>
		public static PositionszeilenTyp Typ(Guid ArtikelID, Guid TextbausteinID)
		{
			if (ArtikelID != Guid.Empty)
				return PositionszeilenTyp.Artikelposition;
			if (TextbausteinID != Guid.Empty)
				return PositionszeilenTyp.Textbausteinposition;
			return PositionszeilenTyp.Textposition;
		}
		public static PositionszeilenTyp Typ(string Artikelnummer, Guid TextbausteinID)
		{
			if (Artikelnummer != "")
				return PositionszeilenTyp.Artikelposition;
			if (TextbausteinID != Guid.Empty)
				return PositionszeilenTyp.Textbausteinposition;
			return PositionszeilenTyp.Textposition;

		}
	}

	public class USTPosition
	{
		public readonly double Netto;
		public readonly double Umsatzsteuer;
		
		public USTPosition(double Netto, double Umsatzsteuer)
		{
			this.Netto = Netto;
			this.Umsatzsteuer = Umsatzsteuer;
		}

		public double Umsatzsteuerbetrag
		{
			// Umsatzsteuer is a percentage, so Netto 20 at 19 gives 3.8 and a Brutto of 23.8.
			get { return Betrag.Round(Netto * Umsatzsteuer / 100); }
		}

		public double Brutto
		{
			get { return Netto + Umsatzsteuerbetrag; }
		}
	}
}
