/*
 * Shows and edits the header data of the current order inside a parent AuftragControl, which
 * supplies the current header item, the company data and the current customer. OnCreateControl
 * takes the parent and seeds the print-with-price flags, InitViewLists fills the selection lists
 * and the printer list, BindToData attaches the header item's properties to the controls, and
 * UpdateView refreshes derived displays and defaults. Before switching masks, the Back and Cancel
 * menu handlers commit pending edits and remove the bindings, so that a later BindToData can bind
 * again. Print sends a report to the chosen printer or to a screen preview.
 */
namespace DAL.Auftrag.Forms {
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using Teslab.YesNoControl;
using Teslab.AuswahlControl;
using Teslab.DoubleTextBox;
using Teslab.DateTimeKWPicker;
using Teslab.BlinkLabel;
using DAL.Common;
using DAL.Stammdaten;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Konstante;
using DAL.Konstante.Forms;
using DAL.Konfiguration;
using DAL.Auftragsbearbeitung;
using DAL.Common.Forms;
using DAL.Common.Reports;

/// <summary>
/// The base gets no company data of its own; every company-specific lookup here goes through
/// _AuftragControl._FirmenDaten instead.
/// </summary>
public class Kopfzeile2Control : DAL.Common.Forms.ControlBaseFirmenDaten {
	protected Label LabelAuftragsbestätigung;
	protected Label LabelAuftragswert;
	protected Label LabelLieferschein;
	protected ComboBoxKonstante ComboBoxVersandart;
	protected DAL.Konstante.Forms.ZahlungsbedingungControl ZahlungsbedingungKunden;
	protected Label LabelKundenLieferbedingung;
	protected Label LabelKundenZahlungsbedingung;
	protected ComboBoxKonstante ComboBoxLieferbedingung;
	protected ComboBoxKonstante ComboBoxZahlungsbedingung;
	protected Label LabelKundenVersandart;
	protected Label LabelAuftragsbestätigungMitPreis;
	protected Label LabelLieferscheinMitPreis;
	protected YesNoControl YesNoAuftragsbestätigung;
	protected YesNoControl YesNoLieferschein;
	protected YesNoControl YesNoAuftragsbestätigungMitPreis;
	protected YesNoControl YesNoLieferscheinMitPreis;
	protected Label LabelAuftragsrabatt;
	protected Label LabelLieferscheinnummer;
	protected Label LabelAuftragsdatum;
	protected Label LabelLieferdatum;
	protected Label LabelValutadatum;
	protected DAL.Konstante.Forms.ComboBoxKonstante ComboBoxRechnungsart;
	protected DoubleTextBox TextBoxKundenAnzahlAuftragsbestätigungen;
	protected Label LabelKundenRechnungsart;
	protected Label LabelAnzahlAusdrucke;
	protected DoubleTextBox TextBoxKundenAnzahlRechnungen;
	protected DoubleTextBox TextBoxKundenAnzahlLieferscheine;
	protected YesNoControl YesNoSofortdruck;
	protected Label LabelSofortdruck;
	protected DateTimeKWPicker DateTimeLieferdatum;
	protected DateTimePicker DateTimeValutadatum;
	protected DateTimePicker DateTimeAuftragsdatum;
	protected DoubleTextBox TextBoxAuftragsrabatt;
	protected TextBox TextBoxLieferscheinnummer;
	protected Label LabelKundeninfo;
	protected Label LabelAuftragswertWährung;
	/// <summary>
	/// Stays null until OnCreateControl runs, so BindToData and UpdateView check it before use.
	/// </summary>
	protected AuftragControl _AuftragControl=null;
	protected Teslab.AutoScalePanel.AutoScalePanel panel1;
	protected Label LabelKeineSammelrechnung;
	protected YesNoControl YesNoValutadatum;
	protected Label LabelAngebotsdatum;
	protected DateTimePicker DateTimeAngebotsdatum;
	protected DateTimePicker DateTimeRechnungsdatum;
	protected ComboBoxKonstante ComboBoxUSTBefreiungstext;
	protected Label LabelUSTBefreiungstext;
	protected Teslab.BlinkLabel.BlinkLabel LabelWarnInvalidUID;
	protected Label LabelUSTBetragWährung;
	protected Label LabelUSTBetrag;
	protected ComboBox ComboBoxDrucker;
	protected Label LabelDrucker;
	protected ComboBox ComboBoxAuftragsrabattArt;
	protected Label label1;
	protected YesNoControl YesNoFirmenLogo;
	protected Label LabelLager;
	protected ComboBoxKonstante ComboBoxLager;
	protected Label LabelBankverbindungstext;
	protected ComboBoxKonstante ComboBoxBankverbindungstext;

	protected Label LabelVertreterAndrucken;
	protected YesNoControl YesNoVertreterAndrucken;
	protected Label LabelANSummeandrucken;
	protected Label LabelANPreisAndrucken;
	protected YesNoControl YesNoANSummeandrucken;
	protected YesNoControl YesNoANPreisandrucken;
	protected Label LabelREInfo;


	/// <summary>
	/// Registers the three menu entries with their function keys: F3 goes back, F6 saves and F7
	/// cancels.
	/// </summary>
	public Kopfzeile2Control() : base((FirmenDaten)null) {
		InitializeComponent();
		
		AddMenuItem("Zurück", new EventHandler(Back_Click), Shortcut.F3);
		AddMenuItem("Speichern", new EventHandler(Save_Click), Shortcut.F6);
		AddMenuItem("Abbrechen", new EventHandler(Cancel_Click), Shortcut.F7);
	}

	protected override void OnCreateControl() {
		_AuftragControl = this.Parent as AuftragControl;	// first, the Site manager has to been set -> after(!) construction; so I take the hackish way via override OnCreateControl
		base.OnCreateControl();
		if (DesignMode)
			return;
		
		// Shares the parent's current header with the base class as this control's state item,
		// before the null check below.
		_AktuellesDALStateItem = _AuftragControl._AktuelleKopfzeile;
		KopfzeileItem item = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
		if(item == null)
			return;

		// These configured defaults only hold until BindToData binds the same controls to
		// ABPreisJN and LSPreisJN, because adding a binding pushes the item's values into the
		// controls.
		YesNoAuftragsbestätigungMitPreis.Value = _AuftragControl._FirmenDaten.Konfigurationen.Auftragsbestätigung(item.Auftragsart)[BelegKonfigId.zeigePreis];
		YesNoLieferscheinMitPreis.Value = _AuftragControl._FirmenDaten.Konfigurationen.Lieferschein(item.Auftragsart)[BelegKonfigId.zeigePreis];

		// These two controls are created invisible in InitializeComponent, but they are still
		// bound to ANPreisJN and ANSummeJN.
		YesNoANPreisandrucken.Value = true;
		YesNoANSummeandrucken.Value = true;

		}

	public override void InitViewLists() {
		if (DesignMode)
			return;
		
		Konstanten konstanten = _AuftragControl._FirmenDaten.Konstanten;
		ComboBoxVersandart.Konstanten = konstanten.Versandart;
		ComboBoxLieferbedingung.Konstanten = konstanten.Lieferbedingung;
		ComboBoxZahlungsbedingung.Konstanten = konstanten.Zahlungsbedingung;
		ComboBoxRechnungsart.Konstanten = konstanten.Rechnungsart;
		ComboBoxUSTBefreiungstext.Konstanten = konstanten.Umsatzsteuerbefreiungstext;
		ComboBoxLager.Konstanten = konstanten.Lagernummer;
		ComboBoxBankverbindungstext.Konstanten = konstanten.Bankverbindungstext;


		// Binden der Zahlungsbedingung
		ComboBoxZahlungsbedingung.SelectedIndexChanged += new EventHandler(ZahlungsbedingungKunden.ZahlungsbedingungChanged);


		// The list order is fixed: index 0 is the standard printer, index 1 is screen only, and
		// index 2 onward holds the installed printer names. Print relies on these positions.
		ComboBoxDrucker.Items.Clear();
		ComboBoxDrucker.Items.Add("Standarddrucker");
		ComboBoxDrucker.Items.Add("Nur am Bildschirm anzeigen");
		foreach(string strPrinter in PrinterSettings.InstalledPrinters)
			ComboBoxDrucker.Items.Add(strPrinter);
		ComboBoxDrucker.SelectedIndex = 0;
	}


