namespace Galtaza.AutoScalePanel
{
	/// <summary>
	/// Zweiter Name für Teslab.AutoScalePanel.AutoScalePanel.
	/// </summary>
	public class AutoScalePanel : Teslab.AutoScalePanel.AutoScalePanel
	{
	}
}
