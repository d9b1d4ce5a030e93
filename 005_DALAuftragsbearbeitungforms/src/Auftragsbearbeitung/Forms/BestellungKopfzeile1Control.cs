/*
 * Header panel for purchase orders, reusing Kopfzeile1Control in Bestellung mode. Its designer
 * code retitles labels, moves fields and hides the invoice-recipient, UID and delivery-address
 * fields. InitViewLists points the account-group and kind lists at purchasing constants and the
 * contact lookup at suppliers. Deletion asks for confirmation on changed headers before passing to
 * the base class, and no print command is registered.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Stammdaten;
using DAL.Stammdaten.Forms;
using DAL.Auftragsbearbeitung;
using DAL.Auftragsbearbeitung.Forms;

namespace DAL.Auftrag.Forms
{
    /// <summary>
    /// Summary description for BestellungKopfzeile1Control.
    /// </summary>
    public class BestellungKopfzeile1Control : Kopfzeile1Control
    {
        public BestellungKopfzeile1Control() 
            : base(Kopfzeilenart.Bestellung)
        {
            // The designer layout is applied before the menu entries are added.
            InitializeComponent();

            AddMenuItem("Neue Bestellung",       new EventHandler(New_Click),        Shortcut.F2);
            AddMenuItem("Vorherige Bestellung",  new EventHandler(Backward_Click),   Shortcut.F3);
            AddMenuItem("Nächste Bestellung",    new EventHandler(Forward_Click),    Shortcut.F4);
            AddMenuItem("Speichern",             new EventHandler(Save_Click),       Shortcut.F6);
            // Unlike the order header, no Drucken entry with F8 is added.
            AddMenuItem("Löschen",               new EventHandler(Delete_Click),     Shortcut.F7);
        }

        public override void InitViewLists()
        {
            if (DesignMode) {return;}

            Konstanten Klist = _AuftragControl._FirmenDaten.Konstanten;

            // These are the same combo boxes as for orders, but filled with purchasing constants:
            // Wareneinkaufskontogruppe instead of Erlöskontogruppe, and Bestellart instead of
            // Auftragsart.
            ComboBoxErlöskontogruppe.Konstanten                 = Klist.Wareneinkaufskontogruppe;
            ComboBoxAuftragsart.Konstanten                      = Klist.Bestellart;
            // Only the main contact lookup is pointed at suppliers. AnschriftTextBoxes is not
            // assigned here, and its number and match-code fields are hidden in the designer code.
            KundenTextBoxes.KontaktViewList                     = _AuftragControl._FirmenDaten.LieferantenViewList;

            base.InitViewLists();
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelLabelKundennummer
            // 
            this.LabelLabelKundennummer.Size = new System.Drawing.Size(144, 21);
            this.LabelLabelKundennummer.Text = "Lieferantennummer";
            // 
            // TextBoxKundenMatchCode
            // 
            this.TextBoxKundenMatchCode.Location = new System.Drawing.Point(552, 32);
            // 
            // LabelAnrede
            // 
            this.LabelAnrede.Size = new System.Drawing.Size(144, 23);
            // 
            // LabelName3
            // 
            this.LabelName3.Size = new System.Drawing.Size(144, 23);
            // 
            // LabelStrasse
            // 
            this.LabelStrasse.Size = new System.Drawing.Size(144, 23);
            // 
            // LabelAdresse
            // 
            this.LabelAdresse.Size = new System.Drawing.Size(144, 23);
            // 
            // ComboBoxOrt
            // 
            this.ComboBoxOrt.ItemHeight = 13;
            // 
            // LabelName2
            // 
            this.LabelName2.Size = new System.Drawing.Size(144, 23);
            // 
            // LabelAuftragsart
            // 
            this.LabelAuftragsart.Size = new System.Drawing.Size(144, 21);
            // 
            // LabelAuftragsnummer
            // 
            this.LabelAuftragsnummer.Size = new System.Drawing.Size(144, 21);
            this.LabelAuftragsnummer.Text = "Bestellnummer";
            // 
            // LabelKundenPreisliste
            // 
            this.LabelKundenPreisliste.Size = new System.Drawing.Size(144, 21);
            // 
            // ComboBoxPreisliste
            // 
            this.ComboBoxPreisliste.ItemHeight = 13;
            // 
            // LabelKundenLieferbedingung
            // 
            this.LabelKundenLieferbedingung.Location = new System.Drawing.Point(8, 392);
            this.LabelKundenLieferbedingung.Size = new System.Drawing.Size(144, 21);
            // 
            // ComboBoxVersandart
            // 
            this.ComboBoxVersandart.ItemHeight = 13;
            this.ComboBoxVersandart.Location = new System.Drawing.Point(160, 368);
            // 
            // LabelKundenVersandart
            // 
            this.LabelKundenVersandart.Location = new System.Drawing.Point(8, 368);
            this.LabelKundenVersandart.Size = new System.Drawing.Size(144, 21);
            // 
            // ZahlungsbedingungKunden
            // 
            this.ZahlungsbedingungKunden.Location = new System.Drawing.Point(160, 440);
            // 
            // ComboBoxZahlungsbedingung
            // 
            this.ComboBoxZahlungsbedingung.ItemHeight = 13;
            this.ComboBoxZahlungsbedingung.Location = new System.Drawing.Point(160, 416);
            // 
            // LabelKundenZahlungsbedingung
            // 
            this.LabelKundenZahlungsbedingung.Location = new System.Drawing.Point(8, 416);
            this.LabelKundenZahlungsbedingung.Size = new System.Drawing.Size(144, 21);
            // 
            // ComboBoxLieferbedingung
            // 
            this.ComboBoxLieferbedingung.ItemHeight = 13;
            this.ComboBoxLieferbedingung.Location = new System.Drawing.Point(160, 392);
            // 
            // LabelKundenWährung
            // 
            this.LabelKundenWährung.Size = new System.Drawing.Size(144, 21);
            // 
            // ComboBoxAuftragsart
            // 
            this.ComboBoxAuftragsart.ItemHeight = 13;
            // 
            // ComboBoxUmsatzsteuergruppe
            // 
            this.ComboBoxUmsatzsteuergruppe.ItemHeight = 13;
            this.ComboBoxUmsatzsteuergruppe.Location = new System.Drawing.Point(160, 320);
            // 
            // LabelKundenUmsatzsteuergruppe
            // 
            this.LabelKundenUmsatzsteuergruppe.Location = new System.Drawing.Point(8, 320);
            this.LabelKundenUmsatzsteuergruppe.Size = new System.Drawing.Size(144, 21);
            // 
            // ComboBoxErlöskontogruppe
            // 
            this.ComboBoxErlöskontogruppe.ItemHeight = 13;
            this.ComboBoxErlöskontogruppe.Location = new System.Drawing.Point(160, 344);
            // 
            // LabelKundenErlöskontogruppe
            // 
            this.LabelKundenErlöskontogruppe.Location = new System.Drawing.Point(8, 344);
            this.LabelKundenErlöskontogruppe.Size = new System.Drawing.Size(144, 21);
            this.LabelKundenErlöskontogruppe.Text = "WE-Kontogruppe";
            // 
            // LabelRechnungsempfänger
            // 
            this.LabelRechnungsempfänger.Location = new System.Drawing.Point(464, 232);
            this.LabelRechnungsempfänger.Visible = false;
            // 
            // ComboBoxRechnungsempfänger
            // 
            this.ComboBoxRechnungsempfänger.ItemHeight = 13;
            this.ComboBoxRechnungsempfänger.Location = new System.Drawing.Point(464, 253);
            this.ComboBoxRechnungsempfänger.Size = new System.Drawing.Size(240, 21);
            this.ComboBoxRechnungsempfänger.Visible = false;
            // 
            // LabelStatus
            // 
            this.LabelStatus.Location = new System.Drawing.Point(552, 80);
            this.LabelStatus.Size = new System.Drawing.Size(152, 24);
            // 
            // LabelWarnIfPrinted
            // 
            this.LabelWarnIfPrinted.ForeColor = System.Drawing.SystemColors.Control;
            this.LabelWarnIfPrinted.Size = new System.Drawing.Size(280, 21);
            // 
            // TextBoxUID
            // 
            this.TextBoxUID.Location = new System.Drawing.Point(464, 280);
            this.TextBoxUID.Visible = false;
            // 
            // LabelUID
            // 
            this.LabelUID.Location = new System.Drawing.Point(464, 352);
            this.LabelUID.Visible = false;
            // 
            // ComboBoxUmsatzsteuerbefreiungstext
            // 
            this.ComboBoxUmsatzsteuerbefreiungstext.Location = new System.Drawing.Point(464, 304);
            this.ComboBoxUmsatzsteuerbefreiungstext.Visible = false;
            // 
            // LabelUmsatzsteuerbefreiungstext
            // 
            this.LabelUmsatzsteuerbefreiungstext.Location = new System.Drawing.Point(464, 328);
            this.LabelUmsatzsteuerbefreiungstext.Visible = false;
            // 
            // LabelUngültigeUIDNummer
            // 
            this.LabelUngültigeUIDNummer.ForeColor = System.Drawing.SystemColors.Control;
            this.LabelUngültigeUIDNummer.Location = new System.Drawing.Point(464, 208);
            this.LabelUngültigeUIDNummer.Size = new System.Drawing.Size(240, 21);
            // 
            // LabelZuname
            // 
            this.LabelZuname.Size = new System.Drawing.Size(144, 21);
            // 
            // LabelVorname
            // 
            this.LabelVorname.Size = new System.Drawing.Size(144, 21);
            // 
            // BlinkLabelBemerkungLesen
            // 
            this.BlinkLabelBemerkungLesen.ForeColor = System.Drawing.SystemColors.Control;
            // 
            // LabelBezeichnung
            // 
            this.LabelBezeichnung.Size = new System.Drawing.Size(120, 23);
            // 
            // LabelAuftragswert
            // 
            this.LabelAuftragswert.Location = new System.Drawing.Point(424, 128);
            // 
            // LabelAuftragswertWährung
            // 
            this.LabelAuftragswertWährung.Location = new System.Drawing.Point(544, 128);
            this.LabelAuftragswertWährung.Size = new System.Drawing.Size(160, 21);
            // 
            // TextBoxBearbeiter
            // 
            this.TextBoxBearbeiter.Location = new System.Drawing.Point(160, 464);
            // 
            // LabelBearbeiter
            // 
            this.LabelBearbeiter.Location = new System.Drawing.Point(8, 464);
            this.LabelBearbeiter.Size = new System.Drawing.Size(144, 21);
            // 
            // LabelAnschriftMatchcode
            // 
            this.LabelAnschriftMatchcode.Location = new System.Drawing.Point(464, 443);
            this.LabelAnschriftMatchcode.Visible = false;
            // 
            // LabelAnschriftKundennummer
            // 
            this.LabelAnschriftKundennummer.Location = new System.Drawing.Point(461, 464);
            this.LabelAnschriftKundennummer.Visible = false;
            // 
            // LabelAnschriftAdresse
            // 
            this.LabelAnschriftAdresse.Location = new System.Drawing.Point(464, 175);
            this.LabelAnschriftAdresse.Size = new System.Drawing.Size(141, 21);
            this.LabelAnschriftAdresse.Visible = false;
            // 
            // TextBoxAnschriftnummer
            // 
            this.TextBoxAnschriftnummer.Location = new System.Drawing.Point(160, 584);
            this.TextBoxAnschriftnummer.Visible = false;
            // 
            // TextBoxAnschriftMatchCode
            // 
            this.TextBoxAnschriftMatchCode.Location = new System.Drawing.Point(572, 584);
            this.TextBoxAnschriftMatchCode.Visible = false;
            // 
            // BestellungKopfzeile1Control
            // 
            this.Name = "BestellungKopfzeile1Control";
            this.Panel1.ResumeLayout(false);
            this.Panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        protected override void Delete_Click(object sender, System.EventArgs e)
        {
            // Returns without action when no header is loaded.
            if (_AuftragControl._AktuelleKopfzeile.Empty) {return;}

            // Only a header with changes prompts, and No is the default button.
            if (_AuftragControl._AktuelleKopfzeile.ItemState != DALItemState.Unchanged)
            {
                DialogResult Result = MessageBox.Show(null,
                    "Soll die aktuelle Bestellung tatsächlich gelöscht werden?", 
                    "Sicherheitsabfrage",
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question, 
                    MessageBoxDefaultButton.Button2);

                if (Result==DialogResult.No)
                    return;
            }

            // Reached after confirmation or for an unchanged header.
            base.Delete_Click(sender, e);
        }



    }
}