	//	Die Methode InitializeComponent wird vom Windows Form-Designer beim Bearbeiten der Form benötigt.
	//	Verändern Sie den Methodeninhalt nicht mit dem Code-Editor (also so lassen wie ist!).
	private void InitializeComponent() {
		this.LabelAuftragsbestätigung = new System.Windows.Forms.Label();
		this.LabelAuftragswert = new System.Windows.Forms.Label();
		this.LabelLieferschein = new System.Windows.Forms.Label();
		this.ComboBoxVersandart = new DAL.Konstante.Forms.ComboBoxKonstante();
		this.ZahlungsbedingungKunden = new DAL.Konstante.Forms.ZahlungsbedingungControl();
		this.LabelKundenLieferbedingung = new System.Windows.Forms.Label();
		this.LabelKundenZahlungsbedingung = new System.Windows.Forms.Label();
		this.ComboBoxLieferbedingung = new DAL.Konstante.Forms.ComboBoxKonstante();
		this.ComboBoxZahlungsbedingung = new DAL.Konstante.Forms.ComboBoxKonstante();
		this.LabelKundenVersandart = new System.Windows.Forms.Label();
		this.LabelAuftragsbestätigungMitPreis = new System.Windows.Forms.Label();
		this.LabelLieferscheinMitPreis = new System.Windows.Forms.Label();
		this.YesNoAuftragsbestätigung = new Teslab.YesNoControl.YesNoControl();
		this.YesNoLieferschein = new Teslab.YesNoControl.YesNoControl();
		this.YesNoAuftragsbestätigungMitPreis = new Teslab.YesNoControl.YesNoControl();
		this.YesNoLieferscheinMitPreis = new Teslab.YesNoControl.YesNoControl();
		this.LabelAuftragsrabatt = new System.Windows.Forms.Label();
		this.LabelLieferscheinnummer = new System.Windows.Forms.Label();
		this.LabelAuftragsdatum = new System.Windows.Forms.Label();
		this.LabelLieferdatum = new System.Windows.Forms.Label();
		this.LabelValutadatum = new System.Windows.Forms.Label();
		this.ComboBoxRechnungsart = new DAL.Konstante.Forms.ComboBoxKonstante();
		this.TextBoxKundenAnzahlAuftragsbestätigungen = new Teslab.DoubleTextBox.DoubleTextBox();
		this.LabelKundenRechnungsart = new System.Windows.Forms.Label();
		this.LabelAnzahlAusdrucke = new System.Windows.Forms.Label();
		this.TextBoxKundenAnzahlRechnungen = new Teslab.DoubleTextBox.DoubleTextBox();
		this.TextBoxKundenAnzahlLieferscheine = new Teslab.DoubleTextBox.DoubleTextBox();
		this.YesNoSofortdruck = new Teslab.YesNoControl.YesNoControl();
		this.LabelSofortdruck = new System.Windows.Forms.Label();
		this.DateTimeLieferdatum = new Teslab.DateTimeKWPicker.DateTimeKWPicker();
		this.DateTimeValutadatum = new System.Windows.Forms.DateTimePicker();
		this.DateTimeAuftragsdatum = new System.Windows.Forms.DateTimePicker();
		this.TextBoxAuftragsrabatt = new Teslab.DoubleTextBox.DoubleTextBox();
		this.TextBoxLieferscheinnummer = new System.Windows.Forms.TextBox();
		this.LabelKundeninfo = new System.Windows.Forms.Label();
		this.LabelAuftragswertWährung = new System.Windows.Forms.Label();
		this.panel1 = new Teslab.AutoScalePanel.AutoScalePanel();
		this.LabelANSummeandrucken = new System.Windows.Forms.Label();
		this.LabelANPreisAndrucken = new System.Windows.Forms.Label();
		this.YesNoANSummeandrucken = new Teslab.YesNoControl.YesNoControl();
		this.YesNoANPreisandrucken = new Teslab.YesNoControl.YesNoControl();
		this.LabelVertreterAndrucken = new System.Windows.Forms.Label();
		this.YesNoVertreterAndrucken = new Teslab.YesNoControl.YesNoControl();
		this.LabelBankverbindungstext = new System.Windows.Forms.Label();
		this.ComboBoxBankverbindungstext = new DAL.Konstante.Forms.ComboBoxKonstante();
		this.LabelLager = new System.Windows.Forms.Label();
		this.ComboBoxLager = new DAL.Konstante.Forms.ComboBoxKonstante();
		this.YesNoFirmenLogo = new Teslab.YesNoControl.YesNoControl();
		this.label1 = new System.Windows.Forms.Label();
		this.ComboBoxAuftragsrabattArt = new System.Windows.Forms.ComboBox();
		this.ComboBoxDrucker = new System.Windows.Forms.ComboBox();
		this.LabelWarnInvalidUID = new Teslab.BlinkLabel.BlinkLabel();
		this.LabelKeineSammelrechnung = new System.Windows.Forms.Label();
		this.YesNoValutadatum = new Teslab.YesNoControl.YesNoControl();
		this.LabelAngebotsdatum = new System.Windows.Forms.Label();
		this.DateTimeAngebotsdatum = new System.Windows.Forms.DateTimePicker();
		this.ComboBoxUSTBefreiungstext = new DAL.Konstante.Forms.ComboBoxKonstante();
		this.LabelUSTBefreiungstext = new System.Windows.Forms.Label();
		this.LabelUSTBetragWährung = new System.Windows.Forms.Label();
		this.LabelUSTBetrag = new System.Windows.Forms.Label();
		this.LabelDrucker = new System.Windows.Forms.Label();
		this.LabelREInfo = new System.Windows.Forms.Label();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// LabelAuftragsbestätigung
		// 
		this.LabelAuftragsbestätigung.Location = new System.Drawing.Point(8, 112);
		this.LabelAuftragsbestätigung.Name = "LabelAuftragsbestätigung";
		this.LabelAuftragsbestätigung.Size = new System.Drawing.Size(152, 21);
		this.LabelAuftragsbestätigung.TabIndex = 0;
		this.LabelAuftragsbestätigung.Text = "Auftragsbestätigung";
		// 
		// LabelAuftragswert
		// 
		this.LabelAuftragswert.Location = new System.Drawing.Point(8, 64);
		this.LabelAuftragswert.Name = "LabelAuftragswert";
		this.LabelAuftragswert.Size = new System.Drawing.Size(152, 21);
		this.LabelAuftragswert.TabIndex = 0;
		this.LabelAuftragswert.Text = "Auftragswert (Netto)";
		// 
		// LabelLieferschein
		// 
		this.LabelLieferschein.Location = new System.Drawing.Point(8, 136);
		this.LabelLieferschein.Name = "LabelLieferschein";
		this.LabelLieferschein.Size = new System.Drawing.Size(152, 21);
		this.LabelLieferschein.TabIndex = 0;
		this.LabelLieferschein.Text = "Lieferschein";
		// 
		// ComboBoxVersandart
		// 
		this.ComboBoxVersandart.DefaultValue = null;
		this.ComboBoxVersandart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ComboBoxVersandart.ItemHeight = 13;
		this.ComboBoxVersandart.Konstanten = null;
		this.ComboBoxVersandart.Location = new System.Drawing.Point(160, 386);
		this.ComboBoxVersandart.Name = "ComboBoxVersandart";
		this.ComboBoxVersandart.SelectedKonstante = null;
		this.ComboBoxVersandart.SelectedKonstanteNummer = -1;
		this.ComboBoxVersandart.SelectedKonstanteWert = "";
		this.ComboBoxVersandart.Size = new System.Drawing.Size(240, 21);
		this.ComboBoxVersandart.TabIndex = 14;
		// 
		// ZahlungsbedingungKunden
		// 
		this.ZahlungsbedingungKunden.Enabled = false;
		this.ZahlungsbedingungKunden.Location = new System.Drawing.Point(408, 256);
		this.ZahlungsbedingungKunden.Name = "ZahlungsbedingungKunden";
		this.ZahlungsbedingungKunden.Size = new System.Drawing.Size(249, 17);
		this.ZahlungsbedingungKunden.TabIndex = 97;
		this.ZahlungsbedingungKunden.Text = "keine Angabe";
		this.ZahlungsbedingungKunden.Zahlungsbedingung = null;
		// 
		// LabelKundenLieferbedingung
		// 
		this.LabelKundenLieferbedingung.Location = new System.Drawing.Point(8, 410);
		this.LabelKundenLieferbedingung.Name = "LabelKundenLieferbedingung";
		this.LabelKundenLieferbedingung.Size = new System.Drawing.Size(152, 21);
		this.LabelKundenLieferbedingung.TabIndex = 91;
		this.LabelKundenLieferbedingung.Text = "Lieferbedingung";
		// 
		// LabelKundenZahlungsbedingung
		// 
		this.LabelKundenZahlungsbedingung.Location = new System.Drawing.Point(8, 256);
		this.LabelKundenZahlungsbedingung.Name = "LabelKundenZahlungsbedingung";
		this.LabelKundenZahlungsbedingung.Size = new System.Drawing.Size(152, 21);
		this.LabelKundenZahlungsbedingung.TabIndex = 94;
		this.LabelKundenZahlungsbedingung.Text = "Zahlungsbedingung";
		// 
		// ComboBoxLieferbedingung
		// 
		this.ComboBoxLieferbedingung.DefaultValue = null;
		this.ComboBoxLieferbedingung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ComboBoxLieferbedingung.ItemHeight = 13;
		this.ComboBoxLieferbedingung.Konstanten = null;
		this.ComboBoxLieferbedingung.Location = new System.Drawing.Point(160, 410);
		this.ComboBoxLieferbedingung.Name = "ComboBoxLieferbedingung";
		this.ComboBoxLieferbedingung.SelectedKonstante = null;
		this.ComboBoxLieferbedingung.SelectedKonstanteNummer = -1;
		this.ComboBoxLieferbedingung.SelectedKonstanteWert = "";
		this.ComboBoxLieferbedingung.Size = new System.Drawing.Size(240, 21);
		this.ComboBoxLieferbedingung.TabIndex = 15;
		// 
		// ComboBoxZahlungsbedingung
		// 
		this.ComboBoxZahlungsbedingung.DefaultValue = null;
		this.ComboBoxZahlungsbedingung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ComboBoxZahlungsbedingung.ItemHeight = 13;
		this.ComboBoxZahlungsbedingung.Konstanten = null;
		this.ComboBoxZahlungsbedingung.Location = new System.Drawing.Point(160, 256);
		this.ComboBoxZahlungsbedingung.Name = "ComboBoxZahlungsbedingung";
		this.ComboBoxZahlungsbedingung.SelectedKonstante = null;
		this.ComboBoxZahlungsbedingung.SelectedKonstanteNummer = -1;
		this.ComboBoxZahlungsbedingung.SelectedKonstanteWert = "";
		this.ComboBoxZahlungsbedingung.Size = new System.Drawing.Size(240, 21);
		this.ComboBoxZahlungsbedingung.TabIndex = 9;
		// 
		// LabelKundenVersandart
		// 
		this.LabelKundenVersandart.Location = new System.Drawing.Point(8, 386);
		this.LabelKundenVersandart.Name = "LabelKundenVersandart";
		this.LabelKundenVersandart.Size = new System.Drawing.Size(152, 21);
		this.LabelKundenVersandart.TabIndex = 92;
		this.LabelKundenVersandart.Text = "Versandart";
		// 
		// LabelAuftragsbestätigungMitPreis
		// 
		this.LabelAuftragsbestätigungMitPreis.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
		this.LabelAuftragsbestätigungMitPreis.Location = new System.Drawing.Point(288, 104);
		this.LabelAuftragsbestätigungMitPreis.Name = "LabelAuftragsbestätigungMitPreis";
		this.LabelAuftragsbestätigungMitPreis.Size = new System.Drawing.Size(112, 21);
		this.LabelAuftragsbestätigungMitPreis.TabIndex = 0;
		this.LabelAuftragsbestätigungMitPreis.Text = "mit Preis";
		this.LabelAuftragsbestätigungMitPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// LabelLieferscheinMitPreis
		// 
		this.LabelLieferscheinMitPreis.Location = new System.Drawing.Point(288, 128);
		this.LabelLieferscheinMitPreis.Name = "LabelLieferscheinMitPreis";
		this.LabelLieferscheinMitPreis.Size = new System.Drawing.Size(112, 21);
		this.LabelLieferscheinMitPreis.TabIndex = 0;
		this.LabelLieferscheinMitPreis.Text = "mit Preis";
		this.LabelLieferscheinMitPreis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// YesNoAuftragsbestätigung
		// 
		this.YesNoAuftragsbestätigung.Auswahl1 = "&Ja";
		this.YesNoAuftragsbestätigung.Auswahl2 = "&Nein";
		this.YesNoAuftragsbestätigung.Location = new System.Drawing.Point(160, 104);
		this.YesNoAuftragsbestätigung.Name = "YesNoAuftragsbestätigung";
		this.YesNoAuftragsbestätigung.Size = new System.Drawing.Size(128, 24);
		this.YesNoAuftragsbestätigung.TabIndex = 1;
		this.YesNoAuftragsbestätigung.Value = true;
		// 
		// YesNoLieferschein
		// 
		this.YesNoLieferschein.Auswahl1 = "&Ja";
		this.YesNoLieferschein.Auswahl2 = "&Nein";
		this.YesNoLieferschein.Location = new System.Drawing.Point(160, 128);
		this.YesNoLieferschein.Name = "YesNoLieferschein";
		this.YesNoLieferschein.Size = new System.Drawing.Size(128, 24);
		this.YesNoLieferschein.TabIndex = 3;
		this.YesNoLieferschein.Value = true;
		// 
		// YesNoAuftragsbestätigungMitPreis
		// 
		this.YesNoAuftragsbestätigungMitPreis.Auswahl1 = "&Ja";
		this.YesNoAuftragsbestätigungMitPreis.Auswahl2 = "&Nein";
		this.YesNoAuftragsbestätigungMitPreis.Location = new System.Drawing.Point(400, 104);
		this.YesNoAuftragsbestätigungMitPreis.Name = "YesNoAuftragsbestätigungMitPreis";
		this.YesNoAuftragsbestätigungMitPreis.Size = new System.Drawing.Size(120, 24);
		this.YesNoAuftragsbestätigungMitPreis.TabIndex = 2;
		this.YesNoAuftragsbestätigungMitPreis.Value = true;
		// 
		// YesNoLieferscheinMitPreis
		// 
		this.YesNoLieferscheinMitPreis.Auswahl1 = "&Ja";
		this.YesNoLieferscheinMitPreis.Auswahl2 = "&Nein";
		this.YesNoLieferscheinMitPreis.Location = new System.Drawing.Point(400, 128);
		this.YesNoLieferscheinMitPreis.Name = "YesNoLieferscheinMitPreis";
		this.YesNoLieferscheinMitPreis.Size = new System.Drawing.Size(120, 24);
		this.YesNoLieferscheinMitPreis.TabIndex = 4;
		this.YesNoLieferscheinMitPreis.Value = true;
		// 
		// LabelAuftragsrabatt
		// 
		this.LabelAuftragsrabatt.Location = new System.Drawing.Point(8, 160);
		this.LabelAuftragsrabatt.Name = "LabelAuftragsrabatt";
		this.LabelAuftragsrabatt.Size = new System.Drawing.Size(152, 21);
		this.LabelAuftragsrabatt.TabIndex = 0;
		this.LabelAuftragsrabatt.Text = "Auftragsrabatt";
		// 
		// LabelLieferscheinnummer
		// 
		this.LabelLieferscheinnummer.Location = new System.Drawing.Point(8, 208);
		this.LabelLieferscheinnummer.Name = "LabelLieferscheinnummer";
		this.LabelLieferscheinnummer.Size = new System.Drawing.Size(152, 21);
		this.LabelLieferscheinnummer.TabIndex = 0;
		this.LabelLieferscheinnummer.Text = "Lieferscheinnummer";
		// 
		// LabelAuftragsdatum
		// 
		this.LabelAuftragsdatum.Location = new System.Drawing.Point(8, 184);
		this.LabelAuftragsdatum.Name = "LabelAuftragsdatum";
		this.LabelAuftragsdatum.Size = new System.Drawing.Size(152, 21);
		this.LabelAuftragsdatum.TabIndex = 0;
		this.LabelAuftragsdatum.Text = "Auftragsdatum";
		// 
		// LabelLieferdatum
		// 
		this.LabelLieferdatum.Location = new System.Drawing.Point(8, 232);
		this.LabelLieferdatum.Name = "LabelLieferdatum";
		this.LabelLieferdatum.Size = new System.Drawing.Size(152, 21);
		this.LabelLieferdatum.TabIndex = 0;
		this.LabelLieferdatum.Text = "Lieferdatum";
		// 
		// LabelValutadatum
		// 
		this.LabelValutadatum.Location = new System.Drawing.Point(8, 300);
		this.LabelValutadatum.Name = "LabelValutadatum";
		this.LabelValutadatum.Size = new System.Drawing.Size(152, 21);
		this.LabelValutadatum.TabIndex = 0;
		this.LabelValutadatum.Text = "Valutadatum";
		// 
		// ComboBoxRechnungsart
		// 
		this.ComboBoxRechnungsart.DefaultValue = null;
		this.ComboBoxRechnungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ComboBoxRechnungsart.Konstanten = null;
		this.ComboBoxRechnungsart.Location = new System.Drawing.Point(160, 498);
		this.ComboBoxRechnungsart.Name = "ComboBoxRechnungsart";
		this.ComboBoxRechnungsart.SelectedKonstante = null;
		this.ComboBoxRechnungsart.SelectedKonstanteNummer = -1;
		this.ComboBoxRechnungsart.SelectedKonstanteWert = "";
		this.ComboBoxRechnungsart.Size = new System.Drawing.Size(240, 21);
		this.ComboBoxRechnungsart.TabIndex = 20;
		// 
		// TextBoxKundenAnzahlAuftragsbestätigungen
		// 
		this.TextBoxKundenAnzahlAuftragsbestätigungen.AllowNegativeNumbers = false;
		this.TextBoxKundenAnzahlAuftragsbestätigungen.Decimal = 0;
		this.TextBoxKundenAnzahlAuftragsbestätigungen.Location = new System.Drawing.Point(160, 474);
		this.TextBoxKundenAnzahlAuftragsbestätigungen.Name = "TextBoxKundenAnzahlAuftragsbestätigungen";
		this.TextBoxKundenAnzahlAuftragsbestätigungen.Size = new System.Drawing.Size(24, 20);
		this.TextBoxKundenAnzahlAuftragsbestätigungen.TabIndex = 17;
		this.TextBoxKundenAnzahlAuftragsbestätigungen.Text = "0";
		this.TextBoxKundenAnzahlAuftragsbestätigungen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.TextBoxKundenAnzahlAuftragsbestätigungen.Value = 0;
		// 
		// LabelKundenRechnungsart
		// 
		this.LabelKundenRechnungsart.Location = new System.Drawing.Point(8, 498);
		this.LabelKundenRechnungsart.Name = "LabelKundenRechnungsart";
		this.LabelKundenRechnungsart.Size = new System.Drawing.Size(152, 21);
		this.LabelKundenRechnungsart.TabIndex = 104;
		this.LabelKundenRechnungsart.Text = "Rechnungsart";
		// 
		// LabelAnzahlAusdrucke
		// 
		this.LabelAnzahlAusdrucke.Location = new System.Drawing.Point(8, 474);
		this.LabelAnzahlAusdrucke.Name = "LabelAnzahlAusdrucke";
		this.LabelAnzahlAusdrucke.Size = new System.Drawing.Size(152, 24);
		this.LabelAnzahlAusdrucke.TabIndex = 105;
		this.LabelAnzahlAusdrucke.Text = "Anzahl AB / LS / RE";
		// 
		// TextBoxKundenAnzahlRechnungen
		// 
		this.TextBoxKundenAnzahlRechnungen.AllowNegativeNumbers = false;
		this.TextBoxKundenAnzahlRechnungen.Decimal = 0;
		this.TextBoxKundenAnzahlRechnungen.Location = new System.Drawing.Point(240, 474);
		this.TextBoxKundenAnzahlRechnungen.Name = "TextBoxKundenAnzahlRechnungen";
		this.TextBoxKundenAnzahlRechnungen.Size = new System.Drawing.Size(24, 20);
		this.TextBoxKundenAnzahlRechnungen.TabIndex = 19;
		this.TextBoxKundenAnzahlRechnungen.Text = "0";
		this.TextBoxKundenAnzahlRechnungen.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.TextBoxKundenAnzahlRechnungen.Value = 0;
		// 
		// TextBoxKundenAnzahlLieferscheine
		// 
		this.TextBoxKundenAnzahlLieferscheine.AllowNegativeNumbers = false;
		this.TextBoxKundenAnzahlLieferscheine.Decimal = 0;
		this.TextBoxKundenAnzahlLieferscheine.Location = new System.Drawing.Point(200, 474);
		this.TextBoxKundenAnzahlLieferscheine.Name = "TextBoxKundenAnzahlLieferscheine";
		this.TextBoxKundenAnzahlLieferscheine.Size = new System.Drawing.Size(24, 20);
		this.TextBoxKundenAnzahlLieferscheine.TabIndex = 18;
		this.TextBoxKundenAnzahlLieferscheine.Text = "0";
		this.TextBoxKundenAnzahlLieferscheine.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.TextBoxKundenAnzahlLieferscheine.Value = 0;
		// 
		// YesNoSofortdruck
		// 
		this.YesNoSofortdruck.Auswahl1 = "&Ja";
		this.YesNoSofortdruck.Auswahl2 = "&Nein";
		this.YesNoSofortdruck.Location = new System.Drawing.Point(160, 522);
		this.YesNoSofortdruck.Name = "YesNoSofortdruck";
		this.YesNoSofortdruck.Size = new System.Drawing.Size(136, 24);
		this.YesNoSofortdruck.TabIndex = 21;
		this.YesNoSofortdruck.Value = false;
		// 
		// LabelSofortdruck
		// 
		this.LabelSofortdruck.Location = new System.Drawing.Point(8, 522);
		this.LabelSofortdruck.Name = "LabelSofortdruck";
		this.LabelSofortdruck.Size = new System.Drawing.Size(152, 21);
		this.LabelSofortdruck.TabIndex = 104;
		this.LabelSofortdruck.Text = "Sofortdruck";
		// 
		// DateTimeLieferdatum
		// 
		this.DateTimeLieferdatum.Location = new System.Drawing.Point(160, 232);
		this.DateTimeLieferdatum.Name = "DateTimeLieferdatum";
		this.DateTimeLieferdatum.Size = new System.Drawing.Size(298, 20);
		this.DateTimeLieferdatum.TabIndex = 8;
		this.DateTimeLieferdatum.Value = new System.DateTime(2009, 2, 5, 18, 6, 42, 669);
		// 
		// DateTimeValutadatum
		// 
		this.DateTimeValutadatum.Location = new System.Drawing.Point(160, 324);
		this.DateTimeValutadatum.Name = "DateTimeValutadatum";
		this.DateTimeValutadatum.Size = new System.Drawing.Size(240, 20);
		this.DateTimeValutadatum.TabIndex = 12;
		// 
		// DateTimeAuftragsdatum
		// 
		this.DateTimeAuftragsdatum.Location = new System.Drawing.Point(160, 184);
		this.DateTimeAuftragsdatum.Name = "DateTimeAuftragsdatum";
		this.DateTimeAuftragsdatum.Size = new System.Drawing.Size(240, 20);
		this.DateTimeAuftragsdatum.TabIndex = 6;
		// 
		// TextBoxAuftragsrabatt
		// 
		this.TextBoxAuftragsrabatt.AllowNegativeNumbers = false;
		this.TextBoxAuftragsrabatt.Decimal = 2;
		this.TextBoxAuftragsrabatt.Location = new System.Drawing.Point(160, 160);
		this.TextBoxAuftragsrabatt.Name = "TextBoxAuftragsrabatt";
		this.TextBoxAuftragsrabatt.Size = new System.Drawing.Size(240, 20);
		this.TextBoxAuftragsrabatt.TabIndex = 5;
		this.TextBoxAuftragsrabatt.Text = "0";
		this.TextBoxAuftragsrabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		this.TextBoxAuftragsrabatt.Value = 0;
		// 
		// TextBoxLieferscheinnummer
		// 
		this.TextBoxLieferscheinnummer.Location = new System.Drawing.Point(160, 208);
		this.TextBoxLieferscheinnummer.Name = "TextBoxLieferscheinnummer";
		this.TextBoxLieferscheinnummer.Size = new System.Drawing.Size(240, 20);
		this.TextBoxLieferscheinnummer.TabIndex = 7;
		// 
		// LabelKundeninfo
		// 
		this.LabelKundeninfo.Location = new System.Drawing.Point(8, 8);
		this.LabelKundeninfo.Name = "LabelKundeninfo";
		this.LabelKundeninfo.Size = new System.Drawing.Size(318, 48);
		this.LabelKundeninfo.TabIndex = 0;
		this.LabelKundeninfo.Text = "Kundeninfo";
		// 
		// LabelAuftragswertWährung
		// 
		this.LabelAuftragswertWährung.Location = new System.Drawing.Point(160, 64);
		this.LabelAuftragswertWährung.Name = "LabelAuftragswertWährung";
		this.LabelAuftragswertWährung.Size = new System.Drawing.Size(144, 21);
		this.LabelAuftragswertWährung.TabIndex = 0;
		this.LabelAuftragswertWährung.Text = "Auftragswert";
		// 
		// panel1
		// 
		this.panel1.Controls.Add(this.LabelREInfo);
		this.panel1.Controls.Add(this.LabelANSummeandrucken);
		this.panel1.Controls.Add(this.LabelANPreisAndrucken);
		this.panel1.Controls.Add(this.YesNoANSummeandrucken);
		this.panel1.Controls.Add(this.YesNoANPreisandrucken);
		this.panel1.Controls.Add(this.LabelVertreterAndrucken);
		this.panel1.Controls.Add(this.YesNoVertreterAndrucken);
		this.panel1.Controls.Add(this.LabelBankverbindungstext);
		this.panel1.Controls.Add(this.ComboBoxBankverbindungstext);
		this.panel1.Controls.Add(this.LabelLager);
		this.panel1.Controls.Add(this.ComboBoxLager);
		this.panel1.Controls.Add(this.YesNoFirmenLogo);
		this.panel1.Controls.Add(this.label1);
		this.panel1.Controls.Add(this.ComboBoxAuftragsrabattArt);
		this.panel1.Controls.Add(this.ComboBoxDrucker);
		this.panel1.Controls.Add(this.YesNoAuftragsbestätigung);
		this.panel1.Controls.Add(this.LabelWarnInvalidUID);
		this.panel1.Controls.Add(this.TextBoxKundenAnzahlAuftragsbestätigungen);
		this.panel1.Controls.Add(this.LabelValutadatum);
		this.panel1.Controls.Add(this.LabelKundenLieferbedingung);
		this.panel1.Controls.Add(this.LabelKundenZahlungsbedingung);
		this.panel1.Controls.Add(this.LabelAuftragsdatum);
		this.panel1.Controls.Add(this.ZahlungsbedingungKunden);
		this.panel1.Controls.Add(this.ComboBoxLieferbedingung);
		this.panel1.Controls.Add(this.YesNoLieferscheinMitPreis);
		this.panel1.Controls.Add(this.LabelSofortdruck);
		this.panel1.Controls.Add(this.LabelAuftragsrabatt);
		this.panel1.Controls.Add(this.ComboBoxVersandart);
		this.panel1.Controls.Add(this.ComboBoxZahlungsbedingung);
		this.panel1.Controls.Add(this.TextBoxKundenAnzahlLieferscheine);
		this.panel1.Controls.Add(this.LabelLieferdatum);
		this.panel1.Controls.Add(this.LabelLieferschein);
		this.panel1.Controls.Add(this.LabelKundenVersandart);
		this.panel1.Controls.Add(this.LabelAuftragswert);
		this.panel1.Controls.Add(this.ComboBoxRechnungsart);
		this.panel1.Controls.Add(this.YesNoLieferschein);
		this.panel1.Controls.Add(this.LabelAuftragsbestätigungMitPreis);
		this.panel1.Controls.Add(this.DateTimeAuftragsdatum);
		this.panel1.Controls.Add(this.YesNoAuftragsbestätigungMitPreis);
		this.panel1.Controls.Add(this.LabelLieferscheinMitPreis);
		this.panel1.Controls.Add(this.LabelLieferscheinnummer);
		this.panel1.Controls.Add(this.TextBoxKundenAnzahlRechnungen);
		this.panel1.Controls.Add(this.LabelKundenRechnungsart);
		this.panel1.Controls.Add(this.LabelAnzahlAusdrucke);
		this.panel1.Controls.Add(this.YesNoSofortdruck);
		this.panel1.Controls.Add(this.DateTimeLieferdatum);
		this.panel1.Controls.Add(this.LabelKundeninfo);
		this.panel1.Controls.Add(this.DateTimeValutadatum);
		this.panel1.Controls.Add(this.LabelAuftragswertWährung);
		this.panel1.Controls.Add(this.TextBoxLieferscheinnummer);
		this.panel1.Controls.Add(this.LabelAuftragsbestätigung);
		this.panel1.Controls.Add(this.TextBoxAuftragsrabatt);
		this.panel1.Controls.Add(this.LabelKeineSammelrechnung);
		this.panel1.Controls.Add(this.YesNoValutadatum);
		this.panel1.Controls.Add(this.LabelAngebotsdatum);
		this.panel1.Controls.Add(this.DateTimeAngebotsdatum);
		this.panel1.Controls.Add(this.ComboBoxUSTBefreiungstext);
		this.panel1.Controls.Add(this.LabelUSTBefreiungstext);
		this.panel1.Controls.Add(this.LabelUSTBetragWährung);
		this.panel1.Controls.Add(this.LabelUSTBetrag);
		this.panel1.Controls.Add(this.LabelDrucker);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel1.Location = new System.Drawing.Point(0, 0);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(660, 645);
		this.panel1.TabIndex = 106;
		// 
		// LabelANSummeandrucken
		// 
		this.LabelANSummeandrucken.Location = new System.Drawing.Point(277, 549);
		this.LabelANSummeandrucken.Name = "LabelANSummeandrucken";
		this.LabelANSummeandrucken.Size = new System.Drawing.Size(152, 21);
		this.LabelANSummeandrucken.TabIndex = 121;
		this.LabelANSummeandrucken.Text = "Mit Summe";
		this.LabelANSummeandrucken.Visible = false;
		// 
		// LabelANPreisAndrucken
		// 
		this.LabelANPreisAndrucken.Location = new System.Drawing.Point(277, 525);
		this.LabelANPreisAndrucken.Name = "LabelANPreisAndrucken";
		this.LabelANPreisAndrucken.Size = new System.Drawing.Size(152, 21);
		this.LabelANPreisAndrucken.TabIndex = 120;
		this.LabelANPreisAndrucken.Text = "Mit Preis";
		this.LabelANPreisAndrucken.Visible = false;
		// 
		// YesNoANSummeandrucken
		// 
		this.YesNoANSummeandrucken.Auswahl1 = "&Ja";
		this.YesNoANSummeandrucken.Auswahl2 = "&Nein";
		this.YesNoANSummeandrucken.Location = new System.Drawing.Point(366, 546);
		this.YesNoANSummeandrucken.Name = "YesNoANSummeandrucken";
		this.YesNoANSummeandrucken.Size = new System.Drawing.Size(120, 24);
		this.YesNoANSummeandrucken.TabIndex = 119;
		this.YesNoANSummeandrucken.Value = true;
		this.YesNoANSummeandrucken.Visible = false;
		// 
		// YesNoANPreisandrucken
		// 
		this.YesNoANPreisandrucken.Auswahl1 = "&Ja";
		this.YesNoANPreisandrucken.Auswahl2 = "&Nein";
		this.YesNoANPreisandrucken.Location = new System.Drawing.Point(366, 522);
		this.YesNoANPreisandrucken.Name = "YesNoANPreisandrucken";
		this.YesNoANPreisandrucken.Size = new System.Drawing.Size(120, 24);
		this.YesNoANPreisandrucken.TabIndex = 118;
		this.YesNoANPreisandrucken.Value = true;
		this.YesNoANPreisandrucken.Visible = false;
		// 
		// LabelVertreterAndrucken
		// 
		this.LabelVertreterAndrucken.Location = new System.Drawing.Point(8, 570);
		this.LabelVertreterAndrucken.Name = "LabelVertreterAndrucken";
		this.LabelVertreterAndrucken.Size = new System.Drawing.Size(152, 21);
		this.LabelVertreterAndrucken.TabIndex = 117;
		this.LabelVertreterAndrucken.Text = "Vetreter andrucken";
		// 
		// YesNoVertreterAndrucken
		// 
		this.YesNoVertreterAndrucken.Auswahl1 = "&Ja";
		this.YesNoVertreterAndrucken.Auswahl2 = "&Nein";
		this.YesNoVertreterAndrucken.Location = new System.Drawing.Point(160, 570);
		this.YesNoVertreterAndrucken.Name = "YesNoVertreterAndrucken";
		this.YesNoVertreterAndrucken.Size = new System.Drawing.Size(136, 24);
		this.YesNoVertreterAndrucken.TabIndex = 23;
		this.YesNoVertreterAndrucken.Value = false;
		// 
		// LabelBankverbindungstext
		// 
		this.LabelBankverbindungstext.Location = new System.Drawing.Point(8, 280);
		this.LabelBankverbindungstext.Name = "LabelBankverbindungstext";
		this.LabelBankverbindungstext.Size = new System.Drawing.Size(152, 21);
		this.LabelBankverbindungstext.TabIndex = 115;
		this.LabelBankverbindungstext.Text = "Bankverbindung";
		// 
		// ComboBoxBankverbindungstext
		// 
		this.ComboBoxBankverbindungstext.DefaultValue = null;
		this.ComboBoxBankverbindungstext.FormattingEnabled = true;
		this.ComboBoxBankverbindungstext.Konstanten = null;
		this.ComboBoxBankverbindungstext.Location = new System.Drawing.Point(160, 280);
		this.ComboBoxBankverbindungstext.Name = "ComboBoxBankverbindungstext";
		this.ComboBoxBankverbindungstext.SelectedKonstante = null;
		this.ComboBoxBankverbindungstext.SelectedKonstanteNummer = -1;
		this.ComboBoxBankverbindungstext.SelectedKonstanteWert = "";
		this.ComboBoxBankverbindungstext.Size = new System.Drawing.Size(240, 21);
		this.ComboBoxBankverbindungstext.TabIndex = 10;
		// 
		// LabelLager
		// 
		this.LabelLager.Location = new System.Drawing.Point(8, 362);
		this.LabelLager.Name = "LabelLager";
		this.LabelLager.Size = new System.Drawing.Size(152, 21);
		this.LabelLager.TabIndex = 113;
		this.LabelLager.Text = "Lager";
		// 
		// ComboBoxLager
		// 
		this.ComboBoxLager.DefaultValue = null;
		this.ComboBoxLager.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ComboBoxLager.ItemHeight = 13;
		this.ComboBoxLager.Konstanten = null;
		this.ComboBoxLager.Location = new System.Drawing.Point(160, 362);
		this.ComboBoxLager.Name = "ComboBoxLager";
		this.ComboBoxLager.SelectedKonstante = null;
		this.ComboBoxLager.SelectedKonstanteNummer = -1;
		this.ComboBoxLager.SelectedKonstanteWert = "";
		this.ComboBoxLager.Size = new System.Drawing.Size(240, 21);
		this.ComboBoxLager.TabIndex = 13;
		// 
		// YesNoFirmenLogo
		// 
		this.YesNoFirmenLogo.Auswahl1 = "&Ja";
		this.YesNoFirmenLogo.Auswahl2 = "&Nein";
		this.YesNoFirmenLogo.Location = new System.Drawing.Point(160, 546);
		this.YesNoFirmenLogo.Name = "YesNoFirmenLogo";
		this.YesNoFirmenLogo.Size = new System.Drawing.Size(136, 24);
		this.YesNoFirmenLogo.TabIndex = 22;
		this.YesNoFirmenLogo.Value = false;
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(8, 546);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(152, 21);
		this.label1.TabIndex = 110;
		this.label1.Text = "Firmenlogo drucken";
		// 
		// ComboBoxAuftragsrabattArt
		// 
		this.ComboBoxAuftragsrabattArt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ComboBoxAuftragsrabattArt.Location = new System.Drawing.Point(408, 160);
		this.ComboBoxAuftragsrabattArt.Name = "ComboBoxAuftragsrabattArt";
		this.ComboBoxAuftragsrabattArt.Size = new System.Drawing.Size(88, 21);
		this.ComboBoxAuftragsrabattArt.TabIndex = 109;
		// 
		// ComboBoxDrucker
		// 
		this.ComboBoxDrucker.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ComboBoxDrucker.Location = new System.Drawing.Point(160, 618);
		this.ComboBoxDrucker.Name = "ComboBoxDrucker";
		this.ComboBoxDrucker.Size = new System.Drawing.Size(240, 21);
		this.ComboBoxDrucker.TabIndex = 25;
		// 
		// LabelWarnInvalidUID
		// 
		this.LabelWarnInvalidUID.Blinken = true;
		this.LabelWarnInvalidUID.BlinkFarbe = System.Drawing.Color.Red;
		this.LabelWarnInvalidUID.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.LabelWarnInvalidUID.ForeColor = System.Drawing.SystemColors.Control;
		this.LabelWarnInvalidUID.Location = new System.Drawing.Point(424, 434);
		this.LabelWarnInvalidUID.Name = "LabelWarnInvalidUID";
		this.LabelWarnInvalidUID.Size = new System.Drawing.Size(184, 40);
		this.LabelWarnInvalidUID.TabIndex = 107;
		this.LabelWarnInvalidUID.Text = "Achtung:\nUngültige UID Nummer!";
		this.LabelWarnInvalidUID.Visible = false;
		// 
		// LabelKeineSammelrechnung
		// 
		this.LabelKeineSammelrechnung.Location = new System.Drawing.Point(160, 498);
		this.LabelKeineSammelrechnung.Name = "LabelKeineSammelrechnung";
		this.LabelKeineSammelrechnung.Size = new System.Drawing.Size(408, 40);
		this.LabelKeineSammelrechnung.TabIndex = 106;
		this.LabelKeineSammelrechnung.Text = "Keine Sammelrechnung möglich, da vorhandene Sammelrechnungen eine andere Währung " +
			"als dieser Auftrag besitzen.";
		this.LabelKeineSammelrechnung.Visible = false;
		// 
		// YesNoValutadatum
		// 
		this.YesNoValutadatum.Auswahl1 = "&Ja";
		this.YesNoValutadatum.Auswahl2 = "&Nein";
		this.YesNoValutadatum.Location = new System.Drawing.Point(160, 300);
		this.YesNoValutadatum.Name = "YesNoValutadatum";
		this.YesNoValutadatum.Size = new System.Drawing.Size(128, 24);
		this.YesNoValutadatum.TabIndex = 11;
		this.YesNoValutadatum.Value = true;
		this.YesNoValutadatum.ValueChanged += new System.EventHandler(this.YesNoValutadatum_ValueChanged);
		// 
		// LabelAngebotsdatum
		// 
		this.LabelAngebotsdatum.Location = new System.Drawing.Point(8, 594);
		this.LabelAngebotsdatum.Name = "LabelAngebotsdatum";
		this.LabelAngebotsdatum.Size = new System.Drawing.Size(152, 21);
		this.LabelAngebotsdatum.TabIndex = 0;
		this.LabelAngebotsdatum.Text = "Angebotsdatum";
		// 
		// DateTimeAngebotsdatum
		// 
		this.DateTimeAngebotsdatum.Location = new System.Drawing.Point(160, 594);
		this.DateTimeAngebotsdatum.Name = "DateTimeAngebotsdatum";
		this.DateTimeAngebotsdatum.Size = new System.Drawing.Size(240, 20);
		this.DateTimeAngebotsdatum.TabIndex = 24;
		// 
		// ComboBoxUSTBefreiungstext
		// 
		this.ComboBoxUSTBefreiungstext.DefaultValue = null;
		this.ComboBoxUSTBefreiungstext.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ComboBoxUSTBefreiungstext.ItemHeight = 13;
		this.ComboBoxUSTBefreiungstext.Konstanten = null;
		this.ComboBoxUSTBefreiungstext.Location = new System.Drawing.Point(160, 434);
		this.ComboBoxUSTBefreiungstext.Name = "ComboBoxUSTBefreiungstext";
		this.ComboBoxUSTBefreiungstext.SelectedKonstante = null;
		this.ComboBoxUSTBefreiungstext.SelectedKonstanteNummer = -1;
		this.ComboBoxUSTBefreiungstext.SelectedKonstanteWert = "";
		this.ComboBoxUSTBefreiungstext.Size = new System.Drawing.Size(240, 21);
		this.ComboBoxUSTBefreiungstext.TabIndex = 16;
		this.ComboBoxUSTBefreiungstext.Visible = false;
		// 
		// LabelUSTBefreiungstext
		// 
		this.LabelUSTBefreiungstext.Location = new System.Drawing.Point(8, 434);
		this.LabelUSTBefreiungstext.Name = "LabelUSTBefreiungstext";
		this.LabelUSTBefreiungstext.Size = new System.Drawing.Size(152, 21);
		this.LabelUSTBefreiungstext.TabIndex = 91;
		this.LabelUSTBefreiungstext.Text = "UST - Befreiungstext";
		this.LabelUSTBefreiungstext.Visible = false;
		// 
		// LabelUSTBetragWährung
		// 
		this.LabelUSTBetragWährung.Location = new System.Drawing.Point(472, 64);
		this.LabelUSTBetragWährung.Name = "LabelUSTBetragWährung";
		this.LabelUSTBetragWährung.Size = new System.Drawing.Size(136, 21);
		this.LabelUSTBetragWährung.TabIndex = 0;
		this.LabelUSTBetragWährung.Text = "USTBetrag";
		// 
		// LabelUSTBetrag
		// 
		this.LabelUSTBetrag.Location = new System.Drawing.Point(320, 64);
		this.LabelUSTBetrag.Name = "LabelUSTBetrag";
		this.LabelUSTBetrag.Size = new System.Drawing.Size(152, 21);
		this.LabelUSTBetrag.TabIndex = 0;
		this.LabelUSTBetrag.Text = "UST - Betrag";
		// 
		// LabelDrucker
		// 
		this.LabelDrucker.Location = new System.Drawing.Point(8, 618);
		this.LabelDrucker.Name = "LabelDrucker";
		this.LabelDrucker.Size = new System.Drawing.Size(152, 21);
		this.LabelDrucker.TabIndex = 0;
		this.LabelDrucker.Text = "Drucker";
		// 
		// LabelREInfo
		// 
		this.LabelREInfo.Location = new System.Drawing.Point(338, 8);
		this.LabelREInfo.Name = "LabelREInfo";
		this.LabelREInfo.Size = new System.Drawing.Size(318, 48);
		this.LabelREInfo.TabIndex = 122;
		this.LabelREInfo.Text = "Rechnungsempfängerinfo";
		// 
		// Kopfzeile2Control
		// 
		this.Controls.Add(this.panel1);
		this.Name = "Kopfzeile2Control";
		this.Size = new System.Drawing.Size(660, 645);
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ResumeLayout(false);

	}
	

