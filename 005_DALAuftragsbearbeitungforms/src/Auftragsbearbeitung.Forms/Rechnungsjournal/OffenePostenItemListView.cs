/*
 * Defines the column layout for a list of open items and gives typed access to the data behind it.
 * A static constructor builds one shared array of nine column descriptions, which every instance
 * passes to DALItemListView. The properties only forward to the base list, casting its view list
 * back to OffenePostenViewList and its selected entry to OffenePostenItemView.
 */
using System.Collections;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using Teslab.Controls;

namespace DAL.Rechnungsjournal.Forms
{
	/// <summary>
	/// OffenePostenItemListView.
	/// </summary>
	public class OffenePostenItemListView : DALItemListView
	{
		/// <summary>
		/// Shared by all instances and built once, before the first instance is created or the type
		/// is first used.
		/// </summary>
		private static DALItemListViewColumn[] OffenePostenItemListViewColumns;
		static OffenePostenItemListView() 
		{
			// The array size must match the slots filled below: a tenth column needs a larger
			// array, or its assignment throws IndexOutOfRangeException, and an unfilled slot stays
			// null.
			OffenePostenItemListViewColumns = new DALItemListViewColumn[9];
			// Each entry gives the header text, a width, a sort key, an optional alignment, the
			// row type and a name that, together with that type, selects the value the column
			// displays.
			OffenePostenItemListViewColumns[0] = new DALItemListViewColumn("Konto",50, 
                                                                  OffenePostenViewListSortColumns.Konto, 
                                                                  System.Windows.Forms.HorizontalAlignment.Right,
                                                                  typeof(OffenePostenItemView), "Konto");
			// This overload omits the alignment, so Belegdatum, Auftragsart, Text and Währung take
			// whatever default the column class uses.
			OffenePostenItemListViewColumns[1] = new DALItemListViewColumn("Belegdatum",85, 
                                                                  OffenePostenViewListSortColumns.Konto, 
                                                                  typeof(OffenePostenItemView), "Beleg_Datum");
			OffenePostenItemListViewColumns[2] = new DALItemListViewColumn("Belegnummer",50, 
                                                                  OffenePostenViewListSortColumns.Konto, 
                                                                  System.Windows.Forms.HorizontalAlignment.Right,
                                                                  typeof(OffenePostenItemView), "Beleg_Nummer");
			OffenePostenItemListViewColumns[3] = new DALItemListViewColumn("Auftragsart",75, 
                                                                  OffenePostenViewListSortColumns.Konto,
                                                                  typeof(OffenePostenItemView), "Auftragsart");
			OffenePostenItemListViewColumns[4] = new DALItemListViewColumn("Text",200, 
                                                                  OffenePostenViewListSortColumns.Konto,
                                                                  typeof(OffenePostenItemView), "Text");
			OffenePostenItemListViewColumns[5] = new DALItemListViewColumn("Währung",75, 
                                                                  OffenePostenViewListSortColumns.Konto,
                                                                  typeof(OffenePostenItemView), "Währung");
			OffenePostenItemListViewColumns[6] = new DALItemListViewColumn("Auftragswert",100, 
                                                                  OffenePostenViewListSortColumns.Konto, 
                                                                  System.Windows.Forms.HorizontalAlignment.Right,
                                                                  typeof(OffenePostenItemView), "Auftragswert");
			OffenePostenItemListViewColumns[7] = new DALItemListViewColumn("bisher bezahlt",100, 
                                                                  OffenePostenViewListSortColumns.Konto, 
                                                                  System.Windows.Forms.HorizontalAlignment.Right,
                                                                  typeof(OffenePostenItemView), "Zahlung");
			OffenePostenItemListViewColumns[8] = new DALItemListViewColumn("Offen",100, 
                                                                  OffenePostenViewListSortColumns.Konto, 
                                                                  System.Windows.Forms.HorizontalAlignment.Right,
                                                                  typeof(OffenePostenItemView), "Offen");
		}
		/// <summary>
		/// OffenePostenItemListView -Konstruktor
		/// </summary>
		public OffenePostenItemListView() : base(OffenePostenItemListViewColumns)
		{
			
		}
		/// <summary>
		/// ermittelt/setzt die OffenePostenViewList
		/// </summary>
        public OffenePostenViewList OffenePostenViewList
		{
			set
			{
				base.DALItemViewList = value;
			}
			get
			{
                // The as-cast returns null rather than throwing when the base holds nothing or a
                // list of another type.
                return base.DALItemViewList as OffenePostenViewList;
			}
		}
		/// <summary>
		/// Setzt/Ermittelt die OffenePosten der OffenePostenItemListView als ArrayList
		/// </summary>
        public ArrayList OffenePostenViewArrayList
		{
			set
			{
				// Passes the items to the base as a plain ArrayList instead of a typed view list,
				// and no element type is checked here.
				base.DALItemViewArrayList = value;
			}
			get
			{
				return base.DALItemViewArrayList;
			}
		}
        /// <summary>
        /// Read-only; it is null whenever the base reports no selected view or one that is not an
        /// OffenePostenItemView.
        /// </summary>
        public OffenePostenItemView SelectedOffenePostenItem
        {
            get
            {
                return this.SelectedDALItemView as OffenePostenItemView;
            }
        }
	}
}
