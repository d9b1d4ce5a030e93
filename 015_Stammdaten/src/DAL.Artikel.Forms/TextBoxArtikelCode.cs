/*
 * Wraps a single text box for an article code and resolves the typed code against an article list
 * when Return is pressed. Suchen decides whether the input is kept, reset to DefaultValue, matched
 * to an article, left standing, or handed to SearchArtikel, which shows ArtikelSelectDialog sorted
 * by code. ArtikelChanged is raised only when an article is set by a match, by the dialog or by
 * empty input. The list comes from ArtikelViewList or, when that is null, is loaded once from
 * FirmenDaten.
 */
using System;
using System.Windows.Forms;
using DAL.Stammdaten;

namespace DAL.Artikel.Forms
{
	/// <summary>
	/// Eingabefeld für einen Artikel über seinen Artikelcode (Feld TextBoxArtikelCodeNormal).
	/// Mit Return wird der Code in der Artikelliste gesucht (ohne Liste in der Artikelliste der Firma);
	/// ist er dort nicht, öffnet sich die Artikelauswahl nach Artikelcode. AllowNewArtikelnummer lässt
	/// einen Code ohne Artikel stehen (Von-Bis-Grenzen). Ein gewählter Artikel meldet ArtikelChanged.
	/// </summary>
	public class TextBoxArtikelCode : System.Windows.Forms.UserControl
	{
		public System.Windows.Forms.TextBox TextBoxArtikelCodeNormal;

		private ArtikelItemView _ArtikelItemView = null;
		private ArtikelItemView _DefaultValue = null;
		private ArtikelViewList _ArtikelViewList = null;
		private ArtikelViewList _FilteredArtikelViewList = null;
		private FirmenStammdaten _FirmenDaten = null;
		private bool _AllowNewArtikelnummer = false;

		public event EventHandler ArtikelChanged;

		public TextBoxArtikelCode()
		{
			InitializeComponent();
		}

		#region Vom Komponenten-Designer generierter Code
		private void InitializeComponent()
		{
			this.TextBoxArtikelCodeNormal = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// TextBoxArtikelCodeNormal
			// 
			this.TextBoxArtikelCodeNormal.Dock = System.Windows.Forms.DockStyle.Top;
			this.TextBoxArtikelCodeNormal.Location = new System.Drawing.Point(0, 0);
			this.TextBoxArtikelCodeNormal.MaxLength = 20;
			this.TextBoxArtikelCodeNormal.Name = "TextBoxArtikelCodeNormal";
			this.TextBoxArtikelCodeNormal.Size = new System.Drawing.Size(234, 20);
			this.TextBoxArtikelCodeNormal.TabIndex = 0;
			this.TextBoxArtikelCodeNormal.Text = "";
			// 
			// TextBoxArtikelCode
			// 
			this.Controls.Add(this.TextBoxArtikelCodeNormal);
			this.Name = "TextBoxArtikelCode";
			this.Size = new System.Drawing.Size(234, 23);
			this.ResumeLayout(false);
		}
		#endregion

		#region Eigenschaften
		public ArtikelItemView ArtikelItemView
		{
			get { return _ArtikelItemView; }
			set
			{
				_ArtikelItemView = value;
				// The code is shown trimmed, so trailing blanks stored with the code never reach
				// the field.
				TextBoxArtikelCodeNormal.Text = value == null ? "" : value.Artikelcode.Trim();
			}
		}

		public ArtikelItemView DefaultValue
		{
			get { return _DefaultValue; }
			set { _DefaultValue = value; }
		}

		public ArtikelViewList ArtikelViewList
		{
			get { return _ArtikelViewList; }
			set { _ArtikelViewList = value; }
		}

		public ArtikelViewList FilteredArtikelViewList
		{
			get { return _FilteredArtikelViewList; }
			set { _FilteredArtikelViewList = value; }
		}

		public FirmenStammdaten FirmenDaten
		{
			get { return _FirmenDaten; }
			set { _FirmenDaten = value; }
		}

		public bool AllowNewArtikelnummer
		{
			get { return _AllowNewArtikelnummer; }
			set { _AllowNewArtikelnummer = value; }
		}

		// Setzt den Text, ohne einen Artikel zu suchen
		public string SetTextValue
		{
			// The stored article stays unchanged, so the next Return searches this text unless it
			// equals the current article's code.
			set { TextBoxArtikelCodeNormal.Text = value; }
		}
		#endregion

		#region Suchen
		private ArtikelViewList Liste
		{
			get
			{
				// Loaded on first use and kept in _ArtikelViewList, so a list set later through
				// ArtikelViewList replaces it.
				if(_ArtikelViewList == null && _FirmenDaten != null)
					_ArtikelViewList = _FirmenDaten.ArtikelViewList();
				return _ArtikelViewList;
			}
		}

		// Sucht den eingegebenen Code; false, wenn die Eingabe offen bleibt
		private bool Suchen()
		{
			string Code = TextBoxArtikelCodeNormal.Text.Trim();
			// Both sides are compared trimmed, so ' A12 ' typed for an article with code 'A12 '
			// counts as unchanged and raises nothing.
			if(_ArtikelItemView != null && Code == _ArtikelItemView.Artikelcode.Trim())
				return true;
			if(Code == "")
			{
				ArtikelItemView = _DefaultValue;
				FireArtikelChanged();
				return true;
			}
			if(Liste == null)
				return true;
			int Index = Liste.IndexOf(ArtikelViewListSortColumns.Artikelcode, Code, true);
			if(Index != -1)
			{
				ArtikelItemView = (ArtikelItemView)Liste[Index];
				FireArtikelChanged();
				return true;
			}
			// The code stays in the field while the article falls back to DefaultValue, and no
			// event is raised.
			if(_AllowNewArtikelnummer)
			{
				_ArtikelItemView = _DefaultValue;
				return true;
			}
			SearchArtikel(Code);
			return false;
		}

		private void SearchArtikel(string Code)
		{
			ArtikelViewList Auswahl = _FilteredArtikelViewList != null ? _FilteredArtikelViewList : Liste;

			ArtikelSelectDialog ArtikelSelectDialog = new ArtikelSelectDialog();
			// The sort is set on the list object itself, so the list stays sorted by code after
			// the dialog closes.
			Auswahl.SortColumn = ArtikelViewListSortColumns.Artikelcode;
			ArtikelSelectDialog.ArtikelViewList = Auswahl;
			int Index = Auswahl.IndexOf(ArtikelViewListSortColumns.Artikelcode, Code, false);
			// The lookup with false only positions the selection. When nothing is found, the
			// selection starts at the first row.
			ArtikelSelectDialog.SelectedRow = Index < 0 ? 0 : Index;
			ArtikelSelectDialog.ShowDialog();

			ArtikelItemView Artikel = ArtikelSelectDialog.SelectedArtikelView;
			if(Artikel == null)
			{
				// On cancel, the field is reset to the code of the current article.
				ArtikelItemView = _ArtikelItemView;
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

		protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
		{
			if(keyData == System.Windows.Forms.Keys.Return)
			{
				// Returning true while the input stays open consumes Return, so the key goes no
				// further in dialog-key processing.
				if(!Suchen())
					return true;
			}
			return base.ProcessDialogKey(keyData);
		}
	}
}
