/*
 * Creates a server-side backup of the given database in a file. The user enters the file path in
 * the text box, and the button passes it to SicherungErstellen. This class uses its own Database
 * reference for the name label and the backup, not the one in MasterDaten.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DBAL;
using DBAL.SQL.Client;

namespace DAL.Masterdaten.Forms
{
	/// <summary>
	/// Sicherung der Datenbank in eine Datei (BACKUP DATABASE auf dem Server).
	/// </summary>
	public class SicherungControl : DAL.Common.Forms.ControlBaseMasterDaten
	{
		private Database _Database;

		private System.Windows.Forms.Panel PanelSicherung;
		private System.Windows.Forms.Label LabelDatenbank;
		private System.Windows.Forms.Label LabelDatenbankWert;
		private System.Windows.Forms.Label LabelDatei;
		private System.Windows.Forms.TextBox TextBoxDatei;
		private System.Windows.Forms.Button ButtonSicherung;

		public SicherungControl(Database Database, MasterDaten MasterDaten) : base(MasterDaten)
		{
			_Database = Database;
			InitializeComponent();
			// The default target is a file in the current user's documents folder. The text box
			// can be edited before the backup is made.
			TextBoxDatei.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "GALLELIN.bak");
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.PanelSicherung = new System.Windows.Forms.Panel();
			this.LabelDatenbank = new System.Windows.Forms.Label();
			this.LabelDatenbankWert = new System.Windows.Forms.Label();
			this.LabelDatei = new System.Windows.Forms.Label();
			this.TextBoxDatei = new System.Windows.Forms.TextBox();
			this.ButtonSicherung = new System.Windows.Forms.Button();
			this.PanelSicherung.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelSicherung
			// 
			this.PanelSicherung.Controls.Add(this.LabelDatenbank);
			this.PanelSicherung.Controls.Add(this.LabelDatenbankWert);
			this.PanelSicherung.Controls.Add(this.LabelDatei);
			this.PanelSicherung.Controls.Add(this.TextBoxDatei);
			this.PanelSicherung.Controls.Add(this.ButtonSicherung);
			this.PanelSicherung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelSicherung.Location = new System.Drawing.Point(0, 0);
			this.PanelSicherung.Name = "PanelSicherung";
			this.PanelSicherung.Size = new System.Drawing.Size(800, 600);
			this.PanelSicherung.TabIndex = 0;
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
			// LabelDatei
			// 
			this.LabelDatei.Location = new System.Drawing.Point(16, 43);
			this.LabelDatei.Name = "LabelDatei";
			this.LabelDatei.Size = new System.Drawing.Size(120, 23);
			this.LabelDatei.TabIndex = 2;
			this.LabelDatei.Text = "Datei";
			// 
			// TextBoxDatei
			// 
			this.TextBoxDatei.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.TextBoxDatei.Location = new System.Drawing.Point(144, 40);
			this.TextBoxDatei.Name = "TextBoxDatei";
			this.TextBoxDatei.Size = new System.Drawing.Size(640, 20);
			this.TextBoxDatei.TabIndex = 3;
			// 
			// ButtonSicherung
			// 
			this.ButtonSicherung.Location = new System.Drawing.Point(144, 72);
			this.ButtonSicherung.Name = "ButtonSicherung";
			this.ButtonSicherung.Size = new System.Drawing.Size(140, 24);
			this.ButtonSicherung.TabIndex = 4;
			this.ButtonSicherung.Text = "Sicherung erstellen";
			this.ButtonSicherung.Click += new System.EventHandler(this.ButtonSicherung_Click);
			// 
			// SicherungControl
			// 
			this.Controls.Add(this.PanelSicherung);
			this.HeaderText = "Datensicherung";
			this.Name = "SicherungControl";
			this.Size = new System.Drawing.Size(800, 600);
			this.PanelSicherung.ResumeLayout(false);
			this.PanelSicherung.PerformLayout();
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
		}

		/// <summary>
		/// Sichert die Datenbank in die Datei (BACKUP DATABASE ... TO DISK).
		/// </summary>
		public void SicherungErstellen(string Datei)
		{
			IDbCommand cmd = _Database.ServerConnection.CreateCommand();
			// BACKUP ... TO DISK is run by the database server, so the path is resolved on the
			// server's file system, not the client's. The file name goes in as a parameter, and
			// the database name is put into the statement text.
			cmd.CommandText = "BACKUP DATABASE [" + _Database.Name + "] TO DISK = @Datei";
			// The timeout is 300 seconds, which allows for large databases; a command's default is
			// 30 seconds.
			cmd.CommandTimeout = 300;
			cmd.Parameters.Add(new SqlParameter("@Datei", Datei));
			cmd.ExecuteNonQuery();
		}

		private void ButtonSicherung_Click(object sender, EventArgs e)
		{
			try
			{
				SicherungErstellen(TextBoxDatei.Text);
				// The confirmation appears only if ExecuteNonQuery returned without throwing. Any
				// error goes to the warning box instead.
				MessageBox.Show("Sicherung erstellt", "Datensicherung", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Fehler bei der Datensicherung", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
