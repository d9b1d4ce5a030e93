/*
 * Shows a range of invoice journal entries in one of three variants and either prints them and
 * marks them or deletes them. The combo box choice drives everything: InitViewLists loads the
 * lookup lists for the chosen variant, SelectedRechnungen loads the entries in the typed range for
 * that variant, and Print, PrintPreview and Delete act on that result. After a print or delete,
 * InitViewLists reloads the lookup lists so that they show the new journal state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Rechnungsjournal;
using DAL.Rechnungsjournal.Reports;
using DAL.Auftrag.Reports.DBAL;
using DAL.Auftrag.Forms;
using DAL.Firmendaten;
using DAL.Stammdaten;

namespace DAL.Rechnungsjournal.Forms
{
    public class RechnungsjournalControl : ControlBaseFirmenDaten, ControlPrint
    {
        #region Constructors
		
        public RechnungsjournalControl() : base(null)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }
        
        public RechnungsjournalControl(FirmenDaten fd) : base(fd)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            TextBoxVonRechnungsnummer.SearchColumn = RechnungsjournalViewListSortColumns.Rechnungsnummer;
            TextBoxBisRechnungsnummer.SearchColumn = RechnungsjournalViewListSortColumns.Rechnungsnummer;

            // Both Löschen and Drucken can delete: Drucken also deletes when the Delete variant is
            // selected.
            AddMenuItem("Löschen",	new EventHandler(Delete),	Shortcut.F7);
            AddMenuItem("Drucken",	new EventHandler(Print),	Shortcut.F8);
            AddMenuItem("Vorschau", new EventHandler(PrintPreview), Shortcut.F9);

            // The index is set before the handler is attached, so this first selection does not
            // trigger InitViewLists.
            ComboBoxVariante.SelectedIndex = 0;
            ComboBoxVariante.SelectedIndexChanged += new System.EventHandler(ComboBoxVariante_TextChanged);
        }

        public override void InitViewLists()
        {
            if (DesignMode) // Führt im Designer zu einer Exception
                return;

            // The variant is chosen from the first letter of the selected text, ignoring case:
            // "Alle" gives Alle, "Delete" gives Delete, and "Täglich" or anything else gives
            // Täglich.
            string auswahl = (string) ComboBoxVariante.SelectedItem;
            RechnungsjournalVariante variante;

            if (auswahl != "" && auswahl.Substring(0, 1).ToLower() == "a")
            {
                variante = RechnungsjournalVariante.Alle;
            }
            else if (auswahl != "" && auswahl.Substring(0, 1).ToLower() == "d")
            {
                variante = RechnungsjournalVariante.Delete;
            }
            else
            {
                variante = RechnungsjournalVariante.Täglich;
            }
            // The lookup lists always cover the full number range from 0 to 99999999; only the
            // variant limits them.
            TextBoxVonRechnungsnummer.KopfzeileViewList = _FirmenDaten.RechnungsjournalViewList(0, 99999999, variante);
            TextBoxBisRechnungsnummer.KopfzeileViewList = _FirmenDaten.RechnungsjournalViewList(0, 99999999, variante);
        }
        #endregion

        #region Windows.Forms Designer Code

        private System.Windows.Forms.Label LabelVonAuftragsnummer;
        private Teslab.AutoScalePanel.AutoScalePanel Panel;
        private System.Windows.Forms.Label LabelBisAuftragsnummer;
        private TextBoxRechnungsJournalKopfzeile TextBoxVonRechnungsnummer;
        private TextBoxRechnungsJournalKopfzeile TextBoxBisRechnungsnummer;
        private Label Variante;
        private ComboBox ComboBoxVariante;
	
        #region Initialize

        private void InitializeComponent()
        {
            this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
            this.ComboBoxVariante = new System.Windows.Forms.ComboBox();
            this.LabelVonAuftragsnummer = new System.Windows.Forms.Label();
            this.Variante = new System.Windows.Forms.Label();
            this.LabelBisAuftragsnummer = new System.Windows.Forms.Label();
            this.TextBoxVonRechnungsnummer = new TextBoxRechnungsJournalKopfzeile();
            this.TextBoxBisRechnungsnummer = new TextBoxRechnungsJournalKopfzeile();
            this.Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Controls.Add(this.ComboBoxVariante);
            this.Panel.Controls.Add(this.LabelVonAuftragsnummer);
            this.Panel.Controls.Add(this.Variante);
            this.Panel.Controls.Add(this.LabelBisAuftragsnummer);
            this.Panel.Controls.Add(this.TextBoxVonRechnungsnummer);
            this.Panel.Controls.Add(this.TextBoxBisRechnungsnummer);
            this.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel.Location = new System.Drawing.Point(0, 0);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(528, 72);
            this.Panel.TabIndex = 0;
            // 
            // ComboBoxVariante
            // 
            this.ComboBoxVariante.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxVariante.Items.AddRange(new object[] {
            "Täglich",
            "Alle",
            "Delete"});
            this.ComboBoxVariante.Location = new System.Drawing.Point(208, 40);
            this.ComboBoxVariante.Name = "ComboBoxVariante";
            this.ComboBoxVariante.Size = new System.Drawing.Size(312, 21);
            this.ComboBoxVariante.TabIndex = 21;
            // 
            // LabelVonAuftragsnummer
            // 
            this.LabelVonAuftragsnummer.Location = new System.Drawing.Point(8, 8);
            this.LabelVonAuftragsnummer.Name = "LabelVonAuftragsnummer";
            this.LabelVonAuftragsnummer.Size = new System.Drawing.Size(200, 23);
            this.LabelVonAuftragsnummer.TabIndex = 0;
            this.LabelVonAuftragsnummer.Text = "Von Rechnungsnummer";
            // 
            // Variante
            // 
            this.Variante.Location = new System.Drawing.Point(8, 40);
            this.Variante.Name = "Variante";
            this.Variante.Size = new System.Drawing.Size(200, 23);
            this.Variante.TabIndex = 0;
            this.Variante.Text = "Variante";
            // 
            // LabelBisAuftragsnummer
            // 
            this.LabelBisAuftragsnummer.Location = new System.Drawing.Point(360, 8);
            this.LabelBisAuftragsnummer.Name = "LabelBisAuftragsnummer";
            this.LabelBisAuftragsnummer.Size = new System.Drawing.Size(48, 23);
            this.LabelBisAuftragsnummer.TabIndex = 0;
            this.LabelBisAuftragsnummer.Text = "bis";
            // 
            // TextBoxVonRechnungsnummer
            // 
            this.TextBoxVonRechnungsnummer.DefaultValue = null;
            this.TextBoxVonRechnungsnummer.KopfzeileItemView = null;
            this.TextBoxVonRechnungsnummer.Location = new System.Drawing.Point(208, 8);
            this.TextBoxVonRechnungsnummer.MaxLength = 8;
            this.TextBoxVonRechnungsnummer.Name = "TextBoxVonRechnungsnummer";
            this.TextBoxVonRechnungsnummer.Rechnungsnummer = 0;
            this.TextBoxVonRechnungsnummer.SearchColumn = RechnungsjournalViewListSortColumns.Rechnungsnummer;
            this.TextBoxVonRechnungsnummer.Size = new System.Drawing.Size(128, 20);
            this.TextBoxVonRechnungsnummer.TabIndex = 2;
            this.TextBoxVonRechnungsnummer.Text = "0";
            this.TextBoxVonRechnungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxBisRechnungsnummer
            // 
            this.TextBoxBisRechnungsnummer.DefaultValue = null;
            this.TextBoxBisRechnungsnummer.KopfzeileItemView = null;
            this.TextBoxBisRechnungsnummer.Location = new System.Drawing.Point(416, 8);
            this.TextBoxBisRechnungsnummer.MaxLength = 8;
            this.TextBoxBisRechnungsnummer.Name = "TextBoxBisRechnungsnummer";
            this.TextBoxBisRechnungsnummer.Rechnungsnummer = 99999999;
            this.TextBoxBisRechnungsnummer.SearchColumn = RechnungsjournalViewListSortColumns.Rechnungsnummer;
            this.TextBoxBisRechnungsnummer.TabIndex = 3;
            this.TextBoxBisRechnungsnummer.Text = "99999999";
            this.TextBoxBisRechnungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // RechnungsjournalControl
            // 
            this.Controls.Add(this.Panel);
            this.HeaderText = "Rechnungsjournal";
            this.Name = "RechnungsjournalControl";
            this.Size = new System.Drawing.Size(528, 72);
            this.Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
		
        public void Print(object sender, EventArgs e)
        {
            // Index 2 is the Delete variant, so the two daily and all variants print and the
            // delete variant removes the entries.
            if (ComboBoxVariante.SelectedIndex != 2)
            {
                Reports.Rechnungsjournal rep = new Reports.Rechnungsjournal(_FirmenDaten, SelectedRechnungen);
                rep.PrintToPrinter(1);

                if (ComboBoxVariante.SelectedIndex == 0) // Täglich
                {
                    // After a daily print, the printed entries are marked with status 'T'; after a
                    // print of all entries, they are marked with 'A'.
                    DAL.Rechnungsjournal.Rechnungsjournal.SetJournalEintragStatus(
                        ((FirmenStammdaten)_FirmenDaten).Database.ServerConnection, ((FirmenStammdaten)_FirmenDaten).Tabellennamen, SelectedRechnungen, 'T');
                }
                else if (ComboBoxVariante.SelectedIndex == 1) // Alle
                {
                    DAL.Rechnungsjournal.Rechnungsjournal.SetJournalEintragStatus(
                        ((FirmenStammdaten)_FirmenDaten).Database.ServerConnection, ((FirmenStammdaten)_FirmenDaten).Tabellennamen, SelectedRechnungen, 'A');
                }
            }
            else if (ComboBoxVariante.SelectedIndex == 2) // Delete
            {
                // The count is taken before deleting, because every read of SelectedRechnungen
                // calls RechnungsjournalViewList again.
                int count = SelectedRechnungen.Count;
                DAL.Rechnungsjournal.Rechnungsjournal.DeleteJournalEintrag(
                    ((FirmenStammdaten)_FirmenDaten).Database.ServerConnection, 
                    ((FirmenStammdaten)_FirmenDaten).Tabellennamen, 
                    SelectedRechnungen);

                MessageBox.Show("Es wurden " + count.ToString() + " Journaleinträge gelöscht!");
            }
            // Reloads the lookup lists so that entries that were just marked or deleted show up in
            // their new state.
            InitViewLists();
        }
        
        public void PrintPreview(object sender, EventArgs e)
        {
            // Preview does not change the entry status; after showing the preview it also saves
            // the report as CSV to a fixed path.
            Reports.Rechnungsjournal rep = new Reports.Rechnungsjournal(_FirmenDaten, SelectedRechnungen);
            
            MLReportPreview.Show(rep);
            rep.Save(@"c:\Rechnungsjournal.csv");
        }
        
        private void Delete(object sender, EventArgs e)
        {
            // Does nothing for the daily and all variants, and unlike Print it does not reload the
            // lookup lists afterwards.
            if (ComboBoxVariante.SelectedIndex == 2)
            {
                int count = SelectedRechnungen.Count;
                DAL.Rechnungsjournal.Rechnungsjournal.DeleteJournalEintrag(
                    ((FirmenStammdaten)_FirmenDaten).Database.ServerConnection, 
                    ((FirmenStammdaten)_FirmenDaten).Tabellennamen, 
                    SelectedRechnungen);

                MessageBox.Show("Es wurden " + count.ToString() + " Journaleinträge gelöscht!");
            }
        }
        #endregion

        /// <summary>
        /// Builds the journal entries for the typed range and the selected variant, sorted by
        /// invoice number, anew on every read.
        /// </summary>
        RechnungsjournalViewList SelectedRechnungen
        {
            get
            {
                int rnVon = 0, rnBis = 0;
                try
                {
                    // A parse error is swallowed and leaves the remaining bounds at 0: "12" and
                    // "abc" give the range 12 to 0, and an invalid lower bound leaves both at 0.
                    rnVon = Int32.Parse(TextBoxVonRechnungsnummer.Text);
                    rnBis = Int32.Parse(TextBoxBisRechnungsnummer.Text);
                }
                catch(Exception) { }
            
                RechnungsjournalViewList viewList;
                // Unlike InitViewLists, this chooses the variant by index, and every index other
                // than 0 or 1 counts as Delete.
                if (ComboBoxVariante.SelectedIndex == 0)
                // Täglich
                    viewList = _FirmenDaten.RechnungsjournalViewList(rnVon, rnBis, RechnungsjournalVariante.Täglich);
                else if (ComboBoxVariante.SelectedIndex == 1)
                // Alle
                    viewList = _FirmenDaten.RechnungsjournalViewList(rnVon, rnBis, RechnungsjournalVariante.Alle);
                else 
                // Delete
                    viewList = _FirmenDaten.RechnungsjournalViewList(rnVon, rnBis, RechnungsjournalVariante.Delete);

                viewList.SortColumn = RechnungsjournalViewListSortColumns.Rechnungsnummer;
                return viewList;
            }
        }			

        /// <summary>
        /// Attached to SelectedIndexChanged despite its name, so each change of variant reloads the
        /// lookup lists.
        /// </summary>
        private void ComboBoxVariante_TextChanged(object sender, System.EventArgs e)
        {
            InitViewLists();
        }
    }
}
