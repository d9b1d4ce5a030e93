/*
 * A WinForms control that gathers filters for printing an inventory list: stocktaking date, ranges
 * for warehouse, product group, article number and storage place, sort order and several yes/no
 * options. The constructor that takes firm data adds Drucken (F8) and Vorschau (F9) menu entries
 * bound to Print and PrintPreview, which pass the subclass's Report on to printing or preview.
 * InitViewLists fills the range combos from the firm's constants, reads stocktaking dates from the
 * database and adds sort criteria. It then calls UpdateView, which enables the input panel only
 * when at least one date was loaded.
 */
using System;
using System.Windows.Forms;
using DAL.Artikel;
using DAL.Artikel.Forms;
using DAL.Common.Forms;
using DAL.Konstante.Forms;
using DAL.Stammdaten;
using DAL.Inventur.DBAL;

namespace DAL.Inventur.Forms
{
    public abstract class InventurlisteControlBase : ControlBaseFirmenDaten, ControlPrint
    {
        protected Konstante.Forms.ComboBoxKonstante ComboBoxVonWarengruppe;
        protected System.Windows.Forms.Label LabelVonWarengruppe;
    
        protected Konstante.Forms.ComboBoxKonstante ComboBoxBisWarengruppe;

        protected System.Windows.Forms.Label LabelBisWarengruppe;
        protected System.Windows.Forms.Label LabelVonArtikel;
        protected System.Windows.Forms.Label label1;
        protected Artikel.Forms.TextBoxArtikel TextBoxVonArtikelnummer;
        protected Artikel.Forms.TextBoxArtikel TextBoxBisArtikelnummer;
        protected System.Windows.Forms.Label label3;
        protected TextBox TextBoxLagerplatzVon;
        protected TextBox TextBoxLagerplatzBis;
        protected System.Windows.Forms.Label label4;
        protected System.Windows.Forms.Label label5;

        protected Konstante.Forms.ComboBoxKonstante ComboBoxBisLager;

        protected System.Windows.Forms.Label label6;

        protected Konstante.Forms.ComboBoxKonstante ComboBoxVonLager;

        protected System.Windows.Forms.Label label7;

        protected System.Windows.Forms.ComboBox ComboBoxInventurstichtag;
        protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.ComboBox ComboBoxSortierung;
        protected Galtaza.DoubleTextBox.DoubleTextBox TextBoxDifferenzwert;
        protected System.Windows.Forms.Label label12;
        protected Galtaza.YesNoControl.YesNoControl YesNoAbwertungDrucken;
        protected Galtaza.YesNoControl.YesNoControl YesNoDiffernezrechnung;
        protected Galtaza.AuswahlControl.AuswahlControl AuswahlBewertung;
        protected Galtaza.AuswahlControl.AuswahlControl AuswahlVorlaeufigEndgueltig;
        protected System.Windows.Forms.Label label11;
        protected System.Windows.Forms.Label label10;
        protected System.Windows.Forms.Label label9;
        protected System.Windows.Forms.Label label8;
        protected System.Windows.Forms.Label label13;
        protected Galtaza.YesNoControl.YesNoControl YesNoZählliste;
        protected Galtaza.AutoScalePanel.AutoScalePanel Panel;

        /// <summary>
        /// Each subclass supplies the report here; Print and PrintPreview read it on every call,
        /// after checking that a date is selected.
        /// </summary>
        protected abstract Common.Reports.MLReport Report{get;}
        #region construction
        /// <summary>
        /// Passes null firm data and adds no menu entries, so this instance only builds the layout;
        /// InitViewLists dereferences the firm data and needs the other constructor.
        /// </summary>
        public InventurlisteControlBase()
            : base((Firmendaten.FirmenDaten)null)
        {
            InitializeComponent();
        }
        public InventurlisteControlBase(Firmendaten.FirmenDaten fd)
            : base(fd)
        {
            InitializeComponent();
            // Both handlers return without doing anything while no stocktaking date is selected.
            AddMenuItem("Drucken", new EventHandler(this.Print), Shortcut.F8);
            AddMenuItem("Vorschau", new EventHandler(this.PrintPreview), Shortcut.F9);
        }
        #endregion

