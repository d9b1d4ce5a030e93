/*
 * Defines a list view for commission rows. A static constructor builds one column table of seven
 * entries, each given the ProvisionItemView type and a name string. Every instance passes that
 * table to the DALItemListView base. The three properties only cast or forward to the base's view
 * list, array list and selected item, so the data and selection state stay in the base class.
 */
namespace DAL.Rechnungsjournal.Forms
{
	using System.Windows.Forms;
	using System.Collections;

	using Teslab.OwnerDataListView;

	using DAL.Common;
	using DAL.Common.Forms;
	using DAL.Firmendaten;
	using DAL.Stammdaten;
	using DAL.Common.GUIUtilities;
	using DAL.Stammdaten.Forms;
	using DAL.Auftrag.Forms;

	public class ProvisionenItemListView : DALItemListView 
	{
		/// <summary>
		/// All instances share this array. The static constructor fills it before any instance
		/// constructor runs, so the base always receives a complete table.
		/// </summary>
		private static DALItemListViewColumn[] ProvisionenItemListViewColumns;

		static ProvisionenItemListView()
		{
			ProvisionenItemListViewColumns=new DALItemListViewColumn[7];

			ProvisionenItemListViewColumns[0]=new DALItemListViewColumn("Vertreter", 70, default(ProvisionViewListSortColumns), HorizontalAlignment.Right, typeof(ProvisionItemView), "Vertreter");
			ProvisionenItemListViewColumns[1]=new DALItemListViewColumn("Kunde", 75, default(ProvisionViewListSortColumns), HorizontalAlignment.Right, typeof(ProvisionItemView), "Kunde");

			ProvisionenItemListViewColumns[2]=new DALItemListViewColumn("Rechnungsnummer", 100, default(ProvisionViewListSortColumns), HorizontalAlignment.Right, typeof(ProvisionItemView), "Rechnungsnummer");
			ProvisionenItemListViewColumns[3]=new DALItemListViewColumn("Rechnungsdatum", 100, default(ProvisionViewListSortColumns), HorizontalAlignment.Right, typeof(ProvisionItemView), "Rechnungsdatum");
			ProvisionenItemListViewColumns[4]=new DALItemListViewColumn("Provision", 100, default(ProvisionViewListSortColumns), HorizontalAlignment.Right, typeof(ProvisionItemView), "Provision");
			ProvisionenItemListViewColumns[5]=new DALItemListViewColumn("Positionswert", 100, default(ProvisionViewListSortColumns), HorizontalAlignment.Right, typeof(ProvisionItemView), "Positionswert");

			// Unlike the six columns above, this one uses the overload without an alignment
			// argument. Every column passes the same default sort value.
			ProvisionenItemListViewColumns[6]=new DALItemListViewColumn("Währung", 75, default(ProvisionViewListSortColumns), typeof(ProvisionItemView), "Währung");
		}

		public ProvisionenItemListView():base(ProvisionenItemListViewColumns)
		{
		}

		public ProvisionViewList ProvisionViewList
		{
			get
			{
				// The explicit cast throws InvalidCastException if the base holds a view list of
				// another type.
				return (ProvisionViewList)base.DALItemViewList;
			}
			set
			{
				base.DALItemViewList=value;
			}
		}

		/// <summary>
		/// Forwards to the base with no conversion. The array list is a separate entry point from
		/// the typed view list above.
		/// </summary>
		public ArrayList ProvisionenItemViewArrayList
		{
			get
			{
				return base.DALItemViewArrayList;
			}
			set
			{
				base.DALItemViewArrayList=value;
			}
		}

		public ProvisionItemView SelectedProvisionenItem
		{
			get
			{
				// Yields null both when nothing is selected and when the selected view is not a
				// ProvisionItemView.
				return base.SelectedDALItemView as ProvisionItemView;
			}
		}
	}
}
