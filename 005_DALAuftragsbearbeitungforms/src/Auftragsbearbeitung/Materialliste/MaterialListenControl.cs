/*
 * Lets the user pick an order-number range, a customer-number range and print options, then builds
 * one or more material-list reports and sends them to the printer or to the preview. The Reports
 * property reads the ranges from the text boxes on each call and chooses one of two paths: a
 * single overall report, or one report per header row returned by a database query. Print and
 * PrintPreview only loop over that property, so all report building happens there. InitViewLists
 * must run once the company data is set, so that the four number boxes have lookup lists.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using Reports;

using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Auftrag.Reports;
using DAL.Kontakt.Forms;
using DAL.Auftrag.Reports.DBAL;
using DAL.Firmendaten;
using DAL.Stammdaten;

namespace DAL.Auftrag.Forms
{
    public class MaterialListenControl : ControlBaseFirmenDaten, ControlPrint
    {
        #region Constructors
		
        public MaterialListenControl()
            : base(null)
        {
            InitializeComponent();
        }

        public MaterialListenControl(FirmenDaten fd)
            : base(fd)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Lets the order-number boxes accept numbers that are not in their lookup list, so any
            // range bound can be typed.
            TextBoxVonVerwaltungsnummer.AllowNewNumber = true;
            TextBoxBisVerwaltungsnummer.AllowNewNumber = true;

            // Only printing gets a menu entry here; PrintPreview is reachable only through the
            // print interface.
            AddMenuItem("Drucken", new EventHandler(Print), Shortcut.F8);
        }

        public override void InitViewLists()
        {
            if (DesignMode) // Führt im Designer zu einer Exception
                return;

            TextBoxVonKundennummer.AllowNewKontaktnummer = true;
            TextBoxBisKundennummer.AllowNewKontaktnummer = true;

            // Both customer boxes share the company's customer list, which only exists on
            // FirmenStammdaten, so the cast fails for any other company-data type.
            TextBoxVonKundennummer.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KundenViewList;
            TextBoxBisKundennummer.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KundenViewList;

            var kivAlleAdressen = DAL.Kontakt.KontaktItemView.AlleAdressen;
            // Each order-number box gets the material list for all addresses, so either bound can
            // be picked from the same set.
            TextBoxVonVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.MaterialViewList(kivAlleAdressen);
            TextBoxBisVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.MaterialViewList(kivAlleAdressen);
        }
        #endregion

        #region UI Code
		
        #region Windows.Forms Designer Code
		
        private System.Windows.Forms.Label LabelVonAuftragsnummer;
        private System.Windows.Forms.Label LabelVonKundennummer;
        private Teslab.AutoScalePanel.AutoScalePanel Panel;
        private System.Windows.Forms.Label LabelBisAuftragsnummer;
        private System.Windows.Forms.Label LabelBisKundennummer;

        private TextBoxKontakt TextBoxVonKundennummer;
        private TextBoxKontakt TextBoxBisKundennummer;
        private TextBoxKopfzeile TextBoxVonVerwaltungsnummer;
        private System.Windows.Forms.CheckBox CheckBoxNurÄnderungen;
        private System.Windows.Forms.CheckBox CheckBoxMaterialscheineGesamt;
        private System.Windows.Forms.CheckBox CheckBoxPositionenZusammenfassen;
        private System.Windows.Forms.CheckBox CheckBoxWarengruppenSummieren;
        private System.Windows.Forms.RadioButton RadioButtonVerkaufspreis;
        private System.Windows.Forms.RadioButton RadioButtonEinstandspreis;
        private System.Windows.Forms.RadioButton RadioButtonNettopreis;
        private System.Windows.Forms.Label LabelPreisauswahl;
        private TextBoxKopfzeile TextBoxBisVerwaltungsnummer;

        private void InitializeComponent()
        {
            Panel = new Teslab.AutoScalePanel.AutoScalePanel();
            RadioButtonEinstandspreis = new System.Windows.Forms.RadioButton();
            RadioButtonVerkaufspreis = new System.Windows.Forms.RadioButton();
            LabelPreisauswahl = new System.Windows.Forms.Label();
            CheckBoxNurÄnderungen = new System.Windows.Forms.CheckBox();
            LabelVonAuftragsnummer = new System.Windows.Forms.Label();
            LabelVonKundennummer = new System.Windows.Forms.Label();
            LabelBisAuftragsnummer = new System.Windows.Forms.Label();
            LabelBisKundennummer = new System.Windows.Forms.Label();
            TextBoxVonKundennummer = new TextBoxKontakt();
            TextBoxBisKundennummer = new TextBoxKontakt();
            CheckBoxMaterialscheineGesamt = new System.Windows.Forms.CheckBox();
            CheckBoxPositionenZusammenfassen = new System.Windows.Forms.CheckBox();
            TextBoxVonVerwaltungsnummer = new TextBoxKopfzeile();
            TextBoxBisVerwaltungsnummer = new TextBoxKopfzeile();
            CheckBoxWarengruppenSummieren = new System.Windows.Forms.CheckBox();
            RadioButtonNettopreis = new System.Windows.Forms.RadioButton();
            Panel.SuspendLayout();
            SuspendLayout();
            // 
            // Panel
            // 
            Panel.Controls.Add(RadioButtonEinstandspreis);
            Panel.Controls.Add(RadioButtonVerkaufspreis);
            Panel.Controls.Add(LabelPreisauswahl);
            Panel.Controls.Add(CheckBoxNurÄnderungen);
            Panel.Controls.Add(LabelVonAuftragsnummer);
            Panel.Controls.Add(LabelVonKundennummer);
            Panel.Controls.Add(LabelBisAuftragsnummer);
            Panel.Controls.Add(LabelBisKundennummer);
            Panel.Controls.Add(TextBoxVonKundennummer);
            Panel.Controls.Add(TextBoxBisKundennummer);
            Panel.Controls.Add(CheckBoxMaterialscheineGesamt);
            Panel.Controls.Add(CheckBoxPositionenZusammenfassen);
            Panel.Controls.Add(TextBoxVonVerwaltungsnummer);
            Panel.Controls.Add(TextBoxBisVerwaltungsnummer);
            Panel.Controls.Add(CheckBoxWarengruppenSummieren);
            Panel.Controls.Add(RadioButtonNettopreis);
            Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            Panel.Location = new System.Drawing.Point(0, 0);
            Panel.Name = "Panel";
            Panel.Size = new System.Drawing.Size(616, 264);
            Panel.TabIndex = 0;
            // 
            // RadioButtonEinstandspreis
            // 
            RadioButtonEinstandspreis.Location = new System.Drawing.Point(216, 144);
            RadioButtonEinstandspreis.Name = "RadioButtonEinstandspreis";
            RadioButtonEinstandspreis.TabIndex = 70;
            RadioButtonEinstandspreis.Text = "Einstandspreis";
            // 
            // RadioButtonVerkaufspreis
            // 
            RadioButtonVerkaufspreis.Checked = true;
            RadioButtonVerkaufspreis.Location = new System.Drawing.Point(216, 120);
            RadioButtonVerkaufspreis.Name = "RadioButtonVerkaufspreis";
            RadioButtonVerkaufspreis.TabIndex = 60;
            RadioButtonVerkaufspreis.TabStop = true;
            RadioButtonVerkaufspreis.Text = "Verkaufspreis";
            // 
            // LabelPreisauswahl
            // 
            LabelPreisauswahl.Location = new System.Drawing.Point(192, 104);
            LabelPreisauswahl.Name = "LabelPreisauswahl";
            LabelPreisauswahl.TabIndex = 14;
            LabelPreisauswahl.Text = "Preisauswahl";
            // 
            // CheckBoxNurÄnderungen
            // 
            CheckBoxNurÄnderungen.Checked = true;
            CheckBoxNurÄnderungen.CheckState = System.Windows.Forms.CheckState.Checked;
            CheckBoxNurÄnderungen.Location = new System.Drawing.Point(192, 192);
            CheckBoxNurÄnderungen.Name = "CheckBoxNurÄnderungen";
            CheckBoxNurÄnderungen.Size = new System.Drawing.Size(312, 24);
            CheckBoxNurÄnderungen.TabIndex = 90;
            CheckBoxNurÄnderungen.Text = "nur geänderte Positionen ausdrucken";
            // 
            // LabelVonAuftragsnummer
            // 
            LabelVonAuftragsnummer.Location = new System.Drawing.Point(8, 16);
            LabelVonAuftragsnummer.Name = "LabelVonAuftragsnummer";
            LabelVonAuftragsnummer.Size = new System.Drawing.Size(168, 23);
            LabelVonAuftragsnummer.TabIndex = 0;
            LabelVonAuftragsnummer.Text = "Von Auftragsnummer";
            // 
            // LabelVonKundennummer
            // 
            LabelVonKundennummer.Location = new System.Drawing.Point(8, 40);
            LabelVonKundennummer.Name = "LabelVonKundennummer";
            LabelVonKundennummer.Size = new System.Drawing.Size(168, 23);
            LabelVonKundennummer.TabIndex = 0;
            LabelVonKundennummer.Text = "Von Kundenummer";
            // 
            // LabelBisAuftragsnummer
            // 
            LabelBisAuftragsnummer.Location = new System.Drawing.Point(376, 16);
            LabelBisAuftragsnummer.Name = "LabelBisAuftragsnummer";
            LabelBisAuftragsnummer.Size = new System.Drawing.Size(48, 23);
            LabelBisAuftragsnummer.TabIndex = 0;
            LabelBisAuftragsnummer.Text = "bis";
            // 
            // LabelBisKundennummer
            // 
            LabelBisKundennummer.Location = new System.Drawing.Point(376, 40);
            LabelBisKundennummer.Name = "LabelBisKundennummer";
            LabelBisKundennummer.Size = new System.Drawing.Size(48, 23);
            LabelBisKundennummer.TabIndex = 0;
            LabelBisKundennummer.Text = "bis";
            // 
            // TextBoxVonKundennummer
            // 
            TextBoxVonKundennummer.DefaultValue = null;
            TextBoxVonKundennummer.KontaktView = null;
            TextBoxVonKundennummer.Location = new System.Drawing.Point(192, 40);
            TextBoxVonKundennummer.MaxLength = 6;
            TextBoxVonKundennummer.Name = "TextBoxVonKundennummer";
            TextBoxVonKundennummer.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Kundennummer;
            TextBoxVonKundennummer.TabIndex = 30;
            TextBoxVonKundennummer.Text = "0";
            TextBoxVonKundennummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxBisKundennummer
            // 
            TextBoxBisKundennummer.DefaultValue = null;
            TextBoxBisKundennummer.KontaktView = null;
            TextBoxBisKundennummer.Location = new System.Drawing.Point(432, 40);
            TextBoxBisKundennummer.MaxLength = 6;
            TextBoxBisKundennummer.Name = "TextBoxBisKundennummer";
            TextBoxBisKundennummer.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Kundennummer;
            TextBoxBisKundennummer.TabIndex = 40;
            TextBoxBisKundennummer.Text = "999999";
            TextBoxBisKundennummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CheckBoxMaterialscheineGesamt
            // 
            CheckBoxMaterialscheineGesamt.Location = new System.Drawing.Point(192, 72);
            CheckBoxMaterialscheineGesamt.Name = "CheckBoxMaterialscheineGesamt";
            CheckBoxMaterialscheineGesamt.Size = new System.Drawing.Size(312, 24);
            CheckBoxMaterialscheineGesamt.TabIndex = 50;
            CheckBoxMaterialscheineGesamt.Text = "Gesamtübersicht drucken";
            CheckBoxMaterialscheineGesamt.CheckedChanged += new System.EventHandler(CheckBoxMaterialscheineGesamt_CheckedChanged);
            // 
            // CheckBoxPositionenZusammenfassen
            // 
            CheckBoxPositionenZusammenfassen.Location = new System.Drawing.Point(192, 240);
            CheckBoxPositionenZusammenfassen.Name = "CheckBoxPositionenZusammenfassen";
            CheckBoxPositionenZusammenfassen.Size = new System.Drawing.Size(312, 24);
            CheckBoxPositionenZusammenfassen.TabIndex = 110;
            CheckBoxPositionenZusammenfassen.Text = "Positionen zusammenfassen";
            // 
            // TextBoxVonVerwaltungsnummer
            // 
            TextBoxVonVerwaltungsnummer.DefaultValue = null;
            TextBoxVonVerwaltungsnummer.KopfzeileItemView = null;
            TextBoxVonVerwaltungsnummer.Location = new System.Drawing.Point(192, 16);
            TextBoxVonVerwaltungsnummer.MaxLength = 8;
            TextBoxVonVerwaltungsnummer.Name = "TextBoxVonVerwaltungsnummer";
            TextBoxVonVerwaltungsnummer.TabIndex = 10;
            TextBoxVonVerwaltungsnummer.Text = "0";
            TextBoxVonVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            TextBoxVonVerwaltungsnummer.Verwaltungsnummer = 0;
            // 
            // TextBoxBisVerwaltungsnummer
            // 
            TextBoxBisVerwaltungsnummer.DefaultValue = null;
            TextBoxBisVerwaltungsnummer.KopfzeileItemView = null;
            TextBoxBisVerwaltungsnummer.Location = new System.Drawing.Point(432, 16);
            TextBoxBisVerwaltungsnummer.MaxLength = 8;
            TextBoxBisVerwaltungsnummer.Name = "TextBoxBisVerwaltungsnummer";
            TextBoxBisVerwaltungsnummer.TabIndex = 20;
            TextBoxBisVerwaltungsnummer.Text = "99999999";
            TextBoxBisVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            TextBoxBisVerwaltungsnummer.Verwaltungsnummer = 99999999;
            // 
            // CheckBoxWarengruppenSummieren
            // 
            CheckBoxWarengruppenSummieren.Location = new System.Drawing.Point(192, 216);
            CheckBoxWarengruppenSummieren.Name = "CheckBoxWarengruppenSummieren";
            CheckBoxWarengruppenSummieren.Size = new System.Drawing.Size(312, 24);
            CheckBoxWarengruppenSummieren.TabIndex = 100;
            CheckBoxWarengruppenSummieren.Text = "Warengruppen zusammenfassen";
            CheckBoxWarengruppenSummieren.CheckedChanged += new System.EventHandler(CheckBoxWarengruppenSummieren_CheckedChanged);
            // 
            // RadioButtonNettopreis
            // 
            RadioButtonNettopreis.Location = new System.Drawing.Point(216, 168);
            RadioButtonNettopreis.Name = "RadioButtonNettopreis";
            RadioButtonNettopreis.TabIndex = 80;
            RadioButtonNettopreis.Text = "Nettopreis";
            // 
            // MaterialListenControl
            // 
            Controls.Add(Panel);
            HeaderText = "Druck Materialscheine";
            Name = "MaterialListenControl";
            Size = new System.Drawing.Size(616, 264);
            Panel.ResumeLayout(false);
            ResumeLayout(false);

        }
        #endregion
		
        public void Print(object sender, EventArgs e)
        {
            // Reports is rebuilt on every access, so each print runs the database query again and
            // reflects the current field values.
            foreach (MLReport rep in Reports)
                rep.PrintToPrinter(1);
        }

        public void PrintPreview(object sender, EventArgs e)
        {
            foreach (MLReport rep in Reports)
                MLReportPreview.Show(rep);
        }

        /// <summary>
        /// In overall mode Reports uses only the four ranges, so every option that affects single
        /// lists is greyed out while it is checked.
        /// </summary>
        private void CheckBoxMaterialscheineGesamt_CheckedChanged(object sender, EventArgs e)
        {
            CheckBoxNurÄnderungen.Enabled = !CheckBoxMaterialscheineGesamt.Checked;
            CheckBoxPositionenZusammenfassen.Enabled = !CheckBoxMaterialscheineGesamt.Checked;
            CheckBoxWarengruppenSummieren.Enabled = !CheckBoxMaterialscheineGesamt.Checked;
            RadioButtonEinstandspreis.Enabled = !CheckBoxMaterialscheineGesamt.Checked;
            RadioButtonNettopreis.Enabled = !CheckBoxMaterialscheineGesamt.Checked;
            RadioButtonVerkaufspreis.Enabled = !CheckBoxMaterialscheineGesamt.Checked;
        }

        /// <summary>
        /// Summing by goods group and merging positions are treated as exclusive: checking the
        /// first disables the second.
        /// </summary>
        private void CheckBoxWarengruppenSummieren_CheckedChanged(object sender, EventArgs e)
        {
            CheckBoxPositionenZusammenfassen.Enabled = !CheckBoxWarengruppenSummieren.Checked;
        }
        #endregion
	
        /// <summary>
        /// Builds the list of reports to print from the current form state; Int32.Parse throws on
        /// empty or non-numeric text, so a bad range field stops the print.
        /// </summary>
        private ArrayList Reports
        {
            get
            {
                ArrayList list = new ArrayList();

                int nVon    = (int) Int32.Parse(TextBoxVonVerwaltungsnummer.Text);
                int nBis    = (int) Int32.Parse(TextBoxBisVerwaltungsnummer.Text);
                int kVon    = Int32.Parse(TextBoxVonKundennummer.Text);
                int kBis    = Int32.Parse(TextBoxBisKundennummer.Text);

                // Overall mode yields exactly one report covering both ranges.
                if (CheckBoxMaterialscheineGesamt.Checked)
                    list.Add(new MateriallisteGesamt(_FirmenDaten, nVon, nBis, kVon, kBis));
                else
                {
                    MateriallisteSQLCommand cmd = 
                        new MateriallisteSQLCommand(((FirmenStammdaten)_FirmenDaten).Database.ServerConnection,
                        ((FirmenStammdaten)_FirmenDaten).Tabellennamen, nVon, nBis, kVon, kBis);

                    // All header rows are read and the reader is closed before any Materialliste
                    // is built.
                    IDataReader reader = cmd.ExecuteReader();
                    ArrayList headers = new ArrayList();

                    while (reader.Read())
                        headers.Add(new MateriallistenKopfZeile(reader));

                    reader.Close();

                    foreach (MateriallistenKopfZeile headerZeile in headers)
                    {
                        // Verkaufspreis is the default; if the radio button states disagree,
                        // Nettopreis wins because it is checked last.
                        MateriallistenPreisgrundlage preisgrundlage = MateriallistenPreisgrundlage.Verkaufspreis;
                        if (RadioButtonEinstandspreis.Checked)
                            preisgrundlage = MateriallistenPreisgrundlage.Einstandspreis;
                        if (RadioButtonNettopreis.Checked)
                            preisgrundlage = MateriallistenPreisgrundlage.Nettopreis;

                        Materialliste reportListe = new Materialliste(_FirmenDaten, 
                            headerZeile, 
                            CheckBoxWarengruppenSummieren.Checked, 
                            CheckBoxPositionenZusammenfassen.Checked,
                            CheckBoxNurÄnderungen.Checked,
                            preisgrundlage);

                        // Headers whose list has no positions, for example when only changed
                        // positions are wanted and nothing changed, add no report.
                        if (reportListe.Positionen.Count > 0)
                            list.Add(reportListe);
                    }
                }
                
                return list;
            }
        }
    }
}
