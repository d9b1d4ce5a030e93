using System;
using System.Windows.Forms;
using DAL.Artikel.DBAL;
using DAL.Common.Forms;

namespace DAL.Artikel.Forms
{
	/// <summary>
	/// Eingabefeld für einen Artikel: zeigt die Spalte der Suchspalte (Artikelnummer, Matchcode,
	/// Bezeichnung) des Artikels. Mit Return wird der eingegebene Text in der Artikelliste gesucht;
	/// ist er dort nicht (genau), öffnet sich die Artikelauswahl an der Stelle (F10: Suchen).
	/// AllowNewArtikelnummer lässt eine Eingabe stehen, zu der es keinen Artikel gibt (Von-Bis-Grenzen).
	/// Ein gewählter Artikel meldet ArtikelChanged; das Setzen von ArtikelItemView meldet nichts.
	/// </summary>
	public class TextBoxArtikel : System.Windows.Forms.TextBox
	{
		private System.Windows.Forms.MenuItem MenuItemSearch = null;
		private ArtikelItemView _ArtikelItemView = null;
		private ArtikelItemView _DefaultValue = null;
		private ArtikelViewList _ArtikelViewList = null;
		private ArtikelViewList _FilteredArtikelViewList = null;
		private ArtikelViewListSortColumns _SearchColumn = ArtikelViewListSortColumns.Artikelnummer;
		private bool _AllowNewArtikelnummer = false;
		private bool _SearchDialogVisible = false;

		public event EventHandler ArtikelChanged;

		public TextBoxArtikel()
		{
			MenuItemSearch = new System.Windows.Forms.MenuItem("Suchen", new System.EventHandler(SearchArtikel_Click), System.Windows.Forms.Shortcut.F10);
		}

		#region Eigenschaften
		public ArtikelItemView ArtikelItemView
		{
			get { return _ArtikelItemView; }
			set
			{
				_ArtikelItemView = value;
				Text = Anzeigetext(value);
			}
		}

		// Der Artikel für eine leere Eingabe
		public ArtikelItemView DefaultValue
		{
			get { return _DefaultValue; }
			set { _DefaultValue = value; }
		}

		// Die Liste, in der eine Eingabe gesucht wird
		public ArtikelViewList ArtikelViewList
		{
			get { return _ArtikelViewList; }
			set { _ArtikelViewList = value; }
		}

		// Die Liste der Artikelauswahl; ohne sie die ArtikelViewList
		public ArtikelViewList FilteredArtikelViewList
		{
			get { return _FilteredArtikelViewList; }
			set { _FilteredArtikelViewList = value; }
		}

		public ArtikelViewListSortColumns SearchColumn
		{
			get { return _SearchColumn; }
			set { _SearchColumn = value; }
		}

		public bool AllowNewArtikelnummer
		{
			get { return _AllowNewArtikelnummer; }
			set { _AllowNewArtikelnummer = value; }
		}

		public bool SearchDialogVisible
		{
			get { return _SearchDialogVisible; }
		}
		#endregion

		#region Suchen
		private string Spalte
		{
			get { return (string)ArtikelViewDataAdapter.ColumnNames[_SearchColumn]; }
		}

		private string Anzeigetext(ArtikelItemView Artikel)
		{
			if(Artikel == null)
				return "";
			switch(Spalte)
			{
				case "MatchCode":
					return Artikel.MatchCode;
				case "Bezeichnung":
					return Artikel.Bezeichnung;
				case "Artikelcode":
					return Artikel.Artikelcode;
				default:
					return Artikel.ArtikelnummerView;
			}
		}

		// Sucht den eingegebenen Text; false, wenn die Eingabe offen bleibt
		private bool Suchen()
		{
			if(Text == Anzeigetext(_ArtikelItemView))
				return true;
			if(Text.Trim() == "")
			{
				ArtikelItemView = _DefaultValue;
				FireArtikelChanged();
				return true;
			}
			if(_ArtikelViewList == null)
				return true;
			int Index = _ArtikelViewList.IndexOf(_SearchColumn, Text, true);
			if(Index != -1)
			{
				ArtikelItemView = (ArtikelItemView)_ArtikelViewList[Index];
				FireArtikelChanged();
				return true;
			}
			if(_AllowNewArtikelnummer)
			{
				_ArtikelItemView = _DefaultValue;
				return true;
			}
			SearchArtikel_Click(this, EventArgs.Empty);
			return false;
		}

		public void SearchArtikel_Click(object sender, System.EventArgs e)
		{
			ArtikelViewList Liste = _FilteredArtikelViewList != null ? _FilteredArtikelViewList : _ArtikelViewList;
			if(Liste == null)
				return;

			ArtikelSelectDialog ArtikelSelectDialog = new ArtikelSelectDialog();
			Liste.SortColumn = _SearchColumn;
			ArtikelSelectDialog.ArtikelViewList = Liste;
			int Index = Liste.IndexOf(_SearchColumn, Text, false);
			ArtikelSelectDialog.SelectedRow = Index < 0 ? 0 : Index;

			_SearchDialogVisible = true;
			ArtikelSelectDialog.ShowDialog();
			_SearchDialogVisible = false;

			ArtikelItemView Artikel = ArtikelSelectDialog.SelectedArtikelView;
			if(Artikel == null)
			{
				Text = Anzeigetext(_ArtikelItemView);
				return;
			}
			ArtikelItemView = Artikel;
			FireArtikelChanged();
		}

		private void FireArtikelChanged()
		{
			if(ArtikelChanged != null)
				ArtikelChanged(this, EventArgs.Empty);
		}
		#endregion

		protected override void OnGotFocus(System.EventArgs e)
		{
			SortedContextMenu ContextMenuEx = new SortedContextMenu(this.Parent);
			ContextMenuEx.AddMenuItem(MenuItemSearch);
			this.ContextMenu = ContextMenuEx.CreateContextMenu();
			base.OnGotFocus(e);
		}

		protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
		{
			if(keyData == System.Windows.Forms.Keys.Return)
			{
				if(!Suchen())
					return true;
			}
			else if(keyData == System.Windows.Forms.Keys.Escape)
				Text = Anzeigetext(_ArtikelItemView);
			return base.ProcessDialogKey(keyData);
		}
	}
}
