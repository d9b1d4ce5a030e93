/*
 * Shows a fixed, centered dialog with one waiting message, no close box and no taskbar entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ApplicationBase
{
	/// <summary>
	/// Hinweis, solange das Datenbankupdate läuft.
	/// </summary>
	public class WaitUpdate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label LabelHinweis;

		public WaitUpdate()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.LabelHinweis = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// LabelHinweis
			// 
			this.LabelHinweis.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LabelHinweis.Location = new System.Drawing.Point(0, 0);
			this.LabelHinweis.Name = "LabelHinweis";
			this.LabelHinweis.Size = new System.Drawing.Size(340, 70);
			this.LabelHinweis.TabIndex = 0;
			this.LabelHinweis.Text = "Datenbankupdate wird durchgeführt, bitte warten...";
			this.LabelHinweis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// WaitUpdate
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(340, 70);
			this.ControlBox = false;
			this.Controls.Add(this.LabelHinweis);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "WaitUpdate";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Datenbankupdate";
			this.ResumeLayout(false);
		}
	}
}
