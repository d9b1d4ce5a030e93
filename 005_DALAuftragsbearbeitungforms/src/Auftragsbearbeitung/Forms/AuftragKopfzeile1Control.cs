/*
 * Header panel for orders, built on Kopfzeile1Control in Auftrag mode. The constructor registers
 * menu commands with function keys. InitViewLists points the combo boxes and contact lookups at
 * the company data held by _AuftragControl. The print handler hands off to a list-print command on
 * _AuftragControl, and the delete handler asks for confirmation on changed headers before passing
 * deletion to the base class.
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
    /// Summary description for AuftragKopfzeile1Control.
    /// </summary>
    public class AuftragKopfzeile1Control : Kopfzeile1Control
    {
        /// <summary>
        /// Only the menu entries are set up here. Each entry is wired to a handler inherited from,
        /// or overridden in, this class, with F2 to F8 as shortcuts.
        /// </summary>
        public AuftragKopfzeile1Control() 
            : base(Kopfzeilenart.Auftrag)
        {
            AddMenuItem("Neuer Auftrag",        new EventHandler(New_Click),        Shortcut.F2);
            AddMenuItem("Vorheriger Auftrag",   new EventHandler(Backward_Click),   Shortcut.F3);
            AddMenuItem("Nächster Auftrag",     new EventHandler(Forward_Click),    Shortcut.F4);
            AddMenuItem("Speichern",            new EventHandler(Save_Click),       Shortcut.F6);
            AddMenuItem("Löschen",              new EventHandler(Delete_Click),     Shortcut.F7);
            AddMenuItem("Drucken",              new EventHandler(Print_Click),      Shortcut.F8);
        }

        public override void InitViewLists()
        {
            // In the designer the method stops here, before it reads _AuftragControl and its
            // company data.
            if (DesignMode) {return;}

            Konstanten Klist = _AuftragControl._FirmenDaten.Konstanten;

            ComboBoxErlöskontogruppe.Konstanten                 = Klist.Erlöskontogruppe;
            ComboBoxAuftragsart.Konstanten                      = Klist.Auftragsart;
            // The customer lookup and the address lookup both search the same customer list.
            KundenTextBoxes.KontaktViewList                     = _AuftragControl._FirmenDaten.KundenViewList;
            AnschriftTextBoxes.KontaktViewList                  = _AuftragControl._FirmenDaten.KundenViewList;

            // The lists are assigned first, and only then does the base implementation run.
            base.InitViewLists();
        }

        protected override void Print_Click(object sender, System.EventArgs e)
        {
            // Pending edits are committed and the data bindings removed first. Printing is then
            // delegated to the menu command named Aufträge.Listendruck on _AuftragControl rather
            // than done here.
            this.EndCurrentEdit();
            this.ClearDataBindings();
            _AuftragControl.PerformMenuItemClick("Aufträge.Listendruck");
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
            // ComboBoxRechnungsempfänger
            // 
            this.ComboBoxRechnungsempfänger.Size = new System.Drawing.Size(552, 21);
            // 
            // LabelWarnIfPrinted
            // 
            this.LabelWarnIfPrinted.ForeColor = System.Drawing.SystemColors.Control;
            // 
            // LabelUngültigeUIDNummer
            // 
            this.LabelUngültigeUIDNummer.ForeColor = System.Drawing.SystemColors.Control;
            // 
            // BlinkLabelBemerkungLesen
            // 
            this.BlinkLabelBemerkungLesen.ForeColor = System.Drawing.SystemColors.Control;
            // 
            // AuftragKopfzeile1Control
            // 
            this.Name = "AuftragKopfzeile1Control";
            this.Panel1.ResumeLayout(false);
            this.Panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        protected override void Delete_Click(object sender, System.EventArgs e)
        {
            // Nothing happens when no header is loaded.
            if (_AuftragControl._AktuelleKopfzeile.Empty) {return;}

            // The confirmation appears only for a header whose ItemState is not Unchanged. An
            // unchanged header goes straight to the base deletion.
            if (_AuftragControl._AktuelleKopfzeile.ItemState != DALItemState.Unchanged)
            {
                // No is the default button, so pressing Enter cancels the deletion.
                DialogResult Result = MessageBox.Show(null,
                    "Soll der aktuelle Auftrag tatsächlich gelöscht werden?", 
                    "Sicherheitsabfrage",
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question, 
                    MessageBoxDefaultButton.Button2);

                if (Result==DialogResult.No)
                    return;
            }

            // Reached when the header was unchanged or the user chose Yes.
            base.Delete_Click(sender, e);
        }
        
        
    }
}
