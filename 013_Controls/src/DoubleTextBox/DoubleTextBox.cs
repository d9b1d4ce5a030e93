using System;
using System.Globalization;
using System.Windows.Forms;

namespace Teslab.DoubleTextBox
{
	/// <summary>
	/// TextBox für eine Zahl (double) mit fester Anzahl Nachkommastellen.
	/// Value liest und schreibt den Text in der Schreibweise der aktuellen Kultur.
	/// </summary>
	public class DoubleTextBox : TextBox
	{
		#region Felder

		private int _Decimal = 0;
		private bool _AllowNegativeNumbers = true;

		#endregion

		#region Eigenschaften

		/// <summary>
		/// Der Zahlenwert des Textes; ein leerer oder ungültiger Text gilt als 0.
		/// Beim Setzen wird auf Decimal Nachkommastellen gerundet.
		/// </summary>
		public virtual double Value
		{
			get
			{
				double wert;
				if (!double.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out wert))
					return 0;
				return wert;
			}
			set
			{
				Text = Math.Round(value, _Decimal).ToString("F" + _Decimal, CultureInfo.CurrentCulture);
			}
		}

		/// <summary>
		/// Anzahl der Nachkommastellen (0 bis 15).
		/// </summary>
		public int Decimal
		{
			get { return _Decimal; }
			set
			{
				if (value < 0)
					value = 0;
				if (value > 15)
					value = 15;
				_Decimal = value;
				if (Text.Length > 0)
					Value = Value;
			}
		}

		/// <summary>
		/// Ob ein Minuszeichen eingegeben werden darf.
		/// </summary>
		public bool AllowNegativeNumbers
		{
			get { return _AllowNegativeNumbers; }
			set { _AllowNegativeNumbers = value; }
		}

		#endregion

		#region Eingabe

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled || Char.IsControl(e.KeyChar) || Char.IsDigit(e.KeyChar))
				return;

			// Text ohne die markierte Stelle, die durch die Eingabe ersetzt wird
			string rest = Text.Remove(SelectionStart, SelectionLength);
			string komma = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			string minus = CultureInfo.CurrentCulture.NumberFormat.NegativeSign;

			if (komma.Length == 1 && e.KeyChar == komma[0])
			{
				if (_Decimal > 0 && rest.IndexOf(komma) == -1)
					return;
			}
			else if (minus.Length == 1 && e.KeyChar == minus[0])
			{
				if (_AllowNegativeNumbers && SelectionStart == 0 && rest.IndexOf(minus) == -1)
					return;
			}
			e.Handled = true;
		}

		/// <summary>
		/// Beim Verlassen wird der Text mit Decimal Nachkommastellen neu geschrieben.
		/// </summary>
		protected override void OnLeave(EventArgs e)
		{
			if (Text.Length > 0)
				Value = Value;
			base.OnLeave(e);
		}

		#endregion
	}
}
