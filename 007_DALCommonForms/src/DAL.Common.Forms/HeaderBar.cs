/*
 * Header strip with a large bold caption filling the bar and a state control pinned bottom-right;
 * a static property reaches the state control of the most recently constructed bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DAL.Common;

namespace DAL.Common.Forms
{ 
	public class HeaderBar : System.Windows.Forms.UserControl
	{
        private System.Windows.Forms.Label LabelHeader;
        private DALStateItemControl LabelState;
        /// <summary>
        /// Shared by all instances and overwritten in each constructor; null until the first bar is
        /// built.
        /// </summary>
        static DALStateItemControl _LabelState = null;

		public HeaderBar()
		{
			InitializeComponent();

            _LabelState = LabelState;
		}

        void InitializeComponent()
        {
            this.LabelHeader = new System.Windows.Forms.Label();
            this.LabelState = new DAL.Common.Forms.DALStateItemControl();
            this.SuspendLayout();
            // 
            // LabelHeader
            // 
            this.LabelHeader.BackColor = System.Drawing.SystemColors.Control;
            this.LabelHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelHeader.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.LabelHeader.Name = "LabelHeader";
            this.LabelHeader.Size = new System.Drawing.Size(648, 32);
            this.LabelHeader.TabIndex = 11;
            this.LabelHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelState
            // 
            this.LabelState.DALStateItem = null;
            this.LabelState.Name = "LabelState";
            this.LabelState.Size = new System.Drawing.Size(128, 24);
            this.LabelState.TabIndex = 0;
            // 
            // HeaderBar
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.LabelState,
                                                                          this.LabelHeader});
            this.Name = "HeaderBar";
            this.Size = new System.Drawing.Size(648, 32);
            this.ResumeLayout(false);

        }

        public static DALStateItem DALStateItem
        {
            get
            {
                if (_LabelState == null) return null;

                return _LabelState.DALStateItem;
            }
            set
            {
                if (_LabelState != null) _LabelState.DALStateItem = value;
            }
        }

        public string Text
        {
            get
            {
                return LabelHeader.Text;
            }
            set
            {
                LabelHeader.Text = value;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);

            LabelHeader.Size = this.Size;
            // The right edge sits 10 px inside the bar and the bottom is flush: at 648x32 with a
            // 128x24 control this gives (510, 8).
            LabelState.Location = new Point( this.Width - LabelState.Width - 10, this.Height - LabelState.Height );
        }
    }
}
