/*
 * Provides a numeric text box for picking an invoice journal header entry by its invoice number,
 * plus the selection dialogs and list views behind it. The box keeps a current item view and a
 * fallback default. Setting the current item writes its number into Text and its ToString into a
 * tooltip, and reading it falls back to the default. F10, through a context menu rebuilt on each
 * focus, opens a select dialog over KopfzeileViewList sorted by SearchColumn. Return resolves the
 * typed number against that list, Escape resets to the default or the first entry, and changes are
 * announced through KopfzeileChanged. The Beleg list view and dialog repeat the same
 * list-and-dialog pattern for BelegItemView.
 */
using System;
using System.Windows.Forms;
using DAL.Stammdaten;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Rechnungsjournal;
using DAL.Stammdaten.Forms;

namespace DAL.Auftrag.Forms
{
    #region TextBoxRechnungsJournalKopfzeile
    /// <summary>
    /// Digit-only entry box whose displayed text and held item view are kept in step by the
    /// KopfzeileItemView setter.
    /// </summary>
    public class TextBoxRechnungsJournalKopfzeile : System.Windows.Forms.TextBox
    {
        /// <summary>
        /// Raised after a dialog selection, on every Escape, and on Return when the typed number
        /// resolves to a different list entry or to the default; the args carry the new item view.
        /// </summary>
        public event EventHandler KopfzeileChanged;
	    public string		Variante = "T";
        MenuItem			MenuItemSearch = null;
        ToolTip				KopfzeileToolTip = new ToolTip();
	    /// <summary>
	    /// When true, Return on a number not found in the list passes to normal key handling and
	    /// keeps the typed text instead of reverting it.
	    /// </summary>
	    public bool			AllowNewNumber = false;

        /// <summary>
        /// Fallback returned by the KopfzeileItemView getter while no current item is set.
        /// </summary>
        private RechnungsjournalItemView		_DefaultValue = null;
	    private RechnungsjournalItemView		_KopfzeileItemView = null;
        public RechnungsjournalViewList			KopfzeileViewList = null;
        /// <summary>
        /// Applied as the list's SortColumn just before the search dialog opens; starts at the enum
        /// value 0.
        /// </summary>
        private RechnungsjournalViewListSortColumns _SearchColumn = 0;
        	    
	    public TextBoxRechnungsJournalKopfzeile()
		    : base()
	    {
		    // Created once and reused each time the context menu is rebuilt; F10 triggers the
		    // search.
		    MenuItemSearch = new MenuItem("Suchen", 
			    new EventHandler(SearchKopfzeile_Click), Shortcut.F10);

		    this.KopfzeileToolTip.AutoPopDelay = 5000;
		    this.KopfzeileToolTip.InitialDelay = 500;
		    this.KopfzeileToolTip.ReshowDelay  = 500;
		    this.KopfzeileToolTip.ShowAlways   = true;

		    // Going through the property, not the field, also clears Text to "" and the tooltip.
		    this.KopfzeileItemView = null;

		    this.TextAlign = HorizontalAlignment.Right;
	    }

	    protected override void OnGotFocus(EventArgs e)
	    {
		    // A new context menu holding the search item is built on every focus gain and replaces
		    // the previous ContextMenu.
		    DAL.Common.Forms.SortedContextMenu menu = new SortedContextMenu(this.Parent);

		    menu.AddMenuItem(MenuItemSearch);

		    this.ContextMenu = menu.CreateContextMenu();

		    base.OnGotFocus (e);
	    }
	
	    protected override void OnKeyPress(KeyPressEventArgs e)
	    {
            
	        base.OnKeyPress (e);
   
		    // Letters, punctuation and separators are swallowed, so typing "A", "-" or a space
		    // does nothing. Digits, control keys such as Backspace, and symbols such as "+" still
		    // pass.
		    if (char.IsLetter(e.KeyChar) || char.IsPunctuation(e.KeyChar) || char.IsSeparator(e.KeyChar))
			    e.Handled = true;
		
		    else 
			    e.Handled = false;			
		    
	    }

	    /// <summary>
	    /// Setting null shows empty text. The getter never returns null while a default exists, so
	    /// callers see the default in place of "nothing selected".
	    /// </summary>
	    public RechnungsjournalItemView KopfzeileItemView
	    {
		    set
		    {
			    _KopfzeileItemView = value;

			    this.Text = (_KopfzeileItemView != null) ? _KopfzeileItemView.Rechnungsnummer.ToString() : "";
                string toolTip = (_KopfzeileItemView == null) ? "" : _KopfzeileItemView.ToString();
			    KopfzeileToolTip.SetToolTip(this, toolTip);
		    }

		    get
		    {
                if (_KopfzeileItemView != null)
				    return _KopfzeileItemView;
			    else
				    return _DefaultValue;
		    }
	    }

