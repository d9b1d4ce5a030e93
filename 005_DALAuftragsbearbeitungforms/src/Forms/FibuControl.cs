/*
 * Shows the financial-accounting export settings read from the company constants and runs the
 * export when asked. SetupControl reads the version, booking year, client text and data path from
 * the constants, fills the labels and returns the booking year. It runs when the control is
 * created and again each time the control is entered, and both callers then move the end-date
 * picker into that year. btnStarten_Click resets FibuKZ on the address table, then uses a Fibu
 * object to create bookings and personal accounts and, for RZL or BMD, converts them. The version
 * label is shared state: SetupControl writes it and the click handler branches on its text.
 */
using System;
using System.Windows.Forms;
using DAL;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Stammdaten;
using DAL.Firmendaten;
using DAL.Auftrag;
using Teslab.BlinkLabel;
using DAL.Konstante;

namespace DAL.Auftrag.Forms
{
	public class FibuControl : DAL.Common.Forms.ControlBaseFirmenDaten
	{
		/// <summary>
		/// Blinking notice that is shown only while an export is running.
		/// </summary>
		private Teslab.BlinkLabel.BlinkLabel blblData;
		private System.Windows.Forms.Label lblUB;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblDatenpfad;
		private System.Windows.Forms.Label lblBuchungsjahr;
		private System.Windows.Forms.Label lblMandant;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.DateTimePicker DateTimePickerBisDatum;
		private System.Windows.Forms.CheckBox chkResetInvoices;
		private System.Windows.Forms.CheckBox chkResetCustomer;
		private System.Windows.Forms.CheckBox chkInvoiceMarch;
		private System.Windows.Forms.Button btnStarten;
		private System.Windows.Forms.Label label6;
		/// <summary>
		/// Holds the normalized version (RZL, BMD or ORLANDO); btnStarten_Click decides which
		/// export steps to run from this text.
		/// </summary>
		private System.Windows.Forms.Label lblVersion;
		/// <summary>
		/// Made visible only for RZL or BMD; when checked, the bookings are not created and only
		/// the last export file is converted.
		/// </summary>
		private System.Windows.Forms.CheckBox chkNurKonvertieren;
        private Label label5;

		#region "Standard-Methoden"

		protected override void OnCreateControl()
		{
			base.OnCreateControl ();
			// Stops here in the designer, because SetupControl needs real company data.
			if (this.DesignMode) return;

			int JahrVon = 0;
			JahrVon = SetupControl();
			
			// A past booking year puts the picker on 31 December of that year. The current year,
			// or a later one, puts it on today.
			if (JahrVon < System.DateTime.Now.Year) 
			{
				DateTimePickerBisDatum.Value = new DateTime(JahrVon,12,31);
			} 
			else 
			{
				DateTimePickerBisDatum.Value = System.DateTime.Now;
			} 
		}
		/// <summary>
		/// Overrides the base hook with an empty body, so nothing is loaded here.
		/// </summary>
		public override void InitViewLists()
		{	
		}
		#endregion

