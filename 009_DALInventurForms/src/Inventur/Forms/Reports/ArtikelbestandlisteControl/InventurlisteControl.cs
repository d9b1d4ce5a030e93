/*
 * Builds the inventory list report from the shared filter panel. When the final option is chosen,
 * it also runs a database command over the same filter range. The control hides the Zählliste
 * switch and uses the difference value, difference calculation, write-down and preliminary/final
 * inputs that the stock-list control hides.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DAL.Artikel;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Inventur.DBAL;
using DAL.Inventur.Reports;
using DAL.Stammdaten;
using DAL.Firmendaten;

namespace DAL.Inventur.Forms
{
  public class InventurlisteControl : InventurlisteControlBase
  {
    public InventurlisteControl()
      : base(null)
    {
      this.InitializeComponent();
    }

    public InventurlisteControl(FirmenDaten fd)
      : base(fd)
    {
      this.InitializeComponent();
    }

    #region Designer generated code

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
      // label13
      // 
      this.label13.Visible = false;
      // 
      // YesNoZählliste
      // 
      this.YesNoZählliste.Visible = false;
      // 
      // InventurlisteControl
      // 
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.Panel});
      this.HeaderText = "Druck Inventurliste";
      this.Name = "InventurlisteControl";
      this.Panel.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    protected override MLReport Report
    {
      get
      {
        string von = ArtikelnummerConverter.ToDBValue(this.TextBoxVonArtikelnummer.Text);
        string bis = ArtikelnummerConverter.ToDBValue(this.TextBoxBisArtikelnummer.Text);

        // The casts need a selected Stichtag and Sortierkriterium; with no selection, unboxing
        // SelectedItem to DateTime throws.
        Inventurliste inventurliste = new Inventurliste(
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
          this.TextBoxDifferenzwert.Value,
          ((InventurControl.Sortierkriterium)ComboBoxSortierung.SelectedItem).SortColumn);
        // A true AuswahlVorlaeufigEndgueltig means preliminary: a heading X becomes "Vorläufige
        // X", otherwise "Endgültige X".
        inventurliste.Überschrift = (AuswahlVorlaeufigEndgueltig.Value ? "Vorläufige " : "Endgültige ") + inventurliste.Überschrift;
        inventurliste.Differenzrechnung = this.YesNoDiffernezrechnung.Value;
        inventurliste.AbwertungDrucken = this.YesNoAbwertungDrucken.Value;

        // Each read of Report with the final option set runs EndgültigeInventurSQLCommand before
        // the report is returned. It uses the same Lager, Warengruppe, Lagerplatz, article number,
        // Stichtag and difference values as the report, with the Lager and Warengruppe bounds
        // passed by Nummer.
        if (!AuswahlVorlaeufigEndgueltig.Value)
        {
          new EndgültigeInventurSQLCommand(
            _FirmenDaten.Database.ServerConnection,
            _FirmenDaten.Tabellennamen,
            ComboBoxVonLager.SelectedKonstante.Nummer,
            ComboBoxBisLager.SelectedKonstante.Nummer,
            ComboBoxVonWarengruppe.SelectedKonstante.Nummer,
            ComboBoxBisWarengruppe.SelectedKonstante.Nummer,
            TextBoxLagerplatzVon.Text,
            TextBoxLagerplatzBis.Text,
            von,
            bis,
            (DateTime)ComboBoxInventurstichtag.SelectedItem,
            TextBoxDifferenzwert.Value).ExecuteNonQuery();
        }
        return inventurliste;
      }
    }
  }
}
