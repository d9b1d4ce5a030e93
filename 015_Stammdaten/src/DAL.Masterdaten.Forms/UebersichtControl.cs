/*
 * Shows the database name, server, MasterDaten version and the number of users, followed by one
 * row for each company. All values are read fresh each time UpdateView runs.
 */
using System;
using System.Windows.Forms;
using DBAL;

namespace DAL.Masterdaten.Forms
{
	/// <summary>
	/// Übersicht über die Datenbank (Name, Server, Version, Anzahl der Benutzer) und ihre Firmen.
	/// </summary>
	public class UebersichtControl : DAL.Common.Forms.ControlBaseMasterDaten
	{
		private Database _Database;

		private System.Windows.Forms.Panel PanelDatenbank;
		private System.Windows.Forms.Label LabelDatenbank;
		private System.Windows.Forms.Label LabelDatenbankWert;
		private System.Windows.Forms.Label LabelServer;
		private System.Windows.Forms.Label LabelServerWert;
		private System.Windows.Forms.Label LabelVersion;
		private System.Windows.Forms.Label LabelVersionWert;
		private System.Windows.Forms.Label LabelBenutzer;
		private System.Windows.Forms.Label LabelBenutzerWert;
		private System.Windows.Forms.Label LabelFirmen;
		private System.Windows.Forms.ListView ListViewFirmen;
		private System.Windows.Forms.ColumnHeader ColumnBezeichnung;
		private System.Windows.Forms.ColumnHeader ColumnTabellenPräfix;

