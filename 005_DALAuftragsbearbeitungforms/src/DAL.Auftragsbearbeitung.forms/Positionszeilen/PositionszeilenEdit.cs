/*
 * A Windows Forms user control that lays out the fields for editing one position line of an order.
 * The top rows hold the position number, a text-block choice, and article number and matchcode
 * lookups. A panel below holds quantities, price, discounts, representative, unit, description,
 * piece lengths and a remark. Some fields start hidden and sit over others: the date row, the free
 * text box and the not-discountable notice. The shown code only builds the layout; no values are
 * loaded or events wired here.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Kontakt.Forms;
using DAL.Konstante.Forms;
using DAL.Artikel.Forms;
using Teslab.BlinkLabel;
using Teslab.DoubleTextBox;
using DAL.Textbaustein.Forms;
using DAL.Artikel;
using DAL.Lagerbuchhaltung.Forms;

#endregion

namespace DAL.Auftragsbearbeitung.Forms.Positionszeilen
{
	public class PositionszeilenEdit : UserControl
	{
		#region Fields

		/// <summary>
		/// Starts hidden, like DateTimeDatum beside it.
		/// </summary>
		protected Label LabelDatum;
		protected DateTimePicker DateTimeDatum;
		protected ComboBoxTextbaustein ComboBoxZusatztext;
		protected Panel PanelPositionsdaten;
		protected TextBox TextBoxBemerkung;
		protected Label LabelBemerkung;
		/// <summary>
		/// Its Name property is "LabelGelieferteMenge", so a lookup in Controls by that key finds
		/// this label and not the field of that name.
		/// </summary>
		protected Label AnzeigeGelieferteMenge;
		protected Label LabelGelieferteMenge;
		/// <summary>
		/// Accepts negative whole numbers, while TextBoxLiefermenge rejects negatives.
		/// </summary>
		protected DoubleTextBox TextBoxBestellmenge;
		protected Label LabelVertreternummer;
		protected BlinkLabel LabelPositionswert;
		protected Label LabelPositionswert1;
		protected Label LabelProvision;
		protected DoubleTextBox TextBoxLiefermenge;
		protected Label LabelBezeichnung;
		protected DoubleTextBox TextBoxProvision;
		protected Label LabelBestellmenge;
		protected PreisTextBox TextBoxPreisPro1;
		protected ComboBoxKonstante ComboBoxMengeneinheit;
		protected DoubleTextBox TextBoxKonditionenrabatt;
		protected Label LabelPreisPro1;
		protected Label LabelKonditionenrabatt;
		protected DoubleTextBox TextBoxSonderrabatt;
		protected TextBoxKontakt TextBoxVertreter;
		protected Label LabelLiefermenge;
		protected TextBoxArtikel TextBoxBezeichnung;
		protected Label LabelMengeneinheit;
		protected Label LabelSonderrabatt;
		protected Label LabelWährung;
		protected BlinkLabel LabelWährung1;
		/// <summary>
		/// Starts hidden and covers the panel from the quantity row down to the description, 576 by
		/// 216 pixels.
		/// </summary>
		protected TextBox TextBoxIndividualtext;
		protected Label LabelIndividualtext;
		/// <summary>
		/// Starts hidden at the same spot as TextBoxKonditionenrabatt.
		/// </summary>
		protected Label LabelNichtRabattfähig;
		protected Label LabelStücklängen1;
		protected TextBoxStücklängen TextBoxStücklänge;
		protected Label LabelStücklängen;
		protected Label LabelPosition;
		protected TextBoxArtikel TextBoxArtikelMatchcode;
		protected DoubleTextBox TextBoxPositionsnummer;
		protected Label LabelArtikelMatchcode;
		protected Label LabelTextbaustein;
		protected Label LabelArtikelnummer;
		protected TextBoxArtikel TextBoxArtikelnummer;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

		#region Construction and Destruction

		public PositionszeilenEdit()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Nothing ever assigns components, so it stays null and the check avoids a null
			// dereference.
			if ( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			// Runs whether or not disposing is true.
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.LabelDatum = new System.Windows.Forms.Label();
			this.DateTimeDatum = new System.Windows.Forms.DateTimePicker();
			this.ComboBoxZusatztext = new DAL.Textbaustein.Forms.ComboBoxTextbaustein();
			this.PanelPositionsdaten = new System.Windows.Forms.Panel();
			this.TextBoxBemerkung = new System.Windows.Forms.TextBox();
			this.LabelBemerkung = new System.Windows.Forms.Label();
			this.AnzeigeGelieferteMenge = new System.Windows.Forms.Label();
			this.LabelGelieferteMenge = new System.Windows.Forms.Label();
			this.TextBoxBestellmenge = new global::Teslab.DoubleTextBox.DoubleTextBox();
			this.LabelVertreternummer = new System.Windows.Forms.Label();
			this.LabelPositionswert = new global::Teslab.BlinkLabel.BlinkLabel();
			this.LabelPositionswert1 = new System.Windows.Forms.Label();
			this.LabelProvision = new System.Windows.Forms.Label();
			this.TextBoxLiefermenge = new global::Teslab.DoubleTextBox.DoubleTextBox();
			this.LabelBezeichnung = new System.Windows.Forms.Label();
			this.TextBoxProvision = new global::Teslab.DoubleTextBox.DoubleTextBox();
			this.LabelBestellmenge = new System.Windows.Forms.Label();
			this.TextBoxPreisPro1 = new DAL.Common.Forms.PreisTextBox();
			this.ComboBoxMengeneinheit = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.TextBoxKonditionenrabatt = new global::Teslab.DoubleTextBox.DoubleTextBox();
			this.LabelPreisPro1 = new System.Windows.Forms.Label();
			this.LabelKonditionenrabatt = new System.Windows.Forms.Label();
			this.TextBoxSonderrabatt = new global::Teslab.DoubleTextBox.DoubleTextBox();
			this.TextBoxVertreter = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.LabelLiefermenge = new System.Windows.Forms.Label();
			this.TextBoxBezeichnung = new DAL.Artikel.Forms.TextBoxArtikel();
			this.LabelMengeneinheit = new System.Windows.Forms.Label();
			this.LabelSonderrabatt = new System.Windows.Forms.Label();
			this.LabelWährung = new System.Windows.Forms.Label();
			this.LabelWährung1 = new global::Teslab.BlinkLabel.BlinkLabel();
			this.TextBoxIndividualtext = new System.Windows.Forms.TextBox();
			this.LabelIndividualtext = new System.Windows.Forms.Label();
			this.LabelNichtRabattfähig = new System.Windows.Forms.Label();
			this.LabelStücklängen1 = new System.Windows.Forms.Label();
			this.TextBoxStücklänge = new DAL.Lagerbuchhaltung.Forms.TextBoxStücklängen();
			this.LabelStücklängen = new System.Windows.Forms.Label();
			this.LabelPosition = new System.Windows.Forms.Label();
			this.TextBoxArtikelMatchcode = new DAL.Artikel.Forms.TextBoxArtikel();
			this.TextBoxPositionsnummer = new global::Teslab.DoubleTextBox.DoubleTextBox();
			this.LabelArtikelMatchcode = new System.Windows.Forms.Label();
			this.LabelTextbaustein = new System.Windows.Forms.Label();
			this.LabelArtikelnummer = new System.Windows.Forms.Label();
			this.TextBoxArtikelnummer = new DAL.Artikel.Forms.TextBoxArtikel();
			this.PanelPositionsdaten.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelDatum
			// 
			this.LabelDatum.Location = new System.Drawing.Point(0, 12);
			this.LabelDatum.Name = "LabelDatum";
			this.LabelDatum.Size = new System.Drawing.Size(104, 21);
			this.LabelDatum.TabIndex = 70;
			this.LabelDatum.Text = "Datum";
			this.LabelDatum.Visible = false;
			// 
			// DateTimeDatum
			// 
			this.DateTimeDatum.Location = new System.Drawing.Point(128, 12);
			this.DateTimeDatum.Name = "DateTimeDatum";
			this.DateTimeDatum.Size = new System.Drawing.Size(240, 20);
			this.DateTimeDatum.TabIndex = 71;
			this.DateTimeDatum.Visible = false;
			// 
			// ComboBoxZusatztext
			// 
			this.ComboBoxZusatztext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
			this.ComboBoxZusatztext.Location = new System.Drawing.Point(128, 60);
			this.ComboBoxZusatztext.Name = "ComboBoxZusatztext";
			this.ComboBoxZusatztext.SelectedTextbaustein = null;
			this.ComboBoxZusatztext.Size = new System.Drawing.Size(576, 21);
			this.ComboBoxZusatztext.TabIndex = 66;
			this.ComboBoxZusatztext.Textbausteine = null;
			// 
			// PanelPositionsdaten
			// 
			this.PanelPositionsdaten.Controls.Add(this.TextBoxBemerkung);
			this.PanelPositionsdaten.Controls.Add(this.LabelBemerkung);
			this.PanelPositionsdaten.Controls.Add(this.AnzeigeGelieferteMenge);
			this.PanelPositionsdaten.Controls.Add(this.LabelGelieferteMenge);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxBestellmenge);
			this.PanelPositionsdaten.Controls.Add(this.LabelVertreternummer);
			this.PanelPositionsdaten.Controls.Add(this.LabelPositionswert);
			this.PanelPositionsdaten.Controls.Add(this.LabelPositionswert1);
			this.PanelPositionsdaten.Controls.Add(this.LabelProvision);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxLiefermenge);
			this.PanelPositionsdaten.Controls.Add(this.LabelBezeichnung);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxProvision);
			this.PanelPositionsdaten.Controls.Add(this.LabelBestellmenge);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxPreisPro1);
			this.PanelPositionsdaten.Controls.Add(this.ComboBoxMengeneinheit);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxKonditionenrabatt);
			this.PanelPositionsdaten.Controls.Add(this.LabelPreisPro1);
			this.PanelPositionsdaten.Controls.Add(this.LabelKonditionenrabatt);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxSonderrabatt);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxVertreter);
			this.PanelPositionsdaten.Controls.Add(this.LabelLiefermenge);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxBezeichnung);
			this.PanelPositionsdaten.Controls.Add(this.LabelMengeneinheit);
			this.PanelPositionsdaten.Controls.Add(this.LabelSonderrabatt);
			this.PanelPositionsdaten.Controls.Add(this.LabelWährung);
			this.PanelPositionsdaten.Controls.Add(this.LabelWährung1);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxIndividualtext);
			this.PanelPositionsdaten.Controls.Add(this.LabelIndividualtext);
			this.PanelPositionsdaten.Controls.Add(this.LabelNichtRabattfähig);
			this.PanelPositionsdaten.Controls.Add(this.LabelStücklängen1);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxStücklänge);
			this.PanelPositionsdaten.Controls.Add(this.LabelStücklängen);
			this.PanelPositionsdaten.Location = new System.Drawing.Point(0, 108);
			this.PanelPositionsdaten.Name = "PanelPositionsdaten";
			this.PanelPositionsdaten.Size = new System.Drawing.Size(728, 272);
			this.PanelPositionsdaten.TabIndex = 69;
			// 
			// TextBoxBemerkung
			// 
			this.TextBoxBemerkung.Location = new System.Drawing.Point(136, 248);
			this.TextBoxBemerkung.MaxLength = 50;
			this.TextBoxBemerkung.Name = "TextBoxBemerkung";
			this.TextBoxBemerkung.Size = new System.Drawing.Size(576, 20);
			this.TextBoxBemerkung.TabIndex = 162;
			this.TextBoxBemerkung.Text = "";
			// 
			// LabelBemerkung
			// 
			this.LabelBemerkung.Location = new System.Drawing.Point(8, 248);
			this.LabelBemerkung.Name = "LabelBemerkung";
			this.LabelBemerkung.Size = new System.Drawing.Size(112, 21);
			this.LabelBemerkung.TabIndex = 161;
			this.LabelBemerkung.Text = "Bemerkung";
			// 
			// AnzeigeGelieferteMenge
			// 
			this.AnzeigeGelieferteMenge.Location = new System.Drawing.Point(584, 56);
			this.AnzeigeGelieferteMenge.Name = "LabelGelieferteMenge";
			this.AnzeigeGelieferteMenge.Size = new System.Drawing.Size(128, 21);
			this.AnzeigeGelieferteMenge.TabIndex = 0;
			this.AnzeigeGelieferteMenge.Text = "0";
			this.AnzeigeGelieferteMenge.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// LabelGelieferteMenge
			// 
			this.LabelGelieferteMenge.Location = new System.Drawing.Point(408, 56);
			this.LabelGelieferteMenge.Name = "LabelGelieferteMenge1";
			this.LabelGelieferteMenge.Size = new System.Drawing.Size(176, 21);
			this.LabelGelieferteMenge.TabIndex = 0;
			this.LabelGelieferteMenge.Text = "Bereits gelieferte Menge:";
			// 
			// TextBoxBestellmenge
			// 
			this.TextBoxBestellmenge.AllowNegativeNumbers = true;
			this.TextBoxBestellmenge.Decimal = ((byte)(0));
			this.TextBoxBestellmenge.Location = new System.Drawing.Point(136, 32);
			this.TextBoxBestellmenge.Name = "TextBoxBestellmenge";
			this.TextBoxBestellmenge.Size = new System.Drawing.Size(184, 20);
			this.TextBoxBestellmenge.TabIndex = 50;
			this.TextBoxBestellmenge.Text = "0";
			this.TextBoxBestellmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxBestellmenge.Value = 0;
			// 
			// LabelVertreternummer
			// 
			this.LabelVertreternummer.Location = new System.Drawing.Point(8, 104);
			this.LabelVertreternummer.Name = "LabelVertreternummer";
			this.LabelVertreternummer.Size = new System.Drawing.Size(112, 21);
			this.LabelVertreternummer.TabIndex = 0;
			this.LabelVertreternummer.Text = "Vertreternummer";
			// 
			// LabelPositionswert
			// 
			this.LabelPositionswert.Blinken = false;
			this.LabelPositionswert.BlinkFarbe = System.Drawing.Color.Red;
			this.LabelPositionswert.ForeColor = System.Drawing.SystemColors.ControlText;
			this.LabelPositionswert.Location = new System.Drawing.Point(528, 128);
			this.LabelPositionswert.Name = "LabelPositionswert";
			this.LabelPositionswert.Size = new System.Drawing.Size(112, 21);
			this.LabelPositionswert.TabIndex = 0;
			this.LabelPositionswert.Text = "Positionswert";
			// 
			// LabelPositionswert1
			// 
			this.LabelPositionswert1.Location = new System.Drawing.Point(408, 128);
			this.LabelPositionswert1.Name = "LabelPositionswert1";
			this.LabelPositionswert1.Size = new System.Drawing.Size(112, 21);
			this.LabelPositionswert1.TabIndex = 0;
			this.LabelPositionswert1.Text = "Positionswert";
			// 
			// LabelProvision
			// 
			this.LabelProvision.Location = new System.Drawing.Point(408, 104);
			this.LabelProvision.Name = "LabelProvision";
			this.LabelProvision.Size = new System.Drawing.Size(112, 21);
			this.LabelProvision.TabIndex = 0;
			this.LabelProvision.Text = "Provision";
			// 
			// TextBoxLiefermenge
			// 
			this.TextBoxLiefermenge.AllowNegativeNumbers = false;
			this.TextBoxLiefermenge.Decimal = ((byte)(0));
			this.TextBoxLiefermenge.Location = new System.Drawing.Point(528, 32);
			this.TextBoxLiefermenge.Name = "TextBoxLiefermenge";
			this.TextBoxLiefermenge.Size = new System.Drawing.Size(184, 20);
			this.TextBoxLiefermenge.TabIndex = 60;
			this.TextBoxLiefermenge.Text = "0";
			this.TextBoxLiefermenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxLiefermenge.Value = 0;
			// 
			// LabelBezeichnung
			// 
			this.LabelBezeichnung.Location = new System.Drawing.Point(8, 152);
			this.LabelBezeichnung.Name = "LabelBezeichnung";
			this.LabelBezeichnung.Size = new System.Drawing.Size(112, 21);
			this.LabelBezeichnung.TabIndex = 0;
			this.LabelBezeichnung.Text = "Bezeichnung";
			// 
			// TextBoxProvision
			// 
			this.TextBoxProvision.AllowNegativeNumbers = false;
			this.TextBoxProvision.Decimal = ((byte)(2));
			this.TextBoxProvision.Location = new System.Drawing.Point(528, 104);
			this.TextBoxProvision.Name = "TextBoxProvision";
			this.TextBoxProvision.Size = new System.Drawing.Size(184, 20);
			this.TextBoxProvision.TabIndex = 110;
			this.TextBoxProvision.Text = "0";
			this.TextBoxProvision.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxProvision.Value = 0;
			// 
			// LabelBestellmenge
			// 
			this.LabelBestellmenge.Location = new System.Drawing.Point(8, 32);
			this.LabelBestellmenge.Name = "LabelBestellmenge";
			this.LabelBestellmenge.Size = new System.Drawing.Size(112, 21);
			this.LabelBestellmenge.TabIndex = 0;
			this.LabelBestellmenge.Text = "Bestellmenge";
			// 
			// TextBoxPreisPro1
			// 
			this.TextBoxPreisPro1.AllowNegativeNumbers = false;
			this.TextBoxPreisPro1.Decimal = ((byte)(2));
			this.TextBoxPreisPro1.Location = new System.Drawing.Point(136, 56);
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
			this.ComboBoxMengeneinheit.Location = new System.Drawing.Point(136, 128);
			this.ComboBoxMengeneinheit.Name = "ComboBoxMengeneinheit";
			this.ComboBoxMengeneinheit.SelectedDALItemView = null;
			this.ComboBoxMengeneinheit.SelectedKonstante = null;
			this.ComboBoxMengeneinheit.SelectedKonstanteWert = "";
			this.ComboBoxMengeneinheit.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxMengeneinheit.TabIndex = 120;
			// 
			// TextBoxKonditionenrabatt
			// 
			this.TextBoxKonditionenrabatt.AllowNegativeNumbers = false;
			this.TextBoxKonditionenrabatt.Decimal = ((byte)(2));
			this.TextBoxKonditionenrabatt.Location = new System.Drawing.Point(136, 80);
			this.TextBoxKonditionenrabatt.Name = "TextBoxKonditionenrabatt";
			this.TextBoxKonditionenrabatt.Size = new System.Drawing.Size(184, 20);
			this.TextBoxKonditionenrabatt.TabIndex = 80;
			this.TextBoxKonditionenrabatt.Text = "0";
			this.TextBoxKonditionenrabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxKonditionenrabatt.Value = 0;
			// 
			// LabelPreisPro1
			// 
			this.LabelPreisPro1.Location = new System.Drawing.Point(8, 56);
			this.LabelPreisPro1.Name = "LabelPreisPro1";
			this.LabelPreisPro1.Size = new System.Drawing.Size(112, 21);
			this.LabelPreisPro1.TabIndex = 0;
			this.LabelPreisPro1.Text = "Preis /";
			// 
			// LabelKonditionenrabatt
			// 
			this.LabelKonditionenrabatt.Location = new System.Drawing.Point(8, 80);
			this.LabelKonditionenrabatt.Name = "LabelKonditionenrabatt";
			this.LabelKonditionenrabatt.Size = new System.Drawing.Size(112, 21);
			this.LabelKonditionenrabatt.TabIndex = 0;
			this.LabelKonditionenrabatt.Text = "Konditionenrabatt";
			// 
			// TextBoxSonderrabatt
			// 
			this.TextBoxSonderrabatt.AllowNegativeNumbers = false;
			this.TextBoxSonderrabatt.Decimal = ((byte)(2));
			this.TextBoxSonderrabatt.Location = new System.Drawing.Point(528, 80);
			this.TextBoxSonderrabatt.Name = "TextBoxSonderrabatt";
			this.TextBoxSonderrabatt.Size = new System.Drawing.Size(184, 20);
			this.TextBoxSonderrabatt.TabIndex = 90;
			this.TextBoxSonderrabatt.Text = "0";
			this.TextBoxSonderrabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxSonderrabatt.Value = 0;
			// 
			// TextBoxVertreter
			// 
			this.TextBoxVertreter.DefaultValue = null;
			this.TextBoxVertreter.KontaktView = null;
			this.TextBoxVertreter.Location = new System.Drawing.Point(136, 104);
			this.TextBoxVertreter.MaxLength = 6;
			this.TextBoxVertreter.Name = "TextBoxVertreter";
			this.TextBoxVertreter.SearchColumn = Kontakt.KontaktViewListSortColumns.KontaktNr;
			this.TextBoxVertreter.Size = new System.Drawing.Size(184, 20);
			this.TextBoxVertreter.TabIndex = 100;
			this.TextBoxVertreter.Text = "";
			this.TextBoxVertreter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelLiefermenge
			// 
			this.LabelLiefermenge.Location = new System.Drawing.Point(408, 32);
			this.LabelLiefermenge.Name = "LabelLiefermenge";
			this.LabelLiefermenge.Size = new System.Drawing.Size(112, 21);
			this.LabelLiefermenge.TabIndex = 0;
			this.LabelLiefermenge.Text = "Liefermenge";
			// 
			// TextBoxBezeichnung
			// 
			this.TextBoxBezeichnung.ArtikelItemView = null;
			this.TextBoxBezeichnung.DefaultValue = null;
			this.TextBoxBezeichnung.Location = new System.Drawing.Point(136, 152);
			this.TextBoxBezeichnung.MaxLength = 2147483647;
			this.TextBoxBezeichnung.Multiline = true;
			this.TextBoxBezeichnung.Name = "TextBoxBezeichnung";
			this.TextBoxBezeichnung.SearchColumn = Artikel.ArtikelViewListSortColumns.Bezeichnung;
			this.TextBoxBezeichnung.Size = new System.Drawing.Size(576, 96);
			this.TextBoxBezeichnung.TabIndex = 130;
			this.TextBoxBezeichnung.Text = "";
			// 
			// LabelMengeneinheit
			// 
			this.LabelMengeneinheit.Location = new System.Drawing.Point(8, 128);
			this.LabelMengeneinheit.Name = "LabelMengeneinheit";
			this.LabelMengeneinheit.Size = new System.Drawing.Size(112, 21);
			this.LabelMengeneinheit.TabIndex = 0;
			this.LabelMengeneinheit.Text = "Mengeneinheit";
			// 
			// LabelSonderrabatt
			// 
			this.LabelSonderrabatt.Location = new System.Drawing.Point(408, 80);
			this.LabelSonderrabatt.Name = "LabelSonderrabatt";
			this.LabelSonderrabatt.Size = new System.Drawing.Size(112, 21);
			this.LabelSonderrabatt.TabIndex = 0;
			this.LabelSonderrabatt.Text = "Sonderrabatt";
			// 
			// LabelWährung
			// 
			this.LabelWährung.Location = new System.Drawing.Point(328, 56);
			this.LabelWährung.Name = "LabelWährung";
			this.LabelWährung.Size = new System.Drawing.Size(48, 21);
			this.LabelWährung.TabIndex = 0;
			this.LabelWährung.Text = "€";
			// 
			// LabelWährung1
			// 
			this.LabelWährung1.Blinken = false;
			this.LabelWährung1.BlinkFarbe = System.Drawing.Color.Red;
			this.LabelWährung1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.LabelWährung1.Location = new System.Drawing.Point(640, 128);
			this.LabelWährung1.Name = "LabelWährung1";
			this.LabelWährung1.Size = new System.Drawing.Size(48, 21);
			this.LabelWährung1.TabIndex = 0;
			this.LabelWährung1.Text = "€";
			// 
			// TextBoxIndividualtext
			// 
			this.TextBoxIndividualtext.Location = new System.Drawing.Point(136, 32);
			this.TextBoxIndividualtext.Multiline = true;
			this.TextBoxIndividualtext.Name = "TextBoxIndividualtext";
			this.TextBoxIndividualtext.Size = new System.Drawing.Size(576, 216);
			this.TextBoxIndividualtext.TabIndex = 140;
			this.TextBoxIndividualtext.Text = "";
			this.TextBoxIndividualtext.Visible = false;
			// 
			// LabelIndividualtext
			// 
			this.LabelIndividualtext.Location = new System.Drawing.Point(8, 32);
			this.LabelIndividualtext.Name = "LabelIndividualtext";
			this.LabelIndividualtext.Size = new System.Drawing.Size(112, 21);
			this.LabelIndividualtext.TabIndex = 0;
			this.LabelIndividualtext.Text = "Text";
			this.LabelIndividualtext.Visible = false;
			// 
			// LabelNichtRabattfähig
			// 
			this.LabelNichtRabattfähig.Location = new System.Drawing.Point(136, 80);
			this.LabelNichtRabattfähig.Name = "LabelNichtRabattfähig";
			this.LabelNichtRabattfähig.Size = new System.Drawing.Size(568, 21);
			this.LabelNichtRabattfähig.TabIndex = 0;
			this.LabelNichtRabattfähig.Text = "Der Artikel ist nicht rabattfähig!";
			this.LabelNichtRabattfähig.Visible = false;
			// 
			// LabelStücklängen1
			// 
			this.LabelStücklängen1.Location = new System.Drawing.Point(8, 8);
			this.LabelStücklängen1.Name = "LabelStücklängen1";
			this.LabelStücklängen1.Size = new System.Drawing.Size(112, 21);
			this.LabelStücklängen1.TabIndex = 0;
			this.LabelStücklängen1.Text = "Stücklängen";
			// 
			// TextBoxStücklänge
			// 
			this.TextBoxStücklänge.Location = new System.Drawing.Point(136, 8);
			this.TextBoxStücklänge.MaxLength = 100000;
			this.TextBoxStücklänge.Name = "TextBoxStücklänge";
			this.TextBoxStücklänge.Size = new System.Drawing.Size(184, 20);
			this.TextBoxStücklänge.TabIndex = 5;
			this.TextBoxStücklänge.Text = "";
			this.TextBoxStücklänge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelStücklängen
			// 
			this.LabelStücklängen.Location = new System.Drawing.Point(328, 8);
			this.LabelStücklängen.Name = "LabelStücklängen";
			this.LabelStücklängen.Size = new System.Drawing.Size(384, 21);
			this.LabelStücklängen.TabIndex = 0;
			this.LabelStücklängen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// LabelPosition
			// 
			this.LabelPosition.Location = new System.Drawing.Point(0, 36);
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
			this.TextBoxArtikelMatchcode.Location = new System.Drawing.Point(520, 84);
			this.TextBoxArtikelMatchcode.MaxLength = 45;
			this.TextBoxArtikelMatchcode.Name = "TextBoxArtikelMatchcode";
			this.TextBoxArtikelMatchcode.SearchColumn = Artikel.ArtikelViewListSortColumns.Matchcode;
			this.TextBoxArtikelMatchcode.Size = new System.Drawing.Size(184, 20);
			this.TextBoxArtikelMatchcode.TabIndex = 68;
			this.TextBoxArtikelMatchcode.Text = "";
			// 
			// TextBoxPositionsnummer
			// 
			this.TextBoxPositionsnummer.AllowNegativeNumbers = false;
			this.TextBoxPositionsnummer.Decimal = ((byte)(0));
			this.TextBoxPositionsnummer.Location = new System.Drawing.Point(128, 36);
			this.TextBoxPositionsnummer.Name = "TextBoxPositionsnummer";
			this.TextBoxPositionsnummer.Size = new System.Drawing.Size(184, 20);
			this.TextBoxPositionsnummer.TabIndex = 63;
			this.TextBoxPositionsnummer.Text = "0";
			this.TextBoxPositionsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxPositionsnummer.Value = 0;
			// 
			// LabelArtikelMatchcode
			// 
			this.LabelArtikelMatchcode.Location = new System.Drawing.Point(400, 84);
			this.LabelArtikelMatchcode.Name = "LabelArtikelMatchcode";
			this.LabelArtikelMatchcode.Size = new System.Drawing.Size(112, 21);
			this.LabelArtikelMatchcode.TabIndex = 62;
			this.LabelArtikelMatchcode.Text = "Matchcode";
			// 
			// LabelTextbaustein
			// 
			this.LabelTextbaustein.Location = new System.Drawing.Point(0, 60);
			this.LabelTextbaustein.Name = "LabelTextbaustein";
			this.LabelTextbaustein.Size = new System.Drawing.Size(112, 21);
			this.LabelTextbaustein.TabIndex = 64;
			this.LabelTextbaustein.Text = "Textbaustein";
			// 
			// LabelArtikelnummer
			// 
			this.LabelArtikelnummer.Location = new System.Drawing.Point(0, 84);
			this.LabelArtikelnummer.Name = "LabelArtikelnummer";
			this.LabelArtikelnummer.Size = new System.Drawing.Size(112, 21);
			this.LabelArtikelnummer.TabIndex = 65;
			this.LabelArtikelnummer.Text = "Artikelnummer";
			// 
			// TextBoxArtikelnummer
			// 
			this.TextBoxArtikelnummer.ArtikelItemView = null;
			this.TextBoxArtikelnummer.DefaultValue = null;
			this.TextBoxArtikelnummer.Location = new System.Drawing.Point(128, 84);
			this.TextBoxArtikelnummer.MaxLength = 20;
			this.TextBoxArtikelnummer.Name = "TextBoxArtikelnummer";
			this.TextBoxArtikelnummer.SearchColumn = Artikel.ArtikelViewListSortColumns.ArtikelNr;
			this.TextBoxArtikelnummer.Size = new System.Drawing.Size(184, 20);
			this.TextBoxArtikelnummer.TabIndex = 67;
			this.TextBoxArtikelnummer.Text = "";
			this.TextBoxArtikelnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// PositionszeilenEdit
			// 
			this.Controls.Add(this.LabelDatum);
			this.Controls.Add(this.DateTimeDatum);
			this.Controls.Add(this.ComboBoxZusatztext);
			this.Controls.Add(this.PanelPositionsdaten);
			this.Controls.Add(this.LabelPosition);
			this.Controls.Add(this.TextBoxArtikelMatchcode);
			this.Controls.Add(this.TextBoxPositionsnummer);
			this.Controls.Add(this.LabelArtikelMatchcode);
			this.Controls.Add(this.LabelTextbaustein);
			this.Controls.Add(this.LabelArtikelnummer);
			this.Controls.Add(this.TextBoxArtikelnummer);
			this.Name = "PositionszeilenEdit";
			this.Size = new System.Drawing.Size(728, 384);
			this.PanelPositionsdaten.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
