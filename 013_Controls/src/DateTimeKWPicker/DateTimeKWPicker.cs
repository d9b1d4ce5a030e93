using System;
using System.Windows.Forms;

namespace Teslab.DateTimeKWPicker
{
	/// <summary>
	/// DateTimePicker, der zum Datum die Kalenderwoche (nach DIN 1355 / ISO 8601) anzeigt,
	/// z. B. "Donnerstag, 30.04.2009  KW 18".
	/// </summary>
	public class DateTimeKWPicker : DateTimePicker
	{
		#region Konstruktor

		public DateTimeKWPicker()
		{
			Format = DateTimePickerFormat.Custom;
			FormatAnpassen();
		}

		#endregion

		#region Kalenderwoche

		protected override void OnValueChanged(EventArgs eventargs)
		{
			FormatAnpassen();
			base.OnValueChanged(eventargs);
		}

		private void FormatAnpassen()
		{
			CustomFormat = "dddd, dd.MM.yyyy  'KW " + Kalenderwoche(Value).ToString("00") + "'";
		}

		/// <summary>
		/// Kalenderwoche: die Woche (Montag bis Sonntag), deren Donnerstag im Jahr liegt, zählt zu ihm.
		/// </summary>
		private static int Kalenderwoche(DateTime datum)
		{
			int wochentag = ((int)datum.DayOfWeek + 6) % 7;		// Montag = 0
			DateTime donnerstag = datum.Date.AddDays(3 - wochentag);
			return (donnerstag.DayOfYear - 1) / 7 + 1;
		}

		#endregion
	}
}
