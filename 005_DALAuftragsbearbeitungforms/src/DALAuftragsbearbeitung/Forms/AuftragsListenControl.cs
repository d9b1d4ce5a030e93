/*
 * Collects range filters for orders (order numbers, customer numbers, postal codes and a date
 * span) plus a set of report choices, then turns them into order-list reports that are printed or
 * previewed. The firm-data constructor overrides several designer defaults and registers the print
 * and preview menu commands. InitViewLists fills the date pickers and attaches lookup lists to the
 * number boxes. Print and PrintPreview both enumerate the Reports property, which reads and parses
 * every input on each access. Each command therefore builds fresh report objects from the current
 * screen state.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DAL.Common.Forms;
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Kontakt;
using DAL.Kontakt.Forms;
using DAL.Firmendaten;
using Teslab.DoubleTextBox;
using Teslab.YesNoControl;
using DAL.Common.Reports;
using DAL.Stammdaten;
using DAL.Auftrag.Reports;

namespace DAL.Auftrag.Forms
{
	public class AuftragsListenControl : ControlBaseFirmenDaten, ControlPrint
	{
		#region Windows.Forms 

        Teslab.AutoScalePanel.AutoScalePanel Panel;
        private System.Windows.Forms.Label LabelVonAuftragsnummer;
        private System.Windows.Forms.Label LabelVonKundennummer;
        private System.Windows.Forms.Label LabelVonPLZ;
        private System.Windows.Forms.Label LabelPLZSortiert;
        private System.Windows.Forms.Label LabelSortiertnach;
        private System.Windows.Forms.Label LabelVonDatum;
        private System.Windows.Forms.Label LabelBisAuftragsnummer;
        private System.Windows.Forms.Label LabelBisKundennummer;
        private System.Windows.Forms.Label LabelBisPLZ;
        private System.Windows.Forms.Label LabelBisDatum;
        private System.Windows.Forms.DateTimePicker DateTimePickerVonDatum;
        private YesNoControl YesNoPLZSortiert;
        private DoubleTextBox TextBoxVonPLZ;
        private DAL.Kontakt.Forms.TextBoxKontakt TextBoxVonKundennummer;
		private DAL.Kontakt.Forms.TextBoxKontakt TextBoxBisKundennummer;
		private System.Windows.Forms.CheckBox CheckBoxAuftragslistegesamt;
        private System.Windows.Forms.CheckBox CheckBoxAuftragslisteMitTagessummen;
        private System.Windows.Forms.CheckBox CheckBoxAuftragslisteMitEinzelpositionen;
        private System.Windows.Forms.CheckBox CheckBoxAuftragsblätterEinzeln;
        private System.Windows.Forms.CheckBox CheckBoxPackliste;
        private System.Windows.Forms.CheckBox CheckBoxAuftragslisteNachArtikelnummer;
        private System.Windows.Forms.CheckBox CheckBoxAuftragslisteNachWarengruppen;
        private System.Windows.Forms.CheckBox CheckBoxAuftragslisteNachWGRPKundenArtikel;
        private System.Windows.Forms.CheckBox CheckBoxSpeditionsliste;
        private Teslab.AuswahlControl.AuswahlControl AuswahlControlSortierdatum;
		private System.Windows.Forms.DateTimePicker DateTimePickerBisDatum;

        private TextBoxKopfzeile TextBoxVonVerwaltungsnummer;
        private TextBoxKopfzeile TextBoxBisVerwaltungsnummer;
        private YesNoControl JaNeinArchivaufträge;
        private System.Windows.Forms.Label LabelJaNeinArchivaufträge;
        private DoubleTextBox TextBoxBisPLZ;
		#endregion

		#region Konstruktor
		/// <summary>
		/// Passes null firm data and only builds the layout; no defaults are reset and no menu
		/// items are added.
		/// </summary>
		public AuftragsListenControl():base(null)
		{
			InitializeComponent();
		}

        public AuftragsListenControl(FirmenDaten fd)
            :base(fd)
		{
			InitializeComponent();
            TextBoxVonVerwaltungsnummer.AllowNewNumber = true;
            TextBoxBisVerwaltungsnummer.AllowNewNumber = true;
            // These three values override the true set in InitializeComponent, so a fresh control
            // starts with archived orders excluded and no postal-code sorting.
            YesNoPLZSortiert.Value = false;
            JaNeinArchivaufträge.Value = false;
            AuswahlControlSortierdatum.Value = false;

            // F8 sends every selected report to the printer and F9 opens a preview for each one.
            AddMenuItem("Drucken", new EventHandler(this.Print), Shortcut.F8);
            AddMenuItem("Vorschau", new EventHandler(PrintPreview), Shortcut.F9);
        }
		#endregion

        public override void InitViewLists()
        {
            // Returns early in the designer so the firm-data casts and lookups below are not run
            // there.
            if (DesignMode)
                return;

            TextBoxVonKundennummer.AllowNewKontaktnummer = true;
            TextBoxBisKundennummer.AllowNewKontaktnummer = true;
            DateTimePickerBisDatum.Value = DateTime.Today;
            // Builds January 1 of the current year; because day and month are both 01, their order
            // in the string does not change the result.
            DateTimePickerVonDatum.Value = DateTime.Parse("01.01." + DateTime.Now.Year.ToString());

            // Both customer boxes share the same customer list taken from the firm master data.
            TextBoxVonKundennummer.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KundenViewList;
            TextBoxBisKundennummer.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KundenViewList;

            KontaktItemView keineAdresse = KontaktItemView.KeineAdresse;
            // Each order-number box gets its own list from a separate call, built without address
            // data.
            TextBoxVonVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.AuftragViewList(keineAdresse, false);
            TextBoxBisVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.AuftragViewList(keineAdresse, false);
        }

		#region Windows.Forms
		private void InitializeComponent()
		{
            Panel = new Teslab.AutoScalePanel.AutoScalePanel();
            this.JaNeinArchivaufträge = new Teslab.YesNoControl.YesNoControl();
            this.LabelJaNeinArchivaufträge = new System.Windows.Forms.Label();
            this.AuswahlControlSortierdatum = new Teslab.AuswahlControl.AuswahlControl();
            this.CheckBoxAuftragslistegesamt = new System.Windows.Forms.CheckBox();
            this.TextBoxVonPLZ = new Teslab.DoubleTextBox.DoubleTextBox();
            this.YesNoPLZSortiert = new Teslab.YesNoControl.YesNoControl();
            this.DateTimePickerVonDatum = new System.Windows.Forms.DateTimePicker();
            this.LabelVonAuftragsnummer = new System.Windows.Forms.Label();
            this.LabelVonKundennummer = new System.Windows.Forms.Label();
            this.LabelVonPLZ = new System.Windows.Forms.Label();
            this.LabelPLZSortiert = new System.Windows.Forms.Label();
            this.LabelSortiertnach = new System.Windows.Forms.Label();
            this.LabelVonDatum = new System.Windows.Forms.Label();
            this.LabelBisAuftragsnummer = new System.Windows.Forms.Label();
            this.LabelBisKundennummer = new System.Windows.Forms.Label();
            this.LabelBisPLZ = new System.Windows.Forms.Label();
            this.LabelBisDatum = new System.Windows.Forms.Label();
            this.DateTimePickerBisDatum = new System.Windows.Forms.DateTimePicker();
            this.TextBoxBisPLZ = new Teslab.DoubleTextBox.DoubleTextBox();
            this.TextBoxVonKundennummer = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.TextBoxBisKundennummer = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.CheckBoxAuftragslisteMitTagessummen = new System.Windows.Forms.CheckBox();
            this.CheckBoxAuftragslisteMitEinzelpositionen = new System.Windows.Forms.CheckBox();
            this.CheckBoxAuftragsblätterEinzeln = new System.Windows.Forms.CheckBox();
            this.CheckBoxPackliste = new System.Windows.Forms.CheckBox();
            this.CheckBoxAuftragslisteNachArtikelnummer = new System.Windows.Forms.CheckBox();
            this.CheckBoxAuftragslisteNachWarengruppen = new System.Windows.Forms.CheckBox();
            this.CheckBoxAuftragslisteNachWGRPKundenArtikel = new System.Windows.Forms.CheckBox();
            this.CheckBoxSpeditionsliste = new System.Windows.Forms.CheckBox();
            this.TextBoxVonVerwaltungsnummer = new TextBoxKopfzeile();
            this.TextBoxBisVerwaltungsnummer = new TextBoxKopfzeile();
            Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel
            // 
            Panel.Controls.Add(this.JaNeinArchivaufträge);
            Panel.Controls.Add(this.LabelJaNeinArchivaufträge);
            Panel.Controls.Add(this.AuswahlControlSortierdatum);
            Panel.Controls.Add(this.CheckBoxAuftragslistegesamt);
            Panel.Controls.Add(this.TextBoxVonPLZ);
            Panel.Controls.Add(this.YesNoPLZSortiert);
            Panel.Controls.Add(this.DateTimePickerVonDatum);
            Panel.Controls.Add(this.LabelVonAuftragsnummer);
            Panel.Controls.Add(this.LabelVonKundennummer);
            Panel.Controls.Add(this.LabelVonPLZ);
            Panel.Controls.Add(this.LabelPLZSortiert);
            Panel.Controls.Add(this.LabelSortiertnach);
            Panel.Controls.Add(this.LabelVonDatum);
            Panel.Controls.Add(this.LabelBisAuftragsnummer);
            Panel.Controls.Add(this.LabelBisKundennummer);
            Panel.Controls.Add(this.LabelBisPLZ);
            Panel.Controls.Add(this.LabelBisDatum);
            Panel.Controls.Add(this.DateTimePickerBisDatum);
            Panel.Controls.Add(this.TextBoxBisPLZ);
            Panel.Controls.Add(this.TextBoxVonKundennummer);
            Panel.Controls.Add(this.TextBoxBisKundennummer);
            Panel.Controls.Add(this.CheckBoxAuftragslisteMitTagessummen);
            Panel.Controls.Add(this.CheckBoxAuftragslisteMitEinzelpositionen);
            Panel.Controls.Add(this.CheckBoxAuftragsblätterEinzeln);
            Panel.Controls.Add(this.CheckBoxPackliste);
            Panel.Controls.Add(this.CheckBoxAuftragslisteNachArtikelnummer);
            Panel.Controls.Add(this.CheckBoxAuftragslisteNachWarengruppen);
            Panel.Controls.Add(this.CheckBoxAuftragslisteNachWGRPKundenArtikel);
            Panel.Controls.Add(this.CheckBoxSpeditionsliste);
            Panel.Controls.Add(this.TextBoxVonVerwaltungsnummer);
            Panel.Controls.Add(this.TextBoxBisVerwaltungsnummer);
            Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            Panel.Location = new System.Drawing.Point(0, 0);
            Panel.Name = "Panel";
            Panel.Size = new System.Drawing.Size(616, 423);
            Panel.TabIndex = 0;
            // 
            // JaNeinArchivaufträge
            // 
            this.JaNeinArchivaufträge.Auswahl1 = "Ja";
            this.JaNeinArchivaufträge.Auswahl2 = "Nein";
            this.JaNeinArchivaufträge.Location = new System.Drawing.Point(192, 111);
            this.JaNeinArchivaufträge.Name = "JaNeinArchivaufträge";
            this.JaNeinArchivaufträge.Size = new System.Drawing.Size(120, 24);
            this.JaNeinArchivaufträge.TabIndex = 52;
            this.JaNeinArchivaufträge.Value = true;
            // 
            // LabelJaNeinArchivaufträge
            // 
            this.LabelJaNeinArchivaufträge.Location = new System.Drawing.Point(8, 111);
            this.LabelJaNeinArchivaufträge.Name = "LabelJaNeinArchivaufträge";
            this.LabelJaNeinArchivaufträge.Size = new System.Drawing.Size(168, 23);
            this.LabelJaNeinArchivaufträge.TabIndex = 51;
            this.LabelJaNeinArchivaufträge.Text = "inkl. Archivaufträge";
            // 
            // AuswahlControlSortierdatum
            // 
            this.AuswahlControlSortierdatum.Auswahl1 = "&Lieferdatum";
            this.AuswahlControlSortierdatum.Auswahl2 = "&Auftragsdatum";
            this.AuswahlControlSortierdatum.Location = new System.Drawing.Point(192, 133);
            this.AuswahlControlSortierdatum.Name = "AuswahlControlSortierdatum";
            this.AuswahlControlSortierdatum.Size = new System.Drawing.Size(376, 24);
            this.AuswahlControlSortierdatum.TabIndex = 62;
            this.AuswahlControlSortierdatum.Value = true;
            // 
            // CheckBoxAuftragslistegesamt
            // 
            this.CheckBoxAuftragslistegesamt.Checked = true;
            this.CheckBoxAuftragslistegesamt.CheckState = System.Windows.Forms.CheckState.Checked;
            this.CheckBoxAuftragslistegesamt.Location = new System.Drawing.Point(192, 197);
            this.CheckBoxAuftragslistegesamt.Name = "CheckBoxAuftragslistegesamt";
            this.CheckBoxAuftragslistegesamt.Size = new System.Drawing.Size(312, 24);
            this.CheckBoxAuftragslistegesamt.TabIndex = 81;
            this.CheckBoxAuftragslistegesamt.Text = "Auftragsliste gesamt";
            // 
            // TextBoxVonPLZ
            // 
            this.TextBoxVonPLZ.AllowNegativeNumbers = false;
            this.TextBoxVonPLZ.Decimal = 0;
            this.TextBoxVonPLZ.Location = new System.Drawing.Point(192, 64);
            this.TextBoxVonPLZ.Name = "TextBoxVonPLZ";
            this.TextBoxVonPLZ.TabIndex = 32;
            this.TextBoxVonPLZ.Text = "0";
            this.TextBoxVonPLZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxVonPLZ.Value = 0;
            // 
            // YesNoPLZSortiert
            // 
            this.YesNoPLZSortiert.Auswahl1 = "Ja";
            this.YesNoPLZSortiert.Auswahl2 = "Nein";
            this.YesNoPLZSortiert.Location = new System.Drawing.Point(192, 88);
            this.YesNoPLZSortiert.Name = "YesNoPLZSortiert";
            this.YesNoPLZSortiert.Size = new System.Drawing.Size(120, 24);
            this.YesNoPLZSortiert.TabIndex = 42;
            this.YesNoPLZSortiert.Value = true;
            // 
            // DateTimePickerVonDatum
            // 
            this.DateTimePickerVonDatum.Location = new System.Drawing.Point(192, 157);
            this.DateTimePickerVonDatum.Name = "DateTimePickerVonDatum";
            this.DateTimePickerVonDatum.Size = new System.Drawing.Size(184, 20);
            this.DateTimePickerVonDatum.TabIndex = 72;
            // 
            // LabelVonAuftragsnummer
            // 
            this.LabelVonAuftragsnummer.Location = new System.Drawing.Point(8, 16);
            this.LabelVonAuftragsnummer.Name = "LabelVonAuftragsnummer";
            this.LabelVonAuftragsnummer.Size = new System.Drawing.Size(168, 23);
            this.LabelVonAuftragsnummer.TabIndex = 11;
            this.LabelVonAuftragsnummer.Text = "Von Auftragsnummer";
            // 
            // LabelVonKundennummer
            // 
            this.LabelVonKundennummer.Location = new System.Drawing.Point(8, 40);
            this.LabelVonKundennummer.Name = "LabelVonKundennummer";
            this.LabelVonKundennummer.Size = new System.Drawing.Size(168, 23);
            this.LabelVonKundennummer.TabIndex = 21;
            this.LabelVonKundennummer.Text = "Von Kundenummer";
            // 
            // LabelVonPLZ
            // 
            this.LabelVonPLZ.Location = new System.Drawing.Point(8, 64);
            this.LabelVonPLZ.Name = "LabelVonPLZ";
            this.LabelVonPLZ.Size = new System.Drawing.Size(168, 23);
            this.LabelVonPLZ.TabIndex = 31;
            this.LabelVonPLZ.Text = "Von PLZ";
            // 
            // LabelPLZSortiert
            // 
            this.LabelPLZSortiert.Location = new System.Drawing.Point(8, 88);
            this.LabelPLZSortiert.Name = "LabelPLZSortiert";
            this.LabelPLZSortiert.Size = new System.Drawing.Size(168, 23);
            this.LabelPLZSortiert.TabIndex = 41;
            this.LabelPLZSortiert.Text = "PLZ sortiert";
            // 
            // LabelSortiertnach
            // 
            this.LabelSortiertnach.Location = new System.Drawing.Point(8, 133);
            this.LabelSortiertnach.Name = "LabelSortiertnach";
            this.LabelSortiertnach.Size = new System.Drawing.Size(168, 23);
            this.LabelSortiertnach.TabIndex = 61;
            this.LabelSortiertnach.Text = "Sortiert nach";
            // 
            // LabelVonDatum
            // 
            this.LabelVonDatum.Location = new System.Drawing.Point(8, 157);
            this.LabelVonDatum.Name = "LabelVonDatum";
            this.LabelVonDatum.Size = new System.Drawing.Size(168, 23);
            this.LabelVonDatum.TabIndex = 71;
            this.LabelVonDatum.Text = "Von Datum";
            // 
            // LabelBisAuftragsnummer
            // 
            this.LabelBisAuftragsnummer.Location = new System.Drawing.Point(376, 16);
            this.LabelBisAuftragsnummer.Name = "LabelBisAuftragsnummer";
            this.LabelBisAuftragsnummer.Size = new System.Drawing.Size(48, 23);
            this.LabelBisAuftragsnummer.TabIndex = 13;
            this.LabelBisAuftragsnummer.Text = "bis";
            // 
            // LabelBisKundennummer
            // 
            this.LabelBisKundennummer.Location = new System.Drawing.Point(376, 40);
            this.LabelBisKundennummer.Name = "LabelBisKundennummer";
            this.LabelBisKundennummer.Size = new System.Drawing.Size(48, 23);
            this.LabelBisKundennummer.TabIndex = 23;
            this.LabelBisKundennummer.Text = "bis";
            // 
            // LabelBisPLZ
            // 
            this.LabelBisPLZ.Location = new System.Drawing.Point(376, 64);
            this.LabelBisPLZ.Name = "LabelBisPLZ";
            this.LabelBisPLZ.Size = new System.Drawing.Size(48, 23);
            this.LabelBisPLZ.TabIndex = 33;
            this.LabelBisPLZ.Text = "bis";
            // 
            // LabelBisDatum
            // 
            this.LabelBisDatum.Location = new System.Drawing.Point(384, 157);
            this.LabelBisDatum.Name = "LabelBisDatum";
            this.LabelBisDatum.Size = new System.Drawing.Size(48, 23);
            this.LabelBisDatum.TabIndex = 73;
            this.LabelBisDatum.Text = "bis";
            // 
            // DateTimePickerBisDatum
            // 
            this.DateTimePickerBisDatum.Location = new System.Drawing.Point(432, 157);
            this.DateTimePickerBisDatum.Name = "DateTimePickerBisDatum";
            this.DateTimePickerBisDatum.Size = new System.Drawing.Size(184, 20);
            this.DateTimePickerBisDatum.TabIndex = 74;
            // 
            // TextBoxBisPLZ
            // 
            this.TextBoxBisPLZ.AllowNegativeNumbers = false;
            this.TextBoxBisPLZ.Decimal = 0;
            this.TextBoxBisPLZ.Location = new System.Drawing.Point(432, 64);
            this.TextBoxBisPLZ.Name = "TextBoxBisPLZ";
            this.TextBoxBisPLZ.TabIndex = 34;
            this.TextBoxBisPLZ.Text = "999999";
            this.TextBoxBisPLZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxBisPLZ.Value = 999999;
            // 
            // TextBoxVonKundennummer
            // 
            this.TextBoxVonKundennummer.DefaultValue = null;
            this.TextBoxVonKundennummer.KontaktView = null;
            this.TextBoxVonKundennummer.Location = new System.Drawing.Point(192, 40);
            this.TextBoxVonKundennummer.MaxLength = 6;
            this.TextBoxVonKundennummer.Name = "TextBoxVonKundennummer";
            this.TextBoxVonKundennummer.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Kundennummer;
            this.TextBoxVonKundennummer.TabIndex = 22;
            this.TextBoxVonKundennummer.Text = "0";
            this.TextBoxVonKundennummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxBisKundennummer
            // 
            this.TextBoxBisKundennummer.DefaultValue = null;
            this.TextBoxBisKundennummer.KontaktView = null;
            this.TextBoxBisKundennummer.Location = new System.Drawing.Point(432, 40);
            this.TextBoxBisKundennummer.MaxLength = 6;
            this.TextBoxBisKundennummer.Name = "TextBoxBisKundennummer";
            this.TextBoxBisKundennummer.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Kundennummer;
            this.TextBoxBisKundennummer.TabIndex = 24;
            this.TextBoxBisKundennummer.Text = "999999";
            this.TextBoxBisKundennummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CheckBoxAuftragslisteMitTagessummen
            // 
            this.CheckBoxAuftragslisteMitTagessummen.Location = new System.Drawing.Point(192, 221);
            this.CheckBoxAuftragslisteMitTagessummen.Name = "CheckBoxAuftragslisteMitTagessummen";
            this.CheckBoxAuftragslisteMitTagessummen.Size = new System.Drawing.Size(312, 24);
            this.CheckBoxAuftragslisteMitTagessummen.TabIndex = 91;
            this.CheckBoxAuftragslisteMitTagessummen.Text = "Auftragsliste mit Tagessummen";
            // 
            // CheckBoxAuftragslisteMitEinzelpositionen
            // 
            this.CheckBoxAuftragslisteMitEinzelpositionen.Location = new System.Drawing.Point(192, 245);
            this.CheckBoxAuftragslisteMitEinzelpositionen.Name = "CheckBoxAuftragslisteMitEinzelpositionen";
            this.CheckBoxAuftragslisteMitEinzelpositionen.Size = new System.Drawing.Size(312, 24);
            this.CheckBoxAuftragslisteMitEinzelpositionen.TabIndex = 101;
            this.CheckBoxAuftragslisteMitEinzelpositionen.Text = "Auftragsliste mit Einzelpositionen";
            // 
            // CheckBoxAuftragsblätterEinzeln
            // 
            this.CheckBoxAuftragsblätterEinzeln.Location = new System.Drawing.Point(192, 269);
            this.CheckBoxAuftragsblätterEinzeln.Name = "CheckBoxAuftragsblätterEinzeln";
            this.CheckBoxAuftragsblätterEinzeln.Size = new System.Drawing.Size(312, 24);
            this.CheckBoxAuftragsblätterEinzeln.TabIndex = 111;
            this.CheckBoxAuftragsblätterEinzeln.Text = "Auftragsblätter einzeln";
            // 
            // CheckBoxPackliste
            // 
            this.CheckBoxPackliste.Enabled = false;
            this.CheckBoxPackliste.Location = new System.Drawing.Point(192, 293);
            this.CheckBoxPackliste.Name = "CheckBoxPackliste";
            this.CheckBoxPackliste.Size = new System.Drawing.Size(312, 24);
            this.CheckBoxPackliste.TabIndex = 121;
            this.CheckBoxPackliste.Text = "Packliste";
            // 
            // CheckBoxAuftragslisteNachArtikelnummer
            // 
            this.CheckBoxAuftragslisteNachArtikelnummer.Enabled = false;
            this.CheckBoxAuftragslisteNachArtikelnummer.Location = new System.Drawing.Point(192, 317);
            this.CheckBoxAuftragslisteNachArtikelnummer.Name = "CheckBoxAuftragslisteNachArtikelnummer";
            this.CheckBoxAuftragslisteNachArtikelnummer.Size = new System.Drawing.Size(312, 24);
            this.CheckBoxAuftragslisteNachArtikelnummer.TabIndex = 131;
            this.CheckBoxAuftragslisteNachArtikelnummer.Text = "Auftragsliste nach Artikelnummern";
            // 
            // CheckBoxAuftragslisteNachWarengruppen
            // 
            this.CheckBoxAuftragslisteNachWarengruppen.Enabled = false;
            this.CheckBoxAuftragslisteNachWarengruppen.Location = new System.Drawing.Point(192, 341);
            this.CheckBoxAuftragslisteNachWarengruppen.Name = "CheckBoxAuftragslisteNachWarengruppen";
            this.CheckBoxAuftragslisteNachWarengruppen.Size = new System.Drawing.Size(312, 24);
            this.CheckBoxAuftragslisteNachWarengruppen.TabIndex = 141;
            this.CheckBoxAuftragslisteNachWarengruppen.Text = "Auftragsliste nach Warengruppen";
            // 
            // CheckBoxAuftragslisteNachWGRPKundenArtikel
            // 
            this.CheckBoxAuftragslisteNachWGRPKundenArtikel.Enabled = false;
            this.CheckBoxAuftragslisteNachWGRPKundenArtikel.Location = new System.Drawing.Point(192, 365);
            this.CheckBoxAuftragslisteNachWGRPKundenArtikel.Name = "CheckBoxAuftragslisteNachWGRPKundenArtikel";
            this.CheckBoxAuftragslisteNachWGRPKundenArtikel.Size = new System.Drawing.Size(312, 24);
            this.CheckBoxAuftragslisteNachWGRPKundenArtikel.TabIndex = 151;
            this.CheckBoxAuftragslisteNachWGRPKundenArtikel.Text = "Auftragsliste nach WGRP/Kunden/Artikel";
            // 
            // CheckBoxSpeditionsliste
            // 
            this.CheckBoxSpeditionsliste.Enabled = false;
            this.CheckBoxSpeditionsliste.Location = new System.Drawing.Point(192, 389);
            this.CheckBoxSpeditionsliste.Name = "CheckBoxSpeditionsliste";
            this.CheckBoxSpeditionsliste.Size = new System.Drawing.Size(312, 24);
            this.CheckBoxSpeditionsliste.TabIndex = 161;
            this.CheckBoxSpeditionsliste.Text = "Speditionsliste";
            // 
            // TextBoxVonVerwaltungsnummer
            // 
            this.TextBoxVonVerwaltungsnummer.DefaultValue = null;
            this.TextBoxVonVerwaltungsnummer.KopfzeileItemView = null;
            this.TextBoxVonVerwaltungsnummer.Location = new System.Drawing.Point(192, 16);
            this.TextBoxVonVerwaltungsnummer.MaxLength = 8;
            this.TextBoxVonVerwaltungsnummer.Name = "TextBoxVonVerwaltungsnummer";
            this.TextBoxVonVerwaltungsnummer.SearchColumn = KopfzeileViewListSortColumns.Verwaltungsnummer;
            this.TextBoxVonVerwaltungsnummer.TabIndex = 12;
            this.TextBoxVonVerwaltungsnummer.Text = "0";
            this.TextBoxVonVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxVonVerwaltungsnummer.Verwaltungsnummer = 0;
            // 
            // TextBoxBisVerwaltungsnummer
            // 
            this.TextBoxBisVerwaltungsnummer.DefaultValue = null;
            this.TextBoxBisVerwaltungsnummer.KopfzeileItemView = null;
            this.TextBoxBisVerwaltungsnummer.Location = new System.Drawing.Point(432, 16);
            this.TextBoxBisVerwaltungsnummer.MaxLength = 8;
            this.TextBoxBisVerwaltungsnummer.Name = "TextBoxBisVerwaltungsnummer";
            this.TextBoxBisVerwaltungsnummer.SearchColumn = KopfzeileViewListSortColumns.Verwaltungsnummer;
            this.TextBoxBisVerwaltungsnummer.TabIndex = 14;
            this.TextBoxBisVerwaltungsnummer.Text = "99999999";
            this.TextBoxBisVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxBisVerwaltungsnummer.Verwaltungsnummer = 99999999;
            // 
            // AuftragsListenControl
            // 
            this.Controls.Add(Panel);
            this.HeaderText = "Auftragslisten";
            this.Name = "AuftragsListenControl";
            this.Size = new System.Drawing.Size(616, 423);
            Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion

        #region Commands
        /// <summary>
        /// Prints one copy of each report; if no checkbox is ticked, the list is empty and nothing
        /// is printed.
        /// </summary>
        public void Print(object sender, System.EventArgs e)
        {
            foreach (MLReport MLReport in Reports)
                MLReport.PrintToPrinter(1);
        }

        public void PrintPreview(object sender, System.EventArgs e)
        {
            foreach (MLReport MLReport in Reports)
                MLReportPreview.Show(MLReport);
        }
        #endregion

        /// <summary>
        /// Rebuilt on every read, so Print and PrintPreview always reflect the inputs as they are
        /// at that moment.
        /// </summary>
        private ArrayList Reports
        {
            get
            {
                ArrayList reps = new ArrayList();

                #region data
                // Int32.Parse throws FormatException on empty or non-numeric text and
                // OverflowException for values beyond int; the designer starts these boxes at "0"
                // and "99999999".
                int Vauf    = Int32.Parse(TextBoxVonVerwaltungsnummer.Text);
                int Bauf    = Int32.Parse(TextBoxBisVerwaltungsnummer.Text);
                int Vk      = Int32.Parse(TextBoxVonKundennummer.Text);
                int Bk      = Int32.Parse(TextBoxBisKundennummer.Text);
                DateTime Vd = DateTimePickerVonDatum.Value;
                DateTime Bd = DateTimePickerBisDatum.Value;
                // Moves the end date to 23:59:59 so orders later on the last day are still inside
                // the range; a picker value of 10:00 becomes 23:59:59 of that same day.
                Bd          = new DateTime(Bd.Year, Bd.Month, Bd.Day, 23, 59, 59);

                // Postal codes are compared as integers; the default range is 0 to 999999.
                int Vplz = Int32.Parse(TextBoxVonPLZ.Text);
                int Bplz = Int32.Parse(TextBoxBisPLZ.Text);
                #endregion

                // The archive flag switches between two parallel groups of report classes: one
                // that includes archived orders and an OhneArchiv group that excludes them. Each
                // branch has the same shape.
                if (JaNeinArchivaufträge.Value)
                {
                    // Without postal sorting, daily sums use a separate Tagessummen class; with
                    // postal sorting, both choices use the PLZ class, and its last argument (false
                    // or true) selects the daily-sum variant.
                    if (!YesNoPLZSortiert.Value)
                    {
                        if (CheckBoxAuftragslistegesamt.Checked)
                            reps.Add(new AuftragslisteGesamt(_FirmenDaten, Vauf, Bauf, Vk, Bk, Vplz, Bplz, Vd, Bd, AuswahlControlSortierdatum.Value, false));

                        if (CheckBoxAuftragslisteMitTagessummen.Checked)
                            reps.Add(new AuftragslisteGesamtTagessummen(_FirmenDaten, Vauf, Bauf, Vk, Bk, Vplz, Bplz, Vd, Bd, AuswahlControlSortierdatum.Value, false));
                    }
                    else
                    {
                        if (CheckBoxAuftragslistegesamt.Checked)
                            reps.Add(new AuftragslisteGesamtPLZ(_FirmenDaten, Vauf, Bauf, Vk, Bk, Vplz, Bplz, Vd, Bd, AuswahlControlSortierdatum.Value, false));

                        if (CheckBoxAuftragslisteMitTagessummen.Checked)
                            reps.Add(new AuftragslisteGesamtPLZ(_FirmenDaten, Vauf, Bauf, Vk, Bk, Vplz, Bplz, Vd, Bd, AuswahlControlSortierdatum.Value, true));
                    }
                    // The same Einzelposition class serves both the positions list and the single
                    // order sheets; only the final argument differs (false here, true below).
                    if (CheckBoxAuftragslisteMitEinzelpositionen.Checked)
                        reps.Add(new AuftragslisteEinzelposition(_FirmenDaten, Vauf, Bauf, Vk, Bk, Vplz, Bplz, Vd, Bd, AuswahlControlSortierdatum.Value, false, false));


                    if (CheckBoxAuftragsblätterEinzeln.Checked)
                        reps.Add(new AuftragslisteEinzelposition(_FirmenDaten, Vauf, Bauf, Vk, Bk, Vplz, Bplz, Vd, Bd, AuswahlControlSortierdatum.Value, false, true));
                }
                else
                {
                    if (!YesNoPLZSortiert.Value)
                    {
                        if (CheckBoxAuftragslistegesamt.Checked)
                            reps.Add(new AuftragslisteOhneArchivGesamt(_FirmenDaten, Vauf, Bauf, Vk, Bk, Vplz, Bplz, Vd, Bd, AuswahlControlSortierdatum.Value, false));

                        if (CheckBoxAuftragslisteMitTagessummen.Checked)
                            reps.Add(new AuftragslisteOhneArchivGesamtTagessummen(_FirmenDaten, Vauf, Bauf, Vk, Bk, Vplz, Bplz, Vd, Bd, AuswahlControlSortierdatum.Value, false));
                    }
                    else
                    {
                        if (CheckBoxAuftragslistegesamt.Checked)
                            reps.Add(new AuftragslisteOhneArchivGesamtPLZ(_FirmenDaten, Vauf, Bauf, Vk, Bk, Vplz, Bplz, Vd, Bd, AuswahlControlSortierdatum.Value, false));

                        if (CheckBoxAuftragslisteMitTagessummen.Checked)
                            reps.Add(new AuftragslisteOhneArchivGesamtPLZ(_FirmenDaten, Vauf, Bauf, Vk, Bk, Vplz, Bplz, Vd, Bd, AuswahlControlSortierdatum.Value, true));
                    }
                    // Mirrors the archive branch using the classes that exclude archived orders.
                    if (CheckBoxAuftragslisteMitEinzelpositionen.Checked)
                        reps.Add(new AuftragslisteOhneArchivEinzelposition(_FirmenDaten, Vauf, Bauf, Vk, Bk, Vplz, Bplz, Vd, Bd, AuswahlControlSortierdatum.Value, false, false));

                    if (CheckBoxAuftragsblätterEinzeln.Checked)
                        reps.Add(new AuftragslisteOhneArchivEinzelposition(_FirmenDaten, Vauf, Bauf, Vk, Bk, Vplz, Bplz, Vd, Bd, AuswahlControlSortierdatum.Value, false, true));
                                       
                }

                // Report order follows the checkbox order: full list, daily sums, single
                // positions, then single sheets.
                return reps;
            }
        }
    }
}
