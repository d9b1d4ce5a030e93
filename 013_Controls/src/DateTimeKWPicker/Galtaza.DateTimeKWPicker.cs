namespace Galtaza.DateTimeKWPicker
{
	/// <summary>
	/// Zweiter Name für Teslab.DateTimeKWPicker.DateTimeKWPicker.
	/// </summary>
	public class DateTimeKWPicker : Teslab.DateTimeKWPicker.DateTimeKWPicker
	{
	}
}
