/*
 * A selection dialog whose list view fills the window and whose height is set on load from the
 * item count and the primary screen. A double-click or Return closes it with OK, and Escape closes
 * it with the preset Cancel. Callers read SelectedRow or SelectedPositionszeileItem to get the
 * chosen entry.
 */
using DAL.Auftrag.Forms;

namespace DAL.Lagerbuchhaltung.Forms
{
	public class PositionszeileSelectDialog : System.Windows.Forms.Form
	{
		public PositionszeileListView PositionszeileListView;

		public PositionszeileSelectDialog()
		{
			// Cancel is preset so that closing the dialog any other way reports no selection.
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.PositionszeileListView = new DAL.Auftrag.Forms.PositionszeileListView();
			this.SuspendLayout();
			// 
			// ListView
			// 
			this.PositionszeileListView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PositionszeileListView.ItemCount = 0;
			this.PositionszeileListView.Name = "ListView";
			this.PositionszeileListView.TabIndex = 0;
			// 
			// SelectDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(800, 600);
			this.Controls.AddRange(new System.Windows.Forms.Control[]{this.PositionszeileListView});
			this.MinimizeBox = false;
			this.Name = "SelectDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "";
			this.ResumeLayout(false);
		}

		protected override void OnLoad(System.EventArgs e)
		{
			// The handler is attached in OnLoad, so each load adds another subscription.
			PositionszeileListView.LButtonDblClick += new System.EventHandler(OnDALItemDblClick);
			PositionszeileListView.Focus();
			base.OnLoad (e);
			this.Width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / 2;
			// The height allows 20 pixels per item. If that exceeds the screen height it becomes
			// three quarters of the screen. The result is then raised to at least a quarter of the
			// screen. On a 1080-pixel screen, 10 items give 200, which is raised to 270.
			int Height = PositionszeileListView.ItemCount * 20;
			Height = Height > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height ? System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height * 3 / 4 : Height;
			Height = Height < System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height / 4 ? System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height / 4 : Height;
			this.Height = Height;
		}

		public int SelectedRow
		{
            get { return PositionszeileListView.SelectedItem; }
            set { PositionszeileListView.SelectedItem = value; }
		}

		public DAL.Auftrag.PositionszeileItemView SelectedPositionszeileItem
		{
            // Returns the list entry at SelectedRow.
            get { return PositionszeileListView.PositionszeileList[SelectedRow]; }
		}

		private void OnDALItemDblClick(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

		protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
		{
			// True marks Escape and Return as handled here. Other keys get the base handling.
			bool result = true;
			switch (keyData)
			{
				case System.Windows.Forms.Keys.Escape:
					Close();
					break;
				
				case System.Windows.Forms.Keys.Return:
                    DialogResult = System.Windows.Forms.DialogResult.OK;
					Close();
					break;
				
				default :
					result = base.ProcessDialogKey (keyData);
					break;
			}
			return result;
		}
	}
}
