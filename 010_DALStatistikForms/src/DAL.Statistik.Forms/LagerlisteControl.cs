/*
 * Builds the filter panel for a stock list report and prints it. The user picks from-to ranges for
 * warehouse, product group, article number and storage location, and chooses whether prices are
 * included. InitViewLists fills the dropdowns and article lookups from the company master data and
 * sets defaults that span every entry. The F8 and F9 menu handlers both call PrepareRestrictions
 * to collect the inputs and then hand them to a Lagerliste report. The dropdowns have no entries
 * until InitViewLists assigns their lists.
 */
namespace DAL.Statistik.Forms
{
	using System;
	using System.Windows.Forms;

	using DAL.Firmendaten;
	using DAL.Artikel;
	using DAL.Konstante.Forms;
	using DAL.Stammdaten;
	using DAL.Statistik.Reports;
	using DAL.Common;
	using DAL.Common.Reports;
	using DAL.Common.Forms;

	/// <summary>
	/// Summary description for LagerlisteControle.
	/// </summary>
	public class LagerlisteControl : ControlBaseFirmenDaten
	{
		/// <summary>
		/// Builds the layout only: null is passed as company data and no Drucken or Druckvorschau
		/// menu items are added.
		/// </summary>
		public LagerlisteControl()
			: base(null)
		{
			InitializeComponent();
		}

		#region Constructor and Dispose
		/// <summary> 
		/// Create a ControlBase
		/// </summary>
		/// <param name="fd">Database</param>
		public LagerlisteControl(FirmenDaten fd)
			: base(fd)
		{
			InitializeComponent();
			// Both menu entries lead through PrepareRestrictions, so printing and previewing
			// always use the same filter values.
			AddMenuItem("Drucken", new EventHandler(Print), Shortcut.F8);
			AddMenuItem("Druckvorschau", new EventHandler(PrintPreview), Shortcut.F9);
		}
		#endregion 

		#region Overridables
		/// <summary>
		/// InitViewLists
		/// </summary>
		public override void InitViewLists()
		{
			// Init the Lists
            Konstanten konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten;
			// The from and to boxes of each pair get the same constant collection, so both ends of
			// a range offer identical choices.
			this.ComboBoxVonLager.Konstanten = konstanten.Lagernummer;
			this.ComboBoxBisLager.Konstanten = konstanten.Lagernummer;
			this.ComboBoxVonWarengruppe.Konstanten = konstanten.Warengruppen;
			this.ComboBoxBisWarengruppe.Konstanten = konstanten.Warengruppen;
            // One article view list is fetched and shared by both article number boxes.
            ArtikelViewList artikelViewList = ((FirmenStammdaten)_FirmenDaten).ArtikelViewList();
			this.TextBoxVonArtikelnummer.ArtikelViewList = artikelViewList;
			this.TextBoxBisArtikelnummer.ArtikelViewList = artikelViewList;

			// Init the Default Values
			this.ComboBoxVonLager.SelectedIndex = 0;
			// Selecting the last index makes the default warehouse range cover every entry, for
			// example 0 to 4 for five warehouses.
			this.ComboBoxBisLager.SelectedIndex = ComboBoxBisLager.Konstanten.Count - 1;
			this.ComboBoxVonWarengruppe.SelectedIndex = 0;
			// The count is read from the from box, which holds the same Warengruppen list as the
			// to box.
			this.ComboBoxBisWarengruppe.SelectedIndex = ComboBoxVonWarengruppe.Konstanten.Count - 1;
			this.TextBoxVonArtikelnummer.Text = _FirmenDaten.Helpers.InitArtikelVon;
			this.TextBoxBisArtikelnummer.Text = _FirmenDaten.Helpers.InitArtikelBis;
			// This replaces the designer value of true, so prices start switched off.
			this.YesNoControlMitPreis.Value = false;
		}

		protected override void OnCreateControl()
		{
			TextBoxVonArtikelnummer.AllowNewArtikelnummer = true;
			TextBoxBisArtikelnummer.AllowNewArtikelnummer = true;
			base.OnCreateControl ();
		}
		#endregion