	    public RechnungsjournalItemView DefaultValue
	    {
		    set
		    {
			    // Once a non-null default has been shown this way, _KopfzeileItemView is no longer
			    // null, so a later DefaultValue change does not replace the displayed item.
			    _DefaultValue = value;

			    if (_KopfzeileItemView == null)
                    this.KopfzeileItemView = _DefaultValue;
		    }

		    get
		    {
			    return _DefaultValue;
		    }
	    }

        void SearchKopfzeile_Click(Object sender, EventArgs e)
	    {
		    // Without a list there is nothing to search, so F10 does nothing.
		    if (this.KopfzeileViewList == null)
			    return;

            this.KopfzeileViewList.SortColumn = _SearchColumn;
		
		    KopfzeileRechnungsJournalSelectDialog dialog = new KopfzeileRechnungsJournalSelectDialog();
		    dialog.KopfzeileViewList = this.KopfzeileViewList;
		    // Unparseable or empty text leaves re at 0, and 0 is then used for the preselection
		    // lookup.
		    int re = 0;
		    try
		    {
			    re = Convert.ToInt32( this.Text );
		    }
		    catch(Exception)
		    {
		    }

		    // Preselects the row for the typed number, using the same lookup as Return in
		    // ProcessDialogKey.
		    dialog.SelectedRow = this.KopfzeileViewList.IndexOf(re);
		    
		    // Cancelling leaves the current item and text untouched and raises no event.
		    if (dialog.ShowDialog() != DialogResult.OK)
			    return;

		    this.KopfzeileItemView = dialog.SelectedKopfzeileView;
		    if ( KopfzeileChanged != null )
                KopfzeileChanged( this, new KopfzeileRechnungsJournalChangedEventArgs( dialog.SelectedKopfzeileView ) );
        }

	    private void FireKopfzeileChanged(KopfzeileRechnungsJournalChangedEventArgs e)
	    {
		    if (KopfzeileChanged != null)
                KopfzeileChanged( this, e );
	    }

        public RechnungsjournalViewListSortColumns SearchColumn
	    {
		    set
		    {
			    _SearchColumn = value;
		    }
		
		    get
		    {
			    return _SearchColumn;
		    }
	    }
			
	    protected override bool ProcessDialogKey(Keys keyData)
	    {
		    if (keyData == Keys.Escape)
		    {
			    // Escape falls back first to the default, then to the first list entry, else to
			    // null. The event fires even if the item did not change, and the key then goes on
			    // to base handling.
			    this.KopfzeileItemView = (this.DefaultValue != null) 
				    ? this.DefaultValue
				    : (this.KopfzeileViewList != null && this.KopfzeileViewList.Count > 0)
					    ? (RechnungsjournalItemView) this.KopfzeileViewList[0] : null;

                FireKopfzeileChanged(new KopfzeileRechnungsJournalChangedEventArgs(this.KopfzeileItemView));
		    }

			if (keyData != Keys.Return)
			    return base.ProcessDialogKey(keyData);
	        else
		    {			
                // Empty or non-numeric text leaves 0. For example, Text "" throws in
                // Convert.ToInt32 and the catch keeps 0.
                int rechnungsnummer = 0;
			    try
			    {
				    rechnungsnummer = Convert.ToInt32(this.Text);
			    }
			    catch(Exception)
			    {
			    }
			
                // Number unchanged from the current item: no event, normal Return handling.
                if (this.KopfzeileItemView != null)
                    if (rechnungsnummer == this.KopfzeileItemView.Rechnungsnummer) return base.ProcessDialogKey(keyData);
			
			    // An empty or zero entry reverts to the default when one exists.
			    if (rechnungsnummer == 0 && this.DefaultValue != null)
			    {
				    this.KopfzeileItemView = this.DefaultValue;
                    FireKopfzeileChanged(new KopfzeileRechnungsJournalChangedEventArgs(this.KopfzeileItemView));
				    return base.ProcessDialogKey(keyData);
			    }

                // Example: the list holds 1001 and 1002 and the user types 1002, so the item for
                // 1002 becomes current and the event fires.
                int index = this.KopfzeileViewList.IndexOf(rechnungsnummer);
			    if (index != -1)
			    {
				    this.KopfzeileItemView = (RechnungsjournalItemView) this.KopfzeileViewList[index];
                    FireKopfzeileChanged(new KopfzeileRechnungsJournalChangedEventArgs(this.KopfzeileItemView));
			    }
			    else
			    {
				    if (AllowNewNumber)
					    return base.ProcessDialogKey(keyData);
				
				    // Number not found, for example 1005: the text reverts to the current item's
				    // number, or "0", and is fully selected so the next keystroke overwrites it.
				    this.Text = (this.KopfzeileItemView != null) 
					    ? this.KopfzeileItemView.Rechnungsnummer.ToString() : "0";

	    
				    this.SelectAll();
			    }
			    // Returning true consumes Return here, so the form's own Return handling does not
			    // run for this key.
			    return true;
		    }
	    }

