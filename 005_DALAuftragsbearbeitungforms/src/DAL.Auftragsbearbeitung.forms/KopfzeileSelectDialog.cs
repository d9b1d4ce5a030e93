/*
 * A selection dialog for order headers: its base is given the KopfzeileListView type, and each
 * property reaches that list view through the base's DALItemListView, casts it and passes header
 * list, array list or selection straight through. The file also declares EnterPressedEventHandler,
 * a delegate that takes a sender and a text.
 */
using System;
using System.Windows.Forms;
using DAL.Auftrag;
using System.Collections;
using DAL.Common.Forms;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// Zusammenfassende Description for SelectDialog.
	/// </summary>
	public class KopfzeileSelectDialog : DALItemViewSelectDialog
	{
		/// <summary>
		/// Einziger Konstruktor.
		/// </summary>
		public KopfzeileSelectDialog() : base(typeof(KopfzeileListView))
		{
		}
		public KopfzeileViewList KopfzeileViewList
		{
			// The cast holds only as long as the base creates its list view from the type passed
			// in the constructor.
			get { return ((KopfzeileListView)DALItemListView).KopfzeileViewList; }
			set { ((KopfzeileListView)DALItemListView).KopfzeileViewList = value; }
		}
		public ArrayList KopfzeileArrayList
		{
			get { return ((KopfzeileListView)DALItemListView).KopfzeileViewArrayList; }
			set { ((KopfzeileListView)DALItemListView).KopfzeileViewArrayList = value; }
		}
		public KopfzeileItemView SelectedKopfzeileView
		{
			get { return ((KopfzeileListView)DALItemListView).SelectedKopfzeileView; }
		}
	}

	// Declare the Enter-Pressed event delegate, a MulticastDelegate.
	public delegate void EnterPressedEventHandler(object sender, string text);
}
