/*
 * Shows open items in one list that fills the control. The constructors only lay it out with an
 * empty list, and InitViewLists later binds it to the list the company data returns from
 * OffenePostenViewList(true, KontaktItemView.AlleAdressen).
 */
using System.Drawing;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using Reports;
using DAL.Auftrag;
using DAL.Kontakt;
using DAL.Adresse;
using DAL.Wertetabellen.DBAL;

namespace DAL.Rechnungsjournal.Forms
{
	/// <summary>
	/// OffenePostenÜbersichtControl.
	/// </summary>
	public class OffenePostenÜbersichtControl : ControlBaseFirmenDaten
	{
        private OffenePostenItemListView OffenePostenItemListView;

		/// <summary>
		/// Erstellt eine neue Instanz der OffenePostenÜbersichtControl -Klasse.
		/// </summary>
		public OffenePostenÜbersichtControl() : base(null)
		{
			InitializeComponent();
		}
		/// <summary>
		/// Erstellt eine neue Instanz der OffenePostenÜbersichtControl -Klasse.
		/// </summary>
		/// <param name="fd"></param>
        public OffenePostenÜbersichtControl(FirmenDaten fd) : base(fd)
		{
			InitializeComponent();
		}
		/// <summary>
		/// InitViewLists.
		/// </summary>
		public override void InitViewLists()
		{
			// Returns early in the designer, where the parameterless constructor gives the base
			// null company data.
			if (DesignMode) return;
            OffenePostenItemListView.OffenePostenViewList = _FirmenDaten.OffenePostenViewList(true, KontaktItemView.AlleAdressen);
		}
      
		private void InitializeComponent()
		{
            this.OffenePostenItemListView = new OffenePostenItemListView();
            this.SuspendLayout();
            // 
            // OffenePostenItemListView
            // 
            this.OffenePostenItemListView.BkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(225)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.OffenePostenItemListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OffenePostenItemListView.ItemCount = 0;
            this.OffenePostenItemListView.OffenePostenViewArrayList = null;
            this.OffenePostenItemListView.OffenePostenViewList = null;
            this.OffenePostenItemListView.Name = "KundenKontoItemListView";
            this.OffenePostenItemListView.SelectedItem = -1;
            this.OffenePostenItemListView.Size = new System.Drawing.Size(528, 128);
            this.OffenePostenItemListView.SortColumn = null;
            this.OffenePostenItemListView.TabIndex = 0;
            this.OffenePostenItemListView.Text = "KundenKontoItemListView";
            // 
            // OffenePostenÜbersichtControl
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.OffenePostenItemListView});
            this.HeaderText = "Übersicht OffenePosten";
            this.Name = "OffenePostenÜbersichtControl";
            this.Size = new System.Drawing.Size(528, 128);
            this.ResumeLayout(false);

		}
	}
}
