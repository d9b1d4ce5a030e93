/*
 * Exports sales statistics to a CSV file for a range of customer numbers typed into two contact
 * text boxes. Clicking the export button reads the range and asks for a target file. It then uses
 * GetExportData to select the company's order headers in that range and walks each header's
 * position lines, building one Statistik record per position from header, position and article
 * data and writing it as one line. Company data comes in through the constructor; InitViewLists
 * connects both text boxes to its contact list. Two progress bars with labels track headers and
 * positions, and the shared bCancel flag is checked in both loops and cleared when a run ends.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Text;


using Galtaza.AutoScalePanel;
using Galtaza.AutoScalePanel.Controls;

using DAL.Common.Forms;
using DAL.Common.DBAL;
using DAL.Auftrag;
using DAL.Artikel;
using DAL.Kontakt;
using DAL.Firmendaten;
using DAL.Kontakt.Forms;
using Galtaza.FormTools;
using Galtaza.MessageBox;
using Galtaza.SystemTools;


namespace DAL.Statistik.Forms
{
	public class CSVExportControl : ControlBaseFirmenDaten
	{
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.SaveFileDialog sfdlgExport;
        private System.Windows.Forms.Label LabelKontaktNrBis;
        private System.Windows.Forms.Label LabelKontaktNrVon;
        private DAL.Kontakt.Forms.TextBoxKontakt TextBoxKontaktNummerVon;
        private DAL.Kontakt.Forms.TextBoxKontakt TextBoxKontaktNummerBis;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar ProgressBar;
        private System.Windows.Forms.ProgressBar progressBarPos;
        private System.Windows.Forms.Label lblPosition;
        private System.Windows.Forms.Button btnCancel;
        private Galtaza.AutoScalePanel.AutoScalePanel Panel;

        /// <summary>
        /// Checked before each header and each position so a run can stop between lines; the export
        /// handler resets it to false at the end of every run.
        /// </summary>
        private bool bCancel = false;
        /// <summary>
        /// When true, the Statistik.Kopf() header line is written as the first line of the file.
        /// </summary>
        private bool mitKopf = true;

        public CSVExportControl() : base(null)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}


        /// <summary>
        /// Company data passed here is what InitViewLists and the export read through _FirmenDaten.
        /// </summary>
        public CSVExportControl(FirmenDaten fd)
            : base(fd)
        {
            InitializeComponent();
        }

		public override void InitViewLists ()
		{
            // The designer builds this control through the parameterless constructor, which passes
            // null to the base, so the company lists are not touched there.
            if (this.DesignMode)
                return;

            TextBoxKontaktNummerVon.AllowNewKontaktnummer = true;
            TextBoxKontaktNummerBis.AllowNewKontaktnummer = true;
            // These defaults match the fallback range used by the export handler when parsing
            // fails.
            TextBoxKontaktNummerVon.Text = "0";
            TextBoxKontaktNummerBis.Text = "999999";
			// Both boxes share the company's contact list so entered numbers can be looked up.
			this.TextBoxKontaktNummerVon.KontaktViewList = _FirmenDaten.KontaktViewList;
			this.TextBoxKontaktNummerBis.KontaktViewList = _FirmenDaten.KontaktViewList;
		}

		
		#region Vom Windows Form Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.Panel = new Galtaza.AutoScalePanel.AutoScalePanel();
            this.btnExport = new System.Windows.Forms.Button();
            this.sfdlgExport = new System.Windows.Forms.SaveFileDialog();
            this.LabelKontaktNrBis = new System.Windows.Forms.Label();
            this.LabelKontaktNrVon = new System.Windows.Forms.Label();
            this.TextBoxKontaktNummerVon = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.TextBoxKontaktNummerBis = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.ProgressBar = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.lblPosition = new System.Windows.Forms.Label();
            this.progressBarPos = new System.Windows.Forms.ProgressBar();
            this.btnCancel = new System.Windows.Forms.Button();
            this.Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Controls.Add(this.btnCancel);
            this.Panel.Controls.Add(this.progressBarPos);
            this.Panel.Controls.Add(this.lblPosition);
            this.Panel.Controls.Add(this.label1);
            this.Panel.Controls.Add(this.ProgressBar);
            this.Panel.Controls.Add(this.TextBoxKontaktNummerBis);
            this.Panel.Controls.Add(this.TextBoxKontaktNummerVon);
            this.Panel.Controls.Add(this.LabelKontaktNrBis);
            this.Panel.Controls.Add(this.LabelKontaktNrVon);
            this.Panel.Controls.Add(this.btnExport);
            this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel.Location = new System.Drawing.Point(0, 0);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(624, 192);
            this.Panel.TabIndex = 0;
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(8, 160);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(160, 24);
            this.btnExport.TabIndex = 3;
            this.btnExport.Text = "Statistik Export starten";
            this.btnExport.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // sfdlgExport
            // 
            this.sfdlgExport.DefaultExt = "csv";
            this.sfdlgExport.Filter = "CSV-Dateien|*.csv";
            this.sfdlgExport.Title = "Exportdatei speichern unter...";
            // 
            // LabelKontaktNrBis
            // 
            this.LabelKontaktNrBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelKontaktNrBis.Location = new System.Drawing.Point(312, 8);
            this.LabelKontaktNrBis.Name = "LabelKontaktNrBis";
            this.LabelKontaktNrBis.Size = new System.Drawing.Size(48, 23);
            this.LabelKontaktNrBis.TabIndex = 208;
            this.LabelKontaktNrBis.Text = "bis";
            // 
            // LabelKontaktNrVon
            // 
            this.LabelKontaktNrVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelKontaktNrVon.Location = new System.Drawing.Point(8, 8);
            this.LabelKontaktNrVon.Name = "LabelKontaktNrVon";
            this.LabelKontaktNrVon.Size = new System.Drawing.Size(200, 23);
            this.LabelKontaktNrVon.TabIndex = 207;
            this.LabelKontaktNrVon.Text = "Kundennummer von";
            // 
            // TextBoxKontaktNummerVon
            // 
            this.TextBoxKontaktNummerVon.DefaultValue = null;
            this.TextBoxKontaktNummerVon.KontaktView = null;
            this.TextBoxKontaktNummerVon.Location = new System.Drawing.Point(200, 8);
            this.TextBoxKontaktNummerVon.MaxLength = 6;
            this.TextBoxKontaktNummerVon.Name = "TextBoxKontaktNummerVon";
            this.TextBoxKontaktNummerVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Suchbegriff;
            this.TextBoxKontaktNummerVon.TabIndex = 1;
            this.TextBoxKontaktNummerVon.Text = "0";
            this.TextBoxKontaktNummerVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxKontaktNummerBis
            // 
            this.TextBoxKontaktNummerBis.DefaultValue = null;
            this.TextBoxKontaktNummerBis.KontaktView = null;
            this.TextBoxKontaktNummerBis.Location = new System.Drawing.Point(360, 8);
            this.TextBoxKontaktNummerBis.MaxLength = 6;
            this.TextBoxKontaktNummerBis.Name = "TextBoxKontaktNummerBis";
            this.TextBoxKontaktNummerBis.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Suchbegriff;
            this.TextBoxKontaktNummerBis.TabIndex = 2;
            this.TextBoxKontaktNummerBis.Text = "999999";
            this.TextBoxKontaktNummerBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ProgressBar
            // 
            this.ProgressBar.Location = new System.Drawing.Point(8, 59);
            this.ProgressBar.Name = "ProgressBar";
            this.ProgressBar.Size = new System.Drawing.Size(448, 8);
            this.ProgressBar.TabIndex = 209;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(200, 23);
            this.label1.TabIndex = 210;
            this.label1.Text = "Beleg";
            // 
            // lblPosition
            // 
            this.lblPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPosition.Location = new System.Drawing.Point(8, 88);
            this.lblPosition.Name = "lblPosition";
            this.lblPosition.Size = new System.Drawing.Size(200, 23);
            this.lblPosition.TabIndex = 211;
            this.lblPosition.Text = "Position";
            // 
            // progressBarPos
            // 
            this.progressBarPos.Location = new System.Drawing.Point(8, 72);
            this.progressBarPos.Name = "progressBarPos";
            this.progressBarPos.Size = new System.Drawing.Size(448, 8);
            this.progressBarPos.TabIndex = 212;
            // 
            // btnCancel
            // 
            this.btnCancel.Enabled = false;
            this.btnCancel.Location = new System.Drawing.Point(176, 160);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 24);
            this.btnCancel.TabIndex = 213;
            this.btnCancel.Text = "Abbrechen";
            this.btnCancel.Visible = false;
            // 
            // CSVExportControl
            // 
            this.Controls.Add(this.Panel);
            this.HeaderText = "Datenbank überprüfen";
            this.Name = "CSVExportControl";
            this.Size = new System.Drawing.Size(624, 512);
            this.Panel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion



        /// <summary>
        /// Runs the whole export synchronously on the UI thread, which is why the loops call
        /// Refresh to repaint progress.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            // Disabling the button keeps a second export from starting while this one is still
            // running.
            btnExport.Enabled = false;
            btnCancel.Enabled = true;

            int VonKundenNr = 0;
            int BisKundenNr = 999999;

            try
            {
                // If the first conversion throws, both bounds keep their defaults and the second
                // box is never read. If only the second throws, the parsed lower bound is kept
                // with 999999 as the upper bound. For example, "abc" in the first box gives 0 to
                // 999999 whatever the second box holds. An empty box throws FormatException.
                VonKundenNr = Convert.ToInt32(TextBoxKontaktNummerVon.Text);
                BisKundenNr = Convert.ToInt32(TextBoxKontaktNummerBis.Text);
            }
            catch
            {
            }

            string FileName = "";

            DialogResult dialogResult = sfdlgExport.ShowDialog();

            // A cancelled dialog skips the export entirely, but the UI reset after this block
            // still runs.
            if (dialogResult == DialogResult.OK && sfdlgExport.FileName != "")
            {
                FileName = sfdlgExport.FileName;

                // The second argument false overwrites an existing file rather than appending;
                // Encoding.Unicode writes UTF-16 little-endian with a byte order mark.
                StreamWriter file = new StreamWriter(FileName, false, Encoding.Unicode);
 
                //Kopfzeile hinzufügen?
                if (mitKopf)
                    file.WriteLine(Statistik.Kopf());

                //Datum, Beleg, Artikel, Rabatt, Kunde suchen
                ArrayList lstViewItems = GetExportData(VonKundenNr, BisKundenNr);

                // One header, article and contact object is created once and reloaded through
                // Refresh for each record instead of being rebuilt per iteration.
                AuftragKopfzeile ak = new AuftragKopfzeile(_FirmenDaten, false);

                Artikel.Artikel artikel = new Artikel.Artikel(_FirmenDaten);
                Kontakt.Kontakt kontakt = new Kontakt.Kontakt(_FirmenDaten);
                

                ProgressBar.Minimum = 0;
                ProgressBar.Value = 0;
                // The bar is advanced by one per header, so it reaches Maximum after the last
                // header. If the range matched nothing, the loop is skipped and only the optional
                // header line is written.
                ProgressBar.Maximum = lstViewItems.Count;

                //Hauptschleife geht durch alle Kopfzeilen in den angegebenen Kundennummernbereich
                foreach (KopfzeileItemView kopfzeilenItemView in lstViewItems)
                {
                    if (bCancel)
                        break;

                    //Fortschritt
                    ProgressBar.Value += 1;
                    // Value is read after the increment, so the counter is 1-based, e.g. "Beleg 3
                    // von 10".
                    label1.Text = "Beleg " + ProgressBar.Value + " von " + lstViewItems.Count.ToString();
                    this.Refresh();

                    //Kopfzeile holen
                    ak.Refresh(kopfzeilenItemView, _FirmenDaten.Konstanten);
                    // From here on, header fields are read from the refreshed ak object, while
                    // Auftragsart, Waehrungskurs and Kundennummer come from the list entry.
                    KopfzeileItem kopfzeilenItem = ak;

                    //Kunde zur Kopfzeile holen
                    kontakt.Refresh(kopfzeilenItemView.Kundennummer, FetchDirection.next);
                    // Loads the contact for the header's customer number.
                    KontaktItem kontaktItem = kontakt;

                    //Fortschritt
                    progressBarPos.Minimum = 0;
                    // Maximum is set before Value is reset so the bar is rescaled to this header's
                    // position count.
                    progressBarPos.Maximum = ak.PositionszeileList.Count;
                    progressBarPos.Value = 0;

                    //Positionen abklappern
                    foreach (PositionszeileItem positionszeileItem in ak.PositionszeileList)
                    {
                        if (bCancel)
                            break;

                        //Fortschritt
                        progressBarPos.Value += 1;
                        lblPosition.Text = "Daten werden verarbeitet";
                        this.Refresh();

                        //Artikeldaten holen
                        artikel.Refresh(positionszeileItem.Artikel);
                        // The article may be null. The checks below then fall back to "N" for
                        // Lagerartikel and leave Einstandspreis at its default.
                        ArtikelItem artikelitem = artikel;

                        Statistik stat = new Statistik();
                        stat.LKZ = positionszeileItem.LKZ.Nummer.ToString();
                        // Derives the company code by removing every "Konstanten" from the
                        // constants table name, e.g. "ABCKonstanten" becomes "ABC"; it is
                        // recomputed for each position.
                        string firma = _FirmenDaten.Tabellennamen.Konstanten.Replace("Konstanten", "");
                        stat.Firma = firma;
                        // RA_Code and Rechnungsart below are both filled from the same Auftragsart
                        // value.
                        stat.RA_Code = kopfzeilenItemView.Auftragsart;
                        stat.Verwaltungsnummer = kopfzeilenItem.Verwaltungsnummer;
                        stat.Positionsnummer = positionszeileItem.Positionsnummer;
                        stat.Textart = positionszeileItem.Textbaustein.Kennung;
                        stat.Textnummer = positionszeileItem.Textbaustein.Nummer;
                        
                        stat.Artikelnummer = positionszeileItem.Artikel.ArtikelnummerView;
                        if (artikelitem != null && artikelitem.Lagerartikel)
                            stat.Lagerartikel = "J";
                        else
                            stat.Lagerartikel = "N";

                        stat.Bestellmenge = positionszeileItem.Bestellmenge;
                        stat.Menge = positionszeileItem.Liefermenge;

                        //Rückstandsmenge
                        stat.RueckstandsMenge = positionszeileItem.Rückstandsmenge;

                        stat.Preis = positionszeileItem.Preis;
                        stat.Verrechnungsmenge = positionszeileItem.Verrechnungsmenge;

                        //Preiscode
                        stat.Preiscode = positionszeileItem.Preiscode.Nummer;

                        stat.Konditionenrabatt = positionszeileItem.Konditionenrabatt;
                        stat.Sonderrabatt = positionszeileItem.Sonderrabatt;

                        //Vertreter
                        stat.Vertreter1 = positionszeileItem.Vertreter1.Nummer;
                        stat.Vertreter2 = positionszeileItem.Vertreter2.Nummer;
                    
                        stat.Provision = positionszeileItem.Provision;
                    
                        //Verrechnungsmengeneinheit
                        stat.VerrechnungsmengeEinheit = positionszeileItem.VerrechnungsmengeEinheit.Bezeichnung;
                    
                        //UST-Kennzeichen
                        stat.UstKennzeichen = positionszeileItem.Umsatzsteuer;

                        //Erlöskonto
                        stat.Erloeskonto = positionszeileItem.Erlöskonto;

                        //Warengruppe
                        stat.Warengruppe = positionszeileItem.Warengruppe.Nummer;

                        //Nettowert Artikel
                        stat.Positionswert = positionszeileItem.Positionswert(Berechnungsgrundlage.Gesamt);

                        //MWST-Betrag
                        stat.MwstBetrag = positionszeileItem.MWST_BETR;

                        stat.Artikelbezeichnung = positionszeileItem.Text;

                        //Rabattkennzeichen
                        if (positionszeileItem.Rabattfähig)
                            stat.RabattKennzeichen = "J";
                        else
                            stat.RabattKennzeichen = "N";
                    
                        //Nachkommastellen
                        stat.Nachkommastellen = positionszeileItem.Nachkommastellen;
                    
                        //Rückstand
                        if (positionszeileItem.RÜCK_ST)
                            stat.Rueckstand = "J";
                        else
                            stat.Rueckstand = "N";

                        //AdressArt / Nummer
                        stat.Adressart = kopfzeilenItem.Kunde.Art;
                        // Address and most invoice fields are header-level values, so every
                        // position line of one header repeats them.
                        stat.Adressnummer = kopfzeilenItem.Kunde.Nummer;
                    
                        //Landcode
                        stat.Landcode = kopfzeilenItem.Land;

                        //Kundengruppe
                        stat.Kundengruppe = kopfzeilenItem.Kundengruppe.Nummer;

                        //Verkaufsgebiet
                        stat.Verkaufsgebiet = kopfzeilenItem.Verkaufsgebiet.Nummer;

                        //Einstandspreis
                        if (artikelitem != null)
                            stat.Einstandspreis = artikelitem.Einstandspreis;

                        //Rechnungsnummer
                        stat.Rechnungsnummer = kopfzeilenItem.Rechnungsnummer;

                        //Rechnungsdatum
                        stat.Rechnungsdatum = kopfzeilenItem.Rechnungsdatum;

                        //WKZ
                        stat.WKZ = kopfzeilenItem.Währung.Nummer;

                        //Währungskurs
                        stat.Waehrungskurs = kopfzeilenItemView.Waehrungskurs;

                        //Auftragswert
                        stat.Auftragswert = kopfzeilenItem.Auftragswert;

                        //Auftragsrabatt
                        stat.Auftragsrabatt = kopfzeilenItem.Auftragsrabatt;

                        //Rechnungsart
                        stat.Rechnungsart = kopfzeilenItemView.Auftragsart;

                        //Lieferantnummer
                        stat.Lieferantnummer = positionszeileItem.Lieferant.Nummer;

                        //Bearbeiter
                        stat.Bearbeiter = kopfzeilenItem.Bearbeiter;

                        // Each position produces exactly one line, in the column layout produced
                        // by Statistik.ToString.
                        file.WriteLine(stat.ToString());
                    }
                }
                // Closing flushes buffered text to disk; lines written before a break on bCancel
                // are kept.
                file.Close();
            }
            // Restores the idle state after both a completed export and a cancelled file dialog.
            btnExport.Enabled = true;
            btnCancel.Enabled = false;

            label1.Text = "";
            lblPosition.Text = "";

            progressBarPos.Value = 0;
            ProgressBar.Value = 0;

            bCancel = false;
        }

        /// <summary>
        /// Returns the order headers whose Kundennummer lies within the range, both bounds
        /// inclusive, in the order of the company's order list. If the lower bound is greater than
        /// the upper, the result is empty. Every header in the list is visited, so the cost grows
        /// with the whole list, not with the range.
        /// </summary>
        private ArrayList GetExportData(int VonKundenNr, int BisKundenNr)
        {
            ArrayList ret = new ArrayList();

            KopfzeileViewList aktmp = _FirmenDaten.AuftragViewList(false);
            foreach (KopfzeileItemView ei in aktmp)
                if (ei.Kundennummer >= VonKundenNr && ei.Kundennummer <= BisKundenNr)
                    ret.Add(ei);

            return ret;
        }
	}
}
