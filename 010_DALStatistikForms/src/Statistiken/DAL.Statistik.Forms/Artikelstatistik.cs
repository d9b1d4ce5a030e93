/*
 * Shows a filter form for an article statistics report and turns its entries into an
 * ArtikelReportRestrictions object for printing or preview. InitViewLists fills the lookup lists
 * and sets every range to its widest default. The F8 and F9 menu entries both go through
 * PrepareRestrictions, which reads all controls, tidies the article number list and writes it back
 * to the text box, then hands the result to a new ArtikelStatistik report. PrepareRestrictions
 * reads SelectedKonstante from the combo boxes, so InitViewLists must have filled and selected
 * them first.
 */
using System;
using System.Windows.Forms;
using DAL;
using DAL.Artikel;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Statistik.Reports;
using DAL.Stammdaten;
using Galtaza.Controls;
using ComboBoxKonstante=DAL.Konstante.Forms.ComboBoxKonstante;
using TextBoxKontakt=DAL.Kontakt.Forms.TextBoxKontakt;
using TextBoxArtikel = DAL.Artikel.Forms.TextBoxArtikel;

namespace DAL.Statistik.Forms
{
	public class Artikelstatistik : ControlBaseFirmenDaten
	{
		private ComboBoxKonstante ComboBoxWarengruppeBis;
		private ComboBoxKonstante ComboBoxWarengruppeVon;
		private TextBoxArtikel TextBoxArtikelnummerVon;
		private TextBoxArtikel TextBoxArtikelnummerBis;
		private Label LabelZeitraumVon;
		private ComboBoxKonstante ComboBoxVerkaufsgebietBis;
		private Label LabelVerkaufsgebietBis;
		private DAL.Konstante.Forms.ComboBoxKonstante ComboBoxVerkaufsgebietVon;
		private Label LabelVerkaufsgebietVon;
		private DAL.Konstante.Forms.ComboBoxKonstante ComboBoxKundengruppeBis;
		private Label LabelKundengruppeBis;
		private DAL.Konstante.Forms.ComboBoxKonstante ComboBoxKundengruppeVon;
		private Label LabelKundengruppeVon;
		private DAL.Konstante.Forms.ComboBoxKonstante ComboBoxBrancheBis;
		private DAL.Konstante.Forms.ComboBoxKonstante ComboBoxBrancheVon;
		private Label LabelBrancheBis;
		private Label LabelBrancheVon;
		private TextBoxKontakt TextBoxVertreterBis;
		private TextBoxKontakt TextBoxVertreterVon;
		private Label LabelVertreterBis;
		private Label LabelVertreterVon;
		private TextBoxKontakt TextBoxKundennummerBis;
		private Label LabelKundennummerBis;
		private Label LabelKundennummerVON;
		private Label LabelWarengruppeBis;
		private Label LabelKopfblattDrucken;
		private DateTimePicker DateTimePickerZeitraumBis;
		private DateTimePicker DateTimePickerZeitraumVon;
		private Label LabelZeitraumBis;
		private Label LabelArtikelnummerBis;
		private Label LabelArtikelnummerVon;
		private Label LabelSortierung;
		private Label LabelWarengruppeVon;
		private TextBoxKontakt TextBoxKundennummerVon;
        protected Galtaza.YesNoControl.YesNoControl JaNeinKopfblattDrucken;
		private ComboBox ComboBoxSortierung;
		private RadioButton RadioButtonWarengruppeVerdichten;
		private RadioButton RadioButtonArtikelnummerVerdichten;
		private TextBoxKontakt TextBoxPLZBis;
		private TextBoxKontakt TextBoxPLZVon;
		private Label LabelPLZVon;
		private Label LabelPLZBis;
		private TextBox TextBoxArtikelnummerListe;
		private Label label1;
		private Label LabelAktuelleAuftraege;
        protected Galtaza.YesNoControl.YesNoControl JaNeinAktuelleAuftraege;
        protected Galtaza.YesNoControl.YesNoControl JaNeinRohaufschlag;
		private Label LabelRohaufschlag;
		private GroupBox groupBox2;
		private RadioButton RadioButtonRechnungsempfänger;
		private RadioButton RadioButtonWarenempfänger;
		private GroupBox groupBox1;
		private Galtaza.AutoScalePanel.AutoScalePanel Panel;

        /// <summary>
        /// Passes null to the base and registers no menu entries, so Print and PrintPreview cannot
        /// be reached through the menu.
        /// </summary>
        public Artikelstatistik() : base(null)
        {
            InitializeComponent();
        }

		public Artikelstatistik(DAL.Firmendaten.FirmenDaten fd): base(fd)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// Both entries call PrepareRestrictions again each time, so every run uses the current
			// state of the form.
			AddMenuItem("Drucken", Print, Shortcut.F8);
			AddMenuItem("Druckvorschau", PrintPreview, Shortcut.F9);
		}

