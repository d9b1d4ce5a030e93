/*
 * Keeps up to three article fields in step. The ArtikelChanged event of each TextBoxArtikel leads
 * to TextBox_ArtikelChanged, which stores the chosen article and pushes it into all fields through
 * Anzeigen before raising its own event. The setters pass a value to every field, while the
 * getters read it back from the Artikelnummer field alone.
 */
using System;
using System.Windows.Forms;

namespace DAL.Artikel.Forms
{
	/// <summary>
	/// Verbindet die Felder eines Artikels (Artikelnummer, Matchcode und Bezeichnung, die ein Label
	/// oder ein weiteres Artikelfeld ist): wird in einem Feld ein Artikel gewählt, zeigen alle ihn,
	/// und ArtikelChanged meldet ihn. Das Setzen von ArtikelView meldet nichts.
	/// </summary>
	public class JoinedArtikelTextBoxes
	{
		private readonly TextBoxArtikel _TextBoxArtikelnummer;
		private readonly TextBoxArtikel _TextBoxMatchcode;
		/// <summary>
		/// Either another TextBoxArtikel, which then shares the lists and events, or any control
		/// that only shows the Bezeichnung as text.
		/// </summary>
		private readonly Control _Bezeichnung;
		private ArtikelItemView _ArtikelView = null;

		public event EventHandler ArtikelChanged;

		public JoinedArtikelTextBoxes(TextBoxArtikel TextBoxArtikelnummer, TextBoxArtikel TextBoxMatchcode, Control Bezeichnung)
		{
			_TextBoxArtikelnummer = TextBoxArtikelnummer;
			_TextBoxMatchcode = TextBoxMatchcode;
			_Bezeichnung = Bezeichnung;
			_TextBoxArtikelnummer.ArtikelChanged += new EventHandler(TextBox_ArtikelChanged);
			_TextBoxMatchcode.ArtikelChanged += new EventHandler(TextBox_ArtikelChanged);
			if(_Bezeichnung is TextBoxArtikel)
				((TextBoxArtikel)_Bezeichnung).ArtikelChanged += new EventHandler(TextBox_ArtikelChanged);
		}

		public ArtikelItemView ArtikelView
		{
			get { return _ArtikelView; }
			set
			{
				_ArtikelView = value;
				Anzeigen();
			}
		}

		public ArtikelViewList ArtikelViewList
		{
			get { return _TextBoxArtikelnummer.ArtikelViewList; }
			set
			{
				_TextBoxArtikelnummer.ArtikelViewList = value;
				_TextBoxMatchcode.ArtikelViewList = value;
				if(_Bezeichnung is TextBoxArtikel)
					((TextBoxArtikel)_Bezeichnung).ArtikelViewList = value;
			}
		}

		public ArtikelViewList FilteredArtikelViewList
		{
			get { return _TextBoxArtikelnummer.FilteredArtikelViewList; }
			set
			{
				_TextBoxArtikelnummer.FilteredArtikelViewList = value;
				_TextBoxMatchcode.FilteredArtikelViewList = value;
				if(_Bezeichnung is TextBoxArtikel)
					((TextBoxArtikel)_Bezeichnung).FilteredArtikelViewList = value;
			}
		}

		public ArtikelItemView DefaultValue
		{
			// Read from the Artikelnummer field, but set on all fields so that each one falls back
			// to the same article on empty input.
			get { return _TextBoxArtikelnummer.DefaultValue; }
			set
			{
				_TextBoxArtikelnummer.DefaultValue = value;
				_TextBoxMatchcode.DefaultValue = value;
				if(_Bezeichnung is TextBoxArtikel)
					((TextBoxArtikel)_Bezeichnung).DefaultValue = value;
			}
		}

		public bool Enabled
		{
			get { return _TextBoxArtikelnummer.Enabled; }
			set
			{
				_TextBoxArtikelnummer.Enabled = value;
				_TextBoxMatchcode.Enabled = value;
				// Applies to the Bezeichnung control whatever its type.
				_Bezeichnung.Enabled = value;
			}
		}

		/// <summary>
		/// A plain control shows an empty text when no article is set.
		/// </summary>
		private void Anzeigen()
		{
			// Setting ArtikelItemView only changes the text and raises no ArtikelChanged, so this
			// cannot lead back into TextBox_ArtikelChanged.
			_TextBoxArtikelnummer.ArtikelItemView = _ArtikelView;
			_TextBoxMatchcode.ArtikelItemView = _ArtikelView;
			if(_Bezeichnung is TextBoxArtikel)
				((TextBoxArtikel)_Bezeichnung).ArtikelItemView = _ArtikelView;
			else
				_Bezeichnung.Text = _ArtikelView == null ? "" : _ArtikelView.Bezeichnung;
		}

		private void TextBox_ArtikelChanged(object sender, EventArgs e)
		{
			// The sender's article becomes the shared one. It may be null when an emptied field
			// falls back to a null DefaultValue.
			_ArtikelView = ((TextBoxArtikel)sender).ArtikelItemView;
			Anzeigen();
			if(ArtikelChanged != null)
				ArtikelChanged(this, EventArgs.Empty);
		}
	}
}
