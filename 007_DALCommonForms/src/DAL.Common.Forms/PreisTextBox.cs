/*
 * Price text box: assigned values are rounded to two decimals and shown with two fraction digits.
 */
using System;
using Teslab.DoubleTextBox;

namespace DAL.Common.Forms
{
	public class PreisTextBox : Teslab.DoubleTextBox.DoubleTextBox
	{
		public PreisTextBox()
		{
			Decimal = 2;
		}

        
		public override double Value 
		{
			set
			{
				double wert = Math.Round(value,Decimal);
				Text = wert.ToString("0.00");
			}
		}
	}
}
