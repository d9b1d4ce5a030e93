/*
 * Lets the user browse, create, copy, save and delete Stücklängen records, with a list view of all
 * records under an edit control for the current one. One Stücklängen object is created in
 * OnCreateControl and reused for the life of the control; each action loads new data into it and
 * does not replace it. Every action that changes the current record first cancels the pending edit
 * and clears the data bindings, then changes the record, then sets the bindings up again and calls
 * UpdateView. Saving and deleting also reload the list from the company data.
 */
using DAL.Artikel.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Stammdaten;

namespace DAL.Lagerbuchhaltung.Forms
{
    public class StücklängenControl : ControlBaseFirmenDaten
    {
        private StücklängenListView ListViewStücklängene;
        private DAL.Lagerbuchhaltung.Forms.StücklängenEditControl StücklängenEditControl;
        /// <summary>
        /// Stays null until OnCreateControl runs, so the menu handlers and overrides assume the
        /// control has already been created.
        /// </summary>
        private Stücklängen _AktuelleStücklängen = null;

        public StücklängenControl ()
            : base (null)
        {
            InitializeComponent ();
        }

        public StücklängenControl (FirmenDaten fd)
            : base (fd)
        {
            InitializeComponent ();

            // The four shortcuts are F2 for new, Alt+F2 for copy, F6 for save and F7 for delete.
            base.AddMenuItem ("Neuer Stücklängen", new System.EventHandler (NewText_Click), System.Windows.Forms.Shortcut.F2);
            base.AddMenuItem ("Stücklängen kopieren", new System.EventHandler (CopyText_Click), System.Windows.Forms.Shortcut.AltF2);
            base.AddMenuItem ("Speichern", new System.EventHandler (SaveText_Click), System.Windows.Forms.Shortcut.F6);
            base.AddMenuItem ("Löschen", new System.EventHandler (DeleteText_Click), System.Windows.Forms.Shortcut.F7);
        }

