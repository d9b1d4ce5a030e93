/*
 * Batch-creates invoices for order headers in a chosen administration-number range and sends them
 * to the invoice printer or to a preview. Print and PrintPreview both run Print_Preview, which
 * first calls ResetStatus, then filters the Einnahmekopfzeile headers by range, invoice type and
 * status, builds single, collective or monthly invoices from them, and collects one BelegInfo per
 * created invoice. The collected invoices are sorted by number or by match code, as the radio
 * buttons choose, and then printed or previewed one by one. Changing the invoice-type combo box
 * runs SetNewViewlist, which refilters the lookup lists of both range text boxes. The shared
 * _FirmenDaten must be a FirmenStammdaten, since nearly every step casts it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using DAL.Common;
using DAL.Konstante;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Stammdaten;
using DAL.Stammdaten.Forms;
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Auftrag.Reports;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// Summary description for StapeldruckControl.
	/// </summary>
	public class StapeldruckControl : DAL.Common.Forms.ControlBaseFirmenDaten, DAL.Common.Forms.ControlPrint
	{
        private Teslab.AutoScalePanel.AutoScalePanel Panel;
        private System.Windows.Forms.Label LabelBisAuftragsnummer;
        /// <summary>
        /// Lower bound of the range; Print_Preview reads its Text with int.Parse, so it must hold
        /// digits only.
        /// </summary>
        private TextBoxKopfzeile TextBoxVonVerwaltungsnummer;
        /// <summary>
        /// Inclusive upper bound; the default 99999999 is the largest value its eight characters
        /// allow.
        /// </summary>
        private TextBoxKopfzeile TextBoxBisVerwaltungsnummer;
        private System.Windows.Forms.Label LabelVerwaltungsnummer;
        private System.Windows.Forms.Label LabelBelegart;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        /// <summary>
        /// Progress area; Print_Preview enables it for a run and disables it afterwards, leaving it
        /// visible.
        /// </summary>
        private System.Windows.Forms.Panel PanelDruck;
        private System.Windows.Forms.Label LabelBelegcount1;
        private System.Windows.Forms.Label LabelAktuelleVerwaltungsnummer;
        private System.Windows.Forms.Label LabelAktuelleBelegnummer1;
        private System.Windows.Forms.ProgressBar ProgressBarBelege;
        private System.Windows.Forms.Label LabelAuftragcount;
        /// <summary>
        /// The Nummer of the selected constant, not the list index, picks the invoicing mode in
        /// Print_Preview: 0 single invoices, 1 collective, 2 monthly.
        /// </summary>
        protected DAL.Konstante.Forms.ComboBoxKonstante ComboBoxRechnungsart;
        /// <summary>
        /// Checked by InitViewLists; with it checked the invoices are ordered by BelegNr before
        /// output, with RadioButtonNameSortiert by REMatchCode.
        /// </summary>
        private System.Windows.Forms.RadioButton RadioButtonBelegSortiert;
        private System.Windows.Forms.RadioButton RadioButtonNameSortiert;
        private System.Windows.Forms.Label LabelDruckdatum;

		/// <summary>
		/// Passes a null FirmenDaten and skips the combo and menu setup, so it only builds the
		/// controls.
		/// </summary>
		public StapeldruckControl() : base((FirmenDaten)null)
		{
			InitializeComponent();
		}


        public StapeldruckControl(FirmenDaten fd)
            : base(fd)
        {
            InitializeComponent();
            // fd must be a FirmenStammdaten, otherwise this cast throws; the combo then lists its
            // Rechnungsart constants.
            ComboBoxRechnungsart.Konstanten = ((FirmenStammdaten)fd).Konstanten.Rechnungsart;
            // Needs at least one Rechnungsart entry; the change can raise SelectedIndexChanged,
            // which runs SetNewViewlist.
            ComboBoxRechnungsart.SelectedIndex = 0;
            // Binds F8 and the Drucken menu entry to Print, which calls Print_Preview(true).
            this.AddMenuItem("Drucken", new EventHandler(this.Print), Shortcut.F8);
        }

		
        /// <summary>
        /// Sets the default range 0 to 99999999 and the number sort. SetNewViewlist then replaces
        /// the lists assigned here with lists restricted to the selected invoice type and the
        /// free-for-invoicing status.
        /// </summary>
        public override void InitViewLists()
        {
            if (DesignMode) return;

            TextBoxVonVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.KopfzeileViewList(Kopfzeilenart.Einnahmekopfzeile);
            TextBoxBisVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.KopfzeileViewList(Kopfzeilenart.Einnahmekopfzeile);
            TextBoxVonVerwaltungsnummer.Text = "0";
            TextBoxBisVerwaltungsnummer.Text = "99999999";
            RadioButtonBelegSortiert.Checked = true;
            SetNewViewlist();
        }

        /// <summary>
        /// Rebuilds both lookup lists for the current invoice type; with no selection the type ID
        /// stays Guid.Empty. The status passed is the Nummer of the Auftrag_für_Fakturierung_frei
        /// constant.
        /// </summary>
        private void SetNewViewlist()
        {
            if (DesignMode) return;

            Guid i = Guid.Empty;
            if (ComboBoxRechnungsart.SelectedDALItemView != null) i = ComboBoxRechnungsart.SelectedDALItemView.ID;
            // The typed bounds are saved here and written back after the reassignment, so whatever
            // setting KopfzeileViewList does to Text, the range stays as entered.
            string von = TextBoxVonVerwaltungsnummer.Text;
            string bis = TextBoxBisVerwaltungsnummer.Text;
            TextBoxVonVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.KopfzeileViewList(Kopfzeilenart.Einnahmekopfzeile, i,
                ((FirmenStammdaten)_FirmenDaten).Programmsteuerkonstanten.Auftrag_für_Fakturierung_frei.Nummer);
            TextBoxBisVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.KopfzeileViewList(Kopfzeilenart.Einnahmekopfzeile, i,
                ((FirmenStammdaten)_FirmenDaten).Programmsteuerkonstanten.Auftrag_für_Fakturierung_frei.Nummer);
            TextBoxVonVerwaltungsnummer.Text = von;
            TextBoxBisVerwaltungsnummer.Text = bis;
        }

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
            this.RadioButtonNameSortiert = new System.Windows.Forms.RadioButton();
            this.RadioButtonBelegSortiert = new System.Windows.Forms.RadioButton();
            this.ComboBoxRechnungsart = new DAL.Konstante.Forms.ComboBoxKonstante();
            this.PanelDruck = new System.Windows.Forms.Panel();
            this.LabelBelegcount1 = new System.Windows.Forms.Label();
            this.LabelAktuelleVerwaltungsnummer = new System.Windows.Forms.Label();
            this.LabelAktuelleBelegnummer1 = new System.Windows.Forms.Label();
            this.ProgressBarBelege = new System.Windows.Forms.ProgressBar();
            this.LabelAuftragcount = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.LabelVerwaltungsnummer = new System.Windows.Forms.Label();
            this.LabelBisAuftragsnummer = new System.Windows.Forms.Label();
            this.TextBoxVonVerwaltungsnummer = new DAL.Auftrag.Forms.TextBoxKopfzeile();
            this.TextBoxBisVerwaltungsnummer = new DAL.Auftrag.Forms.TextBoxKopfzeile();
            this.LabelBelegart = new System.Windows.Forms.Label();
            this.LabelDruckdatum = new System.Windows.Forms.Label();
            this.Panel.SuspendLayout();
            this.PanelDruck.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Controls.Add(this.RadioButtonNameSortiert);
            this.Panel.Controls.Add(this.RadioButtonBelegSortiert);
            this.Panel.Controls.Add(this.ComboBoxRechnungsart);
            this.Panel.Controls.Add(this.PanelDruck);
            this.Panel.Controls.Add(this.dateTimePicker1);
            this.Panel.Controls.Add(this.LabelVerwaltungsnummer);
            this.Panel.Controls.Add(this.LabelBisAuftragsnummer);
            this.Panel.Controls.Add(this.TextBoxVonVerwaltungsnummer);
            this.Panel.Controls.Add(this.TextBoxBisVerwaltungsnummer);
            this.Panel.Controls.Add(this.LabelBelegart);
            this.Panel.Controls.Add(this.LabelDruckdatum);
            this.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel.Location = new System.Drawing.Point(0, 0);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(536, 265);
            this.Panel.TabIndex = 0;
            // 
            // RadioButtonNameSortiert
            // 
            this.RadioButtonNameSortiert.AutoSize = true;
            this.RadioButtonNameSortiert.Location = new System.Drawing.Point(208, 136);
            this.RadioButtonNameSortiert.Name = "RadioButtonNameSortiert";
            this.RadioButtonNameSortiert.Size = new System.Drawing.Size(120, 17);
            this.RadioButtonNameSortiert.TabIndex = 5;
            this.RadioButtonNameSortiert.TabStop = true;
            this.RadioButtonNameSortiert.Text = "nach Namen sortiert";
            this.RadioButtonNameSortiert.UseVisualStyleBackColor = true;
            // 
            // RadioButtonBelegSortiert
            // 
            this.RadioButtonBelegSortiert.AutoSize = true;
            this.RadioButtonBelegSortiert.Location = new System.Drawing.Point(208, 104);
            this.RadioButtonBelegSortiert.Name = "RadioButtonBelegSortiert";
            this.RadioButtonBelegSortiert.Size = new System.Drawing.Size(178, 17);
            this.RadioButtonBelegSortiert.TabIndex = 4;
            this.RadioButtonBelegSortiert.TabStop = true;
            this.RadioButtonBelegSortiert.Text = "nach Rechnungsnummer sortiert";
            this.RadioButtonBelegSortiert.UseVisualStyleBackColor = true;
            // 
            // ComboBoxRechnungsart
            // 
            this.ComboBoxRechnungsart.DefaultValue = null;
            this.ComboBoxRechnungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxRechnungsart.ItemHeight = 13;
            this.ComboBoxRechnungsart.Konstanten = null;
            this.ComboBoxRechnungsart.Location = new System.Drawing.Point(208, 8);
            this.ComboBoxRechnungsart.Name = "ComboBoxRechnungsart";
            this.ComboBoxRechnungsart.SelectedKonstante = null;
            this.ComboBoxRechnungsart.SelectedKonstanteNummer = -1;
            this.ComboBoxRechnungsart.SelectedKonstanteWert = "";
            this.ComboBoxRechnungsart.Size = new System.Drawing.Size(144, 21);
            this.ComboBoxRechnungsart.TabIndex = 25;
            this.ComboBoxRechnungsart.SelectedIndexChanged += new System.EventHandler(this.ComboBoxRechnungsart_SelectedIndexChanged);
            // 
            // PanelDruck
            // 
            this.PanelDruck.Controls.Add(this.LabelBelegcount1);
            this.PanelDruck.Controls.Add(this.LabelAktuelleVerwaltungsnummer);
            this.PanelDruck.Controls.Add(this.LabelAktuelleBelegnummer1);
            this.PanelDruck.Controls.Add(this.ProgressBarBelege);
            this.PanelDruck.Controls.Add(this.LabelAuftragcount);
            this.PanelDruck.Enabled = false;
            this.PanelDruck.Location = new System.Drawing.Point(11, 168);
            this.PanelDruck.Name = "PanelDruck";
            this.PanelDruck.Size = new System.Drawing.Size(520, 88);
            this.PanelDruck.TabIndex = 24;
            // 
            // LabelBelegcount1
            // 
            this.LabelBelegcount1.Location = new System.Drawing.Point(8, 32);
            this.LabelBelegcount1.Name = "LabelBelegcount1";
            this.LabelBelegcount1.Size = new System.Drawing.Size(152, 23);
            this.LabelBelegcount1.TabIndex = 0;
            this.LabelBelegcount1.Text = "Auftrag";
            // 
            // LabelAktuelleVerwaltungsnummer
            // 
            this.LabelAktuelleVerwaltungsnummer.Location = new System.Drawing.Point(176, 56);
            this.LabelAktuelleVerwaltungsnummer.Name = "LabelAktuelleVerwaltungsnummer";
            this.LabelAktuelleVerwaltungsnummer.Size = new System.Drawing.Size(120, 23);
            this.LabelAktuelleVerwaltungsnummer.TabIndex = 0;
            this.LabelAktuelleVerwaltungsnummer.Text = "0";
            // 
            // LabelAktuelleBelegnummer1
            // 
            this.LabelAktuelleBelegnummer1.Location = new System.Drawing.Point(8, 56);
            this.LabelAktuelleBelegnummer1.Name = "LabelAktuelleBelegnummer1";
            this.LabelAktuelleBelegnummer1.Size = new System.Drawing.Size(152, 23);
            this.LabelAktuelleBelegnummer1.TabIndex = 0;
            this.LabelAktuelleBelegnummer1.Text = "Verwaltungsnummer";
            // 
            // ProgressBarBelege
            // 
            this.ProgressBarBelege.Location = new System.Drawing.Point(8, 8);
            this.ProgressBarBelege.Name = "ProgressBarBelege";
            this.ProgressBarBelege.Size = new System.Drawing.Size(504, 23);
            this.ProgressBarBelege.TabIndex = 22;
            this.ProgressBarBelege.Visible = false;
            // 
            // LabelAuftragcount
            // 
            this.LabelAuftragcount.Location = new System.Drawing.Point(176, 32);
            this.LabelAuftragcount.Name = "LabelAuftragcount";
            this.LabelAuftragcount.Size = new System.Drawing.Size(120, 23);
            this.LabelAuftragcount.TabIndex = 0;
            this.LabelAuftragcount.Text = "0 von 0";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new System.Drawing.Point(208, 40);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(304, 20);
            this.dateTimePicker1.TabIndex = 22;
            // 
            // LabelVerwaltungsnummer
            // 
            this.LabelVerwaltungsnummer.Location = new System.Drawing.Point(8, 72);
            this.LabelVerwaltungsnummer.Name = "LabelVerwaltungsnummer";
            this.LabelVerwaltungsnummer.Size = new System.Drawing.Size(200, 23);
            this.LabelVerwaltungsnummer.TabIndex = 0;
            this.LabelVerwaltungsnummer.Text = "Von Verwaltungsnummer";
            // 
            // LabelBisAuftragsnummer
            // 
            this.LabelBisAuftragsnummer.Location = new System.Drawing.Point(360, 72);
            this.LabelBisAuftragsnummer.Name = "LabelBisAuftragsnummer";
            this.LabelBisAuftragsnummer.Size = new System.Drawing.Size(48, 23);
            this.LabelBisAuftragsnummer.TabIndex = 0;
            this.LabelBisAuftragsnummer.Text = "bis";
            // 
            // TextBoxVonVerwaltungsnummer
            // 
            this.TextBoxVonVerwaltungsnummer.DefaultValue = null;
            this.TextBoxVonVerwaltungsnummer.KopfzeileItemView = null;
            this.TextBoxVonVerwaltungsnummer.Location = new System.Drawing.Point(208, 72);
            this.TextBoxVonVerwaltungsnummer.MaxLength = 8;
            this.TextBoxVonVerwaltungsnummer.Name = "TextBoxVonVerwaltungsnummer";
            this.TextBoxVonVerwaltungsnummer.SearchColumn = KopfzeileViewListSortColumns.Verwaltungsnummer;
            this.TextBoxVonVerwaltungsnummer.Size = new System.Drawing.Size(128, 20);
            this.TextBoxVonVerwaltungsnummer.TabIndex = 2;
            this.TextBoxVonVerwaltungsnummer.Text = "0";
            this.TextBoxVonVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxVonVerwaltungsnummer.Verwaltungsnummer = 0;
            // 
            // TextBoxBisVerwaltungsnummer
            // 
            this.TextBoxBisVerwaltungsnummer.DefaultValue = null;
            this.TextBoxBisVerwaltungsnummer.KopfzeileItemView = null;
            this.TextBoxBisVerwaltungsnummer.Location = new System.Drawing.Point(416, 72);
            this.TextBoxBisVerwaltungsnummer.MaxLength = 8;
            this.TextBoxBisVerwaltungsnummer.Name = "TextBoxBisVerwaltungsnummer";
            this.TextBoxBisVerwaltungsnummer.SearchColumn = KopfzeileViewListSortColumns.Verwaltungsnummer;
            this.TextBoxBisVerwaltungsnummer.Size = new System.Drawing.Size(96, 20);
            this.TextBoxBisVerwaltungsnummer.TabIndex = 3;
            this.TextBoxBisVerwaltungsnummer.Text = "99999999";
            this.TextBoxBisVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxBisVerwaltungsnummer.Verwaltungsnummer = 99999999;
            // 
            // LabelBelegart
            // 
            this.LabelBelegart.Location = new System.Drawing.Point(8, 8);
            this.LabelBelegart.Name = "LabelBelegart";
            this.LabelBelegart.Size = new System.Drawing.Size(200, 23);
            this.LabelBelegart.TabIndex = 0;
            this.LabelBelegart.Text = "Belegart";
            // 
            // LabelDruckdatum
            // 
            this.LabelDruckdatum.Location = new System.Drawing.Point(8, 40);
            this.LabelDruckdatum.Name = "LabelDruckdatum";
            this.LabelDruckdatum.Size = new System.Drawing.Size(200, 23);
            this.LabelDruckdatum.TabIndex = 0;
            this.LabelDruckdatum.Text = "Druckdatum";
            // 
            // StapeldruckControl
            // 
            this.Controls.Add(this.Panel);
            this.HeaderText = "Stapeldruck";
            this.Name = "StapeldruckControl";
            this.Size = new System.Drawing.Size(536, 265);
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this.PanelDruck.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion


        /// <summary>
        /// Selects the invoice numbers above zero of orders whose Status equals the
        /// free-for-invoicing ID, then sets that status on all orders carrying one of those
        /// numbers. Orders that share an invoice number with a free order therefore become free
        /// too. Any exception is swallowed, possibly after some updates have already run, and
        /// Print_Preview continues without a message.
        /// </summary>
        void ResetStatus()
        {
            try
            {
                // alles wieder auf Status "Auftrag frei für Fakturierung" setzen
                System.Collections.ArrayList a = new ArrayList();
                // The status is compared and stored as the constant's ID in string form.
                string status = ((FirmenStammdaten)_FirmenDaten).Programmsteuerkonstanten.Auftrag_für_Fakturierung_frei.ID.ToString();
                IDbCommand c = ((FirmenStammdaten)_FirmenDaten).Database.ServerConnection.CreateCommand();
                // ReplaceTablenames resolves the $AUFTRÄGE$ token before the statement runs.
                c.CommandText = ((FirmenStammdaten)_FirmenDaten).Tabellennamen.ReplaceTablenames(
                                    "SELECT Rechnungsnummer FROM $AUFTRÄGE$ WHERE Rechnungsnummer > 0 AND Status=@Status");
                IDbDataParameter pStatus = c.CreateParameter();
                pStatus.ParameterName = "@Status";
                pStatus.Value = status;
                c.Parameters.Add(pStatus);
                IDataReader dr = c.ExecuteReader();
                while (dr.Read())
                {
                    if (dr["Rechnungsnummer"] != null)
                    {
                        a.Add(Convert.ToInt32(dr["Rechnungsnummer"]));
                    }
                }
                // The reader is drained into the list and closed before any UPDATE runs, since
                // many providers refuse a second command on a connection with an open reader.
                dr.Close();
                // One UPDATE per collected number; a number collected twice is simply updated
                // twice.
                foreach (int Rechnungsnummer in a)
                {
                    IDbCommand u = ((FirmenStammdaten)_FirmenDaten).Database.ServerConnection.CreateCommand();
                    u.CommandText = ((FirmenStammdaten)_FirmenDaten).Tabellennamen.ReplaceTablenames(
                                    "UPDATE $AUFTRÄGE$ SET Status=@Status WHERE Rechnungsnummer=@Rechnungsnummer");
                    IDbDataParameter pUpdateStatus = u.CreateParameter();
                    pUpdateStatus.ParameterName = "@Status";
                    pUpdateStatus.Value = status;
                    u.Parameters.Add(pUpdateStatus);
                    IDbDataParameter pRechnungsnummer = u.CreateParameter();
                    pRechnungsnummer.ParameterName = "@Rechnungsnummer";
                    pRechnungsnummer.Value = Rechnungsnummer;
                    u.Parameters.Add(pRechnungsnummer);
                    u.ExecuteNonQuery();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// bPrint true sends invoices to the printer and false opens previews; invoices from orders
        /// of Auftragsart number 4 are previewed in both cases. Any exception ends the run with a
        /// message box, for example a non-numeric bound in int.Parse or a missing combo selection.
        /// The finally block restores the cursor and hides the progress bar.
        /// </summary>
        public void Print_Preview(bool bPrint)
        {
            PanelDruck.Visible = true;
            PanelDruck.Enabled = true;
            try
            {
                try
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Runs before the headers are loaded, so the status checks below see the reset
                    // statuses.
                    ResetStatus();

                    int von = int.Parse(TextBoxVonVerwaltungsnummer.Text);
                    int bis = int.Parse(TextBoxBisVerwaltungsnummer.Text);
                    KopfzeileViewList kzlist = _FirmenDaten.KopfzeileViewList(Kopfzeilenart.Einnahmekopfzeile, von, bis);

                    ArrayList Auftraege = new ArrayList();
                    AuftragKopfzeile kz;
                    KopfzeileItem etat;
                    KonstanteItemView status_belegt = ((FirmenStammdaten)_FirmenDaten).Programmsteuerkonstanten.Lieferschein_gedruckt;
                    KonstanteItemView status_frei = ((FirmenStammdaten)_FirmenDaten).Programmsteuerkonstanten.Auftrag_für_Fakturierung_frei;
                    // Nummer of the selected constant, used as the mode below; this is not the
                    // combo's SelectedIndex.
                    int selected_idx = ((KonstanteItemView)ComboBoxRechnungsart.SelectedItem).Nummer;

                    // Liste der relevanten Belege
                    ProgressBarBelege.Minimum = 0;
                    ProgressBarBelege.Value = 0;
                    // The first pass counts every header in the list, including those skipped
                    // later.
                    ProgressBarBelege.Maximum = kzlist.Count;
                    ProgressBarBelege.Visible = true;
                    bool istLagerrechnung = false;
                    ArrayList lagerBelege = new ArrayList();
                    foreach (KopfzeileItemView kziv in kzlist)
                    {
                        ProgressBarBelege.Value += 1;
                        LabelAktuelleVerwaltungsnummer.Text = kziv.Verwaltungsnummer.ToString();
                        LabelAuftragcount.Text = ProgressBarBelege.Value.ToString() + " von " + ProgressBarBelege.Maximum.ToString();
                        LabelAktuelleVerwaltungsnummer.Refresh();
                        LabelAuftragcount.Refresh();

                        // Inclusive range check: with von 100 and bis 200, numbers 100 and 200
                        // pass and 250 is skipped.
                        if (kziv.Verwaltungsnummer < von) continue;
                        if (kziv.Verwaltungsnummer > bis) continue;
                        
                        // Each remaining header is loaded into a full AuftragKopfzeile before the
                        // status filters can be applied.
                        kz = new AuftragKopfzeile((FirmenStammdaten)_FirmenDaten, false);
                        ((Kopfzeile)kz).Refresh(kziv, ((FirmenStammdaten)_FirmenDaten).Konstanten);
                        etat = (KopfzeileItem)kz;
                        // Keeps a header only if RE_Drucken is set, or if it is free for invoicing
                        // and already has a Rechnungsnummer above zero.
                        if ((!etat.RE_Drucken) && ((etat.Status != status_frei) || (etat.Rechnungsnummer <= 0))) continue;
                        if (etat.Rechnungsart != ((KonstanteItemView)ComboBoxRechnungsart.SelectedItem)) continue;
                        // Modes 0, 1 and 2 all require the free status, so a header kept only
                        // through RE_Drucken is dropped here; other mode numbers add no check.
                        switch (selected_idx)
                        {
                            case 0: if (etat.Status != status_frei) continue; break;
                            case 1: 
                                if (etat.Status != status_frei) continue; 
                                break;
                            case 2: 
                                if (etat.Status != status_frei) continue;
                                break;
                        }
                        Auftraege.Add(kz);
                    }

                    // In the second pass, progress counts the accepted orders, starting again at 0
                    // of Auftraege.Count.
                    ArrayList belege = new ArrayList();
                    ProgressBarBelege.Minimum = 0;
                    ProgressBarBelege.Value = 0;
                    ProgressBarBelege.Maximum = Auftraege.Count;
                    LabelAktuelleVerwaltungsnummer.Text = "0";
                    LabelAuftragcount.Text = ProgressBarBelege.Value.ToString() + " von " + ProgressBarBelege.Maximum.ToString();
                    LabelAuftragcount.Refresh();
                    switch (selected_idx)
                    {
                        case 0:     // einzelrechnung
                            // Sorted by customer number, so invoices are created customer by
                            // customer.
                            Auftraege.Sort(new KopfzeileKundennummerComparer());
                            foreach (AuftragKopfzeile Auftrag in Auftraege)
                            {
                                etat = (KopfzeileItem)Auftrag;
                                istLagerrechnung = etat.Auftragsart.Nummer == 4;
                                string matchCode="";
                                int nr=0;
                                // Creates one invoice per order, dated with the picker value;
                                // matchCode and nr come back for the later sort. An empty ID gets
                                // no BelegInfo and is not output.
                                Guid REID = Auftrag.EinzelRechnungErstellen(dateTimePicker1.Value, out matchCode, out nr);
                                if (istLagerrechnung) lagerBelege.Add(REID);
                                if (REID != Guid.Empty)
                                {
                                    BelegInfo bi = new BelegInfo();
                                    bi.BelegID = REID;
                                    // The copy count comes from the order header, and the
                                    // copy-mark setting from the invoice configuration of its
                                    // Auftragsart.
                                    bi.Anzahl_Ausdrucke = etat.Anzahl_Rechnungen;                                    
                                    bi.Wort_Kopie_andrucken = ((FirmenStammdaten)_FirmenDaten).Konfigurationen.Rechnung(etat.Auftragsart)[DAL.Konfiguration.BelegKonfigId.SchriftzugKopieanUnterkantemitPaginierung];
                                    bi.REMatchCode = matchCode;
                                    bi.BelegNr = nr;
                                    
                                    belege.Add(bi);
                                }
                                ProgressBarBelege.Value += 1;
                            }
                            break;
                        
                        case 1:
                        case 2:     // Sammelrechnung
                            // hs_kundekopf maps a group key to its orders; kunden keeps the keys
                            // in first-seen order, because Hashtable enumeration order is not
                            // defined.
                            Hashtable hs_kundekopf = new Hashtable();
                            ArrayList kunden = new ArrayList();
                            // With SPEDITION in project switch _2, orders are grouped by billing
                            // address, otherwise by customer.
                            if (((FirmenStammdaten)_FirmenDaten).Projektschalter(DAL.Konstante.ProjektschalterID._2).IndexOf("SPEDITION") != -1) //SPEDITION
                            {
                                Auftraege.Sort(new KopfzeileRechnungsempfaengernIDComparer()); 

                                foreach (AuftragKopfzeile akz in Auftraege)
                                {
                                    etat = (KopfzeileItem)akz;
                                    if(etat.Status != ((FirmenStammdaten)_FirmenDaten).Programmsteuerkonstanten.Auftrag_für_Fakturierung_frei) continue;
                                    // Orders of Auftragsart 21 or 22 are left out of collective
                                    // and monthly invoicing.
                                    if (etat.Auftragsart.Nummer == 21 || etat.Auftragsart.Nummer == 22) continue;
                                    string rechnungsanschrift;
                                    // The key is the first non-empty ID among
                                    // RechnungsanschriftID, the Rechnungsempfänger address and the
                                    // customer, plus '#' and the Rechnungsnummer. Two orders for
                                    // one address with Rechnungsnummer 17 share the key guid#17
                                    // and get one invoice, while an order with 18 gets its own.
                                    if (etat.RechnungsanschriftID != Guid.Empty)
                                    {
                                        rechnungsanschrift = etat.RechnungsanschriftID.ToString() + "#" + etat.Rechnungsnummer.ToString(); 
                                    }
                                    else if (etat.Rechnungsempfänger.AnschriftID != Guid.Empty)
                                    {
                                        Guid kunde = etat.Rechnungsempfänger.AnschriftID;
                                        rechnungsanschrift = kunde.ToString() + "#" + etat.Rechnungsnummer.ToString();
                                    }
                                    else
                                    {
                                        rechnungsanschrift = etat.Kunde.ID.ToString() + "#" + etat.Rechnungsnummer.ToString();
                                    }
                                    if (!hs_kundekopf.ContainsKey(rechnungsanschrift))
                                    {
                                        hs_kundekopf.Add(rechnungsanschrift, new ArrayList());
                                        kunden.Add(rechnungsanschrift);
                                    }
                                    ((ArrayList)hs_kundekopf[rechnungsanschrift]).Add(akz);
                                }
                            }
                            else
                            {
                                Auftraege.Sort(new KopfzeileKundennummerComparer());

                                foreach (AuftragKopfzeile akz in Auftraege)
                                {
                                    etat = (KopfzeileItem)akz;
                                    if (etat.Status != ((FirmenStammdaten)_FirmenDaten).Programmsteuerkonstanten.Auftrag_für_Fakturierung_frei) continue;
                                    if (etat.Auftragsart.Nummer == 21 || etat.Auftragsart.Nummer == 22) continue;
                                    // The key is the customer ID plus the Rechnungsnummer, so one
                                    // customer's orders under different invoice numbers form
                                    // separate groups.
                                    string rechnungsanschrift = etat.Kunde.ID.ToString() + "#" + etat.Rechnungsnummer.ToString();
                                    if (!hs_kundekopf.ContainsKey(rechnungsanschrift))
                                    {
                                        hs_kundekopf.Add(rechnungsanschrift, new ArrayList());
                                        kunden.Add(rechnungsanschrift);
                                    }
                                    ((ArrayList)hs_kundekopf[rechnungsanschrift]).Add(akz);
                                }
                            }

                            // nun iterieren
                            foreach (string kunde in kunden)
                            {
                                ArrayList lst = (ArrayList)hs_kundekopf[kunde];
                                // The group's first order supplies the copy count, the
                                // configuration and the Auftragsart check for the whole group.
                                etat = (KopfzeileItem)(AuftragKopfzeile)lst[0];
                                Guid REID = Guid.Empty;
                                string matchCode = "";
                                int nr = 0;
                                // Mode 1 builds a collective invoice and mode 2 a monthly invoice
                                // from all orders of the group.
                                if (selected_idx == 1) REID = AuftragKopfzeile.SammelrechnungErstellen((FirmenStammdaten)_FirmenDaten, dateTimePicker1.Value, lst, selected_idx, out matchCode, out nr); //Sammelrechnung
                                else if (selected_idx == 2) REID = AuftragKopfzeile.MonatsrechnungErstellen((FirmenStammdaten)_FirmenDaten, dateTimePicker1.Value, lst, selected_idx, out matchCode, out nr); //Monatsrechnung
                                if (etat.Auftragsart.Nummer == 4) lagerBelege.Add(REID);
                                if (REID != Guid.Empty)
                                {
                                    BelegInfo bi = new BelegInfo();
                                    bi.BelegID = REID;
                                    bi.Anzahl_Ausdrucke = etat.Anzahl_Rechnungen;
                                    bi.Wort_Kopie_andrucken = ((FirmenStammdaten)_FirmenDaten).Konfigurationen.Rechnung(etat.Auftragsart)[DAL.Konfiguration.BelegKonfigId.SchriftzugKopieanUnterkantemitPaginierung];
                                    bi.REMatchCode = matchCode;
                                    bi.BelegNr = nr;
                                    belege.Add(bi);
                                }                                
                                // Advances by the group size, so the bar ends at the number of
                                // grouped orders.
                                ProgressBarBelege.Value += lst.Count;
                            }
                            break;
                    }
                    // Both checks run; InitViewLists checks the number option, and the radio
                    // buttons keep at most one of them checked.
                    if(RadioButtonBelegSortiert.Checked) belege.Sort(new BelegInfoBelegNrComparer());
                    if(RadioButtonNameSortiert.Checked) belege.Sort(new BelegInfoREMatchCodeComparer());

                    // Senden!
                    foreach (BelegInfo bi in belege)
                    {
                        Guid REID = bi.BelegID;
                        // The Auftragsart-4 flag is looked up by invoice ID, because sorting has
                        // changed the order of the list.
                        istLagerrechnung = lagerBelege.Contains(REID);
                        DataSet dsRE = new DataSet();
                        // Mode 1 loads the invoice data through SammelBeleg; all other modes go
                        // through Beleg.
                        if (selected_idx == 1) dsRE = Kopfzeile.SammelBeleg(((FirmenStammdaten)_FirmenDaten).Database.ServerConnection, ((FirmenStammdaten)_FirmenDaten).Tabellennamen, REID, DAL.Konfiguration.Belegart.Rechnung);
                        else dsRE = Kopfzeile.Beleg(((FirmenStammdaten)_FirmenDaten).Database.ServerConnection, ((FirmenStammdaten)_FirmenDaten).Tabellennamen, REID, DAL.Konfiguration.Belegart.Rechnung);
                        DAL.Common.Reports.Drucker drucker = DAL.Common.Reports.Drucker.Rechnungdrucker;
                        MLReport rp = IXDANIA.Create(_FirmenDaten, dsRE, DAL.Konfiguration.Belegart.Rechnung, drucker, ((FirmenStammdaten)_FirmenDaten).Projektschalter(DAL.Konstante.ProjektschalterID._99));
                        if (istLagerrechnung)
                            DAL.Common.Forms.MLReportPreview.Show(rp);
                        else
                        {
                            // Prints the configured number of copies with the copy-mark setting,
                            // or opens a preview.
                            if (bPrint)
                                rp.PrintToPrinter(bi.Anzahl_Ausdrucke, bi.Wort_Kopie_andrucken);
                            else DAL.Common.Forms.MLReportPreview.Show(rp);
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Stapeldruck", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                this.Cursor = Cursors.Default;
                ProgressBarBelege.Visible = false;
            }
            // Runs after the finally block, also after a reported error; the panel stays visible
            // but disabled.
            PanelDruck.Enabled = false;
        }

		public void Print(object sender, EventArgs e)
		{
            Print_Preview(true);
        }

		public void PrintPreview(object sender, EventArgs e)
		{
            Print_Preview(false);
        }

        /// <summary>
        /// Refilters the range lookups whenever the invoice type changes.
        /// </summary>
        private void ComboBoxRechnungsart_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetNewViewlist();
        }

        /// <summary>
        /// Advances the bar by one and shows the given text as the current item with an "n von m"
        /// count, the same display update as the first loop of Print_Preview.
        /// </summary>
        private void ShowProgress(string ProgressText)
        {
            this.ProgressBarBelege.Value += 1;
            LabelAktuelleVerwaltungsnummer.Text = ProgressText;
            LabelAuftragcount.Text = ProgressBarBelege.Value.ToString() + " von " + ProgressBarBelege.Maximum.ToString();
            LabelAktuelleVerwaltungsnummer.Refresh();
            LabelAuftragcount.Refresh();
        }

        /// <summary>
        /// Advances the bar only, without refreshing the labels.
        /// </summary>
        private void ShowProgress()
        {
            this.ProgressBarBelege.Value += 1;
        }
	}
}
