/*
 * Lists the tables of the connected database, sorted by name, and shows how many there are in the
 * header label. The list is read again from INFORMATION_SCHEMA each time UpdateView runs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DBAL;

namespace DAL.Masterdaten.Forms
{
	/// <summary>
	/// Die Tabellen der Datenbank.
	/// </summary>
	public class TabellenControl : DAL.Common.Forms.ControlBaseMasterDaten
	{
		private Database _Database;

		private System.Windows.Forms.Panel PanelKopf;
		private System.Windows.Forms.Label LabelTabellen;
		private System.Windows.Forms.ListView ListViewTabellen;
		private System.Windows.Forms.ColumnHeader ColumnTabelle;

		public TabellenControl(Database Database, MasterDaten MasterDaten) : base(MasterDaten)
		{
			_Database = Database;
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.PanelKopf = new System.Windows.Forms.Panel();
			this.LabelTabellen = new System.Windows.Forms.Label();
			this.ListViewTabellen = new System.Windows.Forms.ListView();
			this.ColumnTabelle = new System.Windows.Forms.ColumnHeader();
			this.PanelKopf.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelKopf
			// 
			this.PanelKopf.Controls.Add(this.LabelTabellen);
			this.PanelKopf.Dock = System.Windows.Forms.DockStyle.Top;
			this.PanelKopf.Location = new System.Drawing.Point(0, 0);
			this.PanelKopf.Name = "PanelKopf";
			this.PanelKopf.Size = new System.Drawing.Size(800, 40);
			this.PanelKopf.TabIndex = 0;
			// 
			// LabelTabellen
			// 
			this.LabelTabellen.Location = new System.Drawing.Point(16, 12);
			this.LabelTabellen.Name = "LabelTabellen";
			this.LabelTabellen.Size = new System.Drawing.Size(500, 23);
			this.LabelTabellen.TabIndex = 0;
			this.LabelTabellen.Text = "Tabellen";
			// 
			// ListViewTabellen
			// 
			this.ListViewTabellen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.ColumnTabelle});
			this.ListViewTabellen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ListViewTabellen.FullRowSelect = true;
			this.ListViewTabellen.HideSelection = false;
			this.ListViewTabellen.Location = new System.Drawing.Point(0, 40);
			this.ListViewTabellen.MultiSelect = false;
			this.ListViewTabellen.Name = "ListViewTabellen";
			this.ListViewTabellen.Size = new System.Drawing.Size(800, 560);
			this.ListViewTabellen.TabIndex = 1;
			this.ListViewTabellen.View = System.Windows.Forms.View.Details;
			// 
			// ColumnTabelle
			// 
			this.ColumnTabelle.Text = "Tabelle";
			this.ColumnTabelle.Width = 400;
			// 
			// TabellenControl
			// 
			this.Controls.Add(this.ListViewTabellen);
			this.Controls.Add(this.PanelKopf);
			this.HeaderText = "Tabellen";
			this.Name = "TabellenControl";
			this.Size = new System.Drawing.Size(800, 600);
			this.PanelKopf.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public override void InitViewLists()
		{
			UpdateView();
		}

		public override void UpdateView()
		{
			ListViewTabellen.Items.Clear();
			// The BASE TABLE filter leaves out views. The reader is disposed by the using block,
			// even if adding items throws.
			using(IDataReader r = _Database.ServerConnection.ExecuteSQLReaderQuery(
				"SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_NAME"))
			{
				while(r.Read())
					ListViewTabellen.Items.Add(r.GetString(0));
			}
			// The count is taken from the list after it has been filled. For example, 12 rows give
			// the text "...: 12".
			LabelTabellen.Text = "Tabellen der Datenbank " + _Database.Name + ": " + ListViewTabellen.Items.Count;
		}
	}
}
