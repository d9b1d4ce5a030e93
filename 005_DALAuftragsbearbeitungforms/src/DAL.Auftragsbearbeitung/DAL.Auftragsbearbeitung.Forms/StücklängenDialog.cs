/*
 * Modal wrapper that edits one Stücklängen object with a StücklängenEditControl. Ending the edit
 * on close keeps input typed into the control. Return moves the focus on like Tab, and F6 closes
 * the window.
 */
using DAL.Common.Forms;
using DAL.Stammdaten;
using DAL.Stammdaten.Forms;

namespace DAL.Lagerbuchhaltung.Forms
{
    public class StücklängenDialog : System.Windows.Forms.Form
    {
        private StücklängenEditControl StücklängenCtrl;

        public StücklängenDialog(Stücklängen Stücklängen)
        {
            InitializeComponent();
           StücklängenCtrl.Init((StücklängenItem) Stücklängen);
        }

        protected override void OnClosed (System.EventArgs e)
        {
            // The edit is ended before the base close handling so that the last field's input is
            // not lost.
            StücklängenCtrl.EndCurrentEdit();
            base.OnClosed (e);
        }

        private void InitializeComponent()
        {
            this.StücklängenCtrl = new DAL.Lagerbuchhaltung.Forms.StücklängenEditControl();
            this.SuspendLayout();
            // 
            // Stücklängen
            // 
            this.StücklängenCtrl.Location = new System.Drawing.Point(0, 8);
            this.StücklängenCtrl.Name = "Stücklängen";
            this.StücklängenCtrl.Size = new System.Drawing.Size(600, 208);
            this.StücklängenCtrl.TabIndex = 0;
            // 
            // StücklängenDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Info;
            this.ClientSize = new System.Drawing.Size(602, 216);
            this.Controls.Add(this.StücklängenCtrl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "StücklängenDialog";
            this.Text = "Stücklängen";
            this.ResumeLayout(false);
        }

        protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
        {
            if (keyData == System.Windows.Forms.Keys.Return)
            {
                // Return moves to the next control, wrapping around, and selects a text box's
                // content so new typing replaces it.
                SelectNextControl(this.ActiveControl, true, true, true, true);
                if (this.ActiveControl is System.Windows.Forms.TextBox)
                    ((System.Windows.Forms.TextBox) this.ActiveControl).SelectAll();
            }
            if (keyData == System.Windows.Forms.Keys.F6)
                Close();
            // Return and F6 are also passed to the base handling, not consumed here.
            return base.ProcessDialogKey (keyData);
        }
    }
}
