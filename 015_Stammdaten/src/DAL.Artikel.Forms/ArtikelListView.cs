/*
 * Sets up the article list view by passing five fixed column definitions to the base list view. It
 * exposes the bound list and the selected row as article types.
 */
using System;
using System.Windows.Forms;
using DAL.Common.Forms;

namespace DAL.Artikel.Forms
{
	/// <summary>
	/// Liste der Artikel: Artikelnummer, Matchcode, Bezeichnung, Artikelcode, Warengruppe;
	/// inaktive Artikel stehen grau darin (ArtikelItemListView).
	/// </summary>
	public class ArtikelListView : ArtikelItemListView
	{
		public ArtikelListView()
			: base(ArtikelListViewColumns)
		{
		}

		public ArtikelViewList ArtikelViewList
		{
			// The cast throws if a list of another type was set through the base property.
			get { return (ArtikelViewList)DALItemViewList; }
			set { DALItemViewList = value; }
		}

		public ArtikelItemView SelectedArtikelView
		{
			// Null when no row is selected or when the row is not an ArtikelItemView.
			get { return SelectedDALItemView as ArtikelItemView; }
		}

		// Spalteneigenschaften
		static private DALItemListViewColumn[] ArtikelListViewColumns;
		/// <summary>
		/// Runs once before the first instance, so the shared array exists when the instance
		/// constructor hands it to the base. Each entry gives a header, a width, a sort column, an
		/// optional alignment and the ArtikelItemView member that is shown.
		/// </summary>
		static ArtikelListView()
		{
			ArtikelListViewColumns = new DALItemListViewColumn[5];
			ArtikelListViewColumns[0] = new DALItemListViewColumn("Artikelnummer", 110, ArtikelViewListSortColumns.Artikelnummer, HorizontalAlignment.Right, typeof(ArtikelItemView), "ArtikelnummerView");
			ArtikelListViewColumns[1] = new DALItemListViewColumn("Matchcode", 150, ArtikelViewListSortColumns.Matchcode, typeof(ArtikelItemView), "MatchCode");
			ArtikelListViewColumns[2] = new DALItemListViewColumn("Bezeichnung", 300, ArtikelViewListSortColumns.Bezeichnung, typeof(ArtikelItemView), "Bezeichnung");
			ArtikelListViewColumns[3] = new DALItemListViewColumn("Artikelcode", 120, ArtikelViewListSortColumns.Artikelcode, typeof(ArtikelItemView), "Artikelcode");
			ArtikelListViewColumns[4] = new DALItemListViewColumn("Warengruppe", 120, ArtikelViewListSortColumns.Artikelnummer, typeof(ArtikelItemView), "Warengruppe");
		}
	}
}
