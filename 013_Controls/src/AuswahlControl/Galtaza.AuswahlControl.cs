namespace Galtaza.AuswahlControl
{
	/// <summary>
	/// Zweiter Name für Teslab.AuswahlControl.AuswahlControl.
	/// </summary>
	public class AuswahlControl : Teslab.AuswahlControl.AuswahlControl
	{
	}
}
