namespace Teslab.YesNoControl
{
	/// <summary>
	/// Ja/Nein-Auswahl: ein AuswahlControl mit den Texten "&amp;Ja" und "&amp;Nein".
	/// Value ist true bei Ja.
	/// </summary>
	public class YesNoControl : Teslab.AuswahlControl.AuswahlControl
	{
		public YesNoControl()
		{
			Auswahl1 = "&Ja";
			Auswahl2 = "&Nein";
		}
	}
}
