/*
 * Collects the criteria for an inventory write-down and runs it as one database command: ranges of
 * Lager, Warengruppe, Artikelnummer and Lagerplatz, one inventory cutoff date, a percentage and a
 * remark. The constructor that takes FirmenDaten adds a "Speichern" menu item on F6 that calls
 * Save_Click. InitViewLists fills the selectors from the company constants, loads the cutoff dates
 * from the database and picks default selections. It then calls UpdateView, which enables the
 * input panel only when at least one cutoff date exists. Save_Click builds
 * InventurAbwertungSQLCommand from the current inputs and shows the count it returns.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

using DAL.Common;
using DAL.Common.Forms;
using DAL.Konstante;
using DAL.Konstante.Forms;
using DAL.Firmendaten;
using DAL.Inventur.DBAL;
using DAL.Stammdaten;
using DAL.Artikel;
using DAL.Artikel.Forms;
using DBAL;

namespace DAL.Inventur.Forms
{
	public class InventurAbwertungControl : DAL.Common.Forms.ControlBaseFirmenDaten
	{
		protected Konstante.Forms.ComboBoxKonstante ComboBoxVonWarengruppe;
		protected System.Windows.Forms.Label LabelVonWarengruppe;
		protected DAL.Konstante.Forms.ComboBoxKonstante ComboBoxBisWarengruppe;
		protected System.Windows.Forms.Label LabelBisWarengruppe;
		protected System.Windows.Forms.Label LabelVonArtikel;
		protected System.Windows.Forms.Label label1;
		protected DAL.Artikel.Forms.TextBoxArtikel TextBoxVonArtikelnummer;
		protected DAL.Artikel.Forms.TextBoxArtikel TextBoxBisArtikelnummer;
		protected System.Windows.Forms.Label label3;
		protected System.Windows.Forms.TextBox TextBoxLagerplatzVon;
		protected System.Windows.Forms.TextBox TextBoxLagerplatzBis;
		protected System.Windows.Forms.Label label4;
		protected System.Windows.Forms.Label label5;
		protected DAL.Konstante.Forms.ComboBoxKonstante ComboBoxBisLager;
		protected System.Windows.Forms.Label label6;
		protected DAL.Konstante.Forms.ComboBoxKonstante ComboBoxVonLager;
		protected System.Windows.Forms.Label label7;

		protected virtual void Save_Click(object sender, System.EventArgs e)
		{
			// The selected item is later cast to DateTime, so with no cutoff date chosen the
			// method returns without running anything and leaves the result label unchanged.
			if (this.ComboBoxInventurstichtag.SelectedItem == null)
				return;
			InventurAbwertungSQLCommand inventurAbwertungSQLCommand 
				= new InventurAbwertungSQLCommand(
				((DAL.Stammdaten.FirmenStammdaten)_FirmenDaten).Database.ServerConnection, 
				((DAL.Stammdaten.FirmenStammdaten)_FirmenDaten).Tabellennamen,
				this.ComboBoxVonLager.SelectedKonstante.Nummer,
				this.ComboBoxBisLager.SelectedKonstante.Nummer,
				this.ComboBoxVonWarengruppe.SelectedKonstante.Nummer,
				this.ComboBoxBisWarengruppe.SelectedKonstante.Nummer,
				this.TextBoxLagerplatzVon.Text,
				this.TextBoxLagerplatzBis.Text,
				DAL.Artikel.ArtikelnummerConverter.ToDBValue(this.TextBoxVonArtikelnummer.Text),
				DAL.Artikel.ArtikelnummerConverter.ToDBValue(this.TextBoxBisArtikelnummer.Text),
				(DateTime)this.ComboBoxInventurstichtag.SelectedItem,
				this.TextBoxAbwertung.Value,
				this.TextBoxBemerkung.Text
				);
			// The scalar the command returns is cast to int and reported as the number of
			// processed entries.
			int rowCount = (int)inventurAbwertungSQLCommand.ExecuteScalar();
			
			this.LabelQueryResult.Text = "Es wurden " + rowCount + " Einträge verarbeitet.";
		}

		private System.Windows.Forms.DateTimePicker DateTimePickerBewegungsdatumVon;
		protected System.Windows.Forms.ComboBox ComboBoxInventurstichtag;
		protected System.Windows.Forms.TextBox TextBoxBemerkung;
		protected System.Windows.Forms.Label label2;
		protected System.Windows.Forms.Label label8;
		protected DAL.Common.Forms.PreisTextBox TextBoxAbwertung;
		protected Galtaza.AuswahlControl.AuswahlControl AuswahlVorlaeufigEndgueltig;
		protected System.Windows.Forms.Label label9;
		protected System.Windows.Forms.Label label10;
		protected System.Windows.Forms.Label label11;
		private System.Windows.Forms.DateTimePicker DateTimePickerBewegungsdatumBis;
		protected System.Windows.Forms.Label LabelQueryResult;
		protected Galtaza.AutoScalePanel.AutoScalePanel Panel;

		/// <summary>
		/// Passes a null FirmenDaten to the base and registers no menu item, so only the designer
		/// layout is built.
		/// </summary>
		public InventurAbwertungControl() : base((FirmenDaten)null)
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();
		}

		public InventurAbwertungControl(FirmenDaten fd) : base(fd)
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();

			this.AddMenuItem(
				"Speichern",
				new System.EventHandler(this.Save_Click),
				System.Windows.Forms.Shortcut.F6
				);
		}

		protected override void OnCreateControl()
		{
			// Both article boxes accept numbers not found in the article list, so a range bound
			// does not have to be an existing article.
			this.TextBoxVonArtikelnummer.AllowNewArtikelnummer = true;
			this.TextBoxBisArtikelnummer.AllowNewArtikelnummer = true;

			base.OnCreateControl ();
		}

		override public void InitViewLists()
		{
			DAL.Stammdaten.Konstanten konstanten =
				((DAL.Stammdaten.FirmenStammdaten)_FirmenDaten).Konstanten;

			this.ComboBoxVonLager.Konstanten = konstanten.Lagernummer;
			this.ComboBoxBisLager.Konstanten = konstanten.Lagernummer;

			this.ComboBoxVonWarengruppe.Konstanten = konstanten.Warengruppen;
			this.ComboBoxBisWarengruppe.Konstanten = konstanten.Warengruppen;

			DAL.Artikel.ArtikelViewList artikelViewList =
				((DAL.Stammdaten.FirmenStammdaten)_FirmenDaten).ArtikelViewList();
			this.TextBoxVonArtikelnummer.ArtikelViewList = artikelViewList;
			this.TextBoxBisArtikelnummer.ArtikelViewList = artikelViewList;

			// The defaults cover the whole list from its first to its last entry; with 5
			// warehouses, Von gets index 0 and Bis gets index 4.
			this.ComboBoxVonLager.SelectedIndex = 0;
			this.ComboBoxBisLager.SelectedIndex = this.ComboBoxBisLager.Konstanten.Count - 1;

			this.ComboBoxVonWarengruppe.SelectedIndex = 0;
			// The count is read from the Von box, but both boxes hold the same Warengruppen list,
			// so the last index is the same.
			this.ComboBoxBisWarengruppe.SelectedIndex = this.ComboBoxVonWarengruppe.Konstanten.Count - 1;
			
			this.TextBoxVonArtikelnummer.Text = this._FirmenDaten.Helpers.InitArtikelVon;
			this.TextBoxBisArtikelnummer.Text = this._FirmenDaten.Helpers.InitArtikelBis;

			// Cleared first so that calling this method again does not add the dates twice.
			this.ComboBoxInventurstichtag.Items.Clear();
			IDataReader rd;

			InventurStichtageCommand cmd = new InventurStichtageCommand(
				((DAL.Stammdaten.FirmenStammdaten)_FirmenDaten).Database.ServerConnection, 
				((DAL.Stammdaten.FirmenStammdaten)_FirmenDaten).Tabellennamen);
			for(rd = cmd.ExecuteReader(); rd.Read(); )
			{
				// .Date drops the time part, so the list shows plain dates and Save_Click passes a
				// midnight value.
				this.ComboBoxInventurstichtag.Items.Add(rd.GetDateTime(0).Date);
			}
			// The reader is closed once every row has been read, which frees the server connection
			// the commands share.
			rd.Close();

			// A first date is selected only when one exists, because setting SelectedIndex to 0 on
			// an empty list throws.
			if (this.ComboBoxInventurstichtag.Items.Count > 0)
				this.ComboBoxInventurstichtag.SelectedIndex = 0;

			this.UpdateView();
		}

		override public void UpdateView()
		{
			// With no cutoff date in the list the whole input panel is disabled, so the user
			// cannot enter criteria.
			this.Panel.Enabled = this.ComboBoxInventurstichtag.Items.Count > 0;
		}

		#region Vom Designer generiert

		/// <summary>
		/// The values set here are the defaults Save_Click uses unless the user changes them, for
		/// example a write-down of 0 with two decimals and a preset upper Lagerplatz bound.
		/// </summary>
		private void InitializeComponent()
		{
			this.Panel = new Galtaza.AutoScalePanel.AutoScalePanel();
			this.DateTimePickerBewegungsdatumVon = new System.Windows.Forms.DateTimePicker();
			this.label11 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.AuswahlVorlaeufigEndgueltig = new Galtaza.AuswahlControl.AuswahlControl();
			this.label9 = new System.Windows.Forms.Label();
			this.TextBoxBemerkung = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.TextBoxAbwertung = new DAL.Common.Forms.PreisTextBox();
			this.ComboBoxInventurstichtag = new System.Windows.Forms.ComboBox();
			this.ComboBoxBisLager = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.label6 = new System.Windows.Forms.Label();
			this.ComboBoxVonLager = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.label7 = new System.Windows.Forms.Label();
			this.TextBoxLagerplatzVon = new System.Windows.Forms.TextBox();
			this.TextBoxBisArtikelnummer = new DAL.Artikel.Forms.TextBoxArtikel();
			this.TextBoxVonArtikelnummer = new DAL.Artikel.Forms.TextBoxArtikel();
			this.ComboBoxBisWarengruppe = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.LabelBisWarengruppe = new System.Windows.Forms.Label();
			this.ComboBoxVonWarengruppe = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.LabelVonWarengruppe = new System.Windows.Forms.Label();
			this.LabelVonArtikel = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.TextBoxLagerplatzBis = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.DateTimePickerBewegungsdatumBis = new System.Windows.Forms.DateTimePicker();
			this.LabelQueryResult = new System.Windows.Forms.Label();
			this.Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																				this.LabelQueryResult,
																				this.DateTimePickerBewegungsdatumVon,
																				this.label11,
																				this.label10,
																				this.AuswahlVorlaeufigEndgueltig,
																				this.label9,
																				this.TextBoxBemerkung,
																				this.label2,
																				this.label8,
																				this.TextBoxAbwertung,
																				this.ComboBoxInventurstichtag,
																				this.ComboBoxBisLager,
																				this.label6,
																				this.ComboBoxVonLager,
																				this.label7,
																				this.TextBoxLagerplatzVon,
																				this.TextBoxBisArtikelnummer,
																				this.TextBoxVonArtikelnummer,
																				this.ComboBoxBisWarengruppe,
																				this.LabelBisWarengruppe,
																				this.ComboBoxVonWarengruppe,
																				this.LabelVonWarengruppe,
																				this.LabelVonArtikel,
																				this.label1,
																				this.label3,
																				this.TextBoxLagerplatzBis,
																				this.label4,
																				this.label5,
																				this.DateTimePickerBewegungsdatumBis});
			this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(704, 312);
			this.Panel.TabIndex = 5;
			// 
			// DateTimePickerBewegungsdatumVon
			// 
			this.DateTimePickerBewegungsdatumVon.Enabled = false;
			this.DateTimePickerBewegungsdatumVon.Location = new System.Drawing.Point(232, 240);
			this.DateTimePickerBewegungsdatumVon.Name = "DateTimePickerBewegungsdatumVon";
			this.DateTimePickerBewegungsdatumVon.Size = new System.Drawing.Size(184, 22);
			this.DateTimePickerBewegungsdatumVon.TabIndex = 140;
			// 
			// label11
			// 
			this.label11.Enabled = false;
			this.label11.Location = new System.Drawing.Point(440, 240);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(56, 21);
			this.label11.TabIndex = 139;
			this.label11.Text = "bis";
			// 
			// label10
			// 
			this.label10.Enabled = false;
			this.label10.Location = new System.Drawing.Point(16, 240);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(200, 21);
			this.label10.TabIndex = 138;
			this.label10.Text = "Von Bewegungsdatum";
			// 
			// AuswahlVorlaeufigEndgueltig
			// 
			this.AuswahlVorlaeufigEndgueltig.Auswahl1 = "&Zugang";
			this.AuswahlVorlaeufigEndgueltig.Auswahl2 = "&Verkauf";
			this.AuswahlVorlaeufigEndgueltig.Enabled = false;
			this.AuswahlVorlaeufigEndgueltig.Location = new System.Drawing.Point(232, 216);
			this.AuswahlVorlaeufigEndgueltig.Name = "AuswahlVorlaeufigEndgueltig";
			this.AuswahlVorlaeufigEndgueltig.Size = new System.Drawing.Size(280, 24);
			this.AuswahlVorlaeufigEndgueltig.TabIndex = 137;
			this.AuswahlVorlaeufigEndgueltig.Value = true;
			// 
			// label9
			// 
			this.label9.Enabled = false;
			this.label9.Location = new System.Drawing.Point(16, 216);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(200, 23);
			this.label9.TabIndex = 136;
			this.label9.Text = "Abwertungsvariante";
			// 
			// TextBoxBemerkung
			// 
			this.TextBoxBemerkung.Location = new System.Drawing.Point(232, 184);
			this.TextBoxBemerkung.MaxLength = 20;
			this.TextBoxBemerkung.Name = "TextBoxBemerkung";
			this.TextBoxBemerkung.Size = new System.Drawing.Size(184, 22);
			this.TextBoxBemerkung.TabIndex = 133;
			this.TextBoxBemerkung.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 184);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(200, 23);
			this.label2.TabIndex = 135;
			this.label2.Text = "Bemerkung";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(16, 160);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(200, 23);
			this.label8.TabIndex = 134;
			this.label8.Text = "Abwertung in %";
			// 
			// TextBoxAbwertung
			// 
			this.TextBoxAbwertung.AllowNegativeNumbers = false;
			this.TextBoxAbwertung.Decimal = ((System.Byte)(2));
			this.TextBoxAbwertung.Location = new System.Drawing.Point(232, 160);
			this.TextBoxAbwertung.Name = "TextBoxAbwertung";
			this.TextBoxAbwertung.Size = new System.Drawing.Size(112, 22);
			this.TextBoxAbwertung.TabIndex = 132;
			this.TextBoxAbwertung.Text = "0,00";
			this.TextBoxAbwertung.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxAbwertung.Value = 0;
			// 
			// ComboBoxInventurstichtag
			// 
			this.ComboBoxInventurstichtag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxInventurstichtag.Location = new System.Drawing.Point(232, 8);
			this.ComboBoxInventurstichtag.Name = "ComboBoxInventurstichtag";
			this.ComboBoxInventurstichtag.Size = new System.Drawing.Size(184, 24);
			this.ComboBoxInventurstichtag.TabIndex = 81;
			// 
			// ComboBoxBisLager
			// 
			this.ComboBoxBisLager.DALItemViewList = null;
			this.ComboBoxBisLager.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxBisLager.Konstanten = null;
			this.ComboBoxBisLager.Location = new System.Drawing.Point(512, 48);
			this.ComboBoxBisLager.Name = "ComboBoxBisLager";
			this.ComboBoxBisLager.SelectedDALItemView = null;
			this.ComboBoxBisLager.SelectedKonstante = null;
			this.ComboBoxBisLager.SelectedKonstanteWert = "";
			this.ComboBoxBisLager.Size = new System.Drawing.Size(184, 24);
			this.ComboBoxBisLager.TabIndex = 20;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(440, 48);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(56, 21);
			this.label6.TabIndex = 55;
			this.label6.Text = "bis";
			// 
			// ComboBoxVonLager
			// 
			this.ComboBoxVonLager.DALItemViewList = null;
			this.ComboBoxVonLager.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxVonLager.Konstanten = null;
			this.ComboBoxVonLager.Location = new System.Drawing.Point(232, 48);
			this.ComboBoxVonLager.Name = "ComboBoxVonLager";
			this.ComboBoxVonLager.SelectedDALItemView = null;
			this.ComboBoxVonLager.SelectedKonstante = null;
			this.ComboBoxVonLager.SelectedKonstanteWert = "";
			this.ComboBoxVonLager.Size = new System.Drawing.Size(184, 24);
			this.ComboBoxVonLager.TabIndex = 10;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 48);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(200, 21);
			this.label7.TabIndex = 54;
			this.label7.Text = "Von Lager";
			// 
			// TextBoxLagerplatzVon
			// 
			this.TextBoxLagerplatzVon.Location = new System.Drawing.Point(232, 120);
			this.TextBoxLagerplatzVon.MaxLength = 6;
			this.TextBoxLagerplatzVon.Name = "TextBoxLagerplatzVon";
			this.TextBoxLagerplatzVon.Size = new System.Drawing.Size(184, 22);
			this.TextBoxLagerplatzVon.TabIndex = 70;
			this.TextBoxLagerplatzVon.Text = "";
			this.TextBoxLagerplatzVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxBisArtikelnummer
			// 
			this.TextBoxBisArtikelnummer.ArtikelItemView = null;
			this.TextBoxBisArtikelnummer.DefaultValue = null;
			this.TextBoxBisArtikelnummer.Location = new System.Drawing.Point(512, 96);
			this.TextBoxBisArtikelnummer.MaxLength = 10;
			this.TextBoxBisArtikelnummer.Name = "TextBoxBisArtikelnummer";
			this.TextBoxBisArtikelnummer.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.Artikelnummer;
			this.TextBoxBisArtikelnummer.Size = new System.Drawing.Size(184, 22);
			this.TextBoxBisArtikelnummer.TabIndex = 60;
			this.TextBoxBisArtikelnummer.Text = "";
			this.TextBoxBisArtikelnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxVonArtikelnummer
			// 
			this.TextBoxVonArtikelnummer.ArtikelItemView = null;
			this.TextBoxVonArtikelnummer.DefaultValue = null;
			this.TextBoxVonArtikelnummer.Location = new System.Drawing.Point(232, 96);
			this.TextBoxVonArtikelnummer.MaxLength = 10;
			this.TextBoxVonArtikelnummer.Name = "TextBoxVonArtikelnummer";
			this.TextBoxVonArtikelnummer.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.Artikelnummer;
			this.TextBoxVonArtikelnummer.Size = new System.Drawing.Size(184, 22);
			this.TextBoxVonArtikelnummer.TabIndex = 50;
			this.TextBoxVonArtikelnummer.Text = "";
			this.TextBoxVonArtikelnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// ComboBoxBisWarengruppe
			// 
			this.ComboBoxBisWarengruppe.DALItemViewList = null;
			this.ComboBoxBisWarengruppe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxBisWarengruppe.Konstanten = null;
			this.ComboBoxBisWarengruppe.Location = new System.Drawing.Point(512, 72);
			this.ComboBoxBisWarengruppe.Name = "ComboBoxBisWarengruppe";
			this.ComboBoxBisWarengruppe.SelectedDALItemView = null;
			this.ComboBoxBisWarengruppe.SelectedKonstante = null;
			this.ComboBoxBisWarengruppe.SelectedKonstanteWert = "";
			this.ComboBoxBisWarengruppe.Size = new System.Drawing.Size(184, 24);
			this.ComboBoxBisWarengruppe.TabIndex = 40;
			// 
			// LabelBisWarengruppe
			// 
			this.LabelBisWarengruppe.Location = new System.Drawing.Point(440, 72);
			this.LabelBisWarengruppe.Name = "LabelBisWarengruppe";
			this.LabelBisWarengruppe.Size = new System.Drawing.Size(56, 21);
			this.LabelBisWarengruppe.TabIndex = 31;
			this.LabelBisWarengruppe.Text = "bis";
			// 
			// ComboBoxVonWarengruppe
			// 
			this.ComboBoxVonWarengruppe.DALItemViewList = null;
			this.ComboBoxVonWarengruppe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxVonWarengruppe.Konstanten = null;
			this.ComboBoxVonWarengruppe.Location = new System.Drawing.Point(232, 72);
			this.ComboBoxVonWarengruppe.Name = "ComboBoxVonWarengruppe";
			this.ComboBoxVonWarengruppe.SelectedDALItemView = null;
			this.ComboBoxVonWarengruppe.SelectedKonstante = null;
			this.ComboBoxVonWarengruppe.SelectedKonstanteWert = "";
			this.ComboBoxVonWarengruppe.Size = new System.Drawing.Size(184, 24);
			this.ComboBoxVonWarengruppe.TabIndex = 30;
			// 
			// LabelVonWarengruppe
			// 
			this.LabelVonWarengruppe.Location = new System.Drawing.Point(16, 72);
			this.LabelVonWarengruppe.Name = "LabelVonWarengruppe";
			this.LabelVonWarengruppe.Size = new System.Drawing.Size(200, 21);
			this.LabelVonWarengruppe.TabIndex = 29;
			this.LabelVonWarengruppe.Text = "Von Warengruppe";
			// 
			// LabelVonArtikel
			// 
			this.LabelVonArtikel.Location = new System.Drawing.Point(16, 96);
			this.LabelVonArtikel.Name = "LabelVonArtikel";
			this.LabelVonArtikel.Size = new System.Drawing.Size(200, 21);
			this.LabelVonArtikel.TabIndex = 29;
			this.LabelVonArtikel.Text = "Von Artikel";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(440, 96);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 21);
			this.label1.TabIndex = 31;
			this.label1.Text = "bis";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 120);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(200, 21);
			this.label3.TabIndex = 29;
			this.label3.Text = "Von Lagerplatz";
			// 
			// TextBoxLagerplatzBis
			// 
			this.TextBoxLagerplatzBis.Location = new System.Drawing.Point(512, 120);
			this.TextBoxLagerplatzBis.MaxLength = 6;
			this.TextBoxLagerplatzBis.Name = "TextBoxLagerplatzBis";
			this.TextBoxLagerplatzBis.Size = new System.Drawing.Size(184, 22);
			this.TextBoxLagerplatzBis.TabIndex = 80;
			this.TextBoxLagerplatzBis.Text = "zzzzzz";
			this.TextBoxLagerplatzBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(440, 120);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 21);
			this.label4.TabIndex = 31;
			this.label4.Text = "bis";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(16, 8);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(200, 21);
			this.label5.TabIndex = 29;
			this.label5.Text = "Inventurstichtag";
			// 
			// DateTimePickerBewegungsdatumBis
			// 
			this.DateTimePickerBewegungsdatumBis.Enabled = false;
			this.DateTimePickerBewegungsdatumBis.Location = new System.Drawing.Point(512, 240);
			this.DateTimePickerBewegungsdatumBis.Name = "DateTimePickerBewegungsdatumBis";
			this.DateTimePickerBewegungsdatumBis.Size = new System.Drawing.Size(184, 22);
			this.DateTimePickerBewegungsdatumBis.TabIndex = 140;
			// 
			// LabelQueryResult
			// 
			this.LabelQueryResult.Location = new System.Drawing.Point(16, 280);
			this.LabelQueryResult.Name = "LabelQueryResult";
			this.LabelQueryResult.Size = new System.Drawing.Size(680, 21);
			this.LabelQueryResult.TabIndex = 141;
			// 
			// InventurAbwertungControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.Panel});
			this.HeaderText = "Inventurabwertung";
			this.Name = "InventurAbwertungControl";
			this.ProgID = "XXX";
			this.Size = new System.Drawing.Size(704, 312);
			this.Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
