/*
 * Subclasses the inherited line control, hiding the sales-rep, commission and extra-data inputs
 * and recolouring the list view.
 */
using System.Windows.Forms;

using Galtaza.DoubleTextBox;
using Galtaza.KeyTextBox;

using DAL.Artikel;
using DAL.Mitarbeiter.Forms;

using DAL.Common.Forms;

using DAL.Auftrag.Forms;

namespace DAL.Auftrag.Forms
{
	public class BestellPositionszeilenControl : PositionszeilenControl
	{
		/// <summary>
		/// Only adjusts controls the base already created, so it must run after the base
		/// constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Panel.SuspendLayout();
			this.PanelPositionsdaten.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelVertreternummer
			// 
			this.LabelVertreternummer.Visible			= false;
			// 
			// LabelProvision
			// 
			this.LabelProvision.Visible					= false;
			// 
			// TextBoxVertreter
			// 
			this.TextBoxVertreter.Visible				= false;
			// 
			// TextBoxProvision
			// 
			this.TextBoxProvision.Visible				= false;
			// 
			// ComboBoxMengeneinheit
			// 
			this.ComboBoxMengeneinheit.ItemHeight		= 13;
			// 
			// PositionszeileListView
			// 
			this.PositionszeileListView.BkColor			= System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(225)))), ((int)(((byte)(255)))), ((int)(((byte)(255))))); 
			// 
			// ButtonZusatzdaten
			// 
			this.ButtonZusatzdaten.Visible				= false; 
			// 
			// BestallungControl
			// 
			this.Name									= "BestellPositionszeilenControl"; 
			this.Panel.ResumeLayout(false);
			this.Panel.PerformLayout();
			this.PanelPositionsdaten.ResumeLayout(false);
			this.PanelPositionsdaten.PerformLayout();
			this.ResumeLayout(false);
		} //private void InitializeComponent()

		public BestellPositionszeilenControl() : base()
		{
			InitializeComponent();
		} //Public BestellPositionszeilenControl() : base()
	} //public class BestellPositionszeilenControl : PositionszeilenControl
} //namespace DAL.Auftrag.Forms
