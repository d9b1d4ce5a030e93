/*
 * A WinForms control that collects ranges for offer number, customer number and date, plus four
 * report choices, and prints or previews the chosen offer list reports. The constructor that takes
 * company data adds F8 and F9 menu items bound to Print and PrintPreview. InitViewLists returns
 * early in designer mode; otherwise it sets default dates and attaches the customer and offer view
 * lists to the lookup boxes. Both print handlers read Reports, which builds new report objects
 * from the current field values on each call.
 */
#region using

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Teslab.Controls;
using Teslab.AutoScalePanel;

using DAL.Common;
using DAL.Common.Reports;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Stammdaten;
using DAL.Auftrag;
using DAL.Auftrag.Reports;
using DAL.Kontakt.Forms;
#endregion

namespace DAL.Auftrag.Forms
{
	public class AngebotsListenControl : ControlBaseFirmenDaten, ControlPrint
	{
		private Teslab.AutoScalePanel.AutoScalePanel Panel;
		private Label LabelVonKundennummer;
		private Label LabelVonDatum;
		private Label LabelBisAuftragsnummer;
		private Label LabelBisKundennummer;
		private Label LabelBisDatum;
		private DateTimePicker DateTimePickerVonDatum;
		private TextBoxKontakt TextBoxVonKundennummer;
		private TextBoxKontakt TextBoxBisKundennummer;
		private DateTimePicker DateTimePickerBisDatum;
		private TextBoxKopfzeile TextBoxVonVerwaltungsnummer;
		private CheckBox CheckBoxAngebotslistegesamt;
		private Label LabelVonAngebotsnummer;
		private CheckBox CheckBoxAngebotslisteMitTagessummen;
		private CheckBox CheckBoxAngebotslisteMitEinzelpositionen;
		private CheckBox CheckBoxAngebotsblätterEinzeln;
		private TextBoxKopfzeile TextBoxBisVerwaltungsnummer;
		
		/// <summary>
		/// Passes null company data and skips the menu items and the new-number settings.
		/// </summary>
		public AngebotsListenControl() : base(null)
		{
			InitializeComponent();
		}

		public AngebotsListenControl(FirmenDaten fd) : base(fd)
		{
			InitializeComponent();

			TextBoxVonVerwaltungsnummer.AllowNewNumber = true;
			TextBoxBisVerwaltungsnummer.AllowNewNumber = true;
			
			AddMenuItem("Drucken",new EventHandler(Print),Shortcut.F8);
			AddMenuItem("Vorschau",new EventHandler(PrintPreview),Shortcut.F9);
		}

