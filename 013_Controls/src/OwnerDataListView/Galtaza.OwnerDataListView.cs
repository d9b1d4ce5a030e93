namespace Galtaza.OwnerDataListView
{
	/// <summary>
	/// Zweiter Name für Teslab.OwnerDataListView.OwnerDataListView.
	/// </summary>
	public class OwnerDataListView : Teslab.OwnerDataListView.OwnerDataListView
	{
	}
}
