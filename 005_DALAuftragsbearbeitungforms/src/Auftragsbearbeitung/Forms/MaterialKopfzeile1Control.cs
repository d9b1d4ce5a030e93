/*
 * Header panel for material slips, using Kopfzeile1Control in Material mode with the same
 * customer-based lists as the order header. The constructor registers the menu commands and then
 * applies the designer code, which mostly renames controls and colours the warning labels red.
 * Deletion asks for confirmation on changed headers before handing over to the base class, and no
 * print command is registered.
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
    /// Summary description for MaterialKopfzeile1Control.
    /// </summary>
    public class MaterialKopfzeile1Control : Kopfzeile1Control
    {
        public MaterialKopfzeile1Control() 
            : base(Kopfzeilenart.Material)
        {
            AddMenuItem("Neuer Materialschein", new EventHandler(New_Click),        Shortcut.F2);
            AddMenuItem("Vorheriger Materialschein",  new EventHandler(Backward_Click),   Shortcut.F3);
            AddMenuItem("Nächster Materialschein",  new EventHandler(Forward_Click),    Shortcut.F4);
            AddMenuItem("Speichern",            new EventHandler(Save_Click),       Shortcut.F6);
            AddMenuItem("Löschen",              new EventHandler(Delete_Click),     Shortcut.F7);

            // Here the designer code runs after the menu entries are added, the reverse of the
            // purchase-order header.
            InitializeComponent();
        }

        public override void InitViewLists()
        {
            // Stops in the designer before _AuftragControl is read.
            if (DesignMode) {return;}

            Konstanten Klist = _AuftragControl._FirmenDaten.Konstanten;

            // Revenue account groups, order kinds and the customer list are used, the same as in
            // the order header.
            ComboBoxErlöskontogruppe.Konstanten                 = Klist.Erlöskontogruppe;
            ComboBoxAuftragsart.Konstanten                      = Klist.Auftragsart;
            KundenTextBoxes.KontaktViewList                     = _AuftragControl._FirmenDaten.KundenViewList;
            // The customer lookup and the address lookup share the customer list.
            AnschriftTextBoxes.KontaktViewList                  = _AuftragControl._FirmenDaten.KundenViewList;

            // The base initialisation runs after these assignments.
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
            // LabelMatchcode
            // 
            this.LabelMatchcode.Name = "LabelMatchcode";
            // 
            // LabelLabelKundennummer
            // 
            this.LabelLabelKundennummer.Name = "LabelLabelKundennummer";
            // 
            // TextBoxKundennummer
            // 
            this.TextBoxKundennummer.Name = "TextBoxKundennummer";
            // 
            // TextBoxKundenMatchCode
            // 
            this.TextBoxKundenMatchCode.Name = "TextBoxKundenMatchCode";
            // 
            // TextBoxZuname
            // 
            this.TextBoxZuname.Name = "TextBoxZuname";
            // 
            // LabelAnrede
            // 
            this.LabelAnrede.Name = "LabelAnrede";
            // 
            // LabelName3
            // 
            this.LabelName3.Name = "LabelName3";
            // 
            // LabelStrasse
            // 
            this.LabelStrasse.Name = "LabelStrasse";
            // 
            // TextBoxStrasse
            // 
            this.TextBoxStrasse.Name = "TextBoxStrasse";
            // 
            // LabelAdresse
            // 
            this.LabelAdresse.Name = "LabelAdresse";
            // 
            // TextBoxVorname
            // 
            this.TextBoxVorname.Name = "TextBoxVorname";
            // 
            // ComboBoxOrt
            // 
            this.ComboBoxOrt.Name = "ComboBoxOrt";
            // 
            // TextBoxLand
            // 
            this.TextBoxLand.Name = "TextBoxLand";
            // 
            // LabelName2
            // 
            this.LabelName2.Name = "LabelName2";
            // 
            // TextBoxAnrede
            // 
            this.TextBoxAnrede.Name = "TextBoxAnrede";
            // 
            // TextBoxPLZ
            // 
            this.TextBoxPLZ.Name = "TextBoxPLZ";
            // 
            // TextBoxName2
            // 
            this.TextBoxName2.Name = "TextBoxName2";
            // 
            // TextBoxName3
            // 
            this.TextBoxName3.Name = "TextBoxName3";
            // 
            // LabelAuftragsart
            // 
            this.LabelAuftragsart.Name = "LabelAuftragsart";
            // 
            // LabelAuftragsnummer
            // 
            this.LabelAuftragsnummer.Name = "LabelAuftragsnummer";
            // 
            // LabelKundenPreisliste
            // 
            this.LabelKundenPreisliste.Name = "LabelKundenPreisliste";
            // 
            // ComboBoxPreisliste
            // 
            this.ComboBoxPreisliste.Name = "ComboBoxPreisliste";
            // 
            // LabelKundenLieferbedingung
            // 
            this.LabelKundenLieferbedingung.Name = "LabelKundenLieferbedingung";
            // 
            // ComboBoxVersandart
            // 
            this.ComboBoxVersandart.Name = "ComboBoxVersandart";
            // 
            // LabelKundenVersandart
            // 
            this.LabelKundenVersandart.Name = "LabelKundenVersandart";
            // 
            // ZahlungsbedingungKunden
            // 
            this.ZahlungsbedingungKunden.Name = "ZahlungsbedingungKunden";
            // 
            // ComboBoxZahlungsbedingung
            // 
            this.ComboBoxZahlungsbedingung.Name = "ComboBoxZahlungsbedingung";
            // 
            // LabelKundenZahlungsbedingung
            // 
            this.LabelKundenZahlungsbedingung.Name = "LabelKundenZahlungsbedingung";
            // 
            // ComboBoxLieferbedingung
            // 
            this.ComboBoxLieferbedingung.Name = "ComboBoxLieferbedingung";
            // 
            // LabelKundenWährung
            // 
            this.LabelKundenWährung.Name = "LabelKundenWährung";
            // 
            // TextBoxAuftragsnummer
            // 
            this.TextBoxAuftragsnummer.Name = "TextBoxAuftragsnummer";
            // 
            // ComboBoxAuftragsart
            // 
            this.ComboBoxAuftragsart.Name = "ComboBoxAuftragsart";
            // 
            // ComboBoxUmsatzsteuergruppe
            // 
            this.ComboBoxUmsatzsteuergruppe.Name = "ComboBoxUmsatzsteuergruppe";
            // 
            // LabelKundenUmsatzsteuergruppe
            // 
            this.LabelKundenUmsatzsteuergruppe.Name = "LabelKundenUmsatzsteuergruppe";
            // 
            // ComboBoxErlöskontogruppe
            // 
            this.ComboBoxErlöskontogruppe.Name = "ComboBoxErlöskontogruppe";
            // 
            // LabelKundenErlöskontogruppe
            // 
            this.LabelKundenErlöskontogruppe.Name = "LabelKundenErlöskontogruppe";
            // 
            // LabelRechnungsempfänger
            // 
            this.LabelRechnungsempfänger.Name = "LabelRechnungsempfänger";
            // 
            // ComboBoxRechnungsempfänger
            // 
            this.ComboBoxRechnungsempfänger.Name = "ComboBoxRechnungsempfänger";
            // 
            // LabelStatus1
            // 
            this.LabelStatus1.Name = "LabelStatus1";
            // 
            // LabelStatus
            // 
            this.LabelStatus.Name = "LabelStatus";
            // 
            // Panel1
            // 
            this.Panel1.Name = "Panel1";
            // 
            // LabelAktuelleWährung
            // 
            this.LabelAktuelleWährung.Name = "LabelAktuelleWährung";
            this.LabelAktuelleWährung.Size = new System.Drawing.Size(240, 21);
            // 
            // LabelWarnIfPrinted
            // 
            this.LabelWarnIfPrinted.ForeColor = System.Drawing.Color.Red;
            this.LabelWarnIfPrinted.Name = "LabelWarnIfPrinted";
            // 
            // TextBoxUID
            // 
            this.TextBoxUID.Name = "TextBoxUID";
            // 
            // LabelUID
            // 
            this.LabelUID.Name = "LabelUID";
            // 
            // ComboBoxUmsatzsteuerbefreiungstext
            // 
            this.ComboBoxUmsatzsteuerbefreiungstext.Name = "ComboBoxUmsatzsteuerbefreiungstext";
            this.ComboBoxUmsatzsteuerbefreiungstext.Size = new System.Drawing.Size(240, 21);
            // 
            // LabelUmsatzsteuerbefreiungstext
            // 
            this.LabelUmsatzsteuerbefreiungstext.Name = "LabelUmsatzsteuerbefreiungstext";
            // 
            // LabelUngültigeUIDNummer
            // 
            this.LabelUngültigeUIDNummer.ForeColor = System.Drawing.Color.Red;
            this.LabelUngültigeUIDNummer.Name = "LabelUngültigeUIDNummer";
            // 
            // LabelZuname
            // 
            this.LabelZuname.Name = "LabelZuname";
            // 
            // LabelVorname
            // 
            this.LabelVorname.Name = "LabelVorname";
            // 
            // BlinkLabelBemerkungLesen
            // 
            this.BlinkLabelBemerkungLesen.ForeColor = System.Drawing.Color.Red;
            this.BlinkLabelBemerkungLesen.Name = "BlinkLabelBemerkungLesen";
            // 
            // LabelBezeichnung
            // 
            this.LabelBezeichnung.Name = "LabelBezeichnung";
            // 
            // TextBoxBezeichnung
            // 
            this.TextBoxBezeichnung.Name = "TextBoxBezeichnung";
            // 
            // LabelAuftragswert
            // 
            this.LabelAuftragswert.Name = "LabelAuftragswert";
            // 
            // LabelAuftragswertWährung
            // 
            this.LabelAuftragswertWährung.Name = "LabelAuftragswertWährung";
            // 
            // MaterialKopfzeile1Control
            // 
            this.Name = "MaterialKopfzeile1Control";
            this.Panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        protected override void Delete_Click(object sender, System.EventArgs e)
        {
            // No action when no header is loaded.
            if (_AuftragControl._AktuelleKopfzeile.Empty) {return;}

            // Unchanged headers are deleted without a prompt. Changed ones ask first, with No as
            // the default, so Enter cancels.
            if (_AuftragControl._AktuelleKopfzeile.ItemState != DALItemState.Unchanged)
            {
                DialogResult Result = MessageBox.Show(null,
                    "Soll der aktuellen Materialerfassungen tatsächlich gelöscht werden?", 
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