		public override void InitViewLists()
		{
			if(DesignMode) return;

			TextBoxVonKundennummer.AllowNewKontaktnummer = true;
			TextBoxBisKundennummer.AllowNewKontaktnummer =  true;

			DateTimePickerBisDatum.Value = DateTime.Today;
			// Builds the first day of the current year as a day.month.year string, which
			// DateTime.Parse reads with the current culture's format.
			DateTimePickerVonDatum.Value = DateTime.Parse("01.01." + DateTime.Now.Year.ToString());
   
			// Casts the company data to FirmenStammdaten, so any other type throws
			// InvalidCastException here.
			TextBoxVonKundennummer.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KundenViewList;
			TextBoxBisKundennummer.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KundenViewList;
			KontaktItemView CtrlKontaktItemView = KontaktItemView.KeineAdresse;
			// Both offer boxes get lists built with KeineAdresse and false.
			TextBoxVonVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.AngebotViewList(CtrlKontaktItemView, false);
			TextBoxBisVerwaltungsnummer.KopfzeileViewList = _FirmenDaten.AngebotViewList(CtrlKontaktItemView, false);

		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
			this.CheckBoxAngebotslistegesamt = new System.Windows.Forms.CheckBox();
			this.DateTimePickerVonDatum = new System.Windows.Forms.DateTimePicker();
			this.LabelVonAngebotsnummer = new System.Windows.Forms.Label();
			this.LabelVonKundennummer = new System.Windows.Forms.Label();
			this.LabelVonDatum = new System.Windows.Forms.Label();
			this.LabelBisAuftragsnummer = new System.Windows.Forms.Label();
			this.LabelBisKundennummer = new System.Windows.Forms.Label();
			this.LabelBisDatum = new System.Windows.Forms.Label();
			this.DateTimePickerBisDatum = new System.Windows.Forms.DateTimePicker();
			this.TextBoxVonKundennummer = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.TextBoxBisKundennummer = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.CheckBoxAngebotslisteMitTagessummen = new System.Windows.Forms.CheckBox();
			this.CheckBoxAngebotslisteMitEinzelpositionen = new System.Windows.Forms.CheckBox();
			this.CheckBoxAngebotsblätterEinzeln = new System.Windows.Forms.CheckBox();
			this.TextBoxVonVerwaltungsnummer = new DAL.Auftrag.Forms.TextBoxKopfzeile();
			this.TextBoxBisVerwaltungsnummer = new DAL.Auftrag.Forms.TextBoxKopfzeile();
			this.Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Controls.AddRange(new System.Windows.Forms.Control[] {
																				this.CheckBoxAngebotslistegesamt,
																				this.DateTimePickerVonDatum,
																				this.LabelVonAngebotsnummer,
																				this.LabelVonKundennummer,
																				this.LabelVonDatum,
																				this.LabelBisAuftragsnummer,
																				this.LabelBisKundennummer,
																				this.LabelBisDatum,
																				this.DateTimePickerBisDatum,
																				this.TextBoxVonKundennummer,
																				this.TextBoxBisKundennummer,
																				this.CheckBoxAngebotslisteMitTagessummen,
																				this.CheckBoxAngebotslisteMitEinzelpositionen,
																				this.CheckBoxAngebotsblätterEinzeln,
																				this.TextBoxVonVerwaltungsnummer,
																				this.TextBoxBisVerwaltungsnummer});
			this.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Panel.Location = new System.Drawing.Point(0, 0);
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(624, 208);
			this.Panel.TabIndex = 0;
			// 
			// CheckBoxAngebotslistegesamt
			// 
			this.CheckBoxAngebotslistegesamt.Checked = true;
			this.CheckBoxAngebotslistegesamt.CheckState = System.Windows.Forms.CheckState.Checked;
			this.CheckBoxAngebotslistegesamt.Location = new System.Drawing.Point(192, 104);
			this.CheckBoxAngebotslistegesamt.Name = "CheckBoxAngebotslistegesamt";
			this.CheckBoxAngebotslistegesamt.Size = new System.Drawing.Size(312, 24);
			this.CheckBoxAngebotslistegesamt.TabIndex = 41;
			this.CheckBoxAngebotslistegesamt.Text = "Angebotsliste gesamt";
			// 
			// DateTimePickerVonDatum
			// 
			this.DateTimePickerVonDatum.Location = new System.Drawing.Point(192, 56);
			this.DateTimePickerVonDatum.Name = "DateTimePickerVonDatum";
			this.DateTimePickerVonDatum.Size = new System.Drawing.Size(184, 20);
			this.DateTimePickerVonDatum.TabIndex = 32;
			// 
			// LabelVonAngebotsnummer
			// 
			this.LabelVonAngebotsnummer.Location = new System.Drawing.Point(8, 8);
			this.LabelVonAngebotsnummer.Name = "LabelVonAngebotsnummer";
			this.LabelVonAngebotsnummer.Size = new System.Drawing.Size(184, 23);
			this.LabelVonAngebotsnummer.TabIndex = 11;
			this.LabelVonAngebotsnummer.Text = "Von Angebotsnummer";
			// 
			// LabelVonKundennummer
			// 
			this.LabelVonKundennummer.Location = new System.Drawing.Point(8, 32);
			this.LabelVonKundennummer.Name = "LabelVonKundennummer";
			this.LabelVonKundennummer.Size = new System.Drawing.Size(184, 23);
			this.LabelVonKundennummer.TabIndex = 21;
			this.LabelVonKundennummer.Text = "Von Kundenummer";
			// 
			// LabelVonDatum
			// 
			this.LabelVonDatum.Location = new System.Drawing.Point(8, 56);
			this.LabelVonDatum.Name = "LabelVonDatum";
			this.LabelVonDatum.Size = new System.Drawing.Size(184, 23);
			this.LabelVonDatum.TabIndex = 31;
			this.LabelVonDatum.Text = "Von Datum";
			// 
			// LabelBisAuftragsnummer
			// 
			this.LabelBisAuftragsnummer.Location = new System.Drawing.Point(384, 8);
			this.LabelBisAuftragsnummer.Name = "LabelBisAuftragsnummer";
			this.LabelBisAuftragsnummer.Size = new System.Drawing.Size(48, 23);
			this.LabelBisAuftragsnummer.TabIndex = 13;
			this.LabelBisAuftragsnummer.Text = "bis";
			// 
			// LabelBisKundennummer
			// 
			this.LabelBisKundennummer.Location = new System.Drawing.Point(384, 32);
			this.LabelBisKundennummer.Name = "LabelBisKundennummer";
			this.LabelBisKundennummer.Size = new System.Drawing.Size(48, 23);
			this.LabelBisKundennummer.TabIndex = 23;
			this.LabelBisKundennummer.Text = "bis";
			// 
			// LabelBisDatum
			// 
			this.LabelBisDatum.Location = new System.Drawing.Point(384, 56);
			this.LabelBisDatum.Name = "LabelBisDatum";
			this.LabelBisDatum.Size = new System.Drawing.Size(48, 23);
			this.LabelBisDatum.TabIndex = 33;
			this.LabelBisDatum.Text = "bis";
			// 
			// DateTimePickerBisDatum
			// 
			this.DateTimePickerBisDatum.Location = new System.Drawing.Point(432, 56);
			this.DateTimePickerBisDatum.Name = "DateTimePickerBisDatum";
			this.DateTimePickerBisDatum.Size = new System.Drawing.Size(184, 20);
			this.DateTimePickerBisDatum.TabIndex = 34;
			// 
			// TextBoxVonKundennummer
			// 
			this.TextBoxVonKundennummer.DefaultValue = (DAL.Kontakt.KontaktItemView)(null);
			this.TextBoxVonKundennummer.KontaktView = (DAL.Kontakt.KontaktItemView)(null);
			this.TextBoxVonKundennummer.Location = new System.Drawing.Point(192, 32);
			this.TextBoxVonKundennummer.MaxLength = 6;
			this.TextBoxVonKundennummer.Name = "TextBoxVonKundennummer";
			this.TextBoxVonKundennummer.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nachname;
			this.TextBoxVonKundennummer.TabIndex = 22;
			this.TextBoxVonKundennummer.Text = "0";
			this.TextBoxVonKundennummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxBisKundennummer
			// 
			this.TextBoxBisKundennummer.DefaultValue = (DAL.Kontakt.KontaktItemView)(null);
			this.TextBoxBisKundennummer.KontaktView = (DAL.Kontakt.KontaktItemView)(null);
			this.TextBoxBisKundennummer.Location = new System.Drawing.Point(432, 32);
			this.TextBoxBisKundennummer.MaxLength = 6;
			this.TextBoxBisKundennummer.Name = "TextBoxBisKundennummer";
			this.TextBoxBisKundennummer.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nachname;
			this.TextBoxBisKundennummer.TabIndex = 24;
			this.TextBoxBisKundennummer.Text = "999999";
			this.TextBoxBisKundennummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// CheckBoxAngebotslisteMitTagessummen
			// 
			this.CheckBoxAngebotslisteMitTagessummen.Location = new System.Drawing.Point(192, 128);
			this.CheckBoxAngebotslisteMitTagessummen.Name = "CheckBoxAngebotslisteMitTagessummen";
			this.CheckBoxAngebotslisteMitTagessummen.Size = new System.Drawing.Size(312, 24);
			this.CheckBoxAngebotslisteMitTagessummen.TabIndex = 51;
			this.CheckBoxAngebotslisteMitTagessummen.Text = "Angebotsliste mit Tagessummen";
			// 
			// CheckBoxAngebotslisteMitEinzelpositionen
			// 
			this.CheckBoxAngebotslisteMitEinzelpositionen.Location = new System.Drawing.Point(192, 152);
			this.CheckBoxAngebotslisteMitEinzelpositionen.Name = "CheckBoxAngebotslisteMitEinzelpositionen";
			this.CheckBoxAngebotslisteMitEinzelpositionen.Size = new System.Drawing.Size(312, 24);
			this.CheckBoxAngebotslisteMitEinzelpositionen.TabIndex = 61;
			this.CheckBoxAngebotslisteMitEinzelpositionen.Text = "Angebotsliste mit Einzelpositionen";
			// 
			// CheckBoxAngebotsblätterEinzeln
			// 
			this.CheckBoxAngebotsblätterEinzeln.Location = new System.Drawing.Point(192, 176);
			this.CheckBoxAngebotsblätterEinzeln.Name = "CheckBoxAngebotsblätterEinzeln";
			this.CheckBoxAngebotsblätterEinzeln.Size = new System.Drawing.Size(312, 24);
			this.CheckBoxAngebotsblätterEinzeln.TabIndex = 71;
			this.CheckBoxAngebotsblätterEinzeln.Text = "Angebotsblätter einzeln";
			// 
			// TextBoxVonVerwaltungsnummer
			// 
			this.TextBoxVonVerwaltungsnummer.DefaultValue = null;
			this.TextBoxVonVerwaltungsnummer.KopfzeileItemView = null;
			this.TextBoxVonVerwaltungsnummer.Location = new System.Drawing.Point(192, 8);
			this.TextBoxVonVerwaltungsnummer.MaxLength = 8;
			this.TextBoxVonVerwaltungsnummer.Name = "TextBoxVonVerwaltungsnummer";
			this.TextBoxVonVerwaltungsnummer.SearchColumn = DAL.Auftrag.KopfzeileViewListSortColumns.Nummer;
			this.TextBoxVonVerwaltungsnummer.TabIndex = 12;
			this.TextBoxVonVerwaltungsnummer.Text = "0";
			this.TextBoxVonVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxVonVerwaltungsnummer.Verwaltungsnummer = 0;
			// 
			// TextBoxBisVerwaltungsnummer
			// 
			this.TextBoxBisVerwaltungsnummer.DefaultValue = null;
			this.TextBoxBisVerwaltungsnummer.KopfzeileItemView = null;
			this.TextBoxBisVerwaltungsnummer.Location = new System.Drawing.Point(432, 8);
			this.TextBoxBisVerwaltungsnummer.MaxLength = 8;
			this.TextBoxBisVerwaltungsnummer.Name = "TextBoxBisVerwaltungsnummer";
			this.TextBoxBisVerwaltungsnummer.SearchColumn = DAL.Auftrag.KopfzeileViewListSortColumns.Nummer;
			this.TextBoxBisVerwaltungsnummer.TabIndex = 14;
			this.TextBoxBisVerwaltungsnummer.Text = "99999999";
			this.TextBoxBisVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxBisVerwaltungsnummer.Verwaltungsnummer = 99999999;
			// 
			// AngebotsListenControl
			// 
			this.Controls.Add(this.Panel);
			this.HeaderText = "Angebotslisten";
			this.Name = "AngebotsListenControl";
			this.Size = new System.Drawing.Size(624, 208);
			this.Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public void Print(object sender, EventArgs e)
		{
			// Builds the report list anew and sends each report to the printer; if no box is
			// checked, nothing happens.
			foreach (MLReport rep in this.Reports)
				rep.PrintToPrinter(1);
		}

		public void PrintPreview(object sender, EventArgs e)
		{
			// Opens one preview per selected report, in the order Reports adds them.
			foreach (MLReport rep in this.Reports)
				MLReportPreview.Show(rep);
		}

		
		private ArrayList Reports
		{
			get
			{
				ArrayList reports = new ArrayList();
				// Int32.Parse throws FormatException on empty or non-numeric text; the defaults of
				// 0 and 99999999 parse.
				int vonNummer = Int32.Parse(TextBoxVonVerwaltungsnummer.Text);
				int bisNummer = Int32.Parse(TextBoxBisVerwaltungsnummer.Text);

				int vonKundennummer = Int32.Parse(TextBoxVonKundennummer.Text);
				int bisKundennummer = Int32.Parse(TextBoxBisKundennummer.Text);

				DateTime vonDatum = DateTimePickerVonDatum.Value;
				// The upper date is moved to 23:59:59 of its day, so a pick of 14:30 still takes
				// in offers from later that day.
				DateTime bisDatum = DateTimePickerBisDatum.Value;

				//Ende des Tages
				bisDatum = new DateTime(bisDatum.Year,bisDatum.Month,bisDatum.Day,23,59,59);

				if (CheckBoxAngebotslistegesamt.Checked)
					reports.Add(new AngebotslisteGesamt(_FirmenDaten, vonNummer, bisNummer, vonKundennummer, bisKundennummer, vonDatum, bisDatum));

				if (CheckBoxAngebotslisteMitTagessummen.Checked)
					reports.Add(new AngebotslisteGesamtTagessummen(_FirmenDaten, vonNummer, bisNummer, vonKundennummer, bisKundennummer, vonDatum, bisDatum));
				
				// This report and the next are the same class; only the last flag differs, false
				// here and true for single sheets.
				if (CheckBoxAngebotslisteMitEinzelpositionen.Checked)
					reports.Add(new AngebotslisteEinzelposition(_FirmenDaten, vonNummer, bisNummer, vonKundennummer, bisKundennummer, vonDatum, bisDatum,false));
			
				if (CheckBoxAngebotsblätterEinzeln.Checked)
					reports.Add(new AngebotslisteEinzelposition(_FirmenDaten, vonNummer, bisNummer, vonKundennummer, bisKundennummer, vonDatum, bisDatum, true));

				// May be empty if no box is checked.
				return reports;
			}
		}
	}
}
