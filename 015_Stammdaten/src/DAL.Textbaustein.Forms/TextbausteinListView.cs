/*
 * List view of text modules. It passes its three column definitions to the base DALItemListView
 * and exposes the base list and selection under text-module types.
 */
using System;
using System.Windows.Forms;
using DAL.Common.Forms;

namespace DAL.Textbaustein.Forms
{
	/// <summary>
	/// Liste der Textbausteine: Kennung, Nummer, Bezeichnung.
	/// </summary>
	public class TextbausteinListView : DALItemListView
	{
		public TextbausteinListView()
			: base(TextbausteinListViewColumns)
		{
		}

		public TextbausteinViewList TextbausteinViewList
		{
			// This is a direct cast, so a list of another type throws InvalidCastException here.
			// The 'as' in the selection getter gives null instead.
			get { return (TextbausteinViewList)DALItemViewList; }
			set { DALItemViewList = value; }
		}

		public TextbausteinItemView SelectedTextbausteinView
		{
			get { return SelectedDALItemView as TextbausteinItemView; }
		}

		// Spalteneigenschaften; die Nummer wird mit der Kennung sortiert
		static private DALItemListViewColumn[] TextbausteinListViewColumns;
		/// <summary>
		/// The static constructor fills the column array before the first instance constructor
		/// hands it to the base.
		/// </summary>
		static TextbausteinListView()
		{
			TextbausteinListViewColumns = new DALItemListViewColumn[3];
			TextbausteinListViewColumns[0] = new DALItemListViewColumn("Kennung", 100, TextbausteinViewListSortColumns.Kennung, typeof(TextbausteinItemView), "Kennung");
			// Sorting by this column uses the Kennung key, which the adapter maps to the order
			// Kennung, then Nummer.
			TextbausteinListViewColumns[1] = new DALItemListViewColumn("Nummer", 60, TextbausteinViewListSortColumns.Kennung, HorizontalAlignment.Right, typeof(TextbausteinItemView), "Nummer");
			TextbausteinListViewColumns[2] = new DALItemListViewColumn("Bezeichnung", 300, TextbausteinViewListSortColumns.Bezeichnung, typeof(TextbausteinItemView), "Bezeichnung");
		}
	}
}
