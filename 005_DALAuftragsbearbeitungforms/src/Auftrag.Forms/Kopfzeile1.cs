/*
 * Shows and edits the header of an order-type document (customer, address, tax and payment
 * constants, invoice recipient) for the AuftragControl that hosts it. The hosting control's
 * current customer and current header are the state that every method here reads and writes.
 * SwitchToAuftrag is the central loader: it discards pending edits and bindings, fetches a header
 * by number and direction, reloads the customer data, rebinds and refreshes the view. The
 * navigation, delete, customer-change and number-entry handlers all route through it. BindToData
 * ties the header's fields to the controls, UpdateView enables or clears them, and SetupREDaten
 * copies an invoice recipient's data into the header; OnCreateControl must run first, since it
 * sets _AuftragControl.
 */
namespace DAL.Auftrag.Forms {
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	using DAL.Common.Forms;
	using DAL.Firmendaten;
	using DAL.Auftragsbearbeitung;
	using DAL.Konstante;
	using DAL.Konstante.Forms;
	using DAL.Kontakt;
	using DAL.Kontakt.Forms;
	using DAL.Rechnungsanschrift;
	using DAL.Rechnungsanschrift.Forms;
	using DAL.Common;
    using Teslab.AutoScalePanel;
    using Teslab.BlinkLabel;
    using Teslab.DoubleTextBox;

	public class Kopfzeile1Control : ControlBaseFirmenDaten {
		protected Label LabelMatchcode;
		protected Label LabelLabelKundennummer;
		protected TextBoxKontakt TextBoxKundennummer;
		protected TextBoxKontakt TextBoxKundenMatchCode;
		protected TextBox TextBoxZuname;
		protected Label LabelAnrede;
		protected Label LabelName3;
		protected Label LabelStrasse;
		protected TextBox TextBoxStrasse;
		protected Label LabelAdresse;
		protected TextBox TextBoxVorname;
		protected ComboBoxKontaktOrt ComboBoxOrt;
		protected TextBox TextBoxLand;
		protected Label LabelName2;
		protected TextBox TextBoxAnrede;
		/// <summary>
		/// Bound to the header's PLZ; InitializeComponent configures it for whole numbers with no
		/// negatives.
		/// </summary>
		protected DoubleTextBox TextBoxPLZ;
		protected TextBox TextBoxName2;
		protected TextBox TextBoxName3;
		protected Label LabelAuftragsart;
		protected Label LabelAuftragsnummer;
		protected Label LabelKundenPreisliste;
		protected ComboBoxKonstante ComboBoxPreisliste;
		protected Label LabelKundenLieferbedingung;
		protected ComboBoxKonstante ComboBoxVersandart;
		protected Label LabelKundenVersandart;
		protected ZahlungsbedingungControl ZahlungsbedingungKunden;
		protected ComboBoxKonstante ComboBoxZahlungsbedingung;
		protected Label LabelKundenZahlungsbedingung;
		protected ComboBoxKonstante ComboBoxLieferbedingung;
		protected Label LabelKundenWährung;
		protected TextBoxKopfzeile TextBoxAuftragsnummer;
		protected ComboBoxKonstante ComboBoxAuftragsart;
		protected ComboBoxKonstante ComboBoxUmsatzsteuergruppe;
		protected Label LabelKundenUmsatzsteuergruppe;
		protected ComboBoxKonstante ComboBoxErlöskontogruppe;
		protected Label LabelKundenErlöskontogruppe;
		protected Label LabelRechnungsempfänger;
		protected ComboBoxRechnungsanschrift ComboBoxRechnungsempfänger;
		protected Label LabelStatus1;
		protected Label LabelStatus;
		protected AutoScalePanel Panel1;
		protected Label LabelAktuelleWährung;
		/// <summary>
		/// BindToData shows it only for Auftrag headers whose status has reached the
		/// printed-invoice status; Save_Click uses its visibility to decide whether to block or
		/// confirm saving.
		/// </summary>
		protected BlinkLabel LabelWarnIfPrinted;
		protected TextBox TextBoxUID;
		protected Label LabelUID;
		protected ComboBoxKonstante ComboBoxUmsatzsteuerbefreiungstext;
		protected Label LabelUmsatzsteuerbefreiungstext;
		protected BlinkLabel LabelUngültigeUIDNummer;
		/// <summary>
		/// Couples the customer number box and matchcode box; its KontaktChanged event drives
		/// KundeChanged.
		/// </summary>
		protected JoinedKontaktTextBoxes KundenTextBoxes;
		protected Label LabelZuname;
		protected Label LabelVorname;
		protected BlinkLabel BlinkLabelBemerkungLesen;
		private ToolTip BemerkungToolTip;
		protected Label LabelBezeichnung;
		protected TextBox TextBoxBezeichnung;
		protected Label LabelAuftragswert;
		protected Label LabelAuftragswertWährung;
		protected TextBox TextBoxBearbeiter;
		protected Label LabelBearbeiter;
		protected Label LabelAnschriftMatchcode;
		protected Label LabelAnschriftKundennummer;
		protected Label LabelAnschriftAdresse;
		protected TextBoxKontakt TextBoxAnschriftnummer;
		protected TextBoxKontakt TextBoxAnschriftMatchCode;
		/// <summary>
		/// Couples the invoice-recipient number and matchcode boxes; its KontaktChanged handler is
		/// attached only for kinds other than Kunde and is detached while a header loads.
		/// </summary>
		protected JoinedKontaktTextBoxes AnschriftTextBoxes;
		/// <summary>
		/// Decides which header list the number box searches, whether invoice-recipient handling is
		/// active, and which New overload is used; only the constructors assign it, and the
		/// parameterless one leaves it at its default value.
		/// </summary>
		private Kopfzeilenart _Kopfzeilenart;
		/// <summary>
		/// Set from Parent in OnCreateControl; its current customer, current header and company
		/// data are shared by all methods, so nothing else may run before that assignment.
		/// </summary>
		protected AuftragControl _AuftragControl = null;

		/// <summary>
		/// Runs once the control is created outside the designer, and expects its direct parent to
		/// be an AuftragControl. The customer object is created before the first load because
		/// UpdateKundendaten and New_Click refresh and read it in place.
		/// </summary>
		protected override void OnCreateControl() {
			if (DesignMode) return;
			_AuftragControl = Parent as AuftragControl;
			_AuftragControl._AktuellerKunde = new DAL.Kontakt.Kontakt(_AuftragControl._FirmenDaten);

			KundenTextBoxes = new JoinedKontaktTextBoxes(TextBoxKundennummer, TextBoxKundenMatchCode);
			// KeineAdresse is the pair's value when nothing is chosen; KundeChanged treats it as
			// "no customer" and clears the header.
			KundenTextBoxes.DefaultValue = KontaktItemView.KeineAdresse;
			KundenTextBoxes.KontaktChanged += new EventHandler(KundeChanged);

			AnschriftTextBoxes = new JoinedKontaktTextBoxes(TextBoxAnschriftnummer, TextBoxAnschriftMatchCode);
			AnschriftTextBoxes.DefaultValue = KontaktItemView.KeineAdresse;

			base.OnCreateControl();

			// With no customer filter, the first header shown is the one found when fetching
			// backward from the highest possible number.
			SwitchToAuftrag(null, int.MaxValue, DAL.Common.DBAL.FetchDirection.Backward);
		}

		/// <summary>
		/// Parameterless constructor: the base receives no company data and _Kopfzeilenart keeps
		/// its default value.
		/// </summary>
		public Kopfzeile1Control() : base((FirmenDaten)null) {
			InitializeComponent();
		}

        /// <summary>
        /// Fixes the header kind for the control's lifetime.
        /// </summary>
        public Kopfzeile1Control(Kopfzeilenart _Kopfzeilenart)
            : base((FirmenDaten)null)
		{
			this._Kopfzeilenart = _Kopfzeilenart;
			InitializeComponent();
		}

		/// <summary>
		/// Hands the company's constant lists and postal codes to the combo boxes, then rebuilds
		/// the number box's header list; it needs _AuftragControl, so it must follow
		/// OnCreateControl. The payment-terms combo is wired to ZahlungsbedingungKunden, which then
		/// reacts to every selection change.
		/// </summary>
		public override void InitViewLists() {
			if (DesignMode) return;

			DAL.Stammdaten.Konstanten konstanten = _AuftragControl._FirmenDaten.Konstanten;
			ComboBoxOrt.Postleitzahlen = _AuftragControl._FirmenDaten.Postleitzahlen;
			ComboBoxPreisliste.Konstanten = konstanten.Preisliste;
			ComboBoxVersandart.Konstanten = konstanten.Versandart;
			ComboBoxLieferbedingung.Konstanten = konstanten.Lieferbedingung;
			ComboBoxZahlungsbedingung.Konstanten = konstanten.Zahlungsbedingung;
			ComboBoxUmsatzsteuergruppe.Konstanten = konstanten.Umsatzsteuergruppe;
			ComboBoxUmsatzsteuerbefreiungstext.Konstanten = konstanten.Umsatzsteuerbefreiungstext;
			ComboBoxZahlungsbedingung.SelectedIndexChanged += new EventHandler(ZahlungsbedingungKunden.ZahlungsbedingungChanged);

			UpdateKopfzeilenÜbersicht();
		}

