namespace Galtaza.BlinkLabel
{
	/// <summary>
	/// Zweiter Name für Teslab.BlinkLabel.BlinkLabel.
	/// </summary>
	public class BlinkLabel : Teslab.BlinkLabel.BlinkLabel
	{
	}
}
