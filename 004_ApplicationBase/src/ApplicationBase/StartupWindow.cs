/*
 * Shows a borderless, topmost, screen-centered window without a taskbar entry. The constructor
 * overwrites the designer placeholder texts with the assembly's name and version.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace ApplicationBase
{
	/// <summary>
	/// Startbild des Programms mit Programmname und Version, solange das Programm startet.
	/// </summary>
	public class StartupWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel PanelRahmen;
		private System.Windows.Forms.Label LabelProgramm;
		private System.Windows.Forms.Label LabelVersion;
		private System.Windows.Forms.Label LabelStart;

		public StartupWindow(AssemblyName an)
		{
			InitializeComponent();

			LabelProgramm.Text = an.Name;
			LabelVersion.Text = "Version " + an.Version.ToString(3);
			this.Text = an.Name;
		}

		private void InitializeComponent()
		{
			this.PanelRahmen = new System.Windows.Forms.Panel();
			this.LabelProgramm = new System.Windows.Forms.Label();
			this.LabelVersion = new System.Windows.Forms.Label();
			this.LabelStart = new System.Windows.Forms.Label();
			this.PanelRahmen.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelRahmen
			// 
			this.PanelRahmen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.PanelRahmen.Controls.Add(this.LabelStart);
			this.PanelRahmen.Controls.Add(this.LabelVersion);
			this.PanelRahmen.Controls.Add(this.LabelProgramm);
			this.PanelRahmen.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelRahmen.Location = new System.Drawing.Point(0, 0);
			this.PanelRahmen.Name = "PanelRahmen";
			this.PanelRahmen.Size = new System.Drawing.Size(380, 150);
			this.PanelRahmen.TabIndex = 0;
			// 
			// LabelProgramm
			// 
			this.LabelProgramm.Font = new System.Drawing.Font("Microsoft Sans Serif", 20F, System.Drawing.FontStyle.Bold);
			this.LabelProgramm.Location = new System.Drawing.Point(20, 25);
			this.LabelProgramm.Name = "LabelProgramm";
			this.LabelProgramm.Size = new System.Drawing.Size(338, 40);
			this.LabelProgramm.TabIndex = 0;
			this.LabelProgramm.Text = "GalleLin";
			this.LabelProgramm.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// LabelVersion
			// 
			this.LabelVersion.Location = new System.Drawing.Point(20, 70);
			this.LabelVersion.Name = "LabelVersion";
			this.LabelVersion.Size = new System.Drawing.Size(338, 20);
			this.LabelVersion.TabIndex = 1;
			this.LabelVersion.Text = "Version";
			this.LabelVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// LabelStart
			// 
			this.LabelStart.Location = new System.Drawing.Point(20, 110);
			this.LabelStart.Name = "LabelStart";
			this.LabelStart.Size = new System.Drawing.Size(338, 20);
			this.LabelStart.TabIndex = 2;
			this.LabelStart.Text = "Das Programm wird gestartet...";
			this.LabelStart.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// StartupWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(380, 150);
			this.Controls.Add(this.PanelRahmen);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "StartupWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "StartupWindow";
			this.TopMost = true;
			this.PanelRahmen.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
