/*
 * Login form that lists users and checks the typed password against the list from MasterDaten.
 * Enter, Escape and F7 are handled in ProcessDialogKey: Enter moves from the user box to the
 * password, then logs in. F7 closes with Retry, which the startup loop treats as a request to
 * reconnect. On a match the chosen user sits in BenutzerItemView with result OK; any other close
 * leaves Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using DAL.Masterdaten;

namespace ApplicationBase
{
	/// <summary>
	/// Summary description for LoginDialog.
	/// </summary>
	public class LoginDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.LinkLabel LinkLabelLogin;
		private System.Windows.Forms.ComboBox ComboBoxBenutzer;
		private System.Windows.Forms.TextBox TextBoxPassword;
		private System.Windows.Forms.Label LabelPassword;

		private BenutzerItemView[] _BenutzerList = null;
		public BenutzerItemView BenutzerItemView = null;
		
		public LoginDialog()
		{
			InitializeComponent();
			
			AssemblyName tmp = Assembly.GetEntryAssembly().GetName();
			this.Text = tmp.Name + " Login";
			
			// Cancel is the default, so closing with Escape or the window button reports Cancel.
			DialogResult = DialogResult.Cancel;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			Activate();
			this.Focus();
			ComboBoxBenutzer.Select();
		}


		/// <summary>
		/// The "Administrator" entry is listed only when ShowAdministratorAccount is true; the
		/// first listed user is preselected.
		/// </summary>
		public LoginDialog(BenutzerItemView[] _BenutzerList, bool ShowAdministratorAccount)
			:this()
		{
			this._BenutzerList	=_BenutzerList;
		
			foreach(BenutzerItemView Benutzer in _BenutzerList)
			{
				if(Benutzer.Benutzername != "Administrator" 
				   || ShowAdministratorAccount)
				ComboBoxBenutzer.Items.Add(Benutzer.Benutzername);
			}

			if(ComboBoxBenutzer.Items.Count > 0)
				ComboBoxBenutzer.SelectedIndex = 0;
		}

		/**
		 * 
		 * Dieser Eventhandler ist für die Tastaturbedienung des ComboBoxBenutzer und des 
		 * Editfeldes Passwort zuständig.
		 * Der Mauseventhandler für den Login-Link erledigt den Rest gemeinsam mit der Methode
		 * der Tastaturbedienung
		 * 
		 * 
		 * **/

		protected override bool ProcessDialogKey(Keys keyData)
		{
			bool r = true;

			switch(keyData)
			{
				case Keys.Escape:
					Close();
					break;
				case Keys.Enter:
					if(this.ActiveControl == ComboBoxBenutzer)
						this.SelectNextControl(ComboBoxBenutzer,true,true,true,false);
					else
						LinkLabelLogin_LinkClicked(this, null);
					break;
				case Keys.F7:
					DialogResult = DialogResult.Retry;
					Close();
					break;
				default:
					r = base.ProcessDialogKey (keyData);
					break;
			}

			return r;
		}

		private void InitializeComponent()
		{
			this.LinkLabelLogin = new System.Windows.Forms.LinkLabel();
			this.ComboBoxBenutzer = new System.Windows.Forms.ComboBox();
			this.TextBoxPassword = new System.Windows.Forms.TextBox();
			this.LabelPassword = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// LinkLabelLogin
			// 
			this.LinkLabelLogin.Location = new System.Drawing.Point(290, 102);
			this.LinkLabelLogin.Name = "LinkLabelLogin";
			this.LinkLabelLogin.Size = new System.Drawing.Size(42, 23);
			this.LinkLabelLogin.TabIndex = 3;
			this.LinkLabelLogin.TabStop = true;
			this.LinkLabelLogin.Text = "Login";
			this.LinkLabelLogin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabelLogin_LinkClicked);
			// 
			// ComboBoxBenutzer
			// 
			this.ComboBoxBenutzer.DropDownHeight = 300;
			this.ComboBoxBenutzer.IntegralHeight = false;
			this.ComboBoxBenutzer.Location = new System.Drawing.Point(17, 26);
			this.ComboBoxBenutzer.Name = "ComboBoxBenutzer";
			this.ComboBoxBenutzer.Size = new System.Drawing.Size(315, 21);
			this.ComboBoxBenutzer.TabIndex = 1;
			// 
			// TextBoxPassword
			// 
			this.TextBoxPassword.Location = new System.Drawing.Point(128, 60);
			this.TextBoxPassword.Name = "TextBoxPassword";
			this.TextBoxPassword.PasswordChar = '*';
			this.TextBoxPassword.Size = new System.Drawing.Size(204, 20);
			this.TextBoxPassword.TabIndex = 2;
			// 
			// LabelPassword
			// 
			this.LabelPassword.Location = new System.Drawing.Point(17, 60);
			this.LabelPassword.Name = "LabelPassword";
			this.LabelPassword.Size = new System.Drawing.Size(106, 24);
			this.LabelPassword.TabIndex = 3;
			this.LabelPassword.Text = "Passwort";
			// 
			// LoginDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ClientSize = new System.Drawing.Size(419, 154);
			this.Controls.Add(this.LabelPassword);
			this.Controls.Add(this.TextBoxPassword);
			this.Controls.Add(this.ComboBoxBenutzer);
			this.Controls.Add(this.LinkLabelLogin);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "LoginDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "LoginDialog";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		/// <summary>
		/// The first user whose name matches the box text decides: a matching password sets
		/// BenutzerItemView and OK, a wrong one shows an error and keeps the dialog open. The
		/// comparison is exact text equality against the stored Passwort.
		/// </summary>
		private void LinkLabelLogin_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			foreach(BenutzerItemView Benutzer in _BenutzerList)
			{
				
				if(Benutzer.Benutzername == ComboBoxBenutzer.Text)
				{
					if(TextBoxPassword.Text == Benutzer.Passwort)
					{
						BenutzerItemView = Benutzer;
						DialogResult = DialogResult.OK;
						Close();
					}
					else
						MessageBox.Show(null as IWin32Window,"Falsches Passwort.","Fehler",MessageBoxButtons.OK);
					
					return;
				}
			}

			MessageBox.Show(null as IWin32Window, "Unbekanter Benutzername.","Fehler", MessageBoxButtons.OK);
		}
	}
}
