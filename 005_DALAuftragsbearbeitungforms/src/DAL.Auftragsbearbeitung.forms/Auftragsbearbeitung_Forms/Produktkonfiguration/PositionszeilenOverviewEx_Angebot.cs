/*
 * A WinForms control that draws the position lines of an offer as a scrollable, owner-drawn table
 * and lets the user add, edit and delete lines through one embedded editor panel. Setting Angebot
 * loads the line views and measures row heights. OnResize lays out the columns and the scroll
 * range, and OnPaint draws the visible rows below a 20-pixel header, shifted by the scroll value.
 * BeginEdit places the shared PanelPositionsZeileAngebot over or below a row. Save_Click and
 * Delete_Click change the offer's list, sort it, call Update, rebuild the views and heights, and
 * raise PositionChanged. _Positionszeilen, ItemHeights and _SelectedIndex must stay in step, so
 * the heights are remeasured after every change to the list.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DAL.Common;
using DAL.Konstante;
using DAL.Stammdaten;
using DAL.Brief;
using DAL.Artikel;
using DAL.Preisliste;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Common.Forms;

namespace DAL.Auftrag.Forms
{
	public class PositionszeilenOverviewEx_Angebot : System.Windows.Forms.UserControl {
		private VScrollBar vScrollBar1;
		/// <summary>
		/// Widths of the seven table columns, shared by header, rows, hit testing and the editor
		/// panel; they stay zero until OnResize fills them.
		/// </summary>
		int[] ColumnWidths = new int[7];
		/// <summary>
		/// One measured height per entry of _Positionszeilen, built by CalculateItemHeights;
		/// OnPaint remeasures if the two lengths differ.
		/// </summary>
		float[] ItemHeights = null;
		AngebotKopfzeile _Angebot = null;
		PositionszeileItemView[] _Positionszeilen = null;
		private FirmenDaten _Firmendaten;
		/// <summary>
		/// Row index of the selection; OnMouseDown sets -1 when a click hits no row.
		/// </summary>
		int _SelectedIndex = 0;
		Font drawFont = new Font("Arial", 8);
		Font drawFontBold = new Font("Arial", 8, FontStyle.Bold);
		StringFormat sfRight = new StringFormat();
		bool _BigFont = false;
		MenuItem MenuItemNew;
		MenuItem MenuItemSave;
		MenuItem MenuItemCancel;
		/// <summary>
		/// A single editor instance reused for every edit; it is a child control only while
		/// editing.
		/// </summary>
		PanelPositionsZeileAngebot positionszeileEdit = new PanelPositionsZeileAngebot ();
		private System.ComponentModel.Container components = null;
		
		public PositionszeilenOverviewEx_Angebot()
		{
			InitializeComponent();

			sfRight.Alignment = StringAlignment.Far;
			// Created once and added to a fresh context menu on every OnEnter; F2, F6 and F7 route
			// to New_Position, Save_Click and Delete_Click.
			this.MenuItemNew = new MenuItem("Neue Positionszeile", new EventHandler(New_Position), Shortcut.F2);
			this.MenuItemSave = new MenuItem("Positionszeile speichern", new EventHandler(Save_Click), Shortcut.F6);
			this.MenuItemCancel = new MenuItem("Positionszeile löschen", new EventHandler(Delete_Click), Shortcut.F7);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
      this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
      this.SuspendLayout();
      //
      // vScrollBar1
      //
      this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
      this.vScrollBar1.Location = new System.Drawing.Point(487, 0);
      this.vScrollBar1.Name = "vScrollBar1";
      this.vScrollBar1.Size = new System.Drawing.Size(17, 256);
      this.vScrollBar1.TabIndex = 0;
      this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
      //
      // PositionszeilenOverviewEx_Angebot
      //
      this.BackColor = System.Drawing.SystemColors.Info;
      this.Controls.Add(this.vScrollBar1);
      this.Name = "PositionszeilenOverview";
      this.Size = new System.Drawing.Size(504, 256);
      this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.vScrollBar1_MouseWheel);
      this.ResumeLayout(false);
		}
		#endregion

		public AngebotKopfzeile Angebot {
			// Switching to a different offer scrolls back to the top; a null or empty offer leaves
			// no rows to draw.
			set {
				if (this._Angebot != value)
					vScrollBar1.Value = 0;
				this._Angebot = value;
				if (this._Angebot != null && !this._Angebot.Empty) {
					_Positionszeilen = _Angebot.PositionszeileItemViewList(false);
				}
				else
					_Positionszeilen = null;
				CalculateItemHeights();
				this.Invalidate();
			}
		}

		public FirmenDaten Firmendaten {
			set {
				_Firmendaten = value;
			}
		}

		public int SelectedIndex {
			get {
				return _SelectedIndex;
			}
			set {
				if (this._SelectedIndex == value)
					return;
				this._SelectedIndex = value;
				this.Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e) {
			if (_Positionszeilen != null) {
				// Rows start below the 20-pixel header, moved up by the scroll value; for example,
				// with scroll 40 and a first row of height 16 the row starts at -20, ends at -4
				// and is skipped, and the next row starts at -4.
				float y = 20 - vScrollBar1.Value;
				int iItem = 0;
				if (ItemHeights == null || _Positionszeilen.Length != ItemHeights.Length)
					CalculateItemHeights();
				while (y < this.Height && iItem < _Positionszeilen.Length) {
					if (y + ItemHeights[iItem] > 0)
						DrawItem(iItem, y, e.Graphics);
					y = y + ItemHeights[iItem];
					iItem = iItem + 1;
				}
			}
			// The header is drawn after the rows, so its fill covers rows scrolled partly above y
			// = 20.
			DrawHeader(e.Graphics);
			base.OnPaint(e);
		}

		void DrawHeader(Graphics g) {
			Brush brushForeground = this.Enabled ? Brushes.Black : Brushes.Gray;
			Rectangle headerRect = new Rectangle(0, 0, this.Width, 20);
			g.FillRectangle(SystemBrushes.Info, headerRect);
			RectangleF drawRect = new RectangleF(0, 0, this.ColumnWidths[0], 16);
			g.DrawString("Pos.", drawFontBold, brushForeground, drawRect, sfRight);

			drawRect.X += this.ColumnWidths[0];
			drawRect.Width = this.ColumnWidths[1];
			g.DrawString("Art.Nr", drawFontBold, brushForeground, drawRect, sfRight);

			// The extra 5 pixels before the description column match the same gap in DrawItem and
			// the hit area of the text.
			drawRect.X += this.ColumnWidths[1] + 5;
			drawRect.Width = this.ColumnWidths[2];
			g.DrawString("Artikelbezeichnung", drawFontBold, brushForeground, drawRect);

			drawRect.X += this.ColumnWidths[2];
			drawRect.Width = this.ColumnWidths[3];
			g.DrawString("Menge", drawFontBold, brushForeground, drawRect, sfRight);

			drawRect.X += this.ColumnWidths[3];
			drawRect.Width = this.ColumnWidths[4];
			// The unit column has an empty heading.
			g.DrawString("", drawFontBold, brushForeground, drawRect, sfRight);

			drawRect.X += this.ColumnWidths[4];
			drawRect.Width = this.ColumnWidths[5];
			g.DrawString("Preis", drawFontBold, brushForeground, drawRect, sfRight);

			drawRect.X += this.ColumnWidths[5];
			drawRect.Width = this.ColumnWidths[6];
			g.DrawString("Betrag", drawFontBold, brushForeground, drawRect, sfRight);
		}

		void DrawItem(int index, float y, Graphics g) {
			Brush brushForeground = this.Enabled ? Brushes.Black : Brushes.Gray;
			if (index == SelectedIndex) {
				RectangleF itemRect = new RectangleF(0, y, this.Width, ItemHeights[index]);
				g.FillRectangle(SystemBrushes.Highlight, itemRect);
				brushForeground = SystemBrushes.HighlightText;
			}
			PositionszeileItemView positionszeileView = _Positionszeilen[index];
			RectangleF drawRect = new RectangleF(0, y, this.ColumnWidths[0], 16);
			g.DrawString(positionszeileView.Positionsnummer.ToString(), this.Font, brushForeground, drawRect, sfRight);

			drawRect.X += this.ColumnWidths[0];
			drawRect.Width = this.ColumnWidths[1];
			g.DrawString(positionszeileView.Artikelnummer, this.Font, brushForeground, drawRect, sfRight);

			drawRect.X += this.ColumnWidths[1] + 5;
			drawRect.Width = this.ColumnWidths[2];
			// The description gets the full row height so wrapped text can span several lines; the
			// height is set back to 16 for the columns after it.
			drawRect.Height = this.ItemHeights[index];
			g.DrawString(positionszeileView.Text, this.Font, brushForeground, drawRect);
			drawRect.Height = 16;
			if (positionszeileView.Sonderrabatt != 0 || positionszeileView.Konditionenrabatt != 0) {
				// The rebate note sits on the last text line of the row, which
				// CalculateItemHeights reserved by adding one Font.Height.
				drawRect.Y += this.ItemHeights[index] - this.Font.Height;
				g.DrawString("(Konditionenrabatt: " + positionszeileView.Konditionenrabatt.ToString() + "% / Sonderrabatt " + positionszeileView.Sonderrabatt.ToString() + "%)", this.Font, brushForeground, drawRect);
				drawRect.Y -= this.ItemHeights[index] - this.Font.Height;
			}

			drawRect.X += this.ColumnWidths[2];
			drawRect.Width = this.ColumnWidths[3];
			g.DrawString(positionszeileView.Bestellmenge, this.Font, brushForeground, drawRect, sfRight);

			drawRect.X += this.ColumnWidths[3];
			drawRect.Width = this.ColumnWidths[4];
			g.DrawString(positionszeileView.Mengeneinheit, this.Font, brushForeground, drawRect, sfRight);

			drawRect.X += this.ColumnWidths[4];
			drawRect.Width = this.ColumnWidths[5];
			g.DrawString(positionszeileView.Preis, this.Font, brushForeground, drawRect, sfRight);

			drawRect.X += this.ColumnWidths[5];
			drawRect.Width = this.ColumnWidths[6];
			g.DrawString(positionszeileView.Positionswert, this.Font, brushForeground, drawRect, sfRight);
		}

		protected override void OnEnabledChanged(EventArgs e) {
			this.Invalidate();
			base.OnEnabledChanged(e);
		}

		public bool BigFont {
			get {
				return _BigFont;
			}
			set {
				this._BigFont = value;
				// The row heights depend on Font and on the description column width, so OnResize
				// is called to redo both.
				this.Font = new Font("Arial", value ? 12 : 8);
				this.OnResize(null);
				this.Invalidate();
			}
		}

		protected override void OnResize(EventArgs e) {
			base.OnResize (e);
			// The other columns sum to 340 pixels, plus the 5-pixel gap, with the small font
			// (50+70+50+50+50+70) and to 440 with the big font, so the description column takes
			// the rest; for example, width 504 minus scroll bar 17 minus 350 gives 137.
			int artikelColumnWidth = (_BigFont ? 450 : 350);
			ColumnWidths[0] = 50 + (_BigFont ? 20 : 0);
			ColumnWidths[1] = 70;
			ColumnWidths[2] = this.Width - vScrollBar1.Width - artikelColumnWidth;
			ColumnWidths[3] = 50 + (_BigFont ? 20 : 0);
			ColumnWidths[4] = 50 + (_BigFont ? 20 : 0);
			ColumnWidths[5] = 50 + (_BigFont ? 20 : 0);
			ColumnWidths[6] = 70 + (_BigFont ? 20 : 0);
			int totalHeight = CalculateItemHeights();
			vScrollBar1.Minimum = 0;
			// One page is the visible height below the header.
			vScrollBar1.LargeChange = Math.Max(0, this.Height - 20);
			vScrollBar1.Maximum = totalHeight;
			vScrollBar1.Value = 0;

			// The editor gets the same column widths so its fields line up with the table.
			this.positionszeileEdit.Width = this.Width;
			this.positionszeileEdit.ColumnsWidths = this.ColumnWidths;
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown (e);
			// Walks the rows with the same offset as OnPaint; a click on the header or below the
			// last row gives -1 and clears the selection.
			float y = 20 - vScrollBar1.Value;
			int index = -1;
			for (int i = 0; _Positionszeilen != null && i < _Positionszeilen.Length; i++) {
				if (e.Y >= y && e.Y <= y + ItemHeights[i]) {
					index = i;
					break;
				}
				y = y + ItemHeights[i];
			}
			if (index != this.SelectedIndex) {
				this.SelectedIndex = index;
				this.Invalidate();
			}
		}

		protected override void OnDoubleClick(EventArgs e) {
			// Double-click edits the selected line in place.
			if (_SelectedIndex != -1)
				BeginEdit(false);
			base.OnDoubleClick(e);
		}

		protected override void OnEnter(EventArgs e) {
			// The menu is rebuilt each time the control gets focus, merging these three items into
			// one built from the parent.
			SortedContextMenu menu = new SortedContextMenu (this.Parent);
			menu.AddMenuItem(this.MenuItemNew);
			menu.AddMenuItem(this.MenuItemSave);
			menu.AddMenuItem(this.MenuItemCancel);
			this.ContextMenu = menu.CreateContextMenu();
			base.OnEnter(e);
		}

		public void New_Position(object sender, EventArgs e) {
			BeginEdit(true);
		}

		public void Save_Click(object sender, EventArgs e) {
			// Prüfung der Positionsnummer auf Duplikate
			int iPositionsnummer = this.positionszeileEdit.Positionsnummer;
			// Positionsnummer must be unique; the line being edited is excluded so saving it with
			// its own number passes.
			foreach (PositionszeileItem x in _Angebot.PositionszeileList) {
				if (x.Positionsnummer == iPositionsnummer && x != this.positionszeileEdit.Positionszeile) {
					MessageBox.Show(this,"Es existiert bereits eine Positionszeile mit der Nummer " + iPositionsnummer.ToString () + "!","Fehler",MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
			}
			// An article line needs an article and a text block line needs a text block; otherwise
			// nothing is saved.
			if ( this.positionszeileEdit.Artikel 
				== DAL.Artikel.ArtikelItemView.KeinArtikel 
				&& this.positionszeileEdit.PositionsTyp 
				== PositionszeilenTyp.Artikel )
			{
				MessageBox.Show (this, "Kein Artikel eingegeben!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			else if ( this.positionszeileEdit.TextbausteinView 
				== null && this.positionszeileEdit.PositionsTyp 
				== PositionszeilenTyp.Textbaustein )
			{
				MessageBox.Show (this, "Kein Textbaustein eingegeben!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			PositionszeileItem positionsZeilenItem;
			KopfzeileItem angebotItem = (KopfzeileItem)_Angebot;
			// Loads the offer's customer by number for the pricing done in NewPosition.
			DAL.Kontakt.Kontakt kunde = new DAL.Kontakt.Kontakt (_Firmendaten);
			kunde.Refresh (angebotItem.Kunde.Nummer, DAL.Common.DBAL.FetchDirection.Equal);
			double Menge = this.positionszeileEdit.Menge;
			if (this.positionszeileEdit.PositionsTyp != PositionszeilenTyp.Textbaustein) {
				if (this.positionszeileEdit.Artikel == null)
					return;
				DAL.Artikel.Artikel artikel = new DAL.Artikel.Artikel (_Firmendaten);
				artikel.Refresh (this.positionszeileEdit.Artikel);
				positionsZeilenItem = _Angebot.NewPosition (
					iPositionsnummer,
					kunde,
					artikel,
					_Firmendaten,
					DateTime.Now,
					_Angebot.KopfzeileItem.Preisliste);

				// When the project path contains "FLIESEN", the quantity is rounded outward to
				// whole packages; for example, 7 with package size 1.5 gives 4.667 packages,
				// rounded to more than 4 so 5 packages, giving 7.5; -7 gives -7.5 the same way,
				// and an exact multiple such as 6 keeps the entered value.
				if (artikel != null
						&& _Firmendaten.Projektschalter (ProjektschalterID.gesamterPfad_Schlüssel).IndexOf ("FLIESEN") != -1)
				{
					double Verpackungsmenge = artikel.Verpackungsmenge;
					if (Verpackungsmenge != 0
							&& Verpackungsmenge != 1)
					{
						Menge = Menge / Verpackungsmenge;
						if (Menge < 0) {
							// Rounding to the line's decimal places first means a remainder below
							// that precision does not add another package.
							if (System.Math.Round (Menge, positionsZeilenItem.Nachkommastellen) < Math.Truncate (Menge)) {
								Menge = Math.Truncate (Menge) - 1;
								Menge = Math.Round (Menge * Verpackungsmenge, positionsZeilenItem.Nachkommastellen);
							}
							else
								Menge = Math.Round (this.positionszeileEdit.Menge, positionsZeilenItem.Nachkommastellen);
						} else {
							if (Math.Round (Menge, positionsZeilenItem.Nachkommastellen) > Math.Truncate (Menge)) {
								Menge = Math.Truncate (Menge) + 1;
								Menge = Math.Round (Menge * Verpackungsmenge, positionsZeilenItem.Nachkommastellen);
							}
							else
								Menge = Math.Round (this.positionszeileEdit.Menge, positionsZeilenItem.Nachkommastellen);
						}
					}
				}
			} else {
				DAL.Textbaustein.Textbaustein textbaustein = new DAL.Textbaustein.Textbaustein (_Firmendaten);
				textbaustein.Refresh (this.positionszeileEdit.TextbausteinView.ID);
				positionsZeilenItem = _Angebot.NewPosition (
					iPositionsnummer,
					kunde,
					textbaustein,
					_Firmendaten,
					DateTime.Now);
			}
			// The edited values go onto a freshly built item, which then replaces the old one
			// rather than changing it.
			positionsZeilenItem.Text = this.positionszeileEdit.Bezeichnung;
			positionsZeilenItem.Bestellmenge = Menge;
			positionsZeilenItem.VerrechnungsmengeEinheit = 
				this.positionszeileEdit.Mengeneinheit;
			positionsZeilenItem.Preis = 
				this.positionszeileEdit.Preis;

			// Rebates are carried over from the line being edited; new lines start with no rebate.
			if (this.positionszeileEdit.Positionszeile != null) {
				positionsZeilenItem.Konditionenrabatt = positionszeileEdit.Positionszeile.Konditionenrabatt;
				positionsZeilenItem.Sonderrabatt = positionszeileEdit.Positionszeile.Sonderrabatt;
			}
			else
			{
				positionsZeilenItem.Konditionenrabatt = 0.0;
				positionsZeilenItem.Sonderrabatt = 0.0;
			}

			// An edited line keeps its list slot and a new one is appended; the sort after it
			// moves either to its place by Positionsnummer.
			if (this.positionszeileEdit.Positionszeile != null) {
				int index = _Angebot.PositionszeileList.IndexOf (this.positionszeileEdit.Positionszeile);
				_Angebot.PositionszeileList [index] = positionsZeilenItem;
			}
			else 
				_Angebot.PositionszeileList.Add(positionsZeilenItem);
			this.Controls.Remove(this.positionszeileEdit);
			_Angebot.PositionszeileList.Sort(new PositionszeilenSorter());
			this._Positionszeilen = _Angebot.PositionszeileItemViewList(false);
			_Angebot.Update();
			CalculateItemHeights();
			// Selects the saved item at its sorted position.
			this._SelectedIndex = _Angebot.PositionszeileList.IndexOf(positionsZeilenItem);
			float y = 0;
			for (int i = 0; i < _SelectedIndex; i++) {
				y = y + ItemHeights[i];
			}
			this.Invalidate();
			if (this.PositionChanged != null)
				PositionChanged(this, null);
			// After saving a new line the editor reopens for the next new line; after saving an
			// existing line, editing ends.
			if (this.positionszeileEdit.Positionszeile == null)
				BeginEdit(true);
			this.Focus();
		}

		public void Delete_Click(object sender, EventArgs e) {
			// The default button is No, so Enter does not delete.
			DialogResult result = MessageBox.Show(null, "Position tatsächlich löschen?", "Sicherheitsabfrage", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			if (result == DialogResult.No)
				return;
			// If the editor is open it is closed first; when it was for an unsaved new line, only
			// the editor is discarded and no line is removed.
			if (this.positionszeileEdit.Parent == this) {
				this.Controls.Remove(this.positionszeileEdit);
				if (this.positionszeileEdit.Positionszeile == null)
					return;
			}
			if (_SelectedIndex == -1)
				return;
			_Angebot.PositionszeileList.RemoveAt(_SelectedIndex);
			_Angebot.Update();
			// The selection is moved to the last line when the removed one was at the end; an
			// emptied list leaves -1.
			if (_Angebot.PositionszeileList.Count <= _SelectedIndex)
				_SelectedIndex = _Angebot.PositionszeileList.Count - 1;
			this._Positionszeilen = _Angebot.PositionszeileItemViewList(false);
			CalculateItemHeights();
			this.Invalidate();
			if (this.PositionChanged != null)
				PositionChanged(this, null);
		}

		public void EndEdit() {
			this.Controls.Remove(this.positionszeileEdit);
		}

		void BeginEdit(bool newPositionszeile) {
			// The editor's top is the header offset minus scroll plus the heights of all rows
			// above the selection; a new line goes just below the selected row.
			float y = 20 - vScrollBar1.Value;
			if (_SelectedIndex == -1
					|| this._SelectedIndex >= this.ItemHeights.Length)
				_SelectedIndex = this.ItemHeights.Length - 1;
			if (_SelectedIndex != -1) {
				// Bemerkung: Beim ersten Eintrag ohne SelectedIndex kann die ItemHeights die Länge 0 haben, 
				// Da wir uns nur auf negative SelectedIndex prüfen, 
				// kommt es beim ersten Start zum FrameWork-Absturz!
				// Bsp: this.ItemHeights.Length = 0 ; this._SelectedIndex = 0 ==> Laufzeitfehler
				if (this.ItemHeights.Length != 0) {
					for (int i = 0; i < this._SelectedIndex; i++)
						y = y + ItemHeights [i];
					if (newPositionszeile && this._SelectedIndex < this.ItemHeights.Length)
						y = y + ItemHeights [this._SelectedIndex];
				}
			}

			this.positionszeileEdit.Top = (int)y;
			// A new line gets a 50-pixel editor; an existing one takes its row height, held
			// between 50 and the visible height below the header.
			if (newPositionszeile)
				this.positionszeileEdit.Height = 50;
			else {
				if (_SelectedIndex != -1)
					this.positionszeileEdit.Height = (int)ItemHeights [this._SelectedIndex];
				if (this.positionszeileEdit.Height < 50)
					this.positionszeileEdit.Height = 50;
				if (this.positionszeileEdit.Height > this.Height - 20)
					this.positionszeileEdit.Height = this.Height - 20;
			}
			// An editor that would reach past the bottom is moved up to end at the bottom edge.
			if (this.positionszeileEdit.Bottom > this.Height)
				this.positionszeileEdit.Top = this.Height - this.positionszeileEdit.Height;
			this.positionszeileEdit.Firmendaten = this._Firmendaten;
			if (newPositionszeile) {
				// When the new-line editor was pushed to the bottom, the scroll range grows by the
				// editor's height and the view scrolls down.
				if (this.positionszeileEdit.Bottom == this.Height) {
					vScrollBar1.Maximum = vScrollBar1.Maximum + this.positionszeileEdit.Height;
					vScrollBar1.Value = vScrollBar1.Maximum - this.Height + this.positionszeileEdit.Height;
				}
				this.positionszeileEdit.Positionszeile = null;
				// New numbers step by 10: 10 for an empty list, otherwise the last line's number
				// plus 10, for example 30 gives 40; the list is sorted after each save, so the
				// last line has the highest number.
				if (_Angebot.PositionszeileList.Count == 0)
					this.positionszeileEdit.Positionsnummer = 10;
				else
					this.positionszeileEdit.Positionsnummer = ((PositionszeileItem)_Angebot.PositionszeileList[_Angebot.PositionszeileList.Count - 1]).Positionsnummer + 10;
			}
			else
				this.positionszeileEdit.Positionszeile = (PositionszeileItem)_Angebot.PositionszeileList[_SelectedIndex];
			Controls.Add(this.positionszeileEdit);
			this.positionszeileEdit.Select();
		}

		class PositionszeilenSorter : IComparer {
			/// <summary>
			/// Orders lines by ascending Positionsnummer.
			/// </summary>
			public int Compare(object x, object y) {
				return Comparer.Default.Compare(
						((PositionszeileItem)x).Positionsnummer,
						((PositionszeileItem)y).Positionsnummer);
			}
		}

		/// <summary>
		/// Returns the total height of all rows and sets it as the scroll maximum; it returns 0 and
		/// changes nothing when there are no line views.
		/// </summary>
		int CalculateItemHeights() {
			if (this._Positionszeilen == null)
				return 0;
			// create a new array of heights...
			ItemHeights = new float[_Positionszeilen.Length];
			Graphics g = this.CreateGraphics();
			float y = 0;
			for (int i = 0; i < _Positionszeilen.Length; i++) {
				// measure the string to find out the height required to display
				ItemHeights[i] = g.MeasureString(_Positionszeilen[i].Text, this.Font, this.ColumnWidths[2]).Height;
				// Adds one line for the rebate note and enforces a 16-pixel minimum; for example,
				// text measuring 13 with no rebate becomes 16, and text of 26.5 with a rebate and
				// Font.Height 13 becomes 39.5.
				if (_Positionszeilen[i].Sonderrabatt != 0 || _Positionszeilen[i].Konditionenrabatt != 0)
					ItemHeights[i] += this.Font.Height;
				if (ItemHeights[i] < 16)
					// Minimum item size...
					ItemHeights[i] = 16;
				// add it to the total...
				y = y + ItemHeights[i];
			}
			vScrollBar1.Maximum = (int)y;
			// One arrow step is at least 16 pixels or one text line.
			vScrollBar1.SmallChange = Math.Max(16, this.Font.Height);
			return (int)y;
		}

		private void vScrollBar1_Scroll(object sender, ScrollEventArgs e) {
			if (e.NewValue != e.OldValue)
				this.Invalidate();
		}

		private void vScrollBar1_MouseWheel(object sender, MouseEventArgs e) {
			int minDeltaY = Math.Max(16, this.Font.Height);
			// Each 120-unit wheel notch scrolls one step; integer division makes smaller deltas do
			// nothing. For example, Delta -240 with a 16-pixel step gives -32, so the value
			// increases by 32 and the view moves down.
			int delta = e.Delta / 120 * minDeltaY;
			// The result is held between Minimum and Maximum minus the bar height less one step,
			// so the last rows stay in view.
			int Value = Math.Max(vScrollBar1.Minimum, Math.Min(vScrollBar1.Maximum - (vScrollBar1.Height - minDeltaY), vScrollBar1.Value - delta));
			if (Value == vScrollBar1.Value)
				return;
			vScrollBar1.Value = Value;
			this.Invalidate();
		}
		/// <summary>
		/// Raised with null arguments after a save or a delete has updated the offer.
		/// </summary>
		public event System.EventHandler PositionChanged;
	}
}
