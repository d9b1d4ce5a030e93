/*
 * Runs a quick-entry screen for quotes: it picks a customer, walks through that customer's quotes
 * or all quotes, edits header terms and positions, shows net, tax and gross totals, and can print
 * when saving. One AngebotKopfzeile instance is created in the constructor and reused for every
 * record; SwitchToAngebot, New_Click and KundeChanged reload or clear it, and UpdateView pushes
 * its state into labels, boxes and the positions grid. The required order is constructor, then
 * OnCreateControl (which builds KundenTextBoxes), then InitViewLists and UpdateView, which both
 * dereference KundenTextBoxes. Before each reload, pending edits are cancelled and data bindings
 * cleared; SetupDataBindings rebuilds them afterwards.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Security;
using System.Data;
using DAL.Common;
using DAL.Common.Reports;
using DAL.Common.DBAL;
using DAL.Common.Forms;
using DAL.Kontakt;
using DAL.Stammdaten;
using DAL.Firmendaten;
using DAL.Auftrag;
using DAL.Konstante;
using DAL.Konfiguration;
using DAL.Auftrag.Reports;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// Uses _FirmenDaten and _AktuellesDALStateItem from ControlBaseFirmenDaten; the menu entries
	/// added in the constructor drive navigation, saving, deleting and font size.
	/// </summary>
	public class AngebotSchnellerfassungControl : ControlBaseFirmenDaten
	{
		
		protected System.Windows.Forms.Label LabelKundeninfo;
		protected System.Windows.Forms.Label LabelAuftragswert;
		protected System.Windows.Forms.Label LabelAuftragswertWährung;
		protected System.Windows.Forms.Label LabelUSTBetragWährung;
		private PositionszeilenOverviewEx_Angebot positionszeilenOverview1;
		protected System.Windows.Forms.ComboBox ComboBoxDrucker;
		protected System.Windows.Forms.Label LabelSofortdruck;
		protected Teslab.YesNoControl.YesNoControl YesNoSofortdruck;
		protected System.Windows.Forms.Label LabelDrucker;
		/// <summary>
		/// KeineAdresse is a sentinel compared by reference throughout, meaning no customer is
		/// selected.
		/// </summary>
		private KontaktItemView	_AktuellerKunde = KontaktItemView.KeineAdresse;
		/// <summary>
		/// Never replaced after construction: Refresh, New and Clear mutate this one object, so the
		/// reference held by the base class stays valid.
		/// </summary>
		private AngebotKopfzeile _AktuelleKopfzeile = null;
		private System.Windows.Forms.Panel panel2;
		protected DAL.Kontakt.Forms.TextBoxKontakt TextBoxKundennummer;
		protected System.Windows.Forms.Label LabelMatchcode;
		protected DAL.Kontakt.Forms.TextBoxKontakt TextBoxKundenMatchCode;
		protected System.Windows.Forms.Label LabelLabelKundennummer;

		protected TextBoxKopfzeile TextBoxAuftragsnummer;
		protected System.Windows.Forms.Label LabelAuftragsnummer;
		protected System.Windows.Forms.Label LabelUSTBetrag;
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
		/// <summary>
		/// Null until OnCreateControl joins the customer-number and matchcode boxes.
		/// </summary>
		protected DAL.Kontakt.Forms.JoinedKontaktTextBoxes KundenTextBoxes;
		
		
		/// <summary>
		/// Designer-only path: with a null FirmenDaten, no menu items are added and
		/// _AktuelleKopfzeile stays null.
		/// </summary>
		public AngebotSchnellerfassungControl() : base(null)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		public AngebotSchnellerfassungControl(FirmenDaten fd) : base(fd)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			
			AddMenuItem("Neues Angebot", new EventHandler(New_Click), System.Windows.Forms.Shortcut.F2);
			AddMenuItem("Vorheriges Angebot", new EventHandler(Backward_Click), System.Windows.Forms.Shortcut.F3);
			AddMenuItem("Nächstes Angebot", new EventHandler(Forward_Click), System.Windows.Forms.Shortcut.F4);
			AddMenuItem("Angebot Speichern", new EventHandler(Save_Click), System.Windows.Forms.Shortcut.F6);
			AddMenuItem("Angebot Löschen", new EventHandler(Delete_Click), System.Windows.Forms.Shortcut.F7);
			AddMenuItem("Schriftgröße Ändern", new EventHandler(Change_FontSize), System.Windows.Forms.Shortcut.CtrlF);

			_AktuelleKopfzeile = new AngebotKopfzeile(_FirmenDaten, false);
			// The base class receives the same object, so its state handling follows every reload.
			_AktuellesDALStateItem = _AktuelleKopfzeile;
			
			// Position edits change totals, so every change re-runs UpdateView.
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
			
			// Print depends on this order: index 0 is the default printer, index 1 is screen
			// preview, and index 2 onward are installed printer names.
			ComboBoxDrucker.Items.Clear();
			ComboBoxDrucker.Items.Add("Standarddrucker");
			ComboBoxDrucker.Items.Add("Nur am Bildschirm anzeigen");
			foreach(string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
				ComboBoxDrucker.Items.Add(printer);
			ComboBoxDrucker.SelectedIndex = 0;
			
			base.InitViewLists();
		}
		
		#region zusätzliche Eigenschaften
		#endregion
		
		#region Ereignisbehandlung
		
		protected override void OnCreateControl()
		{
			if (DesignMode)
				return;
			
			// The KontaktChanged handler is attached before base.OnCreateControl, so customer
			// changes made during base setup already reach KundeChanged.
			KundenTextBoxes = new DAL.Kontakt.Forms.JoinedKontaktTextBoxes(TextBoxKundennummer, TextBoxKundenMatchCode);
			KundenTextBoxes.DefaultValue = KontaktItemView.KeineAdresse;
			KundenTextBoxes.KontaktChanged += new EventHandler(KundeChanged);
			base.OnCreateControl();
			
			
			// Starting at Int32.MaxValue with Previous and no customer filter opens the nearest
			// quote below that bound across all customers.
			SwitchToAngebot(null, Int32.MaxValue, FetchDirection.Previous);
		}
		/// <summary>
		/// A real customer jumps to that customer's latest quote; KeineAdresse discards edits and
		/// empties the header, so UpdateView shows only the empty state.
		/// </summary>
		private void KundeChanged(object sender, EventArgs e)
		{
			_AktuellerKunde = ((DAL.Kontakt.Forms.KontaktChangedEventArgs)e).KontaktView;
			System.Diagnostics.Debug.Assert(_AktuellerKunde != null);
			
			if (_AktuellerKunde != KontaktItemView.KeineAdresse)
				SwitchToAngebot(_AktuellerKunde, Int32.MaxValue, FetchDirection.Previous);
			else
			{
				// bisherige eingaben löschen
				this.CancelCurrentEdit();
				this.ClearDataBindings();
				_AktuelleKopfzeile.Clear();
			}
			
			// Restricts the number box's lookup list to quotes of the current customer.
			TextBoxAuftragsnummer.KopfzeileViewList = _FirmenDaten.AngebotViewList(_AktuellerKunde, false);
			UpdateView();
		}
		/// <summary>
		/// With a real customer, Refresh searches only that customer's quotes; with null or
		/// KeineAdresse, it searches all quotes. If Next finds nothing, the search wraps to the
		/// lowest record from -1. If Previous finds nothing, it retries from Int32.MaxValue. For
		/// example, Forward from the highest number wraps to the lowest. SelectDirect gets no
		/// fallback.
		/// </summary>
		private void SwitchToAngebot(KontaktItemView Kunde, int VerwaltungsNummer, FetchDirection dir)
		{
			this.CancelCurrentEdit();
			this.ClearDataBindings();
			// nächstes Angebot auglesen
			if (Kunde != null && Kunde != KontaktItemView.KeineAdresse)
				_AktuelleKopfzeile.Refresh(Kunde, VerwaltungsNummer, dir, _FirmenDaten.Konstanten);
			else
				_AktuelleKopfzeile.Refresh(VerwaltungsNummer, dir, _FirmenDaten.Konstanten);

			if (!_AktuelleKopfzeile.Empty)
			{
				// The customer boxes follow the first fetched quote; a quote loaded by a fallback
				// Refresh only reaches them through UpdateView.
				KopfzeileItem aKopfzeile = (KopfzeileItem)_AktuelleKopfzeile;
				KundenTextBoxes.KontaktView = aKopfzeile.Kunde;
			}


			if (_AktuelleKopfzeile.Empty && dir == FetchDirection.Next)
			{
				// es gibt keinen weiteren Datensatz in der Richtung --> vom anderen Rand aufnehmen
				if (Kunde != null && Kunde != KontaktItemView.KeineAdresse)
					_AktuelleKopfzeile.Refresh(Kunde, -1, FetchDirection.Next, _FirmenDaten.Konstanten);
				else
					_AktuelleKopfzeile.Refresh(-1, FetchDirection.Next, _FirmenDaten.Konstanten);

			}
			// Delete also uses Previous, so deleting the lowest quote lands on the highest one
			// instead of an empty screen.
			if (_AktuelleKopfzeile.Empty && dir == FetchDirection.Previous)
			{
				// in der Gesamtdatei das am nehesten liegende finden
				
				if (Kunde != null && Kunde != KontaktItemView.KeineAdresse)
					_AktuelleKopfzeile.Refresh(Kunde, Int32.MaxValue, FetchDirection.Previous, _FirmenDaten.Konstanten);
				else
					_AktuelleKopfzeile.Refresh(Int32.MaxValue, FetchDirection.Previous, _FirmenDaten.Konstanten);

			}
			
			SetupDataBindings();
			UpdateView();

			// Focus moves to the grid only when there are positions to work on.
			if (_AktuelleKopfzeile.PositionszeileList.Count > 0)
				positionszeilenOverview1.Select();
		}
		#endregion

		#region Vom Windows Form Designer generierter Code
		private void InitializeComponent()
		{ 
			LabelKundeninfo = new System.Windows.Forms.Label();
			this.ComboBoxDrucker = new System.Windows.Forms.ComboBox();
			LabelSofortdruck = new System.Windows.Forms.Label();
			this.YesNoSofortdruck = new Teslab.YesNoControl.YesNoControl();
			LabelDrucker = new System.Windows.Forms.Label();
			LabelAuftragswert = new System.Windows.Forms.Label();
			LabelAuftragswertWährung = new System.Windows.Forms.Label();
			LabelUSTBetragWährung = new System.Windows.Forms.Label();
			LabelUSTBetrag = new System.Windows.Forms.Label();
			this.positionszeilenOverview1 = new DAL.Auftrag.Forms.PositionszeilenOverviewEx_Angebot();
			this.panel2 = new System.Windows.Forms.Panel();
			this.TextBoxBezeichnung = new System.Windows.Forms.TextBox();
			this.LabelBezeichnung = new System.Windows.Forms.Label();
			this.TextBoxAuftragsnummer = new DAL.Auftrag.Forms.TextBoxKopfzeile();
			this.LabelAuftragsnummer = new System.Windows.Forms.Label();
			this.TextBoxKundennummer = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.LabelMatchcode = new System.Windows.Forms.Label();
			this.TextBoxKundenMatchCode = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.LabelLabelKundennummer = new System.Windows.Forms.Label();
			this.LabelWarnIfPrinted = new Teslab.BlinkLabel.BlinkLabel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.LabelBrutto = new System.Windows.Forms.Label();
			this.ComboBoxVersandart = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.LabelKundenVersandart = new System.Windows.Forms.Label();
			this.ComboBoxZahlungsbedingung = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.LabelKundenZahlungsbedingung = new System.Windows.Forms.Label();
			this.ComboBoxLieferbedingung = new DAL.Konstante.Forms.ComboBoxKonstante();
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
			LabelAuftragswert.Location = new System.Drawing.Point(8, 8);
			LabelAuftragswert.Name = "LabelAuftragswert";
			LabelAuftragswert.Size = new System.Drawing.Size(152, 21);
			LabelAuftragswert.TabIndex = 3;
			LabelAuftragswert.Text = "Auftragswert (Netto)";
			// 
			// LabelAuftragswertWährung
			// 
			LabelAuftragswertWährung.Location = new System.Drawing.Point(160, 8);
			LabelAuftragswertWährung.Name = "LabelAuftragswertWährung";
			LabelAuftragswertWährung.Size = new System.Drawing.Size(104, 21);
			LabelAuftragswertWährung.TabIndex = 4;
			LabelAuftragswertWährung.Text = "Auftragswert";
			// 
			// LabelUSTBetragWährung
			// 
			LabelUSTBetragWährung.Location = new System.Drawing.Point(160, 32);
			LabelUSTBetragWährung.Name = "LabelUSTBetragWährung";
			LabelUSTBetragWährung.Size = new System.Drawing.Size(104, 21);
			LabelUSTBetragWährung.TabIndex = 1;
			LabelUSTBetragWährung.Text = "USTBetrag";
			// 
			// LabelUSTBetrag
			// 
			LabelUSTBetrag.Location = new System.Drawing.Point(8, 32);
			LabelUSTBetrag.Name = "LabelUSTBetrag";
			LabelUSTBetrag.Size = new System.Drawing.Size(152, 21);
			LabelUSTBetrag.TabIndex = 2;
			LabelUSTBetrag.Text = "UST - Betrag";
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
			this.TextBoxBezeichnung.TabIndex = 609;
			this.TextBoxBezeichnung.Visible = false;
			// 
			// LabelBezeichnung
			// 
			this.LabelBezeichnung.Location = new System.Drawing.Point(8, 80);
			this.LabelBezeichnung.Name = "LabelBezeichnung";
			this.LabelBezeichnung.Size = new System.Drawing.Size(112, 21);
			this.LabelBezeichnung.TabIndex = 608;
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
			this.TextBoxAuftragsnummer.SearchColumn = DAL.Auftrag.KopfzeileViewListSortColumns.Nummer;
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
			this.TextBoxKundennummer.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Konto;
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
			this.TextBoxKundenMatchCode.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Matchcode;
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
			this.LabelWarnIfPrinted.Location = new System.Drawing.Point(384, 80);
			this.LabelWarnIfPrinted.Name = "LabelWarnIfPrinted";
			this.LabelWarnIfPrinted.Size = new System.Drawing.Size(328, 21);
			this.LabelWarnIfPrinted.TabIndex = 605;
			this.LabelWarnIfPrinted.Text = "Achtung: Rechnung wurde bereits gedruckt!";
			this.LabelWarnIfPrinted.Visible = false;
			// 
			// panel1
			// 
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
			this.panel1.Controls.Add(LabelAuftragswert);
			this.panel1.Controls.Add(LabelAuftragswertWährung);
			this.panel1.Controls.Add(LabelUSTBetragWährung);
			this.panel1.Controls.Add(LabelUSTBetrag);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 472);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(840, 80);
			this.panel1.TabIndex = 604;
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
			// AngebotSchnellerfassungControl
			// 
			this.Controls.Add(this.positionszeilenOverview1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.HeaderText = "Schnellerfassung Angebote";
			this.Name = "AngebotSchnellerfassungControl";
			this.Size = new System.Drawing.Size(840, 552);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		public override bool BindToData()
		{
			return true;
		}
		/// <summary>
		/// There are two branches: a loaded quote fills every field and enables editing, while an
		/// empty header shows only the selected customer's address and disables the grid and the
		/// bottom panel.
		/// </summary>
		public override void UpdateView()
		{
			
			if (!_AktuelleKopfzeile.Empty)
			{
				KopfzeileItem aKopfzeile = (KopfzeileItem) _AktuelleKopfzeile;
				
				// A new, unsaved quote has no stable number yet, so the number box is locked.
				TextBoxAuftragsnummer.Enabled = !(aKopfzeile.ItemState == DALItemState.New);
				KundenTextBoxes.KontaktView = aKopfzeile.Kunde;
				// Keeps _AktuellerKunde in step with the quote's customer, since navigation can
				// cross customers.
				_AktuellerKunde = KundenTextBoxes.KontaktView;
				
				positionszeilenOverview1.Angebot = _AktuelleKopfzeile;
				
				string text = _AktuelleKopfzeile.Kundenname;
				String Tel = aKopfzeile.Kunde.Telefon;
				if (Tel.Length > 0)
					text += "\nTel: " + Tel;
				
				// Resulting layout: customer number, then name, then a "Tel:" line only when a
				// phone number exists.
				text = aKopfzeile.Kunde.Nummer + "\n" + text;
				LabelKundeninfo.Text = text;
				
				
				TextBoxAuftragsnummer.KopfzeileItemView = new KopfzeileItemView((KopfzeileItem)_AktuelleKopfzeile);
				// Totals come from the positions and are formatted with group separators and two
				// decimals, using the current culture's separators, followed by the currency name.
				LabelAuftragswertWährung.Text = _AktuelleKopfzeile.NettoAuftragswert(Berechnungsgrundlage.von_Positionen).ToString("###,###,##0.00") + " " + aKopfzeile.Währung.Bezeichnung;
				LabelUSTBetragWährung.Text = _AktuelleKopfzeile.USTBetrag(Berechnungsgrundlage.von_Positionen).ToString("###,###,##0.00") + " " +aKopfzeile.Währung.Bezeichnung;
				LabelBrutto.Text = _AktuelleKopfzeile.BruttoAuftragswert(Berechnungsgrundlage.von_Positionen).ToString("###,###,##0.00") + " " +aKopfzeile.Währung.Bezeichnung;

				positionszeilenOverview1.Enabled = true;
				panel1.Enabled = true;
				
				KopfzeileItem aKopfzeile2 = (KopfzeileItem)_AktuelleKopfzeile;
				this.ComboBoxLieferbedingung.SelectedDALItemView = aKopfzeile2.Lieferbedingung;
				this.ComboBoxVersandart.SelectedDALItemView = aKopfzeile2.Versandart;
				this.ComboBoxZahlungsbedingung.SelectedDALItemView = aKopfzeile2.Zahlungsbedingung;
				this.TextBoxBezeichnung.Text = aKopfzeile2.Bezeichnung;

			}
			else
			{
				LabelWarnIfPrinted.Visible = false;
				TextBoxAuftragsnummer.Enabled = true;
				positionszeilenOverview1.Angebot = null;
				// Name parts are joined with spaces and only the outer spaces are trimmed before
				// the address is appended.
				string text = _AktuellerKunde.Name + " " + _AktuellerKunde.Zuname + " " + _AktuellerKunde.Name2 + " " +_AktuellerKunde.Name3;
				text = text.Trim();
				text += "\n" + _AktuellerKunde.Adresse;
				
				if (_AktuellerKunde.Telefon.Length > 0)
					text += "\nTel:" + _AktuellerKunde.Telefon;
				
				LabelKundeninfo.Text = text;
				TextBoxAuftragsnummer.KopfzeileItemView = KopfzeileItemView.LeereKopfzeile;

				// Without a quote, no positions or terms can be edited.
				positionszeilenOverview1.Enabled = false;
				panel1.Enabled = false;
				
				LabelAuftragswertWährung.Text = "";
				LabelUSTBetragWährung.Text = "";
				LabelBrutto.Text = "";
				TextBoxBezeichnung.Text = "";


			}
			if (_AktuellerKunde != null)
				TextBoxAuftragsnummer.KopfzeileViewList = 
					_FirmenDaten.AngebotViewList(_AktuellerKunde, false);



			//Benutzerspezifische Anpassungen
			bool enable_Bezeichnung = false;
			// The description field appears only when the individual-customisation project switch
			// contains one of two markers, matched as case-sensitive substrings.
			if(_FirmenDaten.Projektschalter(ProjektschalterID.Benutzeranpassungen_individuell).IndexOf("TELRIREX")> -1)
				enable_Bezeichnung = true;
			else if (_FirmenDaten.Projektschalter(ProjektschalterID.Benutzeranpassungen_individuell).IndexOf("MIBEDOR")> -1)
				enable_Bezeichnung = true;

			this.LabelBezeichnung.Visible = enable_Bezeichnung;
			this.TextBoxBezeichnung.Visible = enable_Bezeichnung;

		}

		#region Auftragwechsel
		/// <summary>
		/// Needs a selected customer, whose number is reparsed from the text box. A parse failure
		/// or an unknown number leaves aKunde empty and returns silently. The new header is stored
		/// at once through Update before bindings are rebuilt, and a first position row is opened.
		/// </summary>
		protected 
			void New_Click(object sender, EventArgs e)
		{
			if (_AktuellerKunde == KontaktItemView.KeineAdresse)
				return;
			int KundenNummer = 0;
			Kontakt.Kontakt aKunde = new Kontakt.Kontakt(_FirmenDaten);
			try
			{
				KundenNummer = Int32.Parse(TextBoxKundennummer.Text);
				aKunde.Refresh(KundenNummer, FetchDirection.SelectDirect);
			}
			catch {}
			if (aKunde.Empty)
				return;
			this.CancelCurrentEdit();
			this.ClearDataBindings();
			
			_AktuelleKopfzeile.New(_FirmenDaten.Standardwerte[KonstanteKennung.Blanko_RechnungsanschriftItem],
				aKunde, Standardwerte.KeineRechnungsanschrift, _FirmenDaten);

			(_AktuelleKopfzeile as DALItem).Update();
			SetupDataBindings();
			
			UpdateView();
			
			positionszeilenOverview1.Select();
			positionszeilenOverview1.New_Position(this, EventArgs.Empty);

		}
		/// <summary>
		/// Navigation passes a null customer, so it runs over all quotes; Previous from the current
		/// number falls back to the highest quote.
		/// </summary>
		protected 
			void Backward_Click(object sender, EventArgs e)
		{
			if (_AktuelleKopfzeile.Empty)
				return;
			KopfzeileItem ak = (KopfzeileItem)_AktuelleKopfzeile;
			int Current = ak == null ? Int32.MaxValue : ak.Verwaltungsnummer;
			
			SwitchToAngebot(null, Current, FetchDirection.Previous);
		}
		/// <summary>
		/// Next from the current number wraps to the lowest quote when none follows.
		/// </summary>
		protected 
			void Forward_Click(object sender, EventArgs e)
		{
			
			if (_AktuelleKopfzeile.Empty)
				return;
			KopfzeileItem current = (KopfzeileItem) _AktuelleKopfzeile;
			
			int Current = current == null ? -1 : (current as KopfzeileItem).Verwaltungsnummer;
			
			SwitchToAngebot(null, Current, FetchDirection.Next);
		}

		#endregion
		/// <summary>
		/// Only saved quotes ask for confirmation, with No as the default button; new quotes are
		/// deleted without a prompt. The number is taken before Delete so the previous quote of the
		/// same customer can be found afterwards.
		/// </summary>
		protected
			void Delete_Click(object sender, EventArgs e)
		{
			// 1. Angebot existiert in der DB?
			if (_AktuelleKopfzeile.Empty)
				return;
			if (!(_AktuelleKopfzeile.ItemState == DALItemState.New))
			{
				DialogResult br = MessageBox.Show(null, "Soll das aktuelle Angebot tatsächlich gelöscht werden?",
					"Sicherheitsabfrage", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
				if (br == DialogResult.No)
					return;
			}
			this.CancelCurrentEdit();
			this.ClearDataBindings();
			
			KopfzeileItem ak = (KopfzeileItem)_AktuelleKopfzeile;

			int Current = ak == null ? Int32.MaxValue : ak.Verwaltungsnummer;
			
			(_AktuelleKopfzeile as DALItem).Delete();
			
			SwitchToAngebot(_AktuellerKunde, Current, FetchDirection.Previous);
		}

		protected
			void Save_Click(object sender, EventArgs e)
		{
			
			// Edits are committed here rather than cancelled, so bound values reach the header
			// before the combo values are copied over.
			this.EndCurrentEdit();
			this.ClearDataBindings();
			
			if (_AktuelleKopfzeile.Empty)
				return;

			KonstanteItemView status = _FirmenDaten.Programmsteuerkonstanten.Angebot_erfasst;
			KopfzeileItem aKopfzeile = (KopfzeileItem)_AktuelleKopfzeile;
			aKopfzeile.Versandart = ComboBoxVersandart.SelectedKonstante;
			aKopfzeile.Lieferbedingung = ComboBoxLieferbedingung.SelectedKonstante;
			aKopfzeile.Zahlungsbedingung = ComboBoxZahlungsbedingung.SelectedKonstante;

			aKopfzeile.Bezeichnung = this.TextBoxBezeichnung.Text;
			
			// Every save resets the status to Angebot_erfasst and marks the header for printing.
			aKopfzeile.Status = status;
			
			if (aKopfzeile.Status == status)
			   	aKopfzeile.RE_Drucken = true;
	
			// The finally block stores the header unless it is marked for deletion and ends grid
			// editing, including on the early returns. UpdateView below is reached only when
			// printing is skipped because of the status check or after an exception.
			try
			{
				if (!YesNoSofortdruck.Value)
					return;
				Programmsteuerkonstanten pc = _FirmenDaten.Programmsteuerkonstanten;
				// Printing happens only while the status number is below Angebot_gedruckt.
				if (aKopfzeile.Status.Nummer < pc.Angebot_gedruckt.Nummer)
				{
					// Creates the document, loads it as a DataSet by the returned Guid, and builds
					// the report, printing Anzahl_Angebote copies.
					Guid guid = _AktuelleKopfzeile.AngebotErstellen(aKopfzeile.ANPreisJN, aKopfzeile.ANSummeJN);
					DataSet ds = Kopfzeile.Beleg(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, guid, Belegart.Angebot);
					MLReport aReport = IXDANIA.Create(_FirmenDaten,ds, Belegart.Angebot, Drucker.Angebotdrucker, _FirmenDaten.Projektschalter(ProjektschalterID.Benutzeranpassungen_individuell),false);
					this.Print(aReport, ((KopfzeileItem)_AktuelleKopfzeile).Anzahl_Angebote, true);
					return;
				}

			}
			catch (Exception ex)
			{
				// Errors are only shown as a warning; the save in finally still runs.
				MessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				if (_AktuelleKopfzeile.ItemState != DALItemState.Delete)
					(_AktuelleKopfzeile as DALItem).Update();
				
				positionszeilenOverview1.EndEdit();
			}
			
			UpdateView();
		
		}
		/// <summary>
		/// A Count of zero or less prints nothing. Index 0 keeps the report's default printer,
		/// index 1 shows a preview instead of printing, and index 2 or higher names an installed
		/// printer.
		/// </summary>
		protected
			void Print(MLReport doc, int Count, bool PrintCopy)
		{
			if (Count <= 0)
				return;
			if (ComboBoxDrucker.SelectedIndex > 1)
				doc.PrinterSettings.PrinterName = ComboBoxDrucker.SelectedItem as string;
			if (ComboBoxDrucker.SelectedIndex != 1)
				doc.PrintToPrinter(Count, PrintCopy);
			else
				MLReportPreview.Show(doc);
		}
		protected
			void Change_FontSize(object sender, EventArgs e)
		{
			positionszeilenOverview1.BigFont = !(positionszeilenOverview1.BigFont);
		}

		private void PositionChanged(object sender, EventArgs e)
		{
			UpdateView();
		}

		/// <summary>
		/// Loads the typed number for the customer in the customer box; with SelectDirect, none of
		/// the wrap-around fallbacks in SwitchToAngebot apply.
		/// </summary>
		private void TextBoxAuftragsnummer_KopfzeileChanged(object sender, System.EventArgs e)
		{
			this.SwitchToAngebot(TextBoxKundennummer.KontaktView, 
				this.TextBoxAuftragsnummer.KopfzeileItemView.Verwaltungsnummer,
				FetchDirection.SelectDirect);
		}
	}
}