		public UebersichtControl(Database Database, MasterDaten MasterDaten) : base(MasterDaten)
		{
			_Database = Database;
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.PanelDatenbank = new System.Windows.Forms.Panel();
			this.LabelDatenbank = new System.Windows.Forms.Label();
			this.LabelDatenbankWert = new System.Windows.Forms.Label();
			this.LabelServer = new System.Windows.Forms.Label();
			this.LabelServerWert = new System.Windows.Forms.Label();
			this.LabelVersion = new System.Windows.Forms.Label();
			this.LabelVersionWert = new System.Windows.Forms.Label();
			this.LabelBenutzer = new System.Windows.Forms.Label();
			this.LabelBenutzerWert = new System.Windows.Forms.Label();
			this.LabelFirmen = new System.Windows.Forms.Label();
			this.ListViewFirmen = new System.Windows.Forms.ListView();
			this.ColumnBezeichnung = new System.Windows.Forms.ColumnHeader();
			this.ColumnTabellenPräfix = new System.Windows.Forms.ColumnHeader();
			this.PanelDatenbank.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelDatenbank
			// 
			this.PanelDatenbank.Controls.Add(this.LabelDatenbank);
			this.PanelDatenbank.Controls.Add(this.LabelDatenbankWert);
			this.PanelDatenbank.Controls.Add(this.LabelServer);
			this.PanelDatenbank.Controls.Add(this.LabelServerWert);
			this.PanelDatenbank.Controls.Add(this.LabelVersion);
			this.PanelDatenbank.Controls.Add(this.LabelVersionWert);
			this.PanelDatenbank.Controls.Add(this.LabelBenutzer);
			this.PanelDatenbank.Controls.Add(this.LabelBenutzerWert);
			this.PanelDatenbank.Controls.Add(this.LabelFirmen);
			this.PanelDatenbank.Dock = System.Windows.Forms.DockStyle.Top;
			this.PanelDatenbank.Location = new System.Drawing.Point(0, 0);
			this.PanelDatenbank.Name = "PanelDatenbank";
			this.PanelDatenbank.Size = new System.Drawing.Size(800, 144);
			this.PanelDatenbank.TabIndex = 0;
			// 
			// LabelDatenbank
			// 
			this.LabelDatenbank.Location = new System.Drawing.Point(16, 16);
			this.LabelDatenbank.Name = "LabelDatenbank";
			this.LabelDatenbank.Size = new System.Drawing.Size(120, 23);
			this.LabelDatenbank.TabIndex = 0;
			this.LabelDatenbank.Text = "Datenbank";
			// 
			// LabelDatenbankWert
			// 
			this.LabelDatenbankWert.Location = new System.Drawing.Point(144, 16);
			this.LabelDatenbankWert.Name = "LabelDatenbankWert";
			this.LabelDatenbankWert.Size = new System.Drawing.Size(400, 23);
			this.LabelDatenbankWert.TabIndex = 1;
			// 
			// LabelServer
			// 
			this.LabelServer.Location = new System.Drawing.Point(16, 40);
			this.LabelServer.Name = "LabelServer";
			this.LabelServer.Size = new System.Drawing.Size(120, 23);
			this.LabelServer.TabIndex = 2;
			this.LabelServer.Text = "Server";
			// 
			// LabelServerWert
			// 
			this.LabelServerWert.Location = new System.Drawing.Point(144, 40);
			this.LabelServerWert.Name = "LabelServerWert";
			this.LabelServerWert.Size = new System.Drawing.Size(400, 23);
			this.LabelServerWert.TabIndex = 3;
			// 
			// LabelVersion
			// 
			this.LabelVersion.Location = new System.Drawing.Point(16, 64);
			this.LabelVersion.Name = "LabelVersion";
			this.LabelVersion.Size = new System.Drawing.Size(120, 23);
			this.LabelVersion.TabIndex = 4;
			this.LabelVersion.Text = "Version";
			// 
			// LabelVersionWert
			// 
			this.LabelVersionWert.Location = new System.Drawing.Point(144, 64);
			this.LabelVersionWert.Name = "LabelVersionWert";
			this.LabelVersionWert.Size = new System.Drawing.Size(400, 23);
			this.LabelVersionWert.TabIndex = 5;
			// 
			// LabelBenutzer
			// 
			this.LabelBenutzer.Location = new System.Drawing.Point(16, 88);
			this.LabelBenutzer.Name = "LabelBenutzer";
			this.LabelBenutzer.Size = new System.Drawing.Size(120, 23);
			this.LabelBenutzer.TabIndex = 6;
			this.LabelBenutzer.Text = "Anzahl Benutzer";
			// 
			// LabelBenutzerWert
			// 
			this.LabelBenutzerWert.Location = new System.Drawing.Point(144, 88);
			this.LabelBenutzerWert.Name = "LabelBenutzerWert";
			this.LabelBenutzerWert.Size = new System.Drawing.Size(400, 23);
			this.LabelBenutzerWert.TabIndex = 7;
			// 
			// LabelFirmen
			// 
			this.LabelFirmen.Location = new System.Drawing.Point(16, 120);
			this.LabelFirmen.Name = "LabelFirmen";
			this.LabelFirmen.Size = new System.Drawing.Size(120, 23);
			this.LabelFirmen.TabIndex = 8;
			this.LabelFirmen.Text = "Firmen";
			// 
			// ListViewFirmen
			// 
			this.ListViewFirmen.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.ColumnBezeichnung,
				this.ColumnTabellenPräfix});
			this.ListViewFirmen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ListViewFirmen.FullRowSelect = true;
			this.ListViewFirmen.GridLines = true;
			this.ListViewFirmen.HideSelection = false;
			this.ListViewFirmen.Location = new System.Drawing.Point(0, 144);
			this.ListViewFirmen.MultiSelect = false;
			this.ListViewFirmen.Name = "ListViewFirmen";
			this.ListViewFirmen.Size = new System.Drawing.Size(800, 456);
			this.ListViewFirmen.TabIndex = 1;
			this.ListViewFirmen.View = System.Windows.Forms.View.Details;
			// 
			// ColumnBezeichnung
			// 
			this.ColumnBezeichnung.Text = "Bezeichnung";
			this.ColumnBezeichnung.Width = 400;
			// 
			// ColumnTabellenPräfix
			// 
			this.ColumnTabellenPräfix.Text = "Tabellenpräfix";
			this.ColumnTabellenPräfix.Width = 150;
			// 
			// UebersichtControl
			// 
			this.Controls.Add(this.ListViewFirmen);
			this.Controls.Add(this.PanelDatenbank);
			this.HeaderText = "Übersicht";
			this.Name = "UebersichtControl";
			this.Size = new System.Drawing.Size(800, 600);
			this.PanelDatenbank.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public override void InitViewLists()
		{
			UpdateView();
		}

		public override void UpdateView()
		{
			LabelDatenbankWert.Text = _Database.Name;
			// The server name comes from the connection's info, not from MasterDaten.
			LabelServerWert.Text = _Database.ServerConnection.Info.Server;
			LabelVersionWert.Text = _MasterDaten.Version.ToString();
			// The user count is the length of the Benutzer array.
			LabelBenutzerWert.Text = _MasterDaten.Benutzer.Length.ToString();

			// The list is cleared first so that repeated calls don't duplicate rows. Each company
			// row has two columns, Bezeichnung and TabellenPräfix, in the order of the column
			// headers.
			ListViewFirmen.Items.Clear();
			foreach(FirmaItemView Firma in _MasterDaten.Firmen)
				ListViewFirmen.Items.Add(new ListViewItem(new string[] { Firma.Bezeichnung, Firma.TabellenPräfix }));
		}
	}
}
