/*
 * Subclasses the inherited position-line control, hiding its additional-data button and
 * delivery-quantity label and text box, and recolouring its list view.
 */
#region Using Directives

using System.Drawing;
using DAL.Auftrag;
using DAL.Stammdaten;
using DAL.Firma;
using DAL.Forms;
using DBAL;
using Reports;
using Teslab.Controls;
using System.Windows.Forms;

#endregion

namespace DAL.Auftrag.Forms
{
    public class AngebotsPositionszeilenControl : PositionszeilenControl
    {
        public AngebotsPositionszeilenControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Layout stays suspended during the changes, so the panels lay out once.
        /// </summary>
        void InitializeComponent()
        {
            this.Panel.SuspendLayout();
            this.PanelPositionsdaten.SuspendLayout();
            this.SuspendLayout();
            // 
            // ButtonZusatzdaten
            // 
            this.ButtonZusatzdaten.Visible = false;

            // 
            // LabelLiefermenge
            // 
            this.LabelLiefermenge.Visible = false;
            // 
            // TextBoxLiefermenge
            // 
            this.TextBoxLiefermenge.Visible = false;
            // 
            // PositionszeileListView
            // 
            this.PositionszeileListView.BkColor = Color.FromArgb(0, 225, 255, 255);
            // 
            // AngebotsPositionszeilenControl
            // 
            this.Name = "AngebotsPositionszeilenControl";
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this.PanelPositionsdaten.ResumeLayout(false);
            this.PanelPositionsdaten.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
