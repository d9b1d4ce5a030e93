/*
 * Designer-only layout for editing a single order line, with no event handlers or logic of its
 * own. The top area holds the position number, a text-block combo, and article number and
 * matchcode lookups. A panel below holds quantity, price with a currency label, unit, and a
 * multiline description. A hidden free-text box and its label sit inside that panel. Because the
 * fields are protected, derived classes can read them and change what is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Tesla.DBAL;
using DAL.Common;
using DAL.Artikel;
using DAL.Artikel.Forms;
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Konstante;
using DAL.Konstante.Forms;
using DAL.Common.Forms;
using DAL.Mandant;
using DAL.Debitor;
using DAL.Adresse;
using DAL.Stammdaten.Forms;
using DAL.Textbaustein;
using DAL.Textbaustein.Forms;
using DAL.Auftragsart;

namespace DAL.Auftragsbearbeitung.Forms.Positionszeilen
{
	public class PositionszeilenEdit_Simmple : System.Windows.Forms.UserControl
	{
		protected Galtaza.DoubleTextBox.DoubleTextBox TextBoxBestellmenge;
		protected System.Windows.Forms.Label LabelBezeichnung;
		protected System.Windows.Forms.Label LabelBestellmenge;
		protected PreisTextBox TextBoxPreisPro1;
		protected ComboBoxKonstante ComboBoxMengeneinheit;
		protected System.Windows.Forms.Label LabelPreisPro1;
		protected TextBoxArtikel TextBoxBezeichnung;
		protected System.Windows.Forms.Label LabelMengeneinheit;

		protected System.Windows.Forms.Label LabelWährung;
		/// <summary>
		/// Starts hidden and sits at the quantity row's position with a 576x168 size, so showing it
		/// covers the quantity, price, unit and description fields.
		/// </summary>
		protected System.Windows.Forms.TextBox TextBoxIndividualtext;
		protected System.Windows.Forms.Label LabelIndividualtext;
		protected System.Windows.Forms.Label LabelPosition;
		protected TextBoxArtikel TextBoxArtikelMatchcode;
		protected Galtaza.DoubleTextBox.DoubleTextBox TextBoxPositionsnummer;
		protected System.Windows.Forms.Label LabelArtikelMatchcode;
		protected ComboBoxTextbaustein ComboBoxZusatztext;
		protected System.Windows.Forms.Label LabelTextbaustein;
		protected System.Windows.Forms.Label LabelArtikelnummer;
		protected TextBoxArtikel TextBoxArtikelnummer;
		protected System.Windows.Forms.Panel PanelPositionsdaten;
    private System.ComponentModel.Container components = null;

		public PositionszeilenEdit_Simmple()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here; the child controls are disposed by
			// base.Dispose through the Controls collection.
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
		private void InitializeComponent()
		{
      this.ComboBoxZusatztext = new DAL.Textbaustein.Forms.ComboBoxTextbaustein();
      this.PanelPositionsdaten = new System.Windows.Forms.Panel();
      this.TextBoxBestellmenge = new Galtaza.DoubleTextBox.DoubleTextBox();
      this.LabelBezeichnung = new System.Windows.Forms.Label();
      this.LabelBestellmenge = new System.Windows.Forms.Label();
      this.TextBoxPreisPro1 = new DAL.Common.Forms.PreisTextBox();
      this.ComboBoxMengeneinheit = new DAL.Konstante.Forms.ComboBoxKonstante();
      this.LabelPreisPro1 = new System.Windows.Forms.Label();
      this.TextBoxBezeichnung = new DAL.Artikel.Forms.TextBoxArtikel();
      this.LabelMengeneinheit = new System.Windows.Forms.Label();
      this.LabelWährung = new System.Windows.Forms.Label();
      this.TextBoxIndividualtext = new System.Windows.Forms.TextBox();
      this.LabelIndividualtext = new System.Windows.Forms.Label();
      this.LabelPosition = new System.Windows.Forms.Label();
      this.TextBoxArtikelMatchcode = new DAL.Artikel.Forms.TextBoxArtikel();
      this.TextBoxPositionsnummer = new Galtaza.DoubleTextBox.DoubleTextBox();
      this.LabelArtikelMatchcode = new System.Windows.Forms.Label();
      this.LabelTextbaustein = new System.Windows.Forms.Label();
      this.LabelArtikelnummer = new System.Windows.Forms.Label();
      this.TextBoxArtikelnummer = new DAL.Artikel.Forms.TextBoxArtikel();
      this.PanelPositionsdaten.SuspendLayout();
      this.SuspendLayout();
      // 
      // ComboBoxZusatztext
      // 
      this.ComboBoxZusatztext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
      this.ComboBoxZusatztext.Location = new System.Drawing.Point(128, 24);
      this.ComboBoxZusatztext.Name = "ComboBoxZusatztext";
      this.ComboBoxZusatztext.SelectedTextbaustein = null;
      this.ComboBoxZusatztext.Size = new System.Drawing.Size(576, 21);
      this.ComboBoxZusatztext.TabIndex = 66;
      this.ComboBoxZusatztext.Textbausteine = null;
      // 
      // PanelPositionsdaten
      // 
      this.PanelPositionsdaten.Controls.Add(this.TextBoxBestellmenge);
      this.PanelPositionsdaten.Controls.Add(this.LabelBezeichnung);
      this.PanelPositionsdaten.Controls.Add(this.LabelBestellmenge);
      this.PanelPositionsdaten.Controls.Add(this.TextBoxPreisPro1);
      this.PanelPositionsdaten.Controls.Add(this.ComboBoxMengeneinheit);
      this.PanelPositionsdaten.Controls.Add(this.LabelPreisPro1);
      this.PanelPositionsdaten.Controls.Add(this.TextBoxBezeichnung);
      this.PanelPositionsdaten.Controls.Add(this.LabelMengeneinheit);
      this.PanelPositionsdaten.Controls.Add(this.LabelWährung);
      this.PanelPositionsdaten.Controls.Add(this.TextBoxIndividualtext);
      this.PanelPositionsdaten.Controls.Add(this.LabelIndividualtext);
      this.PanelPositionsdaten.Location = new System.Drawing.Point(0, 72);
      this.PanelPositionsdaten.Name = "PanelPositionsdaten";
      this.PanelPositionsdaten.Size = new System.Drawing.Size(728, 188);
      this.PanelPositionsdaten.TabIndex = 69;
      // 
      // TextBoxBestellmenge
      // 
      this.TextBoxBestellmenge.AllowNegativeNumbers = true;
      this.TextBoxBestellmenge.Decimal = 0;
      this.TextBoxBestellmenge.Location = new System.Drawing.Point(136, 8);
      this.TextBoxBestellmenge.Name = "TextBoxBestellmenge";
      this.TextBoxBestellmenge.Size = new System.Drawing.Size(184, 20);
      this.TextBoxBestellmenge.TabIndex = 50;
      this.TextBoxBestellmenge.Text = "0";
      this.TextBoxBestellmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextBoxBestellmenge.Value = 0;
      // 
      // LabelBezeichnung
      // 
      this.LabelBezeichnung.Location = new System.Drawing.Point(8, 80);
      this.LabelBezeichnung.Name = "LabelBezeichnung";
      this.LabelBezeichnung.Size = new System.Drawing.Size(112, 21);
      this.LabelBezeichnung.TabIndex = 0;
      this.LabelBezeichnung.Text = "Bezeichnung";
      // 
      // LabelBestellmenge
      // 
      this.LabelBestellmenge.Location = new System.Drawing.Point(8, 8);
      this.LabelBestellmenge.Name = "LabelBestellmenge";
      this.LabelBestellmenge.Size = new System.Drawing.Size(112, 21);
      this.LabelBestellmenge.TabIndex = 0;
      this.LabelBestellmenge.Text = "Bestellmenge";
      // 
      // TextBoxPreisPro1
      // 
      this.TextBoxPreisPro1.AllowNegativeNumbers = false;
      this.TextBoxPreisPro1.Decimal = 2;
      this.TextBoxPreisPro1.Location = new System.Drawing.Point(136, 32);
      this.TextBoxPreisPro1.Name = "TextBoxPreisPro1";
      this.TextBoxPreisPro1.Size = new System.Drawing.Size(184, 20);
      this.TextBoxPreisPro1.TabIndex = 70;
      this.TextBoxPreisPro1.Text = "0,00";
      this.TextBoxPreisPro1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextBoxPreisPro1.Value = 0;
      // 
      // ComboBoxMengeneinheit
      // 
      this.ComboBoxMengeneinheit.DALItemViewList = null;
      this.ComboBoxMengeneinheit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.ComboBoxMengeneinheit.Konstanten = null;
      this.ComboBoxMengeneinheit.Location = new System.Drawing.Point(136, 56);
      this.ComboBoxMengeneinheit.Name = "ComboBoxMengeneinheit";
      this.ComboBoxMengeneinheit.SelectedDALItemView = null;
      this.ComboBoxMengeneinheit.SelectedKonstante = null;
      this.ComboBoxMengeneinheit.SelectedKonstanteWert = "";
      this.ComboBoxMengeneinheit.Size = new System.Drawing.Size(184, 21);
      this.ComboBoxMengeneinheit.TabIndex = 120;
      // 
      // LabelPreisPro1
      // 
      this.LabelPreisPro1.Location = new System.Drawing.Point(8, 32);
      this.LabelPreisPro1.Name = "LabelPreisPro1";
      this.LabelPreisPro1.Size = new System.Drawing.Size(112, 21);
      this.LabelPreisPro1.TabIndex = 0;
      this.LabelPreisPro1.Text = "Preis /";
      // 
      // TextBoxBezeichnung
      // 
      this.TextBoxBezeichnung.ArtikelItemView = null;
      this.TextBoxBezeichnung.DefaultValue = null;
      this.TextBoxBezeichnung.Location = new System.Drawing.Point(136, 80);
      this.TextBoxBezeichnung.MaxLength = 2147483647;
      this.TextBoxBezeichnung.Multiline = true;
      this.TextBoxBezeichnung.Name = "TextBoxBezeichnung";
      this.TextBoxBezeichnung.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.BEZEICHNUNG;
      this.TextBoxBezeichnung.Size = new System.Drawing.Size(576, 96);
      this.TextBoxBezeichnung.TabIndex = 130;
      this.TextBoxBezeichnung.Text = "";
      // 
      // LabelMengeneinheit
      // 
      this.LabelMengeneinheit.Location = new System.Drawing.Point(8, 56);
      this.LabelMengeneinheit.Name = "LabelMengeneinheit";
      this.LabelMengeneinheit.Size = new System.Drawing.Size(112, 21);
      this.LabelMengeneinheit.TabIndex = 0;
      this.LabelMengeneinheit.Text = "Mengeneinheit";
      // 
      // LabelWährung
      // 
      this.LabelWährung.Location = new System.Drawing.Point(328, 32);
      this.LabelWährung.Name = "LabelWährung";
      this.LabelWährung.Size = new System.Drawing.Size(48, 21);
      this.LabelWährung.TabIndex = 0;
      this.LabelWährung.Text = "€";
      // 
      // TextBoxIndividualtext
      // 
      this.TextBoxIndividualtext.Location = new System.Drawing.Point(136, 8);
      this.TextBoxIndividualtext.Multiline = true;
      this.TextBoxIndividualtext.Name = "TextBoxIndividualtext";
      this.TextBoxIndividualtext.Size = new System.Drawing.Size(576, 168);
      this.TextBoxIndividualtext.TabIndex = 140;
      this.TextBoxIndividualtext.Text = "";
      this.TextBoxIndividualtext.Visible = false;
      // 
      // LabelIndividualtext
      // 
      this.LabelIndividualtext.Location = new System.Drawing.Point(8, 8);
      this.LabelIndividualtext.Name = "LabelIndividualtext";
      this.LabelIndividualtext.Size = new System.Drawing.Size(112, 21);
      this.LabelIndividualtext.TabIndex = 0;
      this.LabelIndividualtext.Text = "Text";
      this.LabelIndividualtext.Visible = false;
      // 
      // LabelPosition
      // 
      this.LabelPosition.Location = new System.Drawing.Point(0, 0);
      this.LabelPosition.Name = "LabelPosition";
      this.LabelPosition.Size = new System.Drawing.Size(112, 21);
      this.LabelPosition.TabIndex = 61;
      this.LabelPosition.Text = "Position";
      // 
      // TextBoxArtikelMatchcode
      // 
      this.TextBoxArtikelMatchcode.ArtikelItemView = null;
      this.TextBoxArtikelMatchcode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
      this.TextBoxArtikelMatchcode.DefaultValue = null;
      this.TextBoxArtikelMatchcode.Location = new System.Drawing.Point(520, 48);
      this.TextBoxArtikelMatchcode.MaxLength = 45;
      this.TextBoxArtikelMatchcode.Name = "TextBoxArtikelMatchcode";
      this.TextBoxArtikelMatchcode.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.MATCHCODE;
      this.TextBoxArtikelMatchcode.Size = new System.Drawing.Size(184, 20);
      this.TextBoxArtikelMatchcode.TabIndex = 68;
      this.TextBoxArtikelMatchcode.Text = "";
      // 
      // TextBoxPositionsnummer
      // 
      this.TextBoxPositionsnummer.AllowNegativeNumbers = false;
      this.TextBoxPositionsnummer.Decimal = 0;
      this.TextBoxPositionsnummer.Location = new System.Drawing.Point(128, 0);
      this.TextBoxPositionsnummer.Name = "TextBoxPositionsnummer";
      this.TextBoxPositionsnummer.Size = new System.Drawing.Size(184, 20);
      this.TextBoxPositionsnummer.TabIndex = 63;
      this.TextBoxPositionsnummer.Text = "0";
      this.TextBoxPositionsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.TextBoxPositionsnummer.Value = 0;
      // 
      // LabelArtikelMatchcode
      // 
      this.LabelArtikelMatchcode.Location = new System.Drawing.Point(400, 48);
      this.LabelArtikelMatchcode.Name = "LabelArtikelMatchcode";
      this.LabelArtikelMatchcode.Size = new System.Drawing.Size(112, 21);
      this.LabelArtikelMatchcode.TabIndex = 62;
      this.LabelArtikelMatchcode.Text = "Matchcode";
      // 
      // LabelTextbaustein
      // 
      this.LabelTextbaustein.Location = new System.Drawing.Point(0, 24);
      this.LabelTextbaustein.Name = "LabelTextbaustein";
      this.LabelTextbaustein.Size = new System.Drawing.Size(112, 21);
      this.LabelTextbaustein.TabIndex = 64;
      this.LabelTextbaustein.Text = "Textbaustein";
      // 
      // LabelArtikelnummer
      // 
      this.LabelArtikelnummer.Location = new System.Drawing.Point(0, 48);
      this.LabelArtikelnummer.Name = "LabelArtikelnummer";
      this.LabelArtikelnummer.Size = new System.Drawing.Size(112, 21);
      this.LabelArtikelnummer.TabIndex = 65;
      this.LabelArtikelnummer.Text = "Artikelnummer";
      // 
      // TextBoxArtikelnummer
      // 
      this.TextBoxArtikelnummer.ArtikelItemView = null;
      this.TextBoxArtikelnummer.DefaultValue = null;
      this.TextBoxArtikelnummer.Location = new System.Drawing.Point(128, 48);
      this.TextBoxArtikelnummer.MaxLength = 20;
      this.TextBoxArtikelnummer.Name = "TextBoxArtikelnummer";
      this.TextBoxArtikelnummer.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.ARTIKELNUMMER;
      this.TextBoxArtikelnummer.Size = new System.Drawing.Size(184, 20);
      this.TextBoxArtikelnummer.TabIndex = 67;
      this.TextBoxArtikelnummer.Text = "";
      this.TextBoxArtikelnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // PositionszeilenEdit_Simmple
      // 
      this.Controls.Add(this.ComboBoxZusatztext);
      this.Controls.Add(this.PanelPositionsdaten);
      this.Controls.Add(this.LabelPosition);
      this.Controls.Add(this.TextBoxArtikelMatchcode);
      this.Controls.Add(this.TextBoxPositionsnummer);
      this.Controls.Add(this.LabelArtikelMatchcode);
      this.Controls.Add(this.LabelTextbaustein);
      this.Controls.Add(this.LabelArtikelnummer);
      this.Controls.Add(this.TextBoxArtikelnummer);
      this.Name = "PositionszeilenEdit_Simmple";
      this.Size = new System.Drawing.Size(728, 264);
      this.PanelPositionsdaten.ResumeLayout(false);
      this.ResumeLayout(false);

    }
		#endregion
	}
}
