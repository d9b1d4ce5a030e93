/*
 * Hosts a single docked list view for the invoice journal. InitViewLists fills it from the
 * FirmenDaten handed to the base, except in the designer.
 */
namespace DAL.Rechnungsjournal.Forms
{
	using System.Drawing;
	using System.Windows.Forms;

	using DAL.Common;
	using DAL.Common.GUIUtilities;
	using DAL.Common.Forms;
	using DAL.Firmendaten;
	using DAL.Auftrag.Forms;

	public class RechnungsjournalÜbersichtControl : ControlBaseFirmenDaten
	{
		private RechnungsjournalItemListView RechnungsjournalItemListView;

		public RechnungsjournalÜbersichtControl():base(null)
		{
			InitializeComponent();
		}

		public RechnungsjournalÜbersichtControl(FirmenDaten fd):base(fd)
		{
			InitializeComponent();
		}

		public override void InitViewLists()
		{
			// The parameterless constructor passes null to the base, so in design mode there is no
			// company data to read.
			if (base.DesignMode)return;
			RechnungsjournalItemListView.RechnungsjournalViewList=base._FirmenDaten.RechnungsjournalViewList();

		}

		private void InitializeComponent()
		{
			this.RechnungsjournalItemListView = new RechnungsjournalItemListView();
			this.SuspendLayout();
			// RechnungsjournalItemListView
			this.RechnungsjournalItemListView.BkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(225)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.RechnungsjournalItemListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RechnungsjournalItemListView.ItemCount = 0;
			this.RechnungsjournalItemListView.Name = "RechnungsjournalItemListView";
			this.RechnungsjournalItemListView.RechnungsjournalItemViewArrayList = null;
			this.RechnungsjournalItemListView.RechnungsjournalViewList = null;
			this.RechnungsjournalItemListView.SelectedItem = -1;
			this.RechnungsjournalItemListView.Size = new System.Drawing.Size(528, 128);
			this.RechnungsjournalItemListView.SortColumn = null;
			this.RechnungsjournalItemListView.TabIndex = 0;
			this.RechnungsjournalItemListView.Text = "rechnungsjournalItemListView1";
			// RechnungsjournalÜbersichtControl
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.RechnungsjournalItemListView});
			this.HeaderText = "Übersicht Rechnungsjournal";
			this.Name = "RechnungsjournalÜbersichtControl";
			this.Size = new System.Drawing.Size(528, 128);
			this.ResumeLayout(false);

		}
	}
}