        /// <summary>
        /// The setter only writes Text and does not look up an item. Until Return resolves it, the
        /// getter still reports the held item's number, because an item (or the default) takes
        /// priority over the text. Only with neither does it parse Text, giving -1 when the text is
        /// empty or not a number.
        /// </summary>
        public int Rechnungsnummer
	    {
		    set
		    {
			    this.Text = value.ToString() ;
		    }

		    get
		    {
			    int value;
			
			    if (this.KopfzeileItemView != null)
				    value = this.KopfzeileItemView.Rechnungsnummer;
			    else
			    {
				    try
				    {
					    value = int.Parse(this.Text);
				    }
				    catch(Exception)
				    {
					    value = -1;
				    }
			    }
			
			    return value;
		    }
	    }        

	}

    #endregion TextBoxRechnungsJournalKopfzeile

    #region KopfzeileRechnungsJournalChangedEventArgs

    /// <summary>
    /// Carries the selected or restored item view, possibly null, to KopfzeileChanged handlers and
    /// to the list view's double-click.
    /// </summary>
    public class KopfzeileRechnungsJournalChangedEventArgs : EventArgs
    {	
	    public readonly RechnungsjournalItemView KopfzeileItemView;

	    public KopfzeileRechnungsJournalChangedEventArgs(RechnungsjournalItemView KopfzeileItemView)
	    {
		    this.KopfzeileItemView = KopfzeileItemView;
	    }

	}
    #endregion KopfzeileRechnungsJournalChangedEventArgs

    #region KopfzeileRechnungsJournalSelectDialog

	/// <summary>
	/// The base dialog builds a KopfzeileRechnungsJournalListView from the given type, and every
	/// property here casts DALItemListView back to it.
	/// </summary>
	public class KopfzeileRechnungsJournalSelectDialog : DALItemViewSelectDialog
	{
		public KopfzeileRechnungsJournalSelectDialog()
			: base(typeof(KopfzeileRechnungsJournalListView))
		{
		}

        public RechnungsjournalViewList KopfzeileViewList
		{
			set
			{
				((KopfzeileRechnungsJournalListView) this.DALItemListView).KopfzeileViewList = value;
			}

			get
			{
				return ((KopfzeileRechnungsJournalListView) this.DALItemListView).KopfzeileViewList;
			}
		}

		/// <summary>
		/// Lets an ArrayList serve as the item source instead of a RechnungsjournalViewList.
		/// </summary>
		public System.Collections.ArrayList KopfzeileArrayList
		{
			set
			{
				((KopfzeileRechnungsJournalListView) this.DALItemListView).KopfzeileViewArrayList = value;
			}

			get
			{
				return ((KopfzeileRechnungsJournalListView) this.DALItemListView).KopfzeileViewArrayList;
			}
		}

        public RechnungsjournalItemView SelectedKopfzeileView
		{
			get
			{
				return ((KopfzeileRechnungsJournalListView) this.DALItemListView).SelectedKopfzeileView;
			}
		}
	}
    #endregion KopfzeileRechnungsJournalSelectDialog

    #region KopfzeileRechnungsJournalListView

    public class KopfzeileRechnungsJournalListView : DALItemListView
	{
        /// <summary>
        /// One column array shared by all instances and filled once by the static constructor
        /// before any instance is built.
        /// </summary>
        private static DALItemListViewColumn[] KopfzeileListViewColumns = new DALItemListViewColumn[8];

		static KopfzeileRechnungsJournalListView()
		{
            KopfzeileListViewColumns[0] = new DALItemListViewColumn( "RE-Nummer", 75, RechnungsjournalViewListSortColumns.Rechnungsnummer, 
                                                                        HorizontalAlignment.Right, typeof(RechnungsjournalItemView), "Rechnungsnummer" );
            KopfzeileListViewColumns[1] = new DALItemListViewColumn( "RE-Datum", 75, RechnungsjournalViewListSortColumns.Rechnungsdatum, 
                                                                        typeof(RechnungsjournalItemView), "Rechnungsdatum" );
            KopfzeileListViewColumns[2] = new DALItemListViewColumn( "Kundennummer", 75, RechnungsjournalViewListSortColumns.KundennummerAsc, 
                                                                        HorizontalAlignment.Right, typeof(RechnungsjournalItemView), "Kundennummer" );
            // From Kundennummer onward, every column carries the KundennummerAsc sort key.
            KopfzeileListViewColumns[3] = new DALItemListViewColumn( "Zuname", 150, RechnungsjournalViewListSortColumns.KundennummerAsc, 
                                                                        typeof(RechnungsjournalItemView), "Zuname" );
            KopfzeileListViewColumns[4] = new DALItemListViewColumn( "Vorname", 100, RechnungsjournalViewListSortColumns.KundennummerAsc, 
                                                                        typeof(RechnungsjournalItemView), "Vorname" );
            KopfzeileListViewColumns[5] = new DALItemListViewColumn( "Währung", 50, RechnungsjournalViewListSortColumns.KundennummerAsc, 
                                                                        typeof(RechnungsjournalItemView), "Währung" );
            KopfzeileListViewColumns[6] = new DALItemListViewColumn( "Bruttowert", 100, RechnungsjournalViewListSortColumns.KundennummerAsc, 
                                                                        HorizontalAlignment.Right, typeof(RechnungsjournalItemView), "Bruttowert" );
            KopfzeileListViewColumns[7] = new DALItemListViewColumn( "USTBetrag", 100, RechnungsjournalViewListSortColumns.KundennummerAsc, 
                                                                        HorizontalAlignment.Right, typeof(RechnungsjournalItemView), "USTBetrag" );
		}

