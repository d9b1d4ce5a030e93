/*
 * Shows stock movements in one list docked to fill the control. Both constructors lay out an empty
 * list, and InitViewLists later assigns the company data's LagerbewegungViewList to it, so the
 * data can be set again after construction by calling it once more.
 */
using System.Drawing;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using Teslab.Controls;
using DAL.Lagerbuchhaltung;

namespace DAL.Lagerbuchhaltung.Forms
{
    /// <summary>
    /// LagerbewegungenÜbersichtControl.
    /// </summary>
    public class LagerbewegungenÜbersichtControl : ControlBaseFirmenDaten
    {
        private LagerbewegungItemListView LagerbewegungItemListView;
        /// <summary>
        /// Erstellt eine neue Instanz der LagerbewegungenÜbersichtControl -Klasse.
        /// </summary>
        public LagerbewegungenÜbersichtControl() : base(null)
        {
            InitializeComponent();
        }
        /// <summary>
        /// Erstellt eine neue Instanz der LagerbewegungenÜbersichtControl -Klasse.
        /// </summary>
        /// <param name="fd"></param>
        public LagerbewegungenÜbersichtControl(FirmenDaten fd) : base(fd)
        {
            InitializeComponent();
        }
        /// <summary>
        /// InitViewLists.
        /// </summary>
        public override void InitViewLists()
        {
            // Skipped in design mode, where the control is built with null company data and
            // binding would have nothing to read.
            if(DesignMode) return;
            LagerbewegungItemListView.LagerbewegungViewList = _FirmenDaten.LagerbewegungViewList;

        }
        private void InitializeComponent()
        {
            this.LagerbewegungItemListView = new LagerbewegungItemListView();
            this.SuspendLayout();
            // 
            // LagerbewegungItemListView
            // 
            this.LagerbewegungItemListView.BkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(225)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.LagerbewegungItemListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LagerbewegungItemListView.ItemCount = 0;
            this.LagerbewegungItemListView.LagerbewegungViewList = null;
            this.LagerbewegungItemListView.Name = "LagerbewegungItemListView";
            this.LagerbewegungItemListView.SelectedItem = -1;
            this.LagerbewegungItemListView.Size = new System.Drawing.Size(528, 128);
            this.LagerbewegungItemListView.SortColumn = null;
            this.LagerbewegungItemListView.TabIndex = 0;
            this.LagerbewegungItemListView.Text = "LagerbewegungItemListView";
            // 
            // LagerbewegungenÜbersichtControl
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.LagerbewegungItemListView});
            this.HeaderText = "Übersicht Lagerbewegungen";
            this.Name = "LagerbewegungenÜbersichtControl";
            this.Size = new System.Drawing.Size(528, 128);
            this.ResumeLayout(false);

        }
    }
}