        #region events
        protected override void OnCreateControl()
        {
            // Set before the base call, so both article boxes have the flag when the base class
            // finishes creating the control.
            TextBoxVonArtikelnummer.AllowNewArtikelnummer = true;
            TextBoxBisArtikelnummer.AllowNewArtikelnummer = true;
            base.OnCreateControl();
        }
        #endregion
        #region inherited methods

        public override void InitViewLists()
        {
            // The firm data must be a FirmenStammdaten; the cast is repeated below for the article
            // list, connection and table names.
            Konstanten konst = ((FirmenStammdaten)_FirmenDaten).Konstanten;
            ComboBoxVonLager.Konstanten = konst.Lagernummer;
            ComboBoxBisLager.Konstanten = konst.Lagernummer;
            ComboBoxVonWarengruppe.Konstanten = konst.Warengruppen;
            ComboBoxBisWarengruppe.Konstanten = konst.Warengruppen;
            ArtikelViewList artikeln = ((FirmenStammdaten)_FirmenDaten).ArtikelViewList();
            TextBoxVonArtikelnummer.ArtikelViewList = artikeln;
            TextBoxBisArtikelnummer.ArtikelViewList = artikeln;

            // Defaults span the full range, first to last entry: with 5 warehouses, Von gets index
            // 0 and Bis index 4. Each constant list needs at least one entry, since index 0 is out
            // of range on an empty list.
            ComboBoxVonLager.SelectedIndex = 0;
            ComboBoxBisLager.SelectedIndex = ComboBoxBisLager.Konstanten.Count - 1;
            ComboBoxVonWarengruppe.SelectedIndex=0;
            // Uses the Von list's count, which is the same Warengruppen list assigned to the Bis
            // combo.
            ComboBoxBisWarengruppe.SelectedIndex = ComboBoxVonWarengruppe.Konstanten.Count - 1;

            TextBoxVonArtikelnummer.Text = _FirmenDaten.Helpers.InitArtikelVon;
            TextBoxBisArtikelnummer.Text = _FirmenDaten.Helpers.InitArtikelBis;
            #region Inventurstichtag
            // Cleared first so a repeated call does not append the dates a second time.
            ComboBoxInventurstichtag.Items.Clear();
            InventurStichtageCommand cmdInvStiche = new InventurStichtageCommand(((FirmenStammdaten)_FirmenDaten).Database.ServerConnection, ((FirmenStammdaten)_FirmenDaten).Tabellennamen);
            var readerInvStich = cmdInvStiche.ExecuteReader();
            // Only column 0 is read from each row, and its time part is dropped with Date.
            while (readerInvStich.Read())
                ComboBoxInventurstichtag.Items.Add(readerInvStich.GetDateTime(0).Date);
            readerInvStich.Close();
            // With no dates, nothing is selected; UpdateView then disables the panel.
            if (ComboBoxInventurstichtag.Items.Count > 0)
                ComboBoxInventurstichtag.SelectedIndex = 0;
            #endregion Inventurstichtag
            #region Sortierung
            // Four criteria in fixed order, so index 0 (article number, then name) is the default.
            ComboBoxSortierung.Items.Clear();
            ComboBoxSortierung.Items.Add(new InventurControl.Sortierkriterium(InventurViewListSortColumns.ArtikelnummerName));
            ComboBoxSortierung.Items.Add(new InventurControl.Sortierkriterium(InventurViewListSortColumns.WarengruppeArtikelnummerName));
            ComboBoxSortierung.Items.Add(new InventurControl.Sortierkriterium(InventurViewListSortColumns.LagerplatzArtikelnummerName));
            ComboBoxSortierung.Items.Add(new InventurControl.Sortierkriterium(InventurViewListSortColumns.ID));
            // Clearing the items resets the selection to -1, so this selects the first criterion.
            if (ComboBoxSortierung.SelectedIndex == -1)
                ComboBoxSortierung.SelectedIndex = 0;
            #endregion Sortierung
            UpdateView();
        }
        public override void UpdateView()
        {
            // The panel holds every input, so the whole form is locked when the database returned
            // no stocktaking dates.
            Panel.Enabled = ComboBoxInventurstichtag.Items.Count > 0;
        }
        #endregion inherited methods
        #region zusätzliche Methoden
        private void InitializeComponent()
        {
            this.Panel = new Galtaza.AutoScalePanel.AutoScalePanel();
            this.YesNoZählliste = new Galtaza.YesNoControl.YesNoControl();
            this.label13 = new System.Windows.Forms.Label();
            this.TextBoxDifferenzwert = new Galtaza.DoubleTextBox.DoubleTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.YesNoAbwertungDrucken = new Galtaza.YesNoControl.YesNoControl();
            this.YesNoDiffernezrechnung = new Galtaza.YesNoControl.YesNoControl();
            this.AuswahlBewertung = new Galtaza.AuswahlControl.AuswahlControl();
            this.AuswahlVorlaeufigEndgueltig = new Galtaza.AuswahlControl.AuswahlControl();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.ComboBoxSortierung = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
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
            this.Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Controls.Add(this.YesNoZählliste);
            this.Panel.Controls.Add(this.label13);
            this.Panel.Controls.Add(this.TextBoxDifferenzwert);
            this.Panel.Controls.Add(this.label12);
            this.Panel.Controls.Add(this.YesNoAbwertungDrucken);
            this.Panel.Controls.Add(this.YesNoDiffernezrechnung);
            this.Panel.Controls.Add(this.AuswahlBewertung);
            this.Panel.Controls.Add(this.AuswahlVorlaeufigEndgueltig);
            this.Panel.Controls.Add(this.label11);
            this.Panel.Controls.Add(this.label10);
            this.Panel.Controls.Add(this.label9);
            this.Panel.Controls.Add(this.label8);
            this.Panel.Controls.Add(this.ComboBoxSortierung);
            this.Panel.Controls.Add(this.label2);
            this.Panel.Controls.Add(this.ComboBoxInventurstichtag);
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
            this.Panel.Controls.Add(this.label5);
            this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel.Location = new System.Drawing.Point(0, 0);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(704, 312);
            this.Panel.TabIndex = 5;
            // 
            // YesNoZählliste
            // 
            this.YesNoZählliste.Auswahl1 = "&Ja";
            this.YesNoZählliste.Auswahl2 = "&Nein";
            this.YesNoZählliste.Location = new System.Drawing.Point(232, 176);
            this.YesNoZählliste.Name = "YesNoZählliste";
            this.YesNoZählliste.Size = new System.Drawing.Size(152, 24);
            this.YesNoZählliste.TabIndex = 126;
            this.YesNoZählliste.Value = true;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(16, 176);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(200, 23);
            this.label13.TabIndex = 125;
            this.label13.Text = "Zählliste";
            // 
            // TextBoxDifferenzwert
            // 
            this.TextBoxDifferenzwert.AllowNegativeNumbers = false;
            this.TextBoxDifferenzwert.Decimal = 0;
            this.TextBoxDifferenzwert.Location = new System.Drawing.Point(512, 256);
            this.TextBoxDifferenzwert.Name = "TextBoxDifferenzwert";
            this.TextBoxDifferenzwert.Size = new System.Drawing.Size(112, 20);
            this.TextBoxDifferenzwert.TabIndex = 124;
            this.TextBoxDifferenzwert.Text = "0";
            this.TextBoxDifferenzwert.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxDifferenzwert.Value = 0;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(376, 256);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(136, 23);
            this.label12.TabIndex = 123;
            this.label12.Text = "Differenzwert";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // YesNoAbwertungDrucken
            // 
            this.YesNoAbwertungDrucken.Auswahl1 = "&Ja";
            this.YesNoAbwertungDrucken.Auswahl2 = "&Nein";
            this.YesNoAbwertungDrucken.Location = new System.Drawing.Point(232, 280);
            this.YesNoAbwertungDrucken.Name = "YesNoAbwertungDrucken";
            this.YesNoAbwertungDrucken.Size = new System.Drawing.Size(152, 24);
            this.YesNoAbwertungDrucken.TabIndex = 122;
            this.YesNoAbwertungDrucken.Value = true;
            // 
            // YesNoDiffernezrechnung
            // 
            this.YesNoDiffernezrechnung.Auswahl1 = "&Ja";
            this.YesNoDiffernezrechnung.Auswahl2 = "&Nein";
            this.YesNoDiffernezrechnung.Location = new System.Drawing.Point(232, 256);
            this.YesNoDiffernezrechnung.Name = "YesNoDiffernezrechnung";
            this.YesNoDiffernezrechnung.Size = new System.Drawing.Size(152, 24);
            this.YesNoDiffernezrechnung.TabIndex = 121;
            this.YesNoDiffernezrechnung.Value = true;
            // 
            // AuswahlBewertung
            // 
            this.AuswahlBewertung.Auswahl1 = "&Inventurpreis";
            this.AuswahlBewertung.Auswahl2 = "&Einkaufspreis";
            this.AuswahlBewertung.Enabled = false;
            this.AuswahlBewertung.Location = new System.Drawing.Point(232, 232);
            this.AuswahlBewertung.Name = "AuswahlBewertung";
            this.AuswahlBewertung.Size = new System.Drawing.Size(280, 24);
            this.AuswahlBewertung.TabIndex = 120;
            this.AuswahlBewertung.Value = true;
            // 
            // AuswahlVorlaeufigEndgueltig
            // 
            this.AuswahlVorlaeufigEndgueltig.Auswahl1 = "&Vorläufig";
            this.AuswahlVorlaeufigEndgueltig.Auswahl2 = "&Endgültig";
            this.AuswahlVorlaeufigEndgueltig.Location = new System.Drawing.Point(232, 208);
            this.AuswahlVorlaeufigEndgueltig.Name = "AuswahlVorlaeufigEndgueltig";
            this.AuswahlVorlaeufigEndgueltig.Size = new System.Drawing.Size(280, 24);
            this.AuswahlVorlaeufigEndgueltig.TabIndex = 119;
            this.AuswahlVorlaeufigEndgueltig.Value = true;
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(16, 280);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(200, 23);
            this.label11.TabIndex = 118;
            this.label11.Text = "Abwertung drucken";
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(16, 256);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(200, 23);
            this.label10.TabIndex = 117;
            this.label10.Text = "Differenzrechnung";
            // 
            // label9
            // 
            this.label9.Location = new System.Drawing.Point(16, 232);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(200, 23);
            this.label9.TabIndex = 116;
            this.label9.Text = "Bewertung";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(16, 208);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(200, 23);
            this.label8.TabIndex = 115;
            this.label8.Text = "Vorläufig/Endgültig";
            // 
            // ComboBoxSortierung
            // 
            this.ComboBoxSortierung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxSortierung.Location = new System.Drawing.Point(232, 144);
            this.ComboBoxSortierung.Name = "ComboBoxSortierung";
            this.ComboBoxSortierung.Size = new System.Drawing.Size(280, 21);
            this.ComboBoxSortierung.TabIndex = 83;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 144);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(200, 21);
            this.label2.TabIndex = 82;
            this.label2.Text = "Sortierung";
            // 
            // ComboBoxInventurstichtag
            // 
            this.ComboBoxInventurstichtag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxInventurstichtag.Location = new System.Drawing.Point(232, 8);
            this.ComboBoxInventurstichtag.Name = "ComboBoxInventurstichtag";
            this.ComboBoxInventurstichtag.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxInventurstichtag.TabIndex = 81;
            // 
            // ComboBoxBisLager
            // 
            this.ComboBoxBisLager.DefaultValue = null;
            this.ComboBoxBisLager.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxBisLager.Konstanten = null;
            this.ComboBoxBisLager.Location = new System.Drawing.Point(512, 48);
            this.ComboBoxBisLager.Name = "ComboBoxBisLager";
            this.ComboBoxBisLager.SelectedKonstante = null;
            this.ComboBoxBisLager.SelectedKonstanteNummer = -1;
            this.ComboBoxBisLager.SelectedKonstanteWert = "";
            this.ComboBoxBisLager.Size = new System.Drawing.Size(184, 21);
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
            this.ComboBoxVonLager.DefaultValue = null;
            this.ComboBoxVonLager.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxVonLager.Konstanten = null;
            this.ComboBoxVonLager.Location = new System.Drawing.Point(232, 48);
            this.ComboBoxVonLager.Name = "ComboBoxVonLager";
            this.ComboBoxVonLager.SelectedKonstante = null;
            this.ComboBoxVonLager.SelectedKonstanteNummer = -1;
            this.ComboBoxVonLager.SelectedKonstanteWert = "";
            this.ComboBoxVonLager.Size = new System.Drawing.Size(184, 21);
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
            this.TextBoxLagerplatzVon.Size = new System.Drawing.Size(184, 20);
            this.TextBoxLagerplatzVon.TabIndex = 70;
            this.TextBoxLagerplatzVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxBisArtikelnummer
            // 
            this.TextBoxBisArtikelnummer.ArtikelItemView = null;
            this.TextBoxBisArtikelnummer.DefaultValue = null;
            this.TextBoxBisArtikelnummer.Location = new System.Drawing.Point(512, 96);
            this.TextBoxBisArtikelnummer.MaxLength = 9;
            this.TextBoxBisArtikelnummer.Name = "TextBoxBisArtikelnummer";
            this.TextBoxBisArtikelnummer.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.ArtikelnummerName;
            this.TextBoxBisArtikelnummer.Size = new System.Drawing.Size(184, 20);
            this.TextBoxBisArtikelnummer.TabIndex = 60;
            this.TextBoxBisArtikelnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxVonArtikelnummer
            // 
            this.TextBoxVonArtikelnummer.ArtikelItemView = null;
            this.TextBoxVonArtikelnummer.DefaultValue = null;
            this.TextBoxVonArtikelnummer.Location = new System.Drawing.Point(232, 96);
            this.TextBoxVonArtikelnummer.MaxLength = 9;
            this.TextBoxVonArtikelnummer.Name = "TextBoxVonArtikelnummer";
            this.TextBoxVonArtikelnummer.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.ArtikelnummerName;
            this.TextBoxVonArtikelnummer.Size = new System.Drawing.Size(184, 20);
            this.TextBoxVonArtikelnummer.TabIndex = 50;
            this.TextBoxVonArtikelnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ComboBoxBisWarengruppe
            // 
            this.ComboBoxBisWarengruppe.DefaultValue = null;
            this.ComboBoxBisWarengruppe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxBisWarengruppe.Konstanten = null;
            this.ComboBoxBisWarengruppe.Location = new System.Drawing.Point(512, 72);
            this.ComboBoxBisWarengruppe.Name = "ComboBoxBisWarengruppe";
            this.ComboBoxBisWarengruppe.SelectedKonstante = null;
            this.ComboBoxBisWarengruppe.SelectedKonstanteNummer = -1;
            this.ComboBoxBisWarengruppe.SelectedKonstanteWert = "";
            this.ComboBoxBisWarengruppe.Size = new System.Drawing.Size(184, 21);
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
            this.ComboBoxVonWarengruppe.DefaultValue = null;
            this.ComboBoxVonWarengruppe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxVonWarengruppe.Konstanten = null;
            this.ComboBoxVonWarengruppe.Location = new System.Drawing.Point(232, 72);
            this.ComboBoxVonWarengruppe.Name = "ComboBoxVonWarengruppe";
            this.ComboBoxVonWarengruppe.SelectedKonstante = null;
            this.ComboBoxVonWarengruppe.SelectedKonstanteNummer = -1;
            this.ComboBoxVonWarengruppe.SelectedKonstanteWert = "";
            this.ComboBoxVonWarengruppe.Size = new System.Drawing.Size(184, 21);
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
            this.TextBoxLagerplatzBis.Size = new System.Drawing.Size(184, 20);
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
            // InventurlisteControlBase
            // 
            this.Controls.Add(this.Panel);
            this.HeaderText = "Druck Zählliste";
            this.Name = "InventurlisteControlBase";
            this.ProgID = "P440:";
            this.Size = new System.Drawing.Size(704, 320);
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        #region menuitemclick

        public void Print(Object sender, EventArgs e)
        {
            // Returns silently, with no message, when no stocktaking date is selected.
            if (ComboBoxInventurstichtag.SelectedItem == null)
                return;
            Report.Print();
        }
        public void PrintPreview(Object sender, EventArgs e)
        {
            if (ComboBoxInventurstichtag.SelectedItem == null)
                return;
            // Same guard as Print, then shows the report in a preview instead of printing it.
            MLReportPreview.Show(Report);
        }
        #endregion
    }
}
