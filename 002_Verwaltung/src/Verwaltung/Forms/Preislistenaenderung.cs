/*
 * Bulk-recalculates article sales prices by an exchange-rate ratio, with optional substitution of
 * one price and rounding. The F8 menu entry runs PreisListeAendern, which checks both rates and
 * asks for confirmation before calling PreisListeAenderungslauf. That method loads the filtered
 * articles through the nested adapter. If no target price list is chosen, it writes the converted
 * price and scaled graduated prices back to the article tables. Otherwise it stores the converted
 * price in the target price list. Umrechnen does the arithmetic for each price. InitViewLists must
 * have filled the combo boxes and range defaults before a run.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Common.Forms;
using DAL.Artikel;
using DAL.Artikel.DBAL;
using DAL.Artikel.Forms;
using DAL.Konstante;
using DAL.Konstante.Forms;
using DAL.Firmendaten;

namespace DAL.Verwaltung.Forms
{
	/// <summary>
	/// Price-conversion screen; all run settings are read directly from its controls when the run
	/// starts, so nothing is cached between runs.
	/// </summary>
	public class PreisListenAenderung : ControlBaseFirmenDaten
	{
		private DAL.Artikel.Forms.TextBoxArtikel TextBoxArtikelnummerVon;
		private DAL.Artikel.Forms.TextBoxArtikel TextBoxArtikelnummerBis;
		private System.Windows.Forms.Label LabelArtikelnummerBis;
		private System.Windows.Forms.Label LabelArtikelnummerVon;
		private System.Windows.Forms.Label LabelVKPreisVon;
		private System.Windows.Forms.Label LabelArtikelcodeBis;
		private System.Windows.Forms.Label LabelArtikelcodeVON;
		private System.Windows.Forms.Label LabelPreislisteVon;
		private DAL.Konstante.Forms.ComboBoxKonstante ComboBoxPreislisteVon;
		private System.Windows.Forms.Label LabelKursAlt;
		private System.Windows.Forms.Label LabelGueltigAbVon;
		private System.Windows.Forms.Label LabelVerkaufspreis0umrechnen;
		/// <summary>
		/// When Ja, only articles whose source price is exactly 0 are converted; when Nein, every
		/// selected article is converted.
		/// </summary>
		private Teslab.YesNoControl.YesNoControl YesNoControlVKPreis0Umrechnen;
		private DAL.Artikel.Forms.TextBoxArtikelCode TextBoxArtikelCodeBis;
		private DAL.Artikel.Forms.TextBoxArtikelCode TextBoxArtikelCodeVon;
		private System.Windows.Forms.Label Labelrundung;
		private System.Windows.Forms.Label LabelArtikelTotal;
		private System.Windows.Forms.Label LabelAnzArtikel;
		private System.Windows.Forms.Label LabelSaetze;
		private System.Windows.Forms.Label Label2;
		private System.Windows.Forms.Label Label1;
		private System.Windows.Forms.Label Label3;
		private System.Windows.Forms.Label LabelWarengruppeVon;
		private System.Windows.Forms.DateTimePicker DateTimePickerGueltigAbVon;
		private System.Windows.Forms.DateTimePicker DateTimePickerGueltigAbBis;
		/// <summary>
		/// Old rate; Umrechnen multiplies by it, and PreisListeAendern rejects values of 0 or less.
		/// </summary>
		private DAL.Common.Forms.PreisTextBox TextBoxKursAlt;
		private DAL.Common.Forms.PreisTextBox TextBoxVKPreisVon;
		/// <summary>
		/// New rate; Umrechnen divides by it, which is why PreisListeAendern requires it to be
		/// above 0.
		/// </summary>
		private DAL.Common.Forms.PreisTextBox TextBoxKursNeu;
		private DAL.Common.Forms.PreisTextBox TextBoxVKPreisAuf;
		private DAL.Konstante.Forms.ComboBoxKonstante ComboBoxWarengruppeVon;
		private DAL.Konstante.Forms.ComboBoxKonstante ComboBoxWarengruppeBis;
		private System.Windows.Forms.Label LabelWarengruppeBis;
		private DAL.Konstante.Forms.ComboBoxKonstante ComboBoxPreislisteAuf;
		private System.Windows.Forms.Label LabelPreislisteAuf;
		private System.Windows.Forms.Label LabelGueltigAbAuf;
		private System.Windows.Forms.Label LabelKursNeu;
		private System.Windows.Forms.Label LabelVKPreisAuf;
		/// <summary>
		/// The selected index (not the item text) picks the rounding step in Umrechnen: 0 to 0.01,
		/// 1 to 0.1, 2 to 1, 3 to 10, 4 to 100.
		/// </summary>
		private System.Windows.Forms.ComboBox ComboBoxRunden;
		private System.Windows.Forms.Label LabelGueltigabBis;
		private System.Windows.Forms.DateTimePicker DateTimePickerGueltigAbAuf;
		private System.Windows.Forms.Label LabelDatumInfo;
		private Teslab.AutoScalePanel.AutoScalePanel Panel;
	    #region Create Tabelle

        #region PreislisteArtikelStammDataAdapter

        /// <summary>
        /// Loads one row per combination of article, matching source price-list row and
        /// graduated-price row, for all undeleted articles inside the number, code and goods-group
        /// ranges.
        /// </summary>
        public class PreislisteArtikelStammDataAdapter : DataAdapterBase
        {
            #region Constructor
            public PreislisteArtikelStammDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, string ArtNrVon, string ArtNrBis, string ArtCodeVon, string ArtCodeBis, string WarenGruppeVon, string WarenGruppeBis, Guid PreisListeVon, DateTime GueltigAbVon, DateTime GueltigAbBis)
                : base(DbConnection)
            {
                // Ordering by article ID and then valid-from descending puts the newest matching
                // source price-list row first for each article; the run loop uses only that first
                // row. Because the where clause tests wgr.nummer, an article without a matching
                // goods-group row is excluded even though the join is an outer join.
                string SQLCommand = "select a.id as ArtikelID, a.verkaufspreis as Artikelverkaufspreis, a.Verrechnungsmenge as ArtikelVerrechnungseinheit, a.verrechnungsmengeeinheit as Artikelverrechnungsmengeeinheit, apl.Verrechnungsmenge as PreislisteVerrechnungseinheit, apl.verrechnungsmengeeinheit as Preislisteverrechnungsmengeeinheit, apl.verkaufspreis as Preislisteverkaufspreis, apl.gültikkeitab as Preislistegültikkeitab, Preis1, Preis2, Preis3, Preis4, Preis5, Preis6, Preis7, Preis8, Preis9, Preis10 from $ARTIKEL$ as a left outer join $PREISLISTEN$ as apl on a.id = apl.artikelid and apl.preisliste = @PreisListeVon and apl.gültikkeitab >= @GueltigAbVon and apl.gültikkeitab <= @GueltigAbBis left outer join $ARTIKELSTAFFELPREIS$ as asp on a.id = asp.artikelid left outer join $KONSTANTEN$ as wgr on a.warengruppe = wgr.id and wgr.kennung = 'WARENGRP' where a.gelöscht = 0 and a.artikelnummer >= @ArtNrVon and a.artikelnummer <= @ArtNrBis  and a.artikelcode >= @ArtCodeVon and a.artikelcode <= @ArtCodeBis  and wgr.nummer >= @WarenGruppeVon and wgr.nummer <= @WarenGruppeBis order by a.id, apl.gültikkeitab desc; ";
                
                // The $...$ placeholders are replaced with the company's real table names before
                // the command can run.
                this.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(SQLCommand);
                this.SelectCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@PreisListeVon", PreisListeVon));
                this.SelectCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@GueltigAbVon", GueltigAbVon.Date));
                // The end date is moved to 23:59:59 of its day, so price-list rows dated any time
                // on the last chosen day are still included.
                this.SelectCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@GueltigAbBis", GueltigAbBis.Date.Add(new TimeSpan(23, 59, 59))));
                // Article number and code bounds are trimmed so stray blanks from the text boxes
                // do not shift the string comparison.
                this.SelectCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@ArtNrVon", ArtNrVon.Trim()));
                this.SelectCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@ArtNrBis", ArtNrBis.Trim()));
                this.SelectCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@ArtCodeVon", ArtCodeVon.Trim()));
                this.SelectCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@ArtCodeBis", ArtCodeBis.Trim()));
                this.SelectCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@WarenGruppeVon", WarenGruppeVon));
                this.SelectCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@WarenGruppeBis", WarenGruppeBis));

                // Names the filled result table Artikelstamm; the run reads it by index 0, so this
                // name is only informational there.
                this._DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table","Artikelstamm"));
            }
            #endregion
        }

        #endregion

	    #endregion 
		/// <summary>
		/// Constructor without company data; it registers no F8 menu entry, so a run can only be
		/// started from the other constructor.
		/// </summary>
		public PreisListenAenderung():base(null)
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
		}
		public PreisListenAenderung(FirmenDaten fd):base(fd)
		{
			// Dieser Aufruf ist für den Windows Form-Designer erforderlich.
			InitializeComponent();
            // F8 and the menu entry both start the validated run.
            this.AddMenuItem("Preisliste ändern", new System.EventHandler(this.PreisListeAendern), System.Windows.Forms.Shortcut.F8);
		}
		/// <summary>
		/// Sets the widest possible selection as the default. Article numbers span 0 to 999999999,
		/// which matches MaxLength 9. Article codes span from empty to a long run of z. Goods
		/// groups span from the first to the last entry.
		/// </summary>
		public override void InitViewLists()
		{
			// In the designer there is no company data, and every following line reads
			// _FirmenDaten.
			if (this.DesignMode)
				return;
			TextBoxArtikelnummerVon.AllowNewArtikelnummer = false;
			TextBoxArtikelnummerBis.AllowNewArtikelnummer = false;
			TextBoxArtikelnummerVon.Text ="0";
			TextBoxArtikelnummerBis.Text ="999999999";
			TextBoxArtikelnummerVon.ArtikelViewList = _FirmenDaten.ArtikelViewList();
			TextBoxArtikelnummerBis.ArtikelViewList = _FirmenDaten.ArtikelViewList();
			TextBoxArtikelCodeVon.AllowNewArtikelnummer = false;
            TextBoxArtikelCodeBis.AllowNewArtikelnummer = false;
            TextBoxArtikelCodeVon.SetTextValue = "";
            TextBoxArtikelCodeBis.SetTextValue = "zzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzz";
            TextBoxArtikelCodeVon.FirmenDaten = _FirmenDaten;
			TextBoxArtikelCodeBis.FirmenDaten = _FirmenDaten;
            TextBoxArtikelCodeVon.ArtikelViewList = _FirmenDaten.ArtikelViewList();
			TextBoxArtikelCodeBis.ArtikelViewList = _FirmenDaten.ArtikelViewList();
			ComboBoxPreislisteVon.Konstanten = _FirmenDaten.Konstanten.Preisliste;
			// In the run, only a selection whose SelectedKonstanteNummer is above 0 counts as a
			// real price list; any other selection means the article master price is the source,
			// or no target list is used.
			ComboBoxPreislisteVon.SelectedIndex = 0;
			ComboBoxPreislisteAuf.Konstanten = _FirmenDaten.Konstanten.Preisliste;
			ComboBoxPreislisteAuf.SelectedIndex = 0;
			ComboBoxWarengruppeVon.Konstanten  = _FirmenDaten.Konstanten.Warengruppen;
			ComboBoxWarengruppeBis.Konstanten = _FirmenDaten.Konstanten.Warengruppen;
			ComboBoxWarengruppeVon.SelectedIndex = 0;
			ComboBoxWarengruppeBis.SelectedIndex = ComboBoxWarengruppeBis.Items.Count-1;
			ComboBoxRunden.SelectedIndex = 0;
			YesNoControlVKPreis0Umrechnen.Value = true;
			// 01.01.1900 is the date LabelDatumInfo declares as empty, so by default no lower
			// bound is placed on the source list's valid-from date.
			DateTimePickerGueltigAbVon.Value = new DateTime(1900,1,1);
		}
		#region Vom Komponenten-Designer generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
			this.LabelGueltigabBis = new System.Windows.Forms.Label();
			this.DateTimePickerGueltigAbAuf = new System.Windows.Forms.DateTimePicker();
			this.ComboBoxRunden = new System.Windows.Forms.ComboBox();
			this.LabelVKPreisAuf = new System.Windows.Forms.Label();
			this.LabelKursNeu = new System.Windows.Forms.Label();
			this.LabelGueltigAbAuf = new System.Windows.Forms.Label();
			this.LabelPreislisteAuf = new System.Windows.Forms.Label();
			this.ComboBoxPreislisteAuf = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.LabelWarengruppeBis = new System.Windows.Forms.Label();
			this.ComboBoxWarengruppeBis = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.ComboBoxWarengruppeVon = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.TextBoxVKPreisAuf = new DAL.Common.Forms.PreisTextBox();
			this.TextBoxVKPreisVon = new DAL.Common.Forms.PreisTextBox();
			this.TextBoxKursNeu = new DAL.Common.Forms.PreisTextBox();
			this.TextBoxKursAlt = new DAL.Common.Forms.PreisTextBox();
			this.DateTimePickerGueltigAbBis = new System.Windows.Forms.DateTimePicker();
			this.DateTimePickerGueltigAbVon = new System.Windows.Forms.DateTimePicker();
			this.LabelWarengruppeVon = new System.Windows.Forms.Label();
			this.Label3 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.Label1 = new System.Windows.Forms.Label();
			this.LabelSaetze = new System.Windows.Forms.Label();
			this.LabelArtikelTotal = new System.Windows.Forms.Label();
			this.LabelAnzArtikel = new System.Windows.Forms.Label();
			this.Labelrundung = new System.Windows.Forms.Label();
			this.TextBoxArtikelCodeBis = new DAL.Artikel.Forms.TextBoxArtikelCode();
			this.TextBoxArtikelCodeVon = new DAL.Artikel.Forms.TextBoxArtikelCode();
			this.LabelVerkaufspreis0umrechnen = new System.Windows.Forms.Label();
			this.YesNoControlVKPreis0Umrechnen = new Teslab.YesNoControl.YesNoControl();
			this.LabelKursAlt = new System.Windows.Forms.Label();
			this.LabelGueltigAbVon = new System.Windows.Forms.Label();
			this.ComboBoxPreislisteVon = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.TextBoxArtikelnummerVon = new DAL.Artikel.Forms.TextBoxArtikel();
			this.TextBoxArtikelnummerBis = new DAL.Artikel.Forms.TextBoxArtikel();
			this.LabelArtikelnummerBis = new System.Windows.Forms.Label();
			this.LabelArtikelnummerVon = new System.Windows.Forms.Label();
			this.LabelVKPreisVon = new System.Windows.Forms.Label();
			this.LabelPreislisteVon = new System.Windows.Forms.Label();
			this.LabelArtikelcodeBis = new System.Windows.Forms.Label();
			this.LabelArtikelcodeVON = new System.Windows.Forms.Label();
			this.LabelDatumInfo = new System.Windows.Forms.Label();
			this.Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Controls.Add(this.LabelDatumInfo);
			this.Panel.Controls.Add(this.LabelGueltigabBis);
			this.Panel.Controls.Add(this.DateTimePickerGueltigAbAuf);
			this.Panel.Controls.Add(this.ComboBoxRunden);
			this.Panel.Controls.Add(this.LabelVKPreisAuf);
			this.Panel.Controls.Add(this.LabelKursNeu);
			this.Panel.Controls.Add(this.LabelGueltigAbAuf);
			this.Panel.Controls.Add(this.LabelPreislisteAuf);
			this.Panel.Controls.Add(this.ComboBoxPreislisteAuf);
			this.Panel.Controls.Add(this.LabelWarengruppeBis);
			this.Panel.Controls.Add(this.ComboBoxWarengruppeBis);
			this.Panel.Controls.Add(this.ComboBoxWarengruppeVon);
			this.Panel.Controls.Add(this.TextBoxVKPreisAuf);
			this.Panel.Controls.Add(this.TextBoxVKPreisVon);
			this.Panel.Controls.Add(this.TextBoxKursNeu);
			this.Panel.Controls.Add(this.TextBoxKursAlt);
			this.Panel.Controls.Add(this.DateTimePickerGueltigAbBis);
			this.Panel.Controls.Add(this.DateTimePickerGueltigAbVon);
			this.Panel.Controls.Add(this.LabelWarengruppeVon);
			this.Panel.Controls.Add(this.Label3);
			this.Panel.Controls.Add(this.Label2);
			this.Panel.Controls.Add(this.Label1);
			this.Panel.Controls.Add(this.LabelSaetze);
			this.Panel.Controls.Add(this.LabelArtikelTotal);
			this.Panel.Controls.Add(this.LabelAnzArtikel);
			this.Panel.Controls.Add(this.Labelrundung);
			this.Panel.Controls.Add(this.TextBoxArtikelCodeBis);
			this.Panel.Controls.Add(this.TextBoxArtikelCodeVon);
			this.Panel.Controls.Add(this.LabelVerkaufspreis0umrechnen);
			this.Panel.Controls.Add(this.YesNoControlVKPreis0Umrechnen);
			this.Panel.Controls.Add(this.LabelKursAlt);
			this.Panel.Controls.Add(this.LabelGueltigAbVon);
			this.Panel.Controls.Add(this.ComboBoxPreislisteVon);
			this.Panel.Controls.Add(this.TextBoxArtikelnummerVon);
			this.Panel.Controls.Add(this.TextBoxArtikelnummerBis);
			this.Panel.Controls.Add(this.LabelArtikelnummerBis);
			this.Panel.Controls.Add(this.LabelArtikelnummerVon);
			this.Panel.Controls.Add(this.LabelVKPreisVon);
			this.Panel.Controls.Add(this.LabelPreislisteVon);
			this.Panel.Controls.Add(this.LabelArtikelcodeBis);
			this.Panel.Controls.Add(this.LabelArtikelcodeVON);
			this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.Panel.Location = new System.Drawing.Point(0, 0);
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(728, 276);
			this.Panel.TabIndex = 0;
			// 
			// LabelGueltigabBis
			// 
			this.LabelGueltigabBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelGueltigabBis.Location = new System.Drawing.Point(410, 114);
			this.LabelGueltigabBis.Name = "LabelGueltigabBis";
			this.LabelGueltigabBis.Size = new System.Drawing.Size(31, 20);
			this.LabelGueltigabBis.TabIndex = 277;
			this.LabelGueltigabBis.Text = "bis";
			// 
			// DateTimePickerGueltigAbAuf
			// 
			this.DateTimePickerGueltigAbAuf.Location = new System.Drawing.Point(448, 140);
			this.DateTimePickerGueltigAbAuf.Name = "DateTimePickerGueltigAbAuf";
			this.DateTimePickerGueltigAbAuf.Size = new System.Drawing.Size(198, 20);
			this.DateTimePickerGueltigAbAuf.TabIndex = 11;
			// 
			// ComboBoxRunden
			// 
			this.ComboBoxRunden.FormattingEnabled = true;
			this.ComboBoxRunden.Items.AddRange(new object[] {
																"0,01",
																"0,1",
																"1",
																"10",
																"100"});
			this.ComboBoxRunden.Location = new System.Drawing.Point(164, 243);
			this.ComboBoxRunden.Name = "ComboBoxRunden";
			this.ComboBoxRunden.Size = new System.Drawing.Size(198, 21);
			this.ComboBoxRunden.TabIndex = 17;
			// 
			// LabelVKPreisAuf
			// 
			this.LabelVKPreisAuf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelVKPreisAuf.Location = new System.Drawing.Point(410, 191);
			this.LabelVKPreisAuf.Name = "LabelVKPreisAuf";
			this.LabelVKPreisAuf.Size = new System.Drawing.Size(31, 20);
			this.LabelVKPreisAuf.TabIndex = 274;
			this.LabelVKPreisAuf.Text = "auf";
			// 
			// LabelKursNeu
			// 
			this.LabelKursNeu.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelKursNeu.Location = new System.Drawing.Point(410, 165);
			this.LabelKursNeu.Name = "LabelKursNeu";
			this.LabelKursNeu.Size = new System.Drawing.Size(31, 20);
			this.LabelKursNeu.TabIndex = 273;
			this.LabelKursNeu.Text = "neu";
			// 
			// LabelGueltigAbAuf
			// 
			this.LabelGueltigAbAuf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelGueltigAbAuf.Location = new System.Drawing.Point(410, 140);
			this.LabelGueltigAbAuf.Name = "LabelGueltigAbAuf";
			this.LabelGueltigAbAuf.Size = new System.Drawing.Size(31, 20);
			this.LabelGueltigAbAuf.TabIndex = 272;
			this.LabelGueltigAbAuf.Text = "auf";
			// 
			// LabelPreislisteAuf
			// 
			this.LabelPreislisteAuf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelPreislisteAuf.Location = new System.Drawing.Point(410, 88);
			this.LabelPreislisteAuf.Name = "LabelPreislisteAuf";
			this.LabelPreislisteAuf.Size = new System.Drawing.Size(31, 20);
			this.LabelPreislisteAuf.TabIndex = 271;
			this.LabelPreislisteAuf.Text = "auf";
			// 
			// ComboBoxPreislisteAuf
			// 
			this.ComboBoxPreislisteAuf.DefaultValue = null;
			this.ComboBoxPreislisteAuf.Konstanten = null;
			this.ComboBoxPreislisteAuf.Location = new System.Drawing.Point(448, 88);
			this.ComboBoxPreislisteAuf.Name = "ComboBoxPreislisteAuf";
			this.ComboBoxPreislisteAuf.SelectedKonstante = null;
			this.ComboBoxPreislisteAuf.SelectedKonstanteNummer = -1;
			this.ComboBoxPreislisteAuf.SelectedKonstanteWert = "";
			this.ComboBoxPreislisteAuf.Size = new System.Drawing.Size(198, 21);
			this.ComboBoxPreislisteAuf.TabIndex = 8;
			// 
			// LabelWarengruppeBis
			// 
			this.LabelWarengruppeBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelWarengruppeBis.Location = new System.Drawing.Point(410, 10);
			this.LabelWarengruppeBis.Name = "LabelWarengruppeBis";
			this.LabelWarengruppeBis.Size = new System.Drawing.Size(31, 20);
			this.LabelWarengruppeBis.TabIndex = 269;
			this.LabelWarengruppeBis.Text = "bis";
			// 
			// ComboBoxWarengruppeBis
			// 
			this.ComboBoxWarengruppeBis.DefaultValue = null;
			this.ComboBoxWarengruppeBis.Konstanten = null;
			this.ComboBoxWarengruppeBis.Location = new System.Drawing.Point(448, 10);
			this.ComboBoxWarengruppeBis.Name = "ComboBoxWarengruppeBis";
			this.ComboBoxWarengruppeBis.SelectedKonstante = null;
			this.ComboBoxWarengruppeBis.SelectedKonstanteNummer = -1;
			this.ComboBoxWarengruppeBis.SelectedKonstanteWert = "";
			this.ComboBoxWarengruppeBis.Size = new System.Drawing.Size(198, 21);
			this.ComboBoxWarengruppeBis.TabIndex = 2;
			// 
			// ComboBoxWarengruppeVon
			// 
			this.ComboBoxWarengruppeVon.DefaultValue = null;
			this.ComboBoxWarengruppeVon.Konstanten = null;
			this.ComboBoxWarengruppeVon.Location = new System.Drawing.Point(164, 10);
			this.ComboBoxWarengruppeVon.Name = "ComboBoxWarengruppeVon";
			this.ComboBoxWarengruppeVon.SelectedKonstante = null;
			this.ComboBoxWarengruppeVon.SelectedKonstanteNummer = -1;
			this.ComboBoxWarengruppeVon.SelectedKonstanteWert = "";
			this.ComboBoxWarengruppeVon.Size = new System.Drawing.Size(198, 21);
			this.ComboBoxWarengruppeVon.TabIndex = 1;
			// 
			// TextBoxVKPreisAuf
			// 
			this.TextBoxVKPreisAuf.AllowNegativeNumbers = false;
			this.TextBoxVKPreisAuf.Decimal = 2;
			this.TextBoxVKPreisAuf.Location = new System.Drawing.Point(448, 191);
			this.TextBoxVKPreisAuf.Name = "TextBoxVKPreisAuf";
			this.TextBoxVKPreisAuf.Size = new System.Drawing.Size(198, 20);
			this.TextBoxVKPreisAuf.TabIndex = 15;
			this.TextBoxVKPreisAuf.Text = "0,00";
			this.TextBoxVKPreisAuf.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxVKPreisAuf.Value = 0;
			// 
			// TextBoxVKPreisVon
			// 
			this.TextBoxVKPreisVon.AllowNegativeNumbers = false;
			this.TextBoxVKPreisVon.Decimal = 2;
			this.TextBoxVKPreisVon.Location = new System.Drawing.Point(164, 191);
			this.TextBoxVKPreisVon.Name = "TextBoxVKPreisVon";
			this.TextBoxVKPreisVon.Size = new System.Drawing.Size(198, 20);
			this.TextBoxVKPreisVon.TabIndex = 14;
			this.TextBoxVKPreisVon.Text = "0,00";
			this.TextBoxVKPreisVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxVKPreisVon.Value = 0;
			// 
			// TextBoxKursNeu
			// 
			this.TextBoxKursNeu.AllowNegativeNumbers = false;
			this.TextBoxKursNeu.Decimal = 4;
			this.TextBoxKursNeu.Location = new System.Drawing.Point(448, 166);
			this.TextBoxKursNeu.Name = "TextBoxKursNeu";
			this.TextBoxKursNeu.Size = new System.Drawing.Size(198, 20);
			this.TextBoxKursNeu.TabIndex = 13;
			this.TextBoxKursNeu.Text = "0,00";
			this.TextBoxKursNeu.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxKursNeu.Value = 0;
			// 
			// TextBoxKursAlt
			// 
			this.TextBoxKursAlt.AllowNegativeNumbers = false;
			this.TextBoxKursAlt.Decimal = 4;
			this.TextBoxKursAlt.Location = new System.Drawing.Point(164, 165);
			this.TextBoxKursAlt.Name = "TextBoxKursAlt";
			this.TextBoxKursAlt.Size = new System.Drawing.Size(198, 20);
			this.TextBoxKursAlt.TabIndex = 12;
			this.TextBoxKursAlt.Text = "0,00";
			this.TextBoxKursAlt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxKursAlt.Value = 0;
			// 
			// DateTimePickerGueltigAbBis
			// 
			this.DateTimePickerGueltigAbBis.Location = new System.Drawing.Point(448, 114);
			this.DateTimePickerGueltigAbBis.Name = "DateTimePickerGueltigAbBis";
			this.DateTimePickerGueltigAbBis.Size = new System.Drawing.Size(198, 20);
			this.DateTimePickerGueltigAbBis.TabIndex = 10;
			// 
			// DateTimePickerGueltigAbVon
			// 
			this.DateTimePickerGueltigAbVon.Location = new System.Drawing.Point(164, 114);
			this.DateTimePickerGueltigAbVon.Name = "DateTimePickerGueltigAbVon";
			this.DateTimePickerGueltigAbVon.Size = new System.Drawing.Size(198, 20);
			this.DateTimePickerGueltigAbVon.TabIndex = 9;
			// 
			// LabelWarengruppeVon
			// 
			this.LabelWarengruppeVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelWarengruppeVon.Location = new System.Drawing.Point(14, 10);
			this.LabelWarengruppeVon.Name = "LabelWarengruppeVon";
			this.LabelWarengruppeVon.Size = new System.Drawing.Size(117, 21);
			this.LabelWarengruppeVon.TabIndex = 259;
			this.LabelWarengruppeVon.Text = "Warengruppe von";
			// 
			// Label3
			// 
			this.Label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label3.Location = new System.Drawing.Point(445, 246);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(99, 21);
			this.Label3.TabIndex = 257;
			this.Label3.Text = "Total Änderungen";
			// 
			// Label2
			// 
			this.Label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label2.Location = new System.Drawing.Point(550, 219);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(19, 21);
			this.Label2.TabIndex = 256;
			this.Label2.Text = "/";
			// 
			// Label1
			// 
			this.Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Label1.Location = new System.Drawing.Point(445, 219);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(46, 21);
			this.Label1.TabIndex = 255;
			this.Label1.Text = "Artikel";
			// 
			// LabelSaetze
			// 
			this.LabelSaetze.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelSaetze.Location = new System.Drawing.Point(575, 246);
			this.LabelSaetze.Name = "LabelSaetze";
			this.LabelSaetze.Size = new System.Drawing.Size(71, 21);
			this.LabelSaetze.TabIndex = 254;
			this.LabelSaetze.Text = "0";
			this.LabelSaetze.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// LabelArtikelTotal
			// 
			this.LabelArtikelTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelArtikelTotal.Location = new System.Drawing.Point(575, 219);
			this.LabelArtikelTotal.Name = "LabelArtikelTotal";
			this.LabelArtikelTotal.Size = new System.Drawing.Size(71, 21);
			this.LabelArtikelTotal.TabIndex = 253;
			this.LabelArtikelTotal.Text = "0";
			this.LabelArtikelTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// LabelAnzArtikel
			// 
			this.LabelAnzArtikel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelAnzArtikel.Location = new System.Drawing.Point(497, 219);
			this.LabelAnzArtikel.Name = "LabelAnzArtikel";
			this.LabelAnzArtikel.Size = new System.Drawing.Size(47, 21);
			this.LabelAnzArtikel.TabIndex = 252;
			this.LabelAnzArtikel.Text = "0";
			this.LabelAnzArtikel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Labelrundung
			// 
			this.Labelrundung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Labelrundung.Location = new System.Drawing.Point(14, 243);
			this.Labelrundung.Name = "Labelrundung";
			this.Labelrundung.Size = new System.Drawing.Size(130, 21);
			this.Labelrundung.TabIndex = 251;
			this.Labelrundung.Text = "Rundung auf";
			// 
			// TextBoxArtikelCodeBis
			// 
			this.TextBoxArtikelCodeBis.AllowNewArtikelnummer = false;
			this.TextBoxArtikelCodeBis.ArtikelItemView = null;
			this.TextBoxArtikelCodeBis.ArtikelViewList = null;
			this.TextBoxArtikelCodeBis.DefaultValue = null;
			this.TextBoxArtikelCodeBis.FilteredArtikelViewList = null;
			this.TextBoxArtikelCodeBis.FirmenDaten = null;
			this.TextBoxArtikelCodeBis.Location = new System.Drawing.Point(448, 62);
			this.TextBoxArtikelCodeBis.Name = "TextBoxArtikelCodeBis";
			this.TextBoxArtikelCodeBis.Size = new System.Drawing.Size(257, 23);
			this.TextBoxArtikelCodeBis.TabIndex = 6;
			// 
			// TextBoxArtikelCodeVon
			// 
			this.TextBoxArtikelCodeVon.AllowNewArtikelnummer = false;
			this.TextBoxArtikelCodeVon.ArtikelItemView = null;
			this.TextBoxArtikelCodeVon.ArtikelViewList = null;
			this.TextBoxArtikelCodeVon.DefaultValue = null;
			this.TextBoxArtikelCodeVon.FilteredArtikelViewList = null;
			this.TextBoxArtikelCodeVon.FirmenDaten = null;
			this.TextBoxArtikelCodeVon.Location = new System.Drawing.Point(164, 62);
			this.TextBoxArtikelCodeVon.Name = "TextBoxArtikelCodeVon";
			this.TextBoxArtikelCodeVon.Size = new System.Drawing.Size(234, 23);
			this.TextBoxArtikelCodeVon.TabIndex = 5;
			// 
			// LabelVerkaufspreis0umrechnen
			// 
			this.LabelVerkaufspreis0umrechnen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelVerkaufspreis0umrechnen.Location = new System.Drawing.Point(14, 217);
			this.LabelVerkaufspreis0umrechnen.Name = "LabelVerkaufspreis0umrechnen";
			this.LabelVerkaufspreis0umrechnen.Size = new System.Drawing.Size(223, 21);
			this.LabelVerkaufspreis0umrechnen.TabIndex = 249;
			this.LabelVerkaufspreis0umrechnen.Text = "Nur Arikel mit Verkaufspreis 0 umrechnen";
			// 
			// YesNoControlVKPreis0Umrechnen
			// 
			this.YesNoControlVKPreis0Umrechnen.Auswahl1 = "&Ja";
			this.YesNoControlVKPreis0Umrechnen.Auswahl2 = "&Nein";
			this.YesNoControlVKPreis0Umrechnen.Location = new System.Drawing.Point(255, 217);
			this.YesNoControlVKPreis0Umrechnen.Name = "YesNoControlVKPreis0Umrechnen";
			this.YesNoControlVKPreis0Umrechnen.Size = new System.Drawing.Size(107, 23);
			this.YesNoControlVKPreis0Umrechnen.TabIndex = 16;
			this.YesNoControlVKPreis0Umrechnen.Value = true;
			// 
			// LabelKursAlt
			// 
			this.LabelKursAlt.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelKursAlt.Location = new System.Drawing.Point(14, 165);
			this.LabelKursAlt.Name = "LabelKursAlt";
			this.LabelKursAlt.Size = new System.Drawing.Size(130, 21);
			this.LabelKursAlt.TabIndex = 247;
			this.LabelKursAlt.Text = "Kurs alt";
			// 
			// LabelGueltigAbVon
			// 
			this.LabelGueltigAbVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelGueltigAbVon.Location = new System.Drawing.Point(14, 114);
			this.LabelGueltigAbVon.Name = "LabelGueltigAbVon";
			this.LabelGueltigAbVon.Size = new System.Drawing.Size(131, 21);
			this.LabelGueltigAbVon.TabIndex = 245;
			this.LabelGueltigAbVon.Text = "gültig ab von";
			// 
			// ComboBoxPreislisteVon
			// 
			this.ComboBoxPreislisteVon.DefaultValue = null;
			this.ComboBoxPreislisteVon.Konstanten = null;
			this.ComboBoxPreislisteVon.Location = new System.Drawing.Point(164, 88);
			this.ComboBoxPreislisteVon.Name = "ComboBoxPreislisteVon";
			this.ComboBoxPreislisteVon.SelectedKonstante = null;
			this.ComboBoxPreislisteVon.SelectedKonstanteNummer = -1;
			this.ComboBoxPreislisteVon.SelectedKonstanteWert = "";
			this.ComboBoxPreislisteVon.Size = new System.Drawing.Size(198, 21);
			this.ComboBoxPreislisteVon.TabIndex = 7;
			// 
			// TextBoxArtikelnummerVon
			// 
			this.TextBoxArtikelnummerVon.ArtikelItemView = null;
			this.TextBoxArtikelnummerVon.DefaultValue = null;
			this.TextBoxArtikelnummerVon.Location = new System.Drawing.Point(164, 36);
			this.TextBoxArtikelnummerVon.MaxLength = 9;
			this.TextBoxArtikelnummerVon.Name = "TextBoxArtikelnummerVon";
			this.TextBoxArtikelnummerVon.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.Artikelnummer;
			this.TextBoxArtikelnummerVon.Size = new System.Drawing.Size(198, 20);
			this.TextBoxArtikelnummerVon.TabIndex = 3;
			this.TextBoxArtikelnummerVon.Text = "0";
			this.TextBoxArtikelnummerVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TextBoxArtikelnummerBis
			// 
			this.TextBoxArtikelnummerBis.ArtikelItemView = null;
			this.TextBoxArtikelnummerBis.DefaultValue = null;
			this.TextBoxArtikelnummerBis.Location = new System.Drawing.Point(448, 36);
			this.TextBoxArtikelnummerBis.MaxLength = 9;
			this.TextBoxArtikelnummerBis.Name = "TextBoxArtikelnummerBis";
			this.TextBoxArtikelnummerBis.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.Artikelnummer;
			this.TextBoxArtikelnummerBis.Size = new System.Drawing.Size(198, 20);
			this.TextBoxArtikelnummerBis.TabIndex = 4;
			this.TextBoxArtikelnummerBis.Text = "999999999";
			this.TextBoxArtikelnummerBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelArtikelnummerBis
			// 
			this.LabelArtikelnummerBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelArtikelnummerBis.Location = new System.Drawing.Point(410, 36);
			this.LabelArtikelnummerBis.Name = "LabelArtikelnummerBis";
			this.LabelArtikelnummerBis.Size = new System.Drawing.Size(31, 20);
			this.LabelArtikelnummerBis.TabIndex = 241;
			this.LabelArtikelnummerBis.Text = "bis";
			// 
			// LabelArtikelnummerVon
			// 
			this.LabelArtikelnummerVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelArtikelnummerVon.Location = new System.Drawing.Point(14, 36);
			this.LabelArtikelnummerVon.Name = "LabelArtikelnummerVon";
			this.LabelArtikelnummerVon.Size = new System.Drawing.Size(142, 20);
			this.LabelArtikelnummerVon.TabIndex = 240;
			this.LabelArtikelnummerVon.Text = "Artikelnummer von";
			// 
			// LabelVKPreisVon
			// 
			this.LabelVKPreisVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelVKPreisVon.Location = new System.Drawing.Point(14, 191);
			this.LabelVKPreisVon.Name = "LabelVKPreisVon";
			this.LabelVKPreisVon.Size = new System.Drawing.Size(130, 21);
			this.LabelVKPreisVon.TabIndex = 236;
			this.LabelVKPreisVon.Text = "VK-Preis von";
			// 
			// LabelPreislisteVon
			// 
			this.LabelPreislisteVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelPreislisteVon.Location = new System.Drawing.Point(14, 88);
			this.LabelPreislisteVon.Name = "LabelPreislisteVon";
			this.LabelPreislisteVon.Size = new System.Drawing.Size(117, 21);
			this.LabelPreislisteVon.TabIndex = 214;
			this.LabelPreislisteVon.Text = "Preisliste von";
			// 
			// LabelArtikelcodeBis
			// 
			this.LabelArtikelcodeBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelArtikelcodeBis.Location = new System.Drawing.Point(410, 62);
			this.LabelArtikelcodeBis.Name = "LabelArtikelcodeBis";
			this.LabelArtikelcodeBis.Size = new System.Drawing.Size(31, 20);
			this.LabelArtikelcodeBis.TabIndex = 208;
			this.LabelArtikelcodeBis.Text = "bis";
			// 
			// LabelArtikelcodeVON
			// 
			this.LabelArtikelcodeVON.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelArtikelcodeVON.Location = new System.Drawing.Point(14, 62);
			this.LabelArtikelcodeVON.Name = "LabelArtikelcodeVON";
			this.LabelArtikelcodeVON.Size = new System.Drawing.Size(130, 20);
			this.LabelArtikelcodeVON.TabIndex = 207;
			this.LabelArtikelcodeVON.Text = "Artikelcode von";
			// 
			// LabelDatumInfo
			// 
			this.LabelDatumInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelDatumInfo.Location = new System.Drawing.Point(161, 140);
			this.LabelDatumInfo.Name = "LabelDatumInfo";
			this.LabelDatumInfo.Size = new System.Drawing.Size(223, 21);
			this.LabelDatumInfo.TabIndex = 278;
			this.LabelDatumInfo.Text = "01.01.1900 steht für ein leeres Datum";
			// 
			// PreisListenAenderung
			// 
			this.Controls.Add(this.Panel);
			this.HeaderText = "autom. Preislistenänderung";
			this.Name = "PreisListenAenderung";
			this.Size = new System.Drawing.Size(728, 512);
			this.Panel.ResumeLayout(false);
			this.Panel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Both rates are checked before confirmation: Kurs neu is a divisor in Umrechnen, and the
		/// ratio of the two also scales graduated prices.
		/// </summary>
		public void PreisListeAendern(object sender, System.EventArgs e)
		{
			if (TextBoxKursAlt.Value <= 0)
			{
				MessageBox.Show("Kurs alt muss > 0 sein!","Preislistenänderung",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				
			}
			else
			{
				if (TextBoxKursNeu.Value <= 0)
				{
					MessageBox.Show("Kurs neu muss > 0 sein!","Preislistenänderung",MessageBoxButtons.OK,MessageBoxIcon.Warning);
				}
				else
				{
					if (MessageBox.Show("Sind die Angaben korrekt?","Preislistenänderung",MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.Yes)
						PreisListeAenderungslauf();
				}
			}
		}
		/// <summary>
		/// Processes each selected article once. Without a target list, it updates
		/// Artikel.Verkaufspreis and the graduated prices in place. With a target list, it writes
		/// the newest target-list row, creating one if none exists. Every write is executed
		/// immediately inside the loop, so an exception leaves earlier articles already changed and
		/// is passed on to the caller.
		/// </summary>
		public void PreisListeAenderungslauf()
		{
			// Read once so that toggling the control during the run cannot change behaviour
			// part-way.
			bool _tmpVKPreisnullUmrechnen = YesNoControlVKPreis0Umrechnen.Value;
			int Saetze = 0;
			int Artikel = 0;
			Guid _tmpVerrechnungsMengeEinheit=Guid.Empty;
			Guid _tmpArtikelID=Guid.Empty;
			Guid _tmpLastArtikelID=Guid.Empty;
			double _tmpVKPreis=0;
			double _tmpVKPreisNeu=0;
			double _tmpVKPreisAlt=0;
			double _tmpFaktor=1;
			double _tmpVerrechnungsMenge=0;
			DateTime _tmpGueltikkeitAb;
			bool _Aenderung=false;
			Guid PreislisteVon = Guid.Empty;
			// Guid.Empty stands for "use the article master price" as source; for the target it
			// selects in-place updating instead of writing a price list.
			if (ComboBoxPreislisteVon.SelectedKonstanteNummer>0)
				PreislisteVon = ComboBoxPreislisteVon.SelectedKonstante.ID;
			Guid PreislisteAuf = Guid.Empty;
			if (ComboBoxPreislisteAuf.SelectedKonstanteNummer>0)
				PreislisteAuf = ComboBoxPreislisteAuf.SelectedKonstante.ID;
			string ArtCodeVon = TextBoxArtikelCodeVon.TextBoxArtikelCodeNormal.Text.Trim();
			string ArtCodeBis = TextBoxArtikelCodeBis.TextBoxArtikelCodeNormal.Text.Trim();
			string ArtNrVon = ArtikelnummerConverter.ToDBValue(TextBoxArtikelnummerVon.Text);
			string ArtNrBis = ArtikelnummerConverter.ToDBValue(TextBoxArtikelnummerBis.Text);
			// Goods-group bounds are passed as the constants' numbers in text form, not as IDs.
			string WarenGruppeVon = ComboBoxWarengruppeVon.SelectedKonstanteNummer.ToString();
			string WarenGruppeBis = ComboBoxWarengruppeBis.SelectedKonstanteNummer.ToString();
			try
			{
				PreislisteArtikelStammDataAdapter	PreisListenStammdataAdapter = new PreislisteArtikelStammDataAdapter(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, ArtNrVon, ArtNrBis, ArtCodeVon, ArtCodeBis, WarenGruppeVon, WarenGruppeBis, PreislisteVon, DateTimePickerGueltigAbVon.Value, DateTimePickerGueltigAbBis.Value);
				DataSet PreisListenStammData = new DataSet();
				PreisListenStammdataAdapter.Fill(PreisListenStammData);
				// Counts joined rows, not distinct articles, so an article with several matching
				// price-list or graduated-price rows makes this total exceed the final article
				// count.
				LabelArtikelTotal.Text = PreisListenStammData.Tables[0].Rows.Count.ToString();
				// Refresh repaints immediately, because the loop runs on the UI thread and would
				// otherwise show nothing until it ends.
				LabelArtikelTotal.Refresh();
				// One command object is reused for every article; its parameters are cleared and
				// re-added per execution.
				DBAL.SQL.Client.SqlCommand UpdateArtikelCommand = new DBAL.SQL.Client.SqlCommand();
				UpdateArtikelCommand.Connection = _FirmenDaten.Database.ServerConnection;
				UpdateArtikelCommand.CommandTimeout = 300;
				UpdateArtikelCommand.CommandText = "UPDATE $ARTIKEL$ SET Verkaufspreis = @Verkaufspreis, Verkaufspreisdatum = @Verkaufspreisdatum WHERE ID = @ID";
				UpdateArtikelCommand.CommandText = _FirmenDaten.Tabellennamen.ReplaceTablenames(UpdateArtikelCommand.CommandText);

				DBAL.SQL.Client.SqlCommand UpdateArtikelStaffelpreisCommand = new DBAL.SQL.Client.SqlCommand();
				UpdateArtikelStaffelpreisCommand.Connection = _FirmenDaten.Database.ServerConnection;
				UpdateArtikelStaffelpreisCommand.CommandTimeout = 300;
				UpdateArtikelStaffelpreisCommand.CommandText = "UPDATE $ARTIKELSTAFFELPREIS$ SET Preis1 = @Preis1, Preis2 = @Preis2, Preis3 = @Preis3, Preis4 = @Preis4, Preis5 = @Preis5, Preis6 = @Preis6, Preis7 = @Preis7, Preis8 = @Preis8, Preis9 = @Preis9, Preis10 = @Preis10 WHERE (ArtikelID = @ArtikelID)";
				UpdateArtikelStaffelpreisCommand.CommandText = _FirmenDaten.Tabellennamen.ReplaceTablenames(UpdateArtikelStaffelpreisCommand.CommandText);

				PreislisteDataAdapter PreisListeDataAdapter = new PreislisteDataAdapter(_FirmenDaten.Database.ServerConnection,_FirmenDaten.Tabellennamen);
				// TOP 1 with valid-from descending fetches only the newest row of the target list
				// for an article, which is the row that will be overwritten.
				PreisListeDataAdapter.SelectCommand.CommandText = "SELECT TOP 1 * FROM $PREISLISTEN$ WHERE Preisliste = @Preisliste AND ArtikelID = @ArtikelID ORDER BY GültikkeitAb desc";
				PreisListeDataAdapter.SelectCommand.CommandText = _FirmenDaten.Tabellennamen.ReplaceTablenames(PreisListeDataAdapter.SelectCommand.CommandText);
				DataSet PreisListenDataSet = new DataSet();
				LabelAnzArtikel.Text = Artikel.ToString();
				LabelAnzArtikel.Refresh();
				foreach (DataRow PreisListenRow in PreisListenStammData.Tables[0].Rows)
				{
					Artikel = Artikel + 1;
					LabelAnzArtikel.Text = Artikel.ToString();
					LabelAnzArtikel.Refresh();
					_Aenderung = false;
					// The join yields several rows per article. Only the first row, which holds
					// the newest source price-list entry, passes the comparison with the previous
					// ID. Any further rows for the same article are skipped.
					_tmpArtikelID = (System.Guid)PreisListenRow["ArtikelID"];
					if (_tmpArtikelID !=_tmpLastArtikelID)
					{
						if (PreislisteAuf == Guid.Empty) // Alte Preisliste wird nicht aufgedatet.
						{
							// An article with no usable source price is skipped: a null master
							// price when no source list is chosen, or no matching source
							// price-list row when one is chosen.
							if ((PreislisteVon ==Guid.Empty&& !(PreisListenRow["Artikelverkaufspreis"] == System.DBNull.Value))||(!(PreislisteVon ==Guid.Empty)&& !(PreisListenRow["Preislisteverkaufspreis"] == System.DBNull.Value)))
							{
								if (PreislisteVon ==Guid.Empty)
									_tmpVKPreis = System.Convert.ToDouble(PreisListenRow["Artikelverkaufspreis"]);
								else
									_tmpVKPreis = System.Convert.ToDouble(PreisListenRow["Preislisteverkaufspreis"]);
								// With the toggle on, only a source price of exactly 0 passes;
								// with it off, every price passes.
								if (_tmpVKPreisnullUmrechnen == false || _tmpVKPreis == 0)
								{
									if (PreislisteVon ==Guid.Empty)
									{
										_tmpVerrechnungsMengeEinheit = (System.Guid)PreisListenRow["Artikelverrechnungsmengeeinheit"];
										_tmpVerrechnungsMenge = System.Convert.ToDouble(PreisListenRow["ArtikelVerrechnungseinheit"]);
										// Without a source list, the new price date is today; with
										// one, it is the valid-from date of the source row.
										_tmpGueltikkeitAb = System.DateTime.Today;
									}
									else
									{
										_tmpVerrechnungsMengeEinheit = (System.Guid)PreisListenRow["Preislisteverrechnungsmengeeinheit"];
										_tmpVerrechnungsMenge = System.Convert.ToDouble(PreisListenRow["PreislisteVerrechnungseinheit"]);
										_tmpGueltikkeitAb = System.Convert.ToDateTime(PreisListenRow["Preislistegültikkeitab"]);
									}
									_tmpVKPreisNeu = Umrechnen(_tmpVKPreis);

									// A missing master price is compared as 0, so a converted
									// price of 0 then causes no article update.
									if (!(PreisListenRow["Artikelverkaufspreis"] == System.DBNull.Value))
										_tmpVKPreisAlt = System.Convert.ToDouble(PreisListenRow["Artikelverkaufspreis"]);
									else
										_tmpVKPreisAlt = 0;

									// The article is written only when the converted price differs
									// from the stored master price. Exact double comparison
									// decides this.
									if (_tmpVKPreisNeu != _tmpVKPreisAlt)
									{
                                        _Aenderung = true;

                                        UpdateArtikelCommand.Parameters.Clear();
                                        UpdateArtikelCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@ID", _tmpArtikelID));
                                        UpdateArtikelCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Verkaufspreis", _tmpVKPreisNeu));
                                        UpdateArtikelCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Verkaufspreisdatum", _tmpGueltikkeitAb));
                                        UpdateArtikelCommand.ExecuteNonQuery();
                                    }

									// Neu die Staffelpreise umrechnen
									if (!(PreisListenRow["Preis1"] == DBNull.Value))
									{
										// The factor is old price divided by new price, and
										// graduated prices are divided by it. Example: source 10,
										// new 12 gives factor 0.8333, so a graduated price of 5
										// becomes 6. If the new price is 0 and the source is
										// nonzero, dividing by Kurs neu / Kurs alt applies the
										// plain rate ratio instead.
										if (_tmpVKPreisNeu == 0)
											_tmpFaktor = (_tmpVKPreis == 0) ? 1 : TextBoxKursNeu.Value / TextBoxKursAlt.Value;
										else
											_tmpFaktor = _tmpVKPreis / _tmpVKPreisNeu;
										// When the source price is 0 and the new price is nonzero,
										// the factor comes out as 0; resetting it to 1 keeps
										// graduated prices unchanged instead of dividing by zero.
										if (_tmpFaktor == 0)
											_tmpFaktor = 1;

                                        UpdateArtikelStaffelpreisCommand.Parameters.Clear();
                                        UpdateArtikelStaffelpreisCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@ArtikelID", _tmpArtikelID));

										// All ten parameters are always supplied, because the
										// update statement names Preis1 to Preis10; null columns
										// stay null.
										for (int i = 1; i < 11; i++)
										{
											if (!(PreisListenRow["Preis" + i.ToString()] == DBNull.Value))
											{
                                                UpdateArtikelStaffelpreisCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Preis" + i.ToString(), (Convert.ToDouble(PreisListenRow["Preis" + i.ToString()]) / _tmpFaktor)));
												// The graduated-price update is executed regardless,
												// but it counts as a change only if the factor is
												// not 1 and this price is nonzero.
												if (_tmpFaktor != 1 && Convert.ToDouble(PreisListenRow["Preis" + i.ToString()]) != 0)
													_Aenderung = true;
											}
											else
											{
                                                UpdateArtikelStaffelpreisCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Preis" + i.ToString(), DBNull.Value));
											}
										}
                                        UpdateArtikelStaffelpreisCommand.ExecuteNonQuery();
                                    }
								}
							}
						}
						else
						{
                            // Neue Preisliste generieren
							if ((PreislisteVon == Guid.Empty && !(PreisListenRow["Artikelverkaufspreis"] == System.DBNull.Value)) || (!(PreislisteVon == Guid.Empty) && !(PreisListenRow["Preislisteverkaufspreis"] == System.DBNull.Value)))
							{
								if (PreislisteVon == Guid.Empty)
									_tmpVKPreis = System.Convert.ToDouble(PreisListenRow["Artikelverkaufspreis"]);
								else
									_tmpVKPreis = System.Convert.ToDouble(PreisListenRow["Preislisteverkaufspreis"]);

								// In this branch every converted article counts as a change, even
								// if the stored target price ends up equal.
								if (_tmpVKPreisnullUmrechnen == false || _tmpVKPreis == 0)
								{
									_Aenderung = true;

									if (PreislisteVon == Guid.Empty)
									{
										_tmpVerrechnungsMengeEinheit = (System.Guid)PreisListenRow["Artikelverrechnungsmengeeinheit"];
										_tmpVerrechnungsMenge = System.Convert.ToDouble(PreisListenRow["ArtikelVerrechnungseinheit"]);
										_tmpGueltikkeitAb = System.DateTime.Today;

									}
									else
									{
										_tmpVerrechnungsMengeEinheit = (System.Guid)PreisListenRow["Preislisteverrechnungsmengeeinheit"];
										_tmpVerrechnungsMenge = System.Convert.ToDouble(PreisListenRow["PreislisteVerrechnungseinheit"]);
										_tmpGueltikkeitAb = System.Convert.ToDateTime(PreisListenRow["Preislistegültikkeitab"]);
									}
									_tmpVKPreisNeu = Umrechnen(_tmpVKPreis);

									// A target date counts only if its year is after 2000;
									// otherwise the source date or today is kept. This lets the
									// 1900 "empty" date fall through.
									if (DateTimePickerGueltigAbAuf.Value.Year > 2000)
										_tmpGueltikkeitAb = DateTimePickerGueltigAbAuf.Value;

									// The time is dropped so the stored valid-from is midnight of
									// the chosen day.
									_tmpGueltikkeitAb = new DateTime(_tmpGueltikkeitAb.Year, _tmpGueltikkeitAb.Month, _tmpGueltikkeitAb.Day, 0, 0, 0);

									PreisListeDataAdapter.SelectCommand.Parameters.Clear();
									PreisListeDataAdapter.SelectCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@ArtikelID", _tmpArtikelID));
									PreisListeDataAdapter.SelectCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Preisliste", PreislisteAuf));
									// The data set is cleared for each article, so Rows[0] below
									// always belongs to the current article.
									PreisListenDataSet.Clear();
									PreisListeDataAdapter.Fill(PreisListenDataSet);
									// With no existing target-list row, a new row with a fresh ID
									// is added; otherwise the newest existing row is overwritten,
									// including its valid-from date.
									if (PreisListenDataSet.Tables["Preislisten"].Rows.Count == 0)
									{
										DataRow PreisListenRowNeu = PreisListenDataSet.Tables["Preislisten"].NewRow();
										PreisListenRowNeu["ID"] = Guid.NewGuid();
										PreisListenRowNeu["ArtikelID"] = _tmpArtikelID;
										PreisListenRowNeu["Preisliste"] = PreislisteAuf;
										PreisListenDataSet.Tables["Preislisten"].Rows.Add(PreisListenRowNeu);

									}
									PreisListenDataSet.Tables["Preislisten"].Rows[0]["VerrechnungsmengeEinheit"] = _tmpVerrechnungsMengeEinheit;
									PreisListenDataSet.Tables["Preislisten"].Rows[0]["Verrechnungsmenge"] = _tmpVerrechnungsMenge;
									PreisListenDataSet.Tables["Preislisten"].Rows[0]["GültikkeitAb"] = _tmpGueltikkeitAb;
									PreisListenDataSet.Tables["Preislisten"].Rows[0]["Verkaufspreis"] = _tmpVKPreisNeu;
									// Writes either the insert or the modification of row 0
									// through the adapter's update commands.
									PreisListeDataAdapter.Update(PreisListenDataSet);
								}
							}
						}
						// Saetze counts changed articles, not individual SQL statements.
						if (_Aenderung)
						{
							Saetze = Saetze +1;
							LabelSaetze.Text = Saetze.ToString();
							LabelSaetze.Refresh();
						}
					}
					// Set for every row, including skipped duplicates, so consecutive rows of one
					// article are recognised.
					_tmpLastArtikelID = _tmpArtikelID;
				}
				PreisListenStammData.Dispose();
			}
			catch (Exception exp)
			{
				throw (exp);
			}
		}
		/// <summary>
		/// Converts one price. If VK-Preis von is nonzero and equals the price exactly, VK-Preis
		/// auf is used instead. The result is then multiplied by Kurs alt / Kurs neu and rounded. A
		/// source of 0 always yields 0, because substitution needs a nonzero match.
		/// </summary>
		public double Umrechnen (double Verkaufpreis)
		{
			double ret= Verkaufpreis;
			if (TextBoxVKPreisVon.Value!=0 && TextBoxVKPreisVon.Value==ret)
				ret = TextBoxVKPreisAuf.Value;

			// Example: 19.90 with Kurs alt 1.5 and Kurs neu 1.2 gives 24.875.
			ret = ret * TextBoxKursAlt.Value / TextBoxKursNeu.Value;
			// Continuing the example: index 2 gives 25, index 3 gives Round(2.4875)*10 = 20, and
			// index 4 gives Round(0.24875)*100 = 0. Math.Round's default rounds midpoints to the
			// even neighbour.
			switch (ComboBoxRunden.SelectedIndex)
			{
				case 4:
					return System.Math.Round(ret/100,0) * 100;
				case 3:
					return System.Math.Round(ret/10,0) * 10;
				case 2:
					return System.Math.Round(ret,0);
				case 1:
					return System.Math.Round(ret,1);
				// Index 0 and no selection (-1) both round to two decimals.
				default:
					return (System.Math.Round(ret,2));

			}
		}
	}
}
