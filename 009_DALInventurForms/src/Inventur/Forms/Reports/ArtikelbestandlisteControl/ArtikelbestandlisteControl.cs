/*
 * Builds the stock-list report for the inventory print screen. The control reuses the shared
 * filter panel of its base class and hides the difference, valuation and preliminary/final inputs.
 * When Report is read, the remaining filter values become an Artikelbestand report.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DAL.Artikel;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Inventur.Reports;

namespace DAL.Inventur.Forms
{
  public class ArtikelbestandlisteControl : InventurlisteControlBase
  {
    #region Constructor
    public ArtikelbestandlisteControl()
      : base(null)
    {
      this.InitializeComponent();
    }

    public ArtikelbestandlisteControl(FirmenDaten fd)
      : base(fd)
    {
      this.InitializeComponent();
    }

    #endregion

    #region Designer generated code

    /// <summary>
    /// The controls set invisible here are the ones InventurlisteControl uses; the Zählliste switch
    /// stays visible because Report passes its value.
    /// </summary>
    private void InitializeComponent()
    {
     
      this.Panel.SuspendLayout();
      this.SuspendLayout();
      // 
      // ComboBoxVonWarengruppe
      // 
      this.ComboBoxVonWarengruppe.ItemHeight = 16;
      this.ComboBoxVonWarengruppe.Size = new System.Drawing.Size(184, 24);
      // 
      // ComboBoxBisWarengruppe
      // 
      this.ComboBoxBisWarengruppe.ItemHeight = 16;
      this.ComboBoxBisWarengruppe.Size = new System.Drawing.Size(184, 24);
      // 
      // ComboBoxBisLager
      // 
      this.ComboBoxBisLager.ItemHeight = 16;
      this.ComboBoxBisLager.Size = new System.Drawing.Size(184, 24);
      // 
      // ComboBoxVonLager
      // 
      this.ComboBoxVonLager.ItemHeight = 16;
      this.ComboBoxVonLager.Size = new System.Drawing.Size(184, 24);
      // 
      // ComboBoxInventurstichtag
      // 
      this.ComboBoxInventurstichtag.ItemHeight = 16;
      this.ComboBoxInventurstichtag.Size = new System.Drawing.Size(184, 24);
      // 
      // ComboBoxSortierung
      // 
      this.ComboBoxSortierung.ItemHeight = 16;
      this.ComboBoxSortierung.Size = new System.Drawing.Size(280, 24);
      // 
      // TextBoxDifferenzwert
      // 
      this.TextBoxDifferenzwert.Visible = false;
      // 
      // label12
      // 
      this.label12.Visible = false;
      // 
      // YesNoAbwertungDrucken
      // 
      this.YesNoAbwertungDrucken.Visible = false;
      // 
      // YesNoDiffernezrechnung
      // 
      this.YesNoDiffernezrechnung.Visible = false;
      // 
      // AuswahlBewertung
      // 
      this.AuswahlBewertung.Visible = false;
      // 
      // AuswahlVorlaeufigEndgueltig
      // 
      this.AuswahlVorlaeufigEndgueltig.Visible = false;
      // 
      // label11
      // 
      this.label11.Visible = false;
      // 
      // label10
      // 
      this.label10.Visible = false;
      // 
      // label9
      // 
      this.label9.Visible = false;
      // 
      // label8
      // 
      this.label8.Visible = false;
      // 
      // ArtikelbestandlisteControl
      // 
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.Panel});
      this.HeaderText = "Druck Artikelbestand";
      this.Name = "ArtikelbestandlisteControl";
      this.Panel.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    #region Methods

    protected override MLReport Report
    {
      get
      {
        // Both article number bounds pass through ArtikelnummerConverter, so the report receives
        // them in database form.
        string von = ArtikelnummerConverter.ToDBValue(this.TextBoxVonArtikelnummer.Text);
        string bis = ArtikelnummerConverter.ToDBValue(this.TextBoxBisArtikelnummer.Text);

        Artikelbestand artikelbestand = new Artikelbestand(
          _FirmenDaten,
          this.ComboBoxVonLager.SelectedKonstante,
          this.ComboBoxBisLager.SelectedKonstante,
          this.ComboBoxVonWarengruppe.SelectedKonstante,
          this.ComboBoxBisWarengruppe.SelectedKonstante,
          this.TextBoxLagerplatzVon.Text,
          this.TextBoxLagerplatzBis.Text,
          von,
          bis,
          (DateTime)ComboBoxInventurstichtag.SelectedItem,
          ((InventurControl.Sortierkriterium)ComboBoxSortierung.SelectedItem).SortColumn,
          this.YesNoZählliste.Value);
        return artikelbestand;
      }
    }

    #endregion
  }
}
