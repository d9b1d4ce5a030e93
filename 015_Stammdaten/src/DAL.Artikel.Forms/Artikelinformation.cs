/*
 * Fills a fixed tool window of label pairs from an article and two quantities passed in. It closes
 * on the first key the form handles as a dialog key.
 */
using System;
using System.Windows.Forms;

namespace DAL.Artikel.Forms
{
	/// <summary>
	/// Zeigt zu dem Artikel einer Position Nummer, Bezeichnung, Lagerplatz und Lagerbestand mit
	/// der bestellten und der schon erhaltenen Menge. Jede Taste schließt das Fenster.
	/// </summary>
	public class Artikelinformation : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label LabelArtikelnummer1;
		private System.Windows.Forms.Label LabelArtikelnummer;
		private System.Windows.Forms.Label LabelBezeichnung1;
		private System.Windows.Forms.Label LabelBezeichnung;
		private System.Windows.Forms.Label LabelLagerplatz1;
		private System.Windows.Forms.Label LabelLagerplatz;
		private System.Windows.Forms.Label LabelLagerbestand1;
		private System.Windows.Forms.Label LabelLagerbestand;
		private System.Windows.Forms.Label LabelBestellmenge1;
		private System.Windows.Forms.Label LabelBestellmenge;
		private System.Windows.Forms.Label LabelErhalteneMenge1;
		private System.Windows.Forms.Label LabelErhalteneMenge;

		public Artikelinformation()
		{
			InitializeComponent();
		}

		public Artikelinformation(Artikel Artikel, double Bestellmenge, double ErhalteneMenge)
			: this()
		{
			// The quantities are shown even when no article is given. In that case the article
			// labels keep their empty designer text and Lagerbestand stays 0.
			LabelBestellmenge.Text = Bestellmenge.ToString();
			LabelErhalteneMenge.Text = ErhalteneMenge.ToString();
			if(Artikel == null || Artikel.Empty)
				return;
			ArtikelItem ArtikelItem = Artikel;
			LabelArtikelnummer.Text = ArtikelItem.ArtikelnummerView;
			LabelBezeichnung.Text = ArtikelItem.Bezeichnung;
			LabelLagerplatz.Text = ArtikelItem.Lagerplatz == "" ? "keine Angabe" : ArtikelItem.Lagerplatz;
			// Bestand runs a stock query over all stores while the window is being built.
			LabelLagerbestand.Text = Artikel.Bestand.ToString();
		}

