/*
 * Screen that saves article stock into the inventory data for one key date, filtered by ranges of
 * warehouse, commodity group, article number and storage place. InitViewLists fills the range
 * pickers from the company master data and presets them to the widest range. Create_Click, bound
 * to F6, reads those bounds, calls ArtikelbestandCommand.Save and, on success and if requested,
 * prints an Artikelbestand report over the same ranges.
 */
namespace DAL.Inventur.Forms {
    using System;
    using System.Windows.Forms;
    using Artikel;
    using Common.Forms;
    using Firmendaten;
    using DAL.Inventur.DBAL;
    using Reports;
    using Stammdaten;
    using Teslab.AuswahlControl;
    using Teslab.AutoScalePanel;
    using Artikel.Forms;
    using Konstante.Forms;

    public class ArtikelbestandControl : ControlBaseFirmenDaten {
        private ComboBoxKonstante ComboBoxVonWarengruppe;
        private Label LabelVonWarengruppe;
        private ComboBoxKonstante ComboBoxBisWarengruppe;
        private Label LabelBisWarengruppe;
        private Label LabelVonArtikel;
        private Label label1;
        private TextBoxArtikel TextBoxVonArtikelnummer;
        private TextBoxArtikel TextBoxBisArtikelnummer;
        private Label label2;
        private Label label3;
        private TextBox TextBoxLagerplatzVon;
        private TextBox TextBoxLagerplatzBis;
        private Label label4;
        private Label label5;
        private DateTimePicker DateTimeInventurstichtag;
        private ComboBoxKonstante ComboBoxBisLager;
        private Label label6;
        private ComboBoxKonstante ComboBoxVonLager;
        private Label label7;
        private Label label8;
        private Teslab.YesNoControl.YesNoControl YesNoControlSofortdruck;
        private AuswahlControl AuswahlNurBewegteArtikel;
        private AutoScalePanel Panel;

        public ArtikelbestandControl() : base(null) {
            InitializeComponent();
        }

        /// <summary>
        /// Only this constructor registers the F6 save entry; the parameterless one passes null
        /// company data and adds no menu item.
        /// </summary>
        public ArtikelbestandControl(FirmenDaten fd) : base(fd) {
            InitializeComponent();
            AddMenuItem("Artikelbestand speichern", new EventHandler(Create_Click), Shortcut.F6);
        }

        protected override void OnCreateControl() {
            TextBoxVonArtikelnummer.AllowNewArtikelnummer = true;
            TextBoxBisArtikelnummer.AllowNewArtikelnummer = true;
            base.OnCreateControl();
        }

        /// <summary>
        /// Expects _FirmenDaten to be a FirmenStammdaten, or the cast throws. Each pair of boxes
        /// shares one Konstanten list, so first and last index give the widest range: with 5 Lager
        /// entries the bounds become index 0 and index 4.
        /// </summary>
        public override void InitViewLists() {
            var konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten;
            ComboBoxVonLager.Konstanten = konstanten.Lagernummer;
            ComboBoxBisLager.Konstanten = konstanten.Lagernummer;
            ComboBoxVonWarengruppe.Konstanten = konstanten.Warengruppen;
            ComboBoxBisWarengruppe.Konstanten = konstanten.Warengruppen;

            var artikelViewList = ((FirmenStammdaten)_FirmenDaten).ArtikelViewList();
            TextBoxVonArtikelnummer.ArtikelViewList = artikelViewList;
            TextBoxBisArtikelnummer.ArtikelViewList = artikelViewList;

            ComboBoxVonLager.SelectedIndex = 0;
            ComboBoxBisLager.SelectedIndex = ComboBoxBisLager.Konstanten.Count - 1;

            ComboBoxVonWarengruppe.SelectedIndex = 0;
            ComboBoxBisWarengruppe.SelectedIndex = ComboBoxVonWarengruppe.Konstanten.Count - 1;

            TextBoxVonArtikelnummer.Text = _FirmenDaten.Helpers.InitArtikelVon;
            TextBoxBisArtikelnummer.Text = _FirmenDaten.Helpers.InitArtikelBis;
        }

