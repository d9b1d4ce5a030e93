/*
 * Configures an order-header control for quotes: the base header runs in Angebot mode, the
 * designer step relabels the number field and hides order type and invoice recipient, and the
 * constructor then adds menu commands. InitViewLists binds combo boxes and customer text boxes to
 * the company's constants and customer list before the base initialisation. Delete_Click adds a
 * confirmation dialog in front of the base deletion.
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
    /// Summary description for AngebotKopfzeile1Control.
    /// </summary>
    public class AngebotKopfzeile1Control : Kopfzeile1Control
    {
        public AngebotKopfzeile1Control() 
            : base(Kopfzeilenart.Angebot)
        {
            // Designer layout runs first, so the menu items are added to a control whose labels
            // and visibility are already set.
            InitializeComponent();

            // Each command gets a function-key shortcut: F2 new, F3 previous, F4 next, F6 save, F7
            // delete.
            AddMenuItem("Neues Angebot",        new EventHandler(New_Click),        Shortcut.F2);
            AddMenuItem("Vorheriges Angebot",   new EventHandler(Backward_Click),   Shortcut.F3);
            AddMenuItem("Nächstes Angebot",     new EventHandler(Forward_Click),    Shortcut.F4);
            AddMenuItem("Speichern",            new EventHandler(Save_Click),       Shortcut.F6);
            AddMenuItem("Löschen",              new EventHandler(Delete_Click),     Shortcut.F7);
        }

        public override void InitViewLists()
        {
            // At design time the method returns before reading any company data.
            if (DesignMode) {return;}

            Konstanten Klist = _AuftragControl._FirmenDaten.Konstanten;

            ComboBoxErlöskontogruppe.Konstanten                 = Klist.Erlöskontogruppe;
            ComboBoxAuftragsart.Konstanten                      = Klist.Auftragsart;
            KundenTextBoxes.KontaktViewList                     = _AuftragControl._FirmenDaten.KundenViewList;
            AnschriftTextBoxes.KontaktViewList                  = _AuftragControl._FirmenDaten.KundenViewList;

            // The base call comes last, after this control's own lists are assigned.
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
            // LabelAuftragsart
            // 
            this.LabelAuftragsart.Visible = false;
            // 
            // LabelAuftragsnummer
            // 
            this.LabelAuftragsnummer.Text = "Angebotsnummer";
            // 
            // ComboBoxAuftragsart
            // 
            this.ComboBoxAuftragsart.ItemHeight = 13;
            this.ComboBoxAuftragsart.Visible = false;
            // 
            // LabelRechnungsempfänger
            // 
            this.LabelRechnungsempfänger.Visible = false;
            // 
            // ComboBoxRechnungsempfänger
            // 
            this.ComboBoxRechnungsempfänger.ItemHeight = 13;
            this.ComboBoxRechnungsempfänger.Size = new System.Drawing.Size(552, 21);
            this.ComboBoxRechnungsempfänger.Visible = false;
            // 
            // AngebotKopfzeile1Control
            // 
            this.Name = "AngebotKopfzeile1Control";
            this.Panel1.ResumeLayout(false);
            this.Panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        protected override void Delete_Click(object sender, System.EventArgs e)
        {
            // An empty header has nothing to delete, so the method returns with no prompt and no
            // deletion.
            if (_AuftragControl._AktuelleKopfzeile.Empty) {return;}

            // The question is asked only when ItemState is not Unchanged; an unchanged header goes
            // straight to the base deletion.
            if (_AuftragControl._AktuelleKopfzeile.ItemState != DALItemState.Unchanged)
            {
                DialogResult Result = MessageBox.Show(null,
                    "Soll das aktuelle Angebot tatsächlich gelöscht werden?", 
                    "Sicherheitsabfrage",
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question, 
                    MessageBoxDefaultButton.Button2);

                // Button2 is the default, so pressing Enter picks No and keeps the quote.
                if (Result==DialogResult.No)
                    return;
            }

            base.Delete_Click(sender, e);
        }

    }
}
