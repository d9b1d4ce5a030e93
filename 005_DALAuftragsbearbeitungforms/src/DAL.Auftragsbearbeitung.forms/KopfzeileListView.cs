/*
 * Shows order header rows in a list view by handing a fixed table of thirteen column definitions
 * to the DALItemListView base. Each definition pairs a caption and a width with a sort key from
 * KopfzeileViewListSortColumns and a property name on KopfzeileItemView; some also set right
 * alignment. The static constructor fills the table before any instance exists, so every instance
 * gets the same columns. The properties pass the base's view list, array list and selection
 * through, cast to the header types. A double-click is raised again with the current selection
 * wrapped in a KopfzeileChangedEventArgs.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using DAL.Common.Forms;

namespace DAL.Auftrag.Forms
{
	public class KopfzeileListView : DALItemListView
	{
		/// <summary>
		/// Shared by all instances; the size of 13 matches the indices 0 to 12 assigned below, and
		/// any slot left unassigned would stay null.
		/// </summary>
		private static DALItemListViewColumn[] KopfzeileListViewColumns = 
															new DALItemListViewColumn[13];
		
		/// <summary>
		/// Runs once before the first instance is created, so the array is complete when the
		/// instance constructor passes it to base.
		/// </summary>
		static KopfzeileListView()
		{
            KopfzeileListViewColumns[0] = new DALItemListViewColumn("Verwaltungsnummer", 75,
                KopfzeileViewListSortColumns.Verwaltungsnummer,
                HorizontalAlignment.Right, typeof(KopfzeileItemView), "Verwaltungsnummer");
            KopfzeileListViewColumns[1] = new DALItemListViewColumn("Kundennummer", 75,
                KopfzeileViewListSortColumns.Kundennummer, HorizontalAlignment.Right, 
                typeof(KopfzeileItemView), "Kundennummer");
            KopfzeileListViewColumns[2] = new DALItemListViewColumn("Zuname", 100,
                KopfzeileViewListSortColumns.Zuname, typeof(KopfzeileItemView), "Zuname");
            KopfzeileListViewColumns[3] = new DALItemListViewColumn("Vorname", 100,
                KopfzeileViewListSortColumns.Vorname, typeof(KopfzeileItemView), "Vorname");
            KopfzeileListViewColumns[4] = new DALItemListViewColumn("Art", 100,
                KopfzeileViewListSortColumns.Auftragsart, typeof(KopfzeileItemView), "Auftragsart");
            KopfzeileListViewColumns[5] = new DALItemListViewColumn("Auf-Datum", 75,
                KopfzeileViewListSortColumns.Auftragsdatum, typeof(KopfzeileItemView), "Auftragsdatum");
            // The caption and the bound property differ here: the column shows NettoAuftragswert,
            // while sorting uses the Auftragswert key.
            KopfzeileListViewColumns[6] = new DALItemListViewColumn("Auftragswert", 75,
                KopfzeileViewListSortColumns.Auftragswert, HorizontalAlignment.Right,
                typeof(KopfzeileItemView), "NettoAuftragswert");
            KopfzeileListViewColumns[7] = new DALItemListViewColumn("AB-Nr.", 75,
                KopfzeileViewListSortColumns.Auftragsbestätigungsnummer, HorizontalAlignment.Right,
                typeof(KopfzeileItemView), "Auftragsbestätigungsnummer");
            KopfzeileListViewColumns[8] = new DALItemListViewColumn("LSNr.", 75,
                KopfzeileViewListSortColumns.Lieferscheinnummer, HorizontalAlignment.Right,
                typeof(KopfzeileItemView), "Lieferscheinnummer");
            KopfzeileListViewColumns[9] = new DALItemListViewColumn("Lief-Datum", 75,
                KopfzeileViewListSortColumns.Lieferdatum, typeof(KopfzeileItemView), "Lieferdatum");
            KopfzeileListViewColumns[10] = new DALItemListViewColumn("ReNr.", 75,
                KopfzeileViewListSortColumns.Rechnungsnummer, HorizontalAlignment.Right,
                typeof(KopfzeileItemView), "Rechnungsnummer");
            KopfzeileListViewColumns[11] = new DALItemListViewColumn("Status", 150,
                KopfzeileViewListSortColumns.Status, typeof(KopfzeileItemView), "Status");
            KopfzeileListViewColumns[12] = new DALItemListViewColumn("Bezeichnung", 150,
                KopfzeileViewListSortColumns.Bezeichnung, typeof(KopfzeileItemView), "Bezeichnung");
		}
		/// <summary>
		/// Einziger Konstruktor
		/// </summary>
		public KopfzeileListView() : base(KopfzeileListViewColumns)
		{
		}

		public KopfzeileViewList KopfzeileViewList
		{
			// A direct cast, so it throws InvalidCastException if the base holds a view list of
			// another type.
			get { return (KopfzeileViewList)this.DALItemViewList; }
			set { this.DALItemViewList = value; }
		}
		public ArrayList KopfzeileViewArrayList
		{
			get { return this.DALItemViewArrayList; }
			set { this.DALItemViewArrayList = value; }
		}
		public KopfzeileItemView SelectedKopfzeileView
		{
			// Yields null when nothing is selected or the selected item is not a
			// KopfzeileItemView.
			get { return SelectedDALItemView as KopfzeileItemView; }
		}
		public override void FireDALItemDblClick(EventArgs e)
		{
			// The incoming args are dropped and replaced by args that carry the current selection,
			// which may be null.
			base.FireDALItemDblClick(new KopfzeileChangedEventArgs(this.SelectedKopfzeileView));
		}
	}
}