	/// <summary>
	/// BindContent
	/// </summary>
	public override bool BindToData() {
		// Binds only while this control is the parent's active mask, and returns false otherwise
		// so the caller knows nothing was bound.
		if(_AuftragControl == null || _AuftragControl.CurrentMaskeControl != this)
			return false;
		if(_AuftragControl._AktuelleKopfzeile.Empty)
			return false;
	
		KopfzeileItem item = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;

		LabelKundeninfo.Text = item.Kunde.ToString();
		// An invoice recipient is shown only when it is set and differs from the customer; in that
		// case the contact is loaded by its ID and rendered through a KontaktItemView.
		if(item.RechnungsanschriftID != Guid.Empty && item.RechnungsanschriftID != item.Kunde.ID){
			DAL.Kontakt.Kontakt k=new DAL.Kontakt.Kontakt(_AuftragControl._FirmenDaten);
			k.Refresh(item.RechnungsanschriftID);
			DAL.Kontakt.KontaktItemView ReAnschift  = new DAL.Kontakt.KontaktItemView(k);
			LabelREInfo.Text = ReAnschift.ToString();

		}else{
			LabelREInfo.Text = "";
		}

		// Both amounts use the current culture's separators, so 1234567.5 becomes "1,234,567.50"
		// with English settings and "1.234.567,50" with German settings, followed by the currency
		// name.
		LabelAuftragswertWährung.Text = _AuftragControl._AktuelleKopfzeile.NettoAuftragswert(Berechnungsgrundlage.Brutto).ToString("###,###,##0.00") 
			+ " " + item.Währung.Bezeichnung;
		LabelUSTBetragWährung.Text = _AuftragControl._AktuelleKopfzeile.USTBetrag(Berechnungsgrundlage.Brutto).ToString("###,###,##0.00") 
			+ " " + item.Währung.Bezeichnung;
		// The sign of Auftragsrabatt encodes the discount kind, as UpdateView shows, so only the
		// magnitude is displayed: -5 is shown as "5".
		TextBoxAuftragsrabatt.Text = Math.Abs(item.Auftragsrabatt).ToString();

		
		// Adding a second binding to the same control property throws, so these calls need
		// ClearDataBindings to have run since the last bind, as Back_Click and Cancel_Click
		// ensure.
		DateTimeAngebotsdatum.DataBindings.Add("Value", item, "Angebotsdatum");
		DateTimeAuftragsdatum.DataBindings.Add("Value", item, "Auftragsdatum");
		TextBoxLieferscheinnummer.DataBindings.Add("Text", item, "Lieferscheinnummer2");
		DateTimeLieferdatum.DataBindings.Add("Value", item, "Lieferdatum");
		ComboBoxZahlungsbedingung.DataBindings.Add("SelectedKonstante", item, "Zahlungsbedingung");
		DateTimeValutadatum.DataBindings.Add("Value", item, "Valutadatum");
		ComboBoxVersandart.DataBindings.Add("SelectedKonstante", item, "Versandart");
		ComboBoxLieferbedingung.DataBindings.Add("SelectedKonstante", item, "Lieferbedingung");
		TextBoxKundenAnzahlRechnungen.DataBindings.Add("Value", item, "Anzahl_Rechnungen");
		YesNoSofortdruck.DataBindings.Add("Value", item, "Sofortdruck");
		YesNoValutadatum.DataBindings.Add("Value", item, "ValutadatumJN");
		YesNoAuftragsbestätigungMitPreis.DataBindings.Add("Value", item, "ABPreisJN");
		YesNoLieferscheinMitPreis.DataBindings.Add("Value", item, "LSPreisJN");
		YesNoVertreterAndrucken.DataBindings.Add("Value", item, "VertreterAndruckenJN");
		YesNoANPreisandrucken.DataBindings.Add("Value", item, "ANPreisJN");
		YesNoANSummeandrucken.DataBindings.Add("Value", item, "ANSummeJN");

	
		// Offers bind neither the invoice type, the VAT exemption text nor the bank text. The
		// invoice type is bound only when there is no collective invoice currency or that currency
		// matches the order's currency; otherwise the combo stays unbound.
		if(_AuftragControl._AktuelleKopfzeile.Kopfzeilenart != Kopfzeilenart.Angebot) {
			if (_AuftragControl._AktuelleSammelrechnungWährungID == Guid.Empty || _AuftragControl._AktuelleSammelrechnungWährungID == item.Währung.ID)
				ComboBoxRechnungsart.DataBindings.Add("SelectedKonstante", item, "Rechnungsart");
			ComboBoxUSTBefreiungstext.DataBindings.Add("SelectedKonstante", item, "Umsatzsteuerbefreiungstext");
			ComboBoxBankverbindungstext.DataBindings.Add("SelectedKonstante", item, "Bankverbindungstext");
		}

		// Wenn ABLSRE, pro Kopfzeile Anzahl bzw. AB und LS drucken.
		if(_AuftragControl._AktuelleKopfzeile.Kopfzeilenart == Kopfzeilenart.AuftragBestätigungLieferschein){
			TextBoxKundenAnzahlAuftragsbestätigungen.DataBindings.Add("Value", item, "Anzahl_Auftragsbest");
			TextBoxKundenAnzahlLieferscheine.DataBindings.Add("Value", item, "Anzahl_Lieferscheine");
			YesNoAuftragsbestätigung.DataBindings.Add("Value", item, "AB_Drucken");
			YesNoLieferschein.DataBindings.Add("Value", item, "LS_Drucken");
		}
			
		return true;
	}

