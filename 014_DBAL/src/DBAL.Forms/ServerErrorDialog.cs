/*
 * Shows a database server error in a fixed, topmost, modal dialog. ServerErrorHandler matches the
 * handler delegate's signature, builds the dialog from the exception's message and shows it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DBAL.Forms
{
	/// <summary>
	/// Zeigt einen Fehler des Datenbankservers an.
	/// </summary>
	public class ServerErrorDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox PictureBoxSymbol;
		private System.Windows.Forms.Label LabelHinweis;
		private System.Windows.Forms.TextBox TextBoxFehler;
		private System.Windows.Forms.Button ButtonOK;

		public ServerErrorDialog(Exception Fehler)
		{
			InitializeComponent();

			PictureBoxSymbol.Image = SystemIcons.Error.ToBitmap();
			TextBoxFehler.Text = Fehler.Message;
		}

		/// <summary>
		/// Handler für DBAL.ServerErrorProcessingBase.ServerError: zeigt den Fehler im Dialog an.
		/// </summary>
		public static void ServerErrorHandler(Exception Fehler)
		{
			ServerErrorDialog f = new ServerErrorDialog(Fehler);
			f.ShowDialog();
			// A form shown with ShowDialog is not disposed when it closes, so it is released here.
			f.Dispose();
		}

		private void InitializeComponent()
		{
			this.PictureBoxSymbol = new System.Windows.Forms.PictureBox();
			this.LabelHinweis = new System.Windows.Forms.Label();
			this.TextBoxFehler = new System.Windows.Forms.TextBox();
			this.ButtonOK = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.PictureBoxSymbol)).BeginInit();
			this.SuspendLayout();
			// 
			// PictureBoxSymbol
			// 
			this.PictureBoxSymbol.Location = new System.Drawing.Point(15, 15);
			this.PictureBoxSymbol.Name = "PictureBoxSymbol";
			this.PictureBoxSymbol.Size = new System.Drawing.Size(32, 32);
			this.PictureBoxSymbol.TabIndex = 0;
			this.PictureBoxSymbol.TabStop = false;
			// 
			// LabelHinweis
			// 
			this.LabelHinweis.Location = new System.Drawing.Point(60, 15);
			this.LabelHinweis.Name = "LabelHinweis";
			this.LabelHinweis.Size = new System.Drawing.Size(340, 20);
			this.LabelHinweis.TabIndex = 1;
			this.LabelHinweis.Text = "Der Datenbankserver meldet einen Fehler:";
			// 
			// TextBoxFehler
			// 
			this.TextBoxFehler.Location = new System.Drawing.Point(60, 40);
			this.TextBoxFehler.Multiline = true;
			this.TextBoxFehler.Name = "TextBoxFehler";
			this.TextBoxFehler.ReadOnly = true;
			this.TextBoxFehler.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.TextBoxFehler.Size = new System.Drawing.Size(340, 100);
			this.TextBoxFehler.TabIndex = 2;
			// 
			// ButtonOK
			// 
			this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location = new System.Drawing.Point(325, 155);
			this.ButtonOK.Name = "ButtonOK";
			this.ButtonOK.Size = new System.Drawing.Size(75, 23);
			this.ButtonOK.TabIndex = 3;
			this.ButtonOK.Text = "OK";
			// 
			// ServerErrorDialog
			// 
			this.AcceptButton = this.ButtonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.ButtonOK;
			this.ClientSize = new System.Drawing.Size(417, 193);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.TextBoxFehler);
			this.Controls.Add(this.LabelHinweis);
			this.Controls.Add(this.PictureBoxSymbol);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ServerErrorDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Fehler des Datenbankservers";
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.PictureBoxSymbol)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
