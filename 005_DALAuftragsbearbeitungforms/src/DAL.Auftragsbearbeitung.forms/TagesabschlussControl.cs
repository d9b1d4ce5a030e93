/*
 * Runs the daily closing for orders when the menu item bound to F6 is chosen. The first pass loads
 * all order headers and keeps those whose status text matches the invoice-journal constant, whose
 * invoice date falls on or before the chosen day, and whose invoice number is not zero. The second
 * pass archives each kept order and books its stock movements. It then subtracts delivered from
 * backlog quantities and drops finished positions. Last, it either deletes the order or resets it
 * as a newly entered order with a fresh id. A progress bar and labels show each pass, and any
 * exception ends the run with an error text.
 */
using System;
using System.Collections;
using DAL.Auftrag.Forms;
using DAL.Firmendaten;
using DAL.Stammdaten;
using DAL.Kontakt;
using DAL.Konstante;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// Zusammenfassende Description for TagesabschlussControl.
	/// </summary>
	public class TagesabschlussControl : DAL.Common.Forms.ControlBaseFirmenDaten
	{
		private System.Windows.Forms.CheckBox CheckBoxFIBU;
		private System.Windows.Forms.DateTimePicker DateTimePickerBisDatum;
		private System.Windows.Forms.Label LabelBisDatum;
		private System.Windows.Forms.CheckBox CheckBoxLAger;
		private System.Windows.Forms.CheckBox CheckBoxStatistik;
		protected Galtaza.BlinkLabel.BlinkLabel LabelWarn;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label LabelVerarbeiteteAufträge;
		private System.Windows.Forms.ProgressBar ProgressBar;
		private System.Windows.Forms.Label Label2;
		private Galtaza.AutoScalePanel.AutoScalePanel Panel;
		/// <summary>
		/// Konstruktor ohne Parameter. Wird vom Windows-Forms-Designer benötigt.
		/// </summary>
		public TagesabschlussControl() : base((FirmenDaten)null)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        /// <summary>
        /// Konstruktor
		/// </summary>
		public TagesabschlussControl(FirmenDaten fd) : base(fd)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Only this constructor adds the menu command; the parameterless designer constructor
			// passes null company data and adds none.
			AddMenuItem("Tagesabschluss", new EventHandler(Tagesabschluss), System.Windows.Forms.Shortcut.F6);
		}

		/// <summary>
		/// Diese Methode dient zur Initialisierung der benötigten Objekte.
		/// </summary>
		public override void InitViewLists()
		{
			// At design time there is no company data, so nothing is initialised.
			if(DesignMode) return;
            DateTimePickerBisDatum.Value = DateTime.Today;
		}

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.Panel = new Galtaza.AutoScalePanel.AutoScalePanel();
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.LabelWarn = new Galtaza.BlinkLabel.BlinkLabel();
            this.CheckBoxFIBU = new System.Windows.Forms.CheckBox();
            this.DateTimePickerBisDatum = new System.Windows.Forms.DateTimePicker();
            this.LabelBisDatum = new System.Windows.Forms.Label();
            this.CheckBoxLAger = new System.Windows.Forms.CheckBox();
            this.CheckBoxStatistik = new System.Windows.Forms.CheckBox();
            this.LabelVerarbeiteteAufträge = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Controls.Add(this.ProgressBar);
            this.Panel.Controls.Add(this.label1);
            this.Panel.Controls.Add(this.LabelWarn);
            this.Panel.Controls.Add(this.CheckBoxFIBU);
            this.Panel.Controls.Add(this.DateTimePickerBisDatum);
            this.Panel.Controls.Add(this.LabelBisDatum);
            this.Panel.Controls.Add(this.CheckBoxLAger);
            this.Panel.Controls.Add(this.CheckBoxStatistik);
            this.Panel.Controls.Add(this.LabelVerarbeiteteAufträge);
            this.Panel.Controls.Add(this.Label2);
            this.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel.Location = new System.Drawing.Point(0, 0);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(488, 344);
            this.Panel.TabIndex = 0;
            // 
            // ProgressBar
            // 
            this.ProgressBar.Location = new System.Drawing.Point(192, 152);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(296, 23);
            this.ProgressBar.TabIndex = 110;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 248);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(456, 88);
            this.label1.TabIndex = 109;
            this.label1.Text = "Aufträge werden archiviert und bei vorhandenen Rückstandsmengen zurückgestellt.";
            // 
            // LabelWarn
            // 
            this.LabelWarn.Blinken = true;
            this.LabelWarn.BlinkFarbe = System.Drawing.Color.Red;
            this.LabelWarn.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelWarn.ForeColor = System.Drawing.Color.Red;
            this.LabelWarn.Location = new System.Drawing.Point(16, 224);
            this.LabelWarn.Name = "LabelWarn";
            this.LabelWarn.Size = new System.Drawing.Size(144, 24);
            this.LabelWarn.TabIndex = 108;
            this.LabelWarn.Text = "Achtung:";
            // 
            // CheckBoxFIBU
            // 
            this.CheckBoxFIBU.Enabled = false;
            this.CheckBoxFIBU.Location = new System.Drawing.Point(192, 56);
            this.CheckBoxFIBU.Name = "CheckBoxFIBU";
            this.CheckBoxFIBU.Size = new System.Drawing.Size(208, 24);
            this.CheckBoxFIBU.TabIndex = 10;
            this.CheckBoxFIBU.Text = "Schnittstelle FIBU";
            // 
            // DateTimePickerBisDatum
            // 
            this.DateTimePickerBisDatum.Location = new System.Drawing.Point(192, 16);
            this.DateTimePickerBisDatum.Name = "DateTimePickerBisDatum";
            this.DateTimePickerBisDatum.Size = new System.Drawing.Size(184, 20);
            this.DateTimePickerBisDatum.TabIndex = 8;
            // 
            // LabelBisDatum
            // 
            this.LabelBisDatum.Location = new System.Drawing.Point(8, 16);
            this.LabelBisDatum.Name = "LabelBisDatum";
            this.LabelBisDatum.Size = new System.Drawing.Size(184, 23);
            this.LabelBisDatum.TabIndex = 0;
            this.LabelBisDatum.Text = "Tagesabschluss bis";
            // 
            // CheckBoxLAger
            // 
            this.CheckBoxLAger.Enabled = false;
            this.CheckBoxLAger.Location = new System.Drawing.Point(192, 80);
            this.CheckBoxLAger.Name = "CheckBoxLAger";
            this.CheckBoxLAger.Size = new System.Drawing.Size(208, 24);
            this.CheckBoxLAger.TabIndex = 11;
            this.CheckBoxLAger.Text = "Schnittstelle Lager";
            // 
            // CheckBoxStatistik
            // 
            this.CheckBoxStatistik.Enabled = false;
            this.CheckBoxStatistik.Location = new System.Drawing.Point(192, 104);
            this.CheckBoxStatistik.Name = "CheckBoxStatistik";
            this.CheckBoxStatistik.Size = new System.Drawing.Size(208, 24);
            this.CheckBoxStatistik.TabIndex = 12;
            this.CheckBoxStatistik.Text = "Schnittstelle Statistik";
            // 
            // LabelVerarbeiteteAufträge
            // 
            this.LabelVerarbeiteteAufträge.Location = new System.Drawing.Point(192, 184);
            this.LabelVerarbeiteteAufträge.Name = "LabelVerarbeiteteAufträge";
            this.LabelVerarbeiteteAufträge.Size = new System.Drawing.Size(296, 23);
            this.LabelVerarbeiteteAufträge.TabIndex = 0;
            this.LabelVerarbeiteteAufträge.Text = "0";
            // 
            // Label2
            // 
            this.Label2.Location = new System.Drawing.Point(8, 152);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(184, 23);
            this.Label2.TabIndex = 0;
            this.Label2.Text = "Eingelesene Aufträge:";
            // 
            // TagesabschlussControl
            // 
            this.Controls.Add(this.Panel);
            this.HeaderText = "Tagesabschluss";
            this.Name = "TagesabschlussControl";
            this.Size = new System.Drawing.Size(488, 344);
            this.Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		public void Tagesabschluss(object sender, System.EventArgs e)
		{
			try

			{
				// Zuerst müssen alle Aufträge ausgefiltert werden...
				ArrayList kzv = new ArrayList();
				// Orders are matched by comparing their status text with this constant's
				// Bezeichnung.
				KonstanteItemView rechnungsjournalsatz_erstellt = ((FirmenStammdaten)_FirmenDaten).Programmsteuerkonstanten.RechnungsJournalsatz_erstellt;
				KopfzeileViewList kz = _FirmenDaten.AuftragViewList(KontaktItemView.AlleAdressen, false);
				// One booking object is created and reused for every order in the second pass.
				DAL.Lagerbuchhaltung.LagerbewegungVerbuchen lagerbewegungVerbuchen = 
					new DAL.Lagerbuchhaltung.LagerbewegungVerbuchen(((FirmenStammdaten) _FirmenDaten));

				Label2.Text = "Eingelesene Aufträge:";
				ProgressBar.Minimum = 0;
				ProgressBar.Value = 0;
				ProgressBar.Maximum = kz.Count;
				DateTime bisDatum = DateTimePickerBisDatum.Value.Date;
                // Example: picking 5 March gives 5 March 23:59:59. An invoice dated 5 March
                // (compared at midnight) is kept, and one dated 6 March is skipped.
                bisDatum = new DateTime(bisDatum.Year, bisDatum.Month, bisDatum.Day, 23, 59, 59);
				foreach (KopfzeileItemView kv in kz)
				{
					// Maximum equals the item count and Value rises once per item, so it ends
					// exactly at Maximum; Refresh repaints while the loop blocks the UI thread.
					ProgressBar.Value++;
					ProgressBar.Refresh();
					AuftragKopfzeile ak = new AuftragKopfzeile(((FirmenStammdaten) _FirmenDaten), false);
					ak.Refresh(kv, ((FirmenStammdaten)_FirmenDaten).Konstanten);
					Kopfzeile k = ak;
					if (kv.Status != rechnungsjournalsatz_erstellt.Bezeichnung)
						continue;
                    if (kv.Rechnungsdatum.Date > bisDatum)
						continue;
					LabelVerarbeiteteAufträge.Text = kv.Verwaltungsnummer.ToString();
                    // Orders without an invoice number are left out of the closing.
                    if (kv.Rechnungsnummer == 0)
                        continue;
					kzv.Add(kv);
				}

				// The configuration flags are read once and apply to all orders in the pass.
				bool kundenkonstanteAbbuchungBeimDruck = ((FirmenStammdaten)_FirmenDaten).Konfigurationen.LagerabbuchungBeiLSDruck.Value;
				bool resetRückstandsmengen = ((FirmenStammdaten)_FirmenDaten).Konfigurationen.ResetRückstandsmengen.Value;
				bool deleteIndividualtexte = ((FirmenStammdaten)_FirmenDaten).Konfigurationen.DeleteIndividualtexte.Value;
				Label2.Text = "Verarbeitete Aufträge:";
				ProgressBar.Minimum = 0;
				ProgressBar.Value = 0;
				ProgressBar.Maximum = kzv.Count;
				int i = 0;
				int j = 0;
				foreach (KopfzeileItemView kv in kzv)
				{
					ProgressBar.Value++;
					ProgressBar.Refresh();

					// Archived from the header view before its positions are changed below.
					Kopfzeile.Archivieren(((FirmenStammdaten)_FirmenDaten).Database.ServerConnection,
						((FirmenStammdaten)_FirmenDaten).Tabellennamen, kv, DAL.Common.Kopfzeilenart.AB);
					AuftragKopfzeile ak = new AuftragKopfzeile(((FirmenStammdaten) _FirmenDaten), false);
					ak.Refresh(kv, ((FirmenStammdaten)_FirmenDaten).Konstanten);
					Kopfzeile k = ak;

					// Stock is booked before backlog and delivered quantities are rewritten.
					lagerbewegungVerbuchen.AuftragVerbuchen(ak, kundenkonstanteAbbuchungBeimDruck);

                    // Rückstandsmengen "2004-10-18 FortschreibungLiefermenge" von Liefermenge abziehen.
                    // prüfen, ob Rückstandsmengen == 0, dann Position löschen, wenn Position vom Typ
                    // LOS oder VOS ist
                    ArrayList zuLoeschen = new ArrayList();
                    foreach (PositionszeileItem pz in k.PositionszeileList)
                    {
                        // Example: backlog 10, delivered 4 gives backlog 6, and delivered becomes
                        // 0 on reset or else 6. Rounding to the position's decimals lets the exact
                        // == 0 test below match.
                        pz.Rückstandsmenge = System.Math.Round(pz.Rückstandsmenge - pz.Liefermenge, pz.Nachkommastellen);
                        if (resetRückstandsmengen)
                            pz.Liefermenge = 0;
                        else
                            pz.Liefermenge = pz.Rückstandsmenge;
                        // LOS/VOS and IND are separate types, so no position is queued twice.
                        if (pz.Rückstandsmenge == 0 && ((pz.Typ == PositionszeilenTyp.LOS) || (pz.Typ == PositionszeilenTyp.VOS)))
                            zuLoeschen.Add(pz);
                        if (deleteIndividualtexte && pz.Typ == PositionszeilenTyp.IND)
                            zuLoeschen.Add(pz);
                    }
                    // Removing in a second loop keeps the list unchanged while it is being
                    // enumerated.
                    foreach (PositionszeileItem pz in zuLoeschen)
                        k.PositionszeileList.Remove(pz);

					// Prüfen, ob noch Positionen vorhanden und alle IND
					// wenn true, dann Auftrag löschen.
					bool nurNochTextvorhanden = true;
					foreach (PositionszeileItem pz in k.PositionszeileList)
					{
						nurNochTextvorhanden &= (pz.Typ == PositionszeilenTyp.IND);
					}
					// With no positions left the flag is still true, so an empty order and an
					// order with only IND text positions are both deleted.
					bool auftragLoeschen = (k.PositionszeileList.Count == 0 ? true : nurNochTextvorhanden);

					if (auftragLoeschen)
					{
						ak.Delete();
					}
					else
					{
						// A remaining order goes back to the entered status with delivery note and
						// invoice numbers cleared, so it can be delivered and invoiced again.
						k.Status = ((FirmenStammdaten)_FirmenDaten).Programmsteuerkonstanten.Auftrag_erfasst;
						k.AB_Drucken = false;
						k.LS_Drucken = true;
						k.RE_Drucken = true;
						k.Lieferscheinnummer = 0;
						k.Rechnungsnummer = 0;
						// Neue verwaltungsid für jede zurückbleibende Auftragszeile erstellen.
						k.VerwaltungsID = Guid.NewGuid();

						foreach (PositionszeileItem pz in k.PositionszeileList)
						{
							// Every remaining position gets the current time as its capture date.
							pz.Erfassungsdatum = DateTime.Now; 
						}
						ak.Update();
						// j counts orders held back and i counts all processed, e.g. "5
						// verarbeitet (2 zurückgestellt)".
						j++;
					}
					i++;
					LabelVerarbeiteteAufträge.Text =
						i + " verarbeitet (" + j.ToString() + " zurückgestellt)";
					LabelVerarbeiteteAufträge.Refresh();
				}
			}
			catch
			{
				// The exception is discarded and only this text shows; orders handled before the
				// failure are not undone here.
				LabelVerarbeiteteAufträge.Text = "FEHLER beim Tagesabschluss";

			}
			finally
			{
			}
		}
	}
}
