/*
 * Draws an order's line items as a scrollable, owner-drawn table below a fixed 20-pixel header,
 * and edits them through a single PanelPositionsZeile that is added as a child control when
 * editing starts and removed when it ends. Setting Auftrag loads the item views, and
 * CalculateItemHeights measures each row's wrapped description to get a height per row. OnPaint,
 * OnMouseDown and BeginEdit all walk those heights from the scroll offset to map rows to pixel
 * positions. OnResize sets the column widths that the heights depend on and passes them to the
 * panel. Save_Click and Delete_Click change the order's position list, persist it with Update,
 * rebuild the views and raise PositionChanged.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using DAL.Common;
using DAL.Common.DBAL;
using DAL.Common.Forms;
using DAL.Konstante;
using DAL.Firmendaten;
using DAL.Stammdaten;
using DAL.Kontakt;
using DAL.Artikel;
using DAL.Textbaustein;
using DAL.Auftrag;

namespace DAL.Auftrag.Forms {

	/// <summary>
	/// Übersicht und Eingabefeld für die Positionszeilen einer Auftragskopfzeile.
	/// </summary>
	/// <remarks>
	/// Positionszeilen beinhalten die einzelnen Artikel und Textbausteine eines Auftrags. Sie können hier angelegt, 
	/// bearbeitet und gelöscht werden.
	/// </remarks>
	public class PositionszeilenOverviewEx : System.Windows.Forms.UserControl {
		private VScrollBar vScrollBar1;

		private DAL.Firmendaten.FirmenDaten _Firmendaten;

		/// <summary>
		/// Pixel widths of the seven columns: position number, article number, description,
		/// quantity, unit, price and amount. OnResize sets them, and header, rows, height measuring
		/// and the editing panel all use them.
		/// </summary>
		int[] ColumnWidths = new int[7];

		/// <summary>
		/// Pixel height of each row, parallel to _Positionszeilen. It stays null until the first
		/// measurement, and OnPaint measures again if the lengths differ.
		/// </summary>
		float[] ItemHeights = null;

		MenuItem MenuItemNew;
		MenuItem MenuItemSave;
		MenuItem MenuItemCancel;		

		AuftragKopfzeile _Auftrag = null;
		/// <summary>
		/// Display views of the order's positions, rebuilt after each load, save or delete; null
		/// when no order or an empty order is shown.
		/// </summary>
		PositionszeileItemView[] _Positionszeilen = null;
		/// <summary>
		/// Index of the highlighted row; -1 means no row, as set by a click below the last row.
		/// </summary>
		int _SelectedIndex = 0;
		Font drawFont = new Font("Arial", 8);
		Font drawFontBold = new Font("Arial", 8, FontStyle.Bold);
		StringFormat sfRight = new StringFormat();
		private System.ComponentModel.Container components = null;

		bool _BigFont = false;

		/// <summary>
		/// One editing panel, reused for new and existing positions; it is visible only while it is
		/// contained in Controls.
		/// </summary>
		PanelPositionsZeile positionszeileEdit = new PanelPositionsZeile();

		/// <summary>
		/// Orders positions ascending by Positionsnummer using the default comparer. Save_Click
		/// sorts with it so that the last list element carries the highest number, which BeginEdit
		/// uses to number a new line.
		/// </summary>
		class PositionszeilenSorter : IComparer {
			public int Compare(object x, object y) {
				return Comparer.Default.Compare(
					((PositionszeileItem)x).Positionsnummer,
					((PositionszeileItem)y).Positionsnummer);
			}
		}
		
		/// <summary>
		/// Eine neue Instanz der Klasse PositionszeilenOverview wird erzeugt. Sie ist das Eingabefeld für die Positionszeilen einer Auftragskopfzeile.
		/// </summary>
		public PositionszeilenOverviewEx() {
			// Dieser Aufruf ist f?r den Windows.Forms-Designer erforderlich.
			InitializeComponent();

			sfRight.Alignment = StringAlignment.Far;

			// The items are created once here and placed into a fresh context menu on every
			// OnEnter, giving F2 for new, F6 for save and F7 for delete.
			MenuItemNew = new MenuItem("Neue Positionszeile", new EventHandler(New_Position), Shortcut.F2);
			MenuItemSave = new MenuItem("Positionszeile speichern", new EventHandler(Save_Click), Shortcut.F6);
			MenuItemCancel = new MenuItem("Positionszeile löschen", new EventHandler(Delete_Click), Shortcut.F7);
		}

		/// <summary> 
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode f?r die Designerunterst?tzung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor ge?ndert werden.
		/// </summary>
		private void InitializeComponent()
		{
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
			// PositionszeilenOverview
			// 
			this.BackColor = System.Drawing.SystemColors.Info;
			this.Controls.Add(this.vScrollBar1);
			this.Name = "PositionszeilenOverview";
			this.Size = new System.Drawing.Size(504, 256);
			this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.vScrollBar1_MouseWheel);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Setzen Sie diese Eigenschaft, um den elektronischen Auftrag anzuzeigen, dessen Positionszeilen in der
		/// Übersicht angezeigt werden sollen.
		/// </summary>
		public AuftragKopfzeile Auftrag {
			set {
				// The scroll position is reset only when a different order is assigned, so
				// assigning the same order again keeps the view where it was.
				if(_Auftrag != value) vScrollBar1.Value = 0;
				_Auftrag = value;
				
				if(_Auftrag != null && !_Auftrag.Empty) {
					// Views are rebuilt even for the same order, so changes made to its list
					// elsewhere appear after the assignment.
					_Positionszeilen = _Auftrag.PositionszeileItemViewList(false);
				} else _Positionszeilen = null;
				// Heights must be current before repainting, because painting and mouse hit
				// testing both read them.
				CalculateItemHeights();
				Invalidate();
			}
		}

		/// <summary>
		/// Setzen Sie diese Eigenschaft, um bei Aufträgen mit variablen Projektschaltern zu arbeiten.
		/// </summary>
		public FirmenDaten Firmendaten {
			set {
				_Firmendaten = value;
			}
		}

		/// <summary>
		/// Hiermit kann eine Position in der Liste ausgewählt oder der Index der derzeit ausgewählten Position gelesen werden.
		/// </summary>
		public int SelectedIndex {
			get {
				return _SelectedIndex;
			}
			set {
				if(_SelectedIndex == value) return;				
				_SelectedIndex = value;
				Invalidate();				
			}
		}

		/// <summary>
		/// Hier wird die Anzeige aller Elemente der Positionszeilen gezeichnet.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) {
			if(_Positionszeilen != null) {
				// Rows start below the 20-pixel header and move up by the scroll value; with a
				// scroll value of 30 the first row begins at y = -10.
				float y = 20 - vScrollBar1.Value;
				int i = 0;
				if(ItemHeights == null || _Positionszeilen.Length != ItemHeights.Length) CalculateItemHeights();

				// Drawing stops at the first row that starts below the bottom edge. Rows lying
				// entirely above the top are skipped but still advance y.
				while(y < Height && i < _Positionszeilen.Length) {
					if(y + ItemHeights[i] > 0) DrawItem(i, y, e.Graphics);
					y += ItemHeights[i];
					++i;
				}
			}
			// The header is drawn after the rows, so its filled strip covers rows that are
			// scrolled underneath it.
			DrawHeader(e.Graphics);
			base.OnPaint (e);
		}

		/// <summary>
		/// Column offsets here must match DrawItem, including the 5-pixel gap after the
		/// article-number column. Header text turns gray while the control is disabled.
		/// </summary>
		void DrawHeader(Graphics g) {
			Brush defBrush = Enabled ? Brushes.Black : Brushes.Gray;
			Rectangle rctFill = new Rectangle(0, 0, Width, 20);
			g.FillRectangle(SystemBrushes.Info, rctFill);

			RectangleF rctText = new RectangleF(0, 0, ColumnWidths[0], 16);
			g.DrawString("Pos.", drawFontBold, defBrush, rctText, sfRight);
			rctText.X += ColumnWidths[0];
			rctText.Width = ColumnWidths[1];
			g.DrawString("Art.Nr", drawFontBold, defBrush, rctText, sfRight);
			rctText.X += ColumnWidths[1] + 5;
			rctText.Width = ColumnWidths[2];
			g.DrawString("Artikelbezeichnung", drawFontBold, defBrush, rctText);
			rctText.X += ColumnWidths[2];
			rctText.Width = ColumnWidths[3];
			g.DrawString("Menge", drawFontBold, defBrush, rctText, sfRight);
			rctText.X += ColumnWidths[3];
			rctText.Width = ColumnWidths[4];
			// The unit column has no caption.
			g.DrawString("", drawFontBold, defBrush, rctText, sfRight);
			rctText.X += ColumnWidths[4];
			rctText.Width = ColumnWidths[5];
			g.DrawString("Preis", drawFontBold, defBrush, rctText, sfRight);
			rctText.X += ColumnWidths[5];
			rctText.Width = ColumnWidths[6];
			g.DrawString("Betrag", drawFontBold, defBrush, rctText, sfRight);
		}

		void DrawItem(int index, float y, Graphics g) {
			Brush defBrush = Enabled ? Brushes.Black : Brushes.Gray;

			if(index == SelectedIndex) {
				RectangleF rctFill = new RectangleF(0, y, Width, ItemHeights[index]);
				g.FillRectangle(SystemBrushes.Highlight, rctFill);
				// Text of the selected row is drawn in the highlight text colour over the
				// full-width highlight fill.
				defBrush = SystemBrushes.HighlightText;
			}
			PositionszeileItemView item = _Positionszeilen[index];
			RectangleF rctText = new RectangleF(0, y, ColumnWidths[0], 16);
			g.DrawString(item.Positionsnummer.ToString(), Font, defBrush, rctText, sfRight);
			rctText.X += ColumnWidths[0];
			rctText.Width = ColumnWidths[1];
			g.DrawString(item.Artikelnummer, Font, defBrush, rctText, sfRight);
			rctText.X += ColumnWidths[1] + 5;
			rctText.Width = ColumnWidths[2];
			// The description cell gets the whole row height so wrapped text fits, and the height
			// goes back to 16 for the single-line cells after it.
			rctText.Height = ItemHeights[index];
			g.DrawString(item.Text, Font, defBrush, rctText);
			rctText.Height = 16;
			if(item.Sonderrabatt != 0 || item.Konditionenrabatt != 0) {
				// The discount note sits in the last Font.Height pixels of the row, the space
				// CalculateItemHeights added for it. A 40-pixel row with a 13-pixel font puts it
				// at y + 27, and Y is restored afterwards.
				rctText.Y += ItemHeights[index] - Font.Height;
				g.DrawString("(Konditionenrabatt: " + item.Konditionenrabatt + "% / Sonderrabatt " + item.Sonderrabatt + "%)", Font, defBrush, rctText);
				rctText.Y -= ItemHeights[index] - Font.Height;
			}
			rctText.X += ColumnWidths[2];
			rctText.Width = ColumnWidths[3];
			g.DrawString(item.Bestellmenge, Font, defBrush, rctText, sfRight);
			rctText.X += ColumnWidths[3];
			rctText.Width = ColumnWidths[4];
			g.DrawString(item.Mengeneinheit, Font, defBrush, rctText, sfRight);
			rctText.X += ColumnWidths[4];
			rctText.Width = ColumnWidths[5];
			g.DrawString(item.Preis, Font, defBrush, rctText, sfRight);
			rctText.X += ColumnWidths[5];
			rctText.Width = ColumnWidths[6];
			g.DrawString(item.Positionswert, Font, defBrush, rctText, sfRight);
		}

		/// <summary>
		/// Das Eingabefeld-Control wird in Abhängigkeit von der Enabled-Eigenschaft neu gezeichnet.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnEnabledChanged(EventArgs e) {			
			Invalidate();			
			base.OnEnabledChanged (e);
		}

		/// <summary>
		/// Verwendet eine Schrift in den Positionszeilen mit der Größe 8 (false) oder 12 (true).
		/// </summary>
		public bool BigFont {
			get {
				return _BigFont;
			}
			set {
				_BigFont = value;
				// Only the row font changes; the header keeps drawFontBold. OnResize is called so
				// column widths and row heights are measured again for the new font size.
				Font = new Font("Arial", value ? 12 : 8);
				OnResize(null);
				Invalidate();
			}
		}

		/// <summary>
		/// Bei jeder Größenänderung des Controls werden die Spaltenbreiten daran angepasst.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(EventArgs e) {
			base.OnResize (e);

			// Reserves room for the fixed columns plus the 5-pixel gap. Small font:
			// 50+70+50+50+50+70+5 = 345, within 350. Big font: 70+70+70+70+70+90+5 = 445, within
			// 450. At width 504 with a 17-pixel scrollbar, the small-font description column is
			// 504-17-350 = 137 pixels.
			int addWidth = _BigFont ? 450 : 350;

			ColumnWidths[0] = 50 + (_BigFont ? 20 : 0);
			ColumnWidths[1] = 70;
			ColumnWidths[2] = Width - vScrollBar1.Width - addWidth;
			ColumnWidths[3] = 50 + (_BigFont ? 20 : 0);
			ColumnWidths[4] = 50 + (_BigFont ? 20 : 0);
			ColumnWidths[5] = 50 + (_BigFont ? 20 : 0);
			ColumnWidths[6] = 70 + (_BigFont ? 20 : 0);

			// This must come after the widths are set, because row heights depend on the
			// description width. The scroll range becomes the total content height, one page is
			// the visible area below the header, and every resize scrolls back to the top.
			int count = CalculateItemHeights();
			vScrollBar1.Minimum = 0;
			vScrollBar1.LargeChange = Math.Max(0, Height - 20);
			vScrollBar1.Maximum = count;
			vScrollBar1.Value = 0;

			positionszeileEdit.Width = Width;
			// Gives the panel the control's width and the column widths so its fields can line up
			// with the table columns.
			positionszeileEdit.ColumnsWidths = ColumnWidths;
		}

		/// <summary>
		/// Beinhaltet alle Aktionen, die ausgeführt werden sollen, wenn der Benutzer die Maustaste drückt.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown (e);

			// Uses the same row walk as OnPaint. A click below the last row leaves -1, which
			// clears the highlight.
			float y = 20 - vScrollBar1.Value;
			int newSelectedIndex = -1;
			int itemCount = _Positionszeilen != null ? _Positionszeilen.Length : 0;
			for(int i = 0; i < itemCount; ++i) {
				if(e.Y >= y && e.Y <= y + ItemHeights[i]) {
					newSelectedIndex = i;
					break;
				}
				y += ItemHeights[i];
			}

			if(newSelectedIndex != SelectedIndex) {
				SelectedIndex = newSelectedIndex;
				Invalidate();
			}
		}

		/// <summary>
		/// Beinhaltet alle Aktionen, die ausgeführt werden sollen, wenn der Benutzer eine Doppelklick macht.
		/// </summary>
		protected override void OnDoubleClick(EventArgs e) {
			// Editing by double-click only starts when a row is selected.
			if(_SelectedIndex != -1)
				BeginEdit(false);
			base.OnDoubleClick (e);
		}
		
		/// <summary>
		/// Beinhaltet alle Aktionen, die ausgeführt werden sollen, wenn der Benutzer in den Positionszeilen arbeitet.
		/// </summary>
		protected override void OnEnter(EventArgs e) {
			// The context menu is rebuilt every time the control receives focus.
			SortedContextMenu cm = new SortedContextMenu(Parent);
			cm.AddMenuItem(MenuItemNew);
			cm.AddMenuItem(MenuItemSave);
			cm.AddMenuItem(MenuItemCancel);
			ContextMenu = cm.CreateContextMenu();			 
			base.OnEnter (e);
		}

		/// <summary>
		/// Hier wird eine neue Position im Auftrag angelegt.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void New_Position(object sender, EventArgs e) {
			BeginEdit(true);
		}

		/// <summary>
		/// Hier wird eine Position im Auftrag gespeichert.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void Save_Click(object sender, EventArgs e) {
			// Rejects a number already used by another line. The line being edited is excluded by
			// reference, so saving it with its own unchanged number passes.
			int newPositionsnummer = positionszeileEdit.Positionsnummer;
			foreach(PositionszeileItem zeile in _Auftrag.PositionszeileList) {
				if(zeile.Positionsnummer == newPositionsnummer && zeile != positionszeileEdit.Positionszeile) {
					MessageBox.Show(this, "Es existiert bereits eine Positionszeile mit der Nummer " + newPositionsnummer.ToString() + "!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
			}

			// Article lines need an article and text lines need a text block before anything is
			// created.
			if(positionszeileEdit.Artikel == ArtikelItemView.KeinArtikel && positionszeileEdit.PositionsTyp == PositionszeilenTyp.Artikel) {
				MessageBox.Show(this, "Kein Artikel eingegeben!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			} else if(positionszeileEdit.TextbausteinView == null && positionszeileEdit.PositionsTyp == PositionszeilenTyp.Textzeile) {
				MessageBox.Show(this, "Kein Textbaustein eingegeben!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

            KopfzeileItem auftragKopfzeileItem = ((KopfzeileItem)_Auftrag);
            
            // The customer contact is loaded from the order header's customer number and passed to
            // NewPosition.
            Kontakt.Kontakt kuAnsprechpartner = new Kontakt.Kontakt(_Firmendaten);
			kuAnsprechpartner.Refresh(auftragKopfzeileItem.Kunde.Nummer, FetchDirection.Relative);
			// Eine Positionszeile im Auftrag erzeugen.
			PositionszeileItem newItem;
			double bestellmenge = positionszeileEdit.Menge;
			// A new item is created even when an existing line is edited; the old item is replaced
			// in the list further down.
			if(positionszeileEdit.PositionsTyp != PositionszeilenTyp.Textzeile) {
				if(positionszeileEdit.Artikel == null) return;
				Artikel.Artikel artikel = new Artikel.Artikel(_Firmendaten);
				artikel.Refresh(positionszeileEdit.Artikel);
				newItem = _Auftrag.NewPosition(newPositionsnummer, kuAnsprechpartner, artikel, _Firmendaten, DateTime.Now, _Auftrag.KopfzeileItem.Preisliste);

				// When this project switch contains "FLIESEN", the quantity is rounded to whole
				// packages of Verpackungsmenge. Package sizes of 0 or 1 leave it unchanged.
				if((artikel != null) && (_Firmendaten.Projektschalter(ProjektschalterID.TRASPED_FURNIER_SERVICE).IndexOf("FLIESEN") != -1)) {
					double pack = artikel.Verpackungsmenge;
					if(pack != 0 && pack != 1) {
						bestellmenge /= pack;

						// Rounds away from zero for both signs. With package 1.44, two decimals
						// and quantity 10, the quotient is 6.944 → 6.94 > 6, so 7 packages →
						// 10.08. Quantity -10 gives -10.08. Quantity 2.88 gives exactly 2
						// packages, so the entered quantity is kept.
						if(bestellmenge < 0) {
							// Abrunden
							if(Math.Round(bestellmenge, newItem.Nachkommastellen) < Math.Truncate(bestellmenge)) {
								bestellmenge = Math.Truncate(bestellmenge) - 1;
								bestellmenge = Math.Round(bestellmenge * pack, newItem.Nachkommastellen);
							} else {
								bestellmenge = Math.Round(positionszeileEdit.Menge, newItem.Nachkommastellen);
							}
						} else {
							// Aufrunden
							if(Math.Round(bestellmenge, newItem.Nachkommastellen) > Math.Truncate(bestellmenge)) {
								bestellmenge = Math.Truncate(bestellmenge) + 1;
								bestellmenge = Math.Round(bestellmenge * pack, newItem.Nachkommastellen);
							} else {
								bestellmenge = Math.Round(positionszeileEdit.Menge, newItem.Nachkommastellen);
							}
						}
					}
				}
			} else {
				// Text lines are built from the text block's ID and take no price list.
				Textbaustein.Textbaustein textbaustein = new Textbaustein.Textbaustein(_Firmendaten);
				textbaustein.Refresh(positionszeileEdit.TextbausteinView.ID);
				newItem = _Auftrag.NewPosition(newPositionsnummer, kuAnsprechpartner, textbaustein, _Firmendaten, DateTime.Now);
			}
			// Preis, Beschreibung, Andene Eigenschaten uebergeben und initialisieren.
			newItem.Text = positionszeileEdit.Bezeichnung;
			newItem.Bestellmenge = bestellmenge;
			newItem.VerrechnungsmengeEinheit = positionszeileEdit.Mengeneinheit;
			newItem.Preis = positionszeileEdit.Preis;

			// An edited line keeps its discounts, which the panel does not change here; a new line
			// starts with none.
			if(positionszeileEdit.Positionszeile != null) {
				newItem.Konditionenrabatt = positionszeileEdit.Positionszeile.Konditionenrabatt;
				newItem.Sonderrabatt = positionszeileEdit.Positionszeile.Sonderrabatt;
			} else {
				newItem.Konditionenrabatt = 0;
				newItem.Sonderrabatt = 0;
			}
			// Wurde eine vorhandene Position editiert, so wird diese in der Collection ersetzt
			// ansonsten wird das Item unten in die Liste eingefuegt.
			if(positionszeileEdit.Positionszeile != null) {
				// Replacing the item at its old index keeps the other lines in place before
				// sorting.
				int posIndex = _Auftrag.PositionszeileList.IndexOf(positionszeileEdit.Positionszeile);
				_Auftrag.PositionszeileList[posIndex] = newItem;
			} else _Auftrag.PositionszeileList.Add(newItem);

			Controls.Remove(positionszeileEdit);
			// Auftrag in der Datenbank aktualisieren.
			// Und die Instanz listener ueber eine Aenderung informieren
			// wegen der Bestellmenge und des Preis (Gesamtnettwert)
			_Auftrag.PositionszeileList.Sort(new PositionszeilenSorter());
			_Positionszeilen = _Auftrag.PositionszeileItemViewList(false);
			_Auftrag.Update();
			CalculateItemHeights();
					
			_SelectedIndex = _Auftrag.PositionszeileList.IndexOf(newItem);
			Invalidate();

			// Listeners are notified with null event data.
			if(PositionChanged != null) PositionChanged(this, null);
			// After a new line is saved, the editor reopens for the next one, below the saved line
			// and numbered 10 higher than the last.
			if(positionszeileEdit.Positionszeile == null) BeginEdit(true);

			Focus();
		}

		/// <summary>
		/// Hier wird eine Position im Auftrag gelöscht.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void Delete_Click(object sender, EventArgs e) {
			// Asks for confirmation, with No as the default button.
			DialogResult result = MessageBox.Show(null, "Position tatsächlich löschen?", "Sicherheitsabfrage", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			if(result == DialogResult.No) return;

			// Falls noch eine Editoperation im Gange ist, wird diese ggf. abgebrochen
			if(positionszeileEdit.Parent == this) {
				Controls.Remove(positionszeileEdit);
				if(positionszeileEdit.Positionszeile == null) return;
			}

			if(_SelectedIndex == -1) return;

			// The selected row index is used directly as the list index.
			_Auftrag.PositionszeileList.RemoveAt(_SelectedIndex);
			_Auftrag.Update();
			// Deleting the last row moves the selection to the new last row; an emptied list gives
			// -1.
			if(_Auftrag.PositionszeileList.Count <= _SelectedIndex) _SelectedIndex = _Auftrag.PositionszeileList.Count - 1;
			_Positionszeilen = _Auftrag.PositionszeileItemViewList(false);
			CalculateItemHeights();
			Invalidate();

			if(PositionChanged != null) PositionChanged(this, null);
		}

		/// <summary>
		/// Places the panel over the selected row, or just below it for a new line, by adding the
		/// heights of the rows before it to the scrolled start. With heights 16 and 32, scroll 0
		/// and row 1 selected: top 36 for editing, 68 for a new line.
		/// </summary>
		void BeginEdit(bool newPositionszeile) {
			float newTop = 20 - vScrollBar1.Value;
			// No selection, or an index past the end, falls back to the last row; an empty list
			// gives -1 and the panel starts under the header.
			if(_SelectedIndex == -1 || _SelectedIndex >= ItemHeights.Length)
				_SelectedIndex = ItemHeights.Length - 1;

			if(_SelectedIndex != -1) {
				if(ItemHeights.Length != 0) {
					for(int i = 0; i < _SelectedIndex; ++i)
						newTop += ItemHeights[i];

					if(newPositionszeile && _SelectedIndex < ItemHeights.Length)
						newTop += ItemHeights[_SelectedIndex];
				}
			}
			positionszeileEdit.Top = (int)newTop;

			// New lines get a 50-pixel panel. An edited line gets its row height, kept between 50
			// and the visible height below the header.
			if(newPositionszeile) positionszeileEdit.Height = 50;
			else {
				if(_SelectedIndex != -1) positionszeileEdit.Height = (int)ItemHeights[_SelectedIndex];
				if(positionszeileEdit.Height < 50) positionszeileEdit.Height = 50;
				if(positionszeileEdit.Height > Height - 20) positionszeileEdit.Height = Height - 20;
			}

			// Keeps the panel from extending past the control's bottom edge.
			if(positionszeileEdit.Bottom > Height) positionszeileEdit.Top = Height - positionszeileEdit.Height;

			positionszeileEdit.Firmendaten = _Firmendaten;
			if(newPositionszeile) {
				// A new-line panel pushed to the bottom edge extends the scroll range by its
				// height and sets a new scroll value.
				if(positionszeileEdit.Bottom == Height) {
					vScrollBar1.Maximum += positionszeileEdit.Height;
					vScrollBar1.Value = vScrollBar1.Maximum - Height + positionszeileEdit.Height;
				}
				positionszeileEdit.Positionszeile = null;
				// Positions are numbered in steps of 10, starting at 10.
				if(_Auftrag.PositionszeileList.Count == 0) positionszeileEdit.Positionsnummer = 10;
				else positionszeileEdit.Positionsnummer = ((PositionszeileItem)_Auftrag.PositionszeileList[_Auftrag.PositionszeileList.Count - 1]).Positionsnummer + 10;
			} else positionszeileEdit.Positionszeile = (PositionszeileItem)_Auftrag.PositionszeileList[_SelectedIndex];
			Controls.Add(positionszeileEdit);
			
			positionszeileEdit.Select();
		}

		/// <summary>
		/// Aufruf der Methode, die das Editierfeld der Positionszeilen schließt.
		/// </summary>
		public void EndEdit() {
			// Closes the editor without saving.
			Controls.Remove(positionszeileEdit);
		}

		/// <summary>
		/// Measures each description wrapped to the description column width, adds one font line
		/// when a discount note is shown, and enforces a 16-pixel minimum. Returns the summed
		/// height truncated to int, and also sets the scroll maximum and small step. A null list
		/// returns 0 and leaves the existing heights untouched.
		/// </summary>
		int CalculateItemHeights() {
			if(_Positionszeilen == null)
				return 0;

			ItemHeights = new float[_Positionszeilen.Length];
			Graphics g = CreateGraphics();
			float count = 0;
			for(int i = 0; i < _Positionszeilen.Length; ++i) {
				ItemHeights[i] = g.MeasureString(_Positionszeilen[i].Text, Font, ColumnWidths[2]).Height;
				if(_Positionszeilen[i].Sonderrabatt != 0 || _Positionszeilen[i].Konditionenrabatt != 0)
					ItemHeights[i] += Font.Height;
				if(ItemHeights[i] < 16) ItemHeights[i] = 16;
				count += ItemHeights[i];
			}
			vScrollBar1.Maximum = (int)count;
			vScrollBar1.SmallChange = Math.Max(16, Font.Height);
			return (int)count;
		}

		#region Elementereignisse
		private void vScrollBar1_Scroll(object sender, ScrollEventArgs e) {
			// Repaints only when the scroll position actually changed.
			if(e.NewValue != e.OldValue)
				Invalidate();
		}

		private void vScrollBar1_MouseWheel(object sender, MouseEventArgs e) {
            // One wheel notch (Delta 120) scrolls by one line unit of at least 16 pixels, and a
            // positive delta scrolls up. Integer division means a Delta of 60 scrolls nothing.
            // Delta -240 with a 13-pixel font moves down by 32, limited to the range between
            // Minimum and Maximum minus the bar height plus one unit.
            int majorUnit = Math.Max(16, Font.Height);
            int amount = e.Delta / 120 * majorUnit;
            int value = Math.Max(vScrollBar1.Minimum, Math.Min(vScrollBar1.Maximum - vScrollBar1.Height + majorUnit, vScrollBar1.Value - amount));
			if(value != vScrollBar1.Value) {
				vScrollBar1.Value = value;
				Invalidate();
			}
		}
		#endregion

		/// <summary>
		/// Das Ereigins, welches bei Änderung der Position ausgelöst wird.
		/// </summary>
		public event System.EventHandler PositionChanged;
	}
}
