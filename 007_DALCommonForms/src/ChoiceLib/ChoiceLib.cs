/*
 * Shared Windows Forms building blocks: combo boxes with typed-prefix search and with an optional
 * default entry for DALItemView items, a UserControl base that manages status-bar events,
 * data-binding teardown and rebinding, Return/Escape keys and a shortcut-keyed context menu, and
 * virtual list views that draw DALItemView rows by reflecting over configured columns. A list view
 * gets its rows from either a DALItemViewList or an ArrayList, sets ItemCount from it, and turns
 * each requested row into cell strings in getItemText. ControlBase subclasses override
 * InitViewLists, BindToData and UpdateView. OnCreateControl runs InitViewLists, then SetupControl,
 * then builds the context menu, so menu items must be added before the control is created.
 * DALItemViewSelectDialog hosts one such list view as a modal picker.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using Teslab.OwnerDataListView;
using DAL.Firmendaten;
using DAL.Masterdaten;
using DAL.Common;

namespace DAL.Common.Forms
{
	/// <summary>
	/// Keys typed in quick succession build up one search prefix, and the first item starting with
	/// that prefix is selected.
	/// </summary>
	public class ComboBoxKeySelect : ComboBox
	{
    	private DateTime _LastKeyPressedTime = DateTime.Now;
        private string _SearchText = "";

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // In DropDown style the text part is editable, so typed characters are left to the
            // normal text handling.
            if( this.DropDownStyle == ComboBoxStyle.DropDown)
                return;

            if( e.KeyChar=='\r')
                return;

            // Example: "a" then "b" within 200 ms searches for "ab". If "b" comes after a longer
            // pause, a new search for "b" alone starts.
            if( DateTime.Now - _LastKeyPressedTime > TimeSpan.FromMilliseconds(200))
                _SearchText = e.KeyChar.ToString();
            else
                _SearchText += e.KeyChar;

            _LastKeyPressedTime = DateTime.Now;

            int index = FindString(_SearchText);
            // FindString matches by prefix. With no match the first item is selected, or -1 when
            // the list is empty.
            this.SelectedIndex = index==-1?(Items.Count>0?0:-1):index;

            // Marking the key handled stops the ComboBox's own one-character lookup from
            // overriding the selection chosen here.
            e.Handled = true;
        }
	}

    public class ComboBoxDALItemView : ComboBoxKeySelect
    {
        /// <summary>
        /// The default entry is inserted at index 0 whenever a list is assigned, is returned when
        /// nothing is selected, and is reselected by the Delete key. It must be set before
        /// DALItemViewList is assigned in order to appear in the items.
        /// </summary>
        private DALItemView defaultValue = null;
        public DALItemView DefaultValue { get { return defaultValue; } set { defaultValue = value; } }

        private DALItemViewList _DALItemViewList = null;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DALItemViewList DALItemViewList
        {
            get
            {
                return _DALItemViewList;
            }
            set
            {
                // The current selection's display text is saved before Items.Clear so that the
                // same text can be reselected in the new list.
                string s = null;
                if( this.SelectedDALItemView!=null)
                    s = this.SelectedDALItemView.ToString();

                _DALItemViewList = value;

                Items.Clear();
                // A null list leaves the combo empty, with no default entry inserted.
                if( _DALItemViewList==null)
                    return;
                foreach (DALItemView di in _DALItemViewList)
                {
                    Items.Add(di);
                }

                if (DefaultValue != null)
                    Items.Insert(0, DefaultValue);

                if (Items.Count == 0)
                    return;
                // Reselection matches on ToString text, not on ID. If that text is not in the new
                // list, the default entry is chosen when one exists.
                SelectedIndex = FindStringExact(s);
                if( SelectedIndex == -1 && DefaultValue != null)
                    SelectedItem = DefaultValue;
            }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DALItemView SelectedDALItemView
        {
            get
            {
                // With no selection this returns DefaultValue, which may itself be null.
                if (SelectedIndex == -1)
                    return DefaultValue;
                return (DALItemView)Items[SelectedIndex];
            }

            set
            {
                // A null value leaves the current selection unchanged.
                if (value == null)
                    return;
                // Items are matched by ID, so an equal item from another list instance still
                // selects. When nothing matches, idx ends at Items.Count and the selection is
                // cleared to -1.
                int idx = 0;
                for (idx = 0; idx < Items.Count; idx++)
                    if (((DALItemView)Items[idx]).ID == value.ID)
                        break;

                SelectedIndex = (idx == Items.Count) ? -1 : idx;
            }
        }

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string SelectedDALItemViewString
        {
            get
            {
                // Requires a current selection, because Items is read directly at SelectedIndex.
                return Items[SelectedIndex].ToString();
            }
            set
            {
                // Unknown text falls back to the first item. The catch absorbs the failure of
                // setting index 0 on an empty list.
                int idx = FindStringExact(value);
                try
                {
                    SelectedIndex = (idx == -1) ? 0 : idx;
                }
                catch (Exception)
                {
                }
            }
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            // Commits the chosen value to the bound data source as soon as the user confirms a
            // choice, rather than when focus leaves the control.
            foreach (Binding b in DataBindings)
            {
                b.BindingManagerBase.EndCurrentEdit();
            }
            base.OnSelectionChangeCommitted(e);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // Delete resets the choice to the default entry, and the key is still passed on to the
            // base handling.
            if (keyData == Keys.Delete)
            {
                if( DefaultValue!=null)
                    SelectedDALItemView = DefaultValue;
            }
            return base.ProcessDialogKey(keyData);
        }
    }

    public class PrintEventArgs : EventArgs
    {
        public readonly PrintControlTyp PrintControlTyp;
        public PrintEventArgs(PrintControlTyp pt)
        {
            PrintControlTyp = pt;
        }
    }

	public class ControlBase : UserControl
	{
		/// <summary>
		/// A plain delegate field, not an event. PerformMenuItemClick passes the menu text string
		/// as the sender.
		/// </summary>
		public EventHandler MenuItemClick = null;
        public void PerformMenuItemClick(string s)
        {
            PerformMenuItemClick(s, null);
        }
        public void PerformMenuItemClick(string s, EventArgs e)
        {
            if( this.MenuItemClick!=null)
                this.MenuItemClick(s, e);
        }

        public bool Printable
        {
            get
            {
                // True exactly when the concrete control is also a ControlPrint.
                return this as ControlPrint != null;
            }
        }

        public virtual void HandleMenuItemClick(EventArgs e)
        {
        }
		public DALStateItem _AktuellesDALStateItem;

		private string _HeaderText = "";

		public string HeaderText
		{
			get { return _HeaderText; }
			set { _HeaderText = value; }
		}

		private string _ProgID = "";

		public string ProgID
		{
			get { return _ProgID; }
			set { _ProgID = value; }
		}

		public event EventHandler UpdateStatusBar;

		public void FireUpdateStatusBar()
		{
			FireUpdateStatusBar(this, null);
		}

		public void FireUpdateStatusBar(Control ctrl)
		{
			FireUpdateStatusBar(ctrl, null);
		}
		/// <summary>
		/// The EventArgs argument is dropped and subscribers always receive null. When raised
		/// through Enter, the sender is the control that received focus.
		/// </summary>
		public void FireUpdateStatusBar(object sender, EventArgs e)
		{
			if (UpdateStatusBar != null)
				UpdateStatusBar(sender, null);
		}
		/// <summary>
		/// Recursively walks the whole control tree. Controls whose exact type is DateTimePicker
		/// (not subclasses) get a weekday-and-date format, and every control's Enter raises
		/// UpdateStatusBar. A second call would subscribe every Enter handler again.
		/// </summary>
		private void SetupControl(Control ctrl)
		{
            if (ctrl.GetType() == typeof(DateTimePicker))
            {
                DateTimePicker dtp = (DateTimePicker)ctrl;
                dtp.CustomFormat = "dddd, dd.MM.yyyy";
                dtp.Format = DateTimePickerFormat.Custom;
            }
			ctrl.Enter += new EventHandler(FireUpdateStatusBar);
			foreach (Control c in ctrl.Controls)
				SetupControl(c);
		}

		private void ContexMenuItemChangedHandler(object sender, EventArgs e)
		{
			if (ContexMenuItemChanged != null) ContexMenuItemChanged(this, null);
		}

		public event EventHandler ContexMenuItemChanged;

		/// <summary>
		/// This Control is created for the first time
		/// </summary>
		protected override void OnCreateControl()
		{
			// In the designer no view lists are loaded and no events are wired. Only the context
			// menu is built.
			if (!DesignMode)
			{
				InitViewLists();
                SetupControl(this);
			}
			// The menu is built once from the items added so far. Items added after creation do
			// not reach this ContextMenu object.
			ContextMenu = _SortedContextMenu.CreateContextMenu();
 			base.OnCreateControl();
		}

		/// <summary>
		/// _BoundToData indicates the current capability of this control to handle requests for update from the DB.
		/// Sometimes controls receive updates, but are not able to handle. Then this controls has to rebind. 
		/// Setting _BoundToData to false forces a rebind from setginsdataSource.
		/// </summary>
		private bool _BoundToData = false;
		/// <summary>
		/// Rebinding happens only while _BoundToData is false. Old bindings are cleared and
		/// BindToData's result is stored, so a subclass that returns false, as the default does, is
		/// retried on every call.
		/// </summary>
		public bool SetupDataBindings()
		{
			if (_BoundToData)
				return true;

			ClearDataBindings();
			_BoundToData = BindToData();
			return _BoundToData;
		}
		public virtual bool BindToData()
		{
			return false;
		}

		public virtual void ClearDataBindings()
		{
			ClearDataBindings(this);
			_BoundToData = false;
		}

		public virtual void InitViewLists()
		{
		}

		/// <summary>
		/// Depth-first, with children before the control itself. Each binding is switched to Never
		/// before removal so that none of them writes control values to the data source while the
		/// bindings are torn down.
		/// </summary>
		private void ClearDataBindings(Control ctrl)
		{
			foreach (Control c in ctrl.Controls)
				ClearDataBindings(c);

            foreach (Binding b in ctrl.DataBindings)
                b.DataSourceUpdateMode = DataSourceUpdateMode.Never;
            ctrl.DataBindings.Clear();
		}

		public virtual void UpdateView(object sender, EventArgs e)
		{
			UpdateView();
		}
		public virtual void UpdateView()
		{
		}

		/// <summary>
		/// Only the bindings of the currently active child control are committed, and nothing
		/// happens when no child is active.
		/// </summary>
		public virtual void EndCurrentEdit()
		{
			Control cur = ActiveControl;
			if (cur == null) return;
			foreach (Binding b in cur.DataBindings)
			{
				b.BindingManagerBase.EndCurrentEdit();
			}
		}

		public virtual void CancelCurrentEdit()
		{
			Control cur = ActiveControl;
			if (cur == null) return;
			foreach (Binding b in cur.DataBindings)
			{
				// Exceptions are swallowed per binding so that the remaining bindings are still
				// cancelled.
				try
				{
					b.BindingManagerBase.CancelCurrentEdit();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Escape cancels the active edit and consumes the key. Return lets a multiline TextBox
		/// receive it by returning false. Otherwise Return acts like Tab.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			switch( keyData)
			{
				// Behandlung der Return-Taste:
				// Hat das aktive Control eine Textbox, die direkt beschrieben werden kann,
				// dann wird die Return-Taste als Zeilenende interpretiert (mehrzeiliger Text)
				// In allen anderen Fällen wird die Return-Taste wie ein Tab behandelt.
				case Keys.Escape:
					CancelCurrentEdit();
					break;
				case Keys.Return:
					TextBox t = ActiveControl as TextBox;
					if( t!=null)
					if( t.Multiline )
						return false;

					// Arguments: forward, tab stops only, include nested controls, and wrap around
					// at the end.
					SelectNextControl(ActiveControl, true,true,true,true);

					// When focus lands in a multiline TextBox, the caret goes to the end instead
					// of the whole text being selected, so typing does not replace the existing
					// text.
					t = ActiveControl as TextBox;
					if( t!=null)
					if( t.Multiline )
						t.Select(t.Text.Length,0);

					break;
				default:
					return base.ProcessDialogKey (keyData);
			}
			return true;
		}
		/// <summary>
		/// Internal so that SortedContextMenu.MergeMenu(ControlBase) can read another control's
		/// items.
		/// </summary>
		internal SortedContextMenu _SortedContextMenu = new SortedContextMenu();
		protected void AddMenuItem(string Text, EventHandler e, Shortcut sc)
		{
			_SortedContextMenu.AddMenuItem(new MenuItem(Text, e, sc));
		}
		protected void AddMenuItem(MenuItem mi)
		{
			_SortedContextMenu.AddMenuItem(mi);
		}
		protected void MergeMenu(ControlBase c)
		{
			_SortedContextMenu.MergeMenu(c);
		}
	}

	/// <summary>
	/// Holds at most one menu item per Shortcut value, kept in SortedList key order. A later item
	/// with the same shortcut replaces the earlier one, and this also applies to the Shortcut.None
	/// items created by MenuItem constructors without a shortcut.
	/// </summary>
	public class SortedContextMenu
	{
		private SortedList _MenuItems = new SortedList();

		public SortedContextMenu()
		{
		}

		/// <summary>
		/// Walks up the parent chain to the first control that has a ContextMenu and copies its
		/// items. If none is found, the menu starts empty.
		/// </summary>
		public SortedContextMenu(Control parent)
		{
			while (parent != null && parent.ContextMenu == null)
				parent = parent.Parent;
			if (parent != null) MergeMenu(parent.ContextMenu);
		}

		public SortedContextMenu(ControlBase parent)
		{
			MergeMenu(parent);
		}

		public SortedContextMenu(ContextMenu ParentMenu)
		{
			MergeMenu(ParentMenu);
		}

		public void AddMenuItem(string Text, EventHandler e, Shortcut sc)
		{
			AddMenuItem(new MenuItem(Text, e, sc));
		}
		public void AddMenuItem(MenuItem mi)
		{
			_MenuItems[mi.Shortcut] = mi;
		}

		public void MergeMenu(ControlBase c)
		{
			if (c == null) return;
			// Clones are stored so that the same MenuItem instance is not owned by two menus.
			foreach (Object o in c._SortedContextMenu._MenuItems.Keys)
				_MenuItems[o] = ((MenuItem)c._SortedContextMenu._MenuItems[o]).CloneMenu();
		}
		public void MergeMenu(ContextMenu ctxMenu)
		{
			if (ctxMenu == null) return;
			foreach (MenuItem o in ctxMenu.MenuItems)
				_MenuItems[o.Shortcut] = o.CloneMenu();
		}
		public ContextMenu CreateContextMenu()
		{
			ContextMenu cm = new ContextMenu();
			// The stored items themselves, not clones, are added, ordered by shortcut value.
			foreach (MenuItem o in _MenuItems.Values)
				cm.MenuItems.Add(o);
			return cm;
		}
	}

	public class ControlBaseFirmenDaten : ControlBase
	{
		/// <summary>
		/// Fixed at construction. The parameterless constructor leaves it null.
		/// </summary>
		public readonly FirmenDaten _FirmenDaten = null;
		public ControlBaseFirmenDaten()
		{
			_FirmenDaten = null;
		}
		public ControlBaseFirmenDaten(FirmenDaten FirmenDaten)
		{
			_FirmenDaten = FirmenDaten;
		}
	}

	public class ControlBaseMasterDaten : ControlBase
	{
		public readonly MasterDaten _MasterDaten = null;
		public ControlBaseMasterDaten()
		{
			_MasterDaten = null;
		}
		public ControlBaseMasterDaten(MasterDaten MasterDaten)
		{
			_MasterDaten = MasterDaten;
		}
	}

	/// <summary>
	/// Describes one list column: header text, width, alignment, the key passed to SortColumn when
	/// the column is clicked, and reflection handles to the member shown in its cells.
	/// </summary>
	public class DALItemListViewColumn
	{
		public string Name;
		public int Width;
		public Object SortObject;
		public HorizontalAlignment Aligment;
		public FieldInfo fi;
		public PropertyInfo pi;
		public DALItemListViewColumn(string Name, int Width, Object SortObject, Type DALItemViewType, string Membername)
			: this(Name, Width, SortObject, HorizontalAlignment.Left, DALItemViewType, Membername)
		{
		}

		public DALItemListViewColumn(string Name, int Width, Object SortObject, HorizontalAlignment Aligment, Type DALItemViewType, string Membername)
		{
			this.Name = Name;
			this.Width = Width;
			this.SortObject = SortObject;
			this.Aligment = Aligment;
			// Both lookups are made and getItemText prefers the field. If neither member exists,
			// both stay null and every cell of the column shows error text.
			fi = DALItemViewType.GetField(Membername);
			pi = DALItemViewType.GetProperty(Membername);
		}
	}

	/// <summary>
	/// A virtual list view: only ItemCount is stored, and row text is pulled on demand through
	/// GetItemText. When an ArrayList source is set, it takes precedence over the DALItemViewList
	/// for row access and disables sorting.
	/// </summary>
	public class DALItemListView : OwnerDataListView
	{
		public readonly DALItemListViewColumn[] Columns;

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// Columns come from the subclass constructor and are added only once the native
			// control exists, after base.OnCreateControl.
			foreach (DALItemListViewColumn Column in Columns)
				AddColumn(Column.Name, Column.Width, Column.Aligment);
		}
		protected DALItemListView(DALItemListViewColumn[] Columns)
		{
			this.Columns = Columns;
		}

		private DALItemViewList _DALItemViewList = null;

		public string Description
		{
			get { if (_DALItemViewList != null) return _DALItemViewList.Description; else return ""; }
		}

		protected DALItemViewList DALItemViewList
		{
			get
			{
				return _DALItemViewList;
			}
			set
			{
				_DALItemViewList = value;

				if (_DALItemViewList == null)
					ItemCount = 0;
				else
				{
					// The list is refreshed before Count is read. Its sort column is then
					// reapplied through the SortColumn setter, which re-sorts only if a row is
					// selected.
					_DALItemViewList.Refresh();
					ItemCount = _DALItemViewList.Count;
					SortColumn = _DALItemViewList.SortColumn;
				}
				Invalidate();
			}
		}

		public Object SortColumn
		{
			get
			{
				// An ArrayList source cannot be sorted: the getter yields null and the setter is
				// ignored.
				if (_DALItemViewArrayList != null)
					return null;
				try
				{
					return _DALItemViewList.SortColumn;
				}
				catch (Exception)
				{

				}
				return null;
			}
			set
			{
				if (_DALItemViewArrayList != null)
					return;
				try
				{
					// The selected item is remembered, the list is sorted, and the item is found
					// again so that the selection follows it to its new row. With no row selected,
					// no sort happens at all. Any exception, such as a missing list, is swallowed.
					if (SelectedItem != -1)
					{
						DALItemView sdiv = _DALItemViewList[SelectedItem] as DALItemView;
						_DALItemViewList.SortColumn = value;
						if( sdiv!=null)
							SelectedItem = _DALItemViewList.IndexOf(sdiv);
						Invalidate(true);
					}
				}
				catch (Exception)
				{

				}
				Invalidate();
			}
		}

		private ArrayList _DALItemViewArrayList = null;

		protected ArrayList DALItemViewArrayList
		{
			get
			{
				return _DALItemViewArrayList;
			}
			set
			{
				_DALItemViewArrayList = value;

				if (_DALItemViewArrayList == null)
					ItemCount = 0;
				else
					ItemCount = _DALItemViewArrayList.Count;
				Invalidate();
			}
		}

		protected DALItemView SelectedDALItemView
		{
			get
			{
				try
				{
					if (_DALItemViewArrayList != null)
						return (DALItemView)_DALItemViewArrayList[SelectedItem];
					if (_DALItemViewList != null)
						return (DALItemView)_DALItemViewList[SelectedItem];
				}
				catch { }
				return null;
			}
			set
			{
				// Items are matched by ID. The ArrayList source is searched first. A null value or
				// no match clears the selection to -1.
				if (_DALItemViewArrayList != null && value != null)
				{
					for (int i = 0; i < _DALItemViewArrayList.Count; i++)
					{
						if (((DALItemView)_DALItemViewArrayList[i]).ID == value.ID)
						{
							SelectedItem = i;
							return;
						}
					}
				}
				else if (_DALItemViewList != null && value != null)
				{
					for (int i = 0; i < _DALItemViewList.Count; i++)
					{
						if (((DALItemView)_DALItemViewList[i]).ID == value.ID)
						{
							SelectedItem = i;
							return;
						}
					}
				}
				SelectedItem = -1;
			}
		}

		protected override void OnColumnClick()
		{
			// Clicking a column sorts by that column's SortObject.
			SortColumn = Columns[CurrentColumn].SortObject;
			base.OnColumnClick();
		}

		/// <summary>
		/// Returns null when there is no source or when the index or cast fails, so callers can use
		/// null to mean "no row".
		/// </summary>
		protected DALItemView DALItemView(UInt32 iItem)
		{
			if (_DALItemViewList == null && _DALItemViewArrayList == null)
				return null;
			try
			{
				if (_DALItemViewArrayList != null)
					return (DALItemView)_DALItemViewArrayList[(int)iItem];
				return (DALItemView)_DALItemViewList[(int)iItem];
			}
			catch (Exception)
			{
				return null;
			}
		}

		public override void GetItemText(uint iItem, out string[] Texts, out int Image)
		{
			bool b = false;
			getItemText(iItem, out Texts, out Image, out b);
		}
		public override void GetItemText(uint iItem, out string[] Texts, out int Image, out bool TextEnabled)
		{
			getItemText(iItem, out Texts, out Image, out TextEnabled);
		}
		/// <summary>
		/// Each cell reads its field or property by reflection. DateTime values become short dates,
		/// and doubles are rounded to two places with group separators (1234.567 becomes 1,234.57
		/// in en-US). Any other value uses ToString with line breaks turned into spaces to keep the
		/// row on one line. A null value fails at GetType and falls into the catch, which writes
		/// the message between asterisks.
		/// </summary>
		private void getItemText(uint iItem, out string[] Texts, out int Image, out bool TextEnabled)
		{
			TextEnabled = true;
			Texts = null;
			Image = -1;
			DALItemView di = DALItemView(iItem);
			if (di == null)
				return;
			Texts = new string[Columns.Length];
			for (int i = 0; i < Columns.Length; i++)
			{
				try
				{
					Object o = null;
					if (Columns[i].fi != null)
						o = Columns[i].fi.GetValue(di);
					else
						o = Columns[i].pi.GetValue(di, null);
					if (o.GetType() == typeof(DateTime))
						Texts[i] = ((DateTime)o).ToShortDateString();
					else if (o.GetType() == typeof(double))
						Texts[i] = Math.Round(((double)o), 2).ToString("#,##0.00");
					else
						Texts[i] = o.ToString().Replace('\n',' ').Replace('\r',' ');
				}
				catch (Exception e)
				{
					Texts[i] = "**" + e.Message + "**";
				}
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if (DALItemViewList == null)
				return;
			// Incremental search: the list is asked for the index of the entry that matches Text
			// under the current column's sort key. This only works with a DALItemViewList source.
			SelectedItem = DALItemViewList.IndexOf(Columns[CurrentColumn].SortObject, Text, false);
			Invalidate(true);
			base.OnTextChanged(e);
		}

		protected override void OnLButtonDblClick()
		{
			FireDALItemDblClick(null);
			base.OnLButtonDblClick();
		}

		/// <summary>
		/// Only Count is re-read here, and the list's own Refresh is not called.
		/// </summary>
		private void OnRefresh(object sender, EventArgs e)
		{
			if (_DALItemViewList != null)
			{
				ItemCount = _DALItemViewList.Count;
				Invalidate();
			}
		}

		public event EventHandler DALItemDblClick;
		public virtual void FireDALItemDblClick(EventArgs e)
		{
			if (DALItemDblClick != null)
				DALItemDblClick(this, e);
		}

		/// <summary>
		/// The menu is rebuilt on every focus, starting from this control's own menu or the nearest
		/// ancestor's. "Refresh" uses Shortcut.None, so it replaces the previous Refresh item
		/// instead of adding a duplicate on each focus.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			SortedContextMenu mymenu = null;
			if (ContextMenu != null)
				mymenu = new SortedContextMenu(ContextMenu);
			else
				mymenu = new SortedContextMenu(Parent);
			mymenu.AddMenuItem(new MenuItem("Refresh", new EventHandler(OnRefresh)));
			ContextMenu = mymenu.CreateContextMenu();
			base.OnGotFocus(e);
		}
		/// <summary>
		/// Event-handler signatures so these can be wired directly to menu items or buttons.
		/// </summary>
		public void Forward(Object sender, EventArgs e)
		{
			SelectedItem = SelectedItem + 1;
		}
		public void Backward(Object sender, EventArgs e)
		{
			SelectedItem = SelectedItem - 1;
		}
	}

	/// <summary>
	/// Marks rows with an image: index 1 if the row's item is in SelectedDALItemViewArrayList,
	/// otherwise index 0.
	/// </summary>
	public class SelectedDALItemListView : DALItemListView
	{
		protected SelectedDALItemListView(DALItemListViewColumn[] Columns)
			: base(Columns)
		{
		}

		private ArrayList _SelectedDALItemViewArrayList = new ArrayList();

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// An embedded bitmap strip is cut into 16x16 images. White is treated as transparent.
			Stream si = Assembly.GetExecutingAssembly().GetManifestResourceStream("DAL.Common.Forms.DALItemViewImageList.bmp");
			Image img = Image.FromStream(si);
			ImageList il = new ImageList();
			il.ImageSize = new System.Drawing.Size(16, 16);
			il.Images.AddStrip(img);
			il.TransparentColor = Color.White;
			this.ImageList = il;
		}

		public ArrayList SelectedDALItemViewArrayList
		{
			get
			{
				return _SelectedDALItemViewArrayList;
			}
			set
			{
				_SelectedDALItemViewArrayList = value;
				Invalidate();
			}
		}

		public override void GetItemText(uint iItem, out string[] Texts, out int Image, out bool TextEnabled)
		{
			base.GetItemText(iItem, out Texts, out Image, out TextEnabled);
			DALItemView di = DALItemView(iItem);
			// ArrayList.IndexOf compares with Equals, so membership depends on how DALItemView
			// defines equality.
			if (di != null && _SelectedDALItemViewArrayList != null)
				Image = (_SelectedDALItemViewArrayList.IndexOf(di) == -1) ? 0 : 1;
		}
	}

	public class ArtikelItemListView : DALItemListView
	{
		protected ArtikelItemListView(DALItemListViewColumn[] Columns)
			: base(Columns)
		{
		}
		/// <summary>
		/// Rows are shown disabled when the ArtikelItemView's Aktiv is false. Every row is cast to
		/// ArtikelItemView.
		/// </summary>
		public override void GetItemText(uint iItem, out string[] Texts, out int Image, out bool Enabled)
		{
			Enabled = true;
			base.GetItemText(iItem, out Texts, out Image);
			DAL.Artikel.ArtikelItemView di = (DAL.Artikel.ArtikelItemView)DALItemView(iItem);
			if (!di.Aktiv)
				Enabled = false;
		}
	}

	/// <summary>
	/// A modal picker. DialogResult starts as Cancel and becomes OK only on Return or a row
	/// double-click. SelectedRow gives the chosen row afterwards.
	/// </summary>
	public class DALItemViewSelectDialog : Form
	{
		protected DALItemListView DALItemListView;

		protected DALItemViewSelectDialog(Type ListViewType)
		{
			DialogResult = DialogResult.Cancel;

			// ListViewType must derive from DALItemListView and have a public parameterless
			// constructor, because it is created through reflection.
			DALItemListView = (DALItemListView)ListViewType.GetConstructor(new Type[0]).Invoke(null);
			SuspendLayout();
			DALItemListView.Dock = DockStyle.Fill;
			DALItemListView.ItemCount = 0;

			DALItemListView.Name = "ListView";
			DALItemListView.TabIndex = 0;
			AutoScaleBaseSize = new Size(5, 13);
			ClientSize = new Size(800, 600);
			Controls.AddRange(new Control[] { DALItemListView });
			MinimizeBox = false;
			Name = "SelectDialog";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "";
			ResumeLayout(false);
		}

		/// <summary>
		/// Keeps the requested row so it can be applied again in OnLoad once the list is focused.
		/// </summary>
		int _SelectedRow = 0;

		protected override void OnLoad(EventArgs e)
		{
			if (DALItemListView.Description != "")
				this.Text = DALItemListView.Description;
			DALItemListView.DALItemDblClick += new EventHandler(OnDALItemDblClick);
			DALItemListView.Focus();
			DALItemListView.SelectedItem = _SelectedRow;

			base.OnLoad(e);

			// The form's width is the sum of the column widths plus a 30-pixel margin.
			int Width = 0;
			foreach (DALItemListViewColumn Column in DALItemListView.Columns)
				Width += Column.Width;

			this.Width = Width + 30;

			// 20 pixels per row, clamped against the primary screen. For a 1080-pixel screen: 10
			// rows give 200, raised to 270 (a quarter). 100 rows give 2000, which is over 1080 and
			// so becomes 810 (three quarters). 30 rows give 600, which is kept.
			int Height = DALItemListView.ItemCount * 20;

			Height = Height > Screen.PrimaryScreen.Bounds.Height ? Screen.PrimaryScreen.Bounds.Height * 3 / 4 : Height;
			Height = Height < Screen.PrimaryScreen.Bounds.Height / 4 ? Screen.PrimaryScreen.Bounds.Height / 4 : Height;
			this.Height = Height;

			// The form is centred horizontally on the primary screen, and its left edge is kept at
			// 0 or more.
			int Left = Screen.PrimaryScreen.Bounds.Width / 2 - this.Width / 2;
			if (Left < 0)
				this.Left = 0;
			else
				this.Left = Left;
		}
		public int SelectedRow
		{
			get { return DALItemListView.SelectedItem; }
			set { _SelectedRow = value; DALItemListView.SelectedItem = value; }
		}

		private void OnDALItemDblClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		protected override bool ProcessDialogKey(Keys keyData)
		{
			switch (keyData)
			{
				// Escape closes with the Cancel result set in the constructor, while Return sets
				// OK first.
				case Keys.Escape:
					Close();
					break;
				case Keys.Return:
					DialogResult = DialogResult.OK;
					Close();
					break;
				default:
					return base.ProcessDialogKey(keyData);
			}
			return true;
		}

	}
}
