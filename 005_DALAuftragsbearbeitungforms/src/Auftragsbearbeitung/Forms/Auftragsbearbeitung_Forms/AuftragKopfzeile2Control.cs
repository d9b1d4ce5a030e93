/*
 * Edits the second header page of an order and, on save, prints the next document the order is due
 * for. UpdateView sets which controls are visible or enabled, using the current header and the
 * company configuration. BindToData binds the invoice date. Save_Click writes the discount and
 * status back, then prints at most one document per save: an order confirmation, a delivery note,
 * or a single or collective invoice. Afterwards it saves the header, books stock if needed and
 * switches to Maske1. All members share state through _AuftragControl._AktuelleKopfzeile, and
 * BindToData and setYesNoFirmenLogo do nothing unless this control is the current mask.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Konstante;
using DAL.Stammdaten;
using DAL.Konfiguration;
using DAL.Lagerbuchhaltung;
using DAL.Auftrag.Reports;
using Teslab.AuswahlControl;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// Adds an invoice date picker and a hint label to the inherited header page, and replaces its
	/// save handling with document printing.
	/// </summary>
	public class AuftragKopfzeile2Control : Kopfzeile2Control
	{
		/// <summary>
		/// Created in InitializeComponent; it is enabled together with DateTimeRechnungsdatum and
		/// only while immediate printing is on.
		/// </summary>
		private Label LabelRechnungsdatum;
		/// <summary>
		/// Shown in place of TextBoxAuftragsrabatt when the chosen discount kind is not allowed for
		/// a header whose lines have differing VAT rates.
		/// </summary>
		private Label LabelNoAbsolutRabatt;
		
		#region Public Methoden
		/// <summary>
		/// Runs base.UpdateView first so that these visibility rules override whatever the base
		/// page set.
		/// </summary>
		public override void UpdateView()
		{
			base.UpdateView ();
			
			// A collective invoice is possible when no collective-invoice currency is set yet
			// (Guid.Empty) or when that currency equals the header's currency.
			KopfzeileItem toUpdate = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
			
			// Sammelrechnung in der Währung des Kunden
			bool bSammelRgMoeglich = (_AuftragControl._AktuelleSammelrechnungWährungID == System.Guid.Empty ||
			                          _AuftragControl._AktuelleSammelrechnungWährungID == toUpdate.Währung.ID);
			
			// Bei unterschiedlichen USTSätzen darf der Auftragsrabatt nur in % angegeben werden
			if ( _AuftragControl._AktuelleKopfzeile.VerschiedeneUSTSätze() && 
			    ComboBoxAuftragsrabattArt.SelectedIndex == 0)
			{
				// Discount kind index 0 combined with differing VAT rates hides the amount entry;
				// ComboBoxAuftragsrabattArt_SelectedIndexChanged applies the same rule when the
				// user changes the kind.
				this.TextBoxAuftragsrabatt.Visible = false;
				LabelNoAbsolutRabatt.Visible = true;
				
			}
			else
			{
				this.TextBoxAuftragsrabatt.Visible = true;
				LabelNoAbsolutRabatt.Visible = false;
				
			}
			

			// Sammelrechnung
			LabelKeineSammelrechnung.Visible = !bSammelRgMoeglich;
			// On a currency mismatch, the invoice-type combo is replaced by the "no collective
			// invoice" label.
			ComboBoxRechnungsart.Visible = bSammelRgMoeglich;

			// USTBefreiungstext
			bool bUSTBefreit = _AuftragControl._AktuelleKopfzeile.USTBetrag(Berechnungsgrundlage.Auftragswährung) == 0.0 &&
				_AuftragControl._AktuelleKopfzeile.NettoAuftragswert(Berechnungsgrundlage.Auftragswährung) != 0.0;
			// Example: net 100 with VAT 0 shows the exemption text; net 0 with VAT 0, as for an
			// order without value, keeps it hidden.
			this.LabelUSTBefreiungstext.Visible = bUSTBefreit;
			this.ComboBoxUSTBefreiungstext.Visible = bUSTBefreit;
			
			// The invoice date can only be edited while immediate printing is switched on, the
			// same rule YesNoSofortdruck_ValueChanged applies.
			LabelRechnungsdatum.Enabled = YesNoSofortdruck.Value;
			DateTimeRechnungsdatum.Enabled = YesNoSofortdruck.Value;
			// The representative checkbox and its label follow the per-order-type configuration
			// flag; the flag is looked up once for each control.
			this.YesNoVertreterAndrucken.Visible = _AuftragControl._FirmenDaten.Konfigurationen.VertreterAndrucken(toUpdate.Auftragsart).Value;
			this.LabelVertreterAndrucken.Visible = _AuftragControl._FirmenDaten.Konfigurationen.VertreterAndrucken(toUpdate.Auftragsart).Value;
		}
		#endregion
		
		/// <summary>
		/// The handlers are attached after InitializeComponent so the inherited YesNo controls
		/// exist when subscribing.
		/// </summary>
		public AuftragKopfzeile2Control(): base()
		{
			InitializeComponent();
			YesNoSofortdruck.ValueChanged +=new EventHandler(YesNoSofortdruck_ValueChanged);
			YesNoAuftragsbestätigung.ValueChanged += new EventHandler(YesNoAuftragsbestätigung_ValueChanged);
			YesNoLieferschein.ValueChanged +=new EventHandler(YesNoLieferschein_ValueChanged);
			
		}
		/// <summary>
		/// Toggling immediate printing enables the date and, if the header has no invoice number
		/// yet (0), resets the date to today; exceptions here are ignored.
		/// </summary>
		void YesNoSofortdruck_ValueChanged(object sender, EventArgs e)
		{
			LabelRechnungsdatum.Enabled = YesNoSofortdruck.Value;
			DateTimeRechnungsdatum.Enabled = YesNoSofortdruck.Value;
			KopfzeileItem kfz = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
			try
			{
				if(kfz.Rechnungsnummer == 0)
				{
					this.DateTimeRechnungsdatum.Value = DateTime.Today.Date;
				}
			}
			catch
			{
			}
			
		}
		/// <summary>
		/// The logo default depends on which document would be printed, so it is recomputed
		/// whenever that choice changes.
		/// </summary>
		void YesNoAuftragsbestätigung_ValueChanged(object sender, EventArgs e)
		{
			setYesNoFirmenLogo();
		}
		void YesNoLieferschein_ValueChanged(object sender, EventArgs e)
		{
			setYesNoFirmenLogo();
		}
		/// <summary>
		/// Adds the three new controls to panel1. Each SetChildIndex(…, 0) call moves its control
		/// to the front of the z-order, so the last call (LabelRechnungsdatum) ends up frontmost.
		/// It also wires the discount-kind handler and hides the offer date fields.
		/// </summary>
		private void InitializeComponent()
		{
			this.LabelNoAbsolutRabatt = new System.Windows.Forms.Label();
			this.DateTimeRechnungsdatum = new System.Windows.Forms.DateTimePicker();
			this.LabelRechnungsdatum = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// DateTimeLieferdatum
			// 
			this.DateTimeLieferdatum.Size = new System.Drawing.Size(299, 20);
			this.DateTimeLieferdatum.Value = new System.DateTime(2009, 2, 5, 18, 7, 14, 154);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.LabelRechnungsdatum);
			this.panel1.Controls.Add(this.DateTimeRechnungsdatum);
			this.panel1.Controls.Add(this.LabelNoAbsolutRabatt);
			this.panel1.Controls.SetChildIndex(this.YesNoVertreterAndrucken, 0);
			this.panel1.Controls.SetChildIndex(this.LabelVertreterAndrucken, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxBankverbindungstext, 0);
			this.panel1.Controls.SetChildIndex(this.LabelBankverbindungstext, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxLager, 0);
			this.panel1.Controls.SetChildIndex(this.LabelLager, 0);
			this.panel1.Controls.SetChildIndex(this.label1, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoFirmenLogo, 0);
			this.panel1.Controls.SetChildIndex(this.LabelDrucker, 0);
			this.panel1.Controls.SetChildIndex(this.LabelUSTBetrag, 0);
			this.panel1.Controls.SetChildIndex(this.LabelUSTBetragWährung, 0);
			this.panel1.Controls.SetChildIndex(this.LabelUSTBefreiungstext, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxUSTBefreiungstext, 0);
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
			this.panel1.Controls.SetChildIndex(this.ComboBoxRechnungsart, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAuftragswert, 0);
			this.panel1.Controls.SetChildIndex(this.LabelKundenVersandart, 0);
			this.panel1.Controls.SetChildIndex(this.LabelLieferschein, 0);
			this.panel1.Controls.SetChildIndex(this.LabelLieferdatum, 0);
			this.panel1.Controls.SetChildIndex(this.TextBoxKundenAnzahlLieferscheine, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxZahlungsbedingung, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxVersandart, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAuftragsrabatt, 0);
			this.panel1.Controls.SetChildIndex(this.LabelSofortdruck, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoLieferscheinMitPreis, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxLieferbedingung, 0);
			this.panel1.Controls.SetChildIndex(this.ZahlungsbedingungKunden, 0);
			this.panel1.Controls.SetChildIndex(this.LabelAuftragsdatum, 0);
			this.panel1.Controls.SetChildIndex(this.LabelKundenZahlungsbedingung, 0);
			this.panel1.Controls.SetChildIndex(this.LabelKundenLieferbedingung, 0);
			this.panel1.Controls.SetChildIndex(this.LabelValutadatum, 0);
			this.panel1.Controls.SetChildIndex(this.TextBoxKundenAnzahlAuftragsbestätigungen, 0);
			this.panel1.Controls.SetChildIndex(this.LabelWarnInvalidUID, 0);
			this.panel1.Controls.SetChildIndex(this.YesNoAuftragsbestätigung, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxDrucker, 0);
			this.panel1.Controls.SetChildIndex(this.ComboBoxAuftragsrabattArt, 0);
			this.panel1.Controls.SetChildIndex(this.DateTimeAngebotsdatum, 0);
			this.panel1.Controls.SetChildIndex(this.LabelNoAbsolutRabatt, 0);
			this.panel1.Controls.SetChildIndex(this.DateTimeRechnungsdatum, 0);
			this.panel1.Controls.SetChildIndex(this.LabelRechnungsdatum, 0);
			this.LabelAngebotsdatum.Visible = false;
			this.DateTimeAngebotsdatum.Visible = false;
			this.ComboBoxAuftragsrabattArt.SelectedIndexChanged += new System.EventHandler(this.ComboBoxAuftragsrabattArt_SelectedIndexChanged);
			// 
			// ComboBoxBankverbindungstext
			// 
			this.ComboBoxBankverbindungstext.TabIndex = 9;
			// 
			// LabelNoAbsolutRabatt
			// 
			this.LabelNoAbsolutRabatt.Location = new System.Drawing.Point(160, 149);
			this.LabelNoAbsolutRabatt.Name = "LabelNoAbsolutRabatt";
			this.LabelNoAbsolutRabatt.Size = new System.Drawing.Size(251, 32);
			this.LabelNoAbsolutRabatt.TabIndex = 115;
			this.LabelNoAbsolutRabatt.Text = "Positionen mit unterschiedlichen UST Sätzen (Auftragsrabatt nur in % angegeben we" +
				"rden)";
			// 
			// DateTimeRechnungsdatum
			// 
			this.DateTimeRechnungsdatum.Location = new System.Drawing.Point(406, 522);
			this.DateTimeRechnungsdatum.Name = "DateTimeRechnungsdatum";
			this.DateTimeRechnungsdatum.Size = new System.Drawing.Size(200, 20);
			this.DateTimeRechnungsdatum.TabIndex = 112;
			// 
			// LabelRechnungsdatum
			// 
			this.LabelRechnungsdatum.AutoSize = true;
			this.LabelRechnungsdatum.Location = new System.Drawing.Point(302, 526);
			this.LabelRechnungsdatum.Name = "LabelRechnungsdatum";
			this.LabelRechnungsdatum.Size = new System.Drawing.Size(91, 13);
			this.LabelRechnungsdatum.TabIndex = 114;
			this.LabelRechnungsdatum.Text = "Rechnungsdatum";
			// 
			// AuftragKopfzeile2Control
			// 
			this.Name = "AuftragKopfzeile2Control";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			
		}
		
		/// <summary>
		/// Returns false without binding when this is not the current mask or the header is empty;
		/// otherwise it binds the date, updates the logo and defers to the base binding.
		/// </summary>
		public override bool BindToData()
		{
			if(_AuftragControl == null || 
			    _AuftragControl.CurrentMaskeControl != this) return false;
			if (_AuftragControl._AktuelleKopfzeile.Empty) return false;
			KopfzeileItem toUpdate = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
			// Datum setzen
			try
			{
				// Clearing first keeps the "Value" property from being bound twice when BindToData
				// runs again for the same control.
				this.DateTimeRechnungsdatum.DataBindings.Clear();
				this.DateTimeRechnungsdatum.DataBindings.Add("Value", toUpdate, "Rechnungsdatum");
				// A header without an invoice number gets today as its proposed invoice date.
				if(toUpdate.Rechnungsnummer == 0)
				{
					this.DateTimeRechnungsdatum.Value = DateTime.Today.Date;
				}
			}
			catch
			{
			}
			setYesNoFirmenLogo();
			return base.BindToData ();
		}

		#region base Methods
		
		
		#region Speichern
		/// <summary>
		/// Any return inside the try below still runs the finally block, which saves the header,
		/// books stock and switches to Maske1; the return for a null auftrag happens before the try
		/// and skips all of that.
		/// </summary>
		protected override void Save_Click(object sender, EventArgs e)
		{
			// Map Controls to the calculation object
			this.EndCurrentEdit();
			// Pending edits are pushed into the header before the bindings are removed, so the
			// values read below are current.
			this.ClearDataBindings();

			AuftragKopfzeile auftrag = _AuftragControl._AktuelleKopfzeile as AuftragKopfzeile;
			if(auftrag == null) return;
			_AuftragControl._AktuelleKopfzeile.Lager = ComboBoxLager.SelectedKonstante;
			// Soll etwas ins Lager ausgebucht werden?
			bool bLagerabbuchen = _AuftragControl._FirmenDaten.Konfigurationen.LagerabbuchungBeiLSDruck.Value;
			LagerbewegungVerbuchen lbVerbuchen = new LagerbewegungVerbuchen(_AuftragControl._FirmenDaten);
			// Wurde wirklich etwas gedruckt, dann wird Lager bewegt
			bool bWarenbewegung = false;
			
			// Auftragsrabatt Formatierung
			double auftragsrabatt = this.TextBoxAuftragsrabatt.Value;
			// Index 1 forces a negative sign. Example: entry 5 with index 1 gives -5, and with
			// index 0 it gives 5. If the kind is not negative but the stored discount is negative
			// (say -3), the discount becomes 0.
			bool negativ = ComboBoxAuftragsrabattArt.SelectedIndex == 1;
			auftragsrabatt = negativ ? -Math.Abs(auftragsrabatt) : Math.Abs(auftragsrabatt);
			KopfzeileItem bindableKopfzeile = (KopfzeileItem) auftrag;
			if(!negativ && bindableKopfzeile.Auftragsrabatt < 0.0) auftragsrabatt=0.0;
			if(bindableKopfzeile.Auftragsrabatt != auftragsrabatt) bindableKopfzeile.Auftragsrabatt = auftragsrabatt;
			
			
			// ItemState ändern, und Status verbürgen
			KonstanteItemView statusNeu = _AuftragControl._FirmenDaten.Programmsteuerkonstanten.Auftrag_erfasst;
			// A header that is not in Modified state gets the "erfasst" status; headers in that
			// status are always flagged for invoice printing.
			if(auftrag.ItemState != DALItemState.Modified) 
			{
				bindableKopfzeile.Status = statusNeu;
			}
			
			if(bindableKopfzeile.Status == statusNeu) 
				bindableKopfzeile.RE_Drucken = true;
				
			bool isgegenschein = false;

			// For order types numbered 3 or 4 the documents are processed even when immediate
			// printing is off.
			isgegenschein = ((KopfzeileItem)(Kopfzeile)auftrag).Auftragsart.Nummer == 4
					|| ((KopfzeileItem)(Kopfzeile)auftrag).Auftragsart.Nummer == 3;
			
			try
			{
				// Without immediate printing and not of type 3 or 4, only the finally block runs.
				if(!YesNoSofortdruck.Value && !isgegenschein) return;
				
				// The header is saved before documents are generated from the database.
				_AuftragControl._AktuelleKopfzeile.Update();
				
				Programmsteuerkonstanten psKonstanten = _AuftragControl._FirmenDaten.Programmsteuerkonstanten;

                // The order confirmation has priority; it is printed only while the status number
                // is below the confirmation-printed status, and the method then returns.
                if (YesNoAuftragsbestätigung.Value && (bindableKopfzeile.Status.Nummer < psKonstanten.Auftragsbestätigung_gedruckt.Nummer))
				{
                    Guid abrechnungslaufID = auftrag.AuftragsbestätigungErstellen(YesNoAuftragsbestätigungMitPreis.Value, YesNoAuftragsbestätigungMitPreis.Value);
					DataSet beleg;
					beleg = Kopfzeile.Beleg(_AuftragControl._FirmenDaten.Database.ServerConnection, _AuftragControl._FirmenDaten.Tabellennamen, 
						abrechnungslaufID, Belegart.Auftragsbestätigung);
					
					MLReport rptreport;
					rptreport = DAL.Auftrag.Reports.IXDANIA.Create(
						_AuftragControl._FirmenDaten, 
						beleg, 
						Belegart.Auftragsbestätigung,
						Drucker.Auftragsbestätigungdrucker, _AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.ExceptionLogging),
						YesNoFirmenLogo.Value);

                    Print(rptreport,
                        ((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Anzahl_Auftragsbest,
                        true, isgegenschein);
                          
					return;
				
				}
				
                if ((YesNoLieferschein.Value && 
                    (bindableKopfzeile.Status.Nummer < psKonstanten.Lieferschein_gedruckt.Nummer)))
				{
					// Printing a delivery note books stock only when the configuration asks for
					// booking at delivery-note print.
					if(bLagerabbuchen) bWarenbewegung = true;

                    Guid abrechnungslaufID = auftrag.LieferscheinErstellen(YesNoLieferscheinMitPreis.Value, YesNoLieferscheinMitPreis.Value);
					DataSet beleg;
					beleg = Kopfzeile.Beleg(_AuftragControl._FirmenDaten.Database.ServerConnection, _AuftragControl._FirmenDaten.Tabellennamen, 
						abrechnungslaufID, Belegart.Lieferschein);
					
					MLReport rptreport;
					rptreport = DAL.Auftrag.Reports.IXDANIA.Create(
						_AuftragControl._FirmenDaten, 
						beleg, 
						Belegart.Lieferschein,
						Drucker.Lieferscheindrucker, _AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.ExceptionLogging),
						YesNoFirmenLogo.Value);

                    BelegKonfigurationItemView konfiguration = _AuftragControl._FirmenDaten.Konfigurationen.Lieferschein(auftrag.Auftragsart);
                    int anzahlLS = ((KopfzeileItem)auftrag).Anzahl_Lieferscheine;
                        // Example: 3 copies with the counter-copy setting on prints 2 normal
                        // copies, then 1 with the translated counter-copy heading; 1 copy or the
                        // setting off prints all copies normally.
                        if (!konfiguration[BelegKonfigId.NachDruckenAlsGegenscheinDrucken] || anzahlLS == 1)
                            Print(rptreport, anzahlLS, true, isgegenschein);
                        else
                        {
                            Print(rptreport, anzahlLS - 1, true, isgegenschein);
                            rptreport.Überschrift = _AuftragControl._FirmenDaten.MultiLanguageStrings.Translate((KonstanteItemView)_AuftragControl._FirmenDaten.Konstanten.BELEG_PDF_GEGENSCHEIN);
                            Print(rptreport, 1, true, isgegenschein);
                        }
                          
					return;
				
				}


                // Invoices are skipped for order type 5; an invoice always causes a stock booking
                // in the finally block.
                if (bindableKopfzeile.Status.Nummer < psKonstanten.Rechnung_gedruckt.Nummer &&
                    bindableKopfzeile.Auftragsart.Nummer != 5)
                {
                    DataSet beleg;
                    MLReport rptreport;
                    bWarenbewegung = true;

                    auftrag.AktualisierungNotwendigZeitpunkt = AktualisierungNotwendigZeitpunkt.Gleich;
                    
                    // An invoice type above 0 builds a collective invoice. If the header already
                    // has an invoice number, every order header with that number is freshly loaded
                    // and included; otherwise only the current header is used.
                    if (bindableKopfzeile.Rechnungsart.Nummer > 0)
                    {
                        // SAMMELRECHNUNG, alle mit _AktuelleKopfzeile.Rechnungsnummer erstellen
                        // Kopfzeilen herausholen
                        ArrayList kopfzeilen = new ArrayList();
                        if (bindableKopfzeile.Rechnungsnummer > 0)
                        {
                            // Alle derselben Rechnungsnummer
                            KopfzeileViewList kfzList = _AuftragControl._FirmenDaten.KopfzeileViewList(Kopfzeilenart.Auftrag);
                            foreach(KopfzeileItemView kfz in kfzList)
                            {
                                if (kfz.Rechnungsnummer == bindableKopfzeile.Rechnungsnummer)
                                {
                                    AuftragKopfzeile auftragTemp = new AuftragKopfzeile(_AuftragControl._FirmenDaten, false);
                                    ((Kopfzeile)auftragTemp).Refresh(kfz, _AuftragControl._FirmenDaten.Konstanten);
                                    kopfzeilen.Add(auftragTemp);
                                }
                            }
                        
                        }
                        else
                        {
                            // Nur die eine
                            kopfzeilen.Add(_AuftragControl._AktuelleKopfzeile);
                        }


                        // Monatsrechnung für alle Kunden mit monatlicher Abrechnung
                        Guid abrechnungslaufID = System.Guid.Empty;
                        string msg=""; int nummerBereich = 0;
                        // Invoice type 1 creates a Sammelrechnung, any other positive type a
                        // Monatsrechnung; msg and nummerBereich are not used afterwards.
                        if(bindableKopfzeile.Rechnungsart.Nummer == 1)
                            abrechnungslaufID = AuftragKopfzeile.SammelrechnungErstellen(_AuftragControl._FirmenDaten, DateTimeRechnungsdatum.Value, kopfzeilen, bindableKopfzeile.Rechnungsart.Nummer, out msg, out nummerBereich);
                        else
                            abrechnungslaufID = AuftragKopfzeile.MonatsrechnungErstellen(_AuftragControl._FirmenDaten, DateTimeRechnungsdatum.Value, kopfzeilen, bindableKopfzeile.Rechnungsart.Nummer, out msg, out nummerBereich);
                        
                        // The header is reloaded after invoicing, and auftrag and
                        // bindableKopfzeile are reassigned so the finally block and the stock
                        // booking work on the refreshed data.
                        _AuftragControl._AktuelleKopfzeile.Refresh(bindableKopfzeile.Verwaltungsnummer, _AuftragControl._FirmenDaten.Konstanten);
                        auftrag = _AuftragControl._AktuelleKopfzeile as AuftragKopfzeile;
                        bindableKopfzeile = (KopfzeileItem) auftrag;

                        // This empty DataSet is replaced at once by the SammelBeleg result.
                        beleg = new DataSet("BELEG");
                        beleg = Kopfzeile.SammelBeleg(_AuftragControl._FirmenDaten.Database.ServerConnection, _AuftragControl._FirmenDaten.Tabellennamen, 
                            abrechnungslaufID, Belegart.Sammelrechnung);

                        rptreport = DAL.Auftrag.Reports.IXDANIA.Create(
                            _AuftragControl._FirmenDaten, 
                            beleg, 
                            Belegart.Sammelrechnung,
                            Drucker.Rechnungdrucker, _AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.ExceptionLogging),
                            YesNoFirmenLogo.Value);
                                // The copy count comes from the header, and the configuration's
                                // Original flag is passed on to Print.
                                BelegKonfigurationItemView konfiguration = _AuftragControl._FirmenDaten.Konfigurationen.Rechnung(((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Auftragsart);
                                Print(rptreport, ((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Anzahl_Rechnungen, konfiguration[BelegKonfigId.Original], isgegenschein);
                    }
                    else
                    {
                        // EINZELRECHNUNG
                        Guid abrechnungslaufID = auftrag.EinzelRechnungErstellen(DateTimeRechnungsdatum.Value);
                                              
                        // A single invoice reads its document by the run ID that
                        // EinzelRechnungErstellen returned.
                        beleg = Kopfzeile.Beleg(_AuftragControl._FirmenDaten.Database.ServerConnection, _AuftragControl._FirmenDaten.Tabellennamen, 
                            abrechnungslaufID, Belegart.Rechnung);

                        rptreport = DAL.Auftrag.Reports.IXDANIA.Create(
                            _AuftragControl._FirmenDaten, 
                            beleg, 
                            Belegart.Rechnung,
                            Drucker.Rechnungdrucker, _AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.ExceptionLogging),
                            YesNoFirmenLogo.Value);
                            BelegKonfigurationItemView konfiguration = _AuftragControl._FirmenDaten.Konfigurationen.Rechnung(((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Auftragsart);
                            Print(rptreport, ((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Anzahl_Rechnungen, konfiguration[BelegKonfigId.Original], isgegenschein);
                    }
                  	return;
				
				}
			}
			catch(Exception exc)
			{
				// Errors are shown to the user; the finally block still saves and switches masks.
				MessageBox.Show(exc.Message, exc.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			finally
			{
                // When no delivery note is pending, Sofortdruck is reset from the order-type
                // configuration and forced off for any invoice type other than 0.
                if (!bindableKopfzeile.LS_Drucken)
                {
                    _AuftragControl._AktuelleKopfzeile.KopfzeileItem.Sofortdruck = _AuftragControl._FirmenDaten.Konfigurationen.Sofortdruck(bindableKopfzeile.Auftragsart).Value;
                    if (_AuftragControl._AktuelleKopfzeile.KopfzeileItem.Rechnungsart.Nummer != 0)
                    {
                        _AuftragControl._AktuelleKopfzeile.KopfzeileItem.Sofortdruck = false;
                    }
                }
                // This second Update persists the final status, invoice data and print flags.
                _AuftragControl._AktuelleKopfzeile.Update();
				if(bWarenbewegung)
				{
                    // Booked with the possibly refreshed auftrag, using the configured
                    // delivery-note booking flag.
                    lbVerbuchen.AuftragVerbuchen(auftrag, bLagerabbuchen);
				}
				// Reached after every path through the try, so the user always returns to the
				// first mask.
				_AuftragControl.SwitchTo(AuftragMaske.Maske1);
			}
		}
		#endregion

       
		
		
		/// <summary>
		/// Priority: order confirmation, then delivery note, then invoice. For order type 5 with
		/// neither document chosen, the logo value is left unchanged.
		/// </summary>
		private void setYesNoFirmenLogo()
		{
			if(_AuftragControl == null ||
			    _AuftragControl.CurrentMaskeControl != this) return;
			if(_AuftragControl._AktuelleKopfzeile.Empty) return;
			KopfzeileItem toUpdate = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;

			
			if(YesNoAuftragsbestätigung.Value)
			{
				YesNoFirmenLogo.Value = _AuftragControl._FirmenDaten.Konfigurationen.Auftragsbestätigung(toUpdate.Auftragsart)[BelegKonfigId.MitFirmenKopf];
			}
			else if(YesNoLieferschein.Value)
			{
				YesNoFirmenLogo.Value = _AuftragControl._FirmenDaten.Konfigurationen.Lieferschein(toUpdate.Auftragsart)[BelegKonfigId.MitFirmenKopf];
			}
			else if(toUpdate.Auftragsart.Nummer != 5)
			{
				YesNoFirmenLogo.Value = _AuftragControl._FirmenDaten.Konfigurationen.Rechnung(toUpdate.Auftragsart)[BelegKonfigId.MitFirmenKopf];
			}


		}

		#endregion
		
		/// <summary>
		/// Applies the same VAT-rate rule as UpdateView when the user changes the discount kind,
		/// and also tells the user why the amount field disappeared.
		/// </summary>
		private void ComboBoxAuftragsrabattArt_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(_AuftragControl==null || _AuftragControl._AktuelleKopfzeile==null ||
			   _AuftragControl._AktuelleKopfzeile.Empty) return;
			// Bei unterschiedlichen USTSätzen darf der Auftragsrabatt nur in % angegeben werden
			if ( _AuftragControl._AktuelleKopfzeile.VerschiedeneUSTSätze() && 
			    ComboBoxAuftragsrabattArt.SelectedIndex == 0)
			{
				this.TextBoxAuftragsrabatt.Visible = false;
				LabelNoAbsolutRabatt.Visible = true;
				MessageBox.Show("Bei Positionen mit unterschiedlichen UST-Sätzen\ndarf der Auftragsrabatt nur in % angegeben werden.",
				                "Hinweis: Auftragsrabatt falsch",
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Information);
				
			}
			else
			{
				this.TextBoxAuftragsrabatt.Visible = true;
				LabelNoAbsolutRabatt.Visible = false;
			}
		}

		}

	}
