/*
 * Provides two entry boxes for piece lengths. The first shows a number scaled by a conversion
 * factor, so the underlying quantity is kept when the factor changes. The second holds one
 * selected StücklängenItemView and shows its Nummer. A selection can come from the F10 search
 * dialog or from a Nummer typed and confirmed with Return, and Escape clears it. Each of these
 * routes raises StücklängenChanged.
 */
#region using

using System;
using System.Windows.Forms;

using DAL.Common;
using DAL.Common.Forms;
using DAL.Lagerbuchhaltung;
#endregion

namespace DAL.Lagerbuchhaltung.Forms
{
	internal class StücklängenMengenTextBox : Teslab.DoubleTextBox.DoubleTextBox
	{
		/// <summary>
		/// A factor of 1 makes Value and Menge start equal.
		/// </summary>
		private double _Umrechnungsfaktor = 1;

		public double Umrechnungsfaktor
		{
			get { return _Umrechnungsfaktor; }
			set
			{
				// Zero is ignored because Value and Menge divide by the factor.
				if (value == 0d) return;
				// Value is rescaled so Menge stays the same: Value 6 with factor 1, then factor
				// 1000, gives 6*1/1000 = 0.006, and 0.006*1000 is still 6.
				this.Value = this.Value * _Umrechnungsfaktor / value;
				_Umrechnungsfaktor = value;
			}
		}
		
		public double Menge
		{
			get { return Value * Umrechnungsfaktor; }
			set { this.Value = value / Umrechnungsfaktor; }
		}
	}

	public class TextBoxStücklängen : System.Windows.Forms.TextBox
	{
		public event System.EventHandler StücklängenChanged;

		MenuItem MenuItemSearch = null;

		private StücklängenItemView _StücklängenItemView = StücklängenItemView.Empty;

		public TextBoxStücklängen()
		{
			MenuItemSearch = new MenuItem("Suchen", new EventHandler(SearchStücklängen_Click), Shortcut.F10);
		}

		protected override void OnGotFocus(System.EventArgs e)
		{
			// The menu is rebuilt on each focus, so it is built against the current Parent.
			SortedContextMenu kontextMenu = new SortedContextMenu(this.Parent);
			kontextMenu.AddMenuItem(MenuItemSearch);

			this.ContextMenu = kontextMenu.CreateContextMenu();
		
			base.OnGotFocus(e);
		}

		public StücklängenItemView StücklängenItemView
		{
			get { return _StücklängenItemView; }
			set
			{
				_StücklängenItemView = value;
				this.Text = _StücklängenItemView.Nummer.ToString();
			}
		}

		public StücklängenViewList StücklängenViewList = null;

		private void SearchStücklängen_Click(object sender, System.EventArgs e)
		{
			// Without a list there is nothing to choose from, so no dialog opens.
			if (this.StücklängenViewList == null) return;
			
			StücklängenSelectDialog dlg = new StücklängenSelectDialog();
			dlg.StücklängenViewList = this.StücklängenViewList;
			if(dlg.ShowDialog()!=DialogResult.OK) return;
		
			this.StücklängenItemView = dlg.SelectedStücklängenView;
            this.StücklängenItemView = dlg.SelectedStücklängenView;
			
			FireStücklängenChanged(System.EventArgs.Empty);
		}

		private void FireStücklängenChanged(EventArgs e)
		{
			if (StücklängenChanged != null)
				StücklängenChanged(this, e);
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			// Only digits and control keys such as Backspace get through, so Text stays a plain
			// Nummer.
			if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar))
				e.Handled = true;
			base.OnKeyPress (e);
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			if( keyData == Keys.Escape )
			{
				// Escape clears the selection and notifies listeners, then still falls through to
				// the base handling.
				this.StücklängenItemView = StücklängenItemView.Empty;
				FireStücklängenChanged(System.EventArgs.Empty);
			}

			if( keyData == Keys.Return )
			{
				// The typed text is looked up in the Nummer column; an unknown number resets the
				// selection to Empty, which also rewrites Text.
				int i = StücklängenViewList.IndexOf(StücklängenViewListSortColumns.Nummer, this.Text, true);
				if (i != -1)
					this.StücklängenItemView = (StücklängenItemView)StücklängenViewList[i];
				else
					this.StücklängenItemView = StücklängenItemView.Empty;

				FireStücklängenChanged(System.EventArgs.Empty);
				
				return base.ProcessDialogKey(keyData);
			}
			return base.ProcessDialogKey(keyData);
		}
	}
}
