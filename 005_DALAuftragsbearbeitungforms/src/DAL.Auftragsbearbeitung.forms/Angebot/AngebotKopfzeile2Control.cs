/*
 * Offer-specific second header page built on Kopfzeile2Control. Its layout setup hides the
 * inherited date, delivery-note, confirmation, invoice-type and storage controls and adds an offer
 * count field and a hint label. BindToData binds only while this page is the current one and the
 * header is not empty, then hands over to the base class. Save_Click writes the discount back with
 * a sign that records its type and may lower the status. If immediate printing is on, it may also
 * build and print the offer, then saves and returns to mask 1. The discount-type handler and
 * UpdateView apply one shared rule to decide when the discount box is hidden.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using DAL.Auftrag.BLItems;
using DAL.Common;
using DAL.Common.Reports;
using DAL.Common.Forms;
using DAL.Common.ItemViews;
using DAL.Stammdaten;
using DAL.Stammdaten.BLItems;
using DAL.Stammdaten.Forms;
using DAL.Konstante;
using DAL.Konfiguration;
using DAL.Konstante.BLItems;
using DBAL;

namespace DAL.Auftrag.Forms
{
	public class AngebotKopfzeile2Control : Kopfzeile2Control
	{
		#region Designer Fields
		private System.Windows.Forms.Label LabelAnzahlAngebote;
		/// <summary>
		/// Accepts only whole, non-negative numbers; it is bound to Anzahl_Angebote, and that value
		/// sets how many copies are printed.
		/// </summary>
		private Teslab.DoubleTextBox.DoubleTextBox TextBoxAnzahlAngebote;
		/// <summary>
		/// Shown in place of TextBoxAuftragsrabatt when the positions carry different VAT rates and
		/// the absolute discount type is selected.
		/// </summary>
		private System.Windows.Forms.Label LabelNoAbsolutRabatt;
		#endregion

		public AngebotKopfzeile2Control()
		{
			InitializeComponent();
		}

		#region Designer Methods
		private void InitializeComponent()
		{
			this.LabelNoAbsolutRabatt = new System.Windows.Forms.Label();
			this.LabelAnzahlAngebote = new System.Windows.Forms.Label();
			this.TextBoxAnzahlAngebote = new Teslab.DoubleTextBox.DoubleTextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelAuftragsbestätigung
			// 
			this.LabelAuftragsbestätigung.Location = new System.Drawing.Point(152, 320);
			this.LabelAuftragsbestätigung.Visible = false;
			// 
			// LabelAuftragswert
			// 
			this.LabelAuftragswert.Text = "Angebotswert";
			// 
			// LabelLieferschein
			// 
			this.LabelLieferschein.Location = new System.Drawing.Point(160, 320);
			this.LabelLieferschein.Visible = false;
			// 
			// ZahlungsbedingungKunden
			// 
			this.ZahlungsbedingungKunden.Location = new System.Drawing.Point(408, 144);
			//
			// LabelKundenLieferbedingung
			//
			this.LabelKundenLieferbedingung.Location = new System.Drawing.Point(8, 216);
			// 
			// LabelKundenZahlungsbedingung
			// 
			this.LabelKundenZahlungsbedingung.Location = new System.Drawing.Point(8, 144);
			//
			// LabelKundenVersandart
			//
			this.LabelKundenVersandart.Location = new System.Drawing.Point(8, 192);
			// 
			// LabelAuftragsbestätigungMitPreis
			// 
			this.LabelAuftragsbestätigungMitPreis.Location = new System.Drawing.Point(160, 320);
			this.LabelAuftragsbestätigungMitPreis.Visible = false;
			// 
			// LabelLieferscheinMitPreis
			// 
			this.LabelLieferscheinMitPreis.Location = new System.Drawing.Point(56, 344);
			this.LabelLieferscheinMitPreis.Visible = false;
			// 
			// YesNoAuftragsbestätigung
			// 
			this.YesNoAuftragsbestätigung.Location = new System.Drawing.Point(160, 320);
			this.YesNoAuftragsbestätigung.Visible = false;
			// 
			// YesNoLieferschein
			// 
			this.YesNoLieferschein.Location = new System.Drawing.Point(160, 320);
			this.YesNoLieferschein.Visible = false;
			// 
			// YesNoAuftragsbestätigungMitPreis
			// 
			this.YesNoAuftragsbestätigungMitPreis.Location = new System.Drawing.Point(160, 328);
			this.YesNoAuftragsbestätigungMitPreis.Visible = false;
			// 
			// YesNoLieferscheinMitPreis
			// 
			this.YesNoLieferscheinMitPreis.Location = new System.Drawing.Point(152, 320);
			this.YesNoLieferscheinMitPreis.Visible = false;
			// 
			// LabelAuftragsrabatt
			// 
			this.LabelAuftragsrabatt.Location = new System.Drawing.Point(8, 96);
			this.LabelAuftragsrabatt.Text = "Angebotsrabatt";
			// 
			// LabelLieferscheinnummer
			// 
			this.LabelLieferscheinnummer.Location = new System.Drawing.Point(8, 336);
			this.LabelLieferscheinnummer.Visible = false;
			// 
			// LabelAuftragsdatum
			// 
			this.LabelAuftragsdatum.Location = new System.Drawing.Point(8, 320);
			this.LabelAuftragsdatum.Visible = false;
			// 
			// LabelLieferdatum
			// 
			this.LabelLieferdatum.Location = new System.Drawing.Point(8, 344);
			this.LabelLieferdatum.Visible = false;
			// 
			// LabelValutadatum
			// 
			this.LabelValutadatum.Location = new System.Drawing.Point(8, 344);
			this.LabelValutadatum.Visible = false;
			// 
			// TextBoxKundenAnzahlAuftragsbestätigungen
			// 
			this.TextBoxKundenAnzahlAuftragsbestätigungen.Location = new System.Drawing.Point(160, 320);
			this.TextBoxKundenAnzahlAuftragsbestätigungen.Visible = false;
			// 
			// LabelKundenRechnungsart
			// 
			this.LabelKundenRechnungsart.Location = new System.Drawing.Point(8, 336);
			this.LabelKundenRechnungsart.Visible = false;
			// 
			// LabelAnzahlAusdrucke
			// 
			this.LabelAnzahlAusdrucke.Location = new System.Drawing.Point(8, 336);
			this.LabelAnzahlAusdrucke.Visible = false;
			// 
			// TextBoxKundenAnzahlRechnungen
			// 
			this.TextBoxKundenAnzahlRechnungen.Location = new System.Drawing.Point(240, 320);
			this.TextBoxKundenAnzahlRechnungen.Visible = false;
			// 
			// TextBoxKundenAnzahlLieferscheine
			// 
			this.TextBoxKundenAnzahlLieferscheine.Location = new System.Drawing.Point(200, 320);
			this.TextBoxKundenAnzahlLieferscheine.Visible = false;
			//
			// YesNoSofortdruck
			//
			this.YesNoSofortdruck.Location = new System.Drawing.Point(160, 280);
			this.YesNoSofortdruck.TabIndex = 70;
			//
			// LabelSofortdruck
			//
			this.LabelSofortdruck.Location = new System.Drawing.Point(8, 280);
			//
			// DateTimeLieferdatum
			//
			this.DateTimeLieferdatum.Location = new System.Drawing.Point(160, 336);
			this.DateTimeLieferdatum.Value = new System.DateTime(2002, 10, 10, 13, 40, 0, 475);
			this.DateTimeLieferdatum.Visible = false;
			//
			// DateTimeValutadatum
			//
			this.DateTimeValutadatum.Location = new System.Drawing.Point(160, 328);
			this.DateTimeValutadatum.Value = new System.DateTime(2002, 10, 10, 13, 40, 0, 605);
			this.DateTimeValutadatum.Visible = false;
			//
			// DateTimeAuftragsdatum
			//
			this.DateTimeAuftragsdatum.Location = new System.Drawing.Point(160, 328);
			this.DateTimeAuftragsdatum.Value = new System.DateTime(2002, 10, 10, 13, 40, 0, 615);
			this.DateTimeAuftragsdatum.Visible = false;
			// 
			// TextBoxAuftragsrabatt
			// 
			this.TextBoxAuftragsrabatt.Location = new System.Drawing.Point(160, 96);
			// 
			// TextBoxLieferscheinnummer
			// 
			this.TextBoxLieferscheinnummer.Location = new System.Drawing.Point(8, 320);
			this.TextBoxLieferscheinnummer.Visible = false;
			// 
			// ComboBoxVersandart
			// 
			this.ComboBoxVersandart.Location = new System.Drawing.Point(160, 192);
			this.ComboBoxVersandart.TabIndex = 50;
			// 
			// ComboBoxLieferbedingung
			// 
			this.ComboBoxLieferbedingung.Location = new System.Drawing.Point(160, 216);
			this.ComboBoxLieferbedingung.TabIndex = 55;
			// 
			// ComboBoxZahlungsbedingung
			// 
			this.ComboBoxZahlungsbedingung.Location = new System.Drawing.Point(160, 144);
			this.ComboBoxZahlungsbedingung.TabIndex = 40;
			// 
			// ComboBoxRechnungsart
			// 
			this.ComboBoxRechnungsart.ItemHeight = 13;
			this.ComboBoxRechnungsart.Location = new System.Drawing.Point(160, 336);
			this.ComboBoxRechnungsart.Visible = false;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.LabelNoAbsolutRabatt);
			this.panel1.Controls.Add(this.TextBoxAnzahlAngebote);
			this.panel1.Controls.Add(this.LabelAnzahlAngebote);
			this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
			this.panel1.Controls.SetChildIndex(this.YesNoANPreisandrucken, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoANSummeandrucken, 0);
			this.panel1.Controls.SetChildIndex(this.LabelANPreisAndrucken, 0);
			this.panel1.Controls.SetChildIndex(this.LabelANSummeandrucken, 0);
			this.panel1.Controls.SetChildIndex(this.LabelVertreterAndrucken, 0);
			this.panel1.Controls.SetChildIndex(this.LabelDrucker, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxDrucker, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoVertreterAndrucken, 0);
			this.panel1.Controls.SetChildIndex(this.LabelSofortdruck, 0);
			this.panel1.Controls.SetChildIndex(this.LabelBankverbindungstext, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxBankverbindungstext, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAnzahlAngebote, 0);
			this.panel1.Controls.SetChildIndex(this.TextBoxAnzahlAngebote, 0);
			this.panel1.Controls.SetChildIndex(this.DateTimeAngebotsdatum, 0);
			this.panel1.Controls.SetChildIndex(this.label1, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoFirmenLogo, 0);
			this.panel1.Controls.SetChildIndex(this.ZahlungsbedingungKunden, 0);
			this.panel1.Controls.SetChildIndex(this.LabelUSTBefreiungstext, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxUSTBefreiungstext, 0);
			this.panel1.Controls.SetChildIndex(this.LabelLager, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxLager, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxRechnungsart, 0);
			this.panel1.Controls.SetChildIndex(this.LabelNoAbsolutRabatt, 0);
			this.panel1.Controls.SetChildIndex(this.LabelValutadatum, 0);
			this.panel1.Controls.SetChildIndex(this.LabelWarnInvalidUID, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxAuftragsrabattArt, 0);
			this.panel1.Controls.SetChildIndex(this.LabelUSTBetrag, 0);
			this.panel1.Controls.SetChildIndex(this.LabelUSTBetragWährung, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAngebotsdatum, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoValutadatum, 0);
			this.panel1.Controls.SetChildIndex(this.LabelKeineSammelrechnung, 0);
			this.panel1.Controls.SetChildIndex(this.TextBoxAuftragsrabatt, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAuftragsbestätigung, 0);
			this.panel1.Controls.SetChildIndex(this.TextBoxLieferscheinnummer, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAuftragswertWährung, 0);
			this.panel1.Controls.SetChildIndex(this.DateTimeValutadatum, 0);
			this.panel1.Controls.SetChildIndex(this.LabelKundeninfo, 0);
			this.panel1.Controls.SetChildIndex(this.DateTimeLieferdatum, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoSofortdruck, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAnzahlAusdrucke, 0);
			this.panel1.Controls.SetChildIndex(this.LabelKundenRechnungsart, 0);
			this.panel1.Controls.SetChildIndex(this.TextBoxKundenAnzahlRechnungen, 0);
			this.panel1.Controls.SetChildIndex(this.LabelLieferscheinnummer, 0);
			this.panel1.Controls.SetChildIndex(this.LabelLieferscheinMitPreis, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoAuftragsbestätigungMitPreis, 0);
			this.panel1.Controls.SetChildIndex(this.DateTimeAuftragsdatum, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAuftragsbestätigungMitPreis, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoLieferschein, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAuftragswert, 0);
			this.panel1.Controls.SetChildIndex(this.LabelKundenVersandart, 0);
			this.panel1.Controls.SetChildIndex(this.LabelLieferschein, 0);
			this.panel1.Controls.SetChildIndex(this.LabelLieferdatum, 0);
			this.panel1.Controls.SetChildIndex(this.TextBoxKundenAnzahlLieferscheine, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxZahlungsbedingung, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxVersandart, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAuftragsrabatt, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoLieferscheinMitPreis, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxLieferbedingung, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAuftragsdatum, 0);
			this.panel1.Controls.SetChildIndex(this.LabelKundenZahlungsbedingung, 0);
			this.panel1.Controls.SetChildIndex(this.LabelKundenLieferbedingung, 0);
			this.panel1.Controls.SetChildIndex(this.TextBoxKundenAnzahlAuftragsbestätigungen, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoAuftragsbestätigung, 0);
			// 
			// LabelKeineSammelrechnung
			// 
			this.LabelKeineSammelrechnung.Location = new System.Drawing.Point(8, 312);
			//
			// YesNoValutadatum
			//
			this.YesNoValutadatum.Location = new System.Drawing.Point(160, 336);
			this.YesNoValutadatum.Visible = false;
			// 
			// LabelAngebotsdatum
			// 
			this.LabelAngebotsdatum.Location = new System.Drawing.Point(8, 120);
			// 
			// DateTimeAngebotsdatum
			// 
			this.DateTimeAngebotsdatum.Location = new System.Drawing.Point(160, 120);
			this.DateTimeAngebotsdatum.TabIndex = 30;
			this.DateTimeAngebotsdatum.Value = new System.DateTime(2003, 1, 10, 8, 23, 13, 687);
			// 
			// ComboBoxUSTBefreiungstext
			// 
			this.ComboBoxUSTBefreiungstext.Location = new System.Drawing.Point(160, 395);
			// 
			// LabelUSTBefreiungstext
			// 
			this.LabelUSTBefreiungstext.Location = new System.Drawing.Point(8, 395);
			// 
			// LabelWarnInvalidUID
			// 
			this.LabelWarnInvalidUID.ForeColor = System.Drawing.Color.Red;
			this.LabelWarnInvalidUID.Location = new System.Drawing.Point(424, 395);
			//
			// ComboBoxDrucker
			//
			this.ComboBoxDrucker.Location = new System.Drawing.Point(160, 470);
			this.ComboBoxDrucker.TabIndex = 110;
			//
			// LabelDrucker
			//
			this.LabelDrucker.Location = new System.Drawing.Point(8, 470);
			// 
			// ComboBoxAuftragsrabattArt
			// 
			this.ComboBoxAuftragsrabattArt.Location = new System.Drawing.Point(416, 96);
			this.ComboBoxAuftragsrabattArt.TabIndex = 20;
			this.ComboBoxAuftragsrabattArt.SelectedIndexChanged += new System.EventHandler(this.ComboBoxAuftragsrabattArt_SelectedIndexChanged);
			//
			// label1
			//
			this.label1.Location = new System.Drawing.Point(8, 422);
			//
			// YesNoFirmenLogo
			//
			this.YesNoFirmenLogo.Location = new System.Drawing.Point(160, 422);
			this.YesNoFirmenLogo.TabIndex = 100;
			//
			// LabelLager
			//
			this.LabelLager.Location = new System.Drawing.Point(8, 368);
			this.LabelLager.Visible = false;
			//
			// ComboBoxLager
			//
			this.ComboBoxLager.Location = new System.Drawing.Point(160, 368);
			this.ComboBoxLager.Visible = false;
			//
			// LabelBankverbindungstext
			//
			this.LabelBankverbindungstext.Location = new System.Drawing.Point(8, 168);
			//
			// ComboBoxBankverbindungstext
			//
			this.ComboBoxBankverbindungstext.Location = new System.Drawing.Point(160, 168);
			this.ComboBoxBankverbindungstext.TabIndex = 45;
			//
			// LabelVertreterAndrucken
			//
			this.LabelVertreterAndrucken.Location = new System.Drawing.Point(8, 446);
			//
			// YesNoVertreterAndrucken
			//
			this.YesNoVertreterAndrucken.Location = new System.Drawing.Point(160, 446);
			this.YesNoVertreterAndrucken.TabIndex = 101;
			// 
			// LabelANSummeandrucken
			// 
			this.LabelANSummeandrucken.Location = new System.Drawing.Point(8, 328);
			this.LabelANSummeandrucken.Visible = true;
			// 
			// LabelANPreisAndrucken
			// 
			this.LabelANPreisAndrucken.Location = new System.Drawing.Point(8, 304);
			this.LabelANPreisAndrucken.Visible = true;
			// 
			// YesNoANSummeandrucken
			// 
			this.YesNoANSummeandrucken.Location = new System.Drawing.Point(160, 328);
			this.YesNoANSummeandrucken.Visible = true;
			this.YesNoANSummeandrucken.ValueChanged += new System.EventHandler(this.YesNoANSummeandrucken_ValueChanged);
			// 
			// YesNoANPreisandrucken
			// 
			this.YesNoANPreisandrucken.Location = new System.Drawing.Point(160, 304);
			this.YesNoANPreisandrucken.Visible = true;
			this.YesNoANPreisandrucken.ValueChanged += new System.EventHandler(this.YesNoANPreisandrucken_ValueChanged);
			// 
			// LabelNoAbsolutRabatt
			// 
			this.LabelNoAbsolutRabatt.Location = new System.Drawing.Point(160, 88);
			this.LabelNoAbsolutRabatt.Name = "LabelNoAbsolutRabatt";
			this.LabelNoAbsolutRabatt.Size = new System.Drawing.Size(256, 32);
			this.LabelNoAbsolutRabatt.TabIndex = 110;
			this.LabelNoAbsolutRabatt.Text = "Positionen mit unterschiedlichen UST Sätzen (Auftragsrabatt darf nur in % angegeben werden)";
			// 
			// LabelAnzahlAngebote
			// 
			this.LabelAnzahlAngebote.Location = new System.Drawing.Point(8, 245);
			this.LabelAnzahlAngebote.Name = "LabelAnzahlAngebote";
			this.LabelAnzahlAngebote.Size = new System.Drawing.Size(100, 23);
			this.LabelAnzahlAngebote.TabIndex = 107;
			this.LabelAnzahlAngebote.Text = "Anzahl";
			// 
			// TextBoxAnzahlAngebote
			// 
			this.TextBoxAnzahlAngebote.AllowNegativeNumbers = false;
			this.TextBoxAnzahlAngebote.Decimal = 0;
			this.TextBoxAnzahlAngebote.Location = new System.Drawing.Point(160, 245);
			this.TextBoxAnzahlAngebote.Name = "TextBoxAnzahlAngebote";
			this.TextBoxAnzahlAngebote.Size = new System.Drawing.Size(24, 20);
			this.TextBoxAnzahlAngebote.TabIndex = 60;
			this.TextBoxAnzahlAngebote.Text = "0";
			this.TextBoxAnzahlAngebote.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxAnzahlAngebote.Value = 0;
			//
			// AngebotKopfzeile2Control
			//
			this.Name = "AngebotKopfzeile2Control";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		public override bool BindToData()
		{
			// Returns false and binds nothing while another page is current or the header is
			// empty.
			if (_AuftragControl.CurrentMaskeControl != this || _AuftragControl._AktuelleKopfzeile.Empty)
				return false;

			KopfzeileItem item = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
			this.YesNoFirmenLogo.Value = _AuftragControl._FirmenDaten.Konfigurationen.Angebot(item.Auftragsart)[BelegKonfigId.Firmenlogo_drucken];

			try
			{
				this.TextBoxAnzahlAngebote.DataBindings.Add("Value", item, "Anzahl_Angebote");
			}
			catch (Exception)
			{
				// Do nothing if the View doesn't provide this column;
			}
			
			return base.BindToData();
		}

		#region Save_Click
		protected override void Save_Click(object sender, System.EventArgs e)
		{
			this.EndCurrentEdit();
			this.ClearDataBindings();

			AngebotKopfzeile angebot = _AuftragControl._AktuelleKopfzeile as AngebotKopfzeile;
			if (angebot == null)
				return;

			double rabatt = this.TextBoxAuftragsrabatt.Value;
			bool prozent = this.ComboBoxAuftragsrabattArt.SelectedIndex == 1;
			// The sign stores the discount type: index 1 (percent) makes the value negative and
			// any other index makes it positive, so an entered 5 becomes -5 or 5.
			rabatt = prozent ? -Math.Abs(rabatt) : Math.Abs(rabatt);
			KopfzeileItem angeb = (KopfzeileItem)angebot;
			// If the stored discount was a percentage (negative) and absolute is now chosen, the
			// discount becomes 0 instead of being reinterpreted; a stored -10 with absolute type
			// and 10 entered saves 0.
			if (!prozent && angeb.Auftragsrabatt < 0)
				rabatt = 0;
			if (angeb.Auftragsrabatt != rabatt)
				angeb.Auftragsrabatt = rabatt;

			KonstanteItemView gew = _AuftragControl._FirmenDaten.Programmsteuerkonstanten.Angebot_erfasst;
			// An existing offer whose status number is above the captured-offer constant is
			// lowered to that constant; new items keep their status.
			if (angeb.Status.Nummer > gew.Nummer &&  angebot.ItemState!=DALItemState.New)
				angeb.Status = gew;// set Status
			bool fehlgeschlagen = false;

			try
			{
				if (this.YesNoSofortdruck.Value)
				{
					_AuftragControl._AktuelleKopfzeile.Update();

					var konstanten = _AuftragControl._FirmenDaten.Programmsteuerkonstanten;
					// The offer is created and printed only while the status number is below the
					// printed-offer constant.
					if (angeb.Status.Nummer < konstanten.Angebot_gedruckt.Nummer)
					{
						// The returned ID selects the newly created document, which is then loaded
						// as the report's data set.
						Guid newID = angebot.AngebotErstellen(this.YesNoANPreisandrucken.Value, this.YesNoANSummeandrucken.Value);

						System.Data.DataSet ds = Kopfzeile.Beleg(_AuftragControl._FirmenDaten.Database.ServerConnection, _AuftragControl._FirmenDaten.Tabellennamen, newID, Belegart.Angebot);

						MLReport IXDANIA = DAL.Auftrag.Reports.IXDANIA.Create(_AuftragControl._FirmenDaten, ds, Belegart.Angebot, Drucker.Laserdrucker,
							_AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.ANGEBOT_EXCEL_DRUCKEN),
							this.YesNoFirmenLogo.Value);
						// 2.2.8 exakte Anzahl der Ausdrucke verwenden!
						base.Print(IXDANIA, ((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Anzahl_Angebote, true);
					}
				}
			}

			catch (Exception ex)
			{
				// A failure skips the final Update, but the finally block still switches to mask
				// 1.
				fehlgeschlagen = true;
				System.Windows.Forms.MessageBox.Show(ex.Message, ex.GetType().ToString(), 
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				if (!fehlgeschlagen)
					angebot.Update();
				_AuftragControl.SwitchTo(AuftragMaske.Maske1);
			}
		}
		#endregion

		private void ComboBoxAuftragsrabattArt_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (this._AuftragControl == null || this._AuftragControl._AktuelleKopfzeile == null ||
				this._AuftragControl._AktuelleKopfzeile.Empty)
				return;

			// Index 0 is the absolute type, since Save_Click treats index 1 as percent. With mixed
			// VAT rates, absolute entry is blocked and a notice is shown.
			if (_AuftragControl._AktuelleKopfzeile.VerschiedeneUSTSätze() && this.ComboBoxAuftragsrabattArt.SelectedIndex == 0)
			{
				this.TextBoxAuftragsrabatt.Visible = false;
				this.LabelNoAbsolutRabatt.Visible = true;
				MessageBox.Show("Bei Positionen mit unterschiedlichen UST-Sätzen\ndarf der Angebotsrabatt nur in % angegeben werden.", "Angebotsrabatt - Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				this.TextBoxAuftragsrabatt.Visible = true;
				this.LabelNoAbsolutRabatt.Visible = false;
			}
		}

		public override void UpdateView()
		{
			base.UpdateView();

			KopfzeileItem kopfzeile = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
			Boolean trifftZu = (_AuftragControl._AktuelleSammelrechnungWährungID == Guid.Empty) ||
				_AuftragControl._AktuelleSammelrechnungWährungID == kopfzeile.Währung.ID;

			// Same visibility rule as the combo handler, without the message box, so refreshing
			// the view shows no notice.
			if (_AuftragControl._AktuelleKopfzeile.VerschiedeneUSTSätze() && this.ComboBoxAuftragsrabattArt.SelectedIndex == 0)
			{
				this.TextBoxAuftragsrabatt.Visible = false;
				this.LabelNoAbsolutRabatt.Visible = true;
			}
			else
			{
				this.TextBoxAuftragsrabatt.Visible = true;
				this.LabelNoAbsolutRabatt.Visible = false;
			}

			// The sales-rep print toggle and its label are shown according to the configuration
			// for the header's order type.
			this.YesNoVertreterAndrucken.Visible = this._AuftragControl._FirmenDaten.Konfigurationen.VertreterAndrucken(kopfzeile.Auftragsart).Value;
			this.LabelVertreterAndrucken.Visible = this._AuftragControl._FirmenDaten.Konfigurationen.VertreterAndrucken(kopfzeile.Auftragsart).Value;
		}

		#region Event Handlers
		private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		private void YesNoANPreisandrucken_ValueChanged(object sender, System.EventArgs e)
		{
			
		}

		private void YesNoANSummeandrucken_ValueChanged(object sender, System.EventArgs e)
		{
			
		}
		#endregion

	}
}