		/// <summary>
		/// Binds the current header to the controls and returns true. It returns false when this
		/// control is not the active mask or when the header is empty. Each call adds new
		/// DataBindings entries to the controls.
		/// </summary>
		public override bool BindToData() {
			if (_AuftragControl == null || _AuftragControl.CurrentMaskeControl != this) return false;

			// Empty header: the status and value labels are blanked, the order type falls back to
			// its first entry, and nothing is bound.
			if (_AuftragControl._AktuelleKopfzeile.Empty) {
				LabelStatus.Text = "";
				LabelAuftragswertWährung.Text = "";
				ComboBoxAuftragsart.SelectedIndex = 0;
				return false;
			}

			// Both handlers are detached first. For Kunde headers they stay detached afterwards;
			// for other kinds they are reattached only after the recipient combo is bound, so
			// binding its selection cannot trigger a reload of invoice data.
			ComboBoxRechnungsempfänger.SelectedIndexChanged -= new EventHandler(ComboBoxRechnungsempfänger_SelectedIndexChanged);
			AnschriftTextBoxes.KontaktChanged -= new EventHandler(AnschriftChanged);

			KopfzeileItem Kopfzeile = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;

			LabelStatus.Text = Kopfzeile.Status.Bezeichnung;
			// Net value of the whole header, formatted with group separators and two decimals in
			// the current culture and followed by the currency name; e.g. 1234.5 in an en-US
			// culture gives "1,234.50".
			LabelAuftragswertWährung.Text = _AuftragControl._AktuelleKopfzeile.NettoAuftragswert(Berechnungsgrundlage.Gesamt).ToString("###,###,##0.00") + " " + Kopfzeile.Währung.Bezeichnung;

			KundenTextBoxes.KontaktView = Kopfzeile.Kunde;

			// Passing false only displays the stored recipient's number and address; the header's
			// saved UID, tax and payment fields stay unchanged.
			SetupAnschriftAdresse(Kopfzeile.RechnungsanschriftID, false);
			// SetupAnschriftAdresse ruft SetupREDaten(Kunde) nicht auf

				TextBoxAuftragsnummer.KopfzeileItemView = new KopfzeileItemView(Kopfzeile);
				
				TextBoxAnrede.DataBindings.Add("Text", Kopfzeile, "Anrede");
				TextBoxZuname.DataBindings.Add("Text", Kopfzeile, "Zuname");
				TextBoxVorname.DataBindings.Add("Text", Kopfzeile, "Vorname");
				TextBoxName2.DataBindings.Add("Text", Kopfzeile, "Name2");
				TextBoxName3.DataBindings.Add("Text", Kopfzeile, "Name3");
				TextBoxStrasse.DataBindings.Add("Text", Kopfzeile, "Strasse");
				TextBoxLand.DataBindings.Add("Text", Kopfzeile, "Land");
				TextBoxPLZ.DataBindings.Add("Text", Kopfzeile, "PLZ");  //double
				TextBoxUID.DataBindings.Add("Text", Kopfzeile, "UID_Nr");
				ComboBoxOrt.DataBindings.Add("Text", Kopfzeile, "Ort");
				
				TextBoxBezeichnung.DataBindings.Add("Text", Kopfzeile, "Bezeichnung");
				ComboBoxAuftragsart.DataBindings.Add("SelectedKonstante", Kopfzeile, "Auftragsart");
				
				ComboBoxPreisliste.DataBindings.Add("SelectedKonstante", Kopfzeile, "Preisliste");
				ComboBoxVersandart.DataBindings.Add("SelectedKonstante", Kopfzeile, "Versandart");

				ComboBoxLieferbedingung.DataBindings.Add("SelectedKonstante", Kopfzeile, "Lieferbedingung");
				ComboBoxZahlungsbedingung.DataBindings.Add("SelectedKonstante", Kopfzeile, "Zahlungsbedingung");

				ComboBoxErlöskontogruppe.DataBindings.Add("SelectedKonstante", Kopfzeile, "Erlöskontogruppe");
				ComboBoxUmsatzsteuergruppe.DataBindings.Add("SelectedKonstante", Kopfzeile, "Umsatzsteuergruppe");
				ComboBoxUmsatzsteuerbefreiungstext.DataBindings.Add("SelectedKonstante", Kopfzeile, "Umsatzsteuerbefreiungstext");

				LabelAktuelleWährung.DataBindings.Add("Text", Kopfzeile, "Währung");

				TextBoxBearbeiter.DataBindings.Add("Text", Kopfzeile, "Bearbeiter");

			// The recipient binding and both handlers apply to every kind except Kunde.
			if (_Kopfzeilenart != Kopfzeilenart.Kunde) {
				ComboBoxRechnungsempfänger.DataBindings.Add("SelectedRechnungsanschrift", Kopfzeile, "Rechnungsempfänger");
				ComboBoxRechnungsempfänger.SelectedIndexChanged += new EventHandler(ComboBoxRechnungsempfänger_SelectedIndexChanged);
				AnschriftTextBoxes.KontaktChanged += new EventHandler(AnschriftChanged);
			}

			if (_Kopfzeilenart == Kopfzeilenart.Auftrag) {
				LabelWarnIfPrinted.Text = "Achtung: Rechnung wurde bereits gedruckt! Re.Nr.: " + Kopfzeile.Rechnungsnummer;
				// A header at or above the printed-invoice status number shows the warning
				// together with its invoice number; other kinds never show it.
				LabelWarnIfPrinted.Visible = Kopfzeile.Status.Nummer >= _AuftragControl._FirmenDaten.Programmsteuerkonstanten.Rechnung_gedruckt.Nummer;
			} else
				LabelWarnIfPrinted.Visible = false;

			DAL.Kontakt.KontaktItem k;

			// The remark marker shows only when the current customer flags an important remark,
			// and its tooltip then holds the remark text.
			if (_AuftragControl._AktuellerKunde != null) {
				k = _AuftragControl._AktuellerKunde;
				if (k != null && k.WichtigeBemerkung) {
					BemerkungToolTip.SetToolTip(BlinkLabelBemerkungLesen, "");
					BlinkLabelBemerkungLesen.Visible = true;
					BemerkungToolTip.SetToolTip(BlinkLabelBemerkungLesen, k.Bemerkung);
				} else {
					BlinkLabelBemerkungLesen.Visible = false;
				}
			} else
				BlinkLabelBemerkungLesen.Visible = false;
			return true;
		}

