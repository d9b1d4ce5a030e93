/*
 * Reads a semicolon-separated article list from a fixed path on disk and writes its prices into
 * the article records of the current company's database. The F8 menu entry calls Exceleinlesen,
 * which runs Exceleinlesenlauf on the UI thread. For each line that has a field starting with
 * "Num", that field is the article code. The fields at fixed offsets after it give the cost price,
 * the selling price and the price for price list number 1, and columns 11 to 16 can give up to
 * three quantity tiers. Four labels count the lines read, the lines with a code, the articles
 * updated and the articles whose tiers were written.
 */
using System;
using Teslab.AutoScalePanel;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using DAL.Artikel;
using DAL.Stammdaten;
using DAL.Konstante;
using DAL.Common.DBAL;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Auftragsbearbeitung;

namespace DAL.Verwaltung.Forms
{
    /// <summary>
    /// User control that runs the price import and shows its running counters; it relies on
    /// _FirmenDaten being a FirmenStammdaten for table names, constants and the database
    /// connection.
    /// </summary>
    public class ValdarelExcelVerarbeitung: ControlBaseFirmenDaten
    {
        private System.Windows.Forms.Label LabelArtikelTotal;
        private System.Windows.Forms.Label LabelAnzArtikel;
        private System.Windows.Forms.Label LabelSaetze;
        private System.Windows.Forms.Label Label2;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.Label Label3;
        private AutoScalePanel Panel;
        private Label label4;
        private Label labelStaffelPreisTotal;
        /// <summary>
        /// Assigned a fresh Hashtable at the start of each run.
        /// </summary>
        private Hashtable ExcelArtikel;


        public ValdarelExcelVerarbeitung()
            : base(null)
        {
            InitializeComponent();
        }


        public ValdarelExcelVerarbeitung(FirmenDaten fd): base(fd)
		{
			InitializeComponent();
            // The import is only reachable through this menu entry, so only instances built with
            // company data can start it.
            this.AddMenuItem("Excel einlesen", new EventHandler(this.Exceleinlesen), Shortcut.F8);
        }

        public override void InitViewLists()
        {
            if (this.DesignMode)
            {
            }
        }

        #region Vom Komponenten-Designer generierter Code

