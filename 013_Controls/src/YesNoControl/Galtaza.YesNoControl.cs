namespace Galtaza.YesNoControl
{
	/// <summary>
	/// Zweiter Name für Teslab.YesNoControl.YesNoControl.
	/// </summary>
	public class YesNoControl : Teslab.YesNoControl.YesNoControl
	{
	}
}