		public override void InitViewLists()
		{
			// Everything below reads _FirmenDaten, so all lookups and defaults are skipped while
			// the designer hosts the control.
			if (DesignMode) return;

			//Artikelnummer
			TextBoxArtikelnummerVon.AllowNewArtikelnummer = true;
			TextBoxArtikelnummerBis.AllowNewArtikelnummer = true;
			// The defaults cover the widest range the fields accept: nine digits fit MaxLength 9
			// of the article boxes, and six digits fit MaxLength 6 of the customer and sales rep
			// boxes.
			TextBoxArtikelnummerVon.Text = "0";
			TextBoxArtikelnummerBis.Text = "999999999"; 
			TextBoxArtikelnummerVon.ArtikelViewList = _FirmenDaten.ArtikelViewList();
			TextBoxArtikelnummerBis.ArtikelViewList = _FirmenDaten.ArtikelViewList();

			//Kundennummer
			TextBoxKundennummerVon.AllowNewKontaktnummer = true;
			TextBoxKundennummerBis.AllowNewKontaktnummer = true;
			TextBoxKundennummerVon.Text = "0";
			TextBoxKundennummerBis.Text = "999999"; 
			TextBoxKundennummerVon.KontaktViewList = _FirmenDaten.KontaktViewList;
			TextBoxKundennummerBis.KontaktViewList = _FirmenDaten.KontaktViewList;
			
			//Vertreternummer
			TextBoxVertreterVon.AllowNewKontaktnummer = true;
			TextBoxVertreterBis.AllowNewKontaktnummer = true;
			TextBoxVertreterVon.Text = "0";
			TextBoxVertreterBis.Text = "999999"; 
			TextBoxVertreterVon.KontaktViewList = _FirmenDaten.VertreterViewList;
			TextBoxVertreterBis.KontaktViewList = _FirmenDaten.VertreterViewList;

			//Postleitzahl
			TextBoxPLZVon.AllowNewKontaktnummer = true;
			TextBoxPLZBis.AllowNewKontaktnummer = true;
			TextBoxPLZVon.Text = " ";
			// The postal code bounds are plain text, a single space and eight 'ß' filling
			// MaxLength 8. They are passed to PLZVon/PLZBis unchanged. Setting them here replaces
			// the designer text, which ends in a line break.
			TextBoxPLZBis.Text = "ßßßßßßßß"; 
			TextBoxPLZVon.KontaktViewList = _FirmenDaten.KontaktViewList;
			TextBoxPLZBis.KontaktViewList = _FirmenDaten.KontaktViewList;

			ComboBoxWarengruppeVon.Konstanten = _FirmenDaten.Konstanten.Warengruppen;
			ComboBoxWarengruppeBis.Konstanten = _FirmenDaten.Konstanten.Warengruppen;
			ComboBoxBrancheBis.Konstanten = _FirmenDaten.Konstanten.Branche;
			ComboBoxBrancheVon.Konstanten = _FirmenDaten.Konstanten.Branche;
			ComboBoxKundengruppeVon.Konstanten = _FirmenDaten.Konstanten.Kundengruppe;
			ComboBoxKundengruppeBis.Konstanten = _FirmenDaten.Konstanten.Kundengruppe;
			ComboBoxVerkaufsgebietVon.Konstanten = _FirmenDaten.Konstanten.Verkaufsgebiet;
			ComboBoxVerkaufsgebietBis.Konstanten = _FirmenDaten.Konstanten.Verkaufsgebiet;

			// Selecting the first and last entry of each list makes every range start out covering
			// all constants of that kind.
			ComboBoxWarengruppeVon.SelectedIndex = 0;
			ComboBoxWarengruppeBis.SelectedIndex = ComboBoxWarengruppeBis.Items.Count - 1;
			
			ComboBoxBrancheVon.SelectedIndex = 0;
			ComboBoxBrancheBis.SelectedIndex = ComboBoxBrancheBis.Items.Count - 1;

			ComboBoxKundengruppeVon.SelectedIndex = 0;
			ComboBoxKundengruppeBis.SelectedIndex = ComboBoxKundengruppeBis.Items.Count - 1;
			
			ComboBoxVerkaufsgebietVon.SelectedIndex = 0;
			ComboBoxVerkaufsgebietBis.SelectedIndex = ComboBoxVerkaufsgebietBis.Items.Count - 1;

			ComboBoxSortierung.SelectedIndex = 0;

			
			// DateTime.Parse reads the day-month string with the current culture. The period runs
			// from January 1 of the current year to now.
			DateTimePickerZeitraumVon.Value = DateTime.Parse("01.01." + DateTime.Now.Year.ToString());
			DateTimePickerZeitraumBis.Value = DateTime.Now;

			// The defaults are to group by article number and to go by goods recipient.
			RadioButtonArtikelnummerVerdichten.Checked = true;
			RadioButtonWarengruppeVerdichten.Checked = false;
			RadioButtonRechnungsempfänger.Checked = false;
			RadioButtonWarenempfänger.Checked = true;
		}

