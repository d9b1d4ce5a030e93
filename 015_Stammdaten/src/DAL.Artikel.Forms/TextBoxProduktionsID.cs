using System;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Lagerbuchhaltung;

namespace DAL.Artikel.Forms
{
	/// <summary>
	/// Eingabefeld für die Produktions-ID einer Lagermenge des Artikels (LagermengenView). Mit Return
	/// wird eine eingegebene Produktions-ID in den Lagermengen gesucht; gibt es sie nicht, öffnet sich
	/// die Auswahl der Lagermengen, nach der Suchspalte sortiert (F10: Suchen). Ohne Lagermengen
	/// bleibt jede Eingabe stehen.
	/// </summary>
	public class TextBoxProduktionsID : System.Windows.Forms.TextBox
	{
		private System.Windows.Forms.MenuItem MenuItemSearch = null;
		private LagermengenViewList _LagermengenView = null;
		private LagermengenViewListSortColumns _SearchColumn = LagermengenViewListSortColumns.ProduktionsID;

		public TextBoxProduktionsID()
		{
			MenuItemSearch = new System.Windows.Forms.MenuItem("Suchen", new System.EventHandler(SearchProduktionsID_Click), System.Windows.Forms.Shortcut.F10);
		}

		public LagermengenViewList LagermengenView
		{
			get { return _LagermengenView; }
			set { _LagermengenView = value; }
		}

		public LagermengenViewListSortColumns SearchColumn
		{
			get { return _SearchColumn; }
			set { _SearchColumn = value; }
		}

		// Gibt es die eingegebene Produktions-ID in den Lagermengen?
		private bool Vorhanden()
		{
			if(_LagermengenView == null || Text.Trim() == "")
				return true;
			foreach(LagermengenItemView Lagermenge in _LagermengenView)
				if(Lagermenge.ProduktionsID == Text.Trim())
					return true;
			return false;
		}

		private void SearchProduktionsID_Click(object sender, System.EventArgs e)
		{
			if(_LagermengenView == null)
				return;
			LagermengenSelectDialog LagermengenSelectDialog = new LagermengenSelectDialog();
			_LagermengenView.SortColumn = _SearchColumn;
			LagermengenSelectDialog.LagermengenViewList = _LagermengenView;
			if(LagermengenSelectDialog.ShowDialog() != DialogResult.OK)
				return;
			LagermengenItemView Lagermenge = LagermengenSelectDialog.SelectedLagermengenView;
			if(Lagermenge != null)
				Text = Lagermenge.ProduktionsID;
		}

		protected override void OnGotFocus(System.EventArgs e)
		{
			SortedContextMenu ContextMenuEx = new SortedContextMenu(this.Parent);
			ContextMenuEx.AddMenuItem(MenuItemSearch);
			this.ContextMenu = ContextMenuEx.CreateContextMenu();
			base.OnGotFocus(e);
		}

		protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
		{
			if(keyData == System.Windows.Forms.Keys.Return && !Vorhanden())
			{
				SearchProduktionsID_Click(this, EventArgs.Empty);
				return true;
			}
			return base.ProcessDialogKey(keyData);
		}
	}
}
