/*
 * A Windows Forms control collects filter, sort and grouping choices for a customer statistics
 * report and passes them to KundenStatistik for preview or printing. The constructor that takes
 * company data adds F8 and F9 menu entries bound to Print and PrintPreview. InitViewLists binds
 * the contact and constant lists from _FirmenDaten, cast to FirmenStammdaten, and sets default
 * ranges. Both print handlers call PrepareRestrictions, which reads the current state of every
 * control into a new KundenReportRestrictions object. InitViewLists has to run first, because the
 * combo boxes read by PrepareRestrictions get their constants only there.
 */
using System;
using System.Windows.Forms;

using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Kontakt.Forms;
using DAL.Konstante;
using DAL.Konstante.Forms;
using DAL.Common;
using DAL.Stammdaten;
using DAL.Common.Reports;

using DAL.Statistik.Reports;

namespace DAL.Statistik.Forms
{
	public  class Kundenstatistik : DAL.Common.Forms.ControlBaseFirmenDaten
	{
        private ComboBox ComboBoxSortierung;
        private Label LabelSortierung;
        protected Galtaza.YesNoControl.YesNoControl JaNeinKopfblattDrucken;
        private Label LabelKopfblattDrucken;
        private DateTimePicker DateTimePickerZeitraumBis;
        private DateTimePicker DateTimePickerZeitraumVon;
        private Label LabelZeitraumBis;
        private Label LabelZeitraumVon;
        private ComboBoxKonstante ComboBoxVerkaufsgebietBis;
        private Label LabelVerkaufsgebietBis;
        private ComboBoxKonstante ComboBoxVerkaufsgebietVon;
        private Label LabelVerkaufsgebietVon;
        private ComboBoxKonstante ComboBoxKundengruppeBis;
        private Label LabelKundengruppeBis;
        private ComboBoxKonstante ComboBoxKundengruppeVon;
        private Label LabelKundengruppeVon;
        private ComboBoxKonstante ComboBoxBrancheBis;
        private ComboBoxKonstante ComboBoxBrancheVon;
        private Label LabelBrancheBis;
        private Label LabelBrancheVon;
        private TextBoxKontakt TextBoxVertreterBis;
        private TextBoxKontakt TextBoxVertreterVon;
        private Label LabelVertreterBis;
        private Label LabelVertreterVon;
        private TextBoxKontakt TextBoxKundennummerBis;
        private TextBoxKontakt TextBoxKundennummerVon;
        private Label LabelKundennummerBis;
        private Label LabelKundennummerVon;
        private RadioButton RadioButtonRechnungsempfängerchnungenVerdichten;
        private RadioButton RadioButtonWarengruppeVerdichten;
        private RadioButton RadioButtonKundennummerVerdichten;
        private Label LabelAktuelleAuftraege;
        protected Galtaza.YesNoControl.YesNoControl JaNeinAktuelleAuftraege;
        private RadioButton RadioButtonArtikelnummerverdichten;
        protected Galtaza.YesNoControl.YesNoControl JaNeinRohaufschlag;
        private Label LabelRohaufschlag;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private RadioButton RadioButtonRechnungsempfänger;
        private RadioButton RadioButtonWarenempfänger;
        private Galtaza.AutoScalePanel.AutoScalePanel Panel;

		//Konstruktoren
		public Kundenstatistik()
            : base((FirmenDaten)null)
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung.
			//
			InitializeComponent();
		}

        /// <summary>
        /// Only this constructor registers the print menu entries. The parameterless one passes
        /// null company data to the base and adds no entries.
        /// </summary>
        public Kundenstatistik(FirmenDaten fd)
            : base(fd)
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung.
            //
            InitializeComponent();