		public KopfzeileRechnungsJournalListView()
            : base( KopfzeileListViewColumns )
		{
		}

        public RechnungsjournalViewList KopfzeileViewList
		{
			set
			{
				this.DALItemViewList = value;
			}

			get
			{
                return (RechnungsjournalViewList) this.DALItemViewList;
			}
		}

		public System.Collections.ArrayList KopfzeileViewArrayList
		{
			set
			{
				this.DALItemViewArrayList = value;
			}

			get
			{
				return this.DALItemViewArrayList;
			}
		}

		public RechnungsjournalItemView SelectedKopfzeileView
		{
			get
			{
				return this.SelectedDALItemView as RechnungsjournalItemView;
			}
		}

		/// <summary>
		/// The incoming EventArgs is discarded. Base handling always receives the current selection
		/// wrapped in change args, which may hold null when the selection is not a
		/// RechnungsjournalItemView.
		/// </summary>
		public override void FireDALItemDblClick(EventArgs e)
		{
			base.FireDALItemDblClick( new KopfzeileRechnungsJournalChangedEventArgs( this.SelectedKopfzeileView ) );
		}
	}
    #endregion KopfzeileRechnungsJournalListView

    #region BelegListView

	public class BelegListView : DALItemListView
	{
        /// <summary>
        /// Shared static column set for BelegListView, filled once by its static constructor.
        /// </summary>
        private static DALItemListViewColumn[] BelegListViewColumns = new DALItemListViewColumn[4];

		static BelegListView()
		{
			BelegListViewColumns[0] = new DALItemListViewColumn("Verwaltungsnummer", 130,
				BelegViewListSortColumns.Verwaltungsnummer, HorizontalAlignment.Right,
				typeof(BelegItemView), "Verwaltungsnummer");

			BelegListViewColumns[1] = new DALItemListViewColumn("Belegnummer", 100,
                BelegViewListSortColumns.Belegnummer, HorizontalAlignment.Right,
                typeof(BelegItemView), "Belegnummer");

			BelegListViewColumns[2] = new DALItemListViewColumn("Belegdatum", 100,
				BelegViewListSortColumns.Belegdatum, HorizontalAlignment.Right,
				typeof(BelegItemView), "Belegdatum");

			// The address column has no sort key of its own and uses the Verwaltungsnummer key.
			BelegListViewColumns[3] = new DALItemListViewColumn("Anschrift", 400,
				BelegViewListSortColumns.Verwaltungsnummer, typeof(BelegItemView), "Anschrift");
		}

		public BelegListView()
			: base(BelegListViewColumns)
		{
		}

		public BelegViewList BelegViewList
		{
			set
			{
				this.DALItemViewList = value;
			}

			get
			{
				return (BelegViewList) this.DALItemViewList;
			}
		}

		public BelegItemView SelectedBelegView
		{
			get
			{
				// Yields null when nothing is selected or the selection is not a BelegItemView.
				return this.SelectedDALItemView as BelegItemView;
			}
		}
	}

	/// <summary>
	/// Same wrapper pattern as the Kopfzeile dialog: the base builds a BelegListView and the
	/// properties cast to it.
	/// </summary>
	public class BelegSelectDialog : DALItemViewSelectDialog
	{
		public BelegSelectDialog()
			: base(typeof(BelegListView))
		{
		}

		public BelegViewList BelegViewList
		{
			set
			{
				((BelegListView) this.DALItemListView).BelegViewList = value;
			}

			get
			{
				return ((BelegListView) this.DALItemListView).BelegViewList;
			}
		}

		public BelegItemView SelectedBelegView
		{
			get
			{
				return ((BelegListView) this.DALItemListView).SelectedBelegView;
			}
		}
	}

    #endregion BelegListView
}
