/*
 * Selection dialog whose base is given the TextbausteinListView type. Both properties cast the
 * base's list back to that type to reach its typed list and selection.
 */
using System;
using DAL.Common.Forms;

namespace DAL.Textbaustein.Forms
{
	/// <summary>
	/// Dialog zur Auswahl eines Textbausteins aus der Liste der Textbausteine.
	/// </summary>
	public class TextbausteinSelectDialog : DALItemViewSelectDialog
	{
		public TextbausteinSelectDialog()
			: base(typeof(TextbausteinListView))
		{
		}

		public TextbausteinViewList TextbausteinViewList
		{
			// The cast relies on the list being of the type passed to the base constructor.
			get { return ((TextbausteinListView)DALItemListView).TextbausteinViewList; }
			set { ((TextbausteinListView)DALItemListView).TextbausteinViewList = value; }
		}

		public TextbausteinItemView SelectedTextbausteinView
		{
			get { return ((TextbausteinListView)DALItemListView).SelectedTextbausteinView; }
		}
	}
}
