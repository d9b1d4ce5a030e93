/*
 * Shows the database name and a fixed licence status. Nothing is read from a licence table and
 * nothing is written.
 */
using System;
using System.Windows.Forms;

namespace DAL.Masterdaten.Forms
{
	/// <summary>
	/// Zeigt den Stand der Lizenzierung der Datenbank, nur lesend. Die Datenbank hat noch keine
	/// Lizenztabelle: sie ist nicht lizenziert, und die Ausdrucke tragen das Wasserzeichen "MUSTER"
	/// (DAL.Common.Reports.MLReport.Lizensiert bleibt false).
	/// </summary>
	public class LizensierungControl : DAL.Common.Forms.ControlBaseMasterDaten
	{
		private System.Windows.Forms.Panel PanelLizenz;
		private System.Windows.Forms.Label LabelDatenbank;
		private System.Windows.Forms.Label LabelDatenbankWert;
		private System.Windows.Forms.Label LabelStatus;
		private System.Windows.Forms.Label LabelStatusWert;
		private System.Windows.Forms.Label LabelHinweis;

		public LizensierungControl(MasterDaten MasterDaten) : base(MasterDaten)
		{
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.PanelLizenz = new System.Windows.Forms.Panel();
			this.LabelDatenbank = new System.Windows.Forms.Label();
			this.LabelDatenbankWert = new System.Windows.Forms.Label();
			this.LabelStatus = new System.Windows.Forms.Label();
			this.LabelStatusWert = new System.Windows.Forms.Label();
			this.LabelHinweis = new System.Windows.Forms.Label();
			this.PanelLizenz.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelLizenz
			// 
			this.PanelLizenz.Controls.Add(this.LabelDatenbank);
			this.PanelLizenz.Controls.Add(this.LabelDatenbankWert);
			this.PanelLizenz.Controls.Add(this.LabelStatus);
			this.PanelLizenz.Controls.Add(this.LabelStatusWert);
			this.PanelLizenz.Controls.Add(this.LabelHinweis);
			this.PanelLizenz.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelLizenz.Location = new System.Drawing.Point(0, 0);
			this.PanelLizenz.Name = "PanelLizenz";
			this.PanelLizenz.Size = new System.Drawing.Size(800, 600);
			this.PanelLizenz.TabIndex = 0;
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
			// LabelStatus
			// 
			this.LabelStatus.Location = new System.Drawing.Point(16, 40);
			this.LabelStatus.Name = "LabelStatus";
			this.LabelStatus.Size = new System.Drawing.Size(120, 23);
			this.LabelStatus.TabIndex = 2;
			this.LabelStatus.Text = "Lizenzstatus";
			// 
			// LabelStatusWert
			// 
			this.LabelStatusWert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.LabelStatusWert.Location = new System.Drawing.Point(144, 40);
			this.LabelStatusWert.Name = "LabelStatusWert";
			this.LabelStatusWert.Size = new System.Drawing.Size(400, 23);
			this.LabelStatusWert.TabIndex = 3;
			this.LabelStatusWert.Text = "nicht lizenziert";
			// 
			// LabelHinweis
			// 
			this.LabelHinweis.Location = new System.Drawing.Point(16, 72);
			this.LabelHinweis.Name = "LabelHinweis";
			this.LabelHinweis.Size = new System.Drawing.Size(528, 40);
			this.LabelHinweis.TabIndex = 4;
			this.LabelHinweis.Text = "Solange die Datenbank nicht lizenziert ist, tragen alle Ausdrucke das Wasserzeichen \"MUSTER\".";
			// 
			// LizensierungControl
			// 
			this.Controls.Add(this.PanelLizenz);
			this.HeaderText = "Lizensierung";
			this.Name = "LizensierungControl";
			this.Size = new System.Drawing.Size(800, 600);
			this.PanelLizenz.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public override void InitViewLists()
		{
			UpdateView();
		}

		public override void UpdateView()
		{
			// The status text is set again on each refresh. It is the same text the designer gives
			// the label, so it never changes.
			LabelDatenbankWert.Text = _MasterDaten.Database.Name;
			// Es gibt noch keine Lizenztabelle in der Datenbank
			LabelStatusWert.Text = "nicht lizenziert";
		}
	}
}
