using System;
using System.Windows.Forms;
using DAL.Common.Forms;

namespace DAL.Artikel.Forms
{
	/// <summary>
	/// Dialog zur Auswahl eines Artikels aus einer Artikelliste.
	/// </summary>
	public class ArtikelSelectDialog : DALItemViewSelectDialog
	{
		public ArtikelSelectDialog()
			: base(typeof(ArtikelListView))
		{
		}

		public ArtikelViewList ArtikelViewList
		{
			get { return ((ArtikelListView)DALItemListView).ArtikelViewList; }
			set { ((ArtikelListView)DALItemListView).ArtikelViewList = value; }
		}

		// Der gewählte Artikel; null, wenn der Dialog abgebrochen wurde
		public ArtikelItemView SelectedArtikelView
		{
			get
			{
				if(DialogResult != DialogResult.OK)
					return null;
				return ((ArtikelListView)DALItemListView).SelectedArtikelView;
			}
		}
	}
}
