/*
 * Lets the user record incoming payments against open invoice items. The list of open items is
 * filtered by the contact chosen in two joined text boxes and by the "show all invoices" checkbox.
 * A single OffenePosten object holds the current item. It is loaded either by selecting a list row
 * or by entering an invoice number, and each load runs the same sequence: cancel the pending edit,
 * clear bindings, refresh the item, set up bindings again, update the view. Saving adds the
 * entered amount to the item's payment, writes the result back, and reloads the list.
 */
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Kontakt.Forms;
using DAL.Rechnungsjournal;
using DAL.Rechnungsjournal.Forms;
using DAL.Stammdaten;
using DBAL;
using DBAL.SQL.Client;
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace DAL.Auftragsbearbeitung
{
    public class OffenePostenControl : ControlBaseFirmenDaten
    {
        #region Fields

        private Label lblRechnungsNummer;
        private Teslab.DoubleTextBox.DoubleTextBox txtRechnungsNummer;
        private Label lblZahlDatum;
        private DateTimePicker dtpZahlDatum;
        private Label lblZahlungsbetrag;
        private Teslab.DoubleTextBox.DoubleTextBox txtZahlungsbetrag;
        private Label lblMahnungszaehler;
        private TextBox txtMahnungszähler;

        private OffenePostenItemListView ListViewOP;
        private KontaktItemView _CurrentKontakt;
        private Label lblOffenerBetrag;
        private Label lblOffenerRestbetragAnzeige;
        private Label lblRechnungsbetrag;
        private Label label2;
        private Label label3;
        private Label lblZahlung;

        private System.Windows.Forms.Panel PanelEditControls;
        private DAL.Kontakt.Forms.TextBoxKontakt TextBoxKontaktNummer;
        private System.Windows.Forms.Label lblAdressNummer;
        private System.Windows.Forms.Label lblMatchCode;
        private DAL.Kontakt.Forms.TextBoxKontakt TextBoxKontaktMatchCode;
        private System.Windows.Forms.CheckBox CheckBoxAlleRechnungenAnzeigen;
        private System.Windows.Forms.Panel PanelHeader;
        private System.Windows.Forms.Label LabelInfo;

        private JoinedKontaktTextBoxes _KontaktTextBoxes;

        /// <summary>
        /// One entry object is reused for every selection; Refresh replaces its contents, so
        /// bindings to it are cleared before a refresh and set up again afterwards.
        /// </summary>
        private OffenePosten _AktuellerOffenePostenEintrag;

        #endregion

        #region Constructors

        public OffenePostenControl( FirmenDaten fd )
            : base( fd )
        {
            // F6 triggers the save handler.
            AddMenuItem( "Speichern", new EventHandler( SaveOp_Click ), Shortcut.F6 );

            InitializeComponent();

            _AktuellerOffenePostenEintrag = new OffenePosten( (FirmenStammdaten)fd );
            _KontaktTextBoxes = new JoinedKontaktTextBoxes( TextBoxKontaktNummer, TextBoxKontaktMatchCode );
            // The joined boxes fall back to AlleAdressen; their KontaktView is what every list
            // query below filters by.
            _KontaktTextBoxes.DefaultValue = KontaktItemView.AlleAdressen;
            _KontaktTextBoxes.KontaktChanged += new EventHandler( KontaktTextBoxes_KontaktChanged );

            // Setting the value raises ValueChanged; that handler returns early while the entry is
            // Empty.
            dtpZahlDatum.Value = DateTime.Today;
        }

        #endregion

        #region Base Methods

        public override void InitViewLists()
        {
            if ( DesignMode )
                return;

            _CurrentKontakt = null;

            TextBoxKontaktNummer.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KontaktViewList;
            TextBoxKontaktMatchCode.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KontaktViewList;
            // The list is rebuilt from the checkbox state and the current contact; the checkbox,
            // contact and save handlers repeat this call.
            ListViewOP.OffenePostenViewList = _FirmenDaten.OffenePostenViewList( CheckBoxAlleRechnungenAnzeigen.Checked, _KontaktTextBoxes.KontaktView );
        }

        public override bool BindToData()
        {
            if ( _AktuellerOffenePostenEintrag == null || _AktuellerOffenePostenEintrag.Empty )
                return false;

            OffenePostenItem op_item = (OffenePostenItem)_AktuellerOffenePostenEintrag;
            Debug.Assert( op_item != null );

            // Today's date is stamped into the item before binding, so the picker shows today
            // rather than a previously stored payment date.
            op_item.Bezahlt = DateTime.Today;

            // A property can only be bound once, so a second Add for the same property throws;
            // ClearDataBindings must run before this method is reached again.
            dtpZahlDatum.DataBindings.Add( "Value", op_item, "Bezahlt" );
            txtMahnungszähler.DataBindings.Add( "Text", op_item, "Mahnzahl" );

            return true;
        }

        public override void UpdateView()
        {
            bool isEmpty = ( _AktuellerOffenePostenEintrag == null || _AktuellerOffenePostenEintrag.Empty );

            // With no item loaded, the payment fields cannot be edited.
            PanelEditControls.Enabled = !isEmpty;
            
            if ( isEmpty ) {
                lblRechnungsbetrag.Text = "";
                lblZahlung.Text = "";
                lblOffenerRestbetragAnzeige.Text = "";

                txtRechnungsNummer.Text = "";
                txtZahlungsbetrag.Text = "";
                txtMahnungszähler.Text = "";
                LabelInfo.Text = "";
            } else {
                OffenePostenItem op_item = (OffenePostenItem)_AktuellerOffenePostenEintrag;

                lblRechnungsbetrag.Text = op_item.Auftragswert.ToString("#,##0.00");
                lblZahlung.Text = op_item.Zahlung.ToString("#,##0.00");

                // Example: Auftragswert 1000 and Zahlung 250 give 750, shown as "750,00" under
                // German culture settings.
                double restbetrag = op_item.Auftragswert - op_item.Zahlung;
                lblOffenerRestbetragAnzeige.Text = restbetrag.ToString("#,##0.00");

                LabelInfo.Text = op_item.Text;
            }
            
            // Both boxes get the same contact view so number and match code stay in step.
            _CurrentKontakt = _KontaktTextBoxes.KontaktView;
            TextBoxKontaktNummer.KontaktView = _CurrentKontakt;
            TextBoxKontaktMatchCode.KontaktView = _CurrentKontakt;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ListViewOP = new DAL.Rechnungsjournal.Forms.OffenePostenItemListView();
            lblRechnungsNummer = new System.Windows.Forms.Label();
            txtRechnungsNummer = new Teslab.DoubleTextBox.DoubleTextBox();
            lblZahlDatum = new System.Windows.Forms.Label();
            dtpZahlDatum = new System.Windows.Forms.DateTimePicker();
            lblZahlungsbetrag = new System.Windows.Forms.Label();
            txtZahlungsbetrag = new Teslab.DoubleTextBox.DoubleTextBox();
            lblMahnungszaehler = new System.Windows.Forms.Label();
            txtMahnungszähler = new System.Windows.Forms.TextBox();
            lblOffenerBetrag = new System.Windows.Forms.Label();
            lblOffenerRestbetragAnzeige = new System.Windows.Forms.Label();
            lblRechnungsbetrag = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            lblZahlung = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            PanelEditControls = new System.Windows.Forms.Panel();
            LabelInfo = new System.Windows.Forms.Label();
            CheckBoxAlleRechnungenAnzeigen = new System.Windows.Forms.CheckBox();
            TextBoxKontaktNummer = new DAL.Kontakt.Forms.TextBoxKontakt();
            lblAdressNummer = new System.Windows.Forms.Label();
            lblMatchCode = new System.Windows.Forms.Label();
            TextBoxKontaktMatchCode = new DAL.Kontakt.Forms.TextBoxKontakt();
            PanelHeader = new System.Windows.Forms.Panel();
            PanelEditControls.SuspendLayout();
            PanelHeader.SuspendLayout();
            SuspendLayout();
            // 
            // ListViewOP
            // 
            ListViewOP.BackColor = System.Drawing.SystemColors.Info;
            ListViewOP.BkColor = System.Drawing.Color.FromArgb(((int)(0)), ((int)(225)), ((int)(255)), ((int)(255)));
            ListViewOP.Dock = System.Windows.Forms.DockStyle.Fill;
            ListViewOP.ImageList = null;
            ListViewOP.ItemCount = 0;
            ListViewOP.Location = new System.Drawing.Point(0, 216);
            ListViewOP.Name = "ListViewOP";
            ListViewOP.OffenePostenViewArrayList = null;
            ListViewOP.OffenePostenViewList = null;
            ListViewOP.SelectedItem = -1;
            ListViewOP.Size = new System.Drawing.Size(720, 288);
            ListViewOP.SortColumn = null;
            ListViewOP.TabIndex = 4;
            ListViewOP.SelectedIndexChanged += new System.EventHandler(OffenePostenListView_SelectedOpChange);
            // 
            // lblRechnungsNummer
            // 
            lblRechnungsNummer.Location = new System.Drawing.Point(8, 8);
            lblRechnungsNummer.Name = "lblRechnungsNummer";
            lblRechnungsNummer.Size = new System.Drawing.Size(112, 20);
            lblRechnungsNummer.TabIndex = 0;
            lblRechnungsNummer.Text = "Rechnungsnummer:";
            // 
            // txtRechnungsNummer
            // 
            txtRechnungsNummer.AllowNegativeNumbers = false;
            txtRechnungsNummer.Decimal = 0;
            txtRechnungsNummer.Location = new System.Drawing.Point(120, 8);
            txtRechnungsNummer.Name = "txtRechnungsNummer";
            txtRechnungsNummer.TabIndex = 1;
            txtRechnungsNummer.Text = "0";
            txtRechnungsNummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            txtRechnungsNummer.Value = 0d;
            txtRechnungsNummer.Validated += new System.EventHandler(txtRechnungsNummer_Validated);
            // 
            // lblZahlDatum
            // 
            lblZahlDatum.Location = new System.Drawing.Point(8, 80);
            lblZahlDatum.Name = "lblZahlDatum";
            lblZahlDatum.Size = new System.Drawing.Size(100, 20);
            lblZahlDatum.TabIndex = 4;
            lblZahlDatum.Text = "Zahlungsdatum:";
            // 
            // dtpZahlDatum
            // 
            dtpZahlDatum.Location = new System.Drawing.Point(120, 80);
            dtpZahlDatum.Name = "dtpZahlDatum";
            dtpZahlDatum.TabIndex = 5;
            dtpZahlDatum.ValueChanged += new System.EventHandler(dtpZahlDatum_ValueChanged);
            // 
            // lblZahlungsbetrag
            // 
            lblZahlungsbetrag.Location = new System.Drawing.Point(8, 104);
            lblZahlungsbetrag.Name = "lblZahlungsbetrag";
            lblZahlungsbetrag.Size = new System.Drawing.Size(100, 20);
            lblZahlungsbetrag.TabIndex = 9;
            lblZahlungsbetrag.Text = "Zahlungsbetrag:";
            // 
            // txtZahlungsbetrag
            // 
            txtZahlungsbetrag.AllowNegativeNumbers = true;
            txtZahlungsbetrag.Decimal = 2;
            txtZahlungsbetrag.Location = new System.Drawing.Point(120, 104);
            txtZahlungsbetrag.Name = "txtZahlungsbetrag";
            txtZahlungsbetrag.TabIndex = 10;
            txtZahlungsbetrag.Text = "0";
            txtZahlungsbetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            txtZahlungsbetrag.Value = 0d;
            // 
            // lblMahnungszaehler
            // 
            lblMahnungszaehler.Location = new System.Drawing.Point(8, 128);
            lblMahnungszaehler.Name = "lblMahnungszaehler";
            lblMahnungszaehler.Size = new System.Drawing.Size(100, 20);
            lblMahnungszaehler.TabIndex = 11;
            lblMahnungszaehler.Text = "Mahnungszähler:";
            // 
            // txtMahnungszähler
            // 
            txtMahnungszähler.Location = new System.Drawing.Point(120, 128);
            txtMahnungszähler.MaxLength = 2;
            txtMahnungszähler.Name = "txtMahnungszähler";
            txtMahnungszähler.Size = new System.Drawing.Size(32, 20);
            txtMahnungszähler.TabIndex = 12;
            txtMahnungszähler.Text = "";
            txtMahnungszähler.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblOffenerBetrag
            // 
            lblOffenerBetrag.Location = new System.Drawing.Point(8, 56);
            lblOffenerBetrag.Name = "lblOffenerBetrag";
            lblOffenerBetrag.Size = new System.Drawing.Size(64, 20);
            lblOffenerBetrag.TabIndex = 13;
            lblOffenerBetrag.Text = "Restbetrag:";
            // 
            // lblOffenerRestbetragAnzeige
            // 
            lblOffenerRestbetragAnzeige.Location = new System.Drawing.Point(144, 56);
            lblOffenerRestbetragAnzeige.Name = "lblOffenerRestbetragAnzeige";
            lblOffenerRestbetragAnzeige.Size = new System.Drawing.Size(96, 20);
            lblOffenerRestbetragAnzeige.TabIndex = 14;
            lblOffenerRestbetragAnzeige.Text = "0,00";
            lblOffenerRestbetragAnzeige.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblRechnungsbetrag
            // 
            lblRechnungsbetrag.Location = new System.Drawing.Point(144, 8);
            lblRechnungsbetrag.Name = "lblRechnungsbetrag";
            lblRechnungsbetrag.Size = new System.Drawing.Size(96, 20);
            lblRechnungsbetrag.TabIndex = 16;
            lblRechnungsbetrag.Text = "0,00";
            lblRechnungsbetrag.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(8, 8);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(144, 20);
            label2.TabIndex = 15;
            label2.Text = "Rechnungsbetrag:";
            // 
            // lblZahlung
            // 
            lblZahlung.Location = new System.Drawing.Point(144, 32);
            lblZahlung.Name = "lblZahlung";
            lblZahlung.Size = new System.Drawing.Size(96, 20);
            lblZahlung.TabIndex = 18;
            lblZahlung.Text = "0,00";
            lblZahlung.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            label3.Location = new System.Drawing.Point(8, 32);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(136, 20);
            label3.TabIndex = 17;
            label3.Text = "Zahlungsbetrag:";
            // 
            // PanelEditControls
            // 
            PanelEditControls.Controls.Add(LabelInfo);
            PanelEditControls.Controls.Add(label3);
            PanelEditControls.Controls.Add(lblZahlung);
            PanelEditControls.Controls.Add(label2);
            PanelEditControls.Controls.Add(lblRechnungsbetrag);
            PanelEditControls.Controls.Add(lblOffenerRestbetragAnzeige);
            PanelEditControls.Controls.Add(lblOffenerBetrag);
            PanelEditControls.Controls.Add(txtMahnungszähler);
            PanelEditControls.Controls.Add(lblMahnungszaehler);
            PanelEditControls.Controls.Add(txtZahlungsbetrag);
            PanelEditControls.Controls.Add(lblZahlungsbetrag);
            PanelEditControls.Controls.Add(dtpZahlDatum);
            PanelEditControls.Controls.Add(lblZahlDatum);
            PanelEditControls.Dock = System.Windows.Forms.DockStyle.Top;
            PanelEditControls.Location = new System.Drawing.Point(0, 64);
            PanelEditControls.Name = "PanelEditControls";
            PanelEditControls.Size = new System.Drawing.Size(720, 152);
            PanelEditControls.TabIndex = 19;
            // 
            // LabelInfo
            // 
            LabelInfo.Location = new System.Drawing.Point(336, 8);
            LabelInfo.Name = "LabelInfo";
            LabelInfo.Size = new System.Drawing.Size(368, 88);
            LabelInfo.TabIndex = 19;
            // 
            // CheckBoxAlleRechnungenAnzeigen
            // 
            CheckBoxAlleRechnungenAnzeigen.Location = new System.Drawing.Point(320, 32);
            CheckBoxAlleRechnungenAnzeigen.Name = "CheckBoxAlleRechnungenAnzeigen";
            CheckBoxAlleRechnungenAnzeigen.Size = new System.Drawing.Size(296, 24);
            CheckBoxAlleRechnungenAnzeigen.TabIndex = 19;
            CheckBoxAlleRechnungenAnzeigen.Text = "Alle Rechnungen anzeigen";
            CheckBoxAlleRechnungenAnzeigen.CheckedChanged += new System.EventHandler(CheckBoxAlleRechnungenAnzeigen_CheckedChanged);
            // 
            // TextBoxKontaktNummer
            // 
            TextBoxKontaktNummer.DefaultValue = null;
            TextBoxKontaktNummer.KontaktView = null;
            TextBoxKontaktNummer.Location = new System.Drawing.Point(320, 8);
            TextBoxKontaktNummer.MaxLength = 6;
            TextBoxKontaktNummer.Name = "TextBoxKontaktNummer";
            TextBoxKontaktNummer.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Number;
            TextBoxKontaktNummer.TabIndex = 3;
            TextBoxKontaktNummer.Text = "";
            TextBoxKontaktNummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblAdressNummer
            // 
            lblAdressNummer.Location = new System.Drawing.Point(232, 8);
            lblAdressNummer.Name = "lblAdressNummer";
            lblAdressNummer.Size = new System.Drawing.Size(88, 20);
            lblAdressNummer.TabIndex = 2;
            lblAdressNummer.Text = "Adressnummer:";
            // 
            // lblMatchCode
            // 
            lblMatchCode.Location = new System.Drawing.Point(440, 8);
            lblMatchCode.Name = "lblMatchCode";
            lblMatchCode.Size = new System.Drawing.Size(72, 20);
            lblMatchCode.TabIndex = 7;
            lblMatchCode.Text = "MatchCode:";
            // 
            // TextBoxKontaktMatchCode
            // 
            TextBoxKontaktMatchCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            TextBoxKontaktMatchCode.DefaultValue = null;
            TextBoxKontaktMatchCode.KontaktView = null;
            TextBoxKontaktMatchCode.Location = new System.Drawing.Point(520, 8);
            TextBoxKontaktMatchCode.MaxLength = 45;
            TextBoxKontaktMatchCode.Name = "TextBoxKontaktMatchCode";
            TextBoxKontaktMatchCode.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.MatchCode;
            TextBoxKontaktMatchCode.TabIndex = 6;
            TextBoxKontaktMatchCode.Text = "";
            // 
            // PanelHeader
            // 
            PanelHeader.Controls.Add(lblMatchCode);
            PanelHeader.Controls.Add(TextBoxKontaktMatchCode);
            PanelHeader.Controls.Add(TextBoxKontaktNummer);
            PanelHeader.Controls.Add(lblAdressNummer);
            PanelHeader.Controls.Add(lblRechnungsNummer);
            PanelHeader.Controls.Add(txtRechnungsNummer);
            PanelHeader.Controls.Add(CheckBoxAlleRechnungenAnzeigen);
            PanelHeader.Dock = System.Windows.Forms.DockStyle.Top;
            PanelHeader.Location = new System.Drawing.Point(0, 0);
            PanelHeader.Name = "PanelHeader";
            PanelHeader.Size = new System.Drawing.Size(720, 64);
            PanelHeader.TabIndex = 20;
            // 
            // OffenePostenControl
            // 
            Controls.Add(ListViewOP);
            Controls.Add(PanelEditControls);
            Controls.Add(PanelHeader);
            HeaderText = "Zahlungseingänge verbuchen";
            Name = "OffenePostenControl";
            Size = new System.Drawing.Size(720, 504);
            PanelEditControls.ResumeLayout(false);
            PanelHeader.ResumeLayout(false);
            ResumeLayout(false);

        }

        private void OffenePostenListView_SelectedOpChange( object sender, EventArgs e )
        {
            // Pending bound edits of the previously shown item are discarded rather than
            // committed.
            CancelCurrentEdit();
            ClearDataBindings();

            if ( ListViewOP.SelectedOffenePostenItem != null ) {
                // Without a selection the entry keeps its previous contents.
                _AktuellerOffenePostenEintrag.Refresh( ListViewOP.SelectedOffenePostenItem );
            }

            SetupDataBindings();

            UpdateView();
            txtZahlungsbetrag.Focus();
        }

        private void SaveOp_Click( object sender, EventArgs e )
        {
            // Commits the bound date and counter values into the item before they are read below.
            EndCurrentEdit();
            ClearDataBindings();

            if ( _AktuellerOffenePostenEintrag == null || _AktuellerOffenePostenEintrag.Empty )
                return;

            OffenePostenItem op_item = (OffenePostenItem)_AktuellerOffenePostenEintrag;

            // The amount is added, not assigned. For example, Zahlung 250 plus an entry of 100
            // gives 350; the box allows negatives, so a negative entry lowers the total.
            op_item.Zahlung += txtZahlungsbetrag.Value;

            op_item.Bezahlt = dtpZahlDatum.Value;

            _AktuellerOffenePostenEintrag.Update();

            // $RECHNUNGSJOURNAL$ is a placeholder that ReplaceTablenames swaps for this firm's
            // table name; values go in as parameters.
            string cmdText = "UPDATE $RECHNUNGSJOURNAL$ SET Zahlung=@Zahlung, BezahltAm=@BezahltAm WHERE Rechnungsnummer=@Rechnungsnummer";
            cmdText = ( (FirmenStammdaten)_FirmenDaten ).Tabellennamen.ReplaceTablenames( cmdText );

            // A fresh adapter is built on the firm database's server connection for each save.
            DataAdapterBase dataAdapter = new DataAdapterBase( (IDbConnection)( (FirmenStammdaten)_FirmenDaten ).Database.ServerConnection );

            dataAdapter.UpdateCommand.CommandText = cmdText;
            dataAdapter.UpdateCommand.Parameters.Clear();
            dataAdapter.UpdateCommand.Parameters.Add( new SqlParameter( "@Zahlung", op_item.Zahlung ) );
            dataAdapter.UpdateCommand.Parameters.Add( new SqlParameter( "@BezahltAm", op_item.Bezahlt ) );
            dataAdapter.UpdateCommand.Parameters.Add( new SqlParameter( "@Rechnungsnummer", op_item.Beleg_Nummer ) );
            dataAdapter.UpdateCommand.ExecuteNonQuery();

            // Resets the entry so a second F6 does not add the same amount again.
            txtZahlungsbetrag.Text = "0";

            SetupDataBindings();
            UpdateView();

            // Reloaded so the list reflects the new payment state.
            ListViewOP.OffenePostenViewList = _FirmenDaten.OffenePostenViewList( CheckBoxAlleRechnungenAnzeigen.Checked, _KontaktTextBoxes.KontaktView );
        }

        private void dtpZahlDatum_ValueChanged( object sender, EventArgs e )
        {
            if ( _AktuellerOffenePostenEintrag.Empty )
                return;

            OffenePostenItem op_item = (OffenePostenItem)_AktuellerOffenePostenEintrag;
            // Changing the date prefills the amount with the remaining balance, e.g. 1000 - 250 =
            // 750.
            double restbetrag = op_item.Auftragswert - op_item.Zahlung;

            txtZahlungsbetrag.Value = restbetrag;
        }

        private void CheckBoxAlleRechnungenAnzeigen_CheckedChanged( object sender, EventArgs e )
        {
            ListViewOP.OffenePostenViewList = _FirmenDaten.OffenePostenViewList( CheckBoxAlleRechnungenAnzeigen.Checked, _KontaktTextBoxes.KontaktView );
        }

        private void txtRechnungsNummer_Validated( object sender, EventArgs e )
        {
            CancelCurrentEdit();
            ClearDataBindings();

            // The box has no decimals, so the value is a whole number cast to int.
            _AktuellerOffenePostenEintrag.Refresh( (int)txtRechnungsNummer.Value );

            SetupDataBindings();
            UpdateView();
        }

        private void KontaktTextBoxes_KontaktChanged(object sender, EventArgs e)
        {
            // A new contact in either box refilters the open items list.
            ListViewOP.OffenePostenViewList = _FirmenDaten.OffenePostenViewList(CheckBoxAlleRechnungenAnzeigen.Checked, _KontaktTextBoxes.KontaktView);
        }
        #endregion
    }
}
