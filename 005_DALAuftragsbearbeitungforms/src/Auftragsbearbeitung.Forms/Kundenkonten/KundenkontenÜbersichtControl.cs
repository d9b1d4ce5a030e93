/*
 * Shows customer accounts in a single list that fills the whole control. Either constructor only
 * builds the layout with an empty list, and the data arrives later, when InitViewLists copies the
 * company data's KundenKontoViewList into the list view.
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
	/// KundenkontenÜbersichtControl.
	/// </summary>
	public class KundenkontenÜbersichtControl : ControlBaseFirmenDaten
	{
        private KundenKontoItemListView KundenKontoItemListView;

		/// <summary>
		/// Erstellt eine neue Instanz der KundenkontenÜbersichtControl -Klasse.
		/// </summary>
		public KundenkontenÜbersichtControl() : base(null)
		{
			InitializeComponent();
		}
		/// <summary>
		/// Erstellt eine neue Instanz der KundenkontenÜbersichtControl -Klasse.
		/// </summary>
		/// <param name="fd"></param>
        public KundenkontenÜbersichtControl(DAL.Firmendaten.FirmenDaten fd) : base(fd)
		{
			InitializeComponent();
		}
		/// <summary>
		/// InitViewLists.
		/// </summary>
		public override void InitViewLists()
		{
			// Skipped in the designer, where the parameterless constructor hands null company data
			// to the base, so there is nothing to bind.
			if (DesignMode) return;
            KundenKontoItemListView.KundenKontoViewList = _FirmenDaten.KundenKontoViewList;
		}
      
		private void InitializeComponent()
		{
            this.KundenKontoItemListView = new KundenKontoItemListView();
            this.SuspendLayout();
            // 
            // KundenKontoItemListView
            // 
            this.KundenKontoItemListView.BkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(225)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.KundenKontoItemListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.KundenKontoItemListView.ItemCount = 0;
            this.KundenKontoItemListView.KundenKontoItemViewArrayList = null;
            this.KundenKontoItemListView.KundenKontoViewList = null;
            this.KundenKontoItemListView.Name = "KundenKontoItemListView";
            this.KundenKontoItemListView.SelectedItem = -1;
            this.KundenKontoItemListView.Size = new System.Drawing.Size(528, 128);
            this.KundenKontoItemListView.SortColumn = null;
            this.KundenKontoItemListView.TabIndex = 0;
            this.KundenKontoItemListView.Text = "KundenKontoItemListView";
            // 
            // KundenkontenÜbersichtControl
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.KundenKontoItemListView});
            this.HeaderText = "Übersicht Kundenkonten";
            this.Name = "KundenkontenÜbersichtControl";
            this.Size = new System.Drawing.Size(528, 128);
            this.ResumeLayout(false);

		}
	}
}
