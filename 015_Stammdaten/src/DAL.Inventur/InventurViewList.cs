using System;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Inventur.DBAL;

namespace DAL.Inventur
{
	/// <summary>
	/// Sortierungen der Inventurlisten. Die Namen der älteren Masken (WGArtikel, LagerplatzArtikel)
	/// und der Drucke (WarengruppeArtikelnummerName, LagerplatzArtikelnummerName) meinen dieselbe
	/// Sortierung wie Warengruppe und Lagerplatz, nach denen die Inventurliste Summen bildet.
	/// </summary>
	public enum InventurViewListSortColumns
	{
		Warengruppe,
		WGArtikel = Warengruppe,
		WarengruppeArtikelnummerName = Warengruppe,
		WGMatchCode,
		Lagerplatz,
		LagerplatzArtikel = Lagerplatz,
		LagerplatzArtikelnummerName = Lagerplatz,
		LagerplatzMatchCode,
		Artikelnummer,
		ArtikelnummerName = Artikelnummer,
		PlatzLager,
		ID
	}

	/// <summary>
	/// Liste der Inventursätze (InventurItemView).
	/// </summary>
	public class InventurViewList : DALItemViewList
	{
		public InventurViewList(InventurViewDataAdapter da)
			: base((IDALItemViewReader)new DALItemViewReader(da), typeof(InventurItemView))
		{
		}
	}
}
