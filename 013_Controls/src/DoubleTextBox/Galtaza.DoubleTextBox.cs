namespace Galtaza.DoubleTextBox
{
	/// <summary>
	/// Zweiter Name für Teslab.DoubleTextBox.DoubleTextBox.
	/// </summary>
	public class DoubleTextBox : Teslab.DoubleTextBox.DoubleTextBox
	{
	}
}
