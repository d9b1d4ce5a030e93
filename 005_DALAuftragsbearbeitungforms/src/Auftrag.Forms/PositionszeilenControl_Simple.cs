/*
 * A WinForms control that lists the position lines of the current order, with customer details
 * above and order totals below. It finds its parent AuftragControl when it is created. BindToData
 * and UpdateView do nothing unless this control is that parent's current mask, so a hidden
 * instance never overwrites shared state. Menu shortcuts move the list selection, hand the
 * selected line to the parent for editing, or move on to the next mask.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Galtaza.Controls;

namespace DAL.Auftrag.Forms
{
	public class PositionszeilenControl_Simple : DAL.Common.Forms.ControlBaseFirmenDaten
	{
		protected System.Windows.Forms.Label LabelKundeninfo;
        private System.Windows.Forms.Panel panel1;
        protected AuftragControl _AuftragControl=null;
        public PositionszeilenControl_Simple() :
            base((DAL.Firmendaten.FirmenDaten)null)
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();

            // F3 and F4 step through the list, F11 leaves for Maske3, F12 edits the selection, and
            // Ctrl+F toggles the list font size.
            AddMenuItem("Vorige Position", new EventHandler(Back_Click), Shortcut.F3);
            AddMenuItem("Nächste Position", new EventHandler(Next_Click), Shortcut.F4);
            AddMenuItem("Weiter", new EventHandler(Exit_Click), Shortcut.F11);
            AddMenuItem("Editieren", new EventHandler(Edit_Click), Shortcut.F12);
            AddMenuItem("Schriftgröße Ändern", new EventHandler(Change_FontSize), Shortcut.CtrlF);

		}

        protected override void OnCreateControl()
        {
            // The `as` cast leaves the field null if the parent is not an AuftragControl, which
            // turns BindToData and UpdateView into no-ops.
            _AuftragControl = this.Parent as AuftragControl;
            base.OnCreateControl();
        }
        /// <summary>
        /// Bindet das Control an DALStateItem
        /// </summary>
        public override bool BindToData()
        {
            if (_AuftragControl == null || this!= _AuftragControl.CurrentMaskeControl)
                return false;
            // The current position line is handed to both the parent and the shared header bar, so
            // both show the same item. _AktuellePositionszeile is never set in this class beyond
            // its null start.
            _AuftragControl._AktuellesDALStateItem = _AktuellePositionszeile;
            DAL.Common.Forms.HeaderBar.DALStateItem = (DAL.Common.DALStateItem)_AktuellePositionszeile;
            return true;
        }
        /// <summary>
        /// Beinhaltet Aktualisierungscode
        /// Diese Methode sollte nur von AuftragControl
        /// aufgerufen werden
        /// </summary>
        /// 
        public override void UpdateView()
        {
            if (_AuftragControl == null  || this != _AuftragControl.CurrentMaskeControl)
                return;

            SuspendLayout();

            Kopfzeile aktuelleKopfzeile = _AuftragControl._AktuelleKopfzeile;

            // Reloads the list from the parent's current header on every refresh, so positions
            // added elsewhere appear here.
            positionszeilenOverview1.Positionszeilen = aktuelleKopfzeile.PositionszeileItemViewList(false);

            string KundenInfotext = _AuftragControl._AktuelleKopfzeile.Kundenname;
            string telefon = ((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Kunde.Telefon;
            if (telefon.Length > 0)
                KundenInfotext += "\nTel: " + telefon;
            // The number goes first, so the text reads number, name, then "Tel: ..." only when a
            // phone number exists, e.g. "N\nName\nTel: T".
            KundenInfotext = ((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Kunde.Nummer + "\n" + KundenInfotext;
            LabelKundeninfo.Text = KundenInfotext;

            KopfzeileItem aktuelleKopfzeileItem = (KopfzeileItem)aktuelleKopfzeile;
            // The format always gives at least one integer digit and two decimals, e.g. 1234.5
            // becomes "1,234.50" with the current culture's separators. All three totals use the
            // ordered quantity and end with the currency's designation.
            LabelAuftragswertWährung.Text = aktuelleKopfzeile.NettoAuftragswert(Berechnungsgrundlage.Bestellmenge).ToString("###,###,##0.00") +
                " " + aktuelleKopfzeileItem.Währung.Bezeichnung;
            LabelUSTBetragWährung.Text = aktuelleKopfzeile.USTBetrag(Berechnungsgrundlage.Bestellmenge).ToString("###,###,##0.00") + " " + aktuelleKopfzeileItem.Währung.Bezeichnung;
            lblAuftragswertbrutto.Text = aktuelleKopfzeile.BruttoAuftragswert(Berechnungsgrundlage.Bestellmenge).ToString("###,###,##0.00") + 
                " " + aktuelleKopfzeileItem.Währung.Bezeichnung;
            ResumeLayout();
        }
        #region Event-Handlers

        private void Back_Click(object sender, System.EventArgs e)
        {
            // With no selection the first line is chosen. Otherwise the index steps back but stops
            // at 0.
            if (positionszeilenOverview1.SelectedIndex == -1)
                positionszeilenOverview1.SelectedIndex = 0;
            else
            {
                if (positionszeilenOverview1.SelectedIndex > 0)
                    positionszeilenOverview1.SelectedIndex--;
            }

        }
        private void Next_Click(object sender, System.EventArgs e)
        {
            if (positionszeilenOverview1.SelectedIndex == -1)
                positionszeilenOverview1.SelectedIndex = 0;
            else
            {
                // Stops at the last line, so pressing F4 repeatedly stays on the final position.
                if (positionszeilenOverview1.SelectedIndex < positionszeilenOverview1.Positionszeilen.Length - 1)
                    positionszeilenOverview1.SelectedIndex++;
            }
        }
		protected virtual void Exit_Click(object sender, System.EventArgs e)
		{
			_AuftragControl.SwitchTo(AuftragMaske.Maske3);
		}
		protected virtual void Edit_Click(object sender, System.EventArgs e)
        {
            // The parent receives null when nothing is selected or the list is empty. Otherwise it
            // receives the selected line's view item.
            if (positionszeilenOverview1.SelectedIndex == -1)
                _AuftragControl.SwitchToPositionszeileControl(null);
            else
            {
                if (positionszeilenOverview1.Positionszeilen.Length == 0)
                {
                    _AuftragControl.SwitchToPositionszeileControl(null);
                }
                else
                {
                    _AuftragControl.SwitchToPositionszeileControl(positionszeilenOverview1.Positionszeilen[positionszeilenOverview1.SelectedIndex]);
                }
            }
        }
        #endregion Event-Handlers
		
		#region Designer
        private DAL.Auftragsbearbeitung.Forms.Positionszeilen.PositionszeilenOverview positionszeilenOverview1;
        protected System.Windows.Forms.Label LabelAuftragswert;
        protected System.Windows.Forms.Label LabelAuftragswertWährung;
        protected System.Windows.Forms.Label LabelUSTBetragWährung;
        protected System.Windows.Forms.Label label1;
        protected System.Windows.Forms.Label lblAuftragswertbrutto;
        protected System.Windows.Forms.Label LabelUSTBetrag;
        /// <summary>
        /// Public so the parent can set it; BindToData publishes whatever it holds.
        /// </summary>
        public PositionszeileItem _AktuellePositionszeile= null;
        private void InitializeComponent() {
            this.LabelKundeninfo = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LabelAuftragswert = new System.Windows.Forms.Label();
            this.LabelAuftragswertWährung = new System.Windows.Forms.Label();
            this.LabelUSTBetragWährung = new System.Windows.Forms.Label();
            this.LabelUSTBetrag = new System.Windows.Forms.Label();
            this.positionszeilenOverview1 = new DAL.Auftragsbearbeitung.Forms.Positionszeilen.PositionszeilenOverview();
            this.label1 = new System.Windows.Forms.Label();
            this.lblAuftragswertbrutto = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelKundeninfo
            // 
            this.LabelKundeninfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.LabelKundeninfo.Location = new System.Drawing.Point(0, 0);
            this.LabelKundeninfo.Name = "LabelKundeninfo";
            this.LabelKundeninfo.Size = new System.Drawing.Size(728, 72);
            this.LabelKundeninfo.TabIndex = 0;
            this.LabelKundeninfo.Text = "Kundeninfo";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.LabelAuftragswert);
            this.panel1.Controls.Add(this.LabelAuftragswertWährung);
            this.panel1.Controls.Add(this.LabelUSTBetragWährung);
            this.panel1.Controls.Add(this.LabelUSTBetrag);
            this.panel1.Controls.Add(this.lblAuftragswertbrutto);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 568);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(728, 88);
            this.panel1.TabIndex = 601;
            // 
            // LabelAuftragswert
            // 
            this.LabelAuftragswert.Location = new System.Drawing.Point(16, 16);
            this.LabelAuftragswert.Name = "LabelAuftragswert";
            this.LabelAuftragswert.Size = new System.Drawing.Size(152, 21);
            this.LabelAuftragswert.TabIndex = 3;
            this.LabelAuftragswert.Text = "Auftragswert (Netto)";
            // 
            // LabelAuftragswertWährung
            // 
            this.LabelAuftragswertWährung.Location = new System.Drawing.Point(168, 16);
            this.LabelAuftragswertWährung.Name = "LabelAuftragswertWährung";
            this.LabelAuftragswertWährung.Size = new System.Drawing.Size(144, 21);
            this.LabelAuftragswertWährung.TabIndex = 4;
            this.LabelAuftragswertWährung.Text = "Auftragswert";
            // 
            // LabelUSTBetragWährung
            // 
            this.LabelUSTBetragWährung.Location = new System.Drawing.Point(168, 40);
            this.LabelUSTBetragWährung.Name = "LabelUSTBetragWährung";
            this.LabelUSTBetragWährung.Size = new System.Drawing.Size(144, 21);
            this.LabelUSTBetragWährung.TabIndex = 1;
            this.LabelUSTBetragWährung.Text = "USTBetrag";
            // 
            // LabelUSTBetrag
            // 
            this.LabelUSTBetrag.Location = new System.Drawing.Point(16, 40);
            this.LabelUSTBetrag.Name = "LabelUSTBetrag";
            this.LabelUSTBetrag.Size = new System.Drawing.Size(152, 21);
            this.LabelUSTBetrag.TabIndex = 2;
            this.LabelUSTBetrag.Text = "UST - Betrag";
            // 
            // positionszeilenOverview1
            // 
            this.positionszeilenOverview1.BackColor = System.Drawing.SystemColors.Info;
            this.positionszeilenOverview1.BigFont = false;
            this.positionszeilenOverview1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.positionszeilenOverview1.Location = new System.Drawing.Point(0, 72);
            this.positionszeilenOverview1.Name = "positionszeilenOverview1";
            this.positionszeilenOverview1.Positionszeilen = null;
            this.positionszeilenOverview1.SelectedIndex = 0;
            this.positionszeilenOverview1.Size = new System.Drawing.Size(728, 496);
            this.positionszeilenOverview1.TabIndex = 602;
            this.positionszeilenOverview1.DoubleClick += new System.EventHandler(this.positionszeilenOverview1_DoubleClick);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 21);
            this.label1.TabIndex = 5;
            this.label1.Text = "Auftragswert (Brutto)";
            // 
            // lblAuftragswertbrutto
            // 
            this.lblAuftragswertbrutto.Location = new System.Drawing.Point(168, 64);
            this.lblAuftragswertbrutto.Name = "lblAuftragswertbrutto";
            this.lblAuftragswertbrutto.Size = new System.Drawing.Size(144, 21);
            this.lblAuftragswertbrutto.TabIndex = 6;
            this.lblAuftragswertbrutto.Text = "Auftragswertbrutto";
            // 
            // PositionszeilenControl_Simple
            // 
            this.Controls.Add(this.positionszeilenOverview1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.LabelKundeninfo);
            this.Name = "PositionszeilenControl_Simple";
            this.Size = new System.Drawing.Size(728, 656);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        #endregion Designer

        private void positionszeilenOverview1_DoubleClick(object sender, EventArgs e)
        {
            // Only opens the editor when a line is selected, so double-clicking with no selection
            // does nothing.
            if (positionszeilenOverview1.SelectedIndex != -1)
                Edit_Click(this, null);
        }

        protected void Change_FontSize(object sender, System.EventArgs e)
        {
            // Each Ctrl+F flips between the normal and the big font.
            positionszeilenOverview1.BigFont = !positionszeilenOverview1.BigFont;
        }
    }
}
