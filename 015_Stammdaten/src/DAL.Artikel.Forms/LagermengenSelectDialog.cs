/*
 * Pairs a select dialog with a three-column list view of stock quantities. The dialog passes the
 * list to its view and reads the selected row back from it.
 */
using System;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Lagerbuchhaltung;

namespace DAL.Artikel.Forms
{
	/// <summary>
	/// Auswahl einer Lagermenge (Lager, Produktions-ID, Bestand) für TextBoxProduktionsID.
	/// </summary>
	internal class LagermengenSelectDialog : DALItemViewSelectDialog
	{
		public LagermengenSelectDialog()
			: base(typeof(LagermengenListView))
		{
		}

		public LagermengenViewList LagermengenViewList
		{
			// Write-only: the list is handed to the view and not kept here.
			set { ((LagermengenListView)DALItemListView).LagermengenViewList = value; }
		}

		public LagermengenItemView SelectedLagermengenView
		{
			// Does not check DialogResult, so callers must test the result of ShowDialog before
			// using this value.
			get { return ((LagermengenListView)DALItemListView).SelectedLagermengenView; }
		}
	}

	/// <summary>
	/// Liste der Lagermengen eines Artikels.
	/// </summary>
	internal class LagermengenListView : DALItemListView
	{
		public LagermengenListView()
			: base(LagermengenListViewColumns)
		{
		}

		public LagermengenViewList LagermengenViewList
		{
			set { DALItemViewList = value; }
		}

		public LagermengenItemView SelectedLagermengenView
		{
			get { return SelectedDALItemView as LagermengenItemView; }
		}

		// Spalteneigenschaften
		static private DALItemListViewColumn[] LagermengenListViewColumns;
		/// <summary>
		/// Built once. Lager and Bestand are right-aligned, and each entry names the
		/// LagermengenItemView member that fills the column.
		/// </summary>
		static LagermengenListView()
		{
			LagermengenListViewColumns = new DALItemListViewColumn[3];
			LagermengenListViewColumns[0] = new DALItemListViewColumn("Lager", 60, LagermengenViewListSortColumns.Lager, HorizontalAlignment.Right, typeof(LagermengenItemView), "Lagernummer");
			LagermengenListViewColumns[1] = new DALItemListViewColumn("Produktions-ID", 200, LagermengenViewListSortColumns.ProduktionsID, typeof(LagermengenItemView), "ProduktionsID");
			LagermengenListViewColumns[2] = new DALItemListViewColumn("Bestand", 100, LagermengenViewListSortColumns.Bestand, HorizontalAlignment.Right, typeof(LagermengenItemView), "Bestand");
		}
	}
}
