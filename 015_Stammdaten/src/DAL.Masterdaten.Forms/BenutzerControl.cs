/*
 * A master-data page that lists the users from MasterDaten and lets the user add one, change a
 * password, or delete one. Each write runs one parameterized statement through Ausführen.
 * Ausführen then clears MasterDaten and rebuilds the list. The button handlers read the text
 * boxes, call the public methods, and show any exception message in a warning box.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DBAL.SQL.Client;

namespace DAL.Masterdaten.Forms
{
	/// <summary>
	/// Die Benutzer des Programms: anlegen (Name und Passwort), Passwort ändern, löschen
	/// (nicht den Administrator). Das Passwort steht, wie der LoginDialog es vergleicht, im Klartext
	/// in der Tabelle Benutzer.
	/// </summary>
	public class BenutzerControl : DAL.Common.Forms.ControlBaseMasterDaten
	{
		private System.Windows.Forms.ListBox ListBoxBenutzer;
		private System.Windows.Forms.Panel PanelBenutzer;
		private System.Windows.Forms.GroupBox GroupBoxNeu;
		private System.Windows.Forms.Label LabelBenutzername;
		private System.Windows.Forms.TextBox TextBoxBenutzername;
		private System.Windows.Forms.Label LabelPasswort;
		private System.Windows.Forms.TextBox TextBoxPasswort;
		private System.Windows.Forms.Button ButtonHinzufügen;
		private System.Windows.Forms.GroupBox GroupBoxAusgewählt;
		private System.Windows.Forms.Label LabelNeuesPasswort;
		private System.Windows.Forms.TextBox TextBoxNeuesPasswort;
		private System.Windows.Forms.Button ButtonPasswortÄndern;
		private System.Windows.Forms.Button ButtonLöschen;

		public BenutzerControl(MasterDaten MasterDaten) : base(MasterDaten)
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary>
		/// Layout: a 250-pixel list docked left and a panel filling the rest. Only the three
		/// buttons get click handlers.
		/// </summary>
		private void InitializeComponent()
		{
			this.ListBoxBenutzer = new System.Windows.Forms.ListBox();
			this.PanelBenutzer = new System.Windows.Forms.Panel();
			this.GroupBoxNeu = new System.Windows.Forms.GroupBox();
			this.LabelBenutzername = new System.Windows.Forms.Label();
			this.TextBoxBenutzername = new System.Windows.Forms.TextBox();
			this.LabelPasswort = new System.Windows.Forms.Label();
			this.TextBoxPasswort = new System.Windows.Forms.TextBox();
			this.ButtonHinzufügen = new System.Windows.Forms.Button();
			this.GroupBoxAusgewählt = new System.Windows.Forms.GroupBox();
			this.LabelNeuesPasswort = new System.Windows.Forms.Label();
			this.TextBoxNeuesPasswort = new System.Windows.Forms.TextBox();
			this.ButtonPasswortÄndern = new System.Windows.Forms.Button();
			this.ButtonLöschen = new System.Windows.Forms.Button();
			this.PanelBenutzer.SuspendLayout();
			this.GroupBoxNeu.SuspendLayout();
			this.GroupBoxAusgewählt.SuspendLayout();
			this.SuspendLayout();
			// 
			// ListBoxBenutzer
			// 
			this.ListBoxBenutzer.Dock = System.Windows.Forms.DockStyle.Left;
			this.ListBoxBenutzer.IntegralHeight = false;
			this.ListBoxBenutzer.Location = new System.Drawing.Point(0, 0);
			this.ListBoxBenutzer.Name = "ListBoxBenutzer";
			this.ListBoxBenutzer.Size = new System.Drawing.Size(250, 600);
			this.ListBoxBenutzer.TabIndex = 0;
			// 
			// PanelBenutzer
			// 
			this.PanelBenutzer.Controls.Add(this.GroupBoxNeu);
			this.PanelBenutzer.Controls.Add(this.GroupBoxAusgewählt);
			this.PanelBenutzer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelBenutzer.Location = new System.Drawing.Point(250, 0);
			this.PanelBenutzer.Name = "PanelBenutzer";
			this.PanelBenutzer.Size = new System.Drawing.Size(550, 600);
			this.PanelBenutzer.TabIndex = 1;
			// 
			// GroupBoxNeu
			// 
			this.GroupBoxNeu.Controls.Add(this.LabelBenutzername);
			this.GroupBoxNeu.Controls.Add(this.TextBoxBenutzername);
			this.GroupBoxNeu.Controls.Add(this.LabelPasswort);
			this.GroupBoxNeu.Controls.Add(this.TextBoxPasswort);
			this.GroupBoxNeu.Controls.Add(this.ButtonHinzufügen);
			this.GroupBoxNeu.Location = new System.Drawing.Point(16, 8);
			this.GroupBoxNeu.Name = "GroupBoxNeu";
			this.GroupBoxNeu.Size = new System.Drawing.Size(420, 120);
			this.GroupBoxNeu.TabIndex = 0;
			this.GroupBoxNeu.TabStop = false;
			this.GroupBoxNeu.Text = "Neuer Benutzer";
			// 
			// LabelBenutzername
			// 
			this.LabelBenutzername.Location = new System.Drawing.Point(16, 27);
			this.LabelBenutzername.Name = "LabelBenutzername";
			this.LabelBenutzername.Size = new System.Drawing.Size(112, 23);
			this.LabelBenutzername.TabIndex = 0;
			this.LabelBenutzername.Text = "Benutzername";
			// 
			// TextBoxBenutzername
			// 
			this.TextBoxBenutzername.Location = new System.Drawing.Point(136, 24);
			this.TextBoxBenutzername.MaxLength = 50;
			this.TextBoxBenutzername.Name = "TextBoxBenutzername";
			this.TextBoxBenutzername.Size = new System.Drawing.Size(260, 20);
			this.TextBoxBenutzername.TabIndex = 1;
			// 
			// LabelPasswort
			// 
			this.LabelPasswort.Location = new System.Drawing.Point(16, 55);
			this.LabelPasswort.Name = "LabelPasswort";
			this.LabelPasswort.Size = new System.Drawing.Size(112, 23);
			this.LabelPasswort.TabIndex = 2;
			this.LabelPasswort.Text = "Passwort";
			// 
			// TextBoxPasswort
			// 
			this.TextBoxPasswort.Location = new System.Drawing.Point(136, 52);
			this.TextBoxPasswort.MaxLength = 50;
			this.TextBoxPasswort.Name = "TextBoxPasswort";
			this.TextBoxPasswort.PasswordChar = '*';
			this.TextBoxPasswort.Size = new System.Drawing.Size(260, 20);
			this.TextBoxPasswort.TabIndex = 3;
			// 
			// ButtonHinzufügen
			// 
			this.ButtonHinzufügen.Location = new System.Drawing.Point(136, 84);
			this.ButtonHinzufügen.Name = "ButtonHinzufügen";
			this.ButtonHinzufügen.Size = new System.Drawing.Size(120, 24);
			this.ButtonHinzufügen.TabIndex = 4;
			this.ButtonHinzufügen.Text = "Hinzufügen";
			this.ButtonHinzufügen.Click += new System.EventHandler(this.ButtonHinzufügen_Click);
			// 
			// GroupBoxAusgewählt
			// 
			this.GroupBoxAusgewählt.Controls.Add(this.LabelNeuesPasswort);
			this.GroupBoxAusgewählt.Controls.Add(this.TextBoxNeuesPasswort);
			this.GroupBoxAusgewählt.Controls.Add(this.ButtonPasswortÄndern);
			this.GroupBoxAusgewählt.Controls.Add(this.ButtonLöschen);
			this.GroupBoxAusgewählt.Location = new System.Drawing.Point(16, 144);
			this.GroupBoxAusgewählt.Name = "GroupBoxAusgewählt";
			this.GroupBoxAusgewählt.Size = new System.Drawing.Size(420, 92);
			this.GroupBoxAusgewählt.TabIndex = 1;
			this.GroupBoxAusgewählt.TabStop = false;
			this.GroupBoxAusgewählt.Text = "Ausgewählter Benutzer";
			// 
			// LabelNeuesPasswort
			// 
			this.LabelNeuesPasswort.Location = new System.Drawing.Point(16, 27);
			this.LabelNeuesPasswort.Name = "LabelNeuesPasswort";
			this.LabelNeuesPasswort.Size = new System.Drawing.Size(112, 23);
			this.LabelNeuesPasswort.TabIndex = 0;
			this.LabelNeuesPasswort.Text = "Neues Passwort";
			// 
			// TextBoxNeuesPasswort
			// 
			this.TextBoxNeuesPasswort.Location = new System.Drawing.Point(136, 24);
			this.TextBoxNeuesPasswort.MaxLength = 50;
			this.TextBoxNeuesPasswort.Name = "TextBoxNeuesPasswort";
			this.TextBoxNeuesPasswort.PasswordChar = '*';
			this.TextBoxNeuesPasswort.Size = new System.Drawing.Size(260, 20);
			this.TextBoxNeuesPasswort.TabIndex = 1;
			// 
			// ButtonPasswortÄndern
			// 
			this.ButtonPasswortÄndern.Location = new System.Drawing.Point(136, 56);
			this.ButtonPasswortÄndern.Name = "ButtonPasswortÄndern";
			this.ButtonPasswortÄndern.Size = new System.Drawing.Size(120, 24);
			this.ButtonPasswortÄndern.TabIndex = 2;
			this.ButtonPasswortÄndern.Text = "Passwort ändern";
			this.ButtonPasswortÄndern.Click += new System.EventHandler(this.ButtonPasswortÄndern_Click);
			// 
			// ButtonLöschen
			// 
			this.ButtonLöschen.Location = new System.Drawing.Point(276, 56);
			this.ButtonLöschen.Name = "ButtonLöschen";
			this.ButtonLöschen.Size = new System.Drawing.Size(120, 24);
			this.ButtonLöschen.TabIndex = 3;
			this.ButtonLöschen.Text = "Benutzer löschen";
			this.ButtonLöschen.Click += new System.EventHandler(this.ButtonLöschen_Click);
			// 
			// BenutzerControl
			// 
			this.Controls.Add(this.PanelBenutzer);
			this.Controls.Add(this.ListBoxBenutzer);
			this.HeaderText = "Benutzer";
			this.Name = "BenutzerControl";
			this.Size = new System.Drawing.Size(800, 600);
			this.GroupBoxNeu.ResumeLayout(false);
			this.GroupBoxNeu.PerformLayout();
			this.GroupBoxAusgewählt.ResumeLayout(false);
			this.GroupBoxAusgewählt.PerformLayout();
			this.PanelBenutzer.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public override void InitViewLists()
		{
			// Nothing else to prepare; the page just fills its list.
			UpdateView();
		}

		public override void UpdateView()
		{
			// Rebuilt from scratch each time, so after every write the selection jumps back to the
			// first user.
			ListBoxBenutzer.Items.Clear();
			foreach(BenutzerItemView Benutzer in _MasterDaten.Benutzer)
				ListBoxBenutzer.Items.Add(Benutzer);
			if(ListBoxBenutzer.Items.Count > 0)
				ListBoxBenutzer.SelectedIndex = 0;
		}

		#region Schreiben
		private int Ausführen(string Sql, string[] Namen, object[] Werte)
		{
			// Names and values are paired by index. A shorter Werte array throws, and extra values
			// are ignored.
			IDbCommand cmd = _MasterDaten.Database.ServerConnection.CreateCommand();
			cmd.CommandText = Sql;
			for(int i = 0; i < Namen.Length; i++)
				cmd.Parameters.Add(new SqlParameter(Namen[i], Werte[i]));
			// Returns the affected row count, which none of the callers here use.
			int n = cmd.ExecuteNonQuery();

			// Clear runs before UpdateView, so the list is built from MasterDaten after the write
			// instead of from what it held before.
			_MasterDaten.Clear();
			UpdateView();
			return n;
		}

		/// <summary>
		/// Legt einen Benutzer mit Namen und Passwort in der Tabelle Benutzer an.
		/// </summary>
		public void BenutzerHinzufügen(string Benutzername, string Passwort)
		{
			// The name is checked and stored trimmed; the password is not checked, so an empty
			// password is accepted.
			if(Benutzername == null || Benutzername.Trim() == "")
				throw new Exception("Bitte einen Benutzernamen eingeben.");

			Ausführen("INSERT INTO [Benutzer] ([ID], [Benutzername], [Passwort]) VALUES (@ID, @Benutzername, @Passwort)",
				new string[] { "@ID", "@Benutzername", "@Passwort" },
				new object[] { Guid.NewGuid(), Benutzername.Trim(), Passwort });
		}

		/// <summary>
		/// Setzt das Passwort des Benutzers.
		/// </summary>
		public void PasswortÄndern(BenutzerItemView Benutzer, string Passwort)
		{
			// Expects a non-null user; the button handler returns early when nothing is selected.
			Ausführen("UPDATE [Benutzer] SET [Passwort] = @Passwort WHERE [ID] = @ID",
				new string[] { "@Passwort", "@ID" },
				new object[] { Passwort, Benutzer.ID });
		}

		/// <summary>
		/// Löscht den Benutzer; der Administrator kann nicht gelöscht werden.
		/// </summary>
		public void BenutzerLöschen(BenutzerItemView Benutzer)
		{
			// The comparison is ordinal and case-sensitive, so only the exact name Administrator
			// is refused.
			if(Benutzer.Benutzername == "Administrator")
				throw new Exception("Der Benutzer Administrator kann nicht gelöscht werden.");

			Ausführen("DELETE FROM [Benutzer] WHERE [ID] = @ID",
				new string[] { "@ID" },
				new object[] { Benutzer.ID });
		}
		#endregion

		#region Schaltflächen
		private void ButtonHinzufügen_Click(object sender, EventArgs e)
		{
			try
			{
				// The fields are cleared only after a successful insert, so after an error the
				// input stays for correction.
				BenutzerHinzufügen(TextBoxBenutzername.Text, TextBoxPasswort.Text);
				TextBoxBenutzername.Text = "";
				TextBoxPasswort.Text = "";
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void ButtonPasswortÄndern_Click(object sender, EventArgs e)
		{
			// The as cast gives null when nothing is selected, and the click is then ignored.
			BenutzerItemView Benutzer = ListBoxBenutzer.SelectedItem as BenutzerItemView;
			if(Benutzer == null)
				return;
			try
			{
				PasswortÄndern(Benutzer, TextBoxNeuesPasswort.Text);
				TextBoxNeuesPasswort.Text = "";
				MessageBox.Show("Das Passwort von " + Benutzer.Benutzername + " wurde geändert.", "Benutzer");
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		private void ButtonLöschen_Click(object sender, EventArgs e)
		{
			BenutzerItemView Benutzer = ListBoxBenutzer.SelectedItem as BenutzerItemView;
			if(Benutzer == null)
				return;
			// Anything but Yes cancels the delete before it reaches the database.
			if(MessageBox.Show("Soll der Benutzer " + Benutzer.Benutzername + " gelöscht werden?", "Benutzer löschen",
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
				return;
			try
			{
				BenutzerLöschen(Benutzer);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion
	}
}
