using System;
using System.Drawing;
using System.Windows.Forms;

namespace Teslab.OwnerDataListView
{
	/// <summary>
	/// ListView in der Detailansicht, deren Zeilen nicht gespeichert, sondern beim Zeichnen
	/// mit GetItemText beim Besitzer (der Unterklasse) abgefragt werden (VirtualMode).
	/// Die Unterklasse legt die Spalten mit AddColumn an und setzt ItemCount.
	/// Tastatureingaben von Zeichen sammeln sich in Text (Suche über OnTextChanged).
	/// </summary>
	public class OwnerDataListView : ListView
	{
		#region Felder

		private int _CurrentColumn = 0;
		private Color _BkColor = Color.Empty;
		private DateTime _LetzteTaste = DateTime.MinValue;

		#endregion

		#region Konstruktor

		public OwnerDataListView()
		{
			View = View.Details;
			VirtualMode = true;
			FullRowSelect = true;
			MultiSelect = false;
			HideSelection = false;
		}

		#endregion

		#region Eigenschaften

		/// <summary>
		/// Anzahl der Zeilen.
		/// </summary>
		public int ItemCount
		{
			get { return VirtualListSize; }
			set
			{
				if (value < 0)
					value = 0;
				if (SelectedItem >= value)
					SelectedIndices.Clear();
				VirtualListSize = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Index der gewählten Zeile, -1 wenn keine gewählt ist.
		/// </summary>
		public int SelectedItem
		{
			get
			{
				if (SelectedIndices.Count == 0)
					return -1;
				return SelectedIndices[0];
			}
			set
			{
				if (value == SelectedItem)
					return;
				SelectedIndices.Clear();
				if (value < 0 || value >= VirtualListSize)
					return;
				SelectedIndices.Add(value);
				if (IsHandleCreated)
				{
					FocusedItem = Items[value];
					EnsureVisible(value);
				}
			}
		}

		/// <summary>
		/// Hintergrundfarbe der Liste; wie beim Windows-ListView zählt der Alphawert nicht.
		/// </summary>
		public Color BkColor
		{
			get { return _BkColor; }
			set
			{
				_BkColor = value;
				if (!value.IsEmpty)
					BackColor = Color.FromArgb(value.R, value.G, value.B);
			}
		}

		/// <summary>
		/// Bilder für die erste Spalte (GetItemText liefert den Bildindex).
		/// </summary>
		public ImageList ImageList
		{
			get { return SmallImageList; }
			set { SmallImageList = value; }
		}

		/// <summary>
		/// Spalte, deren Kopf zuletzt angeklickt wurde.
		/// </summary>
		protected int CurrentColumn
		{
			get { return _CurrentColumn; }
		}

		#endregion

		#region Spalten und Zeilen

		protected void AddColumn(string Name, int Width)
		{
			AddColumn(Name, Width, HorizontalAlignment.Left);
		}

		protected void AddColumn(string Name, int Width, HorizontalAlignment Alignment)
		{
			Columns.Add(Name, Width, Alignment);
		}

		/// <summary>
		/// Liefert die Texte der Spalten und den Bildindex (-1: kein Bild) der Zeile iItem.
		/// </summary>
		public virtual void GetItemText(uint iItem, out string[] Texts, out int Image)
		{
			Texts = null;
			Image = -1;
		}

		/// <summary>
		/// Wie GetItemText, dazu ob die Zeile aktiv (false: grau) dargestellt wird.
		/// </summary>
		public virtual void GetItemText(uint iItem, out string[] Texts, out int Image, out bool TextEnabled)
		{
			TextEnabled = true;
			GetItemText(iItem, out Texts, out Image);
		}

		protected override void OnRetrieveVirtualItem(RetrieveVirtualItemEventArgs e)
		{
			string[] texte = null;
			int bild = -1;
			bool aktiv = true;
			try
			{
				GetItemText((uint)e.ItemIndex, out texte, out bild, out aktiv);
			}
			catch (Exception)
			{
				texte = null;
			}

			int spalten = Math.Max(Columns.Count, 1);
			ListViewItem item = new ListViewItem(Spaltentext(texte, 0));
			for (int i = 1; i < spalten; i++)
				item.SubItems.Add(Spaltentext(texte, i));
			item.ImageIndex = bild;
			if (!aktiv)
				item.ForeColor = SystemColors.GrayText;
			e.Item = item;

			base.OnRetrieveVirtualItem(e);
		}

		private static string Spaltentext(string[] texte, int i)
		{
			if (texte == null || i >= texte.Length || texte[i] == null)
				return "";
			return texte[i];
		}

		#endregion

		#region Ereignisse

		public event EventHandler LButtonDblClick;

		/// <summary>
		/// Doppelklick mit der linken Maustaste.
		/// </summary>
		protected virtual void OnLButtonDblClick()
		{
			if (LButtonDblClick != null)
				LButtonDblClick(this, EventArgs.Empty);
		}

		/// <summary>
		/// Ein Spaltenkopf wurde angeklickt (CurrentColumn ist gesetzt).
		/// </summary>
		protected virtual void OnColumnClick()
		{
			Invalidate();
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			if (e.Button == MouseButtons.Left)
				OnLButtonDblClick();
		}

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			_CurrentColumn = e.Column;
			OnColumnClick();
			base.OnColumnClick(e);
		}

		/// <summary>
		/// Getippte Zeichen werden zu Text (Suchtext) gesammelt; nach einer Sekunde Pause beginnt ein neuer.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.Handled || Char.IsControl(e.KeyChar))
				return;
			if (DateTime.Now - _LetzteTaste > TimeSpan.FromSeconds(1))
				Text = e.KeyChar.ToString();
			else
				Text = Text + e.KeyChar;
			_LetzteTaste = DateTime.Now;
			e.Handled = true;
		}

		#endregion
	}
}
