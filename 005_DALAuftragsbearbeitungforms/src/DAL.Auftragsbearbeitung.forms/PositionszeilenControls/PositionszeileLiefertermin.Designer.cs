using System;
using System.Windows.Forms;
using System.Drawing;

using Galtaza.AuswahlControl;
using Galtaza.DateTimeKWPicker;

using DAL.Artikel.Forms;
using DAL.Common.Forms;
using DAL.Kontakt.Forms;

namespace DAL.Auftrag.Forms
{
	partial class PositionszeileLiefertermin
	{
		private Label LabelArtikelnummer1;
		private Label LabelArtikelnummer;
		private Label LabelBezeichnung1;
		private Label LabelBezeichnung;
		private Label LabelLiefertermin;
		private Button ButtonOK;
		private Button ButtonCancel;
		public DateTimeKWPicker DateTimeKWPickerLiefertermin;

		private void InitializeComponent()
		{
			this.LabelArtikelnummer1						= new System.Windows.Forms.Label();
			this.LabelArtikelnummer							= new System.Windows.Forms.Label();
			this.LabelBezeichnung1							= new System.Windows.Forms.Label();
			this.LabelBezeichnung							= new System.Windows.Forms.Label();
			this.LabelLiefertermin							= new System.Windows.Forms.Label();
			this.ButtonOK									= new System.Windows.Forms.Button();
			this.ButtonCancel								= new System.Windows.Forms.Button();
			this.DateTimeKWPickerLiefertermin				= new Galtaza.DateTimeKWPicker.DateTimeKWPicker();
			this.SuspendLayout();
			// 
			// LabelArtikelnummer1
			// 
			this.LabelArtikelnummer1.Location				= new System.Drawing.Point(13, 21);
			this.LabelArtikelnummer1.Name					= "LabelArtikelnummer1";
			this.LabelArtikelnummer1.Size					= new System.Drawing.Size(100, 20);
			this.LabelArtikelnummer1.TabIndex				= 0;
			this.LabelArtikelnummer1.Text					= "Artikelnummer:";
			// 
			// LabelArtikelnummer
			// 
			this.LabelArtikelnummer.Location				= new System.Drawing.Point(171, 21);
			this.LabelArtikelnummer.Name					= "LabelArtikelnummer";
			this.LabelArtikelnummer.Size					= new System.Drawing.Size(84, 20);
			this.LabelArtikelnummer.TabIndex				= 0;
			this.LabelArtikelnummer.Text					= "0";
			// 
			// LabelBezeichnung1
			// 
			this.LabelBezeichnung1.Location					= new System.Drawing.Point(13, 42);
			this.LabelBezeichnung1.Name						= "LabelBezeichnung1";
			this.LabelBezeichnung1.Size						= new System.Drawing.Size(100, 20);
			this.LabelBezeichnung1.TabIndex					= 0;
			this.LabelBezeichnung1.Text						= "Bezeichnung:";
			// 
			// LabelBezeichnung
			// 
			this.LabelBezeichnung.Location					= new System.Drawing.Point(171, 42);
			this.LabelBezeichnung.Name						= "LabelBezeichnung";
			this.LabelBezeichnung.Size						= new System.Drawing.Size(314, 69);
			this.LabelBezeichnung.TabIndex					= 0;
			this.LabelBezeichnung.Text						= "Bezeichnung";
			// 
			// LabelLiefertermin
			// 
			this.LabelLiefertermin.Location					= new System.Drawing.Point(13, 125);
			this.LabelLiefertermin.Name						= "LabelLiefertermin";
			this.LabelLiefertermin.Size						= new System.Drawing.Size(100, 20);
			this.LabelLiefertermin.TabIndex					= 0;
			this.LabelLiefertermin.Text						= "Liefertermin:";
			// 
			// ButtonOK
			// 
			this.ButtonOK.DialogResult						= System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location							= new System.Drawing.Point(174, 151);
			this.ButtonOK.Name								= "ButtonOK";
			this.ButtonOK.Size								= new System.Drawing.Size(114, 20);
			this.ButtonOK.TabIndex							= 4;
			this.ButtonOK.Text								= "OK";
			this.ButtonOK.UseVisualStyleBackColor			= true;
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.DialogResult					= System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location						= new System.Drawing.Point(336, 151);
			this.ButtonCancel.Name							= "ButtonCancel";
			this.ButtonCancel.Size							= new System.Drawing.Size(114, 20);
			this.ButtonCancel.TabIndex						= 5;
			this.ButtonCancel.Text							= "Abbrechen";
			this.ButtonCancel.UseVisualStyleBackColor		= true;
			// 
			// DateTimeKWPickerLiefertermin
			// 
			this.DateTimeKWPickerLiefertermin.Location		= new System.Drawing.Point(174, 125);
			this.DateTimeKWPickerLiefertermin.Name			= "DateTimeKWPickerLiefertermin";
			this.DateTimeKWPickerLiefertermin.Size			= new System.Drawing.Size(304, 20);
			this.DateTimeKWPickerLiefertermin.TabIndex		= 6;
			this.DateTimeKWPickerLiefertermin.Value			= new System.DateTime(2009, 4, 30, 14, 39, 34, 938);
			// 
			// PositionszeileLiefertermin
			// 
			this.AcceptButton								= this.ButtonOK;
			this.AutoScaleBaseSize							= new System.Drawing.Size(5, 13);
			this.BackColor									= System.Drawing.SystemColors.Info;
			this.CancelButton								= this.ButtonCancel;
			this.ClientSize									= new System.Drawing.Size(530, 180);
			this.Controls.Add(this.DateTimeKWPickerLiefertermin);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.LabelArtikelnummer1);
			this.Controls.Add(this.LabelArtikelnummer);
			this.Controls.Add(this.LabelBezeichnung1);
			this.Controls.Add(this.LabelBezeichnung);
			this.Controls.Add(this.LabelLiefertermin);
			this.FormBorderStyle							= System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox								= false;
			this.MinimizeBox								= false;
			this.Name										= "PositionszeileLiefertermin";
			this.ShowInTaskbar								= false;
			this.StartPosition								= System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text										= "Zusatzdaten";
			this.ResumeLayout(false);
		} //private void InitializeComponent()
	}
}