		/// <summary>
		/// Recomputes the enabled states and menu text from the header's state, and does nothing
		/// unless this control is the active mask. Layout is suspended during the many property
		/// changes and resumed at the end.
		/// </summary>
		public override void UpdateView() {
			if (_AuftragControl == null || _AuftragControl.CurrentMaskeControl != this) return;
			SuspendLayout();

			bool StateIsClean = _AuftragControl._AktuelleKopfzeile.ItemState == DALItemState.Clean;

			// The F7 shortcut item reads "Abbrechen" while the header is clean and "Löschen"
			// otherwise.
			foreach (MenuItem mi in this.ContextMenu.MenuItems)
				if (mi.Shortcut == Shortcut.F7)
					mi.Text = StateIsClean ? "Abbrechen" : "Löschen";

			FireUpdateStatusBar();

			// The number and customer boxes are enabled while the header is empty or modified, and
			// disabled for an unchanged loaded header.
			TextBoxAuftragsnummer.Enabled = !StateIsClean || _AuftragControl._AktuelleKopfzeile.Empty;
			KundenTextBoxes.Enabled = !StateIsClean || _AuftragControl._AktuelleKopfzeile.Empty;
			// Editable fields need a loaded header that AuftragChangeable allows;
			// AuftragChangeable also returns false for an empty header.
			bool Editierbar = !_AuftragControl._AktuelleKopfzeile.Empty;

			if (!AuftragChangeable()) Editierbar = false;

			bool ShowIt = false;
			// The appended space makes the string at least one character long, so IndexOf with
			// count 1 tests only the first character without failing on an empty value: "" becomes
			// " " and gives -1, while "J…" gives 0.
			if ((_AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.KennzeichenVorKopfzeile) + " ").IndexOf("J", 0, 1) > -1) // 2.2.12, 9.10.2003
				ShowIt = true;
			// The Bezeichnung field also shows when the Wellpappe switch contains either of two
			// fixed markers.
			if (_AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.Wellpappe).IndexOf("TELRIREX") > -1)
				ShowIt = true;
			else if (_AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.Wellpappe).IndexOf("MIBEDOR") > -1)
				ShowIt = true;

			LabelBezeichnung.Visible = ShowIt;
			TextBoxBezeichnung.Visible = ShowIt;

			TextBoxAnrede.Enabled = Editierbar;
			TextBoxZuname.Enabled = Editierbar;
			TextBoxVorname.Enabled = Editierbar;
			TextBoxName2.Enabled = Editierbar;
			TextBoxName3.Enabled = Editierbar;
			TextBoxStrasse.Enabled = Editierbar;
			TextBoxPLZ.Enabled = Editierbar;
			TextBoxLand.Enabled = Editierbar;
			ComboBoxOrt.Enabled = Editierbar;
			TextBoxUID.Enabled = Editierbar;
			ComboBoxUmsatzsteuerbefreiungstext.Enabled = Editierbar;

			TextBoxBearbeiter.Enabled = Editierbar;

			ArrayList Positionen = _AuftragControl._AktuelleKopfzeile.PositionszeileList;

			ComboBoxPreisliste.Enabled = Editierbar;
			ComboBoxUmsatzsteuergruppe.Enabled = Editierbar;
			ComboBoxErlöskontogruppe.Enabled = Editierbar;
			ComboBoxPreisliste.Enabled = Editierbar;
			ComboBoxVersandart.Enabled = Editierbar;
			ComboBoxLieferbedingung.Enabled = Editierbar;
			ComboBoxZahlungsbedingung.Enabled = Editierbar;

			ComboBoxRechnungsempfänger.Enabled = Editierbar;
			TextBoxAnschriftnummer.Enabled = Editierbar;
			TextBoxAnschriftMatchCode.Enabled = Editierbar;

			// An empty header is never bound (BindToData returns before binding), so leftover
			// texts are blanked and every combo is set to no selection (-1).
			if (_AuftragControl._AktuelleKopfzeile.Empty) {
				TextBoxAnrede.Text = "";
				TextBoxZuname.Text = "";
				TextBoxVorname.Text = "";
				TextBoxName2.Text = "";
				TextBoxName3.Text = "";
				TextBoxLand.Text = "";
				TextBoxPLZ.Text = "";
				TextBoxStrasse.Text = "";
				ComboBoxOrt.Text = "";
				TextBoxUID.Text = "";
				TextBoxBearbeiter.Text = "";

				ComboBoxPreisliste.SelectedIndex = -1;
				ComboBoxUmsatzsteuergruppe.SelectedIndex = -1;
				ComboBoxErlöskontogruppe.SelectedIndex = -1;
				ComboBoxVersandart.SelectedIndex = -1;
				ComboBoxLieferbedingung.SelectedIndex = -1;
				ComboBoxZahlungsbedingung.SelectedIndex = -1;
				ComboBoxUmsatzsteuerbefreiungstext.SelectedIndex = -1;
			}

			// The warning shows only for a non-empty UID that UID.Check rejects;
			// TextBoxUID_TextChanged and SetupREDaten apply the same rule.
			LabelUngültigeUIDNummer.Visible = !UID.Check(TextBoxUID.Text) && TextBoxUID.Text != "";
			ResumeLayout();
		}

		#region Designer generated code

		/// <summary>
		/// Container that InitializeComponent registers BemerkungToolTip with.
		/// </summary>
		private IContainer components;

		/// <summary>
		/// Attached to the PLZ box's Leave event. EndCurrentEdit first pushes the typed PLZ into
		/// the bound header, then the place list is narrowed to the entered code.
		/// </summary>
		protected void TextBoxPLZLeaveHandler(object sender, EventArgs e) {
				// vor OnLeave -> Focus ist noch im Textfeld
			EndCurrentEdit();
			ComboBoxOrt.UpdateComboBoxOrtItems(TextBoxPLZ.Text);
		}

		/// <summary>
		/// Builds every control into Panel1, which fills the control. It wires the PLZ Leave, UID
		/// TextChanged and number-box Enter and KopfzeileChanged handlers; BemerkungToolTip keeps a
		/// tip up for 60000 ms.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.LabelLabelKundennummer = new System.Windows.Forms.Label();
			this.LabelMatchcode = new System.Windows.Forms.Label();
			this.TextBoxZuname = new System.Windows.Forms.TextBox();
			this.LabelAnrede = new System.Windows.Forms.Label();
			this.LabelName3 = new System.Windows.Forms.Label();
			this.LabelStrasse = new System.Windows.Forms.Label();
			this.TextBoxStrasse = new System.Windows.Forms.TextBox();
			this.LabelAdresse = new System.Windows.Forms.Label();
			this.TextBoxVorname = new System.Windows.Forms.TextBox();
			this.TextBoxLand = new System.Windows.Forms.TextBox();
			this.LabelName2 = new System.Windows.Forms.Label();
			this.TextBoxAnrede = new System.Windows.Forms.TextBox();
			this.TextBoxPLZ = new DoubleTextBox();
			this.TextBoxName2 = new System.Windows.Forms.TextBox();
			this.LabelZuname = new System.Windows.Forms.Label();
			this.TextBoxName3 = new System.Windows.Forms.TextBox();
			this.LabelAuftragsart = new System.Windows.Forms.Label();
			this.LabelAuftragsnummer = new System.Windows.Forms.Label();
			this.LabelKundenPreisliste = new System.Windows.Forms.Label();
			this.LabelKundenLieferbedingung = new System.Windows.Forms.Label();
			this.LabelKundenVersandart = new System.Windows.Forms.Label();
			this.LabelKundenZahlungsbedingung = new System.Windows.Forms.Label();
			this.LabelKundenWährung = new System.Windows.Forms.Label();
			this.LabelKundenUmsatzsteuergruppe = new System.Windows.Forms.Label();
			this.LabelKundenErlöskontogruppe = new System.Windows.Forms.Label();
			this.LabelRechnungsempfänger = new System.Windows.Forms.Label();
			this.LabelStatus1 = new System.Windows.Forms.Label();
			this.LabelStatus = new System.Windows.Forms.Label();
			this.Panel1 = new AutoScalePanel();
			this.TextBoxBearbeiter = new System.Windows.Forms.TextBox();
			this.LabelBearbeiter = new System.Windows.Forms.Label();
			this.LabelAuftragswert = new System.Windows.Forms.Label();
			this.LabelAuftragswertWährung = new System.Windows.Forms.Label();
			this.LabelUngültigeUIDNummer = new BlinkLabel();
			this.ComboBoxUmsatzsteuerbefreiungstext = new ComboBoxKonstante();
			this.LabelUmsatzsteuerbefreiungstext = new System.Windows.Forms.Label();
			this.TextBoxUID = new System.Windows.Forms.TextBox();
			this.LabelUID = new System.Windows.Forms.Label();
			this.LabelWarnIfPrinted = new BlinkLabel();
			this.TextBoxKundennummer = new TextBoxKontakt();
			this.TextBoxKundenMatchCode = new TextBoxKontakt();
			this.TextBoxAuftragsnummer = new TextBoxKopfzeile();
			this.ComboBoxAuftragsart = new ComboBoxKonstante();
			this.ComboBoxPreisliste = new ComboBoxKonstante();
			this.ComboBoxRechnungsempfänger = new ComboBoxRechnungsanschrift();
			this.ComboBoxVersandart = new ComboBoxKonstante();
			this.ComboBoxZahlungsbedingung = new ComboBoxKonstante();
			this.ComboBoxLieferbedingung = new ComboBoxKonstante();
			this.ComboBoxUmsatzsteuergruppe = new ComboBoxKonstante();
			this.ZahlungsbedingungKunden = new ZahlungsbedingungControl();
			this.ComboBoxErlöskontogruppe = new ComboBoxKonstante();
			this.ComboBoxOrt = new ComboBoxKontaktOrt();
			this.LabelAktuelleWährung = new System.Windows.Forms.Label();
			this.LabelVorname = new System.Windows.Forms.Label();
			this.BlinkLabelBemerkungLesen = new BlinkLabel();
			this.LabelBezeichnung = new System.Windows.Forms.Label();
			this.TextBoxBezeichnung = new System.Windows.Forms.TextBox();
			this.TextBoxAnschriftnummer = new TextBoxKontakt();
			this.TextBoxAnschriftMatchCode = new TextBoxKontakt();
			this.LabelAnschriftKundennummer = new System.Windows.Forms.Label();
			this.LabelAnschriftAdresse = new System.Windows.Forms.Label();
			this.LabelAnschriftMatchcode = new System.Windows.Forms.Label();
			this.BemerkungToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.Panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelLabelKundennummer
			// 
			this.LabelLabelKundennummer.Location = new System.Drawing.Point(8, 32);
			this.LabelLabelKundennummer.Name = "LabelLabelKundennummer";
			this.LabelLabelKundennummer.Size = new System.Drawing.Size(152, 21);
			this.LabelLabelKundennummer.TabIndex = 0;
			this.LabelLabelKundennummer.Text = "Kundennummer";
			// 
			// LabelMatchcode
			// 
			this.LabelMatchcode.Location = new System.Drawing.Point(424, 32);
			this.LabelMatchcode.Name = "LabelMatchcode";
			this.LabelMatchcode.Size = new System.Drawing.Size(112, 21);
			this.LabelMatchcode.TabIndex = 0;
			this.LabelMatchcode.Text = "MatchCode";
			// 
			// TextBoxZuname
			// 
			this.TextBoxZuname.Location = new System.Drawing.Point(160, 128);
			this.TextBoxZuname.MaxLength = 35;
			this.TextBoxZuname.Name = "TextBoxZuname";
			this.TextBoxZuname.Size = new System.Drawing.Size(240, 20);
			this.TextBoxZuname.TabIndex = 60;
			// 
			// LabelAnrede
			// 
			this.LabelAnrede.Location = new System.Drawing.Point(8, 104);
			this.LabelAnrede.Name = "LabelAnrede";
			this.LabelAnrede.Size = new System.Drawing.Size(152, 23);
			this.LabelAnrede.TabIndex = 83;
			this.LabelAnrede.Text = "Anrede";
			// 
			// LabelName3
			// 
			this.LabelName3.Location = new System.Drawing.Point(8, 200);
			this.LabelName3.Name = "LabelName3";
			this.LabelName3.Size = new System.Drawing.Size(152, 23);
			this.LabelName3.TabIndex = 85;
			this.LabelName3.Text = "Name 3";
			// 
			// LabelStrasse
			// 
			this.LabelStrasse.Location = new System.Drawing.Point(8, 224);
			this.LabelStrasse.Name = "LabelStrasse";
			this.LabelStrasse.Size = new System.Drawing.Size(152, 23);
			this.LabelStrasse.TabIndex = 88;
			this.LabelStrasse.Text = "Strasse";
			// 
			// TextBoxStrasse
			// 
			this.TextBoxStrasse.Location = new System.Drawing.Point(160, 224);
			this.TextBoxStrasse.MaxLength = 35;
			this.TextBoxStrasse.Name = "TextBoxStrasse";
			this.TextBoxStrasse.Size = new System.Drawing.Size(240, 20);
			this.TextBoxStrasse.TabIndex = 100;
			// 
			// LabelAdresse
			// 
			this.LabelAdresse.Location = new System.Drawing.Point(8, 248);
			this.LabelAdresse.Name = "LabelAdresse";
			this.LabelAdresse.Size = new System.Drawing.Size(152, 23);
			this.LabelAdresse.TabIndex = 87;
			this.LabelAdresse.Text = "Land / PLZ / Ort";
			// 
			// TextBoxVorname
			// 
			this.TextBoxVorname.Location = new System.Drawing.Point(160, 152);
			this.TextBoxVorname.MaxLength = 35;
			this.TextBoxVorname.Name = "TextBoxVorname";
			this.TextBoxVorname.Size = new System.Drawing.Size(240, 20);
			this.TextBoxVorname.TabIndex = 70;
			// 
			// TextBoxLand
			// 
			this.TextBoxLand.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.TextBoxLand.Location = new System.Drawing.Point(160, 248);
			this.TextBoxLand.MaxLength = 3;
			this.TextBoxLand.Name = "TextBoxLand";
			this.TextBoxLand.Size = new System.Drawing.Size(32, 20);
			this.TextBoxLand.TabIndex = 110;
			// 
			// LabelName2
			// 
			this.LabelName2.Location = new System.Drawing.Point(8, 176);
			this.LabelName2.Name = "LabelName2";
			this.LabelName2.Size = new System.Drawing.Size(152, 23);
			this.LabelName2.TabIndex = 86;
			this.LabelName2.Text = "Name 2";
			// 
			// TextBoxAnrede
			// 
			this.TextBoxAnrede.Location = new System.Drawing.Point(160, 104);
			this.TextBoxAnrede.MaxLength = 6;
			this.TextBoxAnrede.Name = "TextBoxAnrede";
			this.TextBoxAnrede.Size = new System.Drawing.Size(240, 20);
			this.TextBoxAnrede.TabIndex = 50;
			// 
			// TextBoxPLZ
			// 
			this.TextBoxPLZ.AllowNegativeNumbers = false;
			this.TextBoxPLZ.Decimal = ((int)(0));
			this.TextBoxPLZ.Location = new System.Drawing.Point(200, 248);
			this.TextBoxPLZ.MaxLength = 8;
			this.TextBoxPLZ.Name = "TextBoxPLZ";
			this.TextBoxPLZ.Size = new System.Drawing.Size(48, 20);
			this.TextBoxPLZ.TabIndex = 120;
			this.TextBoxPLZ.Text = "0";
			this.TextBoxPLZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxPLZ.Value = 0D;
			this.TextBoxPLZ.Leave += new System.EventHandler(this.TextBoxPLZLeaveHandler);
			// 
			// TextBoxName2
			// 
			this.TextBoxName2.Location = new System.Drawing.Point(160, 176);
			this.TextBoxName2.MaxLength = 35;
			this.TextBoxName2.Name = "TextBoxName2";
			this.TextBoxName2.Size = new System.Drawing.Size(240, 20);
			this.TextBoxName2.TabIndex = 80;
			// 
			// LabelZuname
			// 
			this.LabelZuname.Location = new System.Drawing.Point(8, 128);
			this.LabelZuname.Name = "LabelZuname";
			this.LabelZuname.Size = new System.Drawing.Size(152, 21);
			this.LabelZuname.TabIndex = 82;
			this.LabelZuname.Text = "Zuname";
			// 
			// TextBoxName3
			// 
			this.TextBoxName3.Location = new System.Drawing.Point(160, 200);
			this.TextBoxName3.MaxLength = 35;
			this.TextBoxName3.Name = "TextBoxName3";
			this.TextBoxName3.Size = new System.Drawing.Size(240, 20);
			this.TextBoxName3.TabIndex = 90;
			// 
			// LabelAuftragsart
			// 
			this.LabelAuftragsart.Location = new System.Drawing.Point(8, 8);
			this.LabelAuftragsart.Name = "LabelAuftragsart";
			this.LabelAuftragsart.Size = new System.Drawing.Size(152, 21);
			this.LabelAuftragsart.TabIndex = 0;
			this.LabelAuftragsart.Text = "Auftragsart";
			// 
			// LabelAuftragsnummer
			// 
			this.LabelAuftragsnummer.Location = new System.Drawing.Point(8, 80);
			this.LabelAuftragsnummer.Name = "LabelAuftragsnummer";
			this.LabelAuftragsnummer.Size = new System.Drawing.Size(152, 21);
			this.LabelAuftragsnummer.TabIndex = 0;
			this.LabelAuftragsnummer.Text = "Auftragsnummer";
			// 
			// LabelKundenPreisliste
			// 
			this.LabelKundenPreisliste.Location = new System.Drawing.Point(8, 272);
			this.LabelKundenPreisliste.Name = "LabelKundenPreisliste";
			this.LabelKundenPreisliste.Size = new System.Drawing.Size(152, 21);
			this.LabelKundenPreisliste.TabIndex = 90;
			this.LabelKundenPreisliste.Text = "Preisliste";
			// 
			// LabelKundenLieferbedingung
			// 
			this.LabelKundenLieferbedingung.Location = new System.Drawing.Point(8, 440);
			this.LabelKundenLieferbedingung.Name = "LabelKundenLieferbedingung";
			this.LabelKundenLieferbedingung.Size = new System.Drawing.Size(152, 21);
			this.LabelKundenLieferbedingung.TabIndex = 91;
			this.LabelKundenLieferbedingung.Text = "Lieferbedingung";
			// 
			// LabelKundenVersandart
			// 
			this.LabelKundenVersandart.Location = new System.Drawing.Point(8, 416);
			this.LabelKundenVersandart.Name = "LabelKundenVersandart";
			this.LabelKundenVersandart.Size = new System.Drawing.Size(152, 21);
			this.LabelKundenVersandart.TabIndex = 92;
			this.LabelKundenVersandart.Text = "Versandart";
			// 
			// LabelKundenZahlungsbedingung
			// 
			this.LabelKundenZahlungsbedingung.Location = new System.Drawing.Point(8, 464);
			this.LabelKundenZahlungsbedingung.Name = "LabelKundenZahlungsbedingung";
			this.LabelKundenZahlungsbedingung.Size = new System.Drawing.Size(152, 21);
			this.LabelKundenZahlungsbedingung.TabIndex = 94;
			this.LabelKundenZahlungsbedingung.Text = "Zahlungsbedingung";
			// 
			// LabelKundenWährung
			// 
			this.LabelKundenWährung.Location = new System.Drawing.Point(8, 296);
			this.LabelKundenWährung.Name = "LabelKundenWährung";
			this.LabelKundenWährung.Size = new System.Drawing.Size(152, 21);
			this.LabelKundenWährung.TabIndex = 99;
			this.LabelKundenWährung.Text = "Währung";
			// 
			// LabelKundenUmsatzsteuergruppe
			// 
			this.LabelKundenUmsatzsteuergruppe.Location = new System.Drawing.Point(8, 368);
			this.LabelKundenUmsatzsteuergruppe.Name = "LabelKundenUmsatzsteuergruppe";
			this.LabelKundenUmsatzsteuergruppe.Size = new System.Drawing.Size(152, 21);
			this.LabelKundenUmsatzsteuergruppe.TabIndex = 101;
			this.LabelKundenUmsatzsteuergruppe.Text = "Umsatzsteuergruppe";
			// 
			// LabelKundenErlöskontogruppe
			// 
			this.LabelKundenErlöskontogruppe.Location = new System.Drawing.Point(8, 392);
			this.LabelKundenErlöskontogruppe.Name = "LabelKundenErlöskontogruppe";
			this.LabelKundenErlöskontogruppe.Size = new System.Drawing.Size(152, 21);
			this.LabelKundenErlöskontogruppe.TabIndex = 103;
			this.LabelKundenErlöskontogruppe.Text = "Erlöskontogruppe";
			// 
			// LabelRechnungsempfänger
			// 
			this.LabelRechnungsempfänger.Location = new System.Drawing.Point(8, 512);
			this.LabelRechnungsempfänger.Name = "LabelRechnungsempfänger";
			this.LabelRechnungsempfänger.Size = new System.Drawing.Size(152, 21);
			this.LabelRechnungsempfänger.TabIndex = 0;
			this.LabelRechnungsempfänger.Text = "Rechnungsempfänger";
			// 
			// LabelStatus1
			// 
			this.LabelStatus1.Location = new System.Drawing.Point(424, 80);
			this.LabelStatus1.Name = "LabelStatus1";
			this.LabelStatus1.Size = new System.Drawing.Size(112, 21);
			this.LabelStatus1.TabIndex = 0;
			this.LabelStatus1.Text = "Status";
			// 
			// LabelStatus
			// 
			this.LabelStatus.Location = new System.Drawing.Point(544, 80);
			this.LabelStatus.Name = "LabelStatus";
			this.LabelStatus.Size = new System.Drawing.Size(184, 24);
			this.LabelStatus.TabIndex = 0;
			this.LabelStatus.Text = "Status";
			// 
			// Panel1
			// 
			this.Panel1.Controls.Add(this.TextBoxBearbeiter);
			this.Panel1.Controls.Add(this.LabelBearbeiter);
			this.Panel1.Controls.Add(this.LabelAuftragswert);
			this.Panel1.Controls.Add(this.LabelAuftragswertWährung);
			this.Panel1.Controls.Add(this.LabelUngültigeUIDNummer);
			this.Panel1.Controls.Add(this.ComboBoxUmsatzsteuerbefreiungstext);
			this.Panel1.Controls.Add(this.LabelUmsatzsteuerbefreiungstext);
			this.Panel1.Controls.Add(this.TextBoxUID);
			this.Panel1.Controls.Add(this.LabelUID);
			this.Panel1.Controls.Add(this.LabelWarnIfPrinted);
			this.Panel1.Controls.Add(this.TextBoxKundennummer);
			this.Panel1.Controls.Add(this.LabelStatus);
			this.Panel1.Controls.Add(this.LabelMatchcode);
			this.Panel1.Controls.Add(this.TextBoxKundenMatchCode);
			this.Panel1.Controls.Add(this.TextBoxAuftragsnummer);
			this.Panel1.Controls.Add(this.ComboBoxAuftragsart);
			this.Panel1.Controls.Add(this.LabelAuftragsnummer);
			this.Panel1.Controls.Add(this.LabelLabelKundennummer);
			this.Panel1.Controls.Add(this.LabelStatus1);
			this.Panel1.Controls.Add(this.LabelAuftragsart);
			this.Panel1.Controls.Add(this.LabelName3);
			this.Panel1.Controls.Add(this.LabelRechnungsempfänger);
			this.Panel1.Controls.Add(this.ComboBoxPreisliste);
			this.Panel1.Controls.Add(this.LabelKundenPreisliste);
			this.Panel1.Controls.Add(this.ComboBoxRechnungsempfänger);
			this.Panel1.Controls.Add(this.TextBoxZuname);
			this.Panel1.Controls.Add(this.ComboBoxVersandart);
			this.Panel1.Controls.Add(this.LabelKundenVersandart);
			this.Panel1.Controls.Add(this.ComboBoxZahlungsbedingung);
			this.Panel1.Controls.Add(this.LabelZuname);
			this.Panel1.Controls.Add(this.LabelAnrede);
			this.Panel1.Controls.Add(this.TextBoxLand);
			this.Panel1.Controls.Add(this.TextBoxName3);
			this.Panel1.Controls.Add(this.TextBoxName2);
			this.Panel1.Controls.Add(this.LabelKundenZahlungsbedingung);
			this.Panel1.Controls.Add(this.LabelStrasse);
			this.Panel1.Controls.Add(this.ComboBoxLieferbedingung);
			this.Panel1.Controls.Add(this.ComboBoxUmsatzsteuergruppe);
			this.Panel1.Controls.Add(this.LabelKundenErlöskontogruppe);
			this.Panel1.Controls.Add(this.ZahlungsbedingungKunden);
			this.Panel1.Controls.Add(this.LabelKundenWährung);
			this.Panel1.Controls.Add(this.LabelAdresse);
			this.Panel1.Controls.Add(this.ComboBoxErlöskontogruppe);
			this.Panel1.Controls.Add(this.TextBoxVorname);
			this.Panel1.Controls.Add(this.LabelName2);
			this.Panel1.Controls.Add(this.ComboBoxOrt);
			this.Panel1.Controls.Add(this.TextBoxPLZ);
			this.Panel1.Controls.Add(this.TextBoxAnrede);
			this.Panel1.Controls.Add(this.LabelKundenUmsatzsteuergruppe);
			this.Panel1.Controls.Add(this.LabelKundenLieferbedingung);
			this.Panel1.Controls.Add(this.TextBoxStrasse);
			this.Panel1.Controls.Add(this.LabelAktuelleWährung);
			this.Panel1.Controls.Add(this.LabelVorname);
			this.Panel1.Controls.Add(this.BlinkLabelBemerkungLesen);
			this.Panel1.Controls.Add(this.LabelBezeichnung);
			this.Panel1.Controls.Add(this.TextBoxBezeichnung);
			this.Panel1.Controls.Add(this.TextBoxAnschriftnummer);
			this.Panel1.Controls.Add(this.TextBoxAnschriftMatchCode);
			this.Panel1.Controls.Add(this.LabelAnschriftKundennummer);
			this.Panel1.Controls.Add(this.LabelAnschriftAdresse);
			this.Panel1.Controls.Add(this.LabelAnschriftMatchcode);
			this.Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Panel1.Location = new System.Drawing.Point(0, 0);
			this.Panel1.Name = "Panel1";
			this.Panel1.Size = new System.Drawing.Size(736, 609);
			this.Panel1.TabIndex = 106;
			// 
			// TextBoxBearbeiter
			// 
			this.TextBoxBearbeiter.Location = new System.Drawing.Point(160, 584);
			this.TextBoxBearbeiter.MaxLength = 20;
			this.TextBoxBearbeiter.Name = "TextBoxBearbeiter";
			this.TextBoxBearbeiter.Size = new System.Drawing.Size(240, 20);
			this.TextBoxBearbeiter.TabIndex = 216;
			// 
			// LabelBearbeiter
			// 
			this.LabelBearbeiter.Location = new System.Drawing.Point(8, 584);
			this.LabelBearbeiter.Name = "LabelBearbeiter";
			this.LabelBearbeiter.Size = new System.Drawing.Size(152, 21);
			this.LabelBearbeiter.TabIndex = 213;
			this.LabelBearbeiter.Text = "Bearbeiter";
			// 
			// LabelAuftragswert
			// 
			this.LabelAuftragswert.Location = new System.Drawing.Point(424, 104);
			this.LabelAuftragswert.Name = "LabelAuftragswert";
			this.LabelAuftragswert.Size = new System.Drawing.Size(120, 21);
			this.LabelAuftragswert.TabIndex = 212;
			this.LabelAuftragswert.Text = "Auftragswert (Netto)";
			// 
			// LabelAuftragswertWährung
			// 
			this.LabelAuftragswertWährung.Location = new System.Drawing.Point(544, 104);
			this.LabelAuftragswertWährung.Name = "LabelAuftragswertWährung";
			this.LabelAuftragswertWährung.Size = new System.Drawing.Size(184, 21);
			this.LabelAuftragswertWährung.TabIndex = 211;
			this.LabelAuftragswertWährung.Text = "Auftragswert";
			// 
			// LabelUngültigeUIDNummer
			// 
			this.LabelUngültigeUIDNummer.Blinken = true;
			this.LabelUngültigeUIDNummer.BlinkFarbe = System.Drawing.Color.Red;
			this.LabelUngültigeUIDNummer.ForeColor = System.Drawing.Color.Red;
			this.LabelUngültigeUIDNummer.Location = new System.Drawing.Point(408, 320);
			this.LabelUngültigeUIDNummer.Name = "LabelUngültigeUIDNummer";
			this.LabelUngültigeUIDNummer.Size = new System.Drawing.Size(272, 21);
			this.LabelUngültigeUIDNummer.TabIndex = 109;
			this.LabelUngültigeUIDNummer.Text = "Die eingegebene UID Nr. ist ungültig!";
			this.LabelUngültigeUIDNummer.Visible = false;
			// 
			// ComboBoxUmsatzsteuerbefreiungstext
			// 
			this.ComboBoxUmsatzsteuerbefreiungstext.DefaultValue = null;
			this.ComboBoxUmsatzsteuerbefreiungstext.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxUmsatzsteuerbefreiungstext.Konstanten = null;
			this.ComboBoxUmsatzsteuerbefreiungstext.Location = new System.Drawing.Point(160, 344);
			this.ComboBoxUmsatzsteuerbefreiungstext.Name = "ComboBoxUmsatzsteuerbefreiungstext";
			this.ComboBoxUmsatzsteuerbefreiungstext.SelectedKonstante = null;
			this.ComboBoxUmsatzsteuerbefreiungstext.SelectedKonstanteNummer = -1;
			this.ComboBoxUmsatzsteuerbefreiungstext.SelectedKonstanteWert = "";
			this.ComboBoxUmsatzsteuerbefreiungstext.Size = new System.Drawing.Size(240, 21);
			this.ComboBoxUmsatzsteuerbefreiungstext.TabIndex = 146;
			// 
			// LabelUmsatzsteuerbefreiungstext
			// 
			this.LabelUmsatzsteuerbefreiungstext.Location = new System.Drawing.Point(8, 344);
			this.LabelUmsatzsteuerbefreiungstext.Name = "LabelUmsatzsteuerbefreiungstext";
			this.LabelUmsatzsteuerbefreiungstext.Size = new System.Drawing.Size(168, 21);
			this.LabelUmsatzsteuerbefreiungstext.TabIndex = 108;
			this.LabelUmsatzsteuerbefreiungstext.Text = "UST - Befreiungstext";
			// 
			// TextBoxUID
			// 
			this.TextBoxUID.Location = new System.Drawing.Point(160, 320);
			this.TextBoxUID.Name = "TextBoxUID";
			this.TextBoxUID.Size = new System.Drawing.Size(240, 20);
			this.TextBoxUID.TabIndex = 145;
			this.TextBoxUID.TextChanged += new System.EventHandler(this.TextBoxUID_TextChanged);
			// 
			// LabelUID
			// 
			this.LabelUID.Location = new System.Drawing.Point(8, 320);
			this.LabelUID.Name = "LabelUID";
			this.LabelUID.Size = new System.Drawing.Size(168, 21);
			this.LabelUID.TabIndex = 106;
			this.LabelUID.Text = "UID - Nummer";
			// 
			// LabelWarnIfPrinted
			// 
			this.LabelWarnIfPrinted.Blinken = true;
			this.LabelWarnIfPrinted.BlinkFarbe = System.Drawing.Color.Red;
			this.LabelWarnIfPrinted.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LabelWarnIfPrinted.ForeColor = System.Drawing.Color.Red;
			this.LabelWarnIfPrinted.Location = new System.Drawing.Point(424, 8);
			this.LabelWarnIfPrinted.Name = "LabelWarnIfPrinted";
			this.LabelWarnIfPrinted.Size = new System.Drawing.Size(328, 21);
			this.LabelWarnIfPrinted.TabIndex = 104;
			this.LabelWarnIfPrinted.Text = "Achtung: Rechnung wurde bereits gedruckt!";
			this.LabelWarnIfPrinted.Visible = false;
			// 
			// TextBoxKundennummer
			// 
			this.TextBoxKundennummer.DefaultValue = null;
			this.TextBoxKundennummer.KontaktView = null;
			this.TextBoxKundennummer.Location = new System.Drawing.Point(160, 32);
			this.TextBoxKundennummer.MaxLength = 6;
			this.TextBoxKundennummer.Name = "TextBoxKundennummer";
			this.TextBoxKundennummer.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
			this.TextBoxKundennummer.Size = new System.Drawing.Size(192, 20);
			this.TextBoxKundennummer.TabIndex = 20;
			this.TextBoxKundennummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxKundenMatchCode
			// 
			this.TextBoxKundenMatchCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.TextBoxKundenMatchCode.DefaultValue = null;
			this.TextBoxKundenMatchCode.KontaktView = null;
			this.TextBoxKundenMatchCode.Location = new System.Drawing.Point(560, 32);
			this.TextBoxKundenMatchCode.MaxLength = 45;
			this.TextBoxKundenMatchCode.Name = "TextBoxKundenMatchCode";
			this.TextBoxKundenMatchCode.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.MatchCode;
			this.TextBoxKundenMatchCode.Size = new System.Drawing.Size(152, 20);
			this.TextBoxKundenMatchCode.TabIndex = 30;
			// 
			// TextBoxAuftragsnummer
			// 
			this.TextBoxAuftragsnummer.DefaultValue = null;
			this.TextBoxAuftragsnummer.KopfzeileItemView = null;
			this.TextBoxAuftragsnummer.Location = new System.Drawing.Point(160, 80);
			this.TextBoxAuftragsnummer.MaxLength = 8;
			this.TextBoxAuftragsnummer.Name = "TextBoxAuftragsnummer";
			this.TextBoxAuftragsnummer.SearchColumn = KopfzeileViewListSortColumns.Verwaltungsnummer;
			this.TextBoxAuftragsnummer.Size = new System.Drawing.Size(112, 20);
			this.TextBoxAuftragsnummer.TabIndex = 40;
			this.TextBoxAuftragsnummer.Text = "-1";
			this.TextBoxAuftragsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxAuftragsnummer.Verwaltungsnummer = -1;
			this.TextBoxAuftragsnummer.EnterPressedEvent += new EnterPressedEventHandler(this.TextBoxAuftragsnummer_EnterPressedEvent);
			this.TextBoxAuftragsnummer.KopfzeileChanged += new System.EventHandler(this.TextBoxAuftragsnummer_KopfzeileChanged);
			// 
			// ComboBoxAuftragsart
			// 
			this.ComboBoxAuftragsart.DefaultValue = null;
			this.ComboBoxAuftragsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxAuftragsart.Konstanten = null;
			this.ComboBoxAuftragsart.Location = new System.Drawing.Point(160, 8);
			this.ComboBoxAuftragsart.Name = "ComboBoxAuftragsart";
			this.ComboBoxAuftragsart.SelectedKonstante = null;
			this.ComboBoxAuftragsart.SelectedKonstanteNummer = -1;
			this.ComboBoxAuftragsart.SelectedKonstanteWert = "";
			this.ComboBoxAuftragsart.Size = new System.Drawing.Size(192, 21);
			this.ComboBoxAuftragsart.TabIndex = 10;
			// 
			// ComboBoxPreisliste
			// 
			this.ComboBoxPreisliste.DefaultValue = null;
			this.ComboBoxPreisliste.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxPreisliste.Konstanten = null;
			this.ComboBoxPreisliste.Location = new System.Drawing.Point(160, 272);
			this.ComboBoxPreisliste.Name = "ComboBoxPreisliste";
			this.ComboBoxPreisliste.SelectedKonstante = null;
			this.ComboBoxPreisliste.SelectedKonstanteNummer = -1;
			this.ComboBoxPreisliste.SelectedKonstanteWert = "";
			this.ComboBoxPreisliste.Size = new System.Drawing.Size(240, 21);
			this.ComboBoxPreisliste.TabIndex = 140;
			// 
			// ComboBoxRechnungsempfänger
			// 
			this.ComboBoxRechnungsempfänger.DefaultValue = null;
			this.ComboBoxRechnungsempfänger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxRechnungsempfänger.Location = new System.Drawing.Point(160, 512);
			this.ComboBoxRechnungsempfänger.Name = "ComboBoxRechnungsempfänger";
			this.ComboBoxRechnungsempfänger.RechnungsanschriftViewList = null;
			this.ComboBoxRechnungsempfänger.SelectedRechnungsanschrift = null;
			this.ComboBoxRechnungsempfänger.Size = new System.Drawing.Size(552, 21);
			this.ComboBoxRechnungsempfänger.TabIndex = 210;
			// 
			// ComboBoxVersandart
			// 
			this.ComboBoxVersandart.DefaultValue = null;
			this.ComboBoxVersandart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxVersandart.Konstanten = null;
			this.ComboBoxVersandart.Location = new System.Drawing.Point(160, 416);
			this.ComboBoxVersandart.Name = "ComboBoxVersandart";
			this.ComboBoxVersandart.SelectedKonstante = null;
			this.ComboBoxVersandart.SelectedKonstanteNummer = -1;
			this.ComboBoxVersandart.SelectedKonstanteWert = "";
			this.ComboBoxVersandart.Size = new System.Drawing.Size(240, 21);
			this.ComboBoxVersandart.TabIndex = 170;
			// 
			// ComboBoxZahlungsbedingung
			// 
			this.ComboBoxZahlungsbedingung.DefaultValue = null;
			this.ComboBoxZahlungsbedingung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxZahlungsbedingung.Konstanten = null;
			this.ComboBoxZahlungsbedingung.Location = new System.Drawing.Point(160, 464);
			this.ComboBoxZahlungsbedingung.Name = "ComboBoxZahlungsbedingung";
			this.ComboBoxZahlungsbedingung.SelectedKonstante = null;
			this.ComboBoxZahlungsbedingung.SelectedKonstanteNummer = -1;
			this.ComboBoxZahlungsbedingung.SelectedKonstanteWert = "";
			this.ComboBoxZahlungsbedingung.Size = new System.Drawing.Size(240, 21);
			this.ComboBoxZahlungsbedingung.TabIndex = 190;
			// 
			// ComboBoxLieferbedingung
			// 
			this.ComboBoxLieferbedingung.DefaultValue = null;
			this.ComboBoxLieferbedingung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxLieferbedingung.Konstanten = null;
			this.ComboBoxLieferbedingung.Location = new System.Drawing.Point(160, 440);
			this.ComboBoxLieferbedingung.Name = "ComboBoxLieferbedingung";
			this.ComboBoxLieferbedingung.SelectedKonstante = null;
			this.ComboBoxLieferbedingung.SelectedKonstanteNummer = -1;
			this.ComboBoxLieferbedingung.SelectedKonstanteWert = "";
			this.ComboBoxLieferbedingung.Size = new System.Drawing.Size(240, 21);
			this.ComboBoxLieferbedingung.TabIndex = 180;
			// 
			// ComboBoxUmsatzsteuergruppe
			// 
			this.ComboBoxUmsatzsteuergruppe.DefaultValue = null;
			this.ComboBoxUmsatzsteuergruppe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxUmsatzsteuergruppe.Konstanten = null;
			this.ComboBoxUmsatzsteuergruppe.Location = new System.Drawing.Point(160, 368);
			this.ComboBoxUmsatzsteuergruppe.Name = "ComboBoxUmsatzsteuergruppe";
			this.ComboBoxUmsatzsteuergruppe.SelectedKonstante = null;
			this.ComboBoxUmsatzsteuergruppe.SelectedKonstanteNummer = -1;
			this.ComboBoxUmsatzsteuergruppe.SelectedKonstanteWert = "";
			this.ComboBoxUmsatzsteuergruppe.Size = new System.Drawing.Size(240, 21);
			this.ComboBoxUmsatzsteuergruppe.TabIndex = 150;
			// 
			// ZahlungsbedingungKunden
			// 
			this.ZahlungsbedingungKunden.Enabled = false;
			this.ZahlungsbedingungKunden.Location = new System.Drawing.Point(160, 488);
			this.ZahlungsbedingungKunden.Name = "ZahlungsbedingungKunden";
			this.ZahlungsbedingungKunden.Size = new System.Drawing.Size(240, 24);
			this.ZahlungsbedingungKunden.TabIndex = 97;
			this.ZahlungsbedingungKunden.Text = "keine Angabe";
			this.ZahlungsbedingungKunden.Zahlungsbedingung = null;
			// 
			// ComboBoxErlöskontogruppe
			// 
			this.ComboBoxErlöskontogruppe.DefaultValue = null;
			this.ComboBoxErlöskontogruppe.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxErlöskontogruppe.Konstanten = null;
			this.ComboBoxErlöskontogruppe.Location = new System.Drawing.Point(160, 392);
			this.ComboBoxErlöskontogruppe.Name = "ComboBoxErlöskontogruppe";
			this.ComboBoxErlöskontogruppe.SelectedKonstante = null;
			this.ComboBoxErlöskontogruppe.SelectedKonstanteNummer = -1;
			this.ComboBoxErlöskontogruppe.SelectedKonstanteWert = "";
			this.ComboBoxErlöskontogruppe.Size = new System.Drawing.Size(240, 21);
			this.ComboBoxErlöskontogruppe.TabIndex = 160;
			// 
			// ComboBoxOrt
			// 
			this.ComboBoxOrt.KontaktView = null;
			this.ComboBoxOrt.Location = new System.Drawing.Point(256, 248);
			this.ComboBoxOrt.MaxLength = 35;
			this.ComboBoxOrt.Name = "ComboBoxOrt";
			this.ComboBoxOrt.Size = new System.Drawing.Size(144, 21);
			this.ComboBoxOrt.Sorted = true;
			this.ComboBoxOrt.TabIndex = 130;
			// 
			// LabelAktuelleWährung
			// 
			this.LabelAktuelleWährung.Location = new System.Drawing.Point(160, 296);
			this.LabelAktuelleWährung.Name = "LabelAktuelleWährung";
			this.LabelAktuelleWährung.Size = new System.Drawing.Size(240, 21);
			this.LabelAktuelleWährung.TabIndex = 99;
			this.LabelAktuelleWährung.Text = "Währung";
			// 
			// LabelVorname
			// 
			this.LabelVorname.Location = new System.Drawing.Point(8, 152);
			this.LabelVorname.Name = "LabelVorname";
			this.LabelVorname.Size = new System.Drawing.Size(152, 21);
			this.LabelVorname.TabIndex = 82;
			this.LabelVorname.Text = "Vorname";
			// 
			// BlinkLabelBemerkungLesen
			// 
			this.BlinkLabelBemerkungLesen.Blinken = true;
			this.BlinkLabelBemerkungLesen.BlinkFarbe = System.Drawing.Color.Red;
			this.BlinkLabelBemerkungLesen.ForeColor = System.Drawing.Color.Red;
			this.BlinkLabelBemerkungLesen.Location = new System.Drawing.Point(424, 56);
			this.BlinkLabelBemerkungLesen.Name = "BlinkLabelBemerkungLesen";
			this.BlinkLabelBemerkungLesen.Size = new System.Drawing.Size(192, 21);
			this.BlinkLabelBemerkungLesen.TabIndex = 109;
			this.BlinkLabelBemerkungLesen.Text = "Bemerkung lesen...";
			this.BlinkLabelBemerkungLesen.Visible = false;
			// 
			// LabelBezeichnung
			// 
			this.LabelBezeichnung.Location = new System.Drawing.Point(8, 56);
			this.LabelBezeichnung.Name = "LabelBezeichnung";
			this.LabelBezeichnung.Size = new System.Drawing.Size(152, 23);
			this.LabelBezeichnung.TabIndex = 83;
			this.LabelBezeichnung.Text = "Bezeichnung";
			this.LabelBezeichnung.Visible = false;
			// 
			// TextBoxBezeichnung
			// 
			this.TextBoxBezeichnung.Location = new System.Drawing.Point(160, 56);
			this.TextBoxBezeichnung.MaxLength = 50;
			this.TextBoxBezeichnung.Name = "TextBoxBezeichnung";
			this.TextBoxBezeichnung.Size = new System.Drawing.Size(240, 20);
			this.TextBoxBezeichnung.TabIndex = 60;
			this.TextBoxBezeichnung.Visible = false;
			// 
			// TextBoxAnschriftnummer
			// 
			this.TextBoxAnschriftnummer.DefaultValue = null;
			this.TextBoxAnschriftnummer.KontaktView = null;
			this.TextBoxAnschriftnummer.Location = new System.Drawing.Point(160, 536);
			this.TextBoxAnschriftnummer.MaxLength = 6;
			this.TextBoxAnschriftnummer.Name = "TextBoxAnschriftnummer";
			this.TextBoxAnschriftnummer.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
			this.TextBoxAnschriftnummer.Size = new System.Drawing.Size(192, 20);
			this.TextBoxAnschriftnummer.TabIndex = 214;
			this.TextBoxAnschriftnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxAnschriftMatchCode
			// 
			this.TextBoxAnschriftMatchCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.TextBoxAnschriftMatchCode.DefaultValue = null;
			this.TextBoxAnschriftMatchCode.KontaktView = null;
			this.TextBoxAnschriftMatchCode.Location = new System.Drawing.Point(560, 536);
			this.TextBoxAnschriftMatchCode.MaxLength = 45;
			this.TextBoxAnschriftMatchCode.Name = "TextBoxAnschriftMatchCode";
			this.TextBoxAnschriftMatchCode.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.MatchCode;
			this.TextBoxAnschriftMatchCode.Size = new System.Drawing.Size(152, 20);
			this.TextBoxAnschriftMatchCode.TabIndex = 215;
			// 
			// LabelAnschriftKundennummer
			// 
			this.LabelAnschriftKundennummer.Location = new System.Drawing.Point(8, 536);
			this.LabelAnschriftKundennummer.Name = "LabelAnschriftKundennummer";
			this.LabelAnschriftKundennummer.Size = new System.Drawing.Size(152, 21);
			this.LabelAnschriftKundennummer.TabIndex = 0;
			this.LabelAnschriftKundennummer.Text = "RE-Empf.Kundennummer";
			// 
			// LabelAnschriftAdresse
			// 
			this.LabelAnschriftAdresse.Location = new System.Drawing.Point(160, 560);
			this.LabelAnschriftAdresse.Name = "LabelAnschriftAdresse";
			this.LabelAnschriftAdresse.Size = new System.Drawing.Size(552, 21);
			this.LabelAnschriftAdresse.TabIndex = 0;
			this.LabelAnschriftAdresse.Text = "Rechnungsempf. Adresse";
			// 
			// LabelAnschriftMatchcode
			// 
			this.LabelAnschriftMatchcode.Location = new System.Drawing.Point(424, 536);
			this.LabelAnschriftMatchcode.Name = "LabelAnschriftMatchcode";
			this.LabelAnschriftMatchcode.Size = new System.Drawing.Size(112, 21);
			this.LabelAnschriftMatchcode.TabIndex = 0;
			this.LabelAnschriftMatchcode.Text = "MatchCode";
			// 
			// BemerkungToolTip
			// 
			this.BemerkungToolTip.AutoPopDelay = 60000;
			this.BemerkungToolTip.InitialDelay = 500;
			this.BemerkungToolTip.ReshowDelay = 100;
			// 
			// Kopfzeile1Control
			// 
			this.Controls.Add(this.Panel1);
			this.Name = "Kopfzeile1Control";
			this.Size = new System.Drawing.Size(736, 609);
			this.Panel1.ResumeLayout(false);
			this.Panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Creates a new header for the current customer, using the selected order type or the
		/// company default. It leaves without changes when no customer is loaded, when the typed
		/// number resolves to KeineAdresse, or when the current header's state is Clean.
		/// </summary>
		protected void New_Click(object sender, EventArgs e) {
			// neuen Auftrag für aktuellen Kunden erstellen

			if (_AuftragControl._AktuellerKunde.Empty) return;
			
			int Kundennummer = 0;
			// Kundendaten merken bzw überschreiben
			DAL.Kontakt.KontaktItem kunde = _AuftragControl._AktuellerKunde;

			// A typed customer number that differs from the loaded one reloads the customer first.
			// Text that int.Parse rejects (e.g. "" or "12a") is ignored, and the loaded customer
			// is kept.
			try {
				Kundennummer = int.Parse(TextBoxKundennummer.Text);
				if (kunde.Kontaktnummer != Kundennummer) {
					UpdateKundendaten(Kundennummer);
					kunde = _AuftragControl._AktuellerKunde;
				}
			} catch {
			}

			if (kunde.ID == KontaktItemView.KeineAdresse.ID) return;

			if (_AuftragControl._AktuelleKopfzeile.ItemState == DALItemState.Clean) return;
			
			// Pending edits are discarded and bindings removed before New replaces the header's
			// contents.
			CancelCurrentEdit();
			ClearDataBindings();

			KonstanteItemView auftragsart = ComboBoxAuftragsart.SelectedKonstante;
			if (auftragsart == null)
				auftragsart = _AuftragControl._FirmenDaten.Standardwerte[KonstanteKennung.Auftragsart];

			if (_Kopfzeilenart == Kopfzeilenart.Kunde)
				_AuftragControl._AktuelleKopfzeile.New(auftragsart, _AuftragControl._AktuellerKunde, _AuftragControl._FirmenDaten);
			else {
				// The loop leaves the last entry of the recipient combo, or
				// KeineRechnungsanschrift when the combo is empty; e.g. with three entries, the
				// one at index 2 is used.
				RechnungsanschriftItemView RechnungsEmpfaenger = DAL.Stammdaten.Standardwerte.KeineRechnungsanschrift;
				for (int i = 0; i < ComboBoxRechnungsempfänger.Items.Count; i++) {
					RechnungsEmpfaenger = (RechnungsanschriftItemView)ComboBoxRechnungsempfänger.Items[i];
				}

				_AuftragControl._AktuelleKopfzeile.New(auftragsart, _AuftragControl._AktuellerKunde, RechnungsEmpfaenger, _AuftragControl._FirmenDaten);
				// Reloading with true copies the recipient's UID, tax, payment and price-list data
				// into the new header through SetupREDaten.
				SetupAnschriftAdresse(RechnungsEmpfaenger.AnschriftID, true);
			}

			SetupDataBindings();
			UpdateView();
			TextBoxBearbeiter.Focus();
		}

		/// <summary>
		/// Deletes the current header and reverses its stock bookings for Lieferschein and Auftrag
		/// headers. It removes rows tied to the invoice number when one exists, then loads the
		/// nearest earlier header of the same customer.
		/// </summary>
		protected virtual void Delete_Click(object sender, EventArgs e) {
			if (_AuftragControl._AktuelleKopfzeile.Empty) return;

			CancelCurrentEdit();
			ClearDataBindings();

			KopfzeileItem delKopfzeile = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
			// The number and invoice number are read before Delete so they remain available
			// afterwards; int.MaxValue is the starting point when there is no header.
			int verwalt = int.MaxValue;
			int reNr = 0;
			if (delKopfzeile != null) {
				verwalt = delKopfzeile.Verwaltungsnummer;
				reNr = delKopfzeile.Rechnungsnummer;
			}

			if (_AuftragControl._AktuelleKopfzeile.Kopfzeilenart == Kopfzeilenart.Lieferschein ||
				_AuftragControl._AktuelleKopfzeile.Kopfzeilenart == Kopfzeilenart.Auftrag)
			{
				DAL.Lagerbuchhaltung.LagerbewegungVerbuchen Lager = new DAL.Lagerbuchhaltung.LagerbewegungVerbuchen(_AuftragControl._FirmenDaten);
				Lager.AuftragLoeschen((AuftragKopfzeile)_AuftragControl._AktuelleKopfzeile);
			}

			_AuftragControl._AktuelleKopfzeile.Delete();

			// Wenn diese Rechnung schon mal geschrieben wurde:
			if (reNr > 0) {
				System.Windows.Forms.MessageBox.Show(reNr.ToString());

				// One script removes rows carrying this invoice number from five tables, matched
				// by Rechnungsnummer in three and by Beleg_Nummer in two. The $NAME$ placeholders
				// are replaced with the actual table names before execution.
				string cmd =
					"delete from $RECHNUNGSJOURNAL$ where Rechnungsnummer = " + reNr.ToString() +
					"; delete from $PROVISIONEN$ where Rechnungsnummer = " + reNr.ToString() +
					"; delete from $KUNDENINFO$ where Rechnungsnummer = " + reNr.ToString() +
					"; delete from $KUNDENKONTEN$ where Beleg_Nummer = " + reNr.ToString() +
					"; delete from $OFFENEPOSTEN$ where Beleg_Nummer = " + reNr.ToString() +
					"; GO";
				cmd = ((DAL.Stammdaten.FirmenStammdaten)_AuftragControl._FirmenDaten).Tabellennamen.ReplaceTablenames(cmd);

				_AuftragControl._FirmenDaten.Database.ServerConnection.ExecuteSQLScript(cmd);
			}

			// The customer view is taken before the reload so SwitchToAuftrag filters by the same
			// customer; fetching backward from the deleted number shows the header before it.
			KontaktItemView current = new KontaktItemView(_AuftragControl._AktuellerKunde);
			UpdateKopfzeilenÜbersicht();

			SwitchToAuftrag(current, verwalt, DAL.Common.DBAL.FetchDirection.Backward);
		}

		/// <summary>
		/// Moves backward from the current number; without a header it starts at int.MaxValue, so
		/// the last header is reached.
		/// </summary>
		protected void Backward_Click(object sender, EventArgs e) {
			KopfzeileItem aktuelleKopfzeile = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
			int verwalt = aktuelleKopfzeile == null ? int.MaxValue : aktuelleKopfzeile.Verwaltungsnummer;
			SwitchToAuftrag(null, verwalt, DAL.Common.DBAL.FetchDirection.Backward);
		}

		/// <summary>
		/// Moves forward from the current number; without a header it starts at -1, so the first
		/// header is reached. SwitchToAuftrag wraps around when nothing lies in the chosen
		/// direction.
		/// </summary>
		protected void Forward_Click(object sender, EventArgs e) {
			KopfzeileItem aktuelleKopfzeile = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
			int verwalt = aktuelleKopfzeile == null ? -1 : aktuelleKopfzeile.Verwaltungsnummer;
			SwitchToAuftrag(null, verwalt, DAL.Common.DBAL.FetchDirection.Forward);
		}

		protected virtual void Print_Click(object sender, EventArgs e) {
		}

		/// <summary>
		/// Pressing Return in the invoice-recipient combo saves the header, and the key is still
		/// passed on to the base handling afterwards.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData) {
				// Rechnungsempfänger hat den Focus UND <Return> gedrückt:

			if (ActiveControl != ComboBoxRechnungsempfänger || keyData != Keys.Return)
				return base.ProcessDialogKey(keyData);

			Save_Click(this, null);
			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// Saves the header and moves on to the next mask. A printed invoice that may not be
		/// changed blocks saving with a message, and one that may be changed asks for confirmation
		/// and stops on Cancel. If AuftragChangeable is false but no warning shows (e.g. an empty
		/// header), execution continues until the empty check below returns.
		/// </summary>
		protected void Save_Click(object sender, EventArgs e) {
			if (!AuftragChangeable()) {
				if (LabelWarnIfPrinted.Visible) {
					System.Windows.Forms.MessageBox.Show(
						"Bereits gedruckte Rechnung darf nicht verändert werden!",
						"Auftrag",
						System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Asterisk
						);
					return;
				}
			} else {
				if (LabelWarnIfPrinted.Visible) {
					if (System.Windows.Forms.MessageBox.Show("Rechnung bereits gedruckt! Fortsetzen?",
									"Auftrag",
									System.Windows.Forms.MessageBoxButtons.OKCancel,
									System.Windows.Forms.MessageBoxIcon.Question)
						!= System.Windows.Forms.DialogResult.OK
					) return;
				}
			}

			// Pending edits are committed to the header before the bindings are removed, so typed
			// values are kept; Focus then moves input focus to the control itself.
			EndCurrentEdit();
			ClearDataBindings();

			Focus();

			if (_AuftragControl._AktuelleKopfzeile.Empty) return;

			// A disposed header is skipped; any other is flagged for invoice printing and its
			// state is reset.
			if (_AuftragControl._AktuelleKopfzeile.ItemState != DALItemState.Disposed) {
				KopfzeileItem auftragskopf = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
				auftragskopf.RE_Drucken = true;
				_AuftragControl._AktuelleKopfzeile.ResetState();
			}

			if (_AuftragControl._AktuelleKopfzeile.Empty) {
				SetupDataBindings();
				UpdateView();
			} else {
				// A forwarding header continues on Speditionkopfdaten, and any other on Maske2.
				if (_AuftragControl._AktuelleKopfzeile.Spedition)
					_AuftragControl.SwitchTo(AuftragMaske.Speditionkopfdaten);
				else
					_AuftragControl.SwitchTo(AuftragMaske.Maske2);
			}
		}

		// nur die relevanten Felder neu laden
		private void UpdateKundendaten(int Kundenummer) {
			// Skips the reload when the requested number is already the loaded, non-empty
			// customer. Otherwise it refreshes the customer with an exact-match fetch and rebuilds
			// the number box's header list.
			if (!_AuftragControl._AktuellerKunde.Empty)
				if (Kundenummer == _AuftragControl._AktuellerKunde.Kontaktnummer)
					return;

			_AuftragControl._AktuellerKunde.Refresh(Kundenummer, DAL.Common.DBAL.FetchDirection.Equal);
			UpdateKopfzeilenÜbersicht();

			KontaktItem Kunde = _AuftragControl._AktuellerKunde;
			// With no customer, or for Kunde headers, the recipient combo gets no list and the
			// stored collective-invoice currency becomes Guid.Empty.
			if (Kunde == null || Kunde.ID == KontaktItemView.KeineAdresse.ID) {
				ComboBoxRechnungsempfänger.DefaultValue = null;
				ComboBoxRechnungsempfänger.RechnungsanschriftViewList = null;
				_AuftragControl._AktuelleSammelrechnungWährungID = System.Guid.Empty;
			} else {
				KontaktItemView Kundenview = new KontaktItemView(Kunde);

				if (_Kopfzeilenart == Kopfzeilenart.Kunde) {
					ComboBoxRechnungsempfänger.DefaultValue = null;
					ComboBoxRechnungsempfänger.RechnungsanschriftViewList = null;
					_AuftragControl._AktuelleSammelrechnungWährungID = System.Guid.Empty;
				} else {
					DAL.Firmendaten.FirmenDaten Cn = _AuftragControl._FirmenDaten;

					RechnungsanschriftItemView Rechnungsview = new RechnungsanschriftItemView(Kundenview);
					// The default recipient is the customer itself. The combo lists that
					// customer's recipient addresses, and the recipient boxes and address label
					// show the customer.
					ComboBoxRechnungsempfänger.DefaultValue = new RechnungsanschriftItemView(Kundenview);
					ComboBoxRechnungsempfänger.RechnungsanschriftViewList = Cn.RechnungsanschriftViewList(Kundenview);

					// Adresse gem. Tabelle Anschrift
					AnschriftTextBoxes.KontaktView = Kundenview;
					SetupAnschriftAdresse(Kundenview);
				
					// The first Auftrag header of this customer carrying the Sammelrechnung
					// constant supplies a price list, and that price list's currency ID is stored
					// in the hosting control; without such a header the ID is Guid.Empty.
					KopfzeileViewList Kopfzeilenliste = _AuftragControl._FirmenDaten.AuftragViewList(Kundenview, _AuftragControl._FirmenDaten.Programmsteuerkonstanten.Sammelrechnung.ID, false);
					if (Kopfzeilenliste.Count > 0) {
						KonstanteItemView Preislistekonstante = _AuftragControl._FirmenDaten.Konstanten.Preisliste[((KopfzeileItemView)Kopfzeilenliste[0]).Preisliste];
						_AuftragControl._AktuelleSammelrechnungWährungID = new PreislistenKonstanteView(
							Preislistekonstante,
							_AuftragControl._FirmenDaten.Konstanten.Währung).Währung.ID;
					} else {
						_AuftragControl._AktuelleSammelrechnungWährungID = System.Guid.Empty;
					}
				}
			}
		}

		/// <summary>
		/// Points the number box at the current customer's list for this kind: BestellViewList for
		/// Kunde, AngebotViewList for Angebot, and the Auftrag or Material lists otherwise. It
		/// returns unchanged when no customer is loaded; for any other kind the list is set to
		/// null.
		/// </summary>
		public void UpdateKopfzeilenÜbersicht() {
			KopfzeileViewList liste = null;
			if (_AuftragControl._AktuellerKunde == null || _AuftragControl._AktuellerKunde.Empty)
				return;

			KontaktItemView AktuellerKunde = new KontaktItemView(_AuftragControl._AktuellerKunde);

			switch (_Kopfzeilenart) {
				case Kopfzeilenart.Kunde:
					liste = _AuftragControl._FirmenDaten.BestellViewList(AktuellerKunde);
					break;

				case Kopfzeilenart.Angebot:
					liste = _AuftragControl._FirmenDaten.AngebotViewList(AktuellerKunde, false);
					break;

				case Kopfzeilenart.Auftrag:
					liste = _AuftragControl._FirmenDaten.AuftragViewList(AktuellerKunde, false);
					break;

				case Kopfzeilenart.Material:
					liste = _AuftragControl._FirmenDaten.MaterialViewList(AktuellerKunde);
					break;
			} // Switch _Kopfzeilenart

			TextBoxAuftragsnummer.KopfzeileViewList = liste;
			return;
		}

		// der aktuelle Kunde im Kopf wurde geändert
		private void KundeChanged(object sender, EventArgs e) {
			// Handles a customer chosen in the number or matchcode box. A real customer loads that
			// customer's last header, while KeineAdresse discards edits and clears the header.
			// When no header results, the customer data is loaded directly so the combos still
			// reflect it.
			KontaktItemView kontaktview = ((KontaktChangedEventArgs)e).KontaktView;
			System.Diagnostics.Debug.Assert(kontaktview != null);

			if (kontaktview != KontaktItemView.KeineAdresse)
				SwitchToAuftrag(kontaktview, int.MaxValue, DAL.Common.DBAL.FetchDirection.Backward);
			else {
				CancelCurrentEdit();
				ClearDataBindings();
				_AuftragControl._AktuelleKopfzeile.Clear();
			}

			if (_AuftragControl._AktuelleKopfzeile.Empty)
				UpdateKundendaten(kontaktview.Nummer);

			UpdateView();
		}

		// Auftragsnummer im Textfeld wurde direkt eingegeben
		private void TextBoxAuftragsnummer_KopfzeileChanged(object sender, EventArgs e) {
			// A typed number that matches no header yields null and is ignored; otherwise the
			// header with exactly that number is loaded.
			KopfzeileItemView kopfitemview = TextBoxAuftragsnummer.KopfzeileItemView;
			if (kopfitemview == null) return;

			SwitchToAuftrag(null, kopfitemview.Verwaltungsnummer, DAL.Common.DBAL.FetchDirection.Equal);
		}

		/// <summary>
		/// par Kunde ist null, wenn der aktuelle Kunde behalten werden soll
		/// </summary>
		/// <param name="Kunde"></param>
		/// <param name="VerwaltungsNummer"></param>
		private void SwitchToAuftrag(KontaktItemView Kunde, int VerwaltungsNummer, DAL.Common.DBAL.FetchDirection dir) {
			// Loads a header and resets the form around it; a null Kunde or KeineAdresse means no
			// customer filter. Edits are discarded and both handlers detached first, so loading
			// cannot trigger invoice-recipient updates.
			CancelCurrentEdit();
			ClearDataBindings();

			ComboBoxRechnungsempfänger.SelectedIndexChanged -= new EventHandler(ComboBoxRechnungsempfänger_SelectedIndexChanged);
			AnschriftTextBoxes.KontaktChanged -= new EventHandler(AnschriftChanged);

			KontaktItemView KeineAdresse = KontaktItemView.KeineAdresse;
			if (Kunde != null && Kunde != KeineAdresse)
				_AuftragControl._AktuelleKopfzeile.Refresh(Kunde, VerwaltungsNummer, dir, _AuftragControl._FirmenDaten.Konstanten);
			else
				_AuftragControl._AktuelleKopfzeile.Refresh(VerwaltungsNummer, dir, _AuftragControl._FirmenDaten.Konstanten);

			if (_AuftragControl._AktuelleKopfzeile == null) {
				if (Kunde != null && Kunde != KeineAdresse)
					_AuftragControl._AktuelleKopfzeile.Refresh(Kunde, -1, DAL.Common.DBAL.FetchDirection.Forward, _AuftragControl._FirmenDaten.Konstanten);
				else
					_AuftragControl._AktuelleKopfzeile.Refresh(-1, DAL.Common.DBAL.FetchDirection.Forward, _AuftragControl._FirmenDaten.Konstanten);
			}
			// Wrap-around: a forward fetch that finds nothing restarts from -1, and a backward one
			// restarts from int.MaxValue, so pressing forward on the last header shows the first.
			// An Equal fetch has no fallback and may leave the header empty.
			if (_AuftragControl._AktuelleKopfzeile.Empty && dir == DAL.Common.DBAL.FetchDirection.Forward) {
				if (Kunde != null && Kunde != KeineAdresse)
					_AuftragControl._AktuelleKopfzeile.Refresh(Kunde, -1, DAL.Common.DBAL.FetchDirection.Forward, _AuftragControl._FirmenDaten.Konstanten);
				else
					_AuftragControl._AktuelleKopfzeile.Refresh(-1, DAL.Common.DBAL.FetchDirection.Forward, _AuftragControl._FirmenDaten.Konstanten);
			}
			if (_AuftragControl._AktuelleKopfzeile.Empty && dir == DAL.Common.DBAL.FetchDirection.Backward) {
				if (Kunde != null && Kunde != KeineAdresse)
					_AuftragControl._AktuelleKopfzeile.Refresh(Kunde, int.MaxValue, DAL.Common.DBAL.FetchDirection.Backward, _AuftragControl._FirmenDaten.Konstanten);
				else
					_AuftragControl._AktuelleKopfzeile.Refresh(int.MaxValue, DAL.Common.DBAL.FetchDirection.Backward, _AuftragControl._FirmenDaten.Konstanten);
			}

			// The customer data follows the loaded header's customer; with no header, the
			// recipient combo is emptied.
			if (_AuftragControl._AktuelleKopfzeile.Empty)
				ComboBoxRechnungsempfänger.RechnungsanschriftViewList = null;
			else
				UpdateKundendaten(((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Kunde.Nummer);

			SetupDataBindings();
			UpdateView();

			// Removing before adding keeps exactly one subscription of each handler, even when
			// BindToData has already attached them.
			ComboBoxRechnungsempfänger.SelectedIndexChanged -= new EventHandler(ComboBoxRechnungsempfänger_SelectedIndexChanged);
			AnschriftTextBoxes.KontaktChanged -= new EventHandler(AnschriftChanged);
			ComboBoxRechnungsempfänger.SelectedIndexChanged += new EventHandler(ComboBoxRechnungsempfänger_SelectedIndexChanged);
			AnschriftTextBoxes.KontaktChanged += new EventHandler(AnschriftChanged);
		}

		/// <summary>
		/// Returns false for an empty header. It also returns false when the status is at least the
		/// printed-invoice status and below 30 and the configuration for the order type forbids
		/// changing printed invoices; otherwise it returns true.
		/// </summary>
		private bool AuftragChangeable() {
			if (_AuftragControl._AktuelleKopfzeile.Empty) return false;

			KopfzeileItem aktKopf = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
			// Rechnung ist gedruckt und nicht gutgeschrieben:
			if (aktKopf.Status.Nummer >= _AuftragControl._FirmenDaten.Programmsteuerkonstanten.Rechnung_gedruckt.Nummer
				&& aktKopf.Status.Nummer < 30)
				if (!_AuftragControl._FirmenDaten.Konfigurationen.GedruckteRechnungÄnderbar(aktKopf.Auftragsart).Value)
					return false;
			return true;
		}

		private void TextBoxUID_TextChanged(object sender, EventArgs e) {
			LabelUngültigeUIDNummer.Visible = !UID.Check(TextBoxUID.Text) && TextBoxUID.Text != "";
		}

		// Nummer im Auftrags-Textfeld wurde eingegeben
		private void TextBoxAuftragsnummer_EnterPressedEvent(object sender, string text) {
			// New_Click may return early without creating a header; Save_Click runs regardless and
			// decides from whatever header is current.
			New_Click(this, null);
			Save_Click(this, null);
		}

		// Rechnungsempfänger der SammelRE in der Combobox wurde gewechselt, Kundennummer bleibt erhalten
		private void ComboBoxRechnungsempfänger_SelectedIndexChanged(object sender, EventArgs e) {
			// Reloading with true means that choosing a recipient also copies its invoice data
			// into the header; the customer number stays.
			SetupAnschriftAdresse(
				ComboBoxRechnungsempfänger.SelectedRechnungsanschrift.AnschriftID,
				true); // neu laden
		}

		private void AnschriftChanged(object sender, EventArgs e) {
			// A recipient typed into the number or matchcode box updates the address label and
			// copies that contact's invoice data into the header.
			KontaktItemView kontaktview = ((KontaktChangedEventArgs)e).KontaktView;
			SetupAnschriftAdresse(kontaktview);
			SetupREDaten(kontaktview);
		}

		private void SetupREDaten(DAL.Kontakt.KontaktItemView kiv) {
			// Loads the full contact by the view's ID and passes it to the overload that copies
			// the data.
			DAL.Kontakt.Kontakt kontakt = new DAL.Kontakt.Kontakt(_AuftragControl._FirmenDaten);
			kontakt.Refresh(kiv.ID);
			SetupREDaten(kontakt);
		}

		private void SetupREDaten(DAL.Kontakt.Kontakt k) {
			// Copies the recipient's additional data into the header and also sets the matching
			// controls directly, so the screen shows the new values even where no binding pushes
			// them. It does nothing when there is no header.
			KopfzeileItem auftragskopf = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;

			if (auftragskopf != null) {
				auftragskopf.RechnungsanschriftID = k.ID;
				auftragskopf.UID_Nr = k.Kundenzusatzdaten.UID_NR;
				TextBoxUID.Text = k.Kundenzusatzdaten.UID_NR;
				LabelUngültigeUIDNummer.Visible = !UID.Check(TextBoxUID.Text) && TextBoxUID.Text != "";
				auftragskopf.Zahlungsbedingung = k.Kundenzusatzdaten.Zahlungsbedingung;
				ComboBoxZahlungsbedingung.SelectedKonstante = k.Kundenzusatzdaten.Zahlungsbedingung;
				auftragskopf.Erlöskontogruppe = k.Kundenzusatzdaten.Erlöskontogruppe;
				ComboBoxErlöskontogruppe.SelectedKonstante = k.Kundenzusatzdaten.Erlöskontogruppe;
				auftragskopf.Umsatzsteuergruppe = k.Kundenzusatzdaten.Umsatzsteuergruppe;
				ComboBoxUmsatzsteuergruppe.SelectedKonstante = k.Kundenzusatzdaten.Umsatzsteuergruppe;
				auftragskopf.Umsatzsteuerbefreiungstext = k.Kundenzusatzdaten.Umsatzsteuerbefreiungstext;
				ComboBoxUmsatzsteuerbefreiungstext.SelectedKonstante = k.Kundenzusatzdaten.Umsatzsteuerbefreiungstext;
				auftragskopf.Bankverbindungstext = k.Kundenzusatzdaten.Bankverbindungstext;

				auftragskopf.Anzahl_Rechnungen = k.Kundenzusatzdaten.Anzahl_Rechnungen;
				auftragskopf.Rechnungsart = k.Kundenzusatzdaten.Rechnungsart;
				auftragskopf.Verrechnungskonto = k.Kundenzusatzdaten.VerrechnungskontoFIBU;

				// 2.1.9:
				KontaktItemView KundenView;
				DAL.Kontakt.Kontakt Kunde = new DAL.Kontakt.Kontakt(_AuftragControl._FirmenDaten);
				Kunde.Refresh(auftragskopf.Kunde.ID);
				// If the recipient's currency differs from the ordering customer's, the
				// recipient's price list and view are used; otherwise the customer's are. The
				// collective-invoice lookup below therefore uses the contact whose currency
				// applies.
				if (Kunde.Kundenzusatzdaten.Währung != k.Kundenzusatzdaten.Währung) {
					auftragskopf.Preisliste = k.Kundenzusatzdaten.Preisliste;
					KundenView = new KontaktItemView(k);
				} else {
					auftragskopf.Preisliste = Kunde.Kundenzusatzdaten.Preisliste;
					KundenView = new KontaktItemView(Kunde);
				}
				
				KopfzeileViewList Kopfzeilenliste = _AuftragControl._FirmenDaten.AuftragViewList(KundenView, ((DAL.Common.DALItemBase)_AuftragControl._FirmenDaten.Programmsteuerkonstanten.Sammelrechnung).ID, false);
				if (Kopfzeilenliste.Count > 0) {
					KonstanteItemView Preislistekonstante = _AuftragControl._FirmenDaten.Konstanten.Preisliste[((KopfzeileItemView)Kopfzeilenliste[0]).Preisliste];
					_AuftragControl._AktuelleSammelrechnungWährungID = new PreislistenKonstanteView(
						Preislistekonstante,
						_AuftragControl._FirmenDaten.Konstanten.Währung).Währung.ID;
				} else {
					// Without a matching header the stored currency ID is reset.
					_AuftragControl._AktuelleSammelrechnungWährungID = new System.Guid();
				}

				// Wert dieser Kopfzeile wird nicht neu abgefragt
				LabelAuftragswertWährung.Text = _AuftragControl._AktuelleKopfzeile.NettoAuftragswert(Berechnungsgrundlage.Gesamt).ToString("###,###,##0.00") + " " + auftragskopf.Währung.Bezeichnung;

				// The currency label and price-list combo are updated by hand to show the price
				// list chosen above.
				LabelAktuelleWährung.Text = auftragskopf.Währung.ToString();

				ComboBoxPreisliste.SelectedKonstante = auftragskopf.Preisliste;
			}
		}

		// neu laden
		private void SetupAnschriftAdresse(System.Guid anschriftID, bool neuLaden) {
			// Shows the contact with the given ID in the recipient boxes and address label, and an
			// empty ID means no recipient. With neuLaden true, the contact's invoice data is also
			// copied into the header through SetupREDaten; with false it is only displayed.
			if (anschriftID == System.Guid.Empty) {
				AnschriftTextBoxes.KontaktView = KontaktItemView.KeineAdresse;
				LabelAnschriftAdresse.Text = "";
			} else {
				DAL.Kontakt.Kontakt NeuerKontakt = new DAL.Kontakt.Kontakt(_AuftragControl._FirmenDaten);
				NeuerKontakt.Refresh(anschriftID);
				KontaktItemView NeuerKontaktView = new KontaktItemView(NeuerKontakt);
				AnschriftTextBoxes.KontaktView = NeuerKontaktView;

				if (neuLaden)
					// Umsatzsteuergruppe/PLZ usw?
					SetupREDaten(NeuerKontakt);
				SetupAnschriftAdresse(NeuerKontaktView);
			}
		}

		private void SetupAnschriftAdresse(DAL.Kontakt.KontaktItemView NeuerKontakt) {
			// Builds "Land PLZ Ort", adds ", Strasse" when a street exists, trims the result and
			// prefixes Zuname and Vorname. E.g. Land "D", PLZ 12345, Ort "Stadt" and Strasse "Weg
			// 1" give "Zuname Vorname, D 12345 Stadt, Weg 1"; with no address parts the trim
			// leaves "", and the label shows only the names.
			string Ortstring = NeuerKontakt.Land + " " + NeuerKontakt.PLZ + " " + NeuerKontakt.Ort;

			string Strasse = NeuerKontakt.Strasse;
			if (Strasse.Length > 0)
				Ortstring += ", " + Strasse;

			Ortstring = Ortstring.Trim();
            string snd;
            if (Ortstring.Length > 0)
            {
                snd = NeuerKontakt.Zuname + " " + NeuerKontakt.Vorname + ", " + Ortstring;
            }
            else
            {
                snd = NeuerKontakt.Zuname + " " + NeuerKontakt.Vorname;
            }

			LabelAnschriftAdresse.Text = snd;
		}
	}
}
