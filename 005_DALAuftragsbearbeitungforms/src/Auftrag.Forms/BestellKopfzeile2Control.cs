/*
 * Adapts the order-header mask for purchase orders. The layout relabels the date and value fields,
 * hides the controls for acknowledgements, delivery notes and invoice type, and moves the rest.
 * Saving commits the edits and may reset the status to "Bestellung erfasst". When Sofortdruck is
 * on, it stores the header, creates and prints the order document if it has not been printed yet,
 * and then returns to mask 1.
 */
#define DEBUG

using System;
using System.IO;
using System.Data;
using Microsoft.Win32;
using System.Drawing;
using Teslab.Controls;
using System.Windows.Forms;
using DAL.Stammdaten;

namespace DAL.Auftrag.Forms
{
	public class BestellKopfzeile2Control : Kopfzeile2Control
	{
		public BestellKopfzeile2Control()
		{
			InitializeComponent();
		}

 


		private void InitializeComponent()
		{
			panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelAuftragsbestätigung
			// 
			this.LabelAuftragsbestätigung.Location = new System.Drawing.Point(144, 448);
			this.LabelAuftragsbestätigung.Visible = false;
			// 
			// LabelAuftragswert
			// 
			this.LabelAuftragswert.Text = "Bestellwert (Netto)";
			// 
			// LabelLieferschein
			// 
			this.LabelLieferschein.Location = new System.Drawing.Point(144, 448);
			this.LabelLieferschein.Visible = false;
			// 
			// ZahlungsbedingungKunden
			// 
			this.ZahlungsbedingungKunden.Location = new System.Drawing.Point(406, 176);
			this.ZahlungsbedingungKunden.Size = new System.Drawing.Size(251, 17);
			// 
			// LabelKundenLieferbedingung
			// 
			this.LabelKundenLieferbedingung.Location = new System.Drawing.Point(8, 272);
			// 
			// LabelKundenZahlungsbedingung
			// 
			this.LabelKundenZahlungsbedingung.Location = new System.Drawing.Point(8, 176);
			// 
			// LabelKundenVersandart
			// 
			this.LabelKundenVersandart.Location = new System.Drawing.Point(8, 296);
			// 
			// LabelAuftragsbestätigungMitPreis
			// 
			this.LabelAuftragsbestätigungMitPreis.Location = new System.Drawing.Point(144, 448);
			this.LabelAuftragsbestätigungMitPreis.Visible = false;
			// 
			// LabelLieferscheinMitPreis
			// 
			this.LabelLieferscheinMitPreis.Location = new System.Drawing.Point(184, 448);
			this.LabelLieferscheinMitPreis.Visible = false;
			// 
			// YesNoAuftragsbestätigung
			// 
			this.YesNoAuftragsbestätigung.Location = new System.Drawing.Point(168, 440);
			this.YesNoAuftragsbestätigung.Visible = false;
			// 
			// YesNoLieferschein
			// 
			this.YesNoLieferschein.Location = new System.Drawing.Point(160, 448);
			this.YesNoLieferschein.Visible = false;
			// 
			// YesNoAuftragsbestätigungMitPreis
			// 
			this.YesNoAuftragsbestätigungMitPreis.Location = new System.Drawing.Point(160, 440);
			this.YesNoAuftragsbestätigungMitPreis.Visible = false;
			// 
			// YesNoLieferscheinMitPreis
			// 
			this.YesNoLieferscheinMitPreis.Location = new System.Drawing.Point(144, 440);
			this.YesNoLieferscheinMitPreis.Visible = false;
			// 
			// LabelAuftragsrabatt
			// 
			this.LabelAuftragsrabatt.Location = new System.Drawing.Point(8, 96);
			// 
			// LabelLieferscheinnummer
			// 
			this.LabelLieferscheinnummer.Location = new System.Drawing.Point(152, 448);
			this.LabelLieferscheinnummer.Visible = false;
			// 
			// LabelAuftragsdatum
			// 
			this.LabelAuftragsdatum.Location = new System.Drawing.Point(8, 128);
			this.LabelAuftragsdatum.Text = "Bestelldatum";
			// 
			// LabelLieferdatum
			// 
			this.LabelLieferdatum.Location = new System.Drawing.Point(8, 152);
			// 
			// LabelValutadatum
			// 
			this.LabelValutadatum.Location = new System.Drawing.Point(8, 224);
			// 
			// TextBoxKundenAnzahlAuftragsbestätigungen
			// 
			this.TextBoxKundenAnzahlAuftragsbestätigungen.Location = new System.Drawing.Point(224, 448);
			this.TextBoxKundenAnzahlAuftragsbestätigungen.Visible = false;
			// 
			// LabelKundenRechnungsart
			// 
			this.LabelKundenRechnungsart.Location = new System.Drawing.Point(16, 440);
			this.LabelKundenRechnungsart.Visible = false;
			// 
			// LabelAnzahlAusdrucke
			// 
			this.LabelAnzahlAusdrucke.Location = new System.Drawing.Point(8, 320);
			this.LabelAnzahlAusdrucke.Text = "Anzahl Ausdrucke";
			// 
			// TextBoxKundenAnzahlRechnungen
			// 
			this.TextBoxKundenAnzahlRechnungen.Location = new System.Drawing.Point(160, 320);
			// 
			// TextBoxKundenAnzahlLieferscheine
			// 
			this.TextBoxKundenAnzahlLieferscheine.Location = new System.Drawing.Point(200, 456);
			this.TextBoxKundenAnzahlLieferscheine.Visible = false;
			// 
			// YesNoSofortdruck
			// 
			this.YesNoSofortdruck.Location = new System.Drawing.Point(160, 360);
			this.YesNoSofortdruck.Size = new System.Drawing.Size(240, 24);
			// 
			// LabelSofortdruck
			// 
			this.LabelSofortdruck.Location = new System.Drawing.Point(8, 360);
			// 
			// DateTimeLieferdatum
			// 
			this.DateTimeLieferdatum.Location = new System.Drawing.Point(160, 152);
			this.DateTimeLieferdatum.Size = new System.Drawing.Size(297, 20);
			this.DateTimeLieferdatum.Value = new System.DateTime(2003, 1, 22, 15, 21, 17, 838);
			// 
			// DateTimeValutadatum
			// 
			this.DateTimeValutadatum.Location = new System.Drawing.Point(160, 248);
			this.DateTimeValutadatum.Value = new System.DateTime(2003, 1, 22, 15, 21, 17, 878);
			// 
			// DateTimeAuftragsdatum
			// 
			this.DateTimeAuftragsdatum.Location = new System.Drawing.Point(160, 128);
			this.DateTimeAuftragsdatum.Value = new System.DateTime(2003, 1, 22, 15, 21, 17, 888);
			// 
			// TextBoxAuftragsrabatt
			// 
			this.TextBoxAuftragsrabatt.Location = new System.Drawing.Point(160, 96);
			// 
			// TextBoxLieferscheinnummer
			// 
			this.TextBoxLieferscheinnummer.Location = new System.Drawing.Point(104, 448);
			this.TextBoxLieferscheinnummer.Visible = false;
			// 
			// ComboBoxVersandart
			// 
			this.ComboBoxVersandart.Location = new System.Drawing.Point(160, 296);
			// 
			// ComboBoxLieferbedingung
			// 
			this.ComboBoxLieferbedingung.Location = new System.Drawing.Point(160, 272);
			// 
			// ComboBoxZahlungsbedingung
			// 
			this.ComboBoxZahlungsbedingung.Location = new System.Drawing.Point(160, 176);
			// 
			// ComboBoxRechnungsart
			// 
			this.ComboBoxRechnungsart.ItemHeight = 13;
			this.ComboBoxRechnungsart.Location = new System.Drawing.Point(168, 440);
			this.ComboBoxRechnungsart.Visible = false;
			// 
			// panel1
			// 
			this.panel1.Size = new System.Drawing.Size(660, 488);
			// 
			// LabelKeineSammelrechnung
			// 
			this.LabelKeineSammelrechnung.Location = new System.Drawing.Point(128, 440);
			// 
			// YesNoValutadatum
			// 
			this.YesNoValutadatum.Location = new System.Drawing.Point(160, 224);
			this.YesNoValutadatum.Size = new System.Drawing.Size(240, 24);
			// 
			// LabelAngebotsdatum
			// 
			this.LabelAngebotsdatum.Location = new System.Drawing.Point(128, 432);
			this.LabelAngebotsdatum.Visible = false;
			// 
			// DateTimeAngebotsdatum
			// 
			this.DateTimeAngebotsdatum.Location = new System.Drawing.Point(104, 440);
			this.DateTimeAngebotsdatum.Value = new System.DateTime(2003, 1, 22, 15, 21, 17, 969);
			this.DateTimeAngebotsdatum.Visible = false;
			// 
			// ComboBoxUSTBefreiungstext
			// 
			this.ComboBoxUSTBefreiungstext.Location = new System.Drawing.Point(160, 440);
			// 
			// LabelUSTBefreiungstext
			// 
			this.LabelUSTBefreiungstext.Location = new System.Drawing.Point(8, 440);
			// 
			// LabelWarnInvalidUID
			// 
			this.LabelWarnInvalidUID.ForeColor = System.Drawing.Color.Red;
			this.LabelWarnInvalidUID.Location = new System.Drawing.Point(128, 440);
			// 
			// ComboBoxAuftragsrabattArt
			// 
			this.ComboBoxAuftragsrabattArt.Location = new System.Drawing.Point(352, 440);
			this.ComboBoxAuftragsrabattArt.Visible = false;
			// 
			// LabelLager
			// 
			this.LabelLager.Location = new System.Drawing.Point(8, 459);
			this.LabelLager.Visible = false;
			// 
			// ComboBoxLager
			// 
			this.ComboBoxLager.Location = new System.Drawing.Point(200, 455);
			this.ComboBoxLager.Visible = false;
			// 
			// LabelBankverbindungstext
			// 
			this.LabelBankverbindungstext.Location = new System.Drawing.Point(248, 467);
			this.LabelBankverbindungstext.Visible = false;
			// 
			// ComboBoxBankverbindungstext
			// 
			this.ComboBoxBankverbindungstext.Location = new System.Drawing.Point(270, 456);
			this.ComboBoxBankverbindungstext.Visible = false;
			// 
			// LabelVertreterAndrucken
			// 
			this.LabelVertreterAndrucken.Location = new System.Drawing.Point(286, 446);
			this.LabelVertreterAndrucken.Visible = false;
			// 
			// YesNoVertreterAndrucken
			// 
			this.YesNoVertreterAndrucken.Location = new System.Drawing.Point(264, 453);
			this.YesNoVertreterAndrucken.Visible = false;
			// 
			// LabelANSummeandrucken
			// 
			this.LabelANSummeandrucken.Location = new System.Drawing.Point(277, 200);
			// 
			// LabelANPreisAndrucken
			// 
			this.LabelANPreisAndrucken.Location = new System.Drawing.Point(277, 224);
			// 
			// YesNoANSummeandrucken
			// 
			this.YesNoANSummeandrucken.Location = new System.Drawing.Point(366, 224);
			// 
			// YesNoANPreisandrucken
			// 
			this.YesNoANPreisandrucken.Location = new System.Drawing.Point(366, 200);
			// 
			// LabelREInfo
			// 
			this.LabelREInfo.Visible = false;
			// 
			// BestellKopfzeile2Control
			// 
			this.Name = "BestellKopfzeile2Control";
			this.Size = new System.Drawing.Size(660, 488);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
 


		#region Control-bezogene Steuerelemente
		protected override void Save_Click(object sender, System.EventArgs e)
		{
			// Edits are committed before the bindings are cleared so the entered values reach the
			// header.
			EndCurrentEdit();
			ClearDataBindings();

			BestellKopfzeile aktuelleKopfzeile = _AuftragControl._AktuelleKopfzeile as BestellKopfzeile;
			// This return happens before the try block, so no save and no mask switch take place.
			if (aktuelleKopfzeile == null)
				return;
			bool fehlgeschlagen = false;

			try
			{

				KopfzeileItem kopfzeile = (KopfzeileItem) aktuelleKopfzeile;
				FirmenStammdaten fs = (FirmenStammdaten) _AuftragControl._FirmenDaten;
				DAL.Konstante.KonstanteItemView neuerStatus = fs.Programmsteuerkonstanten.Bestellung_erfasst;
				// Only headers that already exist and have a status above "erfasst" are set back
				// to it; new headers keep their status.
				if (kopfzeile.Status.Nummer > neuerStatus.Nummer && aktuelleKopfzeile.ItemState != DAL.Common.DALItemState.New)
					kopfzeile.Status = neuerStatus;

				// This return still runs the finally block, which saves the header and switches to
				// mask 1.
				if (!YesNoSofortdruck.Value)
					return;

				_AuftragControl._AktuelleKopfzeile.Update();
				Programmsteuerkonstanten konstanten = fs.Programmsteuerkonstanten;
				// The document is printed only while the status is below Bestellung_gedruckt.
				if (kopfzeile.Status.Nummer < konstanten.Bestellung_gedruckt.Nummer)
				{
					// Bestellung wird gedruckt
					Guid bestellungGUID = aktuelleKopfzeile.BestellungErstellen();
					DataSet beleg = Kopfzeile.Beleg(fs.Database.ServerConnection, fs.Tabellennamen, bestellungGUID, DAL.Konfiguration.Belegart.Bestellung);
					DAL.Common.Reports.MLReport mlReport = DAL.Auftrag.Reports.IXDANIA.Create(_AuftragControl._FirmenDaten, (DataSet) beleg, DAL.Konfiguration.Belegart.Bestellung, DAL.Common.Reports.Drucker.Bestellungdrucker, fs.Projektschalter(DAL.Konstante.ProjektschalterID.AnhangStandard), YesNoFirmenLogo.Value);
					Print(mlReport, 1, true);
				}


			}
			catch(Exception ex)
			{
				fehlgeschlagen = true;
				MessageBox.Show(ex.Message, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			finally
			{
				// After an exception the header is not saved again, but the mask still switches.
				if (!fehlgeschlagen)
					aktuelleKopfzeile.Update();
				_AuftragControl.SwitchTo(AuftragMaske.Maske1);
			}
		}


		#endregion Control-bezogene Steuerelemente
	}
}
