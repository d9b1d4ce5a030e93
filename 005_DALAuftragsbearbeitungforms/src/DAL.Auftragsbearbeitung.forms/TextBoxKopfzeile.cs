/*
 * A text box that holds one KopfzeileItemView, showing its Verwaltungsnummer as right-aligned text
 * and its ToString() as a tooltip. On Enter, a typed number is looked up in KopfzeileViewList. The
 * F10 "Suchen" menu item opens a selection dialog, and Escape falls back to DefaultValue or the
 * first list entry. Each change made this way raises KopfzeileChanged with a
 * KopfzeileChangedEventArgs. Enter and Escape can index KopfzeileViewList without checking it for
 * null, so it must be assigned before keys reach the box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DAL.Common.Forms;

namespace DAL.Auftrag.Forms
{
	public class TextBoxKopfzeile : System.Windows.Forms.TextBox
	{
		public event EnterPressedEventHandler EnterPressedEvent;

		private MenuItem MenuItemSearch = null;
		private ToolTip KopfzeileToolTip = new ToolTip();
		public bool AllowNewNumber = false;
		private KopfzeileItemView _DefaultValue = null;

		private KopfzeileItemView _KopfzeileItemView = null;
		public KopfzeileViewList KopfzeileViewList = null;
		private KopfzeileViewListSortColumns _SearchColumn = KopfzeileViewListSortColumns.Verwaltungsnummer;

		public TextBoxKopfzeile() : base()
		{
			MenuItemSearch = new MenuItem("Suchen", new EventHandler(SearchKopfzeile_Click), Shortcut.F10);

			KopfzeileToolTip.AutoPopDelay = 5000;
			KopfzeileToolTip.InitialDelay = 500;
			KopfzeileToolTip.ReshowDelay = 500;
			KopfzeileToolTip.ShowAlways = true;

			// Passing null through the property setter clears both the text and the tooltip.
			this.KopfzeileItemView = null;
			this.TextAlign = HorizontalAlignment.Right;
		}

		/// <summary>
		/// Event feuern
		/// </summary>
		public event EventHandler KopfzeileChanged;


		/// <summary>
		/// The context menu is rebuilt each time focus arrives, so it always carries the search
		/// item.
		/// </summary>
		protected override void OnGotFocus(EventArgs e) 
		{
			DAL.Common.Forms.SortedContextMenu contextMenu = 
				new DAL.Common.Forms.SortedContextMenu(this.Parent);
			contextMenu.AddMenuItem(this.MenuItemSearch);
			this.ContextMenu = contextMenu.CreateContextMenu();

			base.OnGotFocus(e);
		}
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			// Letters, punctuation and separators are swallowed, while digits and control keys
			// such as Backspace pass. For example, '-' counts as punctuation and is blocked, but
			// '+' is a math symbol and gets through.
			if (char.IsLetter(e.KeyChar) || char.IsPunctuation(e.KeyChar) || char.IsSeparator(e.KeyChar))
				e.Handled = true;
			else
				e.Handled = false;
		}

		public KopfzeileItemView KopfzeileItemView
		{
			get 
			{
				// The getter falls back to DefaultValue while nothing is selected, even though the
				// text may then be empty.
				if (this._KopfzeileItemView != null)
					return this._KopfzeileItemView;
				else
					return this._DefaultValue;
			}
			set 
			{
				this._KopfzeileItemView = value;
				this.Text = (this._KopfzeileItemView == null) ? "" : this._KopfzeileItemView.Verwaltungsnummer.ToString();
				string tt = (this._KopfzeileItemView == null) ? "" : this._KopfzeileItemView.ToString();
				KopfzeileToolTip.SetToolTip(this, tt);
			}
		}
		public KopfzeileItemView DefaultValue
		{
			get 
			{
				return this._DefaultValue;
			}
			set 
			{
				this._DefaultValue = value;
				// A default set while nothing is selected is stored and displayed as the current
				// item.
				if (this._KopfzeileItemView == null)
					this.KopfzeileItemView = this._DefaultValue;
			}
		}
		

		private void SearchKopfzeile_Click (object sender, EventArgs e)
		{
			if (this.KopfzeileViewList == null)
				return;
			this.KopfzeileViewList.SortColumn = this._SearchColumn;
			KopfzeileSelectDialog dialog = new KopfzeileSelectDialog();
			dialog.KopfzeileViewList = this.KopfzeileViewList;
			int extNummer = 0;
			try
			{
				// Text that does not parse leaves 0, which is then looked up like any other
				// number.
				extNummer = System.Int32.Parse(this.Text);
			}
			catch (Exception)
			{
			}
			dialog.SelectedRow = this.KopfzeileViewList.IndexOf(extNummer);
			// An unknown number preselects the first row instead of none.
			if (dialog.SelectedRow < 0)
				dialog.SelectedRow = 0;
			if (dialog.ShowDialog() != DialogResult.OK)
				return;
			this.KopfzeileItemView = dialog.SelectedKopfzeileView;
			if (this.KopfzeileChanged != null)
				this.KopfzeileChanged(this, new KopfzeileChangedEventArgs(dialog.SelectedKopfzeileView));
		}

		private void FireKopfzeileChanged(KopfzeileChangedEventArgs e)
		{
			if (this.KopfzeileChanged != null)
				this.KopfzeileChanged(this, e);
		}

		public KopfzeileViewListSortColumns SearchColumn
		{
			get { return this._SearchColumn; }
			set { this._SearchColumn = value; }
		}
		protected override bool ProcessDialogKey(Keys keyData)
		{

			if (keyData == Keys.Escape)
			{
				// There is no return here, so after resetting, Escape still reaches the base
				// handler through the else branch below.
				this.KopfzeileItemView = 
					this.DefaultValue != null ? this.DefaultValue : (KopfzeileItemView) this.KopfzeileViewList[0]; // Default value is the first Kopfzeile
				this.FireKopfzeileChanged(new KopfzeileChangedEventArgs(this.KopfzeileItemView));
			}

			if (keyData == Keys.Return)
			{
				int extNumber = 0;
				try
				{
					extNumber = System.Int32.Parse(this.Text);
				}
				catch (Exception)
				{
				}
				// Pressing Enter on the unchanged current number passes the key on without raising
				// KopfzeileChanged.
				if (this.KopfzeileItemView != null)
					if (extNumber == this.KopfzeileItemView.Verwaltungsnummer)
						return base.ProcessDialogKey(keyData);

				// Empty or unparseable text parses to 0, so it resets to the default when one
				// exists.
				if (extNumber == 0 && this.DefaultValue != null)
				{
					this.KopfzeileItemView = this.DefaultValue;
					FireKopfzeileChanged(new KopfzeileChangedEventArgs(this.KopfzeileItemView));
					return base.ProcessDialogKey(keyData);
				}

				int index = this.KopfzeileViewList.IndexOf(extNumber);
				if (index != -1)
				{
					// Kopfzeile is in the list
					this.KopfzeileItemView = (KopfzeileItemView) this.KopfzeileViewList[index];
					FireKopfzeileChanged(new KopfzeileChangedEventArgs(this.KopfzeileItemView));
				}
				else
				{	// Kopfzeile is not in the list
					// EnterPressedEvent is raised only when the literal text is "0" and no list
					// entry has number 0.
					if (this.EnterPressedEvent != null && this.Text == "0")
					{
						this.EnterPressedEvent(this, this.Text);
					}
					else
					{
						// With AllowNewNumber, an unknown number stays in the box. Otherwise the
						// text reverts to the current number, or "0", and is selected for
						// retyping.
						if (this.AllowNewNumber)
							return base.ProcessDialogKey (keyData);
						this.Text = this.KopfzeileItemView == null ? "0" : this.KopfzeileItemView.Verwaltungsnummer.ToString();
						this.SelectAll();
					}
				}
				// Returning true marks Enter as consumed, so the base class never sees it in these
				// paths.
				return true;
			}
			else
			{	// All other cases normal behaviour of the parent class...
				return base.ProcessDialogKey (keyData);
			}
		}
		public int Verwaltungsnummer
		{
			get 
			{
				// The number comes from the current item (including the default), then from the
				// parsed text, else it is -1.
				if (this.KopfzeileItemView != null)
					return this.KopfzeileItemView.Verwaltungsnummer;
				else
				{
					try
					{
						return System.Int32.Parse(this.Text);
					}
					catch (Exception)
					{
					}
					return -1;
				}
			}
			// Only the text is set; the selected item and tooltip are left unchanged until Enter
			// resolves it.
			set { this.Text = value.ToString(); }
		}
	}

	/// <summary>
	/// EventArgs-Klasse für angezeigte DALItems.
	/// </summary>
	public class KopfzeileChangedEventArgs : EventArgs
	{
		/// <summary>
		/// Angezeigtes DALItem
		/// </summary>
		public readonly KopfzeileItemView KopfzeileItemView;

		/// <summary>
		/// Konstruktor.
		/// </summary>
		public KopfzeileChangedEventArgs(KopfzeileItemView KopfzeileItemView)
		{
			this.KopfzeileItemView = KopfzeileItemView;
		}
	}
}