	public override void UpdateView() {
		if(_AuftragControl == null || _AuftragControl.CurrentMaskeControl != this)
			return;
		
		KopfzeileItem item = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;

		// Rebuilt on every call with the order's currency name at index 0 and "%" at index 1.
		ComboBoxAuftragsrabattArt.Items.Clear();
		ComboBoxAuftragsrabattArt.Items.Add(item.Währung.Bezeichnung);
		ComboBoxAuftragsrabattArt.Items.Add("%");
		// A zero discount takes its kind from the project switch: "0" selects the currency and any
		// other value selects percent. A nonzero discount takes its kind from the sign: 10 selects
		// the currency and -10 selects percent.
		if( item.Auftragsrabatt == 0){
			bool firstentry = _AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.AuftragsrabatteAls) == "0" ? true : false;

			ComboBoxAuftragsrabattArt.SelectedIndex = firstentry ? 0:1;
		}else 
			ComboBoxAuftragsrabattArt.SelectedIndex = item.Auftragsrabatt >= 0 ? 0 : 1;	

		if(_AuftragControl._AktuelleKopfzeile.Empty)
			LabelWarnInvalidUID.Visible = false;
		else {
			// The warning shows only when the VAT amount is exactly zero, the header is not an
			// offer, and UID.Check rejects the VAT ID. An offer with zero VAT never warns.
			bool warn = _AuftragControl._AktuelleKopfzeile.USTBetrag(Berechnungsgrundlage.Brutto) == 0 
				&& _AuftragControl._AktuelleKopfzeile.Kopfzeilenart != Kopfzeilenart.Angebot;
			warn &= !UID.Check(item.UID_Nr);
			LabelWarnInvalidUID.Visible = warn;
		}

