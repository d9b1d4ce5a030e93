/*
 * Shows the edit state of a DALStateItem as a bold German label. Assigning the DALStateItem
 * property subscribes to the item's Changed event and refreshes the label at once, so the label
 * follows later state changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DAL.Common;

namespace DAL.Common.Forms
{ 
	public class DALStateItemControl : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.Label LabelState;

        DALStateItem _DALStateItem = null;

		public DALStateItemControl()
		{
			InitializeComponent();
		}

        void InitializeComponent()
        {
            this.LabelState = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LabelState
            // 
            this.LabelState.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelState.Name = "LabelState";
            this.LabelState.Size = new System.Drawing.Size(128, 21);
            this.LabelState.TabIndex = 0;
            this.LabelState.Text = "XXXX";
            this.LabelState.TextAlign = System.Drawing.ContentAlignment.BottomRight;
            // 
            // DALStateItemControl
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.LabelState});
            this.Name = "DALStateItemControl";
            this.Size = new System.Drawing.Size(128, 24);
            this.ResumeLayout(false);

        }

        public DALStateItem DALStateItem
        {
            get
            {
                return _DALStateItem;
            }
            set
            {
                _DALStateItem = value;
                if (_DALStateItem != null)
                    _DALStateItem.Changed += new EventHandler(StateChangeHandler);
                // Refreshing right away shows the current state before any Changed event fires,
                // and clears the label when null is assigned.
                StateChangeHandler(this, null);
            }
        }

        void StateChangeHandler(object sender, EventArgs e)
        {
            // A null item empties the label; a state outside the four handled cases leaves the
            // previous text in place, which is "XXXX" if nothing has been shown yet.
            if (_DALStateItem == null)
                LabelState.Text = "";
            else
                switch (_DALStateItem.ItemState)
                {
                    case DALItemState.New:
                        LabelState.Text = "neu";
                        break;

                    case DALItemState.Deleted:
                        LabelState.Text = "gelöscht";
                        break;

                    case DALItemState.Changed:
                        LabelState.Text = "geändert";
                        break;

                    case DALItemState.Unchanged:
                        LabelState.Text = "unverändert";
                        break;
                }
        }
    }
}
