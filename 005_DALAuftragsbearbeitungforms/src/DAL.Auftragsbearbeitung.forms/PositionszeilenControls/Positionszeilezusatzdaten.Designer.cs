using System;
using System.Windows.Forms;
using System.Drawing;

using Galtaza.DoubleTextBox;
using Galtaza.AuswahlControl;
using Galtaza.YesNoControl;

using DAL.Artikel.Forms;
using DAL.Common.Forms;

using DAL.Kontakt;
using DAL.Kontakt.Forms;

namespace DAL.Auftrag.Forms
{
	partial class Positionszeilezusatzdaten
	{
		private Label LabelArtikelnummer1;
		private Label LabelArtikelnummer;
		private Label LabelBezeichnung1;
		private Label LabelBezeichnung;
		private Label LabelLieferant;
		private Label LabelEinstandspreis;
		public TextBoxKontakt TextBoxLieferant;
		public PreisTextBox TextBoxEinstandspreis;
		public YesNoControl YesNoControlLagerartikel;
		private Button ButtonOK;
		private Button ButtonCancel;
		private Label LabelLagerartikel;

		private void InitializeComponent()
		{
			this.LabelArtikelnummer1						= new System.Windows.Forms.Label();
			this.LabelArtikelnummer							= new System.Windows.Forms.Label();
			this.LabelBezeichnung1							= new System.Windows.Forms.Label();
			this.LabelBezeichnung							= new System.Windows.Forms.Label();
			this.LabelLieferant								= new System.Windows.Forms.Label();
			this.LabelEinstandspreis						= new System.Windows.Forms.Label();
			this.LabelLagerartikel							= new System.Windows.Forms.Label();
			this.TextBoxEinstandspreis						= new DAL.Common.Forms.PreisTextBox();
			this.YesNoControlLagerartikel					= new Galtaza.YesNoControl.YesNoControl();
			this.TextBoxLieferant							= new DAL.Kontakt.Forms.TextBoxKontakt();
			this.ButtonOK									= new System.Windows.Forms.Button();
			this.ButtonCancel								= new System.Windows.Forms.Button();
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
			// LabelLieferant
			// 
			this.LabelLieferant.Location					= new System.Drawing.Point(13, 125);
			this.LabelLieferant.Name						= "LabelLieferant";
			this.LabelLieferant.Size						= new System.Drawing.Size(100, 20);
			this.LabelLieferant.TabIndex					= 0;
			this.LabelLieferant.Text						= "Lieferant:";
			// 
			// LabelEinstandspreis
			// 
			this.LabelEinstandspreis.Location				= new System.Drawing.Point(13, 151);
			this.LabelEinstandspreis.Name					= "LabelEinstandspreis";
			this.LabelEinstandspreis.Size					= new System.Drawing.Size(100, 20);
			this.LabelEinstandspreis.TabIndex				= 0;
			this.LabelEinstandspreis.Text					= "ES-Preis:";
			// 
			// LabelLagerartikel
			// 
			this.LabelLagerartikel.Location					= new System.Drawing.Point(13, 177);
			this.LabelLagerartikel.Name						= "LabelLagerartikel";
			this.LabelLagerartikel.Size						= new System.Drawing.Size(144, 20);
			this.LabelLagerartikel.TabIndex					= 0;
			this.LabelLagerartikel.Text						= "Lagerbuchung durchführen:";
			// 
			// TextBoxEinstandspreis
			// 
			this.TextBoxEinstandspreis.AllowNegativeNumbers	= false;
			this.TextBoxEinstandspreis.Decimal				= 2;
			this.TextBoxEinstandspreis.Location				= new System.Drawing.Point(174, 151);
			this.TextBoxEinstandspreis.Name					= "TextBoxEinstandspreis";
			this.TextBoxEinstandspreis.Size					= new System.Drawing.Size(161, 20);
			this.TextBoxEinstandspreis.TabIndex				= 2;
			this.TextBoxEinstandspreis.Text					= "0,00";
			this.TextBoxEinstandspreis.TextAlign			= System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxEinstandspreis.Value				= 0;
			// 
			// YesNoControlLagerartikel
			// 
			this.YesNoControlLagerartikel.Auswahl1			= "&Ja";
			this.YesNoControlLagerartikel.Auswahl2			= "&Nein";
			this.YesNoControlLagerartikel.Location			= new System.Drawing.Point(174, 177);
			this.YesNoControlLagerartikel.Name				= "YesNoControlLagerartikel";
			this.YesNoControlLagerartikel.Size				= new System.Drawing.Size(150, 25);
			this.YesNoControlLagerartikel.TabIndex			= 3;
			this.YesNoControlLagerartikel.Value				= true;
			// 
			// TextBoxLieferant
			// 
			this.TextBoxLieferant.DefaultValue				= null;
			this.TextBoxLieferant.KontaktView				= null;
			this.TextBoxLieferant.Location					= new System.Drawing.Point(174, 125);
			this.TextBoxLieferant.MaxLength					= 6;
			this.TextBoxLieferant.Name						= "TextBoxLieferant";
			this.TextBoxLieferant.SearchColumn				= default(KontaktViewListSortColumns);
			this.TextBoxLieferant.Size						= new System.Drawing.Size(161, 20);
			this.TextBoxLieferant.TabIndex					= 1;
			this.TextBoxLieferant.TextAlign					= System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// ButtonOK
			// 
			this.ButtonOK.DialogResult						= System.Windows.Forms.DialogResult.OK;
			this.ButtonOK.Location							= new System.Drawing.Point(174, 208);
			this.ButtonOK.Name								= "ButtonOK";
			this.ButtonOK.Size								= new System.Drawing.Size(114, 20);
			this.ButtonOK.TabIndex							= 4;
			this.ButtonOK.Text								= "OK";
			this.ButtonOK.UseVisualStyleBackColor			= true;
			// 
			// ButtonCancel
			// 
			this.ButtonCancel.DialogResult					= System.Windows.Forms.DialogResult.Cancel;
			this.ButtonCancel.Location						= new System.Drawing.Point(336, 208);
			this.ButtonCancel.Name							= "ButtonCancel";
			this.ButtonCancel.Size							= new System.Drawing.Size(114, 20);
			this.ButtonCancel.TabIndex						= 5;
			this.ButtonCancel.Text							= "Abbrechen";
			this.ButtonCancel.UseVisualStyleBackColor		= true;
			// 
			// Positionszeilezusatzdaten
			// 
			this.AcceptButton								= this.ButtonOK;
			this.AutoScaleBaseSize							= new System.Drawing.Size(5, 13);
			this.BackColor									= System.Drawing.SystemColors.Info;
			this.CancelButton								= this.ButtonCancel;
			this.ClientSize									= new System.Drawing.Size(530, 240);
			this.Controls.Add(this.ButtonCancel);
			this.Controls.Add(this.ButtonOK);
			this.Controls.Add(this.YesNoControlLagerartikel);
			this.Controls.Add(this.TextBoxEinstandspreis);
			this.Controls.Add(this.TextBoxLieferant);
			this.Controls.Add(this.LabelArtikelnummer1);
			this.Controls.Add(this.LabelArtikelnummer);
			this.Controls.Add(this.LabelBezeichnung1);
			this.Controls.Add(this.LabelBezeichnung);
			this.Controls.Add(this.LabelLieferant);
			this.Controls.Add(this.LabelEinstandspreis);
			this.Controls.Add(this.LabelLagerartikel);
			this.FormBorderStyle							= System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox								= false;
			this.MinimizeBox								= false;
			this.Name										= "Positionszeilezusatzdaten";
			this.ShowInTaskbar								= false;
			this.StartPosition								= System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text										= "Zusatzdaten";
			this.ResumeLayout(false);
			this.PerformLayout();
		} //private void InitializeComponent()
	}
}
