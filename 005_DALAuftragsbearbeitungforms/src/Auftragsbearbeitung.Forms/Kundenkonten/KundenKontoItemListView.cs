/*
 * Configures a ten-column list view of customer-account entries on top of DALItemListView and
 * gives typed access to its data. A static constructor fills one shared column array once. The
 * instance constructor hands that array to the base class, and the properties only forward to base
 * members, casting results to the account types.
 */
using System.Collections;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using Teslab.Controls;

namespace DAL.Rechnungsjournal.Forms
{
	/// <summary>
	/// KundenKontoItemListView.
	/// </summary>
	public class KundenKontoItemListView : DALItemListView
	{
		/// <summary>
		/// Shared by every instance rather than built per view; each constructor call passes this
		/// same array to the base.
		/// </summary>
		private static DALItemListViewColumn[] KundenKontoItemListViewColumns;
		/// <summary>
		/// Runs once before the first instance is created, so the array is complete by the time the
		/// instance constructor passes it to the base class.
		/// </summary>
		static KundenKontoItemListView() 
		{
			// The length must match the assignments below: indices 0 to 9 fill all ten slots, and
			// an eleventh column assigned at index 10 would throw IndexOutOfRangeException unless
			// this size is raised first.
			KundenKontoItemListViewColumns = new DALItemListViewColumn[10];
			// Arguments are header text, width, sort key, an optional alignment, then the item
			// view type together with a member name string; columns with no alignment argument use
			// the constructor overload that omits it.
			KundenKontoItemListViewColumns[0] = new DALItemListViewColumn("Konto",50, 
                                                            KundenKontoViewListSortColumns.Konto, 
                                                            System.Windows.Forms.HorizontalAlignment.Right,
                                                            typeof(KundenKontoItemView), "Konto");
			// Header text and the bound name need not match: "Belegdatum" is shown as the header
			// while "Beleg_Datum" is the name passed.
			KundenKontoItemListViewColumns[1] = new DALItemListViewColumn("Belegdatum",85, 
                                                            KundenKontoViewListSortColumns.Konto, 
                                                            typeof(KundenKontoItemView), "Beleg_Datum");
			KundenKontoItemListViewColumns[2] = new DALItemListViewColumn("Belegnummer",50, 
                                                            KundenKontoViewListSortColumns.Konto, 
                                                            System.Windows.Forms.HorizontalAlignment.Right,
                                                            typeof(KundenKontoItemView), "Beleg_Nummer");
            KundenKontoItemListViewColumns[3] = new DALItemListViewColumn("Auftragsart", 75, 
                                                            KundenKontoViewListSortColumns.Konto,
                                                            typeof(KundenKontoItemView), "Auftragsart");
			KundenKontoItemListViewColumns[4] = new DALItemListViewColumn("Text",200, 
                                                            KundenKontoViewListSortColumns.Konto,
                                                            typeof(KundenKontoItemView), "Text");
			KundenKontoItemListViewColumns[5] = new DALItemListViewColumn("Währung",75, 
                                                            KundenKontoViewListSortColumns.Konto,
                                                            typeof(KundenKontoItemView), "Währung");
			// Konto, Belegnummer, Auftragswert, Kurs, Soll and Haben pass Right alignment; the
			// remaining four columns leave alignment to the overload.
			KundenKontoItemListViewColumns[6] = new DALItemListViewColumn("Auftragswert",100, 
                                                            KundenKontoViewListSortColumns.Konto, 
                                                            System.Windows.Forms.HorizontalAlignment.Right,
                                                            typeof(KundenKontoItemView), "Auftragswert");
			KundenKontoItemListViewColumns[7] = new DALItemListViewColumn("Kurs",100, 
                                                            KundenKontoViewListSortColumns.Konto, 
                                                            System.Windows.Forms.HorizontalAlignment.Right,
                                                            typeof(KundenKontoItemView), "Kurs");
            KundenKontoItemListViewColumns[8] = new DALItemListViewColumn("Soll", 100, 
                                                            KundenKontoViewListSortColumns.Konto, 
                                                            System.Windows.Forms.HorizontalAlignment.Right,
                                                            typeof(KundenKontoItemView), "Soll");
			KundenKontoItemListViewColumns[9] = new DALItemListViewColumn("Haben",100, 
                                                            KundenKontoViewListSortColumns.Konto, 
                                                            System.Windows.Forms.HorizontalAlignment.Right,
                                                            typeof(KundenKontoItemView), "Haben");
		}
		/// <summary>
		/// KundenKontoItemListView -Konstruktor
		/// </summary>
		public KundenKontoItemListView() : base(KundenKontoItemListViewColumns)
		{
			
		}
		/// <summary>
		/// ermittelt/setzt die KundenKontoViewList
		/// </summary>
        public KundenKontoItemViewList KundenKontoViewList
		{
			set
			{
				base.DALItemViewList = value;
			}
			get
			{
                // Uses as, so this returns null instead of throwing when the base list is unset or
                // holds a list of another type.
                return base.DALItemViewList as KundenKontoItemViewList;
			}
		}
		/// <summary>
		/// Setzt/Ermittelt die KundenkontoItemView der KundenKontoItemListView als ArrayList
		/// </summary>
		public ArrayList KundenKontoItemViewArrayList
		{
			set
			{
				// Forwards straight to the base list view; ArrayList is untyped, so nothing here
				// checks that its elements are KundenKontoItemView objects.
				base.DALItemViewArrayList = value;
			}
			get
			{
				return base.DALItemViewArrayList;
			}
		}
		/// <summary>
		/// Ermittelt das ausgewählte KundenKontoItemView
		/// </summary>
		public KundenKontoItemView SelectedKundenKontoItem
		{
			get
			{
				// Returns null when the base reports no selection or the selected item is not a
				// KundenKontoItemView.
				return this.SelectedDALItemView as KundenKontoItemView;
			}
		}
	}
}