		#region Controls
		private DAL.Konstante.Forms.ComboBoxKonstante ComboBoxVonWarengruppe;
		private System.Windows.Forms.Label LabelVonWarengruppe;
		private DAL.Konstante.Forms.ComboBoxKonstante ComboBoxBisWarengruppe;
		private System.Windows.Forms.Label LabelBisWarengruppe;
		private System.Windows.Forms.Label LabelVonArtikel;
		private System.Windows.Forms.Label label1;
		private DAL.Artikel.Forms.TextBoxArtikel TextBoxVonArtikelnummer;
		private DAL.Artikel.Forms.TextBoxArtikel TextBoxBisArtikelnummer;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox TextBoxLagerplatzVon;
		private System.Windows.Forms.TextBox TextBoxLagerplatzBis;
		private System.Windows.Forms.Label label4;
		private DAL.Konstante.Forms.ComboBoxKonstante ComboBoxBisLager;
		private System.Windows.Forms.Label label6;
		private DAL.Konstante.Forms.ComboBoxKonstante ComboBoxVonLager;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label2;
		private Teslab.YesNoControl.YesNoControl YesNoControlMitPreis;
		private Teslab.AutoScalePanel.AutoScalePanel Panel;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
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
			this.YesNoControlMitPreis = new Teslab.YesNoControl.YesNoControl();
			this.label2 = new System.Windows.Forms.Label();
			this.Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Controls.Add(this.label2);
			this.Panel.Controls.Add(this.YesNoControlMitPreis);
			this.Panel.Controls.Add(this.ComboBoxBisLager);
			this.Panel.Controls.Add(this.label6);
			this.Panel.Controls.Add(this.ComboBoxVonLager);
			this.Panel.Controls.Add(this.label7);
			this.Panel.Controls.Add(this.TextBoxLagerplatzVon);
			this.Panel.Controls.Add(this.TextBoxBisArtikelnummer);
			this.Panel.Controls.Add(this.TextBoxVonArtikelnummer);
			this.Panel.Controls.Add(this.ComboBoxBisWarengruppe);
			this.Panel.Controls.Add(this.LabelBisWarengruppe);
			this.Panel.Controls.Add(this.ComboBoxVonWarengruppe);
			this.Panel.Controls.Add(this.LabelVonWarengruppe);
			this.Panel.Controls.Add(this.LabelVonArtikel);
			this.Panel.Controls.Add(this.label1);
			this.Panel.Controls.Add(this.label3);
			this.Panel.Controls.Add(this.TextBoxLagerplatzBis);
			this.Panel.Controls.Add(this.label4);
			this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.Panel.Location = new System.Drawing.Point(0, 0);
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(704, 184);
			this.Panel.TabIndex = 5;
			// 
			// ComboBoxBisLager
			// 
			this.ComboBoxBisLager.DefaultValue = null;
			this.ComboBoxBisLager.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxBisLager.Konstanten = null;
			this.ComboBoxBisLager.Location = new System.Drawing.Point(512, 8);
			this.ComboBoxBisLager.Name = "ComboBoxBisLager";
			this.ComboBoxBisLager.SelectedKonstante = null;
			this.ComboBoxBisLager.SelectedKonstanteNummer = -1;
			this.ComboBoxBisLager.SelectedKonstanteWert = "";
			this.ComboBoxBisLager.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxBisLager.TabIndex = 20;
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(440, 8);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(56, 21);
			this.label6.TabIndex = 55;
			this.label6.Text = "bis";
			// 
			// ComboBoxVonLager
			// 
			this.ComboBoxVonLager.DefaultValue = null;
			this.ComboBoxVonLager.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxVonLager.Konstanten = null;
			this.ComboBoxVonLager.Location = new System.Drawing.Point(232, 8);
			this.ComboBoxVonLager.Name = "ComboBoxVonLager";
			this.ComboBoxVonLager.SelectedKonstante = null;
			this.ComboBoxVonLager.SelectedKonstanteNummer = -1;
			this.ComboBoxVonLager.SelectedKonstanteWert = "";
			this.ComboBoxVonLager.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxVonLager.TabIndex = 10;
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(16, 8);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(200, 21);
			this.label7.TabIndex = 54;
			this.label7.Text = "Von Lager";
			// 
			// TextBoxLagerplatzVon
			// 
			this.TextBoxLagerplatzVon.Location = new System.Drawing.Point(232, 80);
			this.TextBoxLagerplatzVon.MaxLength = 6;
			this.TextBoxLagerplatzVon.Name = "TextBoxLagerplatzVon";
			this.TextBoxLagerplatzVon.Size = new System.Drawing.Size(184, 20);
			this.TextBoxLagerplatzVon.TabIndex = 70;
			this.TextBoxLagerplatzVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxBisArtikelnummer
			// 
			this.TextBoxBisArtikelnummer.ArtikelItemView = null;
			this.TextBoxBisArtikelnummer.DefaultValue = null;
			this.TextBoxBisArtikelnummer.Location = new System.Drawing.Point(512, 56);
			this.TextBoxBisArtikelnummer.MaxLength = 9;
			this.TextBoxBisArtikelnummer.Name = "TextBoxBisArtikelnummer";
			this.TextBoxBisArtikelnummer.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.VonNummer;
			this.TextBoxBisArtikelnummer.Size = new System.Drawing.Size(184, 20);
			this.TextBoxBisArtikelnummer.TabIndex = 60;
			this.TextBoxBisArtikelnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxVonArtikelnummer
			// 
			this.TextBoxVonArtikelnummer.ArtikelItemView = null;
			this.TextBoxVonArtikelnummer.DefaultValue = null;
			this.TextBoxVonArtikelnummer.Location = new System.Drawing.Point(232, 56);
			this.TextBoxVonArtikelnummer.MaxLength = 9;
			this.TextBoxVonArtikelnummer.Name = "TextBoxVonArtikelnummer";
			this.TextBoxVonArtikelnummer.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.VonNummer;
			this.TextBoxVonArtikelnummer.Size = new System.Drawing.Size(184, 20);
			this.TextBoxVonArtikelnummer.TabIndex = 50;
			this.TextBoxVonArtikelnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// ComboBoxBisWarengruppe
			// 
			this.ComboBoxBisWarengruppe.DefaultValue = null;
			this.ComboBoxBisWarengruppe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxBisWarengruppe.Konstanten = null;
			this.ComboBoxBisWarengruppe.Location = new System.Drawing.Point(512, 32);
			this.ComboBoxBisWarengruppe.Name = "ComboBoxBisWarengruppe";
			this.ComboBoxBisWarengruppe.SelectedKonstante = null;
			this.ComboBoxBisWarengruppe.SelectedKonstanteNummer = -1;
			this.ComboBoxBisWarengruppe.SelectedKonstanteWert = "";
			this.ComboBoxBisWarengruppe.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxBisWarengruppe.TabIndex = 40;
			// 
			// LabelBisWarengruppe
			// 
			this.LabelBisWarengruppe.Location = new System.Drawing.Point(440, 32);
			this.LabelBisWarengruppe.Name = "LabelBisWarengruppe";
			this.LabelBisWarengruppe.Size = new System.Drawing.Size(56, 21);
			this.LabelBisWarengruppe.TabIndex = 31;
			this.LabelBisWarengruppe.Text = "bis";
			// 
			// ComboBoxVonWarengruppe
			// 
			this.ComboBoxVonWarengruppe.DefaultValue = null;
			this.ComboBoxVonWarengruppe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxVonWarengruppe.Konstanten = null;
			this.ComboBoxVonWarengruppe.Location = new System.Drawing.Point(232, 32);
			this.ComboBoxVonWarengruppe.Name = "ComboBoxVonWarengruppe";
			this.ComboBoxVonWarengruppe.SelectedKonstante = null;
			this.ComboBoxVonWarengruppe.SelectedKonstanteNummer = -1;
			this.ComboBoxVonWarengruppe.SelectedKonstanteWert = "";
			this.ComboBoxVonWarengruppe.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxVonWarengruppe.TabIndex = 30;
			// 
			// LabelVonWarengruppe
			// 
			this.LabelVonWarengruppe.Location = new System.Drawing.Point(16, 32);
			this.LabelVonWarengruppe.Name = "LabelVonWarengruppe";
			this.LabelVonWarengruppe.Size = new System.Drawing.Size(200, 21);
			this.LabelVonWarengruppe.TabIndex = 29;
			this.LabelVonWarengruppe.Text = "Von Warengruppe";
			// 
			// LabelVonArtikel
			// 
			this.LabelVonArtikel.Location = new System.Drawing.Point(16, 56);
			this.LabelVonArtikel.Name = "LabelVonArtikel";
			this.LabelVonArtikel.Size = new System.Drawing.Size(200, 21);
			this.LabelVonArtikel.TabIndex = 29;
			this.LabelVonArtikel.Text = "Von Artikel";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(440, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 21);
			this.label1.TabIndex = 31;
			this.label1.Text = "bis";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(16, 80);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(200, 21);
			this.label3.TabIndex = 29;
			this.label3.Text = "Von Lagerplatz";
			// 
			// TextBoxLagerplatzBis
			// 
			this.TextBoxLagerplatzBis.Location = new System.Drawing.Point(512, 80);
			this.TextBoxLagerplatzBis.MaxLength = 6;
			this.TextBoxLagerplatzBis.Name = "TextBoxLagerplatzBis";
			this.TextBoxLagerplatzBis.Size = new System.Drawing.Size(184, 20);
			this.TextBoxLagerplatzBis.TabIndex = 80;
			this.TextBoxLagerplatzBis.Text = "zzzzzz";
			this.TextBoxLagerplatzBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(440, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 21);
			this.label4.TabIndex = 31;
			this.label4.Text = "bis";
			// 
			// YesNoControlMitPreis
			// 
			this.YesNoControlMitPreis.Auswahl1 = "&Ja";
			this.YesNoControlMitPreis.Auswahl2 = "&Nein";
			this.YesNoControlMitPreis.Location = new System.Drawing.Point(233, 104);
			this.YesNoControlMitPreis.Name = "YesNoControlMitPreis";
			this.YesNoControlMitPreis.Size = new System.Drawing.Size(183, 25);
			this.YesNoControlMitPreis.TabIndex = 81;
			this.YesNoControlMitPreis.Value = true;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 104);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(200, 21);
			this.label2.TabIndex = 82;
			this.label2.Text = "Mit Preis";
			// 
			// LagerlisteControl
			// 
			this.Controls.Add(this.Panel);
			this.HeaderText = "Lagerbestandsliste";
			this.Name = "LagerlisteControl";
			this.Size = new System.Drawing.Size(704, 184);
			this.Panel.ResumeLayout(false);
			this.Panel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion 

