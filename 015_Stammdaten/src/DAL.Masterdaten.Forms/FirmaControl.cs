/*
 * Lists the companies stored in MasterDaten and lets the user rename the selected one. UpdateView
 * fills the list box and FirmaAnzeigen copies the selected company into the fields. Saving writes
 * the name straight to the Firmen table, clears MasterDaten and rebuilds the view. The table
 * prefix and table names are only shown.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DBAL.SQL.Client;

namespace DAL.Masterdaten.Forms
{
	/// <summary>
	/// Die Firmen der Datenbank: Liste und Bezeichnung der ausgewählten Firma ändern.
	/// Die Namen ihrer Tabellen bleiben, wie sie sind.
	/// </summary>
	public class FirmaControl : DAL.Common.Forms.ControlBaseMasterDaten
	{
		private System.Windows.Forms.ListBox ListBoxFirmen;
		private System.Windows.Forms.Panel PanelFirma;
		private System.Windows.Forms.Label LabelBezeichnung;
		private System.Windows.Forms.TextBox TextBoxBezeichnung;
		private System.Windows.Forms.Label LabelTabellenPräfix;
		private System.Windows.Forms.Label LabelTabellenPräfixWert;
		private System.Windows.Forms.Label LabelTabellen;
		private System.Windows.Forms.Label LabelTabellenWert;
		private System.Windows.Forms.Button ButtonSpeichern;

		public FirmaControl(MasterDaten MasterDaten, BenutzerItemView BenutzerItemView) : base(MasterDaten)
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.ListBoxFirmen = new System.Windows.Forms.ListBox();
			this.PanelFirma = new System.Windows.Forms.Panel();
			this.LabelBezeichnung = new System.Windows.Forms.Label();
			this.TextBoxBezeichnung = new System.Windows.Forms.TextBox();
			this.LabelTabellenPräfix = new System.Windows.Forms.Label();
			this.LabelTabellenPräfixWert = new System.Windows.Forms.Label();
			this.LabelTabellen = new System.Windows.Forms.Label();
			this.LabelTabellenWert = new System.Windows.Forms.Label();
			this.ButtonSpeichern = new System.Windows.Forms.Button();
			this.PanelFirma.SuspendLayout();
			this.SuspendLayout();
			// 
			// ListBoxFirmen
			// 
			this.ListBoxFirmen.Dock = System.Windows.Forms.DockStyle.Left;
			this.ListBoxFirmen.IntegralHeight = false;
			this.ListBoxFirmen.Location = new System.Drawing.Point(0, 0);
			this.ListBoxFirmen.Name = "ListBoxFirmen";
			this.ListBoxFirmen.Size = new System.Drawing.Size(250, 600);
			this.ListBoxFirmen.TabIndex = 0;
			this.ListBoxFirmen.SelectedIndexChanged += new System.EventHandler(this.ListBoxFirmen_SelectedIndexChanged);
			// 
			// PanelFirma
			// 
			this.PanelFirma.Controls.Add(this.LabelBezeichnung);
			this.PanelFirma.Controls.Add(this.TextBoxBezeichnung);
			this.PanelFirma.Controls.Add(this.LabelTabellenPräfix);
			this.PanelFirma.Controls.Add(this.LabelTabellenPräfixWert);
			this.PanelFirma.Controls.Add(this.LabelTabellen);
			this.PanelFirma.Controls.Add(this.LabelTabellenWert);
			this.PanelFirma.Controls.Add(this.ButtonSpeichern);
			this.PanelFirma.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelFirma.Location = new System.Drawing.Point(250, 0);
			this.PanelFirma.Name = "PanelFirma";
			this.PanelFirma.Size = new System.Drawing.Size(550, 600);
			this.PanelFirma.TabIndex = 1;
			// 
			// LabelBezeichnung
			// 
			this.LabelBezeichnung.Location = new System.Drawing.Point(16, 19);
			this.LabelBezeichnung.Name = "LabelBezeichnung";
			this.LabelBezeichnung.Size = new System.Drawing.Size(120, 23);
			this.LabelBezeichnung.TabIndex = 0;
			this.LabelBezeichnung.Text = "Bezeichnung";
			// 
			// TextBoxBezeichnung
			// 
			this.TextBoxBezeichnung.Location = new System.Drawing.Point(144, 16);
			this.TextBoxBezeichnung.MaxLength = 50;
			this.TextBoxBezeichnung.Name = "TextBoxBezeichnung";
			this.TextBoxBezeichnung.Size = new System.Drawing.Size(300, 20);
			this.TextBoxBezeichnung.TabIndex = 1;
			// 
			// LabelTabellenPräfix
			// 
			this.LabelTabellenPräfix.Location = new System.Drawing.Point(16, 48);
			this.LabelTabellenPräfix.Name = "LabelTabellenPräfix";
			this.LabelTabellenPräfix.Size = new System.Drawing.Size(120, 23);
			this.LabelTabellenPräfix.TabIndex = 2;
			this.LabelTabellenPräfix.Text = "Tabellenpräfix";
			// 
			// LabelTabellenPräfixWert
			// 
			this.LabelTabellenPräfixWert.Location = new System.Drawing.Point(144, 48);
			this.LabelTabellenPräfixWert.Name = "LabelTabellenPräfixWert";
			this.LabelTabellenPräfixWert.Size = new System.Drawing.Size(300, 23);
			this.LabelTabellenPräfixWert.TabIndex = 3;
			// 
			// LabelTabellen
			// 
			this.LabelTabellen.Location = new System.Drawing.Point(16, 72);
			this.LabelTabellen.Name = "LabelTabellen";
			this.LabelTabellen.Size = new System.Drawing.Size(120, 23);
			this.LabelTabellen.TabIndex = 4;
			this.LabelTabellen.Text = "Tabellen";
			// 
			// LabelTabellenWert
			// 
			this.LabelTabellenWert.Location = new System.Drawing.Point(144, 72);
			this.LabelTabellenWert.Name = "LabelTabellenWert";
			this.LabelTabellenWert.Size = new System.Drawing.Size(300, 64);
			this.LabelTabellenWert.TabIndex = 5;
			// 
			// ButtonSpeichern
			// 
			this.ButtonSpeichern.Location = new System.Drawing.Point(144, 144);
			this.ButtonSpeichern.Name = "ButtonSpeichern";
			this.ButtonSpeichern.Size = new System.Drawing.Size(120, 24);
			this.ButtonSpeichern.TabIndex = 6;
			this.ButtonSpeichern.Text = "Speichern";
			this.ButtonSpeichern.Click += new System.EventHandler(this.ButtonSpeichern_Click);
			// 
			// FirmaControl
			// 
			this.Controls.Add(this.PanelFirma);
			this.Controls.Add(this.ListBoxFirmen);
			this.HeaderText = "Firmen";
			this.Name = "FirmaControl";
			this.Size = new System.Drawing.Size(800, 600);
			this.PanelFirma.ResumeLayout(false);
			this.PanelFirma.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public override void InitViewLists()
		{
			UpdateView();
		}

		public override void UpdateView()
		{
			// The selection is kept by ID, not by reference, because the items can be new objects
			// after MasterDaten is cleared. For example, if ID 2 was selected, ID 2 is selected
			// again after the refill; if ID 2 is gone, the first company is selected.
			FirmaItemView Ausgewählt = ListBoxFirmen.SelectedItem as FirmaItemView;

			ListBoxFirmen.Items.Clear();
			foreach(FirmaItemView Firma in _MasterDaten.Firmen)
			{
				ListBoxFirmen.Items.Add(Firma);
				if(Ausgewählt != null && Firma.ID == Ausgewählt.ID)
					ListBoxFirmen.SelectedItem = Firma;
			}
			if(ListBoxFirmen.SelectedIndex == -1 && ListBoxFirmen.Items.Count > 0)
				ListBoxFirmen.SelectedIndex = 0;
			// Called directly so the fields match the selection even when no selection event
			// fires, for example when the list was empty and stays empty.
			FirmaAnzeigen();
		}

		private void FirmaAnzeigen()
		{
			FirmaItemView Firma = ListBoxFirmen.SelectedItem as FirmaItemView;
			if(Firma == null)
			{
				TextBoxBezeichnung.Text = "";
				LabelTabellenPräfixWert.Text = "";
				LabelTabellenWert.Text = "";
				return;
			}
			TextBoxBezeichnung.Text = Firma.Bezeichnung;
			LabelTabellenPräfixWert.Text = Firma.TabellenPräfix;
			// Each of the four table names gets its own line of the multi-line label.
			LabelTabellenWert.Text = Firma.Adresstabelle + "\n" + Firma.Artikeltabelle + "\n" +
				Firma.Konstantentabelle + "\n" + Firma.Textbausteintabelle;
		}

		/// <summary>
		/// Speichert die Bezeichnung der Firma in der Tabelle Firmen; die Firmen werden danach neu gelesen.
		/// </summary>
		public void Speichern(FirmaItemView Firma, string Bezeichnung)
		{
			IDbCommand cmd = _MasterDaten.Database.ServerConnection.CreateCommand();
			cmd.CommandText = "UPDATE [Firmen] SET [Bezeichnung] = @Bezeichnung WHERE [ID] = @ID";
			cmd.Parameters.Add(new SqlParameter("@Bezeichnung", Bezeichnung));
			cmd.Parameters.Add(new SqlParameter("@ID", Firma.ID));
			cmd.ExecuteNonQuery();

			// This runs only after the UPDATE succeeds, so the company is read again with its new
			// name. UpdateView then keeps the same company selected.
			_MasterDaten.Clear();
			UpdateView();
		}

		private void ListBoxFirmen_SelectedIndexChanged(object sender, EventArgs e)
		{
			FirmaAnzeigen();
		}

		private void ButtonSpeichern_Click(object sender, EventArgs e)
		{
			// Without a selection the click does nothing. If saving fails, the error is shown, the
			// list is not refreshed, and the typed name stays in the text box.
			FirmaItemView Firma = ListBoxFirmen.SelectedItem as FirmaItemView;
			if(Firma == null)
				return;
			try
			{
				Speichern(Firma, TextBoxBezeichnung.Text);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Fehler beim Speichern", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