		#region Vom Windows Form Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode mit dem Code-Editor nicht ändern.
		/// </summary>
		private void InitializeComponent()
		{
			this.Panel = new Galtaza.AutoScalePanel.AutoScalePanel();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.RadioButtonRechnungsempfänger = new System.Windows.Forms.RadioButton();
			this.RadioButtonWarenempfänger = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.RadioButtonArtikelnummerVerdichten = new System.Windows.Forms.RadioButton();
			this.RadioButtonWarengruppeVerdichten = new System.Windows.Forms.RadioButton();
			this.LabelRohaufschlag = new System.Windows.Forms.Label();
			this.JaNeinRohaufschlag = new Galtaza.YesNoControl.YesNoControl();
			this.LabelAktuelleAuftraege = new System.Windows.Forms.Label();
			this.JaNeinAktuelleAuftraege = new Galtaza.YesNoControl.YesNoControl();
			this.label1 = new System.Windows.Forms.Label();
			this.TextBoxArtikelnummerListe = new System.Windows.Forms.TextBox();
			this.LabelPLZVon = new System.Windows.Forms.Label();
			this.LabelPLZBis = new System.Windows.Forms.Label();
			this.TextBoxPLZBis = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.TextBoxPLZVon = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.TextBoxArtikelnummerVon = new DAL.Artikel.Forms.TextBoxArtikel();
			this.TextBoxArtikelnummerBis = new DAL.Artikel.Forms.TextBoxArtikel();
			this.LabelArtikelnummerBis = new System.Windows.Forms.Label();
			this.LabelArtikelnummerVon = new System.Windows.Forms.Label();
			this.ComboBoxSortierung = new System.Windows.Forms.ComboBox();
			this.LabelSortierung = new System.Windows.Forms.Label();
			this.JaNeinKopfblattDrucken = new Galtaza.YesNoControl.YesNoControl();
			this.LabelKopfblattDrucken = new System.Windows.Forms.Label();
			this.DateTimePickerZeitraumBis = new System.Windows.Forms.DateTimePicker();
			this.DateTimePickerZeitraumVon = new System.Windows.Forms.DateTimePicker();
			this.LabelZeitraumBis = new System.Windows.Forms.Label();
			this.LabelZeitraumVon = new System.Windows.Forms.Label();
			this.ComboBoxVerkaufsgebietBis = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.LabelVerkaufsgebietBis = new System.Windows.Forms.Label();
			this.ComboBoxVerkaufsgebietVon = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.LabelVerkaufsgebietVon = new System.Windows.Forms.Label();
			this.ComboBoxKundengruppeBis = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.LabelKundengruppeBis = new System.Windows.Forms.Label();
			this.ComboBoxKundengruppeVon = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.LabelKundengruppeVon = new System.Windows.Forms.Label();
			this.ComboBoxBrancheBis = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.ComboBoxBrancheVon = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.LabelBrancheBis = new System.Windows.Forms.Label();
			this.LabelBrancheVon = new System.Windows.Forms.Label();
			this.TextBoxVertreterBis = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.TextBoxVertreterVon = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.LabelVertreterBis = new System.Windows.Forms.Label();
			this.LabelVertreterVon = new System.Windows.Forms.Label();
			this.TextBoxKundennummerBis = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.TextBoxKundennummerVon = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.LabelKundennummerBis = new System.Windows.Forms.Label();
			this.LabelKundennummerVON = new System.Windows.Forms.Label();
			this.ComboBoxWarengruppeBis = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.ComboBoxWarengruppeVon = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.LabelWarengruppeBis = new System.Windows.Forms.Label();
			this.LabelWarengruppeVon = new System.Windows.Forms.Label();
			this.Panel.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Controls.Add(this.groupBox2);
			this.Panel.Controls.Add(this.groupBox1);
			this.Panel.Controls.Add(this.LabelRohaufschlag);
			this.Panel.Controls.Add(this.JaNeinRohaufschlag);
			this.Panel.Controls.Add(this.LabelAktuelleAuftraege);
			this.Panel.Controls.Add(this.JaNeinAktuelleAuftraege);
			this.Panel.Controls.Add(this.label1);
			this.Panel.Controls.Add(this.TextBoxArtikelnummerListe);
			this.Panel.Controls.Add(this.LabelPLZVon);
			this.Panel.Controls.Add(this.LabelPLZBis);
			this.Panel.Controls.Add(this.TextBoxPLZBis);
			this.Panel.Controls.Add(this.TextBoxPLZVon);
			this.Panel.Controls.Add(this.TextBoxArtikelnummerVon);
			this.Panel.Controls.Add(this.TextBoxArtikelnummerBis);
			this.Panel.Controls.Add(this.LabelArtikelnummerBis);
			this.Panel.Controls.Add(this.LabelArtikelnummerVon);
			this.Panel.Controls.Add(this.ComboBoxSortierung);
			this.Panel.Controls.Add(this.LabelSortierung);
			this.Panel.Controls.Add(this.JaNeinKopfblattDrucken);
			this.Panel.Controls.Add(this.LabelKopfblattDrucken);
			this.Panel.Controls.Add(this.DateTimePickerZeitraumBis);
			this.Panel.Controls.Add(this.DateTimePickerZeitraumVon);
			this.Panel.Controls.Add(this.LabelZeitraumBis);
			this.Panel.Controls.Add(this.LabelZeitraumVon);
			this.Panel.Controls.Add(this.ComboBoxVerkaufsgebietBis);
			this.Panel.Controls.Add(this.LabelVerkaufsgebietBis);
			this.Panel.Controls.Add(this.ComboBoxVerkaufsgebietVon);
			this.Panel.Controls.Add(this.LabelVerkaufsgebietVon);
			this.Panel.Controls.Add(this.ComboBoxKundengruppeBis);
			this.Panel.Controls.Add(this.LabelKundengruppeBis);
			this.Panel.Controls.Add(this.ComboBoxKundengruppeVon);
			this.Panel.Controls.Add(this.LabelKundengruppeVon);
			this.Panel.Controls.Add(this.ComboBoxBrancheBis);
			this.Panel.Controls.Add(this.ComboBoxBrancheVon);
			this.Panel.Controls.Add(this.LabelBrancheBis);
			this.Panel.Controls.Add(this.LabelBrancheVon);
			this.Panel.Controls.Add(this.TextBoxVertreterBis);
			this.Panel.Controls.Add(this.TextBoxVertreterVon);
			this.Panel.Controls.Add(this.LabelVertreterBis);
			this.Panel.Controls.Add(this.LabelVertreterVon);
			this.Panel.Controls.Add(this.TextBoxKundennummerBis);
			this.Panel.Controls.Add(this.TextBoxKundennummerVon);
			this.Panel.Controls.Add(this.LabelKundennummerBis);
			this.Panel.Controls.Add(this.LabelKundennummerVON);
			this.Panel.Controls.Add(this.ComboBoxWarengruppeBis);
			this.Panel.Controls.Add(this.ComboBoxWarengruppeVon);
			this.Panel.Controls.Add(this.LabelWarengruppeBis);
			this.Panel.Controls.Add(this.LabelWarengruppeVon);
			this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.Panel.Location = new System.Drawing.Point(0, 0);
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(728, 465);
			this.Panel.TabIndex = 0;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.RadioButtonRechnungsempfänger);
			this.groupBox2.Controls.Add(this.RadioButtonWarenempfänger);
			this.groupBox2.Location = new System.Drawing.Point(440, 373);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(231, 76);
			this.groupBox2.TabIndex = 253;
			this.groupBox2.TabStop = false;
			// 
			// RadioButtonRechnungsempfänger
			// 
			this.RadioButtonRechnungsempfänger.Location = new System.Drawing.Point(6, 16);
			this.RadioButtonRechnungsempfänger.Name = "RadioButtonRechnungsempfänger";
			this.RadioButtonRechnungsempfänger.Size = new System.Drawing.Size(200, 21);
			this.RadioButtonRechnungsempfänger.TabIndex = 20;
			this.RadioButtonRechnungsempfänger.Text = "nach Rechnungsempfänger";
			// 
			// RadioButtonWarenempfänger
			// 
			this.RadioButtonWarenempfänger.Location = new System.Drawing.Point(6, 43);
			this.RadioButtonWarenempfänger.Name = "RadioButtonWarenempfänger";
			this.RadioButtonWarenempfänger.Size = new System.Drawing.Size(200, 21);
			this.RadioButtonWarenempfänger.TabIndex = 21;
			this.RadioButtonWarenempfänger.Text = "nach Warenempfänger";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.RadioButtonArtikelnummerVerdichten);
			this.groupBox1.Controls.Add(this.RadioButtonWarengruppeVerdichten);
			this.groupBox1.Location = new System.Drawing.Point(200, 373);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(231, 76);
			this.groupBox1.TabIndex = 252;
			this.groupBox1.TabStop = false;
			// 
			// RadioButtonArtikelnummerVerdichten
			// 
			this.RadioButtonArtikelnummerVerdichten.Location = new System.Drawing.Point(6, 16);
			this.RadioButtonArtikelnummerVerdichten.Name = "RadioButtonArtikelnummerVerdichten";
			this.RadioButtonArtikelnummerVerdichten.Size = new System.Drawing.Size(200, 21);
			this.RadioButtonArtikelnummerVerdichten.TabIndex = 20;
			this.RadioButtonArtikelnummerVerdichten.Text = "auf Artikelnummer verdichten";
			// 
			// RadioButtonWarengruppeVerdichten
			// 
			this.RadioButtonWarengruppeVerdichten.Location = new System.Drawing.Point(6, 43);
			this.RadioButtonWarengruppeVerdichten.Name = "RadioButtonWarengruppeVerdichten";
			this.RadioButtonWarengruppeVerdichten.Size = new System.Drawing.Size(200, 21);
			this.RadioButtonWarengruppeVerdichten.TabIndex = 21;
			this.RadioButtonWarengruppeVerdichten.Text = "auf Warengruppe verdichten";
			// 
			// LabelRohaufschlag
			// 
			this.LabelRohaufschlag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelRohaufschlag.Location = new System.Drawing.Point(8, 298);
			this.LabelRohaufschlag.Name = "LabelRohaufschlag";
			this.LabelRohaufschlag.Size = new System.Drawing.Size(184, 21);
			this.LabelRohaufschlag.TabIndex = 251;
			this.LabelRohaufschlag.Text = "Rohaufschlag andrucken";
			// 
			// JaNeinRohaufschlag
			// 
			this.JaNeinRohaufschlag.Auswahl1 = "&Ja";
			this.JaNeinRohaufschlag.Auswahl2 = "&Nein";
			this.JaNeinRohaufschlag.Location = new System.Drawing.Point(200, 298);
			this.JaNeinRohaufschlag.Name = "JaNeinRohaufschlag";
			this.JaNeinRohaufschlag.Size = new System.Drawing.Size(120, 21);
			this.JaNeinRohaufschlag.TabIndex = 250;
			this.JaNeinRohaufschlag.Value = false;
			// 
			// LabelAktuelleAuftraege
			// 
			this.LabelAktuelleAuftraege.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelAktuelleAuftraege.Location = new System.Drawing.Point(8, 322);
			this.LabelAktuelleAuftraege.Name = "LabelAktuelleAuftraege";
			this.LabelAktuelleAuftraege.Size = new System.Drawing.Size(184, 21);
			this.LabelAktuelleAuftraege.TabIndex = 249;
			this.LabelAktuelleAuftraege.Text = "inkl. aktuelle Auftragsdatei";
			// 
			// JaNeinAktuelleAuftraege
			// 
			this.JaNeinAktuelleAuftraege.Auswahl1 = "&Ja";
			this.JaNeinAktuelleAuftraege.Auswahl2 = "&Nein";
			this.JaNeinAktuelleAuftraege.Location = new System.Drawing.Point(200, 322);
			this.JaNeinAktuelleAuftraege.Name = "JaNeinAktuelleAuftraege";
			this.JaNeinAktuelleAuftraege.Size = new System.Drawing.Size(120, 21);
			this.JaNeinAktuelleAuftraege.TabIndex = 18;
			this.JaNeinAktuelleAuftraege.Value = false;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 32);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(184, 20);
			this.label1.TabIndex = 247;
			this.label1.Text = "Artikelnummer Liste (durch , getrennt)";
			// 
			// TextBoxArtikelnummerListe
			// 
			this.TextBoxArtikelnummerListe.Location = new System.Drawing.Point(200, 32);
			this.TextBoxArtikelnummerListe.Multiline = true;
			this.TextBoxArtikelnummerListe.Name = "TextBoxArtikelnummerListe";
			this.TextBoxArtikelnummerListe.Size = new System.Drawing.Size(344, 46);
			this.TextBoxArtikelnummerListe.TabIndex = 246;
			this.TextBoxArtikelnummerListe.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxArtikelnummerListe_KeyPress);
			// 
			// LabelPLZVon
			// 
			this.LabelPLZVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelPLZVon.Location = new System.Drawing.Point(8, 226);
			this.LabelPLZVon.Name = "LabelPLZVon";
			this.LabelPLZVon.Size = new System.Drawing.Size(184, 21);
			this.LabelPLZVon.TabIndex = 245;
			this.LabelPLZVon.Text = "Postleitzahl von";
			// 
			// LabelPLZBis
			// 
			this.LabelPLZBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelPLZBis.Location = new System.Drawing.Point(392, 226);
			this.LabelPLZBis.Name = "LabelPLZBis";
			this.LabelPLZBis.Size = new System.Drawing.Size(48, 21);
			this.LabelPLZBis.TabIndex = 244;
			this.LabelPLZBis.Text = "bis";
			// 
			// TextBoxPLZBis
			// 
			this.TextBoxPLZBis.DefaultValue = null;
			this.TextBoxPLZBis.KontaktView = null;
			this.TextBoxPLZBis.Location = new System.Drawing.Point(440, 226);
			this.TextBoxPLZBis.MaxLength = 8;
			this.TextBoxPLZBis.Name = "TextBoxPLZBis";
			this.TextBoxPLZBis.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.PLZ;
			this.TextBoxPLZBis.Size = new System.Drawing.Size(100, 20);
			this.TextBoxPLZBis.TabIndex = 243;
			this.TextBoxPLZBis.Text = "ßßßßßßßß\r\n";
			this.TextBoxPLZBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxPLZVon
			// 
			this.TextBoxPLZVon.DefaultValue = null;
			this.TextBoxPLZVon.KontaktView = null;
			this.TextBoxPLZVon.Location = new System.Drawing.Point(200, 226);
			this.TextBoxPLZVon.MaxLength = 8;
			this.TextBoxPLZVon.Name = "TextBoxPLZVon";
			this.TextBoxPLZVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.PLZ;
			this.TextBoxPLZVon.Size = new System.Drawing.Size(100, 20);
			this.TextBoxPLZVon.TabIndex = 242;
			this.TextBoxPLZVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxArtikelnummerVon
			// 
			this.TextBoxArtikelnummerVon.ArtikelItemView = null;
			this.TextBoxArtikelnummerVon.DefaultValue = null;
			this.TextBoxArtikelnummerVon.Location = new System.Drawing.Point(200, 8);
			this.TextBoxArtikelnummerVon.MaxLength = 9;
			this.TextBoxArtikelnummerVon.Name = "TextBoxArtikelnummerVon";
			this.TextBoxArtikelnummerVon.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.Artikelnummer;
			this.TextBoxArtikelnummerVon.Size = new System.Drawing.Size(104, 20);
			this.TextBoxArtikelnummerVon.TabIndex = 1;
			this.TextBoxArtikelnummerVon.Text = "0";
			this.TextBoxArtikelnummerVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxArtikelnummerBis
			// 
			this.TextBoxArtikelnummerBis.ArtikelItemView = null;
			this.TextBoxArtikelnummerBis.DefaultValue = null;
			this.TextBoxArtikelnummerBis.Location = new System.Drawing.Point(440, 8);
			this.TextBoxArtikelnummerBis.MaxLength = 9;
			this.TextBoxArtikelnummerBis.Name = "TextBoxArtikelnummerBis";
			this.TextBoxArtikelnummerBis.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.Artikelnummer;
			this.TextBoxArtikelnummerBis.Size = new System.Drawing.Size(104, 20);
			this.TextBoxArtikelnummerBis.TabIndex = 2;
			this.TextBoxArtikelnummerBis.Text = "999999999";
			this.TextBoxArtikelnummerBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelArtikelnummerBis
			// 
			this.LabelArtikelnummerBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelArtikelnummerBis.Location = new System.Drawing.Point(392, 8);
			this.LabelArtikelnummerBis.Name = "LabelArtikelnummerBis";
			this.LabelArtikelnummerBis.Size = new System.Drawing.Size(48, 20);
			this.LabelArtikelnummerBis.TabIndex = 241;
			this.LabelArtikelnummerBis.Text = "bis";
			// 
			// LabelArtikelnummerVon
			// 
			this.LabelArtikelnummerVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelArtikelnummerVon.Location = new System.Drawing.Point(8, 8);
			this.LabelArtikelnummerVon.Name = "LabelArtikelnummerVon";
			this.LabelArtikelnummerVon.Size = new System.Drawing.Size(184, 20);
			this.LabelArtikelnummerVon.TabIndex = 240;
			this.LabelArtikelnummerVon.Text = "Artikelnummer von";
			// 
			// ComboBoxSortierung
			// 
			this.ComboBoxSortierung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxSortierung.Items.AddRange(new System.Object[] {
																		   "Artikelnummer",
																		   "Kunde",
																		   "Vertreter",
																		   "Branche",
																		   "Kundengruppe",
																		   "Verkaufsgebiet",
																		   "Postleitzahl"});
			this.ComboBoxSortierung.Location = new System.Drawing.Point(200, 274);
			this.ComboBoxSortierung.Name = "ComboBoxSortierung";
			this.ComboBoxSortierung.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxSortierung.TabIndex = 17;
			// 
			// LabelSortierung
			// 
			this.LabelSortierung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelSortierung.Location = new System.Drawing.Point(8, 274);
			this.LabelSortierung.Name = "LabelSortierung";
			this.LabelSortierung.Size = new System.Drawing.Size(184, 21);
			this.LabelSortierung.TabIndex = 236;
			this.LabelSortierung.Text = "Sortierung";
			// 
			// JaNeinKopfblattDrucken
			// 
			this.JaNeinKopfblattDrucken.Auswahl1 = "&Ja";
			this.JaNeinKopfblattDrucken.Auswahl2 = "&Nein";
			this.JaNeinKopfblattDrucken.Location = new System.Drawing.Point(200, 346);
			this.JaNeinKopfblattDrucken.Name = "JaNeinKopfblattDrucken";
			this.JaNeinKopfblattDrucken.Size = new System.Drawing.Size(120, 21);
			this.JaNeinKopfblattDrucken.TabIndex = 19;
			this.JaNeinKopfblattDrucken.Value = false;
			// 
			// LabelKopfblattDrucken
			// 
			this.LabelKopfblattDrucken.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelKopfblattDrucken.Location = new System.Drawing.Point(8, 346);
			this.LabelKopfblattDrucken.Name = "LabelKopfblattDrucken";
			this.LabelKopfblattDrucken.Size = new System.Drawing.Size(184, 21);
			this.LabelKopfblattDrucken.TabIndex = 230;
			this.LabelKopfblattDrucken.Text = "Kopfblatt drucken";
			// 
			// DateTimePickerZeitraumBis
			// 
			this.DateTimePickerZeitraumBis.CustomFormat = "dd.MMMM.yyyy";
			this.DateTimePickerZeitraumBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.DateTimePickerZeitraumBis.Location = new System.Drawing.Point(440, 250);
			this.DateTimePickerZeitraumBis.Name = "DateTimePickerZeitraumBis";
			this.DateTimePickerZeitraumBis.Size = new System.Drawing.Size(184, 20);
			this.DateTimePickerZeitraumBis.TabIndex = 16;
			this.DateTimePickerZeitraumBis.Value = new System.DateTime(2016, 12, 31, 0, 0, 0, 0);
			// 
			// DateTimePickerZeitraumVon
			// 
			this.DateTimePickerZeitraumVon.CustomFormat = "dd.MMMM.yyyy";
			this.DateTimePickerZeitraumVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.DateTimePickerZeitraumVon.Location = new System.Drawing.Point(200, 250);
			this.DateTimePickerZeitraumVon.Name = "DateTimePickerZeitraumVon";
			this.DateTimePickerZeitraumVon.Size = new System.Drawing.Size(184, 20);
			this.DateTimePickerZeitraumVon.TabIndex = 15;
			this.DateTimePickerZeitraumVon.Value = new System.DateTime(2016, 1, 1, 0, 0, 0, 0);
			// 
			// LabelZeitraumBis
			// 
			this.LabelZeitraumBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelZeitraumBis.Location = new System.Drawing.Point(392, 250);
			this.LabelZeitraumBis.Name = "LabelZeitraumBis";
			this.LabelZeitraumBis.Size = new System.Drawing.Size(48, 20);
			this.LabelZeitraumBis.TabIndex = 227;
			this.LabelZeitraumBis.Text = "bis";
			// 
			// LabelZeitraumVon
			// 
			this.LabelZeitraumVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelZeitraumVon.Location = new System.Drawing.Point(8, 250);
			this.LabelZeitraumVon.Name = "LabelZeitraumVon";
			this.LabelZeitraumVon.Size = new System.Drawing.Size(184, 20);
			this.LabelZeitraumVon.TabIndex = 226;
			this.LabelZeitraumVon.Text = "Zeitraum von";
			// 
			// ComboBoxVerkaufsgebietBis
			// 
			this.ComboBoxVerkaufsgebietBis.DefaultValue = null;
			this.ComboBoxVerkaufsgebietBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxVerkaufsgebietBis.Konstanten = null;
			this.ComboBoxVerkaufsgebietBis.Location = new System.Drawing.Point(440, 202);
			this.ComboBoxVerkaufsgebietBis.Name = "ComboBoxVerkaufsgebietBis";
			this.ComboBoxVerkaufsgebietBis.SelectedKonstante = null;
			this.ComboBoxVerkaufsgebietBis.SelectedKonstanteNummer = -1;
			this.ComboBoxVerkaufsgebietBis.SelectedKonstanteWert = "";
			this.ComboBoxVerkaufsgebietBis.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxVerkaufsgebietBis.TabIndex = 14;
			// 
			// LabelVerkaufsgebietBis
			// 
			this.LabelVerkaufsgebietBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelVerkaufsgebietBis.Location = new System.Drawing.Point(392, 202);
			this.LabelVerkaufsgebietBis.Name = "LabelVerkaufsgebietBis";
			this.LabelVerkaufsgebietBis.Size = new System.Drawing.Size(48, 21);
			this.LabelVerkaufsgebietBis.TabIndex = 223;
			this.LabelVerkaufsgebietBis.Text = "bis";
			// 
			// ComboBoxVerkaufsgebietVon
			// 
			this.ComboBoxVerkaufsgebietVon.DefaultValue = null;
			this.ComboBoxVerkaufsgebietVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxVerkaufsgebietVon.Konstanten = null;
			this.ComboBoxVerkaufsgebietVon.Location = new System.Drawing.Point(200, 202);
			this.ComboBoxVerkaufsgebietVon.Name = "ComboBoxVerkaufsgebietVon";
			this.ComboBoxVerkaufsgebietVon.SelectedKonstante = null;
			this.ComboBoxVerkaufsgebietVon.SelectedKonstanteNummer = -1;
			this.ComboBoxVerkaufsgebietVon.SelectedKonstanteWert = "";
			this.ComboBoxVerkaufsgebietVon.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxVerkaufsgebietVon.TabIndex = 13;
			// 
			// LabelVerkaufsgebietVon
			// 
			this.LabelVerkaufsgebietVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelVerkaufsgebietVon.Location = new System.Drawing.Point(8, 202);
			this.LabelVerkaufsgebietVon.Name = "LabelVerkaufsgebietVon";
			this.LabelVerkaufsgebietVon.Size = new System.Drawing.Size(184, 21);
			this.LabelVerkaufsgebietVon.TabIndex = 221;
			this.LabelVerkaufsgebietVon.Text = "Verkaufsgebiet von";
			// 
			// ComboBoxKundengruppeBis
			// 
			this.ComboBoxKundengruppeBis.DefaultValue = null;
			this.ComboBoxKundengruppeBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxKundengruppeBis.Konstanten = null;
			this.ComboBoxKundengruppeBis.Location = new System.Drawing.Point(440, 178);
			this.ComboBoxKundengruppeBis.Name = "ComboBoxKundengruppeBis";
			this.ComboBoxKundengruppeBis.SelectedKonstante = null;
			this.ComboBoxKundengruppeBis.SelectedKonstanteNummer = -1;
			this.ComboBoxKundengruppeBis.SelectedKonstanteWert = "";
			this.ComboBoxKundengruppeBis.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxKundengruppeBis.TabIndex = 12;
			// 
			// LabelKundengruppeBis
			// 
			this.LabelKundengruppeBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelKundengruppeBis.Location = new System.Drawing.Point(392, 178);
			this.LabelKundengruppeBis.Name = "LabelKundengruppeBis";
			this.LabelKundengruppeBis.Size = new System.Drawing.Size(48, 21);
			this.LabelKundengruppeBis.TabIndex = 219;
			this.LabelKundengruppeBis.Text = "bis";
			// 
			// ComboBoxKundengruppeVon
			// 
			this.ComboBoxKundengruppeVon.DefaultValue = null;
			this.ComboBoxKundengruppeVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxKundengruppeVon.Konstanten = null;
			this.ComboBoxKundengruppeVon.Location = new System.Drawing.Point(200, 178);
			this.ComboBoxKundengruppeVon.Name = "ComboBoxKundengruppeVon";
			this.ComboBoxKundengruppeVon.SelectedKonstante = null;
			this.ComboBoxKundengruppeVon.SelectedKonstanteNummer = -1;
			this.ComboBoxKundengruppeVon.SelectedKonstanteWert = "";
			this.ComboBoxKundengruppeVon.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxKundengruppeVon.TabIndex = 11;
			// 
			// LabelKundengruppeVon
			// 
			this.LabelKundengruppeVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelKundengruppeVon.Location = new System.Drawing.Point(8, 178);
			this.LabelKundengruppeVon.Name = "LabelKundengruppeVon";
			this.LabelKundengruppeVon.Size = new System.Drawing.Size(184, 21);
			this.LabelKundengruppeVon.TabIndex = 217;
			this.LabelKundengruppeVon.Text = "Kundengruppe von";
			// 
			// ComboBoxBrancheBis
			// 
			this.ComboBoxBrancheBis.DefaultValue = null;
			this.ComboBoxBrancheBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxBrancheBis.Konstanten = null;
			this.ComboBoxBrancheBis.Location = new System.Drawing.Point(440, 154);
			this.ComboBoxBrancheBis.Name = "ComboBoxBrancheBis";
			this.ComboBoxBrancheBis.SelectedKonstante = null;
			this.ComboBoxBrancheBis.SelectedKonstanteNummer = -1;
			this.ComboBoxBrancheBis.SelectedKonstanteWert = "";
			this.ComboBoxBrancheBis.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxBrancheBis.TabIndex = 10;
			// 
			// ComboBoxBrancheVon
			// 
			this.ComboBoxBrancheVon.DefaultValue = null;
			this.ComboBoxBrancheVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxBrancheVon.Konstanten = null;
			this.ComboBoxBrancheVon.Location = new System.Drawing.Point(200, 154);
			this.ComboBoxBrancheVon.Name = "ComboBoxBrancheVon";
			this.ComboBoxBrancheVon.SelectedKonstante = null;
			this.ComboBoxBrancheVon.SelectedKonstanteNummer = -1;
			this.ComboBoxBrancheVon.SelectedKonstanteWert = "";
			this.ComboBoxBrancheVon.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxBrancheVon.TabIndex = 9;
			// 
			// LabelBrancheBis
			// 
			this.LabelBrancheBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelBrancheBis.Location = new System.Drawing.Point(392, 154);
			this.LabelBrancheBis.Name = "LabelBrancheBis";
			this.LabelBrancheBis.Size = new System.Drawing.Size(48, 21);
			this.LabelBrancheBis.TabIndex = 215;
			this.LabelBrancheBis.Text = "bis";
			// 
			// LabelBrancheVon
			// 
			this.LabelBrancheVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelBrancheVon.Location = new System.Drawing.Point(8, 154);
			this.LabelBrancheVon.Name = "LabelBrancheVon";
			this.LabelBrancheVon.Size = new System.Drawing.Size(184, 21);
			this.LabelBrancheVon.TabIndex = 214;
			this.LabelBrancheVon.Text = "Branche von";
			// 
			// TextBoxVertreterBis
			// 
			this.TextBoxVertreterBis.DefaultValue = null;
			this.TextBoxVertreterBis.KontaktView = null;
			this.TextBoxVertreterBis.Location = new System.Drawing.Point(440, 130);
			this.TextBoxVertreterBis.MaxLength = 6;
			this.TextBoxVertreterBis.Name = "TextBoxVertreterBis";
			this.TextBoxVertreterBis.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
			this.TextBoxVertreterBis.Size = new System.Drawing.Size(100, 20);
			this.TextBoxVertreterBis.TabIndex = 8;
			this.TextBoxVertreterBis.Text = "999999";
			this.TextBoxVertreterBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxVertreterVon
			// 
			this.TextBoxVertreterVon.DefaultValue = null;
			this.TextBoxVertreterVon.KontaktView = null;
			this.TextBoxVertreterVon.Location = new System.Drawing.Point(200, 130);
			this.TextBoxVertreterVon.MaxLength = 6;
			this.TextBoxVertreterVon.Name = "TextBoxVertreterVon";
			this.TextBoxVertreterVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
			this.TextBoxVertreterVon.Size = new System.Drawing.Size(100, 20);
			this.TextBoxVertreterVon.TabIndex = 7;
			this.TextBoxVertreterVon.Text = "0";
			this.TextBoxVertreterVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelVertreterBis
			// 
			this.LabelVertreterBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelVertreterBis.Location = new System.Drawing.Point(392, 130);
			this.LabelVertreterBis.Name = "LabelVertreterBis";
			this.LabelVertreterBis.Size = new System.Drawing.Size(48, 20);
			this.LabelVertreterBis.TabIndex = 210;
			this.LabelVertreterBis.Text = "bis";
			// 
			// LabelVertreterVon
			// 
			this.LabelVertreterVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelVertreterVon.Location = new System.Drawing.Point(8, 130);
			this.LabelVertreterVon.Name = "LabelVertreterVon";
			this.LabelVertreterVon.Size = new System.Drawing.Size(184, 20);
			this.LabelVertreterVon.TabIndex = 209;
			this.LabelVertreterVon.Text = "Vertreter von";
			// 
			// TextBoxKundennummerBis
			// 
			this.TextBoxKundennummerBis.DefaultValue = null;
			this.TextBoxKundennummerBis.KontaktView = null;
			this.TextBoxKundennummerBis.Location = new System.Drawing.Point(440, 106);
			this.TextBoxKundennummerBis.MaxLength = 6;
			this.TextBoxKundennummerBis.Name = "TextBoxKundennummerBis";
			this.TextBoxKundennummerBis.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
			this.TextBoxKundennummerBis.Size = new System.Drawing.Size(100, 20);
			this.TextBoxKundennummerBis.TabIndex = 6;
			this.TextBoxKundennummerBis.Text = "999999";
			this.TextBoxKundennummerBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxKundennummerVon
			// 
			this.TextBoxKundennummerVon.DefaultValue = null;
			this.TextBoxKundennummerVon.KontaktView = null;
			this.TextBoxKundennummerVon.Location = new System.Drawing.Point(200, 106);
			this.TextBoxKundennummerVon.MaxLength = 6;
			this.TextBoxKundennummerVon.Name = "TextBoxKundennummerVon";
			this.TextBoxKundennummerVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
			this.TextBoxKundennummerVon.Size = new System.Drawing.Size(100, 20);
			this.TextBoxKundennummerVon.TabIndex = 5;
			this.TextBoxKundennummerVon.Text = "0";
			this.TextBoxKundennummerVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelKundennummerBis
			// 
			this.LabelKundennummerBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelKundennummerBis.Location = new System.Drawing.Point(392, 106);
			this.LabelKundennummerBis.Name = "LabelKundennummerBis";
			this.LabelKundennummerBis.Size = new System.Drawing.Size(48, 20);
			this.LabelKundennummerBis.TabIndex = 208;
			this.LabelKundennummerBis.Text = "bis";
			// 
			// LabelKundennummerVON
			// 
			this.LabelKundennummerVON.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelKundennummerVON.Location = new System.Drawing.Point(8, 106);
			this.LabelKundennummerVON.Name = "LabelKundennummerVON";
			this.LabelKundennummerVON.Size = new System.Drawing.Size(184, 20);
			this.LabelKundennummerVON.TabIndex = 207;
			this.LabelKundennummerVON.Text = "Kundennummer von";
			// 
			// ComboBoxWarengruppeBis
			// 
			this.ComboBoxWarengruppeBis.DefaultValue = null;
			this.ComboBoxWarengruppeBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxWarengruppeBis.Konstanten = null;
			this.ComboBoxWarengruppeBis.Location = new System.Drawing.Point(440, 82);
			this.ComboBoxWarengruppeBis.Name = "ComboBoxWarengruppeBis";
			this.ComboBoxWarengruppeBis.SelectedKonstante = null;
			this.ComboBoxWarengruppeBis.SelectedKonstanteNummer = -1;
			this.ComboBoxWarengruppeBis.SelectedKonstanteWert = "";
			this.ComboBoxWarengruppeBis.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxWarengruppeBis.TabIndex = 4;
			// 
			// ComboBoxWarengruppeVon
			// 
			this.ComboBoxWarengruppeVon.DefaultValue = null;
			this.ComboBoxWarengruppeVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxWarengruppeVon.Konstanten = null;
			this.ComboBoxWarengruppeVon.Location = new System.Drawing.Point(200, 82);
			this.ComboBoxWarengruppeVon.Name = "ComboBoxWarengruppeVon";
			this.ComboBoxWarengruppeVon.SelectedKonstante = null;
			this.ComboBoxWarengruppeVon.SelectedKonstanteNummer = -1;
			this.ComboBoxWarengruppeVon.SelectedKonstanteWert = "";
			this.ComboBoxWarengruppeVon.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxWarengruppeVon.TabIndex = 3;
			// 
			// LabelWarengruppeBis
			// 
			this.LabelWarengruppeBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelWarengruppeBis.Location = new System.Drawing.Point(392, 82);
			this.LabelWarengruppeBis.Name = "LabelWarengruppeBis";
			this.LabelWarengruppeBis.Size = new System.Drawing.Size(48, 21);
			this.LabelWarengruppeBis.TabIndex = 215;
			this.LabelWarengruppeBis.Text = "bis";
			// 
			// LabelWarengruppeVon
			// 
			this.LabelWarengruppeVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelWarengruppeVon.Location = new System.Drawing.Point(8, 82);
			this.LabelWarengruppeVon.Name = "LabelWarengruppeVon";
			this.LabelWarengruppeVon.Size = new System.Drawing.Size(184, 21);
			this.LabelWarengruppeVon.TabIndex = 214;
			this.LabelWarengruppeVon.Text = "Warengruppe von";
			// 
			// Artikelstatistik
			// 
			this.Controls.Add(this.Panel);
			this.HeaderText = "Artikelstatistik";
			this.Name = "Artikelstatistik";
			this.Size = new System.Drawing.Size(728, 467);
			this.Panel.ResumeLayout(false);
			this.Panel.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		

		/// <summary>
		/// Builds a new report from fresh restrictions and shows it in the preview window instead
		/// of printing.
		/// </summary>
		public void PrintPreview(object sender, EventArgs e)
		{
			ArtikelReportRestrictions restrictions = PrepareRestrictions();
			ArtikelStatistik report = new ArtikelStatistik(_FirmenDaten, restrictions);
			MLReportPreview.Show(report);
		}

		public void Print(object sender, EventArgs e)
		{
			ArtikelReportRestrictions restrictions = PrepareRestrictions();
			ArtikelStatistik report = new ArtikelStatistik(_FirmenDaten, restrictions);
			report.Print();
		}



		/// <summary>
		/// Liest die angegebenen Werte in die Struktur ArtikelReportRestrictions ein.
		/// </summary>
		public ArtikelReportRestrictions PrepareRestrictions()
		{
			ArtikelReportRestrictions restrictions = new ArtikelReportRestrictions();

      // Empty number boxes are reset to their default bounds in the form itself, so the int.Parse
      // calls further down never get an empty string.
      if (TextBoxKundennummerVon.Text == "") TextBoxKundennummerVon.Text = "0";
      if (TextBoxKundennummerBis.Text == "") TextBoxKundennummerBis.Text = "999999";
      if (TextBoxVertreterVon.Text == "") TextBoxVertreterVon.Text = "0";
      if (TextBoxVertreterBis.Text == "") TextBoxVertreterBis.Text = "999999";
			
			restrictions.ArtikelVon = ArtikelnummerConverter.ToDBValue(TextBoxArtikelnummerVon.Text);
			restrictions.ArtikelBis = ArtikelnummerConverter.ToDBValue(TextBoxArtikelnummerBis.Text);
		  restrictions.Artikelnummerliste = TextBoxArtikelnummerListe.Text.Trim();

		  string alist = "";
		  string alistDB = "";

		  //Ermitteln der Artikelnummernliste (Anzeige und DB) (Skippen nicht abfragbare Artikelnummern
		  string[] an = restrictions.Artikelnummerliste.Replace(",", " ").Replace(".", " ").Replace(";", " ").Split();
		  // Commas, dots and semicolons were replaced by spaces, and Split() without arguments
		  // splits on whitespace. Doubled separators therefore produce empty entries, which the
		  // check below skips.
		  foreach (string artnr in an)
		  {
		    if (artnr.Trim() != "")
		    {
		      try
		      {
		        // Text that is not a number throws and is dropped by the empty catch, and zero or
		        // negative numbers are left out. For example, "12,0;abc 7" keeps only 12 and 7.
		        if (int.Parse(artnr.Trim()) > 0)
		        {
		          // Both strings start with a separator. The display list collects ", 12, 7", and
		          // the database list collects each converted number in single quotes after a
		          // comma.
		          alist = alist + ", " + artnr.Trim();
		          alistDB = alistDB + ",'" + ArtikelnummerConverter.ToDBValue(artnr.Trim()) + "'";
		        }
		      }
		      catch
		      {
		      }
		    }
		  }

		  if (alist.Length > 0)
		  {
		    // Cuts the leading ", " and ",", so the display list becomes "12, 7" and the database
		    // list holds the two quoted values separated by a comma.
		    restrictions.Artikelnummerliste = alist.Substring(2);
		    restrictions.ArtikelnummerlisteDB = alistDB.Substring(1);
		  }
		  else
		  {
		    restrictions.Artikelnummerliste = "";
		    restrictions.ArtikelnummerlisteDB = "";
		  }

		  // Writes the cleaned list back into the box, so the user sees exactly which numbers the
		  // report used.
		  TextBoxArtikelnummerListe.Text = restrictions.Artikelnummerliste;
		  TextBoxArtikelnummerListe.Refresh();


			// Needs a selected entry in each combo box, which InitViewLists provides.
			restrictions.WarengruppeVon = ComboBoxWarengruppeVon.SelectedKonstante.Nummer;
			restrictions.WarengruppeBis = ComboBoxWarengruppeBis.SelectedKonstante.Nummer;
      // int.Parse throws if a box holds anything other than digits. Empty boxes were already given
      // defaults above.
      restrictions.KundeVon = int.Parse(TextBoxKundennummerVon.Text);
      restrictions.KundeBis = int.Parse(TextBoxKundennummerBis.Text);
			restrictions.VertreterVon = int.Parse(TextBoxVertreterVon.Text);
			restrictions.VertreterBis = int.Parse(TextBoxVertreterBis.Text);
			restrictions.BrancheVon = ComboBoxBrancheVon.SelectedKonstante.Nummer;
			restrictions.BrancheBis = ComboBoxBrancheBis.SelectedKonstante.Nummer;
			restrictions.KundengruppeVon = ComboBoxKundengruppeVon.SelectedKonstante.Nummer;
			restrictions.KundengruppeBis = ComboBoxKundengruppeBis.SelectedKonstante.Nummer;
			restrictions.VerkaufsgebietVon = ComboBoxVerkaufsgebietVon.SelectedKonstante.Nummer;
			restrictions.VerkaufsgebietBis = ComboBoxVerkaufsgebietBis.SelectedKonstante.Nummer;
			restrictions.PLZVon = TextBoxPLZVon.Text;
			restrictions.PLZBis = TextBoxPLZBis.Text;
			restrictions.DatumVon = DateTimePickerZeitraumVon.Value;
			restrictions.DatumBis = DateTimePickerZeitraumBis.Value;

      // Cuts both bounds to whole days, from 00:00:00 on the first day to 23:59:59 on the last. An
      // end value of 14:30 therefore still includes the rest of that day.
      restrictions.DatumVon = new DateTime(restrictions.DatumVon.Year, restrictions.DatumVon.Month, restrictions.DatumVon.Day, 0, 0, 0);
      restrictions.DatumBis = new DateTime(restrictions.DatumBis.Year, restrictions.DatumBis.Month, restrictions.DatumBis.Day, 23, 59, 59);

			restrictions.KopfblattDrucken = JaNeinKopfblattDrucken.Value;
			restrictions.InklAktuelleAuftraege = JaNeinAktuelleAuftraege.Value;
			restrictions.Rohaufschlag = JaNeinRohaufschlag.Value;

			restrictions.WarengruppeVerdichten = RadioButtonWarengruppeVerdichten.Checked;
			restrictions.ArtikelnummerVerdichten = RadioButtonArtikelnummerVerdichten.Checked;
			// Sortierkriterium receives the displayed item text, for example "Kunde".
			if(ComboBoxSortierung.SelectedItem.ToString() == "")
				restrictions.Sortierkriterium = "Artikelnummer";
			else
				restrictions.Sortierkriterium = ComboBoxSortierung.SelectedItem.ToString();

			// WarenEmpfaenger is true unless the invoice recipient option is checked.
			restrictions.WarenEmpfaenger = !RadioButtonRechnungsempfänger.Checked;

			return restrictions;
		}

	  private void TextBoxArtikelnummerListe_KeyPress(object sender, KeyPressEventArgs e)
	  {
	    // Allows digits, space, comma and backspace and blocks every other typed character.
	    // char.IsNumber also accepts other Unicode digits. Pasted text does not pass through
	    // KeyPress, which is why PrepareRestrictions also accepts dots and semicolons and skips
	    // anything that does not parse.
	    if (char.IsNumber(e.KeyChar) || (e.KeyChar == ' ') || (e.KeyChar == ',') || (e.KeyChar == (char) Keys.Back))
	    {
	      e.Handled = false;
	    }
	    else
	    {
	      e.Handled = true;
	    }
	  }
	}
}
