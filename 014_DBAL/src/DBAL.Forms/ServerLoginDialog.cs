/*
 * Asks for server, user name and password, prefilled from the ServerConnectionInfo passed in.
 * OnLoad focuses the first empty field. OK replaces the held info with a new one built from the
 * inputs and records OK. Abbrechen leaves both the passed info and the Cancel default in place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DBAL.Forms
{
	/// <summary>
	/// Anmeldung am Datenbankserver: Server, Benutzername und Passwort.
	/// </summary>
	public class ServerLoginDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label LabelServer;
		private System.Windows.Forms.TextBox TextBoxServer;
		private System.Windows.Forms.Label LabelBenutzername;
		private System.Windows.Forms.TextBox TextBoxBenutzername;
		private System.Windows.Forms.Label LabelPasswort;
		private System.Windows.Forms.TextBox TextBoxPasswort;
		private System.Windows.Forms.Button ButtonOK;
		private System.Windows.Forms.Button ButtonAbbrechen;

		private ServerConnectionInfo _Info;
		/// <summary>
		/// Stays Cancel unless ButtonOK_Click runs, so closing with Abbrechen, Escape or the
		/// window's close box reports Cancel.
		/// </summary>
		private DBLoginResult _DBLoginResult = DBLoginResult.Cancel;

		public ServerLoginDialog(ServerConnectionInfo Info)
		{
			InitializeComponent();

			_Info = Info;
			// Info must not be null here; its LoginInfo may be, which leaves the name and password
			// fields empty.
			TextBoxServer.Text = Info.Server;
			if(Info.LoginInfo != null)
			{
				TextBoxBenutzername.Text = Info.LoginInfo.LoginName;
				TextBoxPasswort.Text = Info.LoginInfo.Password;
			}
		}

		#region Eigenschaften
		/// <summary>
		/// Die eingegebene Verbindung (nach OK), sonst die übergebene.
		/// </summary>
		public ServerConnectionInfo Info
		{
			get { return _Info; }
		}

		public DBLoginResult DBLoginResult
		{
			get { return _DBLoginResult; }
		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			Activate();
			if(TextBoxServer.Text.Length == 0)
				TextBoxServer.Select();
			else if(TextBoxBenutzername.Text.Length == 0)
				TextBoxBenutzername.Select();
			else
				TextBoxPasswort.Select();
		}

		private void InitializeComponent()
		{
			this.LabelServer = new System.Windows.Forms.Label();
			this.TextBoxServer = new System.Windows.Forms.TextBox();
			this.LabelBenutzername = new System.Windows.Forms.Label();
			this.TextBoxBenutzername = new System.Windows.Forms.TextBox();
			this.LabelPasswort = new System.Windows.Forms.Label();
			this.TextBoxPasswort = new System.Windows.Forms.TextBox();
			this.ButtonOK = new System.Windows.Forms.Button();
			this.ButtonAbbrechen = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// LabelServer
			// 
			this.LabelServer.Location = new System.Drawing.Point(17, 20);
			this.LabelServer.Name = "LabelServer";
			this.LabelServer.Size = new System.Drawing.Size(106, 20);
			this.LabelServer.TabIndex = 0;
			this.LabelServer.Text = "Server";
			// 
			// TextBoxServer
			// 
			this.TextBoxServer.Location = new System.Drawing.Point(128, 17);
			this.TextBoxServer.Name = "TextBoxServer";
			this.TextBoxServer.Size = new System.Drawing.Size(204, 20);
			this.TextBoxServer.TabIndex = 1;
			// 
			// LabelBenutzername
			// 
			this.LabelBenutzername.Location = new System.Drawing.Point(17, 50);
			this.LabelBenutzername.Name = "LabelBenutzername";
			this.LabelBenutzername.Size = new System.Drawing.Size(106, 20);
			this.LabelBenutzername.TabIndex = 2;
			this.LabelBenutzername.Text = "Benutzername";
			// 
			// TextBoxBenutzername
			// 
			this.TextBoxBenutzername.Location = new System.Drawing.Point(128, 47);
			this.TextBoxBenutzername.Name = "TextBoxBenutzername";
			this.TextBoxBenutzername.Size = new System.Drawing.Size(204, 20);
			this.TextBoxBenutzername.TabIndex = 3;
			// 
			// LabelPasswort
			// 
			this.LabelPasswort.Location = new System.Drawing.Point(17, 80);
			this.LabelPasswort.Name = "LabelPasswort";
			this.LabelPasswort.Size = new System.Drawing.Size(106, 20);
			this.LabelPasswort.TabIndex = 4;
			this.LabelPasswort.Text = "Passwort";
			// 
			// TextBoxPasswort
			// 
			this.TextBoxPasswort.Location = new System.Drawing.Point(128, 77);
			this.TextBoxPasswort.Name = "TextBoxPasswort";
			this.TextBoxPasswort.PasswordChar = '*';
			this.TextBoxPasswort.Size = new System.Drawing.Size(204, 20);
			this.TextBoxPasswort.TabIndex = 5;
			// 
			// ButtonOK
			// 
			this.ButtonOK.Location = new System.Drawing.Point(176, 115);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 6;
			this.ButtonOK.Text = "OK";
			this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
			// 
			// ButtonAbbrechen
			// 
			this.ButtonAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.ButtonAbbrechen.Location = new System.Drawing.Point(257, 115);
			this.ButtonAbbrechen.Name = "ButtonAbbrechen";
			this.ButtonAbbrechen.Size = new System.Drawing.Size(75, 23);
			this.ButtonAbbrechen.TabIndex = 7;
			this.ButtonAbbrechen.Text = "Abbrechen";
			// 
			// ServerLoginDialog
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.CancelButton = this.ButtonAbbrechen;
			this.ClientSize = new System.Drawing.Size(349, 153);
			this.Controls.Add(this.ButtonAbbrechen);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.TextBoxPasswort);
			this.Controls.Add(this.LabelPasswort);
			this.Controls.Add(this.TextBoxBenutzername);
			this.Controls.Add(this.LabelBenutzername);
			this.Controls.Add(this.TextBoxServer);
			this.Controls.Add(this.LabelServer);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ServerLoginDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Anmeldung am Datenbankserver";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void ButtonOK_Click(object sender, System.EventArgs e)
		{
			ServerConnectionInfo Eingabe = new ServerConnectionInfo(TextBoxServer.Text,
				new UserInfo(TextBoxBenutzername.Text, TextBoxPasswort.Text));
			// The database has no input field, so it is carried over from the info the dialog was
			// opened with.
			Eingabe.Database = _Info.Database;

			_Info = Eingabe;
			_DBLoginResult = DBLoginResult.OK;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
