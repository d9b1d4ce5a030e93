/*
 * Windows Forms control for re-pricing material orders. The user sets an order-number range and a
 * customer-number range. The F6 menu entry then goes through every material header whose numbers
 * fall inside both ranges. For each one it reloads the order, copies net price and product group
 * from each material position to the earlier positions with the same article, and calls Update.
 * InitViewLists fills the text boxes' lookup lists from the shared _FirmenDaten.
 */
namespace DAL.Auftrag.Forms 
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using DAL.Auftrag;
    using DAL.Common;
    using DAL.Common.Forms;
    using DAL.Firmendaten;
    using DAL.Stammdaten;
    using DAL.Kontakt;
    using DAL.Kontakt.Forms;

    using Teslab.Controls;

    public class MaterialPreiseAktualisierenControl : ControlBaseFirmenDaten
    {
        #region Constructor ********************************************************

        /// <summary>
        /// Parameterless constructor used by the designer; it passes null FirmenDaten, so no menu
        /// entry is added.
        /// </summary>
        public MaterialPreiseAktualisierenControl() : base((FirmenDaten)null)
        {
            InitializeComponent();

            // This call is required by the Windows.Forms Designer.

        }

        public MaterialPreiseAktualisierenControl(FirmenDaten fd) : base(fd)
        {
            InitializeComponent();

            // This call is required by the Windows.Forms Designer.

            TextBoxVonVerwaltungsnummer.AllowNewNumber = true;
            TextBoxBisVerwaltungsnummer.AllowNewNumber = true;
            // Registers the processing handler as a menu entry bound to F6.
            AddMenuItem("Preise aktualisieren", new EventHandler(PreiseAktualisieren), Shortcut.F6);
        }

        #endregion

        #region Windows Form Designer generated code *******************************

        private Teslab.AutoScalePanel.AutoScalePanel Panel;
        private System.Windows.Forms.Label LabelVonAuftragsnummer;
        private System.Windows.Forms.Label LabelVonKundennummer;
        private System.Windows.Forms.Label LabelBisAuftragsnummer;
        private System.Windows.Forms.Label LabelBisKundennummer;
        private DAL.Kontakt.Forms.TextBoxKontakt TextBoxVonKundennummer;
        private DAL.Kontakt.Forms.TextBoxKontakt TextBoxBisKundennummer;
        private TextBoxKopfzeile TextBoxVonVerwaltungsnummer;
        private System.Windows.Forms.Label LabelProgress;
        private TextBoxKopfzeile TextBoxBisVerwaltungsnummer;

        private void InitializeComponent()
        {
            this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
            this.LabelVonAuftragsnummer = new System.Windows.Forms.Label();
            this.LabelVonKundennummer = new System.Windows.Forms.Label();
            this.LabelBisAuftragsnummer = new System.Windows.Forms.Label();
            this.LabelBisKundennummer = new System.Windows.Forms.Label();
            this.TextBoxVonKundennummer = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.TextBoxBisKundennummer = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.TextBoxVonVerwaltungsnummer = new DAL.Auftrag.Forms.TextBoxKopfzeile();
            this.TextBoxBisVerwaltungsnummer = new DAL.Auftrag.Forms.TextBoxKopfzeile();
            this.LabelProgress = new System.Windows.Forms.Label();
            this.Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Controls.Add(this.LabelProgress);
            this.Panel.Controls.Add(this.LabelVonAuftragsnummer);
            this.Panel.Controls.Add(this.LabelVonKundennummer);
            this.Panel.Controls.Add(this.LabelBisAuftragsnummer);
            this.Panel.Controls.Add(this.LabelBisKundennummer);
            this.Panel.Controls.Add(this.TextBoxVonKundennummer);
            this.Panel.Controls.Add(this.TextBoxBisKundennummer);
            this.Panel.Controls.Add(this.TextBoxVonVerwaltungsnummer);
            this.Panel.Controls.Add(this.TextBoxBisVerwaltungsnummer);
            this.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel.Location = new System.Drawing.Point(0, 0);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(616, 120);
            this.Panel.TabIndex = 0;
            // 
            // LabelVonAuftragsnummer
            // 
            this.LabelVonAuftragsnummer.Location = new System.Drawing.Point(8, 16);
            this.LabelVonAuftragsnummer.Name = "LabelVonAuftragsnummer";
            this.LabelVonAuftragsnummer.Size = new System.Drawing.Size(168, 23);
            this.LabelVonAuftragsnummer.TabIndex = 0;
            this.LabelVonAuftragsnummer.Text = "Von Auftragsnummer";
            // 
            // LabelVonKundennummer
            // 
            this.LabelVonKundennummer.Location = new System.Drawing.Point(8, 40);
            this.LabelVonKundennummer.Name = "LabelVonKundennummer";
            this.LabelVonKundennummer.Size = new System.Drawing.Size(168, 23);
            this.LabelVonKundennummer.TabIndex = 0;
            this.LabelVonKundennummer.Text = "Von Kundenummer";
            // 
            // LabelBisAuftragsnummer
            // 
            this.LabelBisAuftragsnummer.Location = new System.Drawing.Point(376, 16);
            this.LabelBisAuftragsnummer.Name = "LabelBisAuftragsnummer";
            this.LabelBisAuftragsnummer.Size = new System.Drawing.Size(48, 23);
            this.LabelBisAuftragsnummer.TabIndex = 0;
            this.LabelBisAuftragsnummer.Text = "bis";
            // 
            // LabelBisKundennummer
            // 
            this.LabelBisKundennummer.Location = new System.Drawing.Point(376, 40);
            this.LabelBisKundennummer.Name = "LabelBisKundennummer";
            this.LabelBisKundennummer.Size = new System.Drawing.Size(48, 23);
            this.LabelBisKundennummer.TabIndex = 0;
            this.LabelBisKundennummer.Text = "bis";
            // 
            // TextBoxVonKundennummer
            // 
            this.TextBoxVonKundennummer.DefaultValue = null;
            this.TextBoxVonKundennummer.KontaktView = null;
            this.TextBoxVonKundennummer.Location = new System.Drawing.Point(192, 40);
            this.TextBoxVonKundennummer.MaxLength = 6;
            this.TextBoxVonKundennummer.Name = "TextBoxVonKundennummer";
            this.TextBoxVonKundennummer.SearchColumn = ((DAL.Kontakt.KontaktViewListSortColumns)(0));
            this.TextBoxVonKundennummer.TabIndex = 30;
            this.TextBoxVonKundennummer.Text = "0";
            this.TextBoxVonKundennummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxBisKundennummer
            // 
            this.TextBoxBisKundennummer.DefaultValue = null;
            this.TextBoxBisKundennummer.KontaktView = null;
            this.TextBoxBisKundennummer.Location = new System.Drawing.Point(432, 40);
            this.TextBoxBisKundennummer.MaxLength = 6;
            this.TextBoxBisKundennummer.Name = "TextBoxBisKundennummer";
            this.TextBoxBisKundennummer.SearchColumn = ((DAL.Kontakt.KontaktViewListSortColumns)(0));
            this.TextBoxBisKundennummer.TabIndex = 40;
            this.TextBoxBisKundennummer.Text = "999999";
            this.TextBoxBisKundennummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxVonVerwaltungsnummer
            // 
            this.TextBoxVonVerwaltungsnummer.DefaultValue = null;
            this.TextBoxVonVerwaltungsnummer.KopfzeileItemView = null;
            this.TextBoxVonVerwaltungsnummer.Location = new System.Drawing.Point(192, 16);
            this.TextBoxVonVerwaltungsnummer.MaxLength = 8;
            this.TextBoxVonVerwaltungsnummer.Name = "TextBoxVonVerwaltungsnummer";
            this.TextBoxVonVerwaltungsnummer.TabIndex = 10;
            this.TextBoxVonVerwaltungsnummer.Text = "0";
            this.TextBoxVonVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxVonVerwaltungsnummer.Verwaltungsnummer = 0;
            // 
            // TextBoxBisVerwaltungsnummer
            // 
            this.TextBoxBisVerwaltungsnummer.DefaultValue = null;
            this.TextBoxBisVerwaltungsnummer.KopfzeileItemView = null;
            this.TextBoxBisVerwaltungsnummer.Location = new System.Drawing.Point(432, 16);
            this.TextBoxBisVerwaltungsnummer.MaxLength = 8;
            this.TextBoxBisVerwaltungsnummer.Name = "TextBoxBisVerwaltungsnummer";
            this.TextBoxBisVerwaltungsnummer.TabIndex = 20;
            this.TextBoxBisVerwaltungsnummer.Text = "99999999";
            this.TextBoxBisVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxBisVerwaltungsnummer.Verwaltungsnummer = 99999999;
            // 
            // LabelProgress
            // 
            this.LabelProgress.Location = new System.Drawing.Point(8, 80);
            this.LabelProgress.Name = "LabelProgress";
            this.LabelProgress.Size = new System.Drawing.Size(520, 23);
            this.LabelProgress.TabIndex = 41;
            // 
            // MaterialPreiseAktualisierenControl
            // 
            this.Controls.Add(this.Panel);
            this.HeaderText = "Preise aktualisieren";
            this.Name = "MaterialPreiseAktualisierenControl";
            this.Size = new System.Drawing.Size(616, 120);
            this.Panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        #region Methoden ********************************************************

        public override void InitViewLists()
        {
            // The designer constructor leaves _FirmenDaten null, so the casts and view list calls
            // below must not run in design mode.
            if (DesignMode)
                return;

            TextBoxVonKundennummer.AllowNewKontaktnummer = true;
            TextBoxBisKundennummer.AllowNewKontaktnummer = true;

            TextBoxVonKundennummer.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KundenViewList;
            TextBoxBisKundennummer.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KundenViewList;

            KontaktItemView enmKIVMats = KontaktItemView.AlleAdressen;

            TextBoxVonVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.MaterialViewList(enmKIVMats);
            TextBoxBisVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.MaterialViewList(enmKIVMats);
        }

        #endregion
        #region Eventhandler ****************************************************

        /// <summary>
        /// Methode PreiseAktualisieren - Rückwärtsstrategie:
        /// Die Positionen jedes Auftrags im gewählten Bereich werden von hinten nach vorne
        /// durchlaufen. Nettopreis und Warengruppe einer Materialposition werden auf alle
        /// vorherigen Positionen mit demselben Artikel übertragen, danach wird der Auftrag
        /// gespeichert.
        /// </summary>
        private void PreiseAktualisieren(object sender, EventArgs e)
        {
            int intPosition;
            // Loads all material headers regardless of address; the range filter below is applied
            // to this full list.
            KopfzeileViewList kzvAlle = _FirmenDaten.MaterialViewList(KontaktItemView.AlleAdressen);
            // int.Parse throws on empty or non-numeric text, and this happens before the try
            // block, so the cursor is never switched and no order is touched.
            int intVonVerwaltungsnummer = int.Parse(TextBoxVonVerwaltungsnummer.Text);
            int intBisVerwaltungsnummer = int.Parse(TextBoxBisVerwaltungsnummer.Text);
            int intVonKundennummer = int.Parse(TextBoxVonKundennummer.Text);
            int intBisKundennummer = int.Parse(TextBoxBisKundennummer.Text);
            ArrayList Auftragsliste = new ArrayList();

            foreach (KopfzeileItemView kzi in kzvAlle)
            {
                // Both bounds are inclusive and a header must satisfy both ranges, e.g. Von 0 bis
                // 99999999 with customers 0 bis 999999 (the designer defaults) selects every
                // header.
                if (kzi.Verwaltungsnummer >= intVonVerwaltungsnummer &&
                    kzi.Verwaltungsnummer <= intBisVerwaltungsnummer &&
                    kzi.Kundennummer >= intVonKundennummer &&
                    kzi.Kundennummer <= intBisKundennummer
                    ) Auftragsliste.Add(kzi);
            }

            // A single header object is reused, and Refresh reloads it for each selected order.
            MaterialerfassungKopfzeile Auftrag = new MaterialerfassungKopfzeile((FirmenStammdaten)_FirmenDaten);

            Cursor = Cursors.WaitCursor;
            // The loop runs on the UI thread, so the cursor change and label text only appear
            // through these explicit Refresh calls.
            Refresh();

            try
            {
                // Counter starts at 1 so the label shows a one-based position, e.g. "(1 von 5)"
                // for the first of five orders.
                int AnzahlAuftraege = 1;

                foreach (KopfzeileItemView kzi in Auftragsliste)
                {
                    LabelProgress.Text = "Auftrag " + kzi.Verwaltungsnummer + " wird verarbeitet (" + AnzahlAuftraege + " von " + Auftragsliste.Count + ")";
                    LabelProgress.Refresh();

                    Auftrag.Refresh(kzi, ((FirmenStammdaten)_FirmenDaten).Konstanten);

                    // Walking backwards lets the last material position of an article win. With
                    // prices 10, 12, 15 for one article, index 2 sets indices 0 and 1 to 15. Then
                    // index 1 finds index 0 already equal and skips it.
                    for (intPosition = (Auftrag.PositionszeileList.Count - 1); intPosition >= 0; intPosition--)
                    {
                        // Nettopreis und Warengruppe dieser Position auf vorherige Positionen übertragen.

                        PositionszeileItem DerAuftrag = (PositionszeileItem)Auftrag.PositionszeileList[intPosition];

                        if (DerAuftrag.Typ != PositionszeilenTyp.Material) continue; // only for material

                        if (DerAuftrag.ItemState == DALItemState.Deleted) continue; // don't care about an item to delete

                        // Only positions before the current one are targets. Targets are matched
                        // by article ID alone, without checking their type or state.
                        for (int i = 0; i < intPosition; i++)
                        {
                            PositionszeileItem Ref = (PositionszeileItem) Auftrag.PositionszeileList[i];
                            
                            if (Ref.Artikel.ID != DerAuftrag.Artikel.ID) continue; // don't care about a different product
                            
                            // Targets whose price and product group already match are not written
                            // again.
                            if (DerAuftrag.Nettopreis == Ref.Nettopreis
                                && DerAuftrag.Warengruppe == Ref.Warengruppe) continue; // don't care about nothing changed

                            Ref.Nettopreis = DerAuftrag.Nettopreis;
                            Ref.Warengruppe = DerAuftrag.Warengruppe;
                        }
                    }

                    // Runs for every selected order, whether or not any position changed.
                    Auftrag.Update();
                    AnzahlAuftraege++;
                }
            }
            finally
            {
                // Runs even if Refresh or Update throws, so the wait cursor does not stay on.
                Cursor = Cursors.Default;
            }
        }

        #endregion

    }
}