            // Each handler builds its restrictions at the moment it is invoked, so the shortcuts
            // always use whatever the user has entered so far.
            this.AddMenuItem("Drucken", new EventHandler(this.Print), System.Windows.Forms.Shortcut.F8);
            this.AddMenuItem("Druckvorschau", new EventHandler(this.PrintPreview), System.Windows.Forms.Shortcut.F9);            
        }

		//public Methoden
		public override void InitViewLists()
		{
			// At design time the control comes from the parameterless constructor, so the casts
			// and list lookups on _FirmenDaten below are skipped.
			if(this.DesignMode)
				return;

            TextBoxKundennummerVon.AllowNewKontaktnummer = true;
            TextBoxKundennummerBis.AllowNewKontaktnummer = true;
            // 0 and 999999 span every value that fits MaxLength 6. They match the fallbacks
            // PrepareRestrictions writes into empty boxes.
            TextBoxKundennummerVon.Text = "0";
            TextBoxKundennummerBis.Text = "999999";
            TextBoxKundennummerVon.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KontaktViewList;
            TextBoxKundennummerBis.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KontaktViewList;

            TextBoxVertreterVon.AllowNewKontaktnummer = true;
            TextBoxVertreterBis.AllowNewKontaktnummer = true;
            TextBoxVertreterVon.Text = "0";
            TextBoxVertreterBis.Text = "999999";
            // The representative range searches VertreterViewList, not the general contact list
            // used for the customer range.
            TextBoxVertreterVon.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).VertreterViewList;
            TextBoxVertreterBis.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).VertreterViewList;

            // The from and to combo boxes of each category share the same constant list, so their
            // indices refer to the same entries.
            ComboBoxBrancheBis.Konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten.Branche;
            ComboBoxBrancheVon.Konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten.Branche;
            ComboBoxKundengruppeVon.Konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten.Kundengruppe;
            ComboBoxKundengruppeBis.Konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten.Kundengruppe;
            ComboBoxVerkaufsgebietVon.Konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten.Verkaufsgebiet;
            ComboBoxVerkaufsgebietBis.Konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten.Verkaufsgebiet;

            // The first item for "von" and the last for "bis" make the default range cover the
            // whole list.
            ComboBoxBrancheVon.SelectedIndex = 0;
            ComboBoxBrancheBis.SelectedIndex = ComboBoxBrancheBis.Items.Count - 1;
            ComboBoxKundengruppeVon.SelectedIndex = 0;
            ComboBoxKundengruppeBis.SelectedIndex = ComboBoxKundengruppeBis.Items.Count - 1;
            ComboBoxVerkaufsgebietVon.SelectedIndex = 0;
            ComboBoxVerkaufsgebietBis.SelectedIndex = ComboBoxVerkaufsgebietBis.Items.Count - 1;
            ComboBoxSortierung.SelectedIndex = 0;
            // The day and month are both 1, so their order in the current culture does not matter.
            // The result is January 1 of the current year whenever the culture accepts dots as
            // date separators.
            DateTimePickerZeitraumVon.Value = DateTime.Parse("01.01."+DateTime.Now.Year.ToString());
            DateTimePickerZeitraumBis.Value = System.DateTime.Now;
            // Radio buttons inside one GroupBox are mutually exclusive. These lines preselect
            // customer-number grouping in groupBox1 and goods recipient in groupBox2.
            RadioButtonKundennummerVerdichten.Checked = true;
            RadioButtonWarengruppeVerdichten.Checked = false;
            RadioButtonRechnungsempfängerchnungenVerdichten.Checked = false;
            RadioButtonRechnungsempfänger.Checked = false;
            RadioButtonWarenempfänger.Checked = true;
        }


		//private Methoden
		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.Panel = new Galtaza.AutoScalePanel.AutoScalePanel();
            this.LabelRohaufschlag = new System.Windows.Forms.Label();
            this.JaNeinRohaufschlag = new Galtaza.YesNoControl.YesNoControl();
            this.RadioButtonArtikelnummerverdichten = new System.Windows.Forms.RadioButton();
            this.LabelAktuelleAuftraege = new System.Windows.Forms.Label();
            this.JaNeinAktuelleAuftraege = new Galtaza.YesNoControl.YesNoControl();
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
            this.LabelKundennummerVon = new System.Windows.Forms.Label();
            this.RadioButtonRechnungsempfängerchnungenVerdichten = new System.Windows.Forms.RadioButton();
            this.RadioButtonWarengruppeVerdichten = new System.Windows.Forms.RadioButton();
            this.RadioButtonKundennummerVerdichten = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.RadioButtonRechnungsempfänger = new System.Windows.Forms.RadioButton();
            this.RadioButtonWarenempfänger = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.Panel.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Controls.Add(this.groupBox1);
            this.Panel.Controls.Add(this.groupBox2);
            this.Panel.Controls.Add(this.LabelRohaufschlag);
            this.Panel.Controls.Add(this.JaNeinRohaufschlag);
            this.Panel.Controls.Add(this.LabelAktuelleAuftraege);
            this.Panel.Controls.Add(this.JaNeinAktuelleAuftraege);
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
            this.Panel.Controls.Add(this.LabelKundennummerVon);
            this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel.Location = new System.Drawing.Point(0, 0);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(728, 382);
            this.Panel.TabIndex = 0;
            // 
            // LabelRohaufschlag
            // 
            this.LabelRohaufschlag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelRohaufschlag.Location = new System.Drawing.Point(8, 176);
            this.LabelRohaufschlag.Name = "LabelRohaufschlag";
            this.LabelRohaufschlag.Size = new System.Drawing.Size(184, 21);
            this.LabelRohaufschlag.TabIndex = 252;
            this.LabelRohaufschlag.Text = "Rohaufschlag andrucken";
            // 
            // JaNeinRohaufschlag
            // 
            this.JaNeinRohaufschlag.Auswahl1 = "&Ja";
            this.JaNeinRohaufschlag.Auswahl2 = "&Nein";
            this.JaNeinRohaufschlag.Location = new System.Drawing.Point(200, 176);
            this.JaNeinRohaufschlag.Name = "JaNeinRohaufschlag";
            this.JaNeinRohaufschlag.Size = new System.Drawing.Size(120, 21);
            this.JaNeinRohaufschlag.TabIndex = 230;
            this.JaNeinRohaufschlag.Value = false;
            // 
            // RadioButtonArtikelnummerverdichten
            // 
            this.RadioButtonArtikelnummerverdichten.Location = new System.Drawing.Point(6, 61);
            this.RadioButtonArtikelnummerverdichten.Name = "RadioButtonArtikelnummerverdichten";
            this.RadioButtonArtikelnummerverdichten.Size = new System.Drawing.Size(200, 24);
            this.RadioButtonArtikelnummerverdichten.TabIndex = 241;
            this.RadioButtonArtikelnummerverdichten.Text = "auf Artikelnummer verdichten";
            // 
            // LabelAktuelleAuftraege
            // 
            this.LabelAktuelleAuftraege.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelAktuelleAuftraege.Location = new System.Drawing.Point(8, 200);
            this.LabelAktuelleAuftraege.Name = "LabelAktuelleAuftraege";
            this.LabelAktuelleAuftraege.Size = new System.Drawing.Size(184, 23);
            this.LabelAktuelleAuftraege.TabIndex = 238;
            this.LabelAktuelleAuftraege.Text = "inkl. aktuelle Auftragsdatei";
            // 
            // JaNeinAktuelleAuftraege
            // 
            this.JaNeinAktuelleAuftraege.Auswahl1 = "&Ja";
            this.JaNeinAktuelleAuftraege.Auswahl2 = "&Nein";
            this.JaNeinAktuelleAuftraege.Location = new System.Drawing.Point(200, 200);
            this.JaNeinAktuelleAuftraege.Name = "JaNeinAktuelleAuftraege";
            this.JaNeinAktuelleAuftraege.Size = new System.Drawing.Size(120, 24);
            this.JaNeinAktuelleAuftraege.TabIndex = 237;
            this.JaNeinAktuelleAuftraege.Value = false;
            // 
            // ComboBoxSortierung
            // 
            this.ComboBoxSortierung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxSortierung.Items.AddRange(new object[] {
            "Kunde",
            "Vertreter",
            "Branche",
            "Kundengruppe",
            "Verkaufsgebiet",
            "Wert/Umsatz"});
            this.ComboBoxSortierung.Location = new System.Drawing.Point(200, 152);
            this.ComboBoxSortierung.Name = "ComboBoxSortierung";
            this.ComboBoxSortierung.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxSortierung.TabIndex = 227;
            // 
            // LabelSortierung
            // 
            this.LabelSortierung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelSortierung.Location = new System.Drawing.Point(8, 152);
            this.LabelSortierung.Name = "LabelSortierung";
            this.LabelSortierung.Size = new System.Drawing.Size(184, 23);
            this.LabelSortierung.TabIndex = 236;
            this.LabelSortierung.Text = "Sortierung";
            // 
            // JaNeinKopfblattDrucken
            // 
            this.JaNeinKopfblattDrucken.Auswahl1 = "&Ja";
            this.JaNeinKopfblattDrucken.Auswahl2 = "&Nein";
            this.JaNeinKopfblattDrucken.Location = new System.Drawing.Point(200, 224);
            this.JaNeinKopfblattDrucken.Name = "JaNeinKopfblattDrucken";
            this.JaNeinKopfblattDrucken.Size = new System.Drawing.Size(120, 24);
            this.JaNeinKopfblattDrucken.TabIndex = 238;
            this.JaNeinKopfblattDrucken.Value = false;
            // 
            // LabelKopfblattDrucken
            // 
            this.LabelKopfblattDrucken.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelKopfblattDrucken.Location = new System.Drawing.Point(8, 224);
            this.LabelKopfblattDrucken.Name = "LabelKopfblattDrucken";
            this.LabelKopfblattDrucken.Size = new System.Drawing.Size(184, 23);
            this.LabelKopfblattDrucken.TabIndex = 230;
            this.LabelKopfblattDrucken.Text = "Kopfblatt drucken";
            // 
            // DateTimePickerZeitraumBis
            // 
            this.DateTimePickerZeitraumBis.CustomFormat = "dd.MMMM.yyyy";
            this.DateTimePickerZeitraumBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DateTimePickerZeitraumBis.Location = new System.Drawing.Point(440, 128);
            this.DateTimePickerZeitraumBis.Name = "DateTimePickerZeitraumBis";
            this.DateTimePickerZeitraumBis.Size = new System.Drawing.Size(184, 20);
            this.DateTimePickerZeitraumBis.TabIndex = 226;
            this.DateTimePickerZeitraumBis.Value = new System.DateTime(2002, 6, 26, 16, 48, 4, 74);
            // 
            // DateTimePickerZeitraumVon
            // 
            this.DateTimePickerZeitraumVon.CustomFormat = "dd.MMMM.yyyy";
            this.DateTimePickerZeitraumVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DateTimePickerZeitraumVon.Location = new System.Drawing.Point(200, 128);
            this.DateTimePickerZeitraumVon.Name = "DateTimePickerZeitraumVon";
            this.DateTimePickerZeitraumVon.Size = new System.Drawing.Size(184, 20);
            this.DateTimePickerZeitraumVon.TabIndex = 225;
            this.DateTimePickerZeitraumVon.Value = new System.DateTime(2002, 6, 26, 16, 48, 4, 74);
            // 
            // LabelZeitraumBis
            // 
            this.LabelZeitraumBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelZeitraumBis.Location = new System.Drawing.Point(392, 128);
            this.LabelZeitraumBis.Name = "LabelZeitraumBis";
            this.LabelZeitraumBis.Size = new System.Drawing.Size(40, 23);
            this.LabelZeitraumBis.TabIndex = 227;
            this.LabelZeitraumBis.Text = "bis";
            // 
            // LabelZeitraumVon
            // 
            this.LabelZeitraumVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelZeitraumVon.Location = new System.Drawing.Point(8, 128);
            this.LabelZeitraumVon.Name = "LabelZeitraumVon";
            this.LabelZeitraumVon.Size = new System.Drawing.Size(184, 23);
            this.LabelZeitraumVon.TabIndex = 226;
            this.LabelZeitraumVon.Text = "Zeitraum von";
            // 
            // ComboBoxVerkaufsgebietBis
            // 
            this.ComboBoxVerkaufsgebietBis.DefaultValue = null;
            this.ComboBoxVerkaufsgebietBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxVerkaufsgebietBis.Konstanten = null;
            this.ComboBoxVerkaufsgebietBis.Location = new System.Drawing.Point(440, 104);
            this.ComboBoxVerkaufsgebietBis.Name = "ComboBoxVerkaufsgebietBis";
            this.ComboBoxVerkaufsgebietBis.SelectedKonstante = null;
            this.ComboBoxVerkaufsgebietBis.SelectedKonstanteNummer = -1;
            this.ComboBoxVerkaufsgebietBis.SelectedKonstanteWert = "";
            this.ComboBoxVerkaufsgebietBis.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxVerkaufsgebietBis.TabIndex = 224;
            // 
            // LabelVerkaufsgebietBis
            // 
            this.LabelVerkaufsgebietBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelVerkaufsgebietBis.Location = new System.Drawing.Point(392, 104);
            this.LabelVerkaufsgebietBis.Name = "LabelVerkaufsgebietBis";
            this.LabelVerkaufsgebietBis.Size = new System.Drawing.Size(40, 23);
            this.LabelVerkaufsgebietBis.TabIndex = 223;
            this.LabelVerkaufsgebietBis.Text = "bis";
            // 
            // ComboBoxVerkaufsgebietVon
            // 
            this.ComboBoxVerkaufsgebietVon.DefaultValue = null;
            this.ComboBoxVerkaufsgebietVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxVerkaufsgebietVon.Konstanten = null;
            this.ComboBoxVerkaufsgebietVon.Location = new System.Drawing.Point(200, 104);
            this.ComboBoxVerkaufsgebietVon.Name = "ComboBoxVerkaufsgebietVon";
            this.ComboBoxVerkaufsgebietVon.SelectedKonstante = null;
            this.ComboBoxVerkaufsgebietVon.SelectedKonstanteNummer = -1;
            this.ComboBoxVerkaufsgebietVon.SelectedKonstanteWert = "";
            this.ComboBoxVerkaufsgebietVon.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxVerkaufsgebietVon.TabIndex = 222;
            // 
            // LabelVerkaufsgebietVon
            // 
            this.LabelVerkaufsgebietVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelVerkaufsgebietVon.Location = new System.Drawing.Point(8, 104);
            this.LabelVerkaufsgebietVon.Name = "LabelVerkaufsgebietVon";
            this.LabelVerkaufsgebietVon.Size = new System.Drawing.Size(184, 23);
            this.LabelVerkaufsgebietVon.TabIndex = 221;
            this.LabelVerkaufsgebietVon.Text = "Verkaufsgebiet von";
            // 
            // ComboBoxKundengruppeBis
            // 
            this.ComboBoxKundengruppeBis.DefaultValue = null;
            this.ComboBoxKundengruppeBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxKundengruppeBis.Konstanten = null;
            this.ComboBoxKundengruppeBis.Location = new System.Drawing.Point(440, 80);
            this.ComboBoxKundengruppeBis.Name = "ComboBoxKundengruppeBis";
            this.ComboBoxKundengruppeBis.SelectedKonstante = null;
            this.ComboBoxKundengruppeBis.SelectedKonstanteNummer = -1;
            this.ComboBoxKundengruppeBis.SelectedKonstanteWert = "";
            this.ComboBoxKundengruppeBis.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxKundengruppeBis.TabIndex = 220;
            // 
            // LabelKundengruppeBis
            // 
            this.LabelKundengruppeBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelKundengruppeBis.Location = new System.Drawing.Point(392, 80);
            this.LabelKundengruppeBis.Name = "LabelKundengruppeBis";
            this.LabelKundengruppeBis.Size = new System.Drawing.Size(40, 23);
            this.LabelKundengruppeBis.TabIndex = 219;
            this.LabelKundengruppeBis.Text = "bis";
            // 
            // ComboBoxKundengruppeVon
            // 
            this.ComboBoxKundengruppeVon.DefaultValue = null;
            this.ComboBoxKundengruppeVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxKundengruppeVon.Konstanten = null;
            this.ComboBoxKundengruppeVon.Location = new System.Drawing.Point(200, 80);
            this.ComboBoxKundengruppeVon.Name = "ComboBoxKundengruppeVon";
            this.ComboBoxKundengruppeVon.SelectedKonstante = null;
            this.ComboBoxKundengruppeVon.SelectedKonstanteNummer = -1;
            this.ComboBoxKundengruppeVon.SelectedKonstanteWert = "";
            this.ComboBoxKundengruppeVon.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxKundengruppeVon.TabIndex = 218;
            // 
            // LabelKundengruppeVon
            // 
            this.LabelKundengruppeVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelKundengruppeVon.Location = new System.Drawing.Point(8, 80);
            this.LabelKundengruppeVon.Name = "LabelKundengruppeVon";
            this.LabelKundengruppeVon.Size = new System.Drawing.Size(184, 23);
            this.LabelKundengruppeVon.TabIndex = 217;
            this.LabelKundengruppeVon.Text = "Kundengruppe von";
            // 
            // ComboBoxBrancheBis
            // 
            this.ComboBoxBrancheBis.DefaultValue = null;
            this.ComboBoxBrancheBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxBrancheBis.Konstanten = null;
            this.ComboBoxBrancheBis.Location = new System.Drawing.Point(440, 56);
            this.ComboBoxBrancheBis.Name = "ComboBoxBrancheBis";
            this.ComboBoxBrancheBis.SelectedKonstante = null;
            this.ComboBoxBrancheBis.SelectedKonstanteNummer = -1;
            this.ComboBoxBrancheBis.SelectedKonstanteWert = "";
            this.ComboBoxBrancheBis.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxBrancheBis.TabIndex = 216;
            // 
            // ComboBoxBrancheVon
            // 
            this.ComboBoxBrancheVon.DefaultValue = null;
            this.ComboBoxBrancheVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxBrancheVon.Konstanten = null;
            this.ComboBoxBrancheVon.Location = new System.Drawing.Point(200, 56);
            this.ComboBoxBrancheVon.Name = "ComboBoxBrancheVon";
            this.ComboBoxBrancheVon.SelectedKonstante = null;
            this.ComboBoxBrancheVon.SelectedKonstanteNummer = -1;
            this.ComboBoxBrancheVon.SelectedKonstanteWert = "";
            this.ComboBoxBrancheVon.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxBrancheVon.TabIndex = 213;
            // 
            // LabelBrancheBis
            // 
            this.LabelBrancheBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelBrancheBis.Location = new System.Drawing.Point(392, 56);
            this.LabelBrancheBis.Name = "LabelBrancheBis";
            this.LabelBrancheBis.Size = new System.Drawing.Size(40, 23);
            this.LabelBrancheBis.TabIndex = 215;
            this.LabelBrancheBis.Text = "bis";
            // 
            // LabelBrancheVon
            // 
            this.LabelBrancheVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelBrancheVon.Location = new System.Drawing.Point(8, 56);
            this.LabelBrancheVon.Name = "LabelBrancheVon";
            this.LabelBrancheVon.Size = new System.Drawing.Size(184, 23);
            this.LabelBrancheVon.TabIndex = 214;
            this.LabelBrancheVon.Text = "Branche von";
            // 
            // TextBoxVertreterBis
            // 
            this.TextBoxVertreterBis.DefaultValue = null;
            this.TextBoxVertreterBis.KontaktView = null;
            this.TextBoxVertreterBis.Location = new System.Drawing.Point(360, 32);
            this.TextBoxVertreterBis.MaxLength = 6;
            this.TextBoxVertreterBis.Name = "TextBoxVertreterBis";
            this.TextBoxVertreterBis.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.KontaktNummer;
            this.TextBoxVertreterBis.Size = new System.Drawing.Size(100, 20);
            this.TextBoxVertreterBis.TabIndex = 212;
            this.TextBoxVertreterBis.Text = "999999";
            this.TextBoxVertreterBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxVertreterVon
            // 
            this.TextBoxVertreterVon.DefaultValue = null;
            this.TextBoxVertreterVon.KontaktView = null;
            this.TextBoxVertreterVon.Location = new System.Drawing.Point(200, 32);
            this.TextBoxVertreterVon.MaxLength = 6;
            this.TextBoxVertreterVon.Name = "TextBoxVertreterVon";
            this.TextBoxVertreterVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.KontaktNummer;
            this.TextBoxVertreterVon.Size = new System.Drawing.Size(100, 20);
            this.TextBoxVertreterVon.TabIndex = 211;
            this.TextBoxVertreterVon.Text = "0";
            this.TextBoxVertreterVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelVertreterBis
            // 
            this.LabelVertreterBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelVertreterBis.Location = new System.Drawing.Point(312, 32);
            this.LabelVertreterBis.Name = "LabelVertreterBis";
            this.LabelVertreterBis.Size = new System.Drawing.Size(40, 23);
            this.LabelVertreterBis.TabIndex = 210;
            this.LabelVertreterBis.Text = "bis";
            // 
            // LabelVertreterVon
            // 
            this.LabelVertreterVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelVertreterVon.Location = new System.Drawing.Point(8, 32);
            this.LabelVertreterVon.Name = "LabelVertreterVon";
            this.LabelVertreterVon.Size = new System.Drawing.Size(184, 23);
            this.LabelVertreterVon.TabIndex = 209;
            this.LabelVertreterVon.Text = "Vertreter von";
            // 
            // TextBoxKundennummerBis
            // 
            this.TextBoxKundennummerBis.DefaultValue = null;
            this.TextBoxKundennummerBis.KontaktView = null;
            this.TextBoxKundennummerBis.Location = new System.Drawing.Point(360, 8);
            this.TextBoxKundennummerBis.MaxLength = 6;
            this.TextBoxKundennummerBis.Name = "TextBoxKundennummerBis";
            this.TextBoxKundennummerBis.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.KontaktNummer;
            this.TextBoxKundennummerBis.Size = new System.Drawing.Size(100, 20);
            this.TextBoxKundennummerBis.TabIndex = 14;
            this.TextBoxKundennummerBis.Text = "999999";
            this.TextBoxKundennummerBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxKundennummerVon
            // 
            this.TextBoxKundennummerVon.DefaultValue = null;
            this.TextBoxKundennummerVon.KontaktView = null;
            this.TextBoxKundennummerVon.Location = new System.Drawing.Point(200, 8);
            this.TextBoxKundennummerVon.MaxLength = 6;
            this.TextBoxKundennummerVon.Name = "TextBoxKundennummerVon";
            this.TextBoxKundennummerVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.KontaktNummer;
            this.TextBoxKundennummerVon.Size = new System.Drawing.Size(100, 20);
            this.TextBoxKundennummerVon.TabIndex = 12;
            this.TextBoxKundennummerVon.Text = "0";
            this.TextBoxKundennummerVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelKundennummerBis
            // 
            this.LabelKundennummerBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelKundennummerBis.Location = new System.Drawing.Point(312, 8);
            this.LabelKundennummerBis.Name = "LabelKundennummerBis";
            this.LabelKundennummerBis.Size = new System.Drawing.Size(40, 23);
            this.LabelKundennummerBis.TabIndex = 13;
            this.LabelKundennummerBis.Text = "bis";
            // 
            // LabelKundennummerVon
            // 
            this.LabelKundennummerVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelKundennummerVon.Location = new System.Drawing.Point(8, 8);
            this.LabelKundennummerVon.Name = "LabelKundennummerVon";
            this.LabelKundennummerVon.Size = new System.Drawing.Size(184, 23);
            this.LabelKundennummerVon.TabIndex = 11;
            this.LabelKundennummerVon.Text = "Kundennummer von";
            // 
            // RadioButtonRechnungsempfängerchnungenVerdichten
            // 
            this.RadioButtonRechnungsempfängerchnungenVerdichten.Location = new System.Drawing.Point(6, 82);
            this.RadioButtonRechnungsempfängerchnungenVerdichten.Name = "RadioButtonRechnungsempfängerchnungenVerdichten";
            this.RadioButtonRechnungsempfängerchnungenVerdichten.Size = new System.Drawing.Size(200, 24);
            this.RadioButtonRechnungsempfängerchnungenVerdichten.TabIndex = 242;
            this.RadioButtonRechnungsempfängerchnungenVerdichten.Text = "auf Rechnungen verdichten";
            // 
            // RadioButtonWarengruppeVerdichten
            // 
            this.RadioButtonWarengruppeVerdichten.Location = new System.Drawing.Point(6, 37);
            this.RadioButtonWarengruppeVerdichten.Name = "RadioButtonWarengruppeVerdichten";
            this.RadioButtonWarengruppeVerdichten.Size = new System.Drawing.Size(200, 24);
            this.RadioButtonWarengruppeVerdichten.TabIndex = 240;
            this.RadioButtonWarengruppeVerdichten.Text = "auf Warengruppe verdichten";
            // 
            // RadioButtonKundennummerVerdichten
            // 
            this.RadioButtonKundennummerVerdichten.Location = new System.Drawing.Point(6, 13);
            this.RadioButtonKundennummerVerdichten.Name = "RadioButtonKundennummerVerdichten";
            this.RadioButtonKundennummerVerdichten.Size = new System.Drawing.Size(200, 24);
            this.RadioButtonKundennummerVerdichten.TabIndex = 239;
            this.RadioButtonKundennummerVerdichten.Text = "auf Kundennummer verdichten";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.RadioButtonRechnungsempfänger);
            this.groupBox2.Controls.Add(this.RadioButtonWarenempfänger);
            this.groupBox2.Location = new System.Drawing.Point(440, 254);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(231, 76);
            this.groupBox2.TabIndex = 254;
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
            this.groupBox1.Controls.Add(this.RadioButtonKundennummerVerdichten);
            this.groupBox1.Controls.Add(this.RadioButtonWarengruppeVerdichten);
            this.groupBox1.Controls.Add(this.RadioButtonRechnungsempfängerchnungenVerdichten);
            this.groupBox1.Controls.Add(this.RadioButtonArtikelnummerverdichten);
            this.groupBox1.Location = new System.Drawing.Point(200, 254);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(209, 111);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // Kundenstatistik
            // 
            this.Controls.Add(this.Panel);
            this.HeaderText = "Kundenstatistik";
            this.Name = "Kundenstatistik";
            this.Size = new System.Drawing.Size(728, 512);
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion


        /// <summary>
        /// The report is shown in the preview window instead of being sent straight to the printer.
        /// </summary>
        public void PrintPreview(object sender, System.EventArgs e)
        {
            KundenReportRestrictions res = this.PrepareRestrictions();
            KundenStatistik report = new KundenStatistik(_FirmenDaten, res);
            DAL.Common.Forms.MLReportPreview.Show(report);
        }

        /// <summary>
        /// This prints immediately with the same restrictions that PrintPreview would use.
        /// </summary>
        public void Print(object sender, System.EventArgs e)
        {
            KundenReportRestrictions res = this.PrepareRestrictions();
            KundenStatistik report = new KundenStatistik(_FirmenDaten, res);
            report.Print();
        }

        /// <summary>
        /// Besides reading the controls, this method writes default numbers back into empty text
        /// boxes, so the form afterwards shows the range that was actually used.
        /// </summary>
        public KundenReportRestrictions PrepareRestrictions()
        {
            KundenReportRestrictions kReportRestrictions = new KundenReportRestrictions();

            // Only empty text is replaced. int.Parse below throws a FormatException on any other
            // non-numeric text.
            if (TextBoxKundennummerVon.Text == "") TextBoxKundennummerVon.Text = "0";
            if (TextBoxKundennummerBis.Text == "") TextBoxKundennummerBis.Text = "999999";
            if (TextBoxVertreterVon.Text == "") TextBoxVertreterVon.Text = "0";
            if (TextBoxVertreterBis.Text == "") TextBoxVertreterBis.Text = "999999";

            kReportRestrictions.KundeVon = int.Parse(TextBoxKundennummerVon.Text);
            kReportRestrictions.KundeBis = int.Parse(TextBoxKundennummerBis.Text);
            kReportRestrictions.VertreterVon = int.Parse(TextBoxVertreterVon.Text);
            kReportRestrictions.VertreterBis = int.Parse(TextBoxVertreterBis.Text);

            // The report receives the Nummer of the selected constant, not its display text.
            kReportRestrictions.BrancheVon = ComboBoxBrancheVon.SelectedKonstante.Nummer;
            kReportRestrictions.BrancheBis = ComboBoxBrancheBis.SelectedKonstante.Nummer;
            kReportRestrictions.KundengruppeVon = ComboBoxKundengruppeVon.SelectedKonstante.Nummer;
            kReportRestrictions.KundengruppeBis = ComboBoxKundengruppeBis.SelectedKonstante.Nummer;
            kReportRestrictions.VerkaufsgebietVon = ComboBoxVerkaufsgebietVon.SelectedKonstante.Nummer;
            kReportRestrictions.VerkaufsgebietBis = ComboBoxVerkaufsgebietBis.SelectedKonstante.Nummer;

            kReportRestrictions.DatumVon = DateTimePickerZeitraumVon.Value;
            kReportRestrictions.DatumBis = DateTimePickerZeitraumBis.Value;
            // Time of day is discarded so the whole end day is included. For example, a picker
            // value of 26.06. 16:48 becomes a range from 26.06. 00:00:00 to 26.06. 23:59:59.
            kReportRestrictions.DatumVon = new DateTime(kReportRestrictions.DatumVon.Year, kReportRestrictions.DatumVon.Month, kReportRestrictions.DatumVon.Day, 0, 0, 0);
            kReportRestrictions.DatumBis = new DateTime(kReportRestrictions.DatumBis.Year, kReportRestrictions.DatumBis.Month, kReportRestrictions.DatumBis.Day, 23, 59, 59);
            
            kReportRestrictions.Rohaufschlag = JaNeinRohaufschlag.Value;
            kReportRestrictions.KopfblattDrucken = JaNeinKopfblattDrucken.Value;
            kReportRestrictions.InklAktuelleAuftraege = JaNeinAktuelleAuftraege.Value;
            // Only the four grouping options of groupBox1 are copied. The radio-button grouping
            // lets at most one of them be true.
            kReportRestrictions.WarengruppeVerdichten = RadioButtonWarengruppeVerdichten.Checked;
            kReportRestrictions.KundennummerVerdichten = RadioButtonKundennummerVerdichten.Checked;
            kReportRestrictions.ArtikelnummerVerdichten = RadioButtonArtikelnummerverdichten.Checked;
            kReportRestrictions.RechnungVerdichten = RadioButtonRechnungsempfängerchnungenVerdichten.Checked;

            // The display text of the chosen entry, such as "Vertreter" or "Wert/Umsatz", is
            // itself the sort key. Renaming an item therefore changes the value the report
            // receives.
            if (ComboBoxSortierung.SelectedItem.ToString() == "") kReportRestrictions.Sortierkriterium = "Kunde";
            else kReportRestrictions.Sortierkriterium = ComboBoxSortierung.SelectedItem.ToString();

            // Goods recipient is assumed unless invoice recipient is checked. If neither button is
            // checked, the value is still true.
            kReportRestrictions.WarenEmpfaenger = !RadioButtonRechnungsempfänger.Checked;
            return kReportRestrictions;
        }

    }
}