        private void InitializeComponent()
        {
            this.Panel = new AutoScalePanel();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.LabelSaetze = new System.Windows.Forms.Label();
            this.LabelArtikelTotal = new System.Windows.Forms.Label();
            this.LabelAnzArtikel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelStaffelPreisTotal = new System.Windows.Forms.Label();
            this.Panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Controls.Add(this.label4);
            this.Panel.Controls.Add(this.labelStaffelPreisTotal);
            this.Panel.Controls.Add(this.Label3);
            this.Panel.Controls.Add(this.Label2);
            this.Panel.Controls.Add(this.Label1);
            this.Panel.Controls.Add(this.LabelSaetze);
            this.Panel.Controls.Add(this.LabelArtikelTotal);
            this.Panel.Controls.Add(this.LabelAnzArtikel);
            this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel.Location = new System.Drawing.Point(0, 0);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(334, 114);
            this.Panel.TabIndex = 0;
            // 
            // Label3
            // 
            this.Label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label3.Location = new System.Drawing.Point(8, 8);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(139, 21);
            this.Label3.TabIndex = 257;
            this.Label3.Text = "Total Sätze verarbeitet";
            // 
            // Label2
            // 
            this.Label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label2.Location = new System.Drawing.Point(8, 56);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(162, 21);
            this.Label2.TabIndex = 256;
            this.Label2.Text = "davon Artikel aktualisiert";
            // 
            // Label1
            // 
            this.Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label1.Location = new System.Drawing.Point(8, 32);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(139, 21);
            this.Label1.TabIndex = 255;
            this.Label1.Text = "davon mit Artikelcode";
            // 
            // LabelSaetze
            // 
            this.LabelSaetze.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelSaetze.Location = new System.Drawing.Point(182, 8);
            this.LabelSaetze.Name = "LabelSaetze";
            this.LabelSaetze.Size = new System.Drawing.Size(88, 21);
            this.LabelSaetze.TabIndex = 254;
            this.LabelSaetze.Text = "0";
            this.LabelSaetze.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelArtikelTotal
            // 
            this.LabelArtikelTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelArtikelTotal.Location = new System.Drawing.Point(179, 56);
            this.LabelArtikelTotal.Name = "LabelArtikelTotal";
            this.LabelArtikelTotal.Size = new System.Drawing.Size(91, 21);
            this.LabelArtikelTotal.TabIndex = 253;
            this.LabelArtikelTotal.Text = "0";
            this.LabelArtikelTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LabelAnzArtikel
            // 
            this.LabelAnzArtikel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LabelAnzArtikel.Location = new System.Drawing.Point(182, 32);
            this.LabelAnzArtikel.Name = "LabelAnzArtikel";
            this.LabelAnzArtikel.Size = new System.Drawing.Size(88, 21);
            this.LabelAnzArtikel.TabIndex = 252;
            this.LabelAnzArtikel.Text = "0";
            this.LabelAnzArtikel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(8, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(162, 21);
            this.label4.TabIndex = 259;
            this.label4.Text = "davon Staffelpreise aktualisiert";
            // 
            // labelStaffelPreisTotal
            // 
            this.labelStaffelPreisTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStaffelPreisTotal.Location = new System.Drawing.Point(179, 80);
            this.labelStaffelPreisTotal.Name = "labelStaffelPreisTotal";
            this.labelStaffelPreisTotal.Size = new System.Drawing.Size(91, 21);
            this.labelStaffelPreisTotal.TabIndex = 258;
            this.labelStaffelPreisTotal.Text = "0";
            this.labelStaffelPreisTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ValdarelExcelVerarbeitung
            // 
            this.Controls.Add(this.Panel);
            this.HeaderText = "Excel einlesen";
            this.Name = "ValdarelExcelVerarbeitung";
            this.Size = new System.Drawing.Size(334, 512);
            this.Panel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public void Exceleinlesen(object sender, EventArgs e)
        {
            Exceleinlesenlauf();
        }

        /// <summary>
        /// Runs one complete import. Counters restart at zero on each call. An article is saved
        /// only when a database row with this code loads and its ArtikelCode equals the trimmed
        /// code exactly. Cost and selling prices are written only when they parsed, and the article
        /// is saved once per match after all its prices are set.
        /// </summary>
        public void Exceleinlesenlauf()
        {
            this.ExcelArtikel = new Hashtable();
            int totalnum = 0;
            int excelnum = 0;
            int artnum = 0;
            int staffelpreisnum = 0;
            // The code value is appended to this text per row, so the string must end right after
            // the equals sign.
            string artnrSQL = ((FirmenStammdaten)this._FirmenDaten).Tabellennamen.ReplaceTablenames("SELECT Artikelnummer FROM $ARTIKEL$ where Artikelcode = ");
            this.LabelSaetze.Text = totalnum.ToString();
            this.LabelAnzArtikel.Text = excelnum.ToString();
            this.LabelArtikelTotal.Text = artnum.ToString();
            this.labelStaffelPreisTotal.Text = staffelpreisnum.ToString();
            // DoEvents is called after each label change so the counters repaint while the long
            // loop still holds the UI thread.
            Application.DoEvents();
            Artikel.Artikel artikel = new Artikel.Artikel((FirmenStammdaten)this._FirmenDaten);

            KonstanteItemView preisliste = null;
            // Takes the first constant with Nummer 1; if there is none, preisliste stays null and
            // null is passed on to artikel.Preisliste.
            foreach(KonstanteItemView preislistenItem in ((FirmenStammdaten)this._FirmenDaten).Konstanten.Preisliste)
                {
                if(preislistenItem.Nummer==1)
                {
                    preisliste = preislistenItem;
                    break;
                }
            }

            //Excel lesen
            string filename = @"c:\GALLELIN Daten\Artikelliste.csv";
            StreamReader myexcel;
            try
            {
                // Code page 437 decodes the bytes as the DOS/OEM character set; if the file cannot
                // be opened, the user is told and the run ends before any counter moves.
                myexcel = new StreamReader(filename, System.Text.Encoding.GetEncoding(437));
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Fehler mit Datei " + filename, "Dateifehler",MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }
            while (!myexcel.EndOfStream)
            {
                string row = myexcel.ReadLine();

                // Lines without any semicolon are skipped and not counted in the total.
                if (row.IndexOf(';') > -1)
                {
                    string[] splittedrow = row.Split(';');
                    totalnum++;
                    this.LabelSaetze.Text = totalnum.ToString();
                    Application.DoEvents();
                    // The code search starts at index 4, so a line needs at least five fields.
                    if (splittedrow.Length > 4)
                    {
                        int shift = 4;
                        // Three spaces are padded on so Substring(0, 3) cannot throw on fields
                        // shorter than three characters. Example: fields 4 and 5 are "x" and
                        // "Num12"; "x   " does not match, shift becomes 5, and "Num12   " matches.
                        string suchcode = splittedrow[shift] + "   ";
                        // The loop stops at the last field, so a line with no "Num" field ends
                        // with shift pointing at the last field and fails the check below.
                        while (suchcode.Substring(0, 3) != "Num" && shift < splittedrow.Length - 1)
                        {
                            shift++;
                            suchcode = splittedrow[shift] + "   ";
                        }
                        if (suchcode.Substring(0, 3) == "Num")
                        {
                            double einpreis = 0;
                            double verkpreis = 0;
                            bool einpreisGelesen = true;
                            bool verkpreisGelesen = true;
                            double staffel1preis = 0;
                            try
                            {
                                einpreis = System.Math.Round(Convert.ToDouble(splittedrow[shift + 1]), 2);
                            }
                            catch
                            {
                                einpreis = 0;
                                einpreisGelesen = false;
                            }
                            // NaN and infinity parse without error, so they are turned into "not
                            // read" here and never reach the article.
                            if(double.IsNaN(einpreis) || double.IsInfinity(einpreis))
                            {
                                einpreis = 0;
                                einpreisGelesen = false;
                            }
                            try
                            {
                                verkpreis = System.Math.Round(Convert.ToDouble(splittedrow[shift + 4]), 2);
                            }
                            catch
                            {
                                verkpreis = 0;
                                verkpreisGelesen = false;
                            }
                            if(double.IsNaN(verkpreis) || double.IsInfinity(verkpreis))
                            {
                                verkpreis = 0;
                                verkpreisGelesen = false;
                            }
                            try
                            {
                                // The price-list price has no read flag, so an unreadable value
                                // counts as 0 and is compared and written like any other value
                                // below.
                                staffel1preis = System.Math.Round(Convert.ToDouble(splittedrow[shift + 6]), 2);
                            }
                            catch
                            {
                                staffel1preis = 0;
                            }
                            if(double.IsNaN(staffel1preis) || double.IsInfinity(staffel1preis))
                            {
                                staffel1preis = 0;
                            }
                            excelnum++;
                            this.LabelAnzArtikel.Text = excelnum.ToString();
                            Application.DoEvents();
                            // Trimming removes the padding and any surrounding whitespace, so the
                            // query and the ArtikelCode comparison use the bare code.
                            suchcode = suchcode.Trim();
                            ArrayList list = new ArrayList();
                            // Doubling single quotes keeps a code that contains a quote inside the
                            // SQL string literal.
                            IDataReader reader = ((FirmenStammdaten)this._FirmenDaten).Database.ServerConnection.ExecuteSQLReaderQuery(artnrSQL + "'" + suchcode.Replace("'", "''") + "'");
                            while (reader.Read())
                            {
                                if (!reader.IsDBNull(0))
                                {
                                    list.Add(reader.GetString(0));
                                }
                            }
                            // All article numbers are collected first and the reader is closed
                            // before any article is loaded through the same company data.
                            reader.Close();
                            reader.Dispose();
                            foreach (string artnr in list)
                            {
                                // Each article number is loaded into the one shared Artikel
                                // object, so the item and price objects below always refer to the
                                // article loaded last.
                                artikel.Refresh(artnr, FetchDirection.Next);
                                if (!artikel.Empty)
                                {
                                    ArtikelItem artikelitem = (ArtikelItem)artikel;
                                    if (artikelitem.ArtikelCode == suchcode)
                                    {
                                        if (verkpreisGelesen)
                                            artikelitem.Verkaufspreis = verkpreis;
                                        if (einpreisGelesen)
                                            artikelitem.Einstandspreis = einpreis;
                                        PreislisteItem preislisteitem = null;
                                        // The flag passed is true only when a positive price-list
                                        // price was read. A returned item is changed only if its
                                        // price differs, which also sets its validity to today; a
                                        // detached item is added to the article's price lists.
                                        if (staffel1preis > 0)
                                        {
                                            preislisteitem = artikel.Preisliste(preisliste, true);
                                        }
                                        else
                                        {
                                            preislisteitem = artikel.Preisliste(preisliste, false);
                                        }
                                        if (preislisteitem != null)
                                        {
                                            if (preislisteitem.Verkaufspreis != staffel1preis)
                                            {
                                                    preislisteitem.Verkaufspreis = staffel1preis;
                                                    preislisteitem.GültikkeitAb = DateTime.Today;
                                                    if (preislisteitem.Detached)
                                                        artikel.Preislisten.Add(preislisteitem);
                                            }
                                        }
                                        // The tier columns are fixed at 11 to 16 and do not move
                                        // with shift, so a line needs at least twelve fields.
                                        if (splittedrow.Length > 11)
                                        {
                                            List<double[]> preise = new List<double[]>();
                                            for (int i = 0; i < 3; i++)
                                            {
                                                double menge = 0;
                                                Nullable<double> preis = null;
                                                // A pair is added only if both quantity and price
                                                // parse, and failed pairs leave no gap. Example: if
                                                // pair 1 fails and pairs 2 and 3 parse, they become
                                                // tiers 1 and 2 and tier 3 is filled with zeros.
                                                try
                                                {
                                                    menge = Convert.ToDouble(splittedrow[11 + i * 2]);
                                                    preis = Convert.ToDouble(splittedrow[12 + i * 2]);
                                                    preise.Add(new double[] { menge, preis.Value });
                                                }
                                                catch
                                                { }
                                            }
                                            // When no pair parsed at all, ten zero pairs are
                                            // written, so all ten tiers of the article are set to
                                            // 0 and the tier counter still rises.
                                            if (preise.Count < 1)
                                            {
                                                while (preise.Count < 10)
                                                {
                                                    preise.Add(new double[2]);
                                                }

                                                ArtikelstaffelpreiseItem artikelstaffelpreisitem = artikel.Artikelstaffelpreise;
                                                artikelstaffelpreisitem.Ab_Menge1 = preise[0][0];
                                                artikelstaffelpreisitem.Preis1 = preise[0][1];
                                                artikelstaffelpreisitem.Ab_Menge2 = preise[1][0];
                                                artikelstaffelpreisitem.Preis2 = preise[1][1];
                                                artikelstaffelpreisitem.Ab_Menge3 = preise[2][0];
                                                artikelstaffelpreisitem.Preis3 = preise[2][1];
                                                artikelstaffelpreisitem.Ab_Menge4 = preise[3][0];
                                                artikelstaffelpreisitem.Preis4 = preise[3][1];
                                                artikelstaffelpreisitem.Ab_Menge5 = preise[4][0];
                                                artikelstaffelpreisitem.Preis5 = preise[4][1];
                                                artikelstaffelpreisitem.Ab_Menge6 = preise[5][0];
                                                artikelstaffelpreisitem.Preis6 = preise[5][1];
                                                artikelstaffelpreisitem.Ab_Menge7 = preise[6][0];
                                                artikelstaffelpreisitem.Preis7 = preise[6][1];
                                                artikelstaffelpreisitem.Ab_Menge8 = preise[7][0];
                                                artikelstaffelpreisitem.Preis8 = preise[7][1];
                                                artikelstaffelpreisitem.Ab_Menge9 = preise[8][0];
                                                artikelstaffelpreisitem.Preis9 = preise[8][1];
                                                artikelstaffelpreisitem.Ab_Menge10 = preise[9][0];
                                                artikelstaffelpreisitem.Preis10 = preise[9][1];
                                                staffelpreisnum++;
                                                this.labelStaffelPreisTotal.Text = staffelpreisnum.ToString();

                                            }
                                            else if (preise.Count > 0)
                                            {
                                                // With one to three pairs, zeros pad the list to
                                                // three and only tiers 1 to 3 are written; tiers 4
                                                // to 10 keep their stored values.
                                                while (preise.Count < 3)
                                                {
                                                    preise.Add(new double[2]);
                                                }
                                                ArtikelstaffelpreiseItem artikelstaffelpreisitem = artikel.Artikelstaffelpreise;
                                                artikelstaffelpreisitem.Ab_Menge1 = preise[0][0];
                                                artikelstaffelpreisitem.Preis1 = preise[0][1];
                                                artikelstaffelpreisitem.Ab_Menge2 = preise[1][0];
                                                artikelstaffelpreisitem.Preis2 = preise[1][1];
                                                artikelstaffelpreisitem.Ab_Menge3 = preise[2][0];
                                                artikelstaffelpreisitem.Preis3 = preise[2][1];
                                                staffelpreisnum++;
                                                this.labelStaffelPreisTotal.Text = staffelpreisnum.ToString();
                                            }
                                        }
                                        // The article is saved once per matching row, and the
                                        // counter rises only after the save.
                                        artikel.Update();
                                        artnum++;
                                        this.LabelArtikelTotal.Text = artnum.ToString();
                                        Application.DoEvents();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The reader is closed only at this point. Any exception thrown earlier in the loop
            // leaves the file open and skips the final message.
            myexcel.Close();
            // The counters are written again after the loop so the final totals show before the
            // message box blocks.
            this.LabelSaetze.Text = totalnum.ToString();
            this.LabelAnzArtikel.Text = excelnum.ToString();
            this.LabelArtikelTotal.Text = artnum.ToString();
            this.labelStaffelPreisTotal.Text = staffelpreisnum.ToString();
            Application.DoEvents();
            MessageBox.Show("Verarbeitung abgeschlossen", "Excel Verarbeitung", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }



    }
}
