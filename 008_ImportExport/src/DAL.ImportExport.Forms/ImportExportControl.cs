/*
 * A WinForms panel that collects a directory, one file per data type and number ranges for
 * addresses and articles, and shows per-type progress for an import or export. The FirmenDaten
 * constructor builds the processing order and maps each item type to its ImportExportInfo row.
 * Editing the path pushes it into _ImportExport and pulls back each type's file path. Clicking the
 * link can empty the database first, then copies the row files and the parsed ranges back into
 * _ImportExport. A running job calls SetItemCount and UpdateView to reset and advance a row.
 */
using System;
using System.Drawing;
using System.Collections;
using System.IO;

using System.Windows.Forms;

using DAL.Common;
using DAL.Common.Forms;
using DAL.Stammdaten;
using DAL.Stammdaten.Forms;
using DAL.Firmendaten;

namespace DAL.ImportExport.Forms {
	public class ImportExportControl : ControlBaseFirmenDaten {
		protected Teslab.DoubleTextBox.DoubleTextBox TextBoxKontaktnummerFrom;
		protected System.Windows.Forms.Label LabelVonAdressnummer;
		protected System.Windows.Forms.Label LabelPath;
		protected System.Windows.Forms.TextBox TextBoxPath;
		protected Teslab.DoubleTextBox.DoubleTextBox TextBoxKontaktnummerTo;
		protected System.Windows.Forms.Label LabelArtikelnummerVon;
		protected Teslab.DoubleTextBox.DoubleTextBox TextBoxArtikelBis;
		protected Teslab.DoubleTextBox.DoubleTextBox TextBoxArtikelVon;
		protected System.Windows.Forms.Label LabelArtikelnummerBis;
		protected System.Windows.Forms.Label LabelBisAdressnummer;
		protected System.Windows.Forms.LinkLabel LinkLabel;
	
		private ImportExportInfo ImportExportInfoAdressen;
		private ImportExportInfo ImportExportInfoKundendaten;
		private ImportExportInfo ImportExportInfoLieferantendaten;
		private ImportExportInfo ImportExportInfoVertreterprovisionen;
		private ImportExportInfo ImportExportInfoArtikel;
		private ImportExportInfo ImportExportInfoArtikelzusatzdaten;
		private ImportExportInfo ImportExportInfoEinkaufspreise;
		private ImportExportInfo ImportExportInfoPreislisten;
		private ImportExportInfo ImportExportInfoEinkaufskonditionen;
		private ImportExportInfo ImportExportInfoVerkaufskonditionen;
		private ImportExportInfo ImportExportInfoKonstanten;
		private ImportExportInfo ImportExportInfoTextbausteine;
		private ImportExportInfo ImportExportInfoRechnungsanschrift;
		private ImportExportInfo ImportExportInfoKundeninfo;
		private ImportExportInfo ImportExportInfoAktivitäten;
		private ImportExportInfo ImportExportInfoArtikelBatchnummer;
		protected ImportExportInfo ImportExportInfoInternetartikel;
		private ImportExportInfo ImportExportInfoArtikelstaffelpreise;
		private ImportExportInfo ImportExportInfoArtikelfremdsprache;
		private Teslab.AutoScalePanel.AutoScalePanel autoScalePanel1;
		private System.Windows.Forms.Label LabelFehler;
		private System.Windows.Forms.CheckBox chkbDelete;
		
		/// <summary>
		/// Starts null and is not set in this class; TextBoxPath_TextChanged and ImportExport_Click
		/// both dereference it, so it must be assigned before the user edits the path or clicks the
		/// link.
		/// </summary>
		protected ImportExport _ImportExport = null;

		/// <summary>
		/// Keyed by ImportExportItemTyp; a SortedList enumerates in key sort order, so loops over
		/// Keys do not follow _ImportExportReihenfolge.
		/// </summary>
		protected SortedList _ImportExportInfoControls = new SortedList();
		
		protected ArrayList _ImportExportReihenfolge = new ArrayList();

		/// <summary>
		/// Builds only the layout; the order list and the row map stay empty, so SetItemCount and
		/// UpdateView work only on instances made with the FirmenDaten constructor.
		/// </summary>
		public ImportExportControl() : base((FirmenDaten)null) { 
			InitializeComponent();
		}
	
