/*
 * Text box for choosing a position line by its Positionsnummer from a list that the caller sets. A
 * value is chosen in three ways: Return with a typed number, the F10 search dialog, or
 * SucheArtikelInPositionszeile with an article number. Each of these sets PositionszeileItem,
 * which updates the text and tooltip, and then raises PositionszeileChanged. Escape clears the
 * choice. Whenever the PositionszeileList field is null, searching does nothing.
 */
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Common.Forms;

namespace DAL.Lagerbuchhaltung.Forms
{
	public class TextBoxPositionszeile : System.Windows.Forms.TextBox
	{
        private System.Windows.Forms.MenuItem MenuItemSearch = null;
        private System.Windows.Forms.ToolTip PositionszeileToolTip = new System.Windows.Forms.ToolTip();
		private DAL.Auftrag.PositionszeileItemView _PositionszeileItem = null;
		/// <summary>
		/// Set by the caller; it is the source for every lookup and for the search dialog.
		/// </summary>
		public DAL.Auftrag.PositionszeileItemView[] PositionszeileList = null;

		public TextBoxPositionszeile()
		{
			PositionszeileToolTip.AutoPopDelay = 5000;
			PositionszeileToolTip.InitialDelay = 500;
			PositionszeileToolTip.ReshowDelay = 500;
			PositionszeileToolTip.ShowAlways = true;

			MenuItemSearch = new System.Windows.Forms.MenuItem   ("Suchen", new System.EventHandler(SearchPositionszeile_Click), System.Windows.Forms.Shortcut.F10); 
			// Runs the setter so the text and tooltip start out as empty strings.
			PositionszeileItem = null;
		}

		public event System.EventHandler PositionszeileChanged;

		protected override void OnGotFocus (System.EventArgs e)
		{
			// The context menu is rebuilt on each focus, with the parent passed in, and it holds
			// the F10 search item.
			SortedContextMenu ContextMenuEx = new SortedContextMenu(this.Parent);

			ContextMenuEx.AddMenuItem(MenuItemSearch);

			this.ContextMenu = ContextMenuEx.CreateContextMenu();
			base.OnGotFocus (e);
		}

		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			base.OnKeyPress (e);

			// Letters, punctuation and separators such as space are swallowed, so digits and
			// control keys like Backspace still reach the box.
			if (char.IsLetter(e.KeyChar) 
				|| char.IsPunctuation(e.KeyChar) 
				|| char.IsSeparator(e.KeyChar))
				e.Handled = true;
			else
			{
				e.Handled = false;
			}
		}

		public DAL.Auftrag.PositionszeileItemView PositionszeileItem
		{
			get { return _PositionszeileItem; }
			set 
			{ 
				_PositionszeileItem = value; 
				this.Text = (_PositionszeileItem == null) ? "" : _PositionszeileItem.Positionsnummer;
				// The tooltip shows the full ToString of the item, while the text shows only its
				// number.
				PositionszeileToolTip.SetToolTip(this, (_PositionszeileItem == null) ? "" : _PositionszeileItem.ToString());
			}
		}

		private void SearchPositionszeile_Click(object sender, System.EventArgs e)
		{
            if (PositionszeileList == null)
                return;
            
            PositionszeileSelectDialog PositionszeileSelectDialog = new PositionszeileSelectDialog();

			PositionszeileSelectDialog.PositionszeileListView.PositionszeileList = PositionszeileList;
			// The first row is preselected unless a row's Positionsnummer equals the current text;
			// for text "3", the row numbered "3" is selected.
			PositionszeileSelectDialog.PositionszeileListView.SelectedItem = 0;
			for (int i =0; i < PositionszeileSelectDialog.PositionszeileListView.PositionszeileList.Length; i++)
			{
				DAL.Auftrag.PositionszeileItemView PositionszeileItemView = PositionszeileSelectDialog.PositionszeileListView.PositionszeileList[i];
				if (PositionszeileItemView.Positionsnummer == this.Text)
				{
					PositionszeileSelectDialog.PositionszeileListView.SelectedItem = i;
					break;
				}
			}

			// Any result other than OK leaves the current item unchanged and raises no event.
			if (PositionszeileSelectDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
				return;
            
			PositionszeileItem = PositionszeileSelectDialog.SelectedPositionszeileItem;
            FirePositionszeileChanged();
		}

		private void FirePositionszeileChanged()
		{
			if (PositionszeileChanged != null)
				PositionszeileChanged (this, null);
		}

		protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
		{
			if (keyData == System.Windows.Forms.Keys.Escape)
			{
				// Escape clears the choice and notifies listeners, then is still passed to the
				// base handling.
				PositionszeileItem = null;
				FirePositionszeileChanged();
			}

			if (keyData == System.Windows.Forms.Keys.Return)
			{
				string key = this.Text;
				// If the text still equals the chosen item's number, nothing is looked up again
				// and no event is raised.
				if (_PositionszeileItem != null && key == _PositionszeileItem.Positionsnummer)
					return base.ProcessDialogKey (keyData);
				if (PositionszeileList != null)
				{
					foreach(var Positionszeile in PositionszeileList)
					{
						if (Positionszeile.Positionsnummer == key)
						{
							// The first entry whose number matches the typed text is taken.
							PositionszeileItem = Positionszeile;
							FirePositionszeileChanged();
							return base.ProcessDialogKey (keyData);
						}
					}
				}
				// If no entry matches, the search dialog opens, and true stops further handling of
				// Return.
				SearchPositionszeile_Click(this, null);
				return true;
			}
			
			return base.ProcessDialogKey (keyData);
		}

		public void SucheArtikelInPositionszeile(string ArtikelNummer)
		{
            if (PositionszeileList == null) 
                return;
            // The same article as the current item keeps the current choice and raises no event.
            if (_PositionszeileItem != null && ArtikelNummer == _PositionszeileItem.Artikelnummer)
                return;
            
            PositionszeileItem = null;
            foreach(var Positionszeile in PositionszeileList)
            {
                if (Positionszeile.Artikelnummer == ArtikelNummer)
                {
                    PositionszeileItem = Positionszeile;
                    FirePositionszeileChanged();
                    return;
                }
            }
            // When no line has the article, listeners are still notified and the item is now null.
            FirePositionszeileChanged();
        }
    }
}