        protected override void OnCreateControl ()
        {
            _AktuelleStücklängen = new Stücklängen ((DAL.Stammdaten.FirmenStammdaten)_FirmenDaten);
            // The same object is assigned to the base state item before base.OnCreateControl runs,
            // so the base class sees it from its first use.
            _AktuellesDALStateItem = _AktuelleStücklängen;

            base.OnCreateControl ();
            UpdateView ();
        }
        private void InitializeComponent()
        {
            this.ListViewStücklängene = new DAL.Lagerbuchhaltung.Forms.StücklängenListView();
            this.StücklängenEditControl = new DAL.Lagerbuchhaltung.Forms.StücklängenEditControl();
            this.SuspendLayout();
            // 
            // ListViewStücklängene
            // 
            this.ListViewStücklängene.BkColor = System.Drawing.Color.FromArgb (((System.Byte)(0)), ((System.Byte)(225)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.ListViewStücklängene.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListViewStücklängene.ImageList = null;
            this.ListViewStücklängene.ItemCount = 0;
            this.ListViewStücklängene.Location = new System.Drawing.Point(0, 224);
            this.ListViewStücklängene.Name = "ListViewStücklängene";
            this.ListViewStücklängene.SelectedItem = -1;
            this.ListViewStücklängene.Size = new System.Drawing.Size(720, 304);
            this.ListViewStücklängene.SortColumn = null;
            this.ListViewStücklängene.StücklängenViewList = null;
            this.ListViewStücklängene.TabIndex = 60;
            this.ListViewStücklängene.Text = "ListViewStücklängene";
            this.ListViewStücklängene.SelectedIndexChanged += new System.EventHandler(this.ListViewStücklängene_SelectedIndexChanged);
            // 
            // StücklängenEditControl
            // 
            this.StücklängenEditControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.StücklängenEditControl.Location = new System.Drawing.Point(0, 0);
            this.StücklängenEditControl.Name = "StücklängenEditControl";
            this.StücklängenEditControl.Size = new System.Drawing.Size(720, 224);
            this.StücklängenEditControl.TabIndex = 4;
            // 
            // StücklängenControl
            // 
            this.Controls.Add(this.ListViewStücklängene);
            this.Controls.Add(this.StücklängenEditControl);
            this.HeaderText = "Stücklängen";
            this.Name = "StücklängenControl";
            this.ProgID = "XXX";
            this.Size = new System.Drawing.Size(720, 528);
            this.ResumeLayout(false);
        }

        public override void InitViewLists ()
        {
            if (DesignMode)
                return;

            ListViewStücklängene.StücklängenViewList = _FirmenDaten.StücklängenViewList();
        }

        public override bool BindToData ()
        {
            // An empty record has nothing to bind, so false is returned and the edit control is
            // left uninitialised.
            if (((DALItem)_AktuelleStücklängen).Empty)
                return false;

            StücklängenEditControl.Init ((StücklängenItem)_AktuelleStücklängen);

            return true;
        }

        public override void UpdateView ()
        {
            // The edit control stays disabled until a record is loaded, created or copied.
            StücklängenEditControl.Enabled = !((DALItem)_AktuelleStücklängen).Empty;
        }

        private void NewText_Click (object sender, System.EventArgs e)
        {
            CancelCurrentEdit ();  
            ClearDataBindings ();

            // Artikel auswählen
            ArtikelSelectDialog ArtikelSelectDialog = new ArtikelSelectDialog ();
            ArtikelSelectDialog.ArtikelViewList = ((DAL.Stammdaten.FirmenStammdaten)_FirmenDaten).ArtikelViewList (true);
            ArtikelSelectDialog.ShowDialog ();

            // If the dialog is cancelled, the bindings are restored to the unchanged record so the
            // form does not stay unbound.
            if (ArtikelSelectDialog.SelectedArtikelView == null)
            {
                SetupDataBindings ();
                return;
            }

            // The new record starts with the chosen article, the number 1 and the label "Ballen
            // 1".
            _AktuelleStücklängen.New (ArtikelSelectDialog.SelectedArtikelView, 1, "Ballen 1");

            SetupDataBindings ();
            UpdateView ();
        }

        private void CopyText_Click (object sender, System.EventArgs e)
        {
            // There is nothing to copy from an empty record, so the bindings are left untouched.
            if (((DALItem)_AktuelleStücklängen).Empty)
                return;
            
            CancelCurrentEdit ();
            ClearDataBindings ();

            // wir bauen neue Stücklängen auf Basis der alten auf
            ((DALItem)_AktuelleStücklängen).Copy ();

            StücklängenItem AktuelleStücklängenItem = (StücklängenItem)_AktuelleStücklängen;

            SetupDataBindings ();
            UpdateView ();
        }
        
        private void SaveText_Click(object sender, System.EventArgs e)
        {
            // Pending input in the edit control is ended before Update so that it is part of the
            // saved record.
            StücklängenEditControl.EndCurrentEdit();

            ((DALItem)_AktuelleStücklängen).Update();
            // The list is reloaded after every save so that new or renamed records appear.
            ListViewStücklängene.StücklängenViewList = _FirmenDaten.StücklängenViewList();
        }

        private void DeleteText_Click(object sender, System.EventArgs e)
        {
            CancelCurrentEdit();
            ClearDataBindings();

            ((DALItem)_AktuelleStücklängen).Delete();
            ((DALItem)_AktuelleStücklängen).Update();

            SetupDataBindings();
            UpdateView();
            ListViewStücklängene.StücklängenViewList = _FirmenDaten.StücklängenViewList();
        }

		private void ListViewStücklängene_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A change that leaves nothing selected is ignored, so the current record stays
			// loaded.
			if (ListViewStücklängene.SelectedStücklängenView == null)
				return;
			

			CancelCurrentEdit();
			ClearDataBindings();

			_AktuelleStücklängen.Refresh(ListViewStücklängene.SelectedStücklängenView);

			SetupDataBindings();
			UpdateView();
		}
    }
}