		// Verwalten der Sichtbarkeit (analog sofortdruck im manager)
		if(_AuftragControl._AktuelleKopfzeile.Kopfzeilenart != Kopfzeilenart.Preiserfassung) {
			// Verwalten der Valutadatum-Sichtbarkeit
			DateTimeValutadatum.Visible = YesNoValutadatum.Value;
		}

		// Lager is assigned directly on every refresh instead of through a binding.
		ComboBoxLager.SelectedKonstante = _AuftragControl._AktuelleKopfzeile.Lager;

		if(_AuftragControl._AktuelleKopfzeile.Kopfzeilenart != Kopfzeilenart.Angebot) {
			// The customer's bank text is used only as a fallback, when nothing is selected yet
			// and the customer has additional data.
			if(ComboBoxBankverbindungstext.SelectedIndex == -1 && _AuftragControl._AktuellerKunde.Kundenzusatzdaten != null)	{
				ComboBoxBankverbindungstext.SelectedKonstante = _AuftragControl._AktuellerKunde.Kundenzusatzdaten.Bankverbindungstext;
			}
		}
	}

	/// <summary>
	/// Pending edits are committed and the bindings removed before the question is asked. Answering
	/// No, which is the default button, restores the bindings and stays on this mask.
	/// </summary>
	private void Cancel_Click(object sender, EventArgs e) {
		EndCurrentEdit();
		ClearDataBindings();
		DialogResult result = MessageBox.Show(null, "ACHTUNG: Daten (Neuanlage/Änderung) werden nicht gespeichert. Wollen Sie trotzdem abbrechen?",
			"Sicherheitsabfrage", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
		if(result == DialogResult.No) {
			SetupDataBindings();
			return;
		}

		// On Yes, builds a KopfzeileItemView from the current item, refreshes the header from it
		// with the company constants, and then switches to Maske1.
		KopfzeileItemView save = new KopfzeileItemView((KopfzeileItem)_AuftragControl._AktuelleKopfzeile);
		_AuftragControl._AktuelleKopfzeile.Refresh(save, _AuftragControl._FirmenDaten.Konstanten);
		_AuftragControl.SwitchTo(AuftragMaske.Maske1);
	}

	/// <summary>
	/// Returns to Maske2 without saving. The bindings are cleared so that the next BindToData can
	/// add them again.
	/// </summary>
	private void Back_Click(object sender, EventArgs e) {
		EndCurrentEdit();
		ClearDataBindings();
		_AuftragControl.SwitchTo(AuftragMaske.Maske2);
	}
	
	/// <summary>
	/// Does nothing here; subclasses override it to do the saving.
	/// </summary>
	protected virtual void Save_Click(object sender, EventArgs e) {
		// derived class should check for errors

	}

	protected void Print(MLReport doc, int Count, bool PrintCopy) {
		Print(doc, Count, PrintCopy, false);
	}
	
	/// <summary>
	/// A Count of zero or less prints nothing. For a cash sale (Barverkauf), the report always goes
	/// to the preview. Otherwise index 0 prints on the report's current printer, index 1 opens the
	/// preview, and an index of 2 or more first selects that printer by name; for example, index 3
	/// is the second installed printer.
	/// </summary>
	protected void Print(MLReport doc, int Count, bool PrintCopy, bool Barverkauf) {
		if (Count <= 0)
			return;

		if (!Barverkauf){
			if (ComboBoxDrucker.SelectedIndex > 1)
				doc.PrinterSettings.PrinterName = ComboBoxDrucker.SelectedItem as string;
			if (ComboBoxDrucker.SelectedIndex == 1)
				MLABRELIPreview.Show(doc, Count, PrintCopy);
			else 
				doc.PrintToPrinter(Count, PrintCopy);
		}else{
			MLABRELIPreview.Show(doc, Count, PrintCopy);	// Barverkauf
		}
		
	}



	/// <summary>
	/// Applies the value-date visibility at once when the choice changes, matching the rule in
	/// UpdateView.
	/// </summary>
	private void YesNoValutadatum_ValueChanged(object sender, EventArgs e) {
		DateTimeValutadatum.Visible = YesNoValutadatum.Value;
	}
}}
