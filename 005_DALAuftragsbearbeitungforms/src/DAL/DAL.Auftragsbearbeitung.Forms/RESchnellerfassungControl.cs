/*
 * A Windows Forms control for quick entry of order headers and their position lines, with optional
 * immediate invoice printing on save. The customer boxes, the order-number box and the menu
 * shortcuts all lead into the single header object _AktuelleKopfzeile, loaded mostly through
 * SwitchToAuftrag. Each change follows the same order: cancel the current edit, clear the data
 * bindings, load or change the header, rebind, then call UpdateView to redraw. KundenTextBoxes is
 * only created in OnCreateControl, so InitViewLists needs that to have run first.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data;

using DAL.Common;
using DAL.Common.Reports;
using DAL.Common.Forms;
using DAL.Common.DBAL;
using DAL.Stammdaten;
using DAL.Konstante;
using DAL.Konstante.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Kontakt.Forms;
using DAL.Konfiguration;
using PS = DAL.Konstante.ProjektschalterID;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// Keeps one order header at a time and shows its customer, totals, terms and print status
	/// around the position grid.
	/// </summary>
	public class RESchnellerfassungControl: ControlBaseFirmenDaten
	{
		protected System.Windows.Forms.Label LabelKundeninfo;
		#region " Implementationsdetails des Windows.Forms.Control.UserControl Designers "
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.LabelKundeninfo = new System.Windows.Forms.Label();
			this.ComboBoxDrucker = new System.Windows.Forms.ComboBox();
			this.LabelSofortdruck = new System.Windows.Forms.Label();
			this.YesNoSofortdruck = new Teslab.YesNoControl.YesNoControl();
			this.LabelDrucker = new System.Windows.Forms.Label();
			this.LabelAuftragswert = new System.Windows.Forms.Label();
			this.LabelAuftragswertWährung = new System.Windows.Forms.Label();
			this.LabelUSTBetragWährung = new System.Windows.Forms.Label();
			this.LabelUSTBetrag = new System.Windows.Forms.Label();
			this.positionszeilenOverview1 = new PositionszeilenOverviewEx();
			this.panel2 = new System.Windows.Forms.Panel();
			this.TextBoxBezeichnung = new System.Windows.Forms.TextBox();
			this.LabelBezeichnung = new System.Windows.Forms.Label();
			this.TextBoxAuftragsnummer = new TextBoxKopfzeile();
			this.LabelAuftragsnummer = new System.Windows.Forms.Label();
			this.TextBoxKundennummer = new TextBoxKontakt();
			this.LabelMatchcode = new System.Windows.Forms.Label();
			this.TextBoxKundenMatchCode = new TextBoxKontakt();
			this.LabelLabelKundennummer = new System.Windows.Forms.Label();
			this.LabelWarnIfPrinted = new Teslab.BlinkLabel.BlinkLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.LabelDatum = new System.Windows.Forms.Label();
			this.DateTimeRechnungsdatum = new System.Windows.Forms.DateTimePicker();
			this.LabelBrutto = new System.Windows.Forms.Label();
			this.ComboBoxVersandart = new ComboBoxKonstante();
			this.LabelKundenVersandart = new System.Windows.Forms.Label();
			this.ComboBoxZahlungsbedingung = new ComboBoxKonstante();
			this.LabelKundenZahlungsbedingung = new System.Windows.Forms.Label();
			this.ComboBoxLieferbedingung = new ComboBoxKonstante();
			this.LabelKundenLieferbedingung = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.panel2.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelKundeninfo
			// 
			this.LabelKundeninfo.Location = new System.Drawing.Point(344, 8);
			this.LabelKundeninfo.Name = "LabelKundeninfo";
			this.LabelKundeninfo.Size = new System.Drawing.Size(368, 56);
			this.LabelKundeninfo.TabIndex = 0;
			this.LabelKundeninfo.Text = "Kundeninfo";
			// 
			// ComboBoxDrucker
			// 
			this.ComboBoxDrucker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxDrucker.Location = new System.Drawing.Point(664, 32);
			this.ComboBoxDrucker.Name = "ComboBoxDrucker";
			this.ComboBoxDrucker.Size = new System.Drawing.Size(168, 21);
			this.ComboBoxDrucker.TabIndex = 112;
			// 
			// LabelSofortdruck
			// 
			this.LabelSofortdruck.Location = new System.Drawing.Point(576, 8);
			this.LabelSofortdruck.Name = "LabelSofortdruck";
			this.LabelSofortdruck.Size = new System.Drawing.Size(88, 21);
			this.LabelSofortdruck.TabIndex = 111;
			this.LabelSofortdruck.Text = "Sofortdruck";
			// 
			// YesNoSofortdruck
			// 
			this.YesNoSofortdruck.Auswahl1 = "&Ja";
			this.YesNoSofortdruck.Auswahl2 = "&Nein";
			this.YesNoSofortdruck.Location = new System.Drawing.Point(664, 8);
			this.YesNoSofortdruck.Name = "YesNoSofortdruck";
			this.YesNoSofortdruck.Size = new System.Drawing.Size(136, 24);
			this.YesNoSofortdruck.TabIndex = 110;
			this.YesNoSofortdruck.Value = false;
			// 
			// LabelDrucker
			// 
			this.LabelDrucker.Location = new System.Drawing.Point(576, 32);
			this.LabelDrucker.Name = "LabelDrucker";
			this.LabelDrucker.Size = new System.Drawing.Size(88, 21);
			this.LabelDrucker.TabIndex = 109;
			this.LabelDrucker.Text = "Drucker";
			// 
			// LabelAuftragswert
			// 
			this.LabelAuftragswert.Location = new System.Drawing.Point(8, 8);
			this.LabelAuftragswert.Name = "LabelAuftragswert";
			this.LabelAuftragswert.Size = new System.Drawing.Size(152, 21);
			this.LabelAuftragswert.TabIndex = 3;
			this.LabelAuftragswert.Text = "Auftragswert (Netto)";
			// 
			// LabelAuftragswertWährung
			// 
			this.LabelAuftragswertWährung.Location = new System.Drawing.Point(160, 8);
			this.LabelAuftragswertWährung.Name = "LabelAuftragswertWährung";
			this.LabelAuftragswertWährung.Size = new System.Drawing.Size(104, 21);
			this.LabelAuftragswertWährung.TabIndex = 4;
			this.LabelAuftragswertWährung.Text = "Auftragswert";
			// 
			// LabelUSTBetragWährung
			// 
			this.LabelUSTBetragWährung.Location = new System.Drawing.Point(160, 32);
			this.LabelUSTBetragWährung.Name = "LabelUSTBetragWährung";
			this.LabelUSTBetragWährung.Size = new System.Drawing.Size(104, 21);
			this.LabelUSTBetragWährung.TabIndex = 1;
			this.LabelUSTBetragWährung.Text = "USTBetrag";
			// 
			// LabelUSTBetrag
			// 
			this.LabelUSTBetrag.Location = new System.Drawing.Point(8, 32);
			this.LabelUSTBetrag.Name = "LabelUSTBetrag";
			this.LabelUSTBetrag.Size = new System.Drawing.Size(152, 21);
			this.LabelUSTBetrag.TabIndex = 2;
			this.LabelUSTBetrag.Text = "UST - Betrag";
			// 
			// positionszeilenOverview1
			// 
			this.positionszeilenOverview1.BackColor = System.Drawing.SystemColors.Info;
			this.positionszeilenOverview1.BigFont = false;
			this.positionszeilenOverview1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.positionszeilenOverview1.Font = new System.Drawing.Font("Arial", 8F);
			this.positionszeilenOverview1.Location = new System.Drawing.Point(0, 104);
			this.positionszeilenOverview1.Name = "positionszeilenOverview1";
			this.positionszeilenOverview1.SelectedIndex = 0;
			this.positionszeilenOverview1.Size = new System.Drawing.Size(840, 368);
			this.positionszeilenOverview1.TabIndex = 602;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.TextBoxBezeichnung);
			this.panel2.Controls.Add(this.LabelBezeichnung);
			this.panel2.Controls.Add(this.TextBoxAuftragsnummer);
			this.panel2.Controls.Add(this.LabelAuftragsnummer);
			this.panel2.Controls.Add(this.TextBoxKundennummer);
			this.panel2.Controls.Add(this.LabelMatchcode);
			this.panel2.Controls.Add(this.TextBoxKundenMatchCode);
			this.panel2.Controls.Add(this.LabelLabelKundennummer);
			this.panel2.Controls.Add(this.LabelKundeninfo);
			this.panel2.Controls.Add(this.LabelWarnIfPrinted);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(840, 104);
			this.panel2.TabIndex = 603;
			// 
			// TextBoxBezeichnung
			// 
			this.TextBoxBezeichnung.Location = new System.Drawing.Point(136, 80);
			this.TextBoxBezeichnung.MaxLength = 50;
			this.TextBoxBezeichnung.Name = "TextBoxBezeichnung";
			this.TextBoxBezeichnung.Size = new System.Drawing.Size(240, 20);
			this.TextBoxBezeichnung.TabIndex = 607;
			this.TextBoxBezeichnung.Visible = false;
			// 
			// LabelBezeichnung
			// 
			this.LabelBezeichnung.Location = new System.Drawing.Point(8, 80);
			this.LabelBezeichnung.Name = "LabelBezeichnung";
			this.LabelBezeichnung.Size = new System.Drawing.Size(112, 21);
			this.LabelBezeichnung.TabIndex = 606;
			this.LabelBezeichnung.Text = "Bezeichnung";
			this.LabelBezeichnung.Visible = false;
			// 
			// TextBoxAuftragsnummer
			// 
			this.TextBoxAuftragsnummer.DefaultValue = null;
			this.TextBoxAuftragsnummer.KopfzeileItemView = null;
			this.TextBoxAuftragsnummer.Location = new System.Drawing.Point(136, 56);
			this.TextBoxAuftragsnummer.MaxLength = 8;
			this.TextBoxAuftragsnummer.Name = "TextBoxAuftragsnummer";
			this.TextBoxAuftragsnummer.SearchColumn = KopfzeileViewListSortColumns.Verwaltungsnummer;
			this.TextBoxAuftragsnummer.Size = new System.Drawing.Size(112, 20);
			this.TextBoxAuftragsnummer.TabIndex = 42;
			this.TextBoxAuftragsnummer.Text = "-1";
			this.TextBoxAuftragsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxAuftragsnummer.Verwaltungsnummer = -1;
			this.TextBoxAuftragsnummer.KopfzeileChanged += new System.EventHandler(this.TextBoxAuftragsnummer_KopfzeileChanged);
			// 
			// LabelAuftragsnummer
			// 
			this.LabelAuftragsnummer.Location = new System.Drawing.Point(8, 56);
			this.LabelAuftragsnummer.Name = "LabelAuftragsnummer";
			this.LabelAuftragsnummer.Size = new System.Drawing.Size(112, 21);
			this.LabelAuftragsnummer.TabIndex = 41;
			this.LabelAuftragsnummer.Text = "Auftragsnummer";
			// 
			// TextBoxKundennummer
			// 
			this.TextBoxKundennummer.DefaultValue = null;
			this.TextBoxKundennummer.KontaktView = null;
			this.TextBoxKundennummer.Location = new System.Drawing.Point(136, 8);
			this.TextBoxKundennummer.MaxLength = 6;
			this.TextBoxKundennummer.Name = "TextBoxKundennummer";
			this.TextBoxKundennummer.SearchColumn = KontaktViewListSortColumns.Nummer;
			this.TextBoxKundennummer.Size = new System.Drawing.Size(192, 20);
			this.TextBoxKundennummer.TabIndex = 33;
			this.TextBoxKundennummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelMatchcode
			// 
			this.LabelMatchcode.Location = new System.Drawing.Point(8, 32);
			this.LabelMatchcode.Name = "LabelMatchcode";
			this.LabelMatchcode.Size = new System.Drawing.Size(112, 21);
			this.LabelMatchcode.TabIndex = 32;
			this.LabelMatchcode.Text = "MatchCode";
			// 
			// TextBoxKundenMatchCode
			// 
			this.TextBoxKundenMatchCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.TextBoxKundenMatchCode.DefaultValue = null;
			this.TextBoxKundenMatchCode.KontaktView = null;
			this.TextBoxKundenMatchCode.Location = new System.Drawing.Point(136, 32);
			this.TextBoxKundenMatchCode.MaxLength = 45;
			this.TextBoxKundenMatchCode.Name = "TextBoxKundenMatchCode";
			this.TextBoxKundenMatchCode.SearchColumn = KontaktViewListSortColumns.Matchcode;
			this.TextBoxKundenMatchCode.Size = new System.Drawing.Size(152, 20);
			this.TextBoxKundenMatchCode.TabIndex = 34;
			// 
			// LabelLabelKundennummer
			// 
			this.LabelLabelKundennummer.Location = new System.Drawing.Point(8, 8);
			this.LabelLabelKundennummer.Name = "LabelLabelKundennummer";
			this.LabelLabelKundennummer.Size = new System.Drawing.Size(108, 21);
			this.LabelLabelKundennummer.TabIndex = 31;
			this.LabelLabelKundennummer.Text = "Kundennummer";
			// 
			// LabelWarnIfPrinted
			// 
			this.LabelWarnIfPrinted.Blinken = true;
			this.LabelWarnIfPrinted.BlinkFarbe = System.Drawing.Color.Red;
			this.LabelWarnIfPrinted.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LabelWarnIfPrinted.ForeColor = System.Drawing.SystemColors.Control;
			this.LabelWarnIfPrinted.Location = new System.Drawing.Point(384, 84);
			this.LabelWarnIfPrinted.Name = "LabelWarnIfPrinted";
			this.LabelWarnIfPrinted.Size = new System.Drawing.Size(328, 21);
			this.LabelWarnIfPrinted.TabIndex = 605;
			this.LabelWarnIfPrinted.Text = "Achtung: Rechnung wurde bereits gedruckt!";
			this.LabelWarnIfPrinted.Visible = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.LabelDatum);
			this.panel1.Controls.Add(this.DateTimeRechnungsdatum);
			this.panel1.Controls.Add(this.LabelBrutto);
			this.panel1.Controls.Add(this.ComboBoxVersandart);
			this.panel1.Controls.Add(this.LabelKundenVersandart);
			this.panel1.Controls.Add(this.ComboBoxZahlungsbedingung);
			this.panel1.Controls.Add(this.LabelKundenZahlungsbedingung);
			this.panel1.Controls.Add(this.ComboBoxLieferbedingung);
			this.panel1.Controls.Add(this.LabelKundenLieferbedingung);
			this.panel1.Controls.Add(this.ComboBoxDrucker);
			this.panel1.Controls.Add(this.LabelSofortdruck);
			this.panel1.Controls.Add(this.YesNoSofortdruck);
			this.panel1.Controls.Add(this.LabelDrucker);
			this.panel1.Controls.Add(this.LabelAuftragswert);
			this.panel1.Controls.Add(this.LabelAuftragswertWährung);
			this.panel1.Controls.Add(this.LabelUSTBetragWährung);
			this.panel1.Controls.Add(this.LabelUSTBetrag);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 472);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(840, 80);
			this.panel1.TabIndex = 604;
			// 
			// LabelDatum
			// 
			this.LabelDatum.Location = new System.Drawing.Point(576, 56);
			this.LabelDatum.Name = "LabelDatum";
			this.LabelDatum.Size = new System.Drawing.Size(57, 21);
			this.LabelDatum.TabIndex = 199;
			this.LabelDatum.Text = "Datum";
			// 
			// DateTimeRechnungsdatum
			// 
			this.DateTimeRechnungsdatum.Location = new System.Drawing.Point(639, 56);
			this.DateTimeRechnungsdatum.Name = "DateTimeRechnungsdatum";
			this.DateTimeRechnungsdatum.Size = new System.Drawing.Size(193, 20);
			this.DateTimeRechnungsdatum.TabIndex = 198;
			// 
			// LabelBrutto
			// 
			this.LabelBrutto.Location = new System.Drawing.Point(160, 56);
			this.LabelBrutto.Name = "LabelBrutto";
			this.LabelBrutto.Size = new System.Drawing.Size(104, 21);
			this.LabelBrutto.TabIndex = 197;
			this.LabelBrutto.Text = "Brutto Betrag";
			// 
			// ComboBoxVersandart
			// 
			this.ComboBoxVersandart.DefaultValue = null;
			this.ComboBoxVersandart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxVersandart.Konstanten = null;
			this.ComboBoxVersandart.Location = new System.Drawing.Point(376, 8);
			this.ComboBoxVersandart.Name = "ComboBoxVersandart";
			this.ComboBoxVersandart.SelectedKonstante = null;
			this.ComboBoxVersandart.SelectedKonstanteNummer = -1;
			this.ComboBoxVersandart.SelectedKonstanteWert = "";
			this.ComboBoxVersandart.Size = new System.Drawing.Size(192, 21);
			this.ComboBoxVersandart.TabIndex = 194;
			// 
			// LabelKundenVersandart
			// 
			this.LabelKundenVersandart.Location = new System.Drawing.Point(264, 8);
			this.LabelKundenVersandart.Name = "LabelKundenVersandart";
			this.LabelKundenVersandart.Size = new System.Drawing.Size(112, 21);
			this.LabelKundenVersandart.TabIndex = 192;
			this.LabelKundenVersandart.Text = "Versandart";
			// 
			// ComboBoxZahlungsbedingung
			// 
			this.ComboBoxZahlungsbedingung.DefaultValue = null;
			this.ComboBoxZahlungsbedingung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxZahlungsbedingung.Konstanten = null;
			this.ComboBoxZahlungsbedingung.Location = new System.Drawing.Point(376, 56);
			this.ComboBoxZahlungsbedingung.Name = "ComboBoxZahlungsbedingung";
			this.ComboBoxZahlungsbedingung.SelectedKonstante = null;
			this.ComboBoxZahlungsbedingung.SelectedKonstanteNummer = -1;
			this.ComboBoxZahlungsbedingung.SelectedKonstanteWert = "";
			this.ComboBoxZahlungsbedingung.Size = new System.Drawing.Size(192, 21);
			this.ComboBoxZahlungsbedingung.TabIndex = 196;
			// 
			// LabelKundenZahlungsbedingung
			// 
			this.LabelKundenZahlungsbedingung.Location = new System.Drawing.Point(264, 56);
			this.LabelKundenZahlungsbedingung.Name = "LabelKundenZahlungsbedingung";
			this.LabelKundenZahlungsbedingung.Size = new System.Drawing.Size(112, 21);
			this.LabelKundenZahlungsbedingung.TabIndex = 193;
			this.LabelKundenZahlungsbedingung.Text = "Zahlungsbedingung";
			// 
			// ComboBoxLieferbedingung
			// 
			this.ComboBoxLieferbedingung.DefaultValue = null;
			this.ComboBoxLieferbedingung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxLieferbedingung.Konstanten = null;
			this.ComboBoxLieferbedingung.Location = new System.Drawing.Point(376, 32);
			this.ComboBoxLieferbedingung.Name = "ComboBoxLieferbedingung";
			this.ComboBoxLieferbedingung.SelectedKonstante = null;
			this.ComboBoxLieferbedingung.SelectedKonstanteNummer = -1;
			this.ComboBoxLieferbedingung.SelectedKonstanteWert = "";
			this.ComboBoxLieferbedingung.Size = new System.Drawing.Size(192, 21);
			this.ComboBoxLieferbedingung.TabIndex = 195;
			// 
			// LabelKundenLieferbedingung
			// 
			this.LabelKundenLieferbedingung.Location = new System.Drawing.Point(264, 32);
			this.LabelKundenLieferbedingung.Name = "LabelKundenLieferbedingung";
			this.LabelKundenLieferbedingung.Size = new System.Drawing.Size(112, 21);
			this.LabelKundenLieferbedingung.TabIndex = 191;
			this.LabelKundenLieferbedingung.Text = "Lieferbedingung";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 21);
			this.label1.TabIndex = 3;
			this.label1.Text = "Gesamtwert (Brutto)";
			// 
			// RESchnellerfassungControl
			// 
			this.Controls.Add(this.positionszeilenOverview1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.HeaderText = "Schnellerfassung Aufträge";
			this.Name = "RESchnellerfassungControl";
			this.Size = new System.Drawing.Size(840, 552);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		protected DAL.Kontakt.Forms.TextBoxKontakt TextBoxKundennummer;
		protected System.Windows.Forms.Label LabelMatchcode;
		protected DAL.Kontakt.Forms.TextBoxKontakt TextBoxKundenMatchCode;
		protected System.Windows.Forms.Label LabelLabelKundennummer;
		protected DAL.Auftrag.Forms.TextBoxKopfzeile TextBoxAuftragsnummer;
		protected System.Windows.Forms.Label LabelAuftragsnummer;
		protected System.Windows.Forms.Label LabelAuftragswert;	
		protected System.Windows.Forms.Label LabelAuftragswertWährung;
		protected System.Windows.Forms.Label LabelUSTBetragWährung;
		protected System.Windows.Forms.Label LabelUSTBetrag;		
		private PositionszeilenOverviewEx positionszeilenOverview1;
		protected System.Windows.Forms.ComboBox ComboBoxDrucker;
		protected System.Windows.Forms.Label LabelSofortdruck;
		protected Teslab.YesNoControl.YesNoControl YesNoSofortdruck;
		protected System.Windows.Forms.Label LabelDrucker;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		protected Teslab.BlinkLabel.BlinkLabel LabelWarnIfPrinted;
		protected DAL.Konstante.Forms.ComboBoxKonstante ComboBoxVersandart;
		protected System.Windows.Forms.Label LabelKundenVersandart;		
		protected DAL.Konstante.Forms.ComboBoxKonstante ComboBoxZahlungsbedingung;
		protected System.Windows.Forms.Label LabelKundenZahlungsbedingung;		
		protected DAL.Konstante.Forms.ComboBoxKonstante ComboBoxLieferbedingung;
		protected System.Windows.Forms.Label LabelKundenLieferbedingung;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.Label LabelBrutto;
		protected System.Windows.Forms.TextBox TextBoxBezeichnung;
		protected System.Windows.Forms.Label LabelBezeichnung;
		private System.Windows.Forms.DateTimePicker DateTimeRechnungsdatum;
		protected System.Windows.Forms.Label LabelDatum;

		/// <summary>
		/// KeineAdresse stands for "no customer chosen". New_Click does nothing while this field
		/// holds it.
		/// </summary>
		private KontaktItemView _AktuellerKunde = KontaktItemView.KeineAdresse;
		/// <summary>
		/// Reused for every order: Refresh, New, Clear and Delete change this one object in place.
		/// The base class reaches the same instance through _AktuellesDALStateItem.
		/// </summary>
		private AuftragKopfzeile _AktuelleKopfzeile = null;
		/// <summary>
		/// Joins the number and matchcode boxes into one customer picker. It stays null until
		/// OnCreateControl runs.
		/// </summary>
		protected DAL.Kontakt.Forms.JoinedKontaktTextBoxes KundenTextBoxes;


		/// <summary>
		/// Passes null company data and adds no menu items or handlers, so _AktuelleKopfzeile stays
		/// null.
		/// </summary>
		public RESchnellerfassungControl(): base(null)
		{
			InitializeComponent();			
		}

		public RESchnellerfassungControl(FirmenDaten fd) : base(fd)
		{						
			InitializeComponent();
			
			AddMenuItem("Neuer Auftrag", new EventHandler(New_Click),				Shortcut.F2);
			AddMenuItem("Vorheriger Auftrag", new EventHandler(Backward_Click),		Shortcut.F3);
			AddMenuItem("Nächster Auftrag", new EventHandler(Forward_Click),		Shortcut.F4);
			AddMenuItem("Auftrag Speichern", new EventHandler(Save_Click),			Shortcut.F6);
			AddMenuItem("Auftrag Löschen", new EventHandler(Delete_Click),			Shortcut.F7);
			AddMenuItem("Schriftgröße Ändern", new EventHandler(Change_FontSize),	Shortcut.CtrlF);
			
			// This is the header object used for the whole life of the control. The base class
			// tracks its edit state through the assignment below.
			_AktuelleKopfzeile = new AuftragKopfzeile(_FirmenDaten, false);

			//Base-Controls
			_AktuellesDALStateItem = _AktuelleKopfzeile;

			//Events verdrahten
			positionszeilenOverview1.PositionChanged += new EventHandler(PositionChanged);
		}

		public override void InitViewLists()
		{
			
			if (DesignMode)
				return;

			positionszeilenOverview1.Firmendaten = _FirmenDaten;
		
			KundenTextBoxes.KontaktViewList = _FirmenDaten.KundenViewList;
			ComboBoxVersandart.Konstanten = _FirmenDaten.Konstanten.Versandart;
			ComboBoxLieferbedingung.Konstanten = _FirmenDaten.Konstanten.Lieferbedingung;
			ComboBoxZahlungsbedingung.Konstanten = _FirmenDaten.Konstanten.Zahlungsbedingung;
			

			// The printer list positions matter to Print: index 0 is the default printer, index 1
			// is screen preview only, and index 2 onward are installed printer names.
			ComboBoxDrucker.Items.Clear();			
			ComboBoxDrucker.Items.Add("Standarddrucker");
			ComboBoxDrucker.Items.Add("Nur am Bildschirm anzeigen");
			foreach(string sPrinter in PrinterSettings.InstalledPrinters)
				ComboBoxDrucker.Items.Add(sPrinter);
			ComboBoxDrucker.SelectedIndex = 0;
						
			
			base.InitViewLists ();
		}			


		protected override void OnCreateControl()
		{
			if (DesignMode)
				return;

			// Built here rather than in the constructor. Its KontaktChanged event drives
			// KundeChanged.
			KundenTextBoxes = new JoinedKontaktTextBoxes(TextBoxKundennummer, TextBoxKundenMatchCode);		
			KundenTextBoxes.DefaultValue = KontaktItemView.KeineAdresse;
			KundenTextBoxes.KontaktChanged += new EventHandler(KundeChanged);

			base.OnCreateControl ();	
			// Starts from int.MaxValue and goes backwards across all customers, so the control
			// opens on the highest-numbered order found.
			SwitchToAuftrag(null, int.MaxValue, FetchDirection.prior);
		}

		private void KundeChanged(object sender, EventArgs e)
		{
			// The cast assumes the event always carries KontaktChangedEventArgs.
			_AktuellerKunde =  ((KontaktChangedEventArgs )e).KontaktView;
			System.Diagnostics.Debug.Assert(_AktuellerKunde != null);
			// For a real customer, load that customer's last order. For "no customer", drop the
			// pending edit and empty the header so UpdateView shows the empty state.
			if (_AktuellerKunde != KontaktItemView.KeineAdresse)
				SwitchToAuftrag(_AktuellerKunde, int.MaxValue, FetchDirection.prior);
			else
			{
				CancelCurrentEdit();
				ClearDataBindings();
				_AktuelleKopfzeile.Clear();
			}
			// The order-number lookup box only offers orders of the current customer.
			TextBoxAuftragsnummer.KopfzeileViewList = _FirmenDaten.AuftragViewList(_AktuellerKunde, false);
			UpdateView();
		}


		/// <summary>
		/// Loads the order at or next to VerwaltungsNummer in direction dir, limited to Kunde when
		/// one is given. If next or prior finds nothing, it tries again from -1 going next or from
		/// int.MaxValue going prior, so paging past either end retries from the other end. With
		/// current, nothing is retried and the header may stay empty.
		/// </summary>
		private void SwitchToAuftrag(KontaktItemView Kunde, int VerwaltungsNummer, FetchDirection dir)
		{
						
			CancelCurrentEdit();
			ClearDataBindings();
			

			//AuftragsID trifft die Auswahl
			if (Kunde != null && Kunde != KontaktItemView.KeineAdresse)
				_AktuelleKopfzeile.Refresh(Kunde, VerwaltungsNummer, dir, _FirmenDaten.Konstanten);
			else
				_AktuelleKopfzeile.Refresh(VerwaltungsNummer, dir, _FirmenDaten.Konstanten);

			if (!_AktuelleKopfzeile.Empty)			
			{
				KopfzeileItem auf = _AktuelleKopfzeile;
				// With a null Kunde the loaded order may belong to another customer, so the
				// customer boxes follow the order.
				KundenTextBoxes.KontaktView = auf.Kunde;
			}

			if (_AktuelleKopfzeile.Empty && dir == FetchDirection.next)
			{
				if (Kunde != null && Kunde != KontaktItemView.KeineAdresse)
					_AktuelleKopfzeile.Refresh(Kunde, -1, FetchDirection.next, _FirmenDaten.Konstanten);
				else
					_AktuelleKopfzeile.Refresh( -1, FetchDirection.next, _FirmenDaten.Konstanten);
			}

			if (_AktuelleKopfzeile.Empty && dir == FetchDirection.prior)
			{
				if (Kunde != null && Kunde != KontaktItemView.KeineAdresse)
					_AktuelleKopfzeile.Refresh(Kunde, int.MaxValue, FetchDirection.prior, _FirmenDaten.Konstanten);
				else
					_AktuelleKopfzeile.Refresh( int.MaxValue, FetchDirection.prior, _FirmenDaten.Konstanten);
			}
			
			SetupDataBindings();
			UpdateView();
			
			// Focus moves to the grid only when the order already has lines.
			if (_AktuelleKopfzeile.PositionszeileList.Count > 0)
				positionszeilenOverview1.Select();
		}
		
		public override bool BindToData()
		{
			// Returns true without binding anything; bindings are set up by SetupDataBindings on
			// the load paths.
			return true;
		}


		public override void UpdateView()
		{						
			string label;						

			if (!_AktuelleKopfzeile.Empty)
			{				
				KopfzeileItem auf = _AktuelleKopfzeile;
						
				// A header still in addNew state cannot be left by typing another order number.
				TextBoxAuftragsnummer.Enabled = !(auf.ItemState == DALItemState.addNew);
				KundenTextBoxes.KontaktView = auf.Kunde;
				// Keeps _AktuellerKunde in step with the customer of the shown order.
				_AktuellerKunde = KundenTextBoxes.KontaktView;


				positionszeilenOverview1.Auftrag = _AktuelleKopfzeile;
									
				label = _AktuelleKopfzeile.Kundenname;
				string telefon = auf.Kunde.Telefon;
				if (telefon.Length > 0)
					label = label + "\nTel: " + telefon; //Telefonnummer anzeigen, falls vorhanden
				// Label lines are the customer number, the name, and the phone only when it is not
				// empty.
				label = auf.Kunde.Nummer + "\n" + label;//Kundennummer anzeigen
				LabelKundeninfo.Text = label;
				
				
				TextBoxAuftragsnummer.KopfzeileItemView = new KopfzeileItemView(_AktuelleKopfzeile);
				
				// All three amounts are summed from the positions. The format gives grouped
				// thousands and two decimals, e.g. 1234.5 shows as 1,234.50 under an English
				// culture.
				LabelAuftragswertWährung.Text = _AktuelleKopfzeile.NettoAuftragswert(Berechnungsgrundlage.SummePositionen).ToString("###,###,##0.00") + " " + auf.Währung.Bezeichnung;
				LabelUSTBetragWährung.Text = _AktuelleKopfzeile.USTBetrag(Berechnungsgrundlage.SummePositionen).ToString("###,###,##0.00") + " " + auf.Währung.Bezeichnung;
				LabelBrutto.Text = _AktuelleKopfzeile.BruttoAuftragswert(Berechnungsgrundlage.SummePositionen).ToString("###,###,##0.00") + " " + auf.Währung.Bezeichnung;

				positionszeilenOverview1.Enabled = true;
				panel1.Enabled = true;

				LabelWarnIfPrinted .Text = "Achtung: Rechnung wurde bereits gedruckt! Re.Nr.: " + auf.Rechnungsnummer;
				// The warning depends on status numbers rising with progress: any status at or
				// past "invoice printed" shows it.
				LabelWarnIfPrinted.Visible = auf.Status.Nummer >= _FirmenDaten.Programmsteuerkonstanten.Rechnung_gedruckt.Nummer;

				KopfzeileItem kopfzeile =  _AktuelleKopfzeile;
				
				ComboBoxLieferbedingung.SelectedDALItemView = kopfzeile.Lieferbedingung;
				ComboBoxVersandart.SelectedDALItemView = kopfzeile.Versandart;
				ComboBoxZahlungsbedingung.SelectedDALItemView = kopfzeile.Zahlungsbedingung;
				TextBoxBezeichnung.Text = kopfzeile.Bezeichnung;
				// A header without an invoice number (0) shows today. Save_Click writes the picker
				// back, so such an order takes the date of the day it is saved.
				if (kopfzeile.Rechnungsnummer == 0)
					DateTimeRechnungsdatum.Value = DateTime.Today.Date;
				else				
					DateTimeRechnungsdatum.Value = kopfzeile.Rechnungsdatum;
				
			}

			else
			{
				LabelWarnIfPrinted.Visible = false;
				TextBoxAuftragsnummer.Enabled = true;
				positionszeilenOverview1.Auftrag = null;
				// Trim removes the edge spaces left when some name parts are empty.
				label = (_AktuellerKunde.Name + " " + _AktuellerKunde.Zuname + " " + _AktuellerKunde.Name2 + " " + _AktuellerKunde.Name3).Trim();
				label = label + "\n" + _AktuellerKunde.Adresse;
				if (_AktuellerKunde.Telefon.Length > 0)
					label = label + "\nTel:" +  _AktuellerKunde.Telefon; //Telefonnummer anzeigen, falls vorhanden
				LabelKundeninfo.Text = label;				
				
				TextBoxAuftragsnummer.KopfzeileItemView = KopfzeileItemView.LeereKopfzeile;
				positionszeilenOverview1.Enabled = false;
				panel1.Enabled = false;
				
				LabelAuftragswertWährung.Text = "";
				LabelUSTBetragWährung.Text = "";
				LabelBrutto.Text = "";
				TextBoxBezeichnung.Text = "";
			}
			if (_AktuellerKunde != null)
				TextBoxAuftragsnummer.KopfzeileViewList = _FirmenDaten.AuftragViewList(_AktuellerKunde, false);

			bool sichtbar = false;
			// The description field appears only when the ProKunde project switch contains one of
			// the two markers listed.
			if (_FirmenDaten.Projektschalter(PS.ProKunde).IndexOf("TELRIREX") > -1) sichtbar = true;
			else if (_FirmenDaten.Projektschalter(PS.ProKunde).IndexOf("MIBEDOR") > -1) sichtbar = true;
			LabelBezeichnung.Visible= sichtbar;		
			TextBoxBezeichnung.Visible= sichtbar;		
		}


		protected void New_Click(object sender, EventArgs e)
		{
			if (_AktuellerKunde == KontaktItemView.KeineAdresse)
				return;
			
			int kundenNummer = 0;
			Kontakt.Kontakt kunde = new DAL.Kontakt.Kontakt(_FirmenDaten);
			try
			{			
				// The customer is read again from the number text. A parse or load failure is
				// swallowed and leaves kunde empty, which stops the method below.
				kundenNummer = int.Parse(TextBoxKundennummer.Text);
				kunde.Refresh(kundenNummer, FetchDirection.current);
			}
			catch{}

			if (kunde.Empty)
				return;
		
			CancelCurrentEdit();
			ClearDataBindings();
			
			// Uses the default order type and no separate billing address. Update stores the
			// header at once, before any position exists.
			_AktuelleKopfzeile.New(_FirmenDaten.Standardwerte[KonstanteKennung.Auftragsart], kunde, Standardwerte.KeineRechnungsanschrift, _FirmenDaten);
			_AktuelleKopfzeile.Update();

			SetupDataBindings();
			UpdateView();
			
			positionszeilenOverview1.Select();
			// Opens entry of the first position straight away.
			positionszeilenOverview1.New_Position(this, System.EventArgs.Empty);
		}

		protected void Backward_Click(object sender, EventArgs e)
		{
			if (_AktuelleKopfzeile.Empty)
				return;

			KopfzeileItem kopfzeile = _AktuelleKopfzeile;
			// A null Kunde lets paging cross all customers' orders. The Empty check above means
			// the Verwaltungsnummer branch is the one taken.
			int kopfzeileID = ((object) kopfzeile == (object)null) ? int.MaxValue : kopfzeile.Verwaltungsnummer;

			SwitchToAuftrag(null, kopfzeileID, FetchDirection.prior);
		}
		
		protected void Forward_Click(object sender, EventArgs e)
		{
			if (_AktuelleKopfzeile.Empty)
				return;

			KopfzeileItem kopfzeile = _AktuelleKopfzeile;
			int kopfzeileID = ((object) kopfzeile == (object)null) ? -1 : kopfzeile.Verwaltungsnummer;

			SwitchToAuftrag(null, kopfzeileID, FetchDirection.next);
		}

		protected void Delete_Click(object sender, EventArgs e)
		{
			if (_AktuelleKopfzeile.Empty)
				return;

			DialogResult res;
			// Only stored orders ask for confirmation. A new, unsaved header is deleted without a
			// prompt, and No is the default button.
			if (_AktuelleKopfzeile.ItemState != DALItemState.addNew)
			{
				res = MessageBox.Show(null, "Soll der aktuelle Auftrag tatsächlich gelöscht werden?", "Sicherheitsabfrage", 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question,
					MessageBoxDefaultButton.Button2);
				if (res == DialogResult.No)
					return;
			}

			CancelCurrentEdit();
			ClearDataBindings();

			KopfzeileItem kopfzeile = _AktuelleKopfzeile;
			// The number is taken before Delete, so the switch below can move to the previous
			// order of the same customer.
			int kopfzeileID = ((object) kopfzeile == (object)null) ? int.MaxValue : kopfzeile.Verwaltungsnummer;
			_AktuelleKopfzeile.Delete();
			
			SwitchToAuftrag(_AktuellerKunde, kopfzeileID, FetchDirection.prior);
		}		

		protected void Save_Click(object sender, EventArgs e)
		{	
			// Commits bound edits before the combo and picker values are copied into the header.
			EndCurrentEdit();			
			ClearDataBindings();

			if (_AktuelleKopfzeile.Empty)
				return;
			KonstanteItemView status = _FirmenDaten.Programmsteuerkonstanten.Auftrag_erfasst;

			KopfzeileItem kopfzeile =  _AktuelleKopfzeile;
			kopfzeile.Versandart = ComboBoxVersandart.SelectedKonstante;
			kopfzeile.Lieferbedingung = ComboBoxLieferbedingung.SelectedKonstante;
			kopfzeile.Zahlungsbedingung = ComboBoxZahlungsbedingung.SelectedKonstante;
			kopfzeile.Bezeichnung = TextBoxBezeichnung.Text;
			kopfzeile.Rechnungsdatum = DateTimeRechnungsdatum.Value;
			// The status is raised to "order entered" but never lowered.
			if (kopfzeile.Status.Nummer < status.Nummer)
				kopfzeile.Status = status;

			// The invoice-print flag is set only when the status is exactly "order entered".
			if (kopfzeile.Status == status)				
				kopfzeile.RE_Drucken = true;
			
			//Rechnung drucken
			try
			{
				// Returning here still runs the finally block, so the header is stored, but the
				// UpdateView at the end is skipped.
				if (!YesNoSofortdruck.Value)
					return;

				Programmsteuerkonstanten ps = _FirmenDaten.Programmsteuerkonstanten;
				// Prints only if no invoice was printed yet and the order type number is not 5.
				if (kopfzeile.Status.Nummer < ps.Rechnung_gedruckt.Nummer && kopfzeile.Auftragsart.Nummer != 5) //kein Intercompany-Auftrag
				{
					// Creates the invoice with the chosen date. The returned ID selects the
					// document data for the report.
					Guid ID = _AktuelleKopfzeile.EinzelRechnungErstellen((DateTime)kopfzeile.Rechnungsdatum);
					DataSet report = Kopfzeile.Beleg(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, ID, Belegart.Rechnung);
					MLReport doc = Auftrag.Reports.IXDANIA.Create(_FirmenDaten, report, Belegart.Rechnung, Drucker.Rechnungdrucker, _FirmenDaten.Projektschalter(PS.ProKunde));
					BelegKonfigurationItemView konfiguration = _FirmenDaten.Konfigurationen.Rechnung(((KopfzeileItem) _AktuelleKopfzeile).Auftragsart);
					// The copy count comes from the header, and the copy flag from the invoice
					// configuration for this order type.
					Print(doc, ((KopfzeileItem) _AktuelleKopfzeile).Anzahl_Rechnungen, konfiguration[BelegKonfigId.DruckErfolgte]);
				}
			}
			catch(Exception ex)
			{
				// A print failure only shows a warning; the finally block still saves the header.
				MessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				// Once the delivery note status is reached, the immediate-print setting is taken
				// from the configuration for this order type.
				if (kopfzeile.Status.Nummer >= _FirmenDaten.Programmsteuerkonstanten.Lieferschein_gedruckt.Nummer)
				{
					((AuftragKopfzeile) _AktuelleKopfzeile).KopfzeileItem.Sofortdruck = _FirmenDaten.Konfigurationen.Sofortdruck(kopfzeile.Auftragsart).Value;
				}
				
				_AktuelleKopfzeile.Update();
				
				positionszeilenOverview1.EndEdit();
			}
			
			UpdateView();

		}
		protected void Print(MLReport doc, int Count, bool PrintCopy)
		{			
			// A count of zero or less prints nothing and shows no preview.
			if (Count <= 0)
				return;

			
			// Only indexes from 2 on are real printer names, so only they replace the printer in
			// doc.
			if (ComboBoxDrucker.SelectedIndex > 1)
				doc.PrinterSettings.PrinterName = ComboBoxDrucker.SelectedItem as string;


			// Preview ignores Count; index 0 prints on the default printer.
			if (ComboBoxDrucker.SelectedIndex == 1)
				MLReportPreview.Show(doc);
			else
				doc.PrintToPrinter(Count, PrintCopy);		
		}


		protected void Change_FontSize(object sender, EventArgs e)
		{
			positionszeilenOverview1.BigFont = !positionszeilenOverview1.BigFont;
		}

		private void PositionChanged(object sender, EventArgs e)
		{			
			// A changed position alters the totals, so the whole view is redrawn.
			UpdateView();
		}

		private void TextBoxAuftragsnummer_KopfzeileChanged(object sender, EventArgs e)
		{
			
			// Uses direction current, so an unknown number is not retried and leaves an empty
			// header.
			SwitchToAuftrag(TextBoxKundennummer.KontaktView, TextBoxAuftragsnummer.KopfzeileItemView.Verwaltungsnummer, FetchDirection.current); 		
		}
	}
}