		#region Printing
		public void Print(object sender, EventArgs e)
		{
			// A new restrictions object and a new report are built on every call, so each print
			// reflects the current inputs.
			LagerlisteRestrictions restrictions = PrepareRestrictions();
			Lagerliste report = new Lagerliste(_FirmenDaten, restrictions);
			report.Print();
		}

		public void PrintPreview(object sender, EventArgs e)
		{
			LagerlisteRestrictions restrictions = PrepareRestrictions();
			Lagerliste report = new Lagerliste(_FirmenDaten, restrictions);
			MLReportPreview.Show(report);
		}

		/// <summary>
		/// PrepareRestrictions
		/// </summary>
		public LagerlisteRestrictions PrepareRestrictions()
		{
			LagerlisteRestrictions restrictions = new LagerlisteRestrictions();
			// Blank bounds are written back into the text boxes, so the user sees the limits that
			// were applied. An empty to-article becomes "999999999", which is nine digits and
			// matches the box's MaxLength of 9.
			if(TextBoxVonArtikelnummer.Text == "") TextBoxVonArtikelnummer.Text = "0";
			if(TextBoxBisArtikelnummer.Text == "") TextBoxBisArtikelnummer.Text = "999999999";
			if(TextBoxLagerplatzVon.Text == "") TextBoxLagerplatzVon.Text = "";
			// "zzzzzz" fills the location box's MaxLength of 6 and equals the designer's default.
			if(TextBoxLagerplatzBis.Text == "") TextBoxLagerplatzBis.Text = "zzzzzz";
			
			// This reads SelectedKonstante directly, so each dropdown needs a selection, which
			// InitViewLists provides.
			restrictions.LagerVon = ComboBoxVonLager.SelectedKonstante.Nummer;
			restrictions.LagerBis = ComboBoxBisLager.SelectedKonstante.Nummer;
			restrictions.LagerplatzVon = TextBoxLagerplatzVon.Text;
			restrictions.LagerplatzBis = TextBoxLagerplatzBis.Text;
			restrictions.WarengruppeVon = ComboBoxVonWarengruppe.SelectedKonstante.Nummer;
			restrictions.WarengruppeBis = ComboBoxBisWarengruppe.SelectedKonstante.Nummer;
			// The article text is passed through ArtikelnummerConverter.ToDBValue before it is
			// stored as a bound.
			restrictions.ArtikelVon = ArtikelnummerConverter.ToDBValue(TextBoxVonArtikelnummer.Text);
			restrictions.ArtikelBis = ArtikelnummerConverter.ToDBValue(TextBoxBisArtikelnummer.Text);
			restrictions.MitPreis = YesNoControlMitPreis.Value;
			return restrictions;
		}
		#endregion
	}
}