        /// <summary>
        /// Defaults set here matter: Lagerplatz von is empty and bis is "zzzzzz", filling its
        /// 6-character MaxLength, so the storage place range starts wide; printing starts at Ja.
        /// </summary>
        private void InitializeComponent() {
            Panel = new AutoScalePanel();
            YesNoControlSofortdruck = new Teslab.YesNoControl.YesNoControl();
            label8 = new Label();
            ComboBoxBisLager = new ComboBoxKonstante();
            label6 = new Label();
            ComboBoxVonLager = new ComboBoxKonstante();
            label7 = new Label();
            TextBoxLagerplatzVon = new TextBox();
            AuswahlNurBewegteArtikel = new AuswahlControl();
            TextBoxBisArtikelnummer = new TextBoxArtikel();
            TextBoxVonArtikelnummer = new TextBoxArtikel();
            ComboBoxBisWarengruppe = new ComboBoxKonstante();
            LabelBisWarengruppe = new Label();
            ComboBoxVonWarengruppe = new ComboBoxKonstante();
            LabelVonWarengruppe = new Label();
            LabelVonArtikel = new Label();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            TextBoxLagerplatzBis = new TextBox();
            label4 = new Label();
            label5 = new Label();
            DateTimeInventurstichtag = new DateTimePicker();
            Panel.SuspendLayout();
            SuspendLayout();

            Panel.Controls.AddRange(new Control[] {
                YesNoControlSofortdruck,
                label8,
                ComboBoxBisLager,
                label6,
                ComboBoxVonLager,
                label7,
                TextBoxLagerplatzVon,
                AuswahlNurBewegteArtikel,
                TextBoxBisArtikelnummer,
                TextBoxVonArtikelnummer,
                ComboBoxBisWarengruppe,
                LabelBisWarengruppe,
                ComboBoxVonWarengruppe,
                LabelVonWarengruppe,
                LabelVonArtikel,
                label1,
                label2,
                label3,
                TextBoxLagerplatzBis,
                label4,
                label5,
                DateTimeInventurstichtag
            });
            Panel.Dock = DockStyle.Top;
            Panel.Name = "Panel";
            Panel.Size = new System.Drawing.Size(704, 184);
            Panel.TabIndex = 5;
            YesNoControlSofortdruck.Auswahl1 = "&Ja";
            YesNoControlSofortdruck.Auswahl2 = "&Nein";
            YesNoControlSofortdruck.Location = new System.Drawing.Point(232, 160);
            YesNoControlSofortdruck.Name = "YesNoControlSofortdruck";
            YesNoControlSofortdruck.Size = new System.Drawing.Size(184, 24);
            YesNoControlSofortdruck.TabIndex = 110;
            YesNoControlSofortdruck.Value = true;
            label8.Location = new System.Drawing.Point(16, 160);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(200, 21);
            label8.TabIndex = 56;
            label8.Text = "Liste drucken";
            ComboBoxBisLager.DALItemViewList = null;
            ComboBoxBisLager.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxBisLager.Konstanten = null;
            ComboBoxBisLager.Location = new System.Drawing.Point(512, 8);
            ComboBoxBisLager.Name = "ComboBoxBisLager";
            ComboBoxBisLager.SelectedDALItemView = null;
            ComboBoxBisLager.SelectedKonstante = null;
            ComboBoxBisLager.SelectedKonstanteWert = "";
            ComboBoxBisLager.Size = new System.Drawing.Size(184, 24);
            ComboBoxBisLager.TabIndex = 20;
            label6.Location = new System.Drawing.Point(440, 8);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(56, 21);
            label6.TabIndex = 55;
            label6.Text = "bis";
            ComboBoxVonLager.DALItemViewList = null;
            ComboBoxVonLager.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxVonLager.Konstanten = null;
            ComboBoxVonLager.Location = new System.Drawing.Point(232, 8);
            ComboBoxVonLager.Name = "ComboBoxVonLager";
            ComboBoxVonLager.SelectedDALItemView = null;
            ComboBoxVonLager.SelectedKonstante = null;
            ComboBoxVonLager.SelectedKonstanteWert = "";
            ComboBoxVonLager.Size = new System.Drawing.Size(184, 24);
            ComboBoxVonLager.TabIndex = 10;
            label7.Location = new System.Drawing.Point(16, 8);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(200, 21);
            label7.TabIndex = 54;
            label7.Text = "Von Lager";
            TextBoxLagerplatzVon.Location = new System.Drawing.Point(232, 80);
            TextBoxLagerplatzVon.MaxLength = 6;
            TextBoxLagerplatzVon.Name = "TextBoxLagerplatzVon";
            TextBoxLagerplatzVon.Size = new System.Drawing.Size(184, 22);
            TextBoxLagerplatzVon.TabIndex = 70;
            TextBoxLagerplatzVon.Text = "";
            TextBoxLagerplatzVon.TextAlign = HorizontalAlignment.Right;
            AuswahlNurBewegteArtikel.Auswahl1 = "&Alle";
            AuswahlNurBewegteArtikel.Auswahl2 = "&Bewegte";
            AuswahlNurBewegteArtikel.Location = new System.Drawing.Point(232, 128);
            AuswahlNurBewegteArtikel.Name = "AuswahlNurBewegteArtikel";
            AuswahlNurBewegteArtikel.Size = new System.Drawing.Size(184, 24);
            AuswahlNurBewegteArtikel.TabIndex = 100;
            AuswahlNurBewegteArtikel.Value = true;
            TextBoxBisArtikelnummer.ArtikelItemView = null;
            TextBoxBisArtikelnummer.DefaultValue = null;
            TextBoxBisArtikelnummer.Location = new System.Drawing.Point(512, 56);
            TextBoxBisArtikelnummer.MaxLength = 10;
            TextBoxBisArtikelnummer.Name = "TextBoxBisArtikelnummer";
            TextBoxBisArtikelnummer.SearchColumn = ArtikelViewListSortColumns.Artikelnummer;
            TextBoxBisArtikelnummer.Size = new System.Drawing.Size(184, 22);
            TextBoxBisArtikelnummer.TabIndex = 60;
            TextBoxBisArtikelnummer.Text = "";
            TextBoxBisArtikelnummer.TextAlign = HorizontalAlignment.Right;
            TextBoxVonArtikelnummer.ArtikelItemView = null;
            TextBoxVonArtikelnummer.DefaultValue = null;
            TextBoxVonArtikelnummer.Location = new System.Drawing.Point(232, 56);
            TextBoxVonArtikelnummer.MaxLength = 10;
            TextBoxVonArtikelnummer.Name = "TextBoxVonArtikelnummer";
            TextBoxVonArtikelnummer.SearchColumn = ArtikelViewListSortColumns.Artikelnummer;
            TextBoxVonArtikelnummer.Size = new System.Drawing.Size(184, 22);
            TextBoxVonArtikelnummer.TabIndex = 50;
            TextBoxVonArtikelnummer.Text = "";
            TextBoxVonArtikelnummer.TextAlign = HorizontalAlignment.Right;
            ComboBoxBisWarengruppe.DALItemViewList = null;
            ComboBoxBisWarengruppe.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxBisWarengruppe.Konstanten = null;
            ComboBoxBisWarengruppe.Location = new System.Drawing.Point(512, 32);
            ComboBoxBisWarengruppe.Name = "ComboBoxBisWarengruppe";
            ComboBoxBisWarengruppe.SelectedDALItemView = null;
            ComboBoxBisWarengruppe.SelectedKonstante = null;
            ComboBoxBisWarengruppe.SelectedKonstanteWert = "";
            ComboBoxBisWarengruppe.Size = new System.Drawing.Size(184, 24);
            ComboBoxBisWarengruppe.TabIndex = 40;
            LabelBisWarengruppe.Location = new System.Drawing.Point(440, 32);
            LabelBisWarengruppe.Name = "LabelBisWarengruppe";
            LabelBisWarengruppe.Size = new System.Drawing.Size(56, 21);
            LabelBisWarengruppe.TabIndex = 31;
            LabelBisWarengruppe.Text = "bis";
            ComboBoxVonWarengruppe.DALItemViewList = null;
            ComboBoxVonWarengruppe.DropDownStyle = ComboBoxStyle.DropDownList;
            ComboBoxVonWarengruppe.Konstanten = null;
            ComboBoxVonWarengruppe.Location = new System.Drawing.Point(232, 32);
            ComboBoxVonWarengruppe.Name = "ComboBoxVonWarengruppe";
            ComboBoxVonWarengruppe.SelectedDALItemView = null;
            ComboBoxVonWarengruppe.SelectedKonstante = null;
            ComboBoxVonWarengruppe.SelectedKonstanteWert = "";
            ComboBoxVonWarengruppe.Size = new System.Drawing.Size(184, 24);
            ComboBoxVonWarengruppe.TabIndex = 30;
            LabelVonWarengruppe.Location = new System.Drawing.Point(16, 32);
            LabelVonWarengruppe.Name = "LabelVonWarengruppe";
            LabelVonWarengruppe.Size = new System.Drawing.Size(200, 21);
            LabelVonWarengruppe.TabIndex = 29;
            LabelVonWarengruppe.Text = "Von Warengruppe";
            LabelVonArtikel.Location = new System.Drawing.Point(16, 56);
            LabelVonArtikel.Name = "LabelVonArtikel";
            LabelVonArtikel.Size = new System.Drawing.Size(200, 21);
            LabelVonArtikel.TabIndex = 29;
            LabelVonArtikel.Text = "Von Artikel";
            label1.Location = new System.Drawing.Point(440, 56);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(56, 21);
            label1.TabIndex = 31;
            label1.Text = "bis";
            label2.Location = new System.Drawing.Point(16, 128);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(200, 21);
            label2.TabIndex = 29;
            label2.Text = "Abspeicherung";
            label3.Location = new System.Drawing.Point(16, 80);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(200, 21);
            label3.TabIndex = 29;
            label3.Text = "Von Lagerplatz";
            TextBoxLagerplatzBis.Location = new System.Drawing.Point(512, 80);
            TextBoxLagerplatzBis.MaxLength = 6;
            TextBoxLagerplatzBis.Name = "TextBoxLagerplatzBis";
            TextBoxLagerplatzBis.Size = new System.Drawing.Size(184, 22);
            TextBoxLagerplatzBis.TabIndex = 80;
            TextBoxLagerplatzBis.Text = "zzzzzz";
            TextBoxLagerplatzBis.TextAlign = HorizontalAlignment.Right;
            label4.Location = new System.Drawing.Point(440, 80);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(56, 21);
            label4.TabIndex = 31;
            label4.Text = "bis";
            label5.Location = new System.Drawing.Point(16, 104);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(200, 21);
            label5.TabIndex = 29;
            label5.Text = "Inventurstichtag";
            DateTimeInventurstichtag.Location = new System.Drawing.Point(232, 104);
            DateTimeInventurstichtag.Name = "DateTimeInventurstichtag";
            DateTimeInventurstichtag.Size = new System.Drawing.Size(184, 22);
            DateTimeInventurstichtag.TabIndex = 90;
            Controls.AddRange(new Control[] { Panel });
            HeaderText = "Abspeichern des Artikelbestandes";
            Name = "ArtikelbestandControl";
            ProgID = "P410:";
            Size = new System.Drawing.Size(704, 184);
            Panel.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Relies on InitViewLists having selected an entry in every Konstante box, since
        /// SelectedKonstante.Nummer is read without a null check.
        /// </summary>
        private void Create_Click(object sender, EventArgs e) {
            var artikelbestandCommand = new ArtikelbestandCommand(((FirmenStammdaten)_FirmenDaten).Database.ServerConnection, ((FirmenStammdaten)_FirmenDaten).Tabellennamen);

            // The converted article numbers are reused for the report below.
            string vonArtikelnummer = ArtikelnummerConverter.ToDBValue(TextBoxVonArtikelnummer.Text);
            string bisArtikelnummer = ArtikelnummerConverter.ToDBValue(TextBoxBisArtikelnummer.Text);
            int vonLager = ComboBoxVonLager.SelectedKonstante.Nummer;
            int bisLager = ComboBoxBisLager.SelectedKonstante.Nummer;
            int vonWarengruppe = ComboBoxVonWarengruppe.SelectedKonstante.Nummer;
            int bisWarengruppe = ComboBoxBisWarengruppe.SelectedKonstante.Nummer;

            // Time of day is dropped from the key date. The last argument negates
            // AuswahlNurBewegteArtikel.Value, so the control's initial true is sent as false.
            int result = artikelbestandCommand.Save(vonArtikelnummer, bisArtikelnummer, DateTimeInventurstichtag.Value.Date, vonLager, bisLager, TextBoxLagerplatzVon.Text, TextBoxLagerplatzBis.Text, vonWarengruppe, bisWarengruppe, !AuswahlNurBewegteArtikel.Value);

            // Any nonzero result means at least one article was already present; nothing is
            // printed then.
            if (result != 0) {
                MessageBox.Show("Mindestens ein Artikel ist schon in der Inventurdatei vorhanden. Führen sie zuerst eine vollständige Inventur durch", "Fehler beim Beschreiben der Inventurdatei.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            } else {
                MessageBox.Show("Artikelbestand abgespeichert!", "Artikelbestand abspeichern", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // The report uses the same bounds and date as the save, sorted by Artikelnummer.
                if (YesNoControlSofortdruck.Value) {
                    var artikelbestandReport = new Artikelbestand(_FirmenDaten, ComboBoxVonLager.SelectedKonstante, ComboBoxBisLager.SelectedKonstante, ComboBoxVonWarengruppe.SelectedKonstante, ComboBoxBisWarengruppe.SelectedKonstante, TextBoxLagerplatzVon.Text, TextBoxLagerplatzBis.Text, vonArtikelnummer, bisArtikelnummer, DateTimeInventurstichtag.Value.Date, InventurViewListSortColumns.Artikelnummer, false);
                    artikelbestandReport.Print();
                }
            }
        }
    }
}