		public ImportExportControl(FirmenDaten fd) : base(fd) {
			InitializeComponent();

			// Constants come first and addresses come before customer, supplier and
			// billing-address data; articles come before their add-on data, prices and conditions.
			// This fixes 19 types in processing order.
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.KONSTANTEN);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.ADRESSEN);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.KUNDENDATEN);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.LIEFERANTENDATEN);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.RECHNUNGSANSCHRIFT);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.KUNDENINFO);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.TEXTBAUSTEINE);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.ARTIKEL);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.INTERNETARTIKEL);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.ARTIKELZUSATZDATEN);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.EINKAUFSPREISE);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.PREISLISTEN);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.EINKAUFSKONDITIONEN);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.VERKAUFSKONDITIONEN);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.VERTRETERPROVISIONEN);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.AKTIVITÄTEN);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.ARTIKELBATCHNUMMER);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.STAFFELPREISE);
			this._ImportExportReihenfolge.Add(ImportExportItemTyp.ARTIKELFREMDSPRACHE);

			// Registers the same 19 types as the order list, one row each; an indexer assignment
			// with an existing key would replace that row rather than add a second.
			this._ImportExportInfoControls[ImportExportItemTyp.KONSTANTEN] = this.ImportExportInfoKonstanten;
			this._ImportExportInfoControls[ImportExportItemTyp.ADRESSEN] = this.ImportExportInfoAdressen;
			this._ImportExportInfoControls[ImportExportItemTyp.KUNDENDATEN] = this.ImportExportInfoKundendaten;
			this._ImportExportInfoControls[ImportExportItemTyp.LIEFERANTENDATEN] = this.ImportExportInfoLieferantendaten;
			this._ImportExportInfoControls[ImportExportItemTyp.RECHNUNGSANSCHRIFT] = this.ImportExportInfoRechnungsanschrift;
			this._ImportExportInfoControls[ImportExportItemTyp.KUNDENINFO] = this.ImportExportInfoKundeninfo;
			this._ImportExportInfoControls[ImportExportItemTyp.TEXTBAUSTEINE] = this.ImportExportInfoTextbausteine;
			this._ImportExportInfoControls[ImportExportItemTyp.ARTIKEL] = this.ImportExportInfoArtikel;
			this._ImportExportInfoControls[ImportExportItemTyp.INTERNETARTIKEL] = this.ImportExportInfoInternetartikel;
			this._ImportExportInfoControls[ImportExportItemTyp.VERTRETERPROVISIONEN] = this.ImportExportInfoVertreterprovisionen;
			this._ImportExportInfoControls[ImportExportItemTyp.ARTIKELZUSATZDATEN] = this.ImportExportInfoArtikelzusatzdaten;
			this._ImportExportInfoControls[ImportExportItemTyp.EINKAUFSPREISE] = this.ImportExportInfoEinkaufspreise;
			this._ImportExportInfoControls[ImportExportItemTyp.PREISLISTEN] = this.ImportExportInfoPreislisten;
			this._ImportExportInfoControls[ImportExportItemTyp.EINKAUFSKONDITIONEN] = this.ImportExportInfoEinkaufskonditionen;
			this._ImportExportInfoControls[ImportExportItemTyp.VERKAUFSKONDITIONEN] = this.ImportExportInfoVerkaufskonditionen;
			this._ImportExportInfoControls[ImportExportItemTyp.AKTIVITÄTEN] = this.ImportExportInfoAktivitäten;

			this._ImportExportInfoControls[ImportExportItemTyp.ARTIKELBATCHNUMMER] = this.ImportExportInfoArtikelBatchnummer;
			this._ImportExportInfoControls[ImportExportItemTyp.STAFFELPREISE] = this.ImportExportInfoArtikelstaffelpreise;
			this._ImportExportInfoControls[ImportExportItemTyp.ARTIKELFREMDSPRACHE] = this.ImportExportInfoArtikelfremdsprache;
		}
		
		/// <summary>
		/// A type without a registered row yields null from the map, and the Reset call then throws
		/// NullReferenceException.
		/// </summary>
		public void SetItemCount(ImportExportItemTyp ItemTyp, int ItemCount) {
			ImportExportInfo ii = (ImportExportInfo)this._ImportExportInfoControls[ItemTyp];
			ii.Reset(ItemCount);
		}

		/// <summary>
		/// Control.Invoke runs ii.Update(Success) on the row's UI thread and blocks until it
		/// finishes, so a worker thread may call this method directly.
		/// </summary>
		public void UpdateView(ImportExportItemTyp ItemTyp, bool Success) {
			ImportExportInfo ii = (ImportExportInfo)this._ImportExportInfoControls[ItemTyp];
			ii.Invoke(new ImportExportControl.UpdateMethod(ii.Update), new object[] {Success});
		}
		
		/// <summary>
		/// Matches ImportExportInfo.Update(bool) so it can be passed to Invoke.
		/// </summary>
		private delegate void UpdateMethod(bool success);

		/// <summary>
		/// Address numbers default to the range 0 to 999999 and article numbers to 0 to 999999999.
		/// All inputs and rows sit on autoScalePanel1, which fills the control.
		/// </summary>
		private void InitializeComponent() {
			this.TextBoxKontaktnummerFrom = new Teslab.DoubleTextBox.DoubleTextBox();
			this.LabelVonAdressnummer = new System.Windows.Forms.Label();
			this.LabelPath = new System.Windows.Forms.Label();
			this.TextBoxPath = new System.Windows.Forms.TextBox();
			this.TextBoxKontaktnummerTo = new Teslab.DoubleTextBox.DoubleTextBox();
			this.LabelArtikelnummerVon = new System.Windows.Forms.Label();
			this.TextBoxArtikelBis = new Teslab.DoubleTextBox.DoubleTextBox();
			this.TextBoxArtikelVon = new Teslab.DoubleTextBox.DoubleTextBox();
			this.LabelArtikelnummerBis = new System.Windows.Forms.Label();
			this.LabelBisAdressnummer = new System.Windows.Forms.Label();
			this.LinkLabel = new System.Windows.Forms.LinkLabel();
			this.LabelFehler = new System.Windows.Forms.Label();
			this.autoScalePanel1 = new Teslab.AutoScalePanel.AutoScalePanel();
			this.chkbDelete = new System.Windows.Forms.CheckBox();
			this.ImportExportInfoArtikelfremdsprache = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoArtikelstaffelpreise = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoArtikelBatchnummer = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoInternetartikel = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoArtikel = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoArtikelzusatzdaten = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoEinkaufspreise = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoPreislisten = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoAktivitäten = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoAdressen = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoVerkaufskonditionen = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoTextbausteine = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoKundeninfo = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoRechnungsanschrift = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoKonstanten = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoKundendaten = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoEinkaufskonditionen = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoLieferantendaten = new DAL.ImportExport.Forms.ImportExportInfo();
			this.ImportExportInfoVertreterprovisionen = new DAL.ImportExport.Forms.ImportExportInfo();
		
			this.autoScalePanel1.SuspendLayout();
		
			this.SuspendLayout();
		
			// ===> TextBoxKontaktnummerFrom
			this.TextBoxKontaktnummerFrom.AllowNegativeNumbers = false;
			this.TextBoxKontaktnummerFrom.Decimal = 0;
			this.TextBoxKontaktnummerFrom.Location = new System.Drawing.Point(179, 88);
			this.TextBoxKontaktnummerFrom.Name = "TextBoxKontaktnummerFrom";
			this.TextBoxKontaktnummerFrom.Size = new System.Drawing.Size(64, 20);
			this.TextBoxKontaktnummerFrom.TabIndex = 3;
			this.TextBoxKontaktnummerFrom.Text = "0";
			this.TextBoxKontaktnummerFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxKontaktnummerFrom.Value = 0;
			// <===
		
			// ===> LabelVonAdressnummer
			this.LabelVonAdressnummer.Location = new System.Drawing.Point(3, 88);
			this.LabelVonAdressnummer.Name = "LabelVonAdressnummer";
			this.LabelVonAdressnummer.Size = new System.Drawing.Size(168, 21);
			this.LabelVonAdressnummer.TabIndex = 97;
			this.LabelVonAdressnummer.Text = "Adressnummer von";
			// <===
		
			// ===> LabelPath
			this.LabelPath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelPath.Location = new System.Drawing.Point(3, 2);
			this.LabelPath.Name = "LabelPath";
			this.LabelPath.Size = new System.Drawing.Size(168, 23);
			this.LabelPath.TabIndex = 64;
			this.LabelPath.Text = "Verzeichnis";
			// <===
		
			// ===> TextBoxPath
			this.TextBoxPath.Location = new System.Drawing.Point(179, 2);
			this.TextBoxPath.Name = "TextBoxPath";
			this.TextBoxPath.Size = new System.Drawing.Size(320, 20);
			this.TextBoxPath.TabIndex = 0;
			this.TextBoxPath.TextChanged += new System.EventHandler(this.TextBoxPath_TextChanged);
			// <===
		
			// ===> TextBoxKontaktnummerTo
			this.TextBoxKontaktnummerTo.AllowNegativeNumbers = false;
			this.TextBoxKontaktnummerTo.Decimal = 0;
			this.TextBoxKontaktnummerTo.Location = new System.Drawing.Point(283, 88);
			this.TextBoxKontaktnummerTo.Name = "TextBoxKontaktnummerTo";
			this.TextBoxKontaktnummerTo.Size = new System.Drawing.Size(64, 20);
			this.TextBoxKontaktnummerTo.TabIndex = 4;
			this.TextBoxKontaktnummerTo.Text = "999999";
			this.TextBoxKontaktnummerTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxKontaktnummerTo.Value = 999999D;
			// <===
		
			// ===> LabelArtikelnummerVon
			this.LabelArtikelnummerVon.Location = new System.Drawing.Point(3, 264);
			this.LabelArtikelnummerVon.Name = "LabelArtikelnummerVon";
			this.LabelArtikelnummerVon.Size = new System.Drawing.Size(168, 21);
			this.LabelArtikelnummerVon.TabIndex = 98;
			this.LabelArtikelnummerVon.Text = "Artikelnummer von";
			// <===
		
			// ===> TextBoxArtikelBis
			this.TextBoxArtikelBis.AllowNegativeNumbers = false;
			this.TextBoxArtikelBis.Decimal = 0;
			this.TextBoxArtikelBis.Location = new System.Drawing.Point(283, 264);
			this.TextBoxArtikelBis.Name = "TextBoxArtikelBis";
			this.TextBoxArtikelBis.Size = new System.Drawing.Size(64, 20);
			this.TextBoxArtikelBis.TabIndex = 14;
			this.TextBoxArtikelBis.Text = "999999999";
			this.TextBoxArtikelBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxArtikelBis.Value = 999999999;
			// <===
		
			// ===> TextBoxArtikelVon
			this.TextBoxArtikelVon.AllowNegativeNumbers = false;
			this.TextBoxArtikelVon.Decimal = 0;
			this.TextBoxArtikelVon.Location = new System.Drawing.Point(179, 264);
			this.TextBoxArtikelVon.Name = "TextBoxArtikelVon";
			this.TextBoxArtikelVon.Size = new System.Drawing.Size(64, 20);
			this.TextBoxArtikelVon.TabIndex = 13;
			this.TextBoxArtikelVon.Text = "0";
			this.TextBoxArtikelVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxArtikelVon.Value = 0;
			// <===
		
			// ===> LabelArtikelnummerBis
			this.LabelArtikelnummerBis.Location = new System.Drawing.Point(251, 264);
			this.LabelArtikelnummerBis.Name = "LabelArtikelnummerBis";
			this.LabelArtikelnummerBis.Size = new System.Drawing.Size(32, 21);
			this.LabelArtikelnummerBis.TabIndex = 99;
			this.LabelArtikelnummerBis.Text = "bis";
			// <===
		
			// ===> LabelBisAdressnummer
			this.LabelBisAdressnummer.Location = new System.Drawing.Point(251, 88);
			this.LabelBisAdressnummer.Name = "LabelBisAdressnummer";
			this.LabelBisAdressnummer.Size = new System.Drawing.Size(32, 21);
			this.LabelBisAdressnummer.TabIndex = 100;
			this.LabelBisAdressnummer.Text = "bis";
			// <===
		
			// ===> LinkLabel
			this.LinkLabel.Location = new System.Drawing.Point(579, 584);
			this.LinkLabel.Name = "LinkLabel";
			this.LinkLabel.Size = new System.Drawing.Size(216, 23);
			this.LinkLabel.TabIndex = 27;
			this.LinkLabel.TabStop = true;
			this.LinkLabel.Text = "LinkLabel";
			this.LinkLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.LinkLabel.Click += new System.EventHandler(this.ImportExport_Click);
			// <===
		
			// ===> LabelFehler
			this.LabelFehler.Location = new System.Drawing.Point(739, 33);
			this.LabelFehler.Name = "LabelFehler";
			this.LabelFehler.Size = new System.Drawing.Size(64, 21);
			this.LabelFehler.TabIndex = 101;
			this.LabelFehler.Text = "Fehler";
			// <===
		
			// ===> autoScalePanel1
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoArtikelfremdsprache);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoArtikelstaffelpreise);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoArtikelBatchnummer);
			this.autoScalePanel1.Controls.Add(this.chkbDelete);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoInternetartikel);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoArtikel);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoArtikelzusatzdaten);
			this.autoScalePanel1.Controls.Add(this.LabelBisAdressnummer);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoEinkaufspreise);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoPreislisten);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoAktivitäten);
			this.autoScalePanel1.Controls.Add(this.TextBoxKontaktnummerFrom);
			this.autoScalePanel1.Controls.Add(this.TextBoxKontaktnummerTo);
			this.autoScalePanel1.Controls.Add(this.LinkLabel);
			this.autoScalePanel1.Controls.Add(this.TextBoxArtikelVon);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoAdressen);
			this.autoScalePanel1.Controls.Add(this.LabelVonAdressnummer);
			this.autoScalePanel1.Controls.Add(this.LabelArtikelnummerVon);
			this.autoScalePanel1.Controls.Add(this.LabelPath);
			this.autoScalePanel1.Controls.Add(this.TextBoxArtikelBis);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoVerkaufskonditionen);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoTextbausteine);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoKundeninfo);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoRechnungsanschrift);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoKonstanten);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoKundendaten);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoEinkaufskonditionen);
			this.autoScalePanel1.Controls.Add(this.TextBoxPath);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoLieferantendaten);
			this.autoScalePanel1.Controls.Add(this.LabelFehler);
			this.autoScalePanel1.Controls.Add(this.ImportExportInfoVertreterprovisionen);
			this.autoScalePanel1.Controls.Add(this.LabelArtikelnummerBis);
			this.autoScalePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.autoScalePanel1.Location = new System.Drawing.Point(0, 0);
			this.autoScalePanel1.Name = "autoScalePanel1";
			this.autoScalePanel1.Size = new System.Drawing.Size(832, 603);
			this.autoScalePanel1.TabIndex = 103;
			// <===
		
			// ===> chkbDelete
			this.chkbDelete.Location = new System.Drawing.Point(3, 28);
			this.chkbDelete.Name = "chkbDelete";
			this.chkbDelete.Size = new System.Drawing.Size(560, 24);
			this.chkbDelete.TabIndex = 104;
			this.chkbDelete.Text = "Datenbank leeren - alle Stammdaten (ausgenommen Steuerkonstanten) werden gelöscht!";
			// <===
		
			// ===> ImportExportInfoArtikelfremdsprache
			this.ImportExportInfoArtikelfremdsprache.Checked = false;
			this.ImportExportInfoArtikelfremdsprache.File = "";
			this.ImportExportInfoArtikelfremdsprache.ItemTyp = ImportExportItemTyp.ARTIKELFREMDSPRACHE;
			this.ImportExportInfoArtikelfremdsprache.Location = new System.Drawing.Point(3, 506);
			this.ImportExportInfoArtikelfremdsprache.Name = "ImportExportInfoArtikelfremdsprache";
			this.ImportExportInfoArtikelfremdsprache.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoArtikelfremdsprache.TabIndex = 107;
			// <===
		
			// ===> ImportExportInfoArtikelstaffelpreise
			this.ImportExportInfoArtikelstaffelpreise.Checked = false;
			this.ImportExportInfoArtikelstaffelpreise.File = "";
			this.ImportExportInfoArtikelstaffelpreise.ItemTyp = ImportExportItemTyp.STAFFELPREISE;
			this.ImportExportInfoArtikelstaffelpreise.Location = new System.Drawing.Point(3, 482);
			this.ImportExportInfoArtikelstaffelpreise.Name = "ImportExportInfoArtikelstaffelpreise";
			this.ImportExportInfoArtikelstaffelpreise.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoArtikelstaffelpreise.TabIndex = 106;
			// <===
		
			// ===> ImportExportInfoArtikelBatchnummer
			this.ImportExportInfoArtikelBatchnummer.Checked = false;
			this.ImportExportInfoArtikelBatchnummer.File = "";
			this.ImportExportInfoArtikelBatchnummer.ItemTyp = ImportExportItemTyp.ARTIKELBATCHNUMMER;
			this.ImportExportInfoArtikelBatchnummer.Location = new System.Drawing.Point(3, 458);
			this.ImportExportInfoArtikelBatchnummer.Name = "ImportExportInfoArtikelBatchnummer";
			this.ImportExportInfoArtikelBatchnummer.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoArtikelBatchnummer.TabIndex = 105;
			// <===
		
			// ===> ImportExportInfoInternetartikel
			this.ImportExportInfoInternetartikel.Checked = false;
			this.ImportExportInfoInternetartikel.File = "";
			this.ImportExportInfoInternetartikel.ItemTyp = ImportExportItemTyp.INTERNETARTIKEL;
			this.ImportExportInfoInternetartikel.Location = new System.Drawing.Point(3, 314);
			this.ImportExportInfoInternetartikel.Name = "ImportExportInfoInternetartikel";
			this.ImportExportInfoInternetartikel.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoInternetartikel.TabIndex = 103;
			// <===
		
			// ===> ImportExportInfoArtikel
			this.ImportExportInfoArtikel.Checked = false;
			this.ImportExportInfoArtikel.File = "";
			this.ImportExportInfoArtikel.ItemTyp = ImportExportItemTyp.ARTIKEL;
			this.ImportExportInfoArtikel.Location = new System.Drawing.Point(3, 290);
			this.ImportExportInfoArtikel.Name = "ImportExportInfoArtikel";
			this.ImportExportInfoArtikel.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoArtikel.TabIndex = 102;
			// <===
		
			// ===> ImportExportInfoArtikelzusatzdaten
			this.ImportExportInfoArtikelzusatzdaten.Checked = false;
			this.ImportExportInfoArtikelzusatzdaten.File = "";
			this.ImportExportInfoArtikelzusatzdaten.ItemTyp = ImportExportItemTyp.ARTIKELZUSATZDATEN;
			this.ImportExportInfoArtikelzusatzdaten.Location = new System.Drawing.Point(3, 338);
			this.ImportExportInfoArtikelzusatzdaten.Name = "ImportExportInfoArtikelzusatzdaten";
			this.ImportExportInfoArtikelzusatzdaten.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoArtikelzusatzdaten.TabIndex = 102;
			// <===
		
			// ===> ImportExportInfoEinkaufspreise
			this.ImportExportInfoEinkaufspreise.Checked = false;
			this.ImportExportInfoEinkaufspreise.File = "";
			this.ImportExportInfoEinkaufspreise.ItemTyp = ImportExportItemTyp.EINKAUFSPREISE;
			this.ImportExportInfoEinkaufspreise.Location = new System.Drawing.Point(3, 362);
			this.ImportExportInfoEinkaufspreise.Name = "ImportExportInfoEinkaufspreise";
			this.ImportExportInfoEinkaufspreise.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoEinkaufspreise.TabIndex = 102;
			// <===
		
			// ===> ImportExportInfoPreislisten
			this.ImportExportInfoPreislisten.Checked = false;
			this.ImportExportInfoPreislisten.File = "";
			this.ImportExportInfoPreislisten.ItemTyp = ImportExportItemTyp.PREISLISTEN;
			this.ImportExportInfoPreislisten.Location = new System.Drawing.Point(3, 386);
			this.ImportExportInfoPreislisten.Name = "ImportExportInfoPreislisten";
			this.ImportExportInfoPreislisten.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoPreislisten.TabIndex = 102;
			// <===
		
			// ===> ImportExportInfoAktivitäten
			this.ImportExportInfoAktivitäten.Checked = false;
			this.ImportExportInfoAktivitäten.File = "";
			this.ImportExportInfoAktivitäten.ItemTyp = ImportExportItemTyp.AKTIVITÄTEN;
			this.ImportExportInfoAktivitäten.Location = new System.Drawing.Point(3, 560);
			this.ImportExportInfoAktivitäten.Name = "ImportExportInfoAktivitäten";
			this.ImportExportInfoAktivitäten.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoAktivitäten.TabIndex = 102;
			// <===
		
			// ===> ImportExportInfoAdressen
			this.ImportExportInfoAdressen.Checked = false;
			this.ImportExportInfoAdressen.File = "";
			this.ImportExportInfoAdressen.ItemTyp = ImportExportItemTyp.ADRESSEN;
			this.ImportExportInfoAdressen.Location = new System.Drawing.Point(3, 114);
			this.ImportExportInfoAdressen.Name = "ImportExportInfoAdressen";
			this.ImportExportInfoAdressen.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoAdressen.TabIndex = 102;
			// <===
		
			// ===> ImportExportInfoVerkaufskonditionen
			this.ImportExportInfoVerkaufskonditionen.Checked = false;
			this.ImportExportInfoVerkaufskonditionen.File = "";
			this.ImportExportInfoVerkaufskonditionen.ItemTyp = ImportExportItemTyp.VERKAUFSKONDITIONEN;
			this.ImportExportInfoVerkaufskonditionen.Location = new System.Drawing.Point(3, 434);
			this.ImportExportInfoVerkaufskonditionen.Name = "ImportExportInfoVerkaufskonditionen";
			this.ImportExportInfoVerkaufskonditionen.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoVerkaufskonditionen.TabIndex = 102;
			// <===
		
			// ===> ImportExportInfoTextbausteine
			this.ImportExportInfoTextbausteine.Checked = false;
			this.ImportExportInfoTextbausteine.File = "";
			this.ImportExportInfoTextbausteine.ItemTyp = ImportExportItemTyp.TEXTBAUSTEINE;
			this.ImportExportInfoTextbausteine.Location = new System.Drawing.Point(3, 536);
			this.ImportExportInfoTextbausteine.Name = "ImportExportInfoTextbausteine";
			this.ImportExportInfoTextbausteine.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoTextbausteine.TabIndex = 102;
			// <===
		
			// ===> ImportExportInfoKundeninfo
			this.ImportExportInfoKundeninfo.Checked = false;
			this.ImportExportInfoKundeninfo.File = "";
			this.ImportExportInfoKundeninfo.ItemTyp = ImportExportItemTyp.KUNDENINFO;
			this.ImportExportInfoKundeninfo.Location = new System.Drawing.Point(3, 234);
			this.ImportExportInfoKundeninfo.Name = "ImportExportInfoKundeninfo";
			this.ImportExportInfoKundeninfo.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoKundeninfo.TabIndex = 102;
			// <===
		
			// ===> ImportExportInfoRechnungsanschrift
			this.ImportExportInfoRechnungsanschrift.Checked = false;
			this.ImportExportInfoRechnungsanschrift.File = "";
			this.ImportExportInfoRechnungsanschrift.ItemTyp = ImportExportItemTyp.RECHNUNGSANSCHRIFT;
			this.ImportExportInfoRechnungsanschrift.Location = new System.Drawing.Point(3, 210);
			this.ImportExportInfoRechnungsanschrift.Name = "ImportExportInfoRechnungsanschrift";
			this.ImportExportInfoRechnungsanschrift.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoRechnungsanschrift.TabIndex = 102;
			// <===
		
			// ===> ImportExportInfoKonstanten
			this.ImportExportInfoKonstanten.Checked = false;
			this.ImportExportInfoKonstanten.File = "";
			this.ImportExportInfoKonstanten.ItemTyp = ImportExportItemTyp.KONSTANTEN;
			this.ImportExportInfoKonstanten.Location = new System.Drawing.Point(3, 58);
			this.ImportExportInfoKonstanten.Name = "ImportExportInfoKonstanten";
			this.ImportExportInfoKonstanten.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoKonstanten.TabIndex = 102;
			// <===
		
			// ===> ImportExportInfoKundendaten
			this.ImportExportInfoKundendaten.Checked = false;
			this.ImportExportInfoKundendaten.File = "";
			this.ImportExportInfoKundendaten.ItemTyp = ImportExportItemTyp.KUNDENDATEN;
			this.ImportExportInfoKundendaten.Location = new System.Drawing.Point(3, 138);
			this.ImportExportInfoKundendaten.Name = "ImportExportInfoKundendaten";
			this.ImportExportInfoKundendaten.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoKundendaten.TabIndex = 102;
			// <===
		
			// ===> ImportExportInfoEinkaufskonditionen
			this.ImportExportInfoEinkaufskonditionen.Checked = false;
			this.ImportExportInfoEinkaufskonditionen.File = "";
			this.ImportExportInfoEinkaufskonditionen.ItemTyp = ImportExportItemTyp.EINKAUFSKONDITIONEN;
			this.ImportExportInfoEinkaufskonditionen.Location = new System.Drawing.Point(3, 410);
			this.ImportExportInfoEinkaufskonditionen.Name = "ImportExportInfoEinkaufskonditionen";
			this.ImportExportInfoEinkaufskonditionen.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoEinkaufskonditionen.TabIndex = 102;
			// <===
		
			// ===> ImportExportInfoLieferantendaten
			this.ImportExportInfoLieferantendaten.Checked = false;
			this.ImportExportInfoLieferantendaten.File = "";
			this.ImportExportInfoLieferantendaten.ItemTyp = ImportExportItemTyp.LIEFERANTENDATEN;
			this.ImportExportInfoLieferantendaten.Location = new System.Drawing.Point(3, 162);
			this.ImportExportInfoLieferantendaten.Name = "ImportExportInfoLieferantendaten";
			this.ImportExportInfoLieferantendaten.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoLieferantendaten.TabIndex = 102;
			// <===
		
			// ===> ImportExportInfoVertreterprovisionen
			this.ImportExportInfoVertreterprovisionen.Checked = false;
			this.ImportExportInfoVertreterprovisionen.File = "";
			this.ImportExportInfoVertreterprovisionen.ItemTyp = ImportExportItemTyp.VERTRETERPROVISIONEN;
			this.ImportExportInfoVertreterprovisionen.Location = new System.Drawing.Point(3, 186);
			this.ImportExportInfoVertreterprovisionen.Name = "ImportExportInfoVertreterprovisionen";
			this.ImportExportInfoVertreterprovisionen.Size = new System.Drawing.Size(800, 24);
			this.ImportExportInfoVertreterprovisionen.TabIndex = 102;
			// <===
		
			// ===> ImportExportControl
			this.Controls.Add(this.autoScalePanel1);
			this.Name = "ImportExportControl";
			this.Size = new System.Drawing.Size(832, 603);
		
			this.autoScalePanel1.ResumeLayout(false);
			this.autoScalePanel1.PerformLayout();
		
			this.ResumeLayout(false);
			// <===
		}
		
		/// <summary>
		/// Runs on every keystroke. Setting Path comes first because each row's File is then read
		/// back from _ImportExport.Paths for its type.
		/// </summary>
		protected void TextBoxPath_TextChanged(object sender, EventArgs e) {
			this._ImportExport.Path = this.TextBoxPath.Text;
		
			foreach(ImportExportItemTyp ít in this._ImportExportInfoControls.Keys) {
				ImportExportInfo ii = (ImportExportInfo)this._ImportExportInfoControls[ít];
				ii.File = (string)this._ImportExport.Paths[ít];
			}
		}
		
		/// <summary>
		/// The delete runs before anything else, and the checkbox is cleared afterwards so that a
		/// second click does not empty the database again. Files edited in the rows are copied back
		/// into Paths, overwriting what TextBoxPath_TextChanged filled in.
		/// </summary>
		protected virtual void ImportExport_Click(object sender, EventArgs e) {
			if(this.chkbDelete.Checked) {
				DeleteDatabase dd = new DeleteDatabase(this._FirmenDaten);
				dd.ExecuteDelete();
				this.chkbDelete.Checked = false;
			}
			
			foreach(ImportExportItemTyp ít in this._ImportExportInfoControls.Keys) {
				ImportExportInfo ii = (ImportExportInfo)this._ImportExportInfoControls[ít];
				ii.ResetSuccessNumber();
				this._ImportExport.Paths[ít] = ii.File;
			}
			
			// Convert.ToInt32 throws on text such as "" or "12a"; the empty catch then leaves that
			// bound at its previous value. "999999999" fits within Int32's 2147483647 limit and
			// parses.
			try { this._ImportExport.ArtikelVon = Convert.ToInt32(this.TextBoxArtikelVon.Text); } catch(Exception) {};
			try { this._ImportExport.ArtikelBis = Convert.ToInt32(this.TextBoxArtikelBis.Text); } catch(Exception) {};
			try { this._ImportExport.KontaktVon = Convert.ToInt32(this.TextBoxKontaktnummerFrom.Text); } catch(Exception) {};
			try { this._ImportExport.KontaktBis = Convert.ToInt32(this.TextBoxKontaktnummerTo.Text); } catch(Exception) {};
		}
	}
}
