/*
 * Sets up a list view for invoice-journal entries. A fixed set of ten columns is built once and
 * passed to the DALItemListView base. Typed properties wrap the base's list, array and selection
 * members, so callers work with RechnungsjournalViewList and RechnungsjournalItemView directly.
 */
using System.Collections;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Common.Forms.List;
using DAL.Common.Reports;
using DBAL.SQL.Common;

namespace DAL.Rechnungsjournal.Forms
{
	public class RechnungsjournalItemListView : DALItemListView 
	{
		/// <summary>
		/// Shared by every instance. Each column gives its header, width, sort key, optional
		/// alignment, the item type and the property it displays.
		/// </summary>
		private static DALItemListViewColumn[] RechnungsjournalItemListViewColumns ;

		static RechnungsjournalItemListView()
		{
			// Only Rechnungsnummer and Rechnungsdatum use their own sort keys, and every other
			// column, Kundennummer included, passes the Kundennummer key.
			RechnungsjournalItemListViewColumns = new DALItemListViewColumn[]
				{
					new DALItemListViewColumn("Kundennummer", 75, RechnungsjournalViewListSortColumns.Kundennummer , HorizontalAlignment.Right, typeof(RechnungsjournalItemView), "Kundennummer" ),
					new DALItemListViewColumn("Rechnungsnummer", 75, RechnungsjournalViewListSortColumns.Rechnungsnummer , HorizontalAlignment.Right, typeof(RechnungsjournalItemView), "Rechnungsnummer" ),
					new DALItemListViewColumn("Rechnungsart", 75, RechnungsjournalViewListSortColumns.Kundennummer , typeof(RechnungsjournalItemView), "Rechnungsart" ),
					new DALItemListViewColumn("Zuname", 100, RechnungsjournalViewListSortColumns.Kundennummer , typeof(RechnungsjournalItemView), "Zuname" ),
					new DALItemListViewColumn("Vorname", 100, RechnungsjournalViewListSortColumns.Kundennummer , typeof(RechnungsjournalItemView), "Vorname" ),
					new DALItemListViewColumn("Rechnungsdatum", 100, RechnungsjournalViewListSortColumns.Rechnungsdatum , typeof(RechnungsjournalItemView), "Rechnungsdatum" ),
					new DALItemListViewColumn("Währung", 50, RechnungsjournalViewListSortColumns.Kundennummer  , typeof(RechnungsjournalItemView), "Währung" ),
					new DALItemListViewColumn("Bruttowert", 100, RechnungsjournalViewListSortColumns.Kundennummer , HorizontalAlignment.Right, typeof(RechnungsjournalItemView), "Bruttowert" ),		
					new DALItemListViewColumn("USTBetrag", 100, RechnungsjournalViewListSortColumns.Kundennummer , HorizontalAlignment.Right, typeof(RechnungsjournalItemView), "USTBetrag" ),		
					new DALItemListViewColumn("BezahltAm", 100, RechnungsjournalViewListSortColumns.Kundennummer , typeof(RechnungsjournalItemView), "BezahltAm" )
				};
		}

		#region Constructors and Destructor
		public RechnungsjournalItemListView() : base(RechnungsjournalItemListViewColumns)
		{
		}
		#endregion
	
		public RechnungsjournalViewList RechnungsjournalViewList
		{
			get
			{
				// This is a direct cast, so a base list of another type throws
				// InvalidCastException rather than returning null.
				return (RechnungsjournalViewList)this.DALItemViewList ;
			}
			set
			{
				this.DALItemViewList = (DAL.Common.DALItemViewList)value ;
			}
		}

		public ArrayList RechnungsjournalItemViewArrayList
		{
			get
			{
				return this.DALItemViewArrayList ;
			}
			set
			{
				this.DALItemViewArrayList = value ;
			}
		}

		public RechnungsjournalItemView SelectedRechnungsjournalItem
		{
			get
			{
				// Uses as, so the result is null whenever the base selection is null or is not a
				// RechnungsjournalItemView.
				return this.SelectedDALItemView as RechnungsjournalItemView ;
			}
		}
	}
}
