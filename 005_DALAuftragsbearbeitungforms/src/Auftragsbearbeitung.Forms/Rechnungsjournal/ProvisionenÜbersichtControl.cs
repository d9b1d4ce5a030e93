/*
 * Shows commissions in one list that fills the control, bound to the company data's
 * ProvisionViewList when InitViewLists runs rather than at construction.
 */
using System.Drawing;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using Teslab.Controls;
using DAL.Rechnungsjournal;

namespace DAL.Rechnungsjournal.Forms
{
    /// <summary>
    /// ProvisionenÜbersichtControl.
    /// </summary>
    public class ProvisionenÜbersichtControl : ControlBaseFirmenDaten
    {
        /// <summary>
        /// Created and docked by InitializeComponent, and holds no data until InitViewLists assigns
        /// the view list.
        /// </summary>
        private ProvisionenItemListView ProvisionenItemListView;
        /// <summary>
        /// Erstellt eine neue Instanz der ProvisionenÜbersichtControl -Klasse.
        /// </summary>
        public ProvisionenÜbersichtControl() : base(null)
        {
            InitializeComponent();
        }
        /// <summary>
        /// Erstellt eine neue Instanz der ProvisionenÜbersichtControl -Klasse.
        /// </summary>
        /// <param name="fd"></param>
        public ProvisionenÜbersichtControl(FirmenDaten fd)
            : base(fd)
        {
            InitializeComponent();
        }
        /// <summary>
        /// InitViewLists.
        /// </summary>
        public override void InitViewLists()
        {
            // The designer builds the control through the parameterless constructor with null
            // company data, so binding is skipped there.
            if(DesignMode) return;
            ProvisionenItemListView.ProvisionViewList = _FirmenDaten.ProvisionViewList;

        }
        private void InitializeComponent()
        {
            this.ProvisionenItemListView = new ProvisionenItemListView();
            this.SuspendLayout();
            // 
            // ProvisionenItemListView
            // 
            this.ProvisionenItemListView.BkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(225)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ProvisionenItemListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProvisionenItemListView.ItemCount = 0;
            this.ProvisionenItemListView.Name = "ProvisionenItemListView";
            this.ProvisionenItemListView.ProvisionenItemViewArrayList = null;
            this.ProvisionenItemListView.ProvisionViewList = null;
            this.ProvisionenItemListView.SelectedItem = -1;
            this.ProvisionenItemListView.Size = new System.Drawing.Size(528, 128);
            this.ProvisionenItemListView.SortColumn = null;
            this.ProvisionenItemListView.TabIndex = 0;
            this.ProvisionenItemListView.Text = "ProvisionenItemListView";
            // 
            // ProvisionenÜbersichtControl
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.ProvisionenItemListView});
            this.HeaderText = "Übersicht Provisionen";
            this.Name = "ProvisionenÜbersichtControl";
            this.Size = new System.Drawing.Size(528, 128);
            this.ResumeLayout(false);

        }
    }
}