		#region Vom Designer erstellter Code
		private void InitializeComponent()
		{
            this.btnStarten = new System.Windows.Forms.Button();
            this.blblData = new Teslab.BlinkLabel.BlinkLabel();
            this.lblUB = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblDatenpfad = new System.Windows.Forms.Label();
            this.lblBuchungsjahr = new System.Windows.Forms.Label();
            this.lblMandant = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.DateTimePickerBisDatum = new System.Windows.Forms.DateTimePicker();
            this.chkResetInvoices = new System.Windows.Forms.CheckBox();
            this.chkResetCustomer = new System.Windows.Forms.CheckBox();
            this.chkInvoiceMarch = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.chkNurKonvertieren = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnStarten
            // 
            this.btnStarten.Location = new System.Drawing.Point(438, 182);
            this.btnStarten.Name = "btnStarten";
            this.btnStarten.Size = new System.Drawing.Size(72, 24);
            this.btnStarten.TabIndex = 0;
            this.btnStarten.Text = "Starten";
            this.btnStarten.Click += new System.EventHandler(this.btnStarten_Click);
            // 
            // blblData
            // 
            this.blblData.Blinken = true;
            this.blblData.BlinkFarbe = System.Drawing.Color.Red;
            this.blblData.ForeColor = System.Drawing.SystemColors.Control;
            this.blblData.Location = new System.Drawing.Point(224, 16);
            this.blblData.Name = "blblData";
            this.blblData.Size = new System.Drawing.Size(216, 23);
            this.blblData.TabIndex = 1;
            this.blblData.Text = "Daten werden verarbeitet!";
            this.blblData.Visible = false;
            // 
            // lblUB
            // 
            this.lblUB.Location = new System.Drawing.Point(14, 16);
            this.lblUB.Name = "lblUB";
            this.lblUB.Size = new System.Drawing.Size(200, 24);
            this.lblUB.TabIndex = 2;
            this.lblUB.Text = "Daten laut Eintrag in Konstantendatei";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(14, 68);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 24);
            this.label1.TabIndex = 3;
            this.label1.Text = "Mandant:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(14, 96);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 24);
            this.label2.TabIndex = 4;
            this.label2.Text = "Buchungsjahr:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(14, 124);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(144, 24);
            this.label3.TabIndex = 5;
            this.label3.Text = "Datenpfad für FIBU-Export:";
            // 
            // lblDatenpfad
            // 
            this.lblDatenpfad.Location = new System.Drawing.Point(158, 124);
            this.lblDatenpfad.Name = "lblDatenpfad";
            this.lblDatenpfad.Size = new System.Drawing.Size(272, 24);
            this.lblDatenpfad.TabIndex = 6;
            this.lblDatenpfad.Text = "keine Angabe";
            // 
            // lblBuchungsjahr
            // 
            this.lblBuchungsjahr.Location = new System.Drawing.Point(158, 96);
            this.lblBuchungsjahr.Name = "lblBuchungsjahr";
            this.lblBuchungsjahr.Size = new System.Drawing.Size(272, 24);
            this.lblBuchungsjahr.TabIndex = 7;
            this.lblBuchungsjahr.Text = "keine Angabe";
            // 
            // lblMandant
            // 
            this.lblMandant.Location = new System.Drawing.Point(158, 68);
            this.lblMandant.Name = "lblMandant";
            this.lblMandant.Size = new System.Drawing.Size(272, 24);
            this.lblMandant.TabIndex = 8;
            this.lblMandant.Text = "keine Angabe";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(14, 148);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(144, 24);
            this.label4.TabIndex = 9;
            this.label4.Text = "Rechnungsdatum bis:";
            // 
            // DateTimePickerBisDatum
            // 
            this.DateTimePickerBisDatum.Location = new System.Drawing.Point(158, 148);
            this.DateTimePickerBisDatum.Name = "DateTimePickerBisDatum";
            this.DateTimePickerBisDatum.Size = new System.Drawing.Size(192, 20);
            this.DateTimePickerBisDatum.TabIndex = 10;
            // 
            // chkResetInvoices
            // 
            this.chkResetInvoices.Location = new System.Drawing.Point(14, 267);
            this.chkResetInvoices.Name = "chkResetInvoices";
            this.chkResetInvoices.Size = new System.Drawing.Size(264, 16);
            this.chkResetInvoices.TabIndex = 11;
            this.chkResetInvoices.Text = "Rechnungen zurücksetzen";
            this.chkResetInvoices.Visible = false;
            // 
            // chkResetCustomer
            // 
            this.chkResetCustomer.Location = new System.Drawing.Point(14, 291);
            this.chkResetCustomer.Name = "chkResetCustomer";
            this.chkResetCustomer.Size = new System.Drawing.Size(264, 16);
            this.chkResetCustomer.TabIndex = 12;
            this.chkResetCustomer.Text = "Kunden zurücksetzen";
            this.chkResetCustomer.Visible = false;
            // 
            // chkInvoiceMarch
            // 
            this.chkInvoiceMarch.Location = new System.Drawing.Point(14, 315);
            this.chkInvoiceMarch.Name = "chkInvoiceMarch";
            this.chkInvoiceMarch.Size = new System.Drawing.Size(264, 16);
            this.chkInvoiceMarch.TabIndex = 13;
            this.chkInvoiceMarch.Text = "Rechnungen März 2007 zurücksetzen";
            this.chkInvoiceMarch.Visible = false;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(14, 243);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(288, 24);
            this.label5.TabIndex = 14;
            this.label5.Text = "Block mit Auswahl vor Auslieferung entfernen!!";
            this.label5.Visible = false;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(14, 40);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(112, 24);
            this.label6.TabIndex = 15;
            this.label6.Text = "Version:";
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(158, 40);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(272, 24);
            this.lblVersion.TabIndex = 16;
            this.lblVersion.Text = "keine Angabe";
            // 
            // chkNurKonvertieren
            // 
            this.chkNurKonvertieren.Location = new System.Drawing.Point(17, 187);
            this.chkNurKonvertieren.Name = "chkNurKonvertieren";
            this.chkNurKonvertieren.Size = new System.Drawing.Size(264, 16);
            this.chkNurKonvertieren.TabIndex = 17;
            this.chkNurKonvertieren.Text = "Nur bestehende Datei konvertieren";
            this.chkNurKonvertieren.Visible = false;
            // 
            // FibuControl
            // 
            this.Controls.Add(this.chkNurKonvertieren);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.chkInvoiceMarch);
            this.Controls.Add(this.chkResetCustomer);
            this.Controls.Add(this.chkResetInvoices);
            this.Controls.Add(this.DateTimePickerBisDatum);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lblMandant);
            this.Controls.Add(this.lblBuchungsjahr);
            this.Controls.Add(this.lblDatenpfad);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblUB);
            this.Controls.Add(this.blblData);
            this.Controls.Add(this.btnStarten);
            this.HeaderText = "FIBU Schnittstelle";
            this.Name = "FibuControl";
            this.Size = new System.Drawing.Size(592, 352);
            this.Enter += new System.EventHandler(FibuControl_Enter);
            this.ResumeLayout(false);

		}
		#endregion
		
		#region "Konstrukturen/Methoden"
		public FibuControl(FirmenDaten fd)
			: base(fd)
		{
			//Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();


			DAL.Konstante.KonstanteItemView kiv = ((DAL.Stammdaten.FirmenStammdaten)this._FirmenDaten).Programmsteuerkonstanten.Rechnung_gedruckt;
		}

		private void btnStarten_Click(object sender, System.EventArgs e)
		{
			// $ADRESSEN$ is a placeholder that ReplaceTablenames swaps for the real table name.
			// This runs before the try block, so it runs in convert-only mode too, and its
			// exceptions are not caught below.
			string Sql = "UPDATE $ADRESSEN$ SET FibuKZ=0";

			Sql = ((DAL.Stammdaten.FirmenStammdaten)this._FirmenDaten).Tabellennamen.ReplaceTablenames(Sql);

			((DAL.Stammdaten.FirmenStammdaten)this._FirmenDaten).Database.ServerConnection.ExecuteSQLQuery(Sql);

			DateTime BisDatum = DateTimePickerBisDatum.Value;
			// Moves the end to the last second of the chosen day, so that day's invoices are
			// included. For example, a picked time of 10:15 becomes 23:59:59 on the same day.
			BisDatum  = new DateTime(BisDatum.Year, BisDatum.Month, BisDatum.Day, 23, 59, 59);

			blblData.Visible = true;
			btnStarten.Enabled = false;

			// Lets the form repaint, so the notice and the disabled button appear before the long
			// work starts.
			Application.DoEvents();

			try
			{
				//
				// Fibu-Buchungen erstellen
				//
				Fibu Fibu = new Fibu(_FirmenDaten);
				int BuchungenAnzahl = 0;

                if (!chkNurKonvertieren.Checked)
                {
                    BuchungenAnzahl = Fibu.BuchungenErstellen(BisDatum, false);
                    Application.DoEvents();

                    // The second argument is true only for ORLANDO, because SetupControl maps
                    // every other version to ORLANDO.
                    Fibu.Personenkonten_erstellen(false, lblVersion.Text != "RZL" && lblVersion.Text != "BMD");
                    Application.DoEvents();
                }

                if (lblVersion.Text == "RZL")
                {
                    // For RZL, the count from the conversion replaces the count from
                    // BuchungenErstellen, so the message box reports the converted lines.
                    BuchungenAnzahl = Fibu.ConvertRZLFibuBuchungen();
                    Application.DoEvents();

                    Fibu.ConvertRZLFibuPersonenkonten();
                    Application.DoEvents();
                }

                if (lblVersion.Text == "BMD")
                {
                    BuchungenAnzahl = Fibu.ConvertBMDFibuBuchungen();
                    Application.DoEvents();

                    Fibu.ConvertBMDFibuPersonenkonten();
                    Application.DoEvents();
                }

				MessageBox.Show(
					"Es wurden " + Convert.ToString(BuchungenAnzahl) + " Buchungszeilen erstellt",
					"Buchungen erstellt",
					MessageBoxButtons.OK,
					MessageBoxIcon.Exclamation);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Fehler bei der Erstellung der Schnittstelle:\n\n" + ex.Message, "Fehler");
			}
			finally
			{
				// Runs on success and on failure, so the button is usable again and the notice is
				// hidden.
				btnStarten.Enabled = true;
				blblData.Blinken = false;
				blblData.Visible = false;
			}

			return;
		}	
		
		private int SetupControl()
		{
            KonstanteViewList KVL = null;
			string ErrorMessage = "";
			string Buchungsjahr = "";
			int JahrVon = DateTime.Now.Year;
			string Datenpfad = "";
			string Version = "";

            // An empty list keeps Version empty, which the next check turns into ORLANDO.
            KVL = ((DAL.Stammdaten.FirmenStammdaten)this._FirmenDaten).Konstanten[KonstanteKennung.konst_REPORT_17];
			if (KVL.Count > 0)
				Version = KVL[0].Wert.Trim().ToUpper();

			if (Version != "RZL" && Version != "BMD")
				Version = "ORLANDO";

            KVL = ((DAL.Stammdaten.FirmenStammdaten)this._FirmenDaten).Konstanten[KonstanteKennung.konst_REPORT_19];
			if (KVL.Count > 0)
				ErrorMessage = KVL[0].Wert;

            KVL = ((DAL.Stammdaten.FirmenStammdaten)this._FirmenDaten).Konstanten[KonstanteKennung.konst_REPORT_18];
			if (KVL.Count > 0)
				Buchungsjahr = KVL[0].Wert.Trim();

            KVL = ((DAL.Stammdaten.FirmenStammdaten)this._FirmenDaten).Konstanten[KonstanteKennung.konst_REPORT_20];
            // Takes the entry with Nummer 1 as the data path; if several match, the last one wins.
            foreach (KonstanteItemView kiv in KVL)
			{
				if (kiv.Nummer == 1)
				{
					Datenpfad = kiv.Wert;
				}
			}

			// For RZL or BMD, an entry with Nummer 2 overrides the path; if there is none, the
			// Nummer 1 path stays.
			if (Version != "ORLANDO")
			{
				foreach (KonstanteItemView kiv in KVL)
				{
					if (kiv.Nummer == 2)
					{
						Datenpfad = kiv.Wert;
					}
				}
			}

			// Nur konvertieren anzeigen
			chkNurKonvertieren.Checked = false;
			switch (Version)
			{
				case "RZL" :
					chkNurKonvertieren.Visible = true;
					chkNurKonvertieren.Text = "Nur letzte Exportdatei nach RZL konvertieren";
					break;
				case "BMD" :
					chkNurKonvertieren.Visible = true;
					chkNurKonvertieren.Text = "Nur letzte Exportdatei nach BMD konvertieren";
					break;
				default :
					chkNurKonvertieren.Visible = false;
					break;
			}

			lblBuchungsjahr.Text = Buchungsjahr;
			lblMandant.Text      = ErrorMessage;
			lblDatenpfad.Text    = Datenpfad;
			lblVersion.Text      = Version;

			// A non-empty year must be numeric, or Convert.ToInt32 throws. An empty year keeps the
			// current year.
			if (Buchungsjahr != "")
				JahrVon = Convert.ToInt32(Buchungsjahr);

			return JahrVon;

		}
		#endregion

		private void FibuControl_Enter(object sender, EventArgs e)
		{
			int JahrVon = SetupControl();

			// Runs again on every entry, so changes to the constants show up. The picker is moved
			// only when its year differs from the booking year.
			if (DateTimePickerBisDatum.Value.Year != JahrVon)
			{
				if (JahrVon == DateTime.Now.Year)
				{
					this.DateTimePickerBisDatum.Value = System.DateTime.Now;
				}
				else
				{
					int Monat = DateTimePickerBisDatum.Value.Month;
					// Keeps the month and clamps the day to the length of that month in the target
					// year. For example, 29 February moved to a non-leap year becomes 28 February.
					int Tag = Math.Min(DateTimePickerBisDatum.Value.Day, DateTime.DaysInMonth(JahrVon, Monat));
					this.DateTimePickerBisDatum.Value = new System.DateTime(JahrVon, Monat, Tag);
				}
			}
		}




	}
}