		/// <summary>
		/// Every key that reaches dialog-key processing, such as Escape, Return or Tab, closes the
		/// window and is reported as handled.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			this.Close();
			return true;
		}

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent()
		{
			this.LabelArtikelnummer1 = new System.Windows.Forms.Label();
			this.LabelArtikelnummer = new System.Windows.Forms.Label();
			this.LabelBezeichnung1 = new System.Windows.Forms.Label();
			this.LabelBezeichnung = new System.Windows.Forms.Label();
			this.LabelLagerplatz1 = new System.Windows.Forms.Label();
			this.LabelLagerplatz = new System.Windows.Forms.Label();
			this.LabelLagerbestand1 = new System.Windows.Forms.Label();
			this.LabelLagerbestand = new System.Windows.Forms.Label();
			this.LabelBestellmenge1 = new System.Windows.Forms.Label();
			this.LabelBestellmenge = new System.Windows.Forms.Label();
			this.LabelErhalteneMenge1 = new System.Windows.Forms.Label();
			this.LabelErhalteneMenge = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// LabelArtikelnummer1
			// 
			this.LabelArtikelnummer1.Location = new System.Drawing.Point(13, 21);
			this.LabelArtikelnummer1.Name = "LabelArtikelnummer1";
			this.LabelArtikelnummer1.Size = new System.Drawing.Size(100, 20);
			this.LabelArtikelnummer1.TabIndex = 0;
			this.LabelArtikelnummer1.Text = "Artikelnummer:";
			// 
			// LabelArtikelnummer
			// 
			this.LabelArtikelnummer.Location = new System.Drawing.Point(113, 21);
			this.LabelArtikelnummer.Name = "LabelArtikelnummer";
			this.LabelArtikelnummer.Size = new System.Drawing.Size(120, 20);
			this.LabelArtikelnummer.TabIndex = 0;
			this.LabelArtikelnummer.Text = "";
			// 
			// LabelBezeichnung1
			// 
			this.LabelBezeichnung1.Location = new System.Drawing.Point(13, 42);
			this.LabelBezeichnung1.Name = "LabelBezeichnung1";
			this.LabelBezeichnung1.Size = new System.Drawing.Size(100, 20);
			this.LabelBezeichnung1.TabIndex = 0;
			this.LabelBezeichnung1.Text = "Bezeichnung:";
			// 
			// LabelBezeichnung
			// 
			this.LabelBezeichnung.Location = new System.Drawing.Point(113, 42);
			this.LabelBezeichnung.Name = "LabelBezeichnung";
			this.LabelBezeichnung.Size = new System.Drawing.Size(400, 69);
			this.LabelBezeichnung.TabIndex = 0;
			this.LabelBezeichnung.Text = "";
			// 
			// LabelLagerplatz1
			// 
			this.LabelLagerplatz1.Location = new System.Drawing.Point(13, 118);
			this.LabelLagerplatz1.Name = "LabelLagerplatz1";
			this.LabelLagerplatz1.Size = new System.Drawing.Size(100, 20);
			this.LabelLagerplatz1.TabIndex = 0;
			this.LabelLagerplatz1.Text = "Lagerplatz:";
			// 
			// LabelLagerplatz
			// 
			this.LabelLagerplatz.Location = new System.Drawing.Point(113, 118);
			this.LabelLagerplatz.Name = "LabelLagerplatz";
			this.LabelLagerplatz.Size = new System.Drawing.Size(120, 20);
			this.LabelLagerplatz.TabIndex = 0;
			this.LabelLagerplatz.Text = "";
			// 
			// LabelLagerbestand1
			// 
			this.LabelLagerbestand1.Location = new System.Drawing.Point(280, 118);
			this.LabelLagerbestand1.Name = "LabelLagerbestand1";
			this.LabelLagerbestand1.Size = new System.Drawing.Size(120, 20);
			this.LabelLagerbestand1.TabIndex = 0;
			this.LabelLagerbestand1.Text = "Lagerbestand:";
			// 
			// LabelLagerbestand
			// 
			this.LabelLagerbestand.Location = new System.Drawing.Point(400, 118);
			this.LabelLagerbestand.Name = "LabelLagerbestand";
			this.LabelLagerbestand.Size = new System.Drawing.Size(113, 20);
			this.LabelLagerbestand.TabIndex = 0;
			this.LabelLagerbestand.Text = "0";
			this.LabelLagerbestand.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// LabelBestellmenge1
			// 
			this.LabelBestellmenge1.Location = new System.Drawing.Point(13, 142);
			this.LabelBestellmenge1.Name = "LabelBestellmenge1";
			this.LabelBestellmenge1.Size = new System.Drawing.Size(100, 20);
			this.LabelBestellmenge1.TabIndex = 0;
			this.LabelBestellmenge1.Text = "Bestellmenge:";
			// 
			// LabelBestellmenge
			// 
			this.LabelBestellmenge.Location = new System.Drawing.Point(113, 142);
			this.LabelBestellmenge.Name = "LabelBestellmenge";
			this.LabelBestellmenge.Size = new System.Drawing.Size(120, 20);
			this.LabelBestellmenge.TabIndex = 0;
			this.LabelBestellmenge.Text = "0";
			this.LabelBestellmenge.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// LabelErhalteneMenge1
			// 
			this.LabelErhalteneMenge1.Location = new System.Drawing.Point(280, 142);
			this.LabelErhalteneMenge1.Name = "LabelErhalteneMenge1";
			this.LabelErhalteneMenge1.Size = new System.Drawing.Size(120, 20);
			this.LabelErhalteneMenge1.TabIndex = 0;
			this.LabelErhalteneMenge1.Text = "Erhaltene Menge:";
			// 
			// LabelErhalteneMenge
			// 
			this.LabelErhalteneMenge.Location = new System.Drawing.Point(400, 142);
			this.LabelErhalteneMenge.Name = "LabelErhalteneMenge";
			this.LabelErhalteneMenge.Size = new System.Drawing.Size(113, 20);
			this.LabelErhalteneMenge.TabIndex = 0;
			this.LabelErhalteneMenge.Text = "0";
			this.LabelErhalteneMenge.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Artikelinformation
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(530, 175);
			this.Controls.Add(this.LabelArtikelnummer1);
			this.Controls.Add(this.LabelArtikelnummer);
			this.Controls.Add(this.LabelBezeichnung1);
			this.Controls.Add(this.LabelBezeichnung);
			this.Controls.Add(this.LabelLagerplatz1);
			this.Controls.Add(this.LabelLagerplatz);
			this.Controls.Add(this.LabelLagerbestand1);
			this.Controls.Add(this.LabelLagerbestand);
			this.Controls.Add(this.LabelBestellmenge1);
			this.Controls.Add(this.LabelBestellmenge);
			this.Controls.Add(this.LabelErhalteneMenge1);
			this.Controls.Add(this.LabelErhalteneMenge);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Artikelinformation";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Artikelinformation";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
