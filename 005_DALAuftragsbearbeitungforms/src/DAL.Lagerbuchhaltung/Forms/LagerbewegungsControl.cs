/*
 * Provides a screen for entering single stock movements, with article, supplier, quantity, billing
 * unit and price, and saves each one as it is entered. A purchase order can be picked as a source:
 * its open positions then prefill the movement, and each save reduces or removes the booked
 * position. Besides the F2/F6/F7 actions there are two batch paths, one booking records from a
 * file and one booking every open position of the chosen order, and both run through the same
 * steps as a manual save. The event handlers share the current movement, piece lengths, order and
 * supplier objects, and each ends by calling UpdateView, which reapplies the enabling rules that
 * depend on the movement type.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DAL.Auftrag;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Firmendaten;
using DAL.Artikel;
using DAL.Kontakt;
using DAL.Konstante;
using DAL.Stammdaten;
namespace DAL.Lagerbuchhaltung.Forms
{
	public class LagerbewegungsControl : DAL.Common.Forms.ControlBaseFirmenDaten
	{
		protected System.Windows.Forms.Label LabelKundenWährung;
		protected Teslab.AutoScalePanel.AutoScalePanel Panel1;
		private DAL.Kontakt.Forms.JoinedKontaktTextBoxes LieferantenTextBoxes;
		private DAL.Artikel.Forms.JoinedArtikelTextBoxes ArtikelTextBoxes;
		protected System.Windows.Forms.Label LabelBelegdatum;
		protected System.Windows.Forms.Label LabelBelegart;
		protected DAL.Konstante.Forms.ComboBoxKonstante ComboBoxSatzart;
		private System.Windows.Forms.DateTimePicker DateTimeBelegdatum;
		private System.Windows.Forms.Label LabelLager;
		protected System.Windows.Forms.Label LabelBestellauftrag;
		protected System.Windows.Forms.Label LabelKundenauftrag;
		protected System.Windows.Forms.Label LabelMatchcode;
		private System.Windows.Forms.Label LabelLabelLieferantennummer;
		protected DAL.Artikel.Forms.TextBoxArtikel TextBoxArtikelMatchcode;
		protected System.Windows.Forms.Label LabelArtikelMatchcode;
		protected System.Windows.Forms.Label LabelArtikelnummer;
		protected DAL.Artikel.Forms.TextBoxArtikel TextBoxArtikelnummer;
		protected Teslab.DoubleTextBox.DoubleTextBox TextBoxMenge;
		protected System.Windows.Forms.Label LabelMenge;
		protected System.Windows.Forms.Label LabelMengeneinheit;
		
		protected System.Windows.Forms.Label LabelLagerplatz;
		private System.Windows.Forms.TextBox TextBoxLagerplatz;
		protected DAL.Konstante.Forms.ComboBoxKonstante ComboBoxWährung;
		protected DAL.Common.Forms.PreisTextBox TextBoxPreis;
		protected System.Windows.Forms.Label LabelPreis;
		protected System.Windows.Forms.Label LabelEKFaktor;
		protected System.Windows.Forms.Label LabelNachlass;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.Label LabelZuschlag;
		protected System.Windows.Forms.Label LabelEinstandspreis1;
		protected System.Windows.Forms.Label LabelWarenkonto;
		private DAL.Konstante.Forms.ComboBoxKonstante ComboBoxLager;
		private DAL.Kontakt.Forms.TextBoxKontakt TextBoxLieferantMatchCode;
		private DAL.Kontakt.Forms.TextBoxKontakt TextBoxLieferntnummer;
		protected System.Windows.Forms.Label LabelPreisWährung;
		protected System.Windows.Forms.Label LabelZuschlagWährung;
		protected Teslab.DoubleTextBox.DoubleTextBox TextBoxWarenkonto;
		protected Teslab.DoubleTextBox.DoubleTextBox TextBoxNachlass;
		protected Teslab.DoubleTextBox.DoubleTextBox TextBoxEKFaktor;
		protected DAL.Common.Forms.PreisTextBox TextBoxZuschlag;
		private System.Windows.Forms.Panel PanelArtikeldaten;
		protected System.Windows.Forms.Label LabelEinstandspreis;
		protected TextBoxPositionszeile TextBoxPositionszeile;
		protected DAL.Auftrag.Forms.TextBoxKopfzeile TextBoxBestellauftrag;
		protected DAL.Auftrag.Forms.TextBoxKopfzeile TextBoxKundenauftrag;
		protected System.Windows.Forms.Label label2;
		protected System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox TextBoxZusatzID;
		private DAL.Konstante.Forms.ComboBoxKonstante ComboBoxVerrechnungsmengeEinheit;
		private Teslab.DoubleTextBox.DoubleTextBox TextBoxVerrechnungsmenge;
		private System.Windows.Forms.Label label4;
		private Label LabelArtikelbezeichnung;
		protected Label LabelProduktionsID;
		private DAL.Artikel.Forms.TextBoxProduktionsID TextBoxProduktionsID;
        private DAL.Artikel.Forms.TextBoxArtikelCode TextBoxArtikelCode;
        protected Label LabelArtikelcode;
        protected Label LabelEinstandspreisVerrechnungsmenge;
        protected Label LabelInfo;

        /// <summary>
        /// The selected purchase order. Its Empty state decides whether article and supplier are
        /// typed in freely or come from an order position.
        /// </summary>
        private BestellKopfzeile _AktuellerBestellauftrag = null;

        private DAL.Kontakt.Kontakt _AktuellerLieferant = null;

        /// <summary>
        /// The movement being edited and saved. The base class also sees it through
        /// _AktuellesDALStateItem.
        /// </summary>
        private Lagerbewegung _AktuelleLagerbewegung = null;

        /// <summary>
        /// Piece lengths entered in the dialog. When these are not empty, UpdateView locks the
        /// quantity and billing-quantity fields.
        /// </summary>
        private Stücklängen _AktuelleStücklängen = null;

        /// <summary>
        /// When true, UpdateView sets Einkaufspreis to the article's Einstandspreis times
        /// Verrechnungsmenge. Handlers set it to false just before calling UpdateView so that a
        /// price they set themselves survives. UpdateView then sets it back to true, so the false
        /// value lasts for one call only.
        /// </summary>
        private bool Einstandspreisauslesen = true;

        /// <summary>
        /// The billing quantity the current price belongs to. TextBoxVerrechnungsmenge_TextChanged
        /// rescales the price when the box differs from this value.
        /// </summary>
        private double Verrechnungsmengealt = 1;

        /// <summary>
        /// Builds the layout only. It adds no menu items and creates none of the DAL objects, so
        /// the handlers depend on the FirmenDaten constructor having run.
        /// </summary>
        public LagerbewegungsControl()
            : base(null)
        {
            InitializeComponent();
        }

		public LagerbewegungsControl(FirmenDaten Firmendaten)
			: base(Firmendaten)
		{
			InitializeComponent();
			AddMenuItem(new MenuItem("Neue Lagerbewegung", new EventHandler(this.New_Click), Shortcut.F2));
			AddMenuItem(new MenuItem("Speichern", new EventHandler(this.Save_Click), Shortcut.F6));
			AddMenuItem(new MenuItem("Löschen", new EventHandler(this.Delete_Click), Shortcut.F7));
			AddMenuItem(new MenuItem("Datei verarbeiten", new EventHandler(this.TextDateiVerarbeiten), Shortcut.AltF6));
			AddMenuItem(new MenuItem("Kompl. Bestellung zubuchen", new EventHandler(this.BestellPositionenKomplettBuchen), Shortcut.AltF8));

            // All four DAL objects are created before any handler can run, because OnCreateControl
            // and UpdateView read their Empty state straight away.
            _AktuelleLagerbewegung = new Lagerbewegung(_FirmenDaten);
            _AktuelleStücklängen = new Stücklängen(_FirmenDaten);
            _AktuellerBestellauftrag = new BestellKopfzeile(_FirmenDaten);
            _AktuellerLieferant = new DAL.Kontakt.Kontakt(_FirmenDaten);

            _AktuellesDALStateItem = _AktuelleLagerbewegung;
		}
		/// <summary>
		/// Runs once the window handle exists. It joins the number and matchcode boxes into pairs,
		/// sets their empty defaults and wires the change events, then starts a blank movement. The
		/// handlers are attached before New_Click so that resetting the article there goes through
		/// the usual paths.
		/// </summary>
		protected override void OnCreateControl()
		{
			if (DesignMode) return;
			LieferantenTextBoxes = new DAL.Kontakt.Forms.JoinedKontaktTextBoxes(TextBoxLieferntnummer, TextBoxLieferantMatchCode);
			ArtikelTextBoxes = new DAL.Artikel.Forms.JoinedArtikelTextBoxes(TextBoxArtikelnummer, TextBoxArtikelMatchcode, LabelArtikelbezeichnung);
			ArtikelTextBoxes.DefaultValue = DAL.Artikel.ArtikelItemView.KeinArtikel;
			LieferantenTextBoxes.DefaultValue = DAL.Kontakt.KontaktItemView.KeineAdresse;
			TextBoxBestellauftrag.DefaultValue = DAL.Auftrag.KopfzeileItemView.LeereKopfzeile;
			TextBoxKundenauftrag.DefaultValue = DAL.Auftrag.KopfzeileItemView.LeereKopfzeile;
			ArtikelTextBoxes.ArtikelChanged += new EventHandler(Artikel_TextChanged);
			TextBoxArtikelCode.ArtikelChanged += new EventHandler(Artikel_CodeChanged);
			LieferantenTextBoxes.KontaktChanged += new EventHandler(Lieferant_Changed);
			
			base.OnCreateControl();
			New_Click(null, null);
			UpdateView();
		}
		
		/// <summary>
		/// Fills the combo boxes and lookup lists from the company constants. The warehouse comes
		/// from local settings; a negative stored value falls back to the first configured
		/// Lagernummer constant.
		/// </summary>
		public override void InitViewLists()
		{
			if (DesignMode) return;
			DAL.Stammdaten.Konstanten Konstanten = _FirmenDaten.Konstanten;
			ComboBoxSatzart.Konstanten = Konstanten.Lagerbewegung;
			ComboBoxSatzart.SelectedIndex = 0;
			ComboBoxLager.Konstanten = Konstanten.Lagernummer;
			
			DAL.Common.Localsettings.LocalSettings localsettings = new DAL.Common.Localsettings.LocalSettings(_FirmenDaten.Bezeichnung);
			int LagernummerLocal = localsettings.Lagernummer; //Letzten Eingabeparameter holen
			if (LagernummerLocal<0) LagernummerLocal = _FirmenDaten.Konstanten.Lagernummer[0].Nummer;
			ComboBoxLager.SelectedKonstanteNummer = LagernummerLocal;
			
			ComboBoxWährung.Konstanten = Konstanten.Währung;
			ComboBoxVerrechnungsmengeEinheit.Konstanten = Konstanten.Mengeneinheit;
			TextBoxBestellauftrag.KopfzeileViewList = _FirmenDaten.KopfzeileViewList(Kopfzeilenart.Bestellungen);
			TextBoxKundenauftrag.KopfzeileViewList = _FirmenDaten.KopfzeileViewList(Kopfzeilenart.Auftrag);
			LieferantenTextBoxes.KontaktViewList = _FirmenDaten.LieferantenViewList;
			ArtikelTextBoxes.ArtikelViewList = _FirmenDaten.ArtikelViewList();
			TextBoxArtikelCode.FirmenDaten = _FirmenDaten;
			TextBoxArtikelCode.ArtikelViewList = _FirmenDaten.ArtikelViewList();
		}

		private void InitializeComponent()
		{
			this.LabelBelegdatum = new System.Windows.Forms.Label();
			this.LabelBelegart = new System.Windows.Forms.Label();
			this.LabelKundenWährung = new System.Windows.Forms.Label();
			this.ComboBoxSatzart = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.ComboBoxWährung = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.Panel1 = new Teslab.AutoScalePanel.AutoScalePanel();
			this.LabelArtikelcode = new System.Windows.Forms.Label();
			this.TextBoxArtikelCode = new DAL.Artikel.Forms.TextBoxArtikelCode();
			this.TextBoxBestellauftrag = new DAL.Auftrag.Forms.TextBoxKopfzeile();
			this.PanelArtikeldaten = new System.Windows.Forms.Panel();
			this.LabelEinstandspreisVerrechnungsmenge = new System.Windows.Forms.Label();
			this.TextBoxProduktionsID = new DAL.Artikel.Forms.TextBoxProduktionsID();
			this.LabelProduktionsID = new System.Windows.Forms.Label();
			this.LabelArtikelbezeichnung = new System.Windows.Forms.Label();
			this.ComboBoxVerrechnungsmengeEinheit = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.TextBoxVerrechnungsmenge = new Teslab.DoubleTextBox.DoubleTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.TextBoxEKFaktor = new Teslab.DoubleTextBox.DoubleTextBox();
			this.TextBoxNachlass = new Teslab.DoubleTextBox.DoubleTextBox();
			this.TextBoxPreis = new DAL.Common.Forms.PreisTextBox();
			this.TextBoxWarenkonto = new Teslab.DoubleTextBox.DoubleTextBox();
			this.TextBoxLagerplatz = new System.Windows.Forms.TextBox();
			this.LabelEinstandspreis = new System.Windows.Forms.Label();
			this.TextBoxMenge = new Teslab.DoubleTextBox.DoubleTextBox();
			this.TextBoxZuschlag = new DAL.Common.Forms.PreisTextBox();
			this.LabelZuschlag = new System.Windows.Forms.Label();
			this.LabelEKFaktor = new System.Windows.Forms.Label();
			this.LabelLagerplatz = new System.Windows.Forms.Label();
			this.LabelNachlass = new System.Windows.Forms.Label();
			this.LabelMenge = new System.Windows.Forms.Label();
			this.LabelEinstandspreis1 = new System.Windows.Forms.Label();
			this.LabelMengeneinheit = new System.Windows.Forms.Label();
			this.LabelPreisWährung = new System.Windows.Forms.Label();
			this.LabelPreis = new System.Windows.Forms.Label();
			this.LabelWarenkonto = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.LabelZuschlagWährung = new System.Windows.Forms.Label();
			this.TextBoxArtikelMatchcode = new DAL.Artikel.Forms.TextBoxArtikel();
			this.LabelArtikelMatchcode = new System.Windows.Forms.Label();
			this.LabelArtikelnummer = new System.Windows.Forms.Label();
			this.TextBoxArtikelnummer = new DAL.Artikel.Forms.TextBoxArtikel();
			this.LabelLabelLieferantennummer = new System.Windows.Forms.Label();
			this.TextBoxLieferantMatchCode = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.TextBoxLieferntnummer = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.LabelMatchcode = new System.Windows.Forms.Label();
			this.DateTimeBelegdatum = new System.Windows.Forms.DateTimePicker();
			this.LabelLager = new System.Windows.Forms.Label();
			this.ComboBoxLager = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.LabelBestellauftrag = new System.Windows.Forms.Label();
			this.LabelKundenauftrag = new System.Windows.Forms.Label();
			this.TextBoxKundenauftrag = new DAL.Auftrag.Forms.TextBoxKopfzeile();
			this.TextBoxPositionszeile = new TextBoxPositionszeile();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.TextBoxZusatzID = new System.Windows.Forms.TextBox();
			this.LabelInfo = new System.Windows.Forms.Label();
			this.Panel1.SuspendLayout();
			this.PanelArtikeldaten.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelBelegdatum
			// 
			this.LabelBelegdatum.Location = new System.Drawing.Point(8, 32);
			this.LabelBelegdatum.Name = "LabelBelegdatum";
			this.LabelBelegdatum.Size = new System.Drawing.Size(152, 21);
			this.LabelBelegdatum.TabIndex = 0;
			this.LabelBelegdatum.Text = "Belegdatum";
			// 
			// LabelBelegart
			// 
			this.LabelBelegart.Location = new System.Drawing.Point(8, 8);
			this.LabelBelegart.Name = "LabelBelegart";
			this.LabelBelegart.Size = new System.Drawing.Size(152, 21);
			this.LabelBelegart.TabIndex = 0;
			this.LabelBelegart.Text = "Belegart";
			// 
			// LabelKundenWährung
			// 
			this.LabelKundenWährung.Location = new System.Drawing.Point(0, 80);
			this.LabelKundenWährung.Name = "LabelKundenWährung";
			this.LabelKundenWährung.Size = new System.Drawing.Size(152, 21);
			this.LabelKundenWährung.TabIndex = 99;
			this.LabelKundenWährung.Text = "Währung";
			// 
			// ComboBoxSatzart
			// 
			this.ComboBoxSatzart.DefaultValue = ((DAL.Common.DALItemView)(null));
			this.ComboBoxSatzart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxSatzart.Konstanten = ((DAL.Konstante.KonstanteViewList)(null));
			this.ComboBoxSatzart.Location = new System.Drawing.Point(160, 8);
			this.ComboBoxSatzart.Name = "ComboBoxSatzart";
			this.ComboBoxSatzart.SelectedKonstante = ((DAL.Konstante.KonstanteItemView)(null));
			this.ComboBoxSatzart.SelectedKonstanteNummer = -1;
			this.ComboBoxSatzart.SelectedKonstanteWert = "";
			this.ComboBoxSatzart.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxSatzart.TabIndex = 10;
			this.ComboBoxSatzart.SelectedIndexChanged += new System.EventHandler(this.ComboBoxSatzart_SelectedIndexChanged);
			// 
			// ComboBoxWährung
			// 
			this.ComboBoxWährung.DefaultValue = ((DAL.Common.DALItemView)(null));
			this.ComboBoxWährung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxWährung.Konstanten = ((DAL.Konstante.KonstanteViewList)(null));
			this.ComboBoxWährung.Location = new System.Drawing.Point(152, 80);
			this.ComboBoxWährung.Name = "ComboBoxWährung";
			this.ComboBoxWährung.SelectedKonstante = ((DAL.Konstante.KonstanteItemView)(null));
			this.ComboBoxWährung.SelectedKonstanteNummer = -1;
			this.ComboBoxWährung.SelectedKonstanteWert = "";
			this.ComboBoxWährung.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxWährung.TabIndex = 130;
			// 
			// Panel1
			// 
			this.Panel1.Controls.Add(this.LabelInfo);
			this.Panel1.Controls.Add(this.LabelArtikelcode);
			this.Panel1.Controls.Add(this.TextBoxArtikelCode);
			this.Panel1.Controls.Add(this.TextBoxBestellauftrag);
			this.Panel1.Controls.Add(this.PanelArtikeldaten);
			this.Panel1.Controls.Add(this.TextBoxArtikelMatchcode);
			this.Panel1.Controls.Add(this.LabelArtikelMatchcode);
			this.Panel1.Controls.Add(this.LabelArtikelnummer);
			this.Panel1.Controls.Add(this.TextBoxArtikelnummer);
			this.Panel1.Controls.Add(this.LabelLabelLieferantennummer);
			this.Panel1.Controls.Add(this.TextBoxLieferantMatchCode);
			this.Panel1.Controls.Add(this.TextBoxLieferntnummer);
			this.Panel1.Controls.Add(this.LabelMatchcode);
			this.Panel1.Controls.Add(this.DateTimeBelegdatum);
			this.Panel1.Controls.Add(this.ComboBoxSatzart);
			this.Panel1.Controls.Add(this.LabelLager);
			this.Panel1.Controls.Add(this.LabelBelegdatum);
			this.Panel1.Controls.Add(this.LabelBelegart);
			this.Panel1.Controls.Add(this.ComboBoxLager);
			this.Panel1.Controls.Add(this.LabelBestellauftrag);
			this.Panel1.Controls.Add(this.LabelKundenauftrag);
			this.Panel1.Controls.Add(this.TextBoxKundenauftrag);
			this.Panel1.Controls.Add(this.TextBoxPositionszeile);
			this.Panel1.Controls.Add(this.label2);
			this.Panel1.Controls.Add(this.label3);
			this.Panel1.Controls.Add(this.TextBoxZusatzID);
			this.Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Panel1.Location = new System.Drawing.Point(0, 0);
			this.Panel1.Name = "Panel1";
			this.Panel1.Size = new System.Drawing.Size(672, 454);
			this.Panel1.TabIndex = 106;
			// 
			// LabelArtikelcode
			// 
			this.LabelArtikelcode.Location = new System.Drawing.Point(8, 176);
			this.LabelArtikelcode.Name = "LabelArtikelcode";
			this.LabelArtikelcode.Size = new System.Drawing.Size(152, 21);
			this.LabelArtikelcode.TabIndex = 133;
			this.LabelArtikelcode.Text = "Artikelcode";
			// 
			// TextBoxArtikelCode
			// 
			this.TextBoxArtikelCode.AllowNewArtikelnummer = false;
			this.TextBoxArtikelCode.ArtikelItemView = null;
		    this.TextBoxArtikelCode.ArtikelViewList = null;
			this.TextBoxArtikelCode.DefaultValue = null;
			this.TextBoxArtikelCode.FilteredArtikelViewList = null;
			this.TextBoxArtikelCode.FirmenDaten = null;
			this.TextBoxArtikelCode.Location = new System.Drawing.Point(160, 176);
			this.TextBoxArtikelCode.Name = "TextBoxArtikelCode";
			this.TextBoxArtikelCode.Size = new System.Drawing.Size(321, 22);
			this.TextBoxArtikelCode.TabIndex = 94;
			// 
			// TextBoxBestellauftrag
			// 
			this.TextBoxBestellauftrag.DefaultValue = null;
			this.TextBoxBestellauftrag.KopfzeileItemView = null;
			this.TextBoxBestellauftrag.Location = new System.Drawing.Point(160, 128);
			this.TextBoxBestellauftrag.MaxLength = 8;
			this.TextBoxBestellauftrag.Name = "TextBoxBestellauftrag";
			this.TextBoxBestellauftrag.SearchColumn = DAL.Auftrag.KopfzeileViewListSortColumns.Nummer;
			this.TextBoxBestellauftrag.Size = new System.Drawing.Size(184, 20);
			this.TextBoxBestellauftrag.TabIndex = 60;
			this.TextBoxBestellauftrag.Text = "-1";
			this.TextBoxBestellauftrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxBestellauftrag.Verwaltungsnummer = -1;
			this.TextBoxBestellauftrag.KopfzeileChanged += new System.EventHandler(this.TextBoxBestellauftrag_KopfzeileChanged);
			// 
			// PanelArtikeldaten
			// 
			this.PanelArtikeldaten.Controls.Add(this.LabelEinstandspreisVerrechnungsmenge);
			this.PanelArtikeldaten.Controls.Add(this.TextBoxProduktionsID);
			this.PanelArtikeldaten.Controls.Add(this.LabelProduktionsID);
			this.PanelArtikeldaten.Controls.Add(this.LabelArtikelbezeichnung);
			this.PanelArtikeldaten.Controls.Add(this.ComboBoxVerrechnungsmengeEinheit);
			this.PanelArtikeldaten.Controls.Add(this.TextBoxVerrechnungsmenge);
			this.PanelArtikeldaten.Controls.Add(this.label4);
			this.PanelArtikeldaten.Controls.Add(this.TextBoxEKFaktor);
			this.PanelArtikeldaten.Controls.Add(this.TextBoxNachlass);
			this.PanelArtikeldaten.Controls.Add(this.ComboBoxWährung);
			this.PanelArtikeldaten.Controls.Add(this.TextBoxPreis);
			this.PanelArtikeldaten.Controls.Add(this.TextBoxWarenkonto);
			this.PanelArtikeldaten.Controls.Add(this.TextBoxLagerplatz);
			this.PanelArtikeldaten.Controls.Add(this.LabelEinstandspreis);
			this.PanelArtikeldaten.Controls.Add(this.TextBoxMenge);
			this.PanelArtikeldaten.Controls.Add(this.TextBoxZuschlag);
			this.PanelArtikeldaten.Controls.Add(this.LabelZuschlag);
			this.PanelArtikeldaten.Controls.Add(this.LabelEKFaktor);
			this.PanelArtikeldaten.Controls.Add(this.LabelLagerplatz);
			this.PanelArtikeldaten.Controls.Add(this.LabelNachlass);
			this.PanelArtikeldaten.Controls.Add(this.LabelMenge);
			this.PanelArtikeldaten.Controls.Add(this.LabelEinstandspreis1);
			this.PanelArtikeldaten.Controls.Add(this.LabelMengeneinheit);
			this.PanelArtikeldaten.Controls.Add(this.LabelPreisWährung);
			this.PanelArtikeldaten.Controls.Add(this.LabelPreis);
			this.PanelArtikeldaten.Controls.Add(this.LabelWarenkonto);
			this.PanelArtikeldaten.Controls.Add(this.label1);
			this.PanelArtikeldaten.Controls.Add(this.LabelKundenWährung);
			this.PanelArtikeldaten.Controls.Add(this.LabelZuschlagWährung);
			this.PanelArtikeldaten.Location = new System.Drawing.Point(8, 226);
			this.PanelArtikeldaten.Name = "PanelArtikeldaten";
			this.PanelArtikeldaten.Size = new System.Drawing.Size(656, 224);
			this.PanelArtikeldaten.TabIndex = 131;
			// 
			// LabelEinstandspreisVerrechnungsmenge
			// 
			this.LabelEinstandspreisVerrechnungsmenge.Location = new System.Drawing.Point(276, 176);
			this.LabelEinstandspreisVerrechnungsmenge.Name = "LabelEinstandspreisVerrechnungsmenge";
			this.LabelEinstandspreisVerrechnungsmenge.Size = new System.Drawing.Size(89, 21);
			this.LabelEinstandspreisVerrechnungsmenge.TabIndex = 173;
			this.LabelEinstandspreisVerrechnungsmenge.Text = "/";
			// 
			// TextBoxProduktionsID
			// 
			this.TextBoxProduktionsID.Location = new System.Drawing.Point(432, 32);
			this.TextBoxProduktionsID.MaxLength = 30;
			this.TextBoxProduktionsID.Name = "TextBoxProduktionsID";
			this.TextBoxProduktionsID.SearchColumn = LagermengenViewListSortColumns.ProduktionsID;
			this.TextBoxProduktionsID.Size = new System.Drawing.Size(197, 20);
			this.TextBoxProduktionsID.TabIndex = 111;
			// 
			// LabelProduktionsID
			// 
			this.LabelProduktionsID.Location = new System.Drawing.Point(347, 32);
			this.LabelProduktionsID.Name = "LabelProduktionsID";
			this.LabelProduktionsID.Size = new System.Drawing.Size(79, 21);
			this.LabelProduktionsID.TabIndex = 172;
			this.LabelProduktionsID.Text = "Produktions ID";
			// 
			// LabelArtikelbezeichnung
			// 
			this.LabelArtikelbezeichnung.Location = new System.Drawing.Point(371, 80);
			this.LabelArtikelbezeichnung.Name = "LabelArtikelbezeichnung";
			this.LabelArtikelbezeichnung.Size = new System.Drawing.Size(269, 116);
			this.LabelArtikelbezeichnung.TabIndex = 139;
			this.LabelArtikelbezeichnung.Text = "Artikelbezeichnung";
			// 
			// ComboBoxVerrechnungsmengeEinheit
			// 
			this.ComboBoxVerrechnungsmengeEinheit.DefaultValue = ((DAL.Common.DALItemView)(null));
			this.ComboBoxVerrechnungsmengeEinheit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxVerrechnungsmengeEinheit.Konstanten = ((DAL.Konstante.KonstanteViewList)(null));
			this.ComboBoxVerrechnungsmengeEinheit.Location = new System.Drawing.Point(256, 8);
			this.ComboBoxVerrechnungsmengeEinheit.Name = "ComboBoxVerrechnungsmengeEinheit";
			this.ComboBoxVerrechnungsmengeEinheit.SelectedKonstante = ((DAL.Konstante.KonstanteItemView)(null));
			this.ComboBoxVerrechnungsmengeEinheit.SelectedKonstanteNummer = -1;
			this.ComboBoxVerrechnungsmengeEinheit.SelectedKonstanteWert = "";
			this.ComboBoxVerrechnungsmengeEinheit.Size = new System.Drawing.Size(144, 21);
			this.ComboBoxVerrechnungsmengeEinheit.TabIndex = 105;
			this.ComboBoxVerrechnungsmengeEinheit.SelectedIndexChanged += new System.EventHandler(this.ComboBoxVerrechnungsmengeEinheit_SelectedIndexChanged);
			// 
			// TextBoxVerrechnungsmenge
			// 
			this.TextBoxVerrechnungsmenge.AllowNegativeNumbers = false;
			this.TextBoxVerrechnungsmenge.Decimal = 0;
			this.TextBoxVerrechnungsmenge.Location = new System.Drawing.Point(432, 8);
			this.TextBoxVerrechnungsmenge.Name = "TextBoxVerrechnungsmenge";
			this.TextBoxVerrechnungsmenge.Size = new System.Drawing.Size(88, 20);
			this.TextBoxVerrechnungsmenge.TabIndex = 106;
			this.TextBoxVerrechnungsmenge.Text = "0";
			this.TextBoxVerrechnungsmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxVerrechnungsmenge.Value = 0;
			this.TextBoxVerrechnungsmenge.TextChanged += new System.EventHandler(this.TextBoxVerrechnungsmenge_TextChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(408, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(24, 23);
			this.label4.TabIndex = 171;
			this.label4.Text = "á";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// TextBoxEKFaktor
			// 
			this.TextBoxEKFaktor.AllowNegativeNumbers = false;
			this.TextBoxEKFaktor.Decimal = 2;
			this.TextBoxEKFaktor.Location = new System.Drawing.Point(152, 104);
			this.TextBoxEKFaktor.Name = "TextBoxEKFaktor";
			this.TextBoxEKFaktor.Size = new System.Drawing.Size(184, 20);
			this.TextBoxEKFaktor.TabIndex = 140;
			this.TextBoxEKFaktor.Text = "0";
			this.TextBoxEKFaktor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxEKFaktor.Value = 0;
			// 
			// TextBoxNachlass
			// 
			this.TextBoxNachlass.AllowNegativeNumbers = false;
			this.TextBoxNachlass.Decimal = 2;
			this.TextBoxNachlass.Location = new System.Drawing.Point(152, 128);
			this.TextBoxNachlass.Name = "TextBoxNachlass";
			this.TextBoxNachlass.Size = new System.Drawing.Size(184, 20);
			this.TextBoxNachlass.TabIndex = 150;
			this.TextBoxNachlass.Text = "0";
			this.TextBoxNachlass.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxNachlass.Value = 0;
			// 
			// TextBoxPreis
			// 
			this.TextBoxPreis.AllowNegativeNumbers = false;
			this.TextBoxPreis.Decimal = 2;
			this.TextBoxPreis.Location = new System.Drawing.Point(152, 56);
			this.TextBoxPreis.Name = "TextBoxPreis";
			this.TextBoxPreis.Size = new System.Drawing.Size(184, 20);
			this.TextBoxPreis.TabIndex = 120;
			this.TextBoxPreis.Text = "0,00";
			this.TextBoxPreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.TextBoxPreis.Value = 0;
			// 
			// TextBoxWarenkonto
			// 
			this.TextBoxWarenkonto.AllowNegativeNumbers = false;
			this.TextBoxWarenkonto.Decimal = 0;
			this.TextBoxWarenkonto.Location = new System.Drawing.Point(152, 200);
			this.TextBoxWarenkonto.Name = "TextBoxWarenkonto";
			this.TextBoxWarenkonto.Size = new System.Drawing.Size(184, 20);
			this.TextBoxWarenkonto.TabIndex = 170;
			this.TextBoxWarenkonto.Text = "0";
			this.TextBoxWarenkonto.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxWarenkonto.Value = 0;
			// 
			// TextBoxLagerplatz
			// 
			this.TextBoxLagerplatz.Location = new System.Drawing.Point(152, 32);
			this.TextBoxLagerplatz.MaxLength = 6;
			this.TextBoxLagerplatz.Name = "TextBoxLagerplatz";
			this.TextBoxLagerplatz.Size = new System.Drawing.Size(184, 20);
			this.TextBoxLagerplatz.TabIndex = 110;
			this.TextBoxLagerplatz.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelEinstandspreis
			// 
			this.LabelEinstandspreis.Location = new System.Drawing.Point(152, 176);
			this.LabelEinstandspreis.Name = "LabelEinstandspreis";
			this.LabelEinstandspreis.Size = new System.Drawing.Size(118, 21);
			this.LabelEinstandspreis.TabIndex = 126;
			this.LabelEinstandspreis.Text = "0 €";
			// 
			// TextBoxMenge
			// 
			this.TextBoxMenge.AllowNegativeNumbers = true;
			this.TextBoxMenge.Decimal = 3;
			this.TextBoxMenge.Location = new System.Drawing.Point(152, 8);
			this.TextBoxMenge.Name = "TextBoxMenge";
			this.TextBoxMenge.Size = new System.Drawing.Size(96, 20);
			this.TextBoxMenge.TabIndex = 100;
			this.TextBoxMenge.Text = "0";
			this.TextBoxMenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxMenge.Value = 0;
			// 
			// TextBoxZuschlag
			// 
			this.TextBoxZuschlag.AllowNegativeNumbers = false;
			this.TextBoxZuschlag.Decimal = 2;
			this.TextBoxZuschlag.Location = new System.Drawing.Point(152, 152);
			this.TextBoxZuschlag.Name = "TextBoxZuschlag";
			this.TextBoxZuschlag.Size = new System.Drawing.Size(184, 20);
			this.TextBoxZuschlag.TabIndex = 160;
			this.TextBoxZuschlag.Text = "0,00";
			this.TextBoxZuschlag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
		    this.TextBoxZuschlag.Value = 0;
			// 
			// LabelZuschlag
			// 
			this.LabelZuschlag.Location = new System.Drawing.Point(0, 152);
			this.LabelZuschlag.Name = "LabelZuschlag";
			this.LabelZuschlag.Size = new System.Drawing.Size(152, 21);
			this.LabelZuschlag.TabIndex = 125;
			this.LabelZuschlag.Text = "Zuschlag";
			// 
			// LabelEKFaktor
			// 
			this.LabelEKFaktor.Location = new System.Drawing.Point(0, 104);
			this.LabelEKFaktor.Name = "LabelEKFaktor";
			this.LabelEKFaktor.Size = new System.Drawing.Size(152, 21);
			this.LabelEKFaktor.TabIndex = 120;
			this.LabelEKFaktor.Text = "Einkaufsfaktor";
			// 
			// LabelLagerplatz
			// 
			this.LabelLagerplatz.Location = new System.Drawing.Point(0, 32);
			this.LabelLagerplatz.Name = "LabelLagerplatz";
			this.LabelLagerplatz.Size = new System.Drawing.Size(152, 21);
			this.LabelLagerplatz.TabIndex = 115;
			this.LabelLagerplatz.Text = "Lagerplatz";
			// 
			// LabelNachlass
			// 
			this.LabelNachlass.Location = new System.Drawing.Point(0, 128);
			this.LabelNachlass.Name = "LabelNachlass";
			this.LabelNachlass.Size = new System.Drawing.Size(152, 21);
			this.LabelNachlass.TabIndex = 122;
			this.LabelNachlass.Text = "Nachlass";
			// 
			// LabelMenge
			// 
			this.LabelMenge.Location = new System.Drawing.Point(0, 8);
			this.LabelMenge.Name = "LabelMenge";
			this.LabelMenge.Size = new System.Drawing.Size(152, 21);
			this.LabelMenge.TabIndex = 113;
			this.LabelMenge.Text = "Menge";
			// 
			// LabelEinstandspreis1
			// 
			this.LabelEinstandspreis1.Location = new System.Drawing.Point(0, 176);
			this.LabelEinstandspreis1.Name = "LabelEinstandspreis1";
			this.LabelEinstandspreis1.Size = new System.Drawing.Size(152, 21);
			this.LabelEinstandspreis1.TabIndex = 126;
			this.LabelEinstandspreis1.Text = "Einstandspreis";
			// 
			// LabelMengeneinheit
			// 
			this.LabelMengeneinheit.Location = new System.Drawing.Point(528, 8);
			this.LabelMengeneinheit.Name = "LabelMengeneinheit";
			this.LabelMengeneinheit.Size = new System.Drawing.Size(112, 21);
			this.LabelMengeneinheit.TabIndex = 113;
			this.LabelMengeneinheit.Text = "ME";
			// 
			// LabelPreisWährung
			// 
			this.LabelPreisWährung.Location = new System.Drawing.Point(344, 56);
			this.LabelPreisWährung.Name = "LabelPreisWährung";
			this.LabelPreisWährung.Size = new System.Drawing.Size(138, 21);
			this.LabelPreisWährung.TabIndex = 117;
			this.LabelPreisWährung.Text = "€";
			// 
			// LabelPreis
			// 
			this.LabelPreis.Location = new System.Drawing.Point(0, 56);
			this.LabelPreis.Name = "LabelPreis";
			this.LabelPreis.Size = new System.Drawing.Size(152, 21);
			this.LabelPreis.TabIndex = 118;
			this.LabelPreis.Text = "Preis";
			// 
			// LabelWarenkonto
			// 
			this.LabelWarenkonto.Location = new System.Drawing.Point(0, 200);
			this.LabelWarenkonto.Name = "LabelWarenkonto";
			this.LabelWarenkonto.Size = new System.Drawing.Size(152, 21);
			this.LabelWarenkonto.TabIndex = 129;
			this.LabelWarenkonto.Text = "Wareneinkaufskonto";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(344, 128);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 21);
			this.label1.TabIndex = 123;
			this.label1.Text = "%";
			// 
			// LabelZuschlagWährung
			// 
			this.LabelZuschlagWährung.Location = new System.Drawing.Point(344, 152);
			this.LabelZuschlagWährung.Name = "LabelZuschlagWährung";
			this.LabelZuschlagWährung.Size = new System.Drawing.Size(48, 21);
			this.LabelZuschlagWährung.TabIndex = 117;
			this.LabelZuschlagWährung.Text = "€";
			// 
			// TextBoxArtikelMatchcode
			// 
			this.TextBoxArtikelMatchcode.ArtikelItemView = null;
			this.TextBoxArtikelMatchcode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.TextBoxArtikelMatchcode.DefaultValue = null;
			this.TextBoxArtikelMatchcode.Location = new System.Drawing.Point(480, 152);
			this.TextBoxArtikelMatchcode.MaxLength = 45;
			this.TextBoxArtikelMatchcode.Name = "TextBoxArtikelMatchcode";
			this.TextBoxArtikelMatchcode.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.Matchcode;
			this.TextBoxArtikelMatchcode.Size = new System.Drawing.Size(184, 20);
			this.TextBoxArtikelMatchcode.TabIndex = 90;
			// 
			// LabelArtikelMatchcode
			// 
			this.LabelArtikelMatchcode.Location = new System.Drawing.Point(360, 152);
			this.LabelArtikelMatchcode.Name = "LabelArtikelMatchcode";
			this.LabelArtikelMatchcode.Size = new System.Drawing.Size(112, 21);
			this.LabelArtikelMatchcode.TabIndex = 110;
			this.LabelArtikelMatchcode.Text = "Matchcode";
			// 
			// LabelArtikelnummer
			// 
			this.LabelArtikelnummer.Location = new System.Drawing.Point(8, 152);
			this.LabelArtikelnummer.Name = "LabelArtikelnummer";
			this.LabelArtikelnummer.Size = new System.Drawing.Size(152, 21);
			this.LabelArtikelnummer.TabIndex = 109;
			this.LabelArtikelnummer.Text = "Artikelnummer";
			// 
			// TextBoxArtikelnummer
			// 
			this.TextBoxArtikelnummer.ArtikelItemView = null;
			this.TextBoxArtikelnummer.DefaultValue = null;
			this.TextBoxArtikelnummer.Location = new System.Drawing.Point(160, 152);
			this.TextBoxArtikelnummer.MaxLength = 9;
			this.TextBoxArtikelnummer.Name = "TextBoxArtikelnummer";
			this.TextBoxArtikelnummer.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.Artikelnummer;
			this.TextBoxArtikelnummer.Size = new System.Drawing.Size(184, 20);
			this.TextBoxArtikelnummer.TabIndex = 80;
			this.TextBoxArtikelnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelLabelLieferantennummer
			// 
			this.LabelLabelLieferantennummer.Location = new System.Drawing.Point(8, 104);
			this.LabelLabelLieferantennummer.Name = "LabelLabelLieferantennummer";
			this.LabelLabelLieferantennummer.Size = new System.Drawing.Size(152, 21);
			this.LabelLabelLieferantennummer.TabIndex = 108;
			this.LabelLabelLieferantennummer.Text = "Lieferantennr.";
			// 
			// TextBoxLieferantMatchCode
			// 
			this.TextBoxLieferantMatchCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.TextBoxLieferantMatchCode.DefaultValue = null;
			this.TextBoxLieferantMatchCode.KontaktView = null;
			this.TextBoxLieferantMatchCode.Location = new System.Drawing.Point(480, 104);
			this.TextBoxLieferantMatchCode.MaxLength = 45;
			this.TextBoxLieferantMatchCode.Name = "TextBoxLieferantMatchCode";
			this.TextBoxLieferantMatchCode.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Matchcode;
			this.TextBoxLieferantMatchCode.Size = new System.Drawing.Size(184, 20);
			this.TextBoxLieferantMatchCode.TabIndex = 50;
			// 
			// TextBoxLieferntnummer
			// 
			this.TextBoxLieferntnummer.DefaultValue = null;
			this.TextBoxLieferntnummer.KontaktView = null;
			this.TextBoxLieferntnummer.Location = new System.Drawing.Point(160, 104);
			this.TextBoxLieferntnummer.MaxLength = 6;
			this.TextBoxLieferntnummer.Name = "TextBoxLieferntnummer";
			this.TextBoxLieferntnummer.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
			this.TextBoxLieferntnummer.Size = new System.Drawing.Size(184, 20);
			this.TextBoxLieferntnummer.TabIndex = 40;
			this.TextBoxLieferntnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelMatchcode
			// 
			this.LabelMatchcode.Location = new System.Drawing.Point(360, 104);
			this.LabelMatchcode.Name = "LabelMatchcode";
			this.LabelMatchcode.Size = new System.Drawing.Size(112, 21);
			this.LabelMatchcode.TabIndex = 105;
			this.LabelMatchcode.Text = "MatchCode";
			// 
			// DateTimeBelegdatum
			// 
			this.DateTimeBelegdatum.Location = new System.Drawing.Point(160, 32);
			this.DateTimeBelegdatum.Name = "DateTimeBelegdatum";
			this.DateTimeBelegdatum.Size = new System.Drawing.Size(184, 20);
			this.DateTimeBelegdatum.TabIndex = 20;
			// 
			// LabelLager
			// 
			this.LabelLager.Location = new System.Drawing.Point(8, 80);
			this.LabelLager.Name = "LabelLager";
			this.LabelLager.Size = new System.Drawing.Size(152, 21);
			this.LabelLager.TabIndex = 0;
			this.LabelLager.Text = "Lager";
			// 
			// ComboBoxLager
			// 
			this.ComboBoxLager.DefaultValue = ((DAL.Common.DALItemView)(null));
			this.ComboBoxLager.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxLager.ItemHeight = 13;
			this.ComboBoxLager.Konstanten = ((DAL.Konstante.KonstanteViewList)(null));
			this.ComboBoxLager.Location = new System.Drawing.Point(160, 80);
			this.ComboBoxLager.Name = "ComboBoxLager";
			this.ComboBoxLager.SelectedKonstante = ((DAL.Konstante.KonstanteItemView)(null));
			this.ComboBoxLager.SelectedKonstanteNummer = -1;
			this.ComboBoxLager.SelectedKonstanteWert = "";
			this.ComboBoxLager.Size = new System.Drawing.Size(184, 21);
			this.ComboBoxLager.TabIndex = 30;
			// 
			// LabelBestellauftrag
			// 
			this.LabelBestellauftrag.Location = new System.Drawing.Point(8, 128);
			this.LabelBestellauftrag.Name = "LabelBestellauftrag";
			this.LabelBestellauftrag.Size = new System.Drawing.Size(152, 21);
			this.LabelBestellauftrag.TabIndex = 82;
			this.LabelBestellauftrag.Text = "Bestellauftrag";
			// 
			// LabelKundenauftrag
			// 
			this.LabelKundenauftrag.Location = new System.Drawing.Point(360, 128);
			this.LabelKundenauftrag.Name = "LabelKundenauftrag";
			this.LabelKundenauftrag.Size = new System.Drawing.Size(112, 21);
			this.LabelKundenauftrag.TabIndex = 82;
			this.LabelKundenauftrag.Text = "Kundenauftrag";
			// 
			// TextBoxKundenauftrag
			// 
			this.TextBoxKundenauftrag.DefaultValue = null;
			this.TextBoxKundenauftrag.KopfzeileItemView = null;
			this.TextBoxKundenauftrag.Location = new System.Drawing.Point(480, 128);
			this.TextBoxKundenauftrag.MaxLength = 8;
			this.TextBoxKundenauftrag.Name = "TextBoxKundenauftrag";
			this.TextBoxKundenauftrag.SearchColumn = DAL.Auftrag.KopfzeileViewListSortColumns.Nummer;
			this.TextBoxKundenauftrag.Size = new System.Drawing.Size(184, 20);
			this.TextBoxKundenauftrag.TabIndex = 70;
			this.TextBoxKundenauftrag.Text = "-1";
			this.TextBoxKundenauftrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxKundenauftrag.Verwaltungsnummer = -1;
			// 
			// TextBoxPositionszeile
			// 
			this.TextBoxPositionszeile.Location = new System.Drawing.Point(160, 200);
			this.TextBoxPositionszeile.MaxLength = 10;
			this.TextBoxPositionszeile.Name = "TextBoxPositionszeile";
			this.TextBoxPositionszeile.PositionszeileItem = null;
			this.TextBoxPositionszeile.Size = new System.Drawing.Size(184, 20);
			this.TextBoxPositionszeile.TabIndex = 96;
			this.TextBoxPositionszeile.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxPositionszeile.PositionszeileChanged += new System.EventHandler(this.TextBoxPositionszeile_PositionszeileChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 200);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(152, 21);
			this.label2.TabIndex = 109;
			this.label2.Text = "Artikelposition";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(152, 21);
			this.label3.TabIndex = 115;
			this.label3.Text = "Rollennummer";
			this.label3.Visible = false;
			// 
			// TextBoxZusatzID
			// 
			this.TextBoxZusatzID.Location = new System.Drawing.Point(160, 56);
			this.TextBoxZusatzID.MaxLength = 20;
			this.TextBoxZusatzID.Name = "TextBoxZusatzID";
			this.TextBoxZusatzID.Size = new System.Drawing.Size(184, 20);
			this.TextBoxZusatzID.TabIndex = 25;
			this.TextBoxZusatzID.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxZusatzID.Visible = false;
			// 
			// LabelInfo
			// 
			this.LabelInfo.Location = new System.Drawing.Point(360, 8);
			this.LabelInfo.Name = "LabelInfo";
			this.LabelInfo.Size = new System.Drawing.Size(304, 23);
			this.LabelInfo.TabIndex = 142;
			this.LabelInfo.Text = "Info";
			this.LabelInfo.Visible = false;
			// 
			// LagerbewegungsControl
			// 
			this.Controls.Add(this.Panel1);
			this.Name = "LagerbewegungsControl";
			this.Size = new System.Drawing.Size(672, 454);
			this.HeaderText = "Erfassen von Lagerbewegungen";
			this.Panel1.ResumeLayout(false);
			this.Panel1.PerformLayout();
			this.PanelArtikeldaten.ResumeLayout(false);
			this.PanelArtikeldaten.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Binds the controls to properties of the current movement item and returns false, binding
		/// nothing, when the movement is empty. The decimal places of the billing-quantity box are
		/// set before its binding is added, so the bound value is shown with the company's
		/// precision.
		/// </summary>
		public override bool BindToData()
		{
			if (_AktuelleLagerbewegung.Empty)
				return false;
			else
			{
                LagerbewegungItem aktLagerbewegungItem = (LagerbewegungItem)_AktuelleLagerbewegung;			
				ComboBoxVerrechnungsmengeEinheit.DataBindings.Add("SelectedKonstante",aktLagerbewegungItem,"VerrechnungsmengeEinheit");		
				DateTimeBelegdatum.DataBindings.Add("Value",aktLagerbewegungItem,"Datum");			
				TextBoxKundenauftrag.DataBindings.Add("Text",aktLagerbewegungItem,"Kundenauftrag");			
				TextBoxMenge.DataBindings.Add("Value",aktLagerbewegungItem,"Menge"	);	
				TextBoxVerrechnungsmenge.Decimal = _FirmenDaten.VerrechnungsmengeNachkommastellen;
				TextBoxVerrechnungsmenge.DataBindings.Add("Value",aktLagerbewegungItem,"Verrechnungsmenge");	
				TextBoxZusatzID.DataBindings.Add("Text",aktLagerbewegungItem,"ZusatzID");          
			    TextBoxLagerplatz.DataBindings.Add("Text",aktLagerbewegungItem,"Lagerplatz");			    
				TextBoxPreis.DataBindings.Add("Value",aktLagerbewegungItem,"Einkaufspreis");
				ComboBoxWährung.DataBindings.Add("SelectedKonstanteWert",aktLagerbewegungItem,"Währungskurs");
				TextBoxEKFaktor.DataBindings.Add("Value",aktLagerbewegungItem,"Einkaufsfaktor");
				TextBoxNachlass.DataBindings.Add("Value",aktLagerbewegungItem,"Nachschlag");
				TextBoxZuschlag.DataBindings.Add("Value",aktLagerbewegungItem,"Zuschlag");
				TextBoxWarenkonto.DataBindings.Add("Value",aktLagerbewegungItem,"Wareneinkaufskonto");
				LabelEinstandspreis.DataBindings.Add("Text",aktLagerbewegungItem,"EinstandpreisWährung");
				TextBoxProduktionsID.DataBindings.Add("Text",aktLagerbewegungItem,"ProduktionsID");
				return true;
			}
		}
		/// <summary>
		/// Recomputes the enabled state, labels and derived price from the current movement. Every
		/// handler calls it last. It also writes the warehouse, order number and movement type from
		/// the controls back into the item.
		/// </summary>
		public override void UpdateView()
		{
			this.SuspendLayout();
			bool Status = !_AktuelleLagerbewegung.Empty;
			ComboBoxSatzart.Enabled = Status;
			DateTimeBelegdatum.Enabled = Status;
			TextBoxZusatzID.Enabled = Status;
			ComboBoxLager.Enabled = Status;
			LieferantenTextBoxes.Enabled = Status;
			TextBoxBestellauftrag.Enabled = Status;
			TextBoxKundenauftrag.Enabled = Status;
			TextBoxProduktionsID.Enabled = Status;
			TextBoxProduktionsID.LagermengenView = null;

			// With an order chosen, the article comes from an order position, so the free article
			// and supplier inputs are locked and only the position box stays open.
			if (_AktuellerBestellauftrag.Empty)
			{
				LieferantenTextBoxes.Enabled = Status;
				ArtikelTextBoxes.Enabled = Status;
				TextBoxPositionszeile.Enabled = false;
				TextBoxArtikelCode.Enabled = Status;
			}
			else
			{
				LieferantenTextBoxes.Enabled = false;
				ArtikelTextBoxes.Enabled = false;
				TextBoxPositionszeile.Enabled = Status;
				TextBoxArtikelCode.Enabled = false;
			}
			LagerbewegungItem Lagerbewegung = (LagerbewegungItem)_AktuelleLagerbewegung;
			if (Lagerbewegung != null)
			{
				Lagerbewegung.Lager = ComboBoxLager.SelectedKonstante;
				try
				{
					// Text that is not a number, such as an empty box, gives order number 0.
					Lagerbewegung.Auftragsnummer = Convert.ToInt32(TextBoxBestellauftrag.Text);
				}
				catch
				{
					Lagerbewegung.Auftragsnummer = 0;
				}
				Lagerbewegung.Satzart = ComboBoxSatzart.SelectedKonstante;
			}


			PanelArtikeldaten.Enabled = Status && Lagerbewegung.Artikel != DAL.Artikel.ArtikelItemView.KeinArtikel;

			if (Lagerbewegung != null)
			{
				try
				{
					// Shows the first four characters of Währungskurs. A shorter or null value
					// throws, the exception is swallowed, and the label keeps its previous text.
					LabelPreisWährung.Text = Lagerbewegung.Währungskurs.Substring(0, 4);
				}
				catch (Exception)
				{
				}

				if (_AktuelleLagerbewegung.Artikel != null && !_AktuelleLagerbewegung.Artikel.Empty)
				{
					LabelMengeneinheit.Text = ((ArtikelItem)_AktuelleLagerbewegung.Artikel).VerrechnungsmengeEinheit.Bezeichnung;
					LabelPreisWährung.Text += " / " + Lagerbewegung.VerrechnungsmengeEinheit.Bezeichnung;
					LabelEinstandspreisVerrechnungsmenge.Text = "/ " + LabelMengeneinheit.Text;

					// Example: an Einstandspreis of 2.50 with Verrechnungsmenge 100 gives
					// Einkaufspreis 250.
					if (Einstandspreisauslesen)
					{
						Lagerbewegung.Einkaufspreis = ((ArtikelItem)_AktuelleLagerbewegung.Artikel).Einstandspreis * Lagerbewegung.Verrechnungsmenge;
					}
					TextBoxPreis.Value = Lagerbewegung.Einkaufspreis;
					// The production-ID lookup is limited to stock records of the current article;
					// without an article it stays null, as set above.
					TextBoxProduktionsID.LagermengenView = new LagermengenViewList(_FirmenDaten, _AktuelleLagerbewegung.Artikel.ID.ToString());
				}
				else
				{
						LabelMengeneinheit.Text = "";
						LabelEinstandspreisVerrechnungsmenge.Text = "/ ";
				}

				LabelZuschlagWährung.Text = Lagerbewegung.StandardWährung.Bezeichnung;

				// Supplier, price and order fields can be edited only for Warenabgang, Warenzugang
				// and Inventurdifferenz. These assignments run after the order-based rules above
				// and override them for the supplier and order boxes.
				bool Kontaktaenderung = (Lagerbewegung.Satzart == _FirmenDaten.Programmsteuerkonstanten.Warenabgang ||
					Lagerbewegung.Satzart == _FirmenDaten.Programmsteuerkonstanten.Warenzugang ||
					Lagerbewegung.Satzart == _FirmenDaten.Programmsteuerkonstanten.Inventurdifferenz);
				// Negative quantities are refused for Warenabgang, Warenzugang, Wareneinsatz and
				// Fremdarbeiten; other movement types may book a negative quantity.
				TextBoxMenge.AllowNegativeNumbers = !(Lagerbewegung.Satzart == _FirmenDaten.Programmsteuerkonstanten.Warenabgang ||
					Lagerbewegung.Satzart == _FirmenDaten.Programmsteuerkonstanten.Warenzugang ||
					Lagerbewegung.Satzart == _FirmenDaten.Programmsteuerkonstanten.Wareneinsatz ||
					Lagerbewegung.Satzart == _FirmenDaten.Programmsteuerkonstanten.Fremdarbeiten);

				LieferantenTextBoxes.Enabled = Kontaktaenderung;
				TextBoxPreis.Enabled = Kontaktaenderung;
				ComboBoxWährung.Enabled = Kontaktaenderung;
				TextBoxNachlass.Enabled = Kontaktaenderung;
				TextBoxZuschlag.Enabled = Kontaktaenderung;
				TextBoxBestellauftrag.Enabled = Kontaktaenderung;
				TextBoxWarenkonto.Enabled = Kontaktaenderung;
				TextBoxEKFaktor.Enabled = Kontaktaenderung;
				TextBoxKundenauftrag.Enabled = (Lagerbewegung.Satzart == _FirmenDaten.Programmsteuerkonstanten.Fremdarbeiten);
			}
			else
			{
				LabelPreisWährung.Text = "";
				LabelZuschlagWährung.Text = "";
				LabelMengeneinheit.Text = "";
				LabelEinstandspreisVerrechnungsmenge.Text = "/ ";
			}

			// Once piece lengths exist, the total quantity comes from them, so the quantity and
			// billing fields are locked.
			bool Stueck = !_AktuelleStücklängen.Empty;
			if (Stueck)
			{
				LabelMenge.Enabled = false;
				TextBoxMenge.Enabled = false;
			}
			else
			{
				LabelMenge.Enabled = true;
				TextBoxMenge.Enabled = true;
			}


			ComboBoxVerrechnungsmengeEinheit.Enabled = !Stueck;

			label4.Enabled = !Stueck;
			TextBoxVerrechnungsmenge.Enabled = !Stueck;

			
			Einstandspreisauslesen = true;

			// Synchronises the reference value so that the next TextChanged event does not rescale
			// a price that was just recomputed.
			Verrechnungsmengealt = TextBoxVerrechnungsmenge.Value;

			this.ResumeLayout();

		}

		/// <summary>
		/// Resets the order, supplier and movement and puts the article, code, supplier and
		/// position inputs back to their empty values, without rebinding or refreshing the view.
		/// </summary>
		private void Clear()
		{
			_AktuellerBestellauftrag.Clear();
			_AktuellerLieferant.Clear();
			_AktuelleLagerbewegung.Clear();
			ArtikelTextBoxes.ArtikelView = DAL.Artikel.ArtikelItemView.KeinArtikel;
			TextBoxArtikelCode.ArtikelItemView = DAL.Artikel.ArtikelItemView.KeinArtikel;
			LieferantenTextBoxes.KontaktView = DAL.Kontakt.KontaktItemView.KeineAdresse;
			TextBoxPositionszeile.PositionszeileItem = null;
		}

		/// <summary>
		/// Starts a fresh movement. Bindings are cleared before New replaces the item and are set
		/// up again afterwards, so the controls are attached to the new item and not the old one.
		/// </summary>
		protected void New_Click(object sender, EventArgs e)
		{
			CancelCurrentEdit();
			ClearDataBindings();
			_AktuelleLagerbewegung.New();
			_AktuelleStücklängen.Clear();
			ArtikelTextBoxes.ArtikelView = DAL.Artikel.ArtikelItemView.KeinArtikel;
			TextBoxArtikelCode.ArtikelItemView = DAL.Artikel.ArtikelItemView.KeinArtikel;
			SetupDataBindings();
			UpdateView();
			ComboBoxSatzart.Select();
		}

		/// <summary>
		/// Clears the current movement and its piece lengths without saving. UpdateView then
		/// disables the inputs because the movement is empty.
		/// </summary>
		protected void Delete_Click(object sender, EventArgs e)
		{
			CancelCurrentEdit();
			ClearDataBindings();
			_AktuelleLagerbewegung.Clear();
			_AktuelleStücklängen.Clear();
			UpdateView();
		}

		/// <summary>
		/// Saves the movement. It returns silently without saving if there is no movement, no
		/// article or a zero quantity.
		/// </summary>
		protected void Save_Click(object sender, EventArgs e)		
		{
			if (_AktuelleLagerbewegung.Empty) return;	
			// Pushes pending control edits into the item before its values are checked and copied.
			EndCurrentEdit();
			LagerbewegungItem Lagerbewegung = (LagerbewegungItem)_AktuelleLagerbewegung;
			if (Lagerbewegung.Artikel == DAL.Artikel.ArtikelItemView.KeinArtikel) return;
			if (Lagerbewegung.Menge == 0) return;
			Lagerbewegung.Lager = ComboBoxLager.SelectedKonstante;
			int Auftragsnummer;
			Lagerbewegung.Auftragsnummer = int.TryParse(TextBoxBestellauftrag.Text, out Auftragsnummer) ? Auftragsnummer : 0;
			Lagerbewegung.Satzart = ComboBoxSatzart.SelectedKonstante;
			//Bestellmenge
			if (Lagerbewegung.Menge > 0 && Lagerbewegung.Satzart == _FirmenDaten.Programmsteuerkonstanten.Warenzugang && TextBoxPositionszeile.PositionszeileItem!=null)
			{
				PositionszeileItem PositionszeileAuftrag = _AktuellerBestellauftrag.GetPositionszeile(TextBoxPositionszeile.PositionszeileItem);
				if (PositionszeileAuftrag != null)
				{
					PositionszeileAuftrag.Bestellmenge -= Lagerbewegung.Menge;
					// The remainder is rounded to the position's decimal places before the
					// comparison. With 3 places, a remainder of 0.0004 rounds to 0 and the
					// position is removed.
					if (Math.Round(PositionszeileAuftrag.Bestellmenge, PositionszeileAuftrag.Nachkommastellen) <= 0)
					{
						_AktuellerBestellauftrag.PositionszeileList.Remove(PositionszeileAuftrag);
					}
					// When the order has no positions left, it is deleted and the order list is
					// reloaded so that it no longer appears there.
					if (_AktuellerBestellauftrag.PositionszeileList.Count == 0)
					{
						_AktuellerBestellauftrag.Delete();
						TextBoxBestellauftrag.KopfzeileViewList = _FirmenDaten.KopfzeileViewList(Kopfzeilenart.Bestellungen);
					}
					_AktuellerBestellauftrag.Update();
				}
			}
			// Bindings are removed before Update so that the saved item is no longer attached to
			// the controls.
			ClearDataBindings();
			_AktuelleLagerbewegung.Update();
			if (_AktuelleStücklängen != null) _AktuelleStücklängen.Update();
			// Without an active order the screen starts over. With an order, a new movement keeps
			// the same supplier and the refreshed list of open positions, ready for the next
			// position.
			if (_AktuellerBestellauftrag.Empty)
			{
				New_Click(null, null);
				this.TextBoxArtikelnummer.Focus();
			}
			else
			{
				_AktuelleLagerbewegung.New();
				_AktuelleLagerbewegung.SetLieferant(_AktuellerLieferant);
				TextBoxPositionszeile.PositionszeileList = _AktuellerBestellauftrag.PositionszeileItemViewList(false);
				SetupDataBindings();
				UpdateView();
				TextBoxPositionszeile.SelectAll();
				TextBoxPositionszeile.Select();
				this.TextBoxArtikelnummer.Focus();
			}
		}

		/// <summary>
		/// Keeps the article matchcode and number pair in step with the article-code box, then
		/// reloads the article.
		/// </summary>
		private void Artikel_CodeChanged(object sender, EventArgs e)
		{
            if (_AktuelleLagerbewegung.Empty) return;
            ArtikelTextBoxes.ArtikelView = TextBoxArtikelCode.ArtikelItemView;
            ArtikelAktualisieren(true); 
		}
		
		/// <summary>
		/// Mirrors a change in the number or matchcode pair into the article-code box, then reloads
		/// the article.
		/// </summary>
		private void Artikel_TextChanged(object sender, EventArgs e)
		{
			if (_AktuelleLagerbewegung.Empty) return;
			TextBoxArtikelCode.ArtikelItemView = ArtikelTextBoxes.ArtikelView;
			ArtikelAktualisieren(true);
		}
		
		/// <summary>
		/// Loads the full article shown in the article boxes and copies it into the movement. An
		/// article that cannot be found leaves the movement unchanged, and only the view is
		/// refreshed.
		/// </summary>
		private void ArtikelAktualisieren(bool SetMengeFocus)
		{
			DAL.Artikel.Artikel Artikel = new DAL.Artikel.Artikel(_FirmenDaten);
			Artikel.Refresh(ArtikelTextBoxes.ArtikelView);
			if (!Artikel.Empty)
			{
				_AktuelleLagerbewegung.Artikel = Artikel;
				LagerbewegungItem Lagerbewegung = (LagerbewegungItem)_AktuelleLagerbewegung;
				ComboBoxVerrechnungsmengeEinheit.SelectedKonstante = Lagerbewegung.VerrechnungsmengeEinheit;
				// The reference value is set before the textbox value, so the TextChanged handler
				// sees no change and does not rescale the price.
				Verrechnungsmengealt = Lagerbewegung.Verrechnungsmenge;
				TextBoxVerrechnungsmenge.Value = Lagerbewegung.Verrechnungsmenge;
				ArtikelItem ArtikelItem = (ArtikelItem)Artikel;
				Lagerbewegung.Lager = ComboBoxLager.SelectedKonstante;
				// For movement type number 40, with piece management switched on both in the
				// configuration and on the article, a dialog collects the piece lengths starting
				// with one roll. Their total becomes the quantity.
				if (_FirmenDaten.Konfigurationen.Einzelstückverwaltung.Value && ArtikelItem.EinzelstückVerwaltung && Lagerbewegung.Satzart.Nummer == 40)
				{
					_AktuelleStücklängen.New(new ArtikelItemView(ArtikelItem), 1, "Rolle 1");
					StücklängenDialog StücklängenDialog = new StücklängenDialog(_AktuelleStücklängen);
					StücklängenDialog.ShowDialog();
					Lagerbewegung.Menge = ((StücklängenItem)_AktuelleStücklängen).GesamtMenge;
					TextBoxMenge.Value = Lagerbewegung.Menge;
				}
				Einstandspreisauslesen = false;
			}
			UpdateView();
			if (SetMengeFocus) TextBoxMenge.Focus();
		}

		/// <summary>
		/// Loads the newly chosen supplier and assigns it to the movement, then refreshes the
		/// article data without moving focus to the quantity box.
		/// </summary>
		private void Lieferant_Changed(object sender, EventArgs e)
		{
			if (_AktuelleLagerbewegung.Empty) return;
			_AktuellerLieferant.Refresh(LieferantenTextBoxes.KontaktView.Nummer, FetchDirection.Unset);
			_AktuelleLagerbewegung.SetLieferant(_AktuellerLieferant);
			Einstandspreisauslesen = false;
			ArtikelAktualisieren(false);
		}

		/// <summary>
		/// Commits the new movement type to the item so that UpdateView applies the rules that
		/// depend on it.
		/// </summary>
		private void ComboBoxSatzart_SelectedIndexChanged(object sender, EventArgs e)
		{
			EndCurrentEdit();
			UpdateView();
		}

		/// <summary>
		/// Choosing the empty order resets the order and restores the full article lists. Choosing
		/// a real order loads its positions and takes its Kunde contact as the movement's supplier.
		/// </summary>
		private void TextBoxBestellauftrag_KopfzeileChanged(object sender, EventArgs e)
		{
			KopfzeileItemView KopfzeileNummer = TextBoxBestellauftrag.KopfzeileItemView;
			if (KopfzeileNummer == KopfzeileItemView.LeereKopfzeile)
			{
				_AktuellerBestellauftrag.Clear();
				ArtikelTextBoxes.ArtikelViewList = _FirmenDaten.ArtikelViewList();
				TextBoxArtikelCode.ArtikelViewList = _FirmenDaten.ArtikelViewList();
			}
			else
			{
				_AktuellerBestellauftrag.Refresh(KopfzeileNummer, _FirmenDaten.Konstanten);
				TextBoxPositionszeile.PositionszeileList = _AktuellerBestellauftrag.PositionszeileItemViewList(false);
				KontaktItemView KontaktAuftrag = ((KopfzeileItem)_AktuellerBestellauftrag).Kunde;
				_AktuellerLieferant.Refresh(KontaktAuftrag.Nummer, FetchDirection.Unset);
				_AktuelleLagerbewegung.SetLieferant(_AktuellerLieferant);
                LieferantenTextBoxes.KontaktView = KontaktAuftrag;
			}
			UpdateView();
		}

		/// <summary>
		/// Prefills the movement from the chosen order position: article, remaining ordered
		/// quantity, price, billing unit and billing quantity. Bindings are removed while the item
		/// is changed and restored afterwards, so the controls show the new values.
		/// </summary>
		private void TextBoxPositionszeile_PositionszeileChanged(object sender, System.EventArgs e)
		{
			if (_AktuelleLagerbewegung.Empty) return;
			
			if (TextBoxPositionszeile.PositionszeileItem != null)
			{
				EndCurrentEdit();
				ClearDataBindings();
				PositionszeileItem PositionszeileAuftrag = _AktuellerBestellauftrag.GetPositionszeile(TextBoxPositionszeile.PositionszeileItem);
				DAL.Artikel.Artikel Artikel = new DAL.Artikel.Artikel(_FirmenDaten);
				Artikel.Refresh(PositionszeileAuftrag.Artikel);
				ArtikelTextBoxes.ArtikelView = PositionszeileAuftrag.Artikel;
				TextBoxArtikelCode.ArtikelItemView = PositionszeileAuftrag.Artikel;
				LagerbewegungItem Lagerbewegung = (LagerbewegungItem)_AktuelleLagerbewegung;
				_AktuelleLagerbewegung.Artikel = Artikel;
				Lagerbewegung.Menge = PositionszeileAuftrag.Bestellmenge;
				Lagerbewegung.Einkaufspreis = PositionszeileAuftrag.Preis;
				Lagerbewegung.VerrechnungsmengeEinheit = PositionszeileAuftrag.VerrechnungsmengeEinheit;
				// Set together with the item's Verrechnungsmenge, so the position price is not
				// rescaled when the box updates.
				Verrechnungsmengealt = PositionszeileAuftrag.Verrechnungsamenge;
				Lagerbewegung.Verrechnungsmenge = PositionszeileAuftrag.Verrechnungsamenge;
				Einstandspreisauslesen = false;
				SetupDataBindings();
				UpdateView();
				TextBoxMenge.Focus();
			}
		}

		/// <summary>
		/// Enter in the quantity box is swallowed while the quantity is 0, which keeps the focus
		/// there.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if (keyData == Keys.Return)
				if (ActiveControl == TextBoxMenge)
					if (TextBoxMenge.Value == 0)
						return true;
			// Enter in the ZusatzID box first runs the normal key handling, then looks up an
			// article by that ID in the database. A returned Guid selects the article in all
			// article inputs; no result leaves them as they are.
			if (ActiveControl == TextBoxZusatzID)
			{
				bool dialog = base.ProcessDialogKey(keyData);
				if (keyData != Keys.Return || _AktuelleLagerbewegung.Empty) return dialog;
				LagerbewegungItem Lagerbewegung = (LagerbewegungItem)_AktuelleLagerbewegung;
				if (Lagerbewegung.ZusatzID != "")
				{
					DAL.Lagerbuchhaltung.DBAL.GetArtikelCommand GetArtikelCommand = new DAL.Lagerbuchhaltung.DBAL.GetArtikelCommand(_FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen, Lagerbewegung.ZusatzID);
					object Result = GetArtikelCommand.ExecuteScalar();
					if (Result != null)
					{
						Lagerbewegung.Artikel = _FirmenDaten.ArtikelViewList()[(Guid)Result];
                        ArtikelTextBoxes.ArtikelView = Lagerbewegung.Artikel;
                        TextBoxArtikelCode.ArtikelItemView = Lagerbewegung.Artikel;
						UpdateView();
					}
				}
				return dialog;
			}
			return base.ProcessDialogKey(keyData);
		}


		/// <summary>
		/// Swaps only the unit part after " / " in the price label. For example, "X / kg" becomes
		/// "X / m". A label without " / " is left alone.
		/// </summary>
		private void ComboBoxVerrechnungsmengeEinheit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string KuWährung = LabelPreisWährung.Text;
			int Pos = KuWährung.IndexOf(" / ");
			if (Pos > -1)
				if (ComboBoxVerrechnungsmengeEinheit.SelectedKonstante != null)
					LabelPreisWährung.Text = KuWährung.Substring(0,Pos) + " / " + ComboBoxVerrechnungsmengeEinheit.SelectedKonstante.Bezeichnung;
		}



		/// <summary>
		/// A billing quantity of 0 is replaced by 1, so the division below never uses a zero taken
		/// from the box. The price is scaled in proportion: 250 for 100 changed to 50 gives 250 /
		/// 100 * 50 = 125.
		/// </summary>
		private void TextBoxVerrechnungsmenge_TextChanged(object sender, System.EventArgs e)
		{
			if (TextBoxVerrechnungsmenge.Value == 0) TextBoxVerrechnungsmenge.Value = 1;
			if (Verrechnungsmengealt != TextBoxVerrechnungsmenge.Value)
			{
				LagerbewegungItem LagerbewegungHelper = (LagerbewegungItem)_AktuelleLagerbewegung;
				LagerbewegungHelper.Einkaufspreis = LagerbewegungHelper.Einkaufspreis / Verrechnungsmengealt * TextBoxVerrechnungsmenge.Value;
				Verrechnungsmengealt = TextBoxVerrechnungsmenge.Value;
			}
		}

		/// <summary>
		/// Books stock movements from a record file, one record at a time, using the same steps as
		/// a manual entry followed by Save_Click.
		/// </summary>
		private void TextDateiVerarbeiten(object sender, System.EventArgs e)
		{
			CancelCurrentEdit();
			ClearDataBindings();
			string dat = "";
			int i = 0;
			LabelInfo.Text = "Anzahl Sätze gelesen : " + i.ToString();
			LabelInfo.Visible = true;
			Application.DoEvents();
			KonstanteViewList Letzteeingabeparameter = _FirmenDaten.Konstanten[KonstanteKennung.Letzteeingabeparameter];
			// The file name is the value of the first Letzteeingabeparameter constant with number
			// 2. The loop stops at that entry even if its value is empty, and then dat stays
			// empty.
			foreach (KonstanteItemView aktKonstante in Letzteeingabeparameter)
			{
				if (aktKonstante.Nummer == 2)
				{
					if (aktKonstante.wert != "")
						dat = aktKonstante.wert;
					break;
				}
			}
			ArtikelBewegungDatei Datei = new ArtikelBewegungDatei(_FirmenDaten, dat, "Lagerbewegung", false);
			if (Datei.OK)
			{
				bool end = false;
				// EndOfStream is read after LeseSatz, so the record returned by the last read is
				// still processed when it is OK. The counter counts every read, including records
				// that fail.
				while (!end)
				{
					i++;
					LabelInfo.Text = "Anzahl Sätze gelesen : " + i.ToString();
					// DoEvents lets the counter label repaint during the loop.
					Application.DoEvents();
					Datei.LeseSatz();
					end = Datei.EndOfStream;
					if (Datei.OK)
					{
						EndCurrentEdit();
						ClearDataBindings();
						ArtikelTextBoxes.ArtikelView = Datei.ArtikelItemView;
						TextBoxArtikelCode.ArtikelItemView = Datei.ArtikelItemView;
						LagerbewegungItem Lagerbewegung = (LagerbewegungItem)_AktuelleLagerbewegung;
						// A positive Warenzugang tries to match the article to an open position of
						// the chosen order, so that saving reduces that position.
						if (Datei.Menge > 0 && Lagerbewegung.Satzart == _FirmenDaten.Programmsteuerkonstanten.Warenzugang)
							TextBoxPositionszeile.SucheArtikelInPositionszeile(Datei.ArtikelItemView.ArtikelnummerView);
						SetupDataBindings();
						_AktuelleLagerbewegung.Artikel = Datei.Artikel;
						// The unit and billing quantity are taken from the item after the article
						// is assigned, and the reference value is set first so the price is not
						// rescaled.
						ComboBoxVerrechnungsmengeEinheit.SelectedKonstante = Lagerbewegung.VerrechnungsmengeEinheit;
						Verrechnungsmengealt = Lagerbewegung.Verrechnungsmenge;
						TextBoxVerrechnungsmenge.Value = Lagerbewegung.Verrechnungsmenge;
						Lagerbewegung.Lager = ComboBoxLager.SelectedKonstante;
						Lagerbewegung.Menge = Datei.Menge;
						TextBoxMenge.Value = Datei.Menge;
						Einstandspreisauslesen = false;
						UpdateView(); 
						TextBoxMenge.Focus();
						Save_Click(null, null);
					}
				}
				MessageBox.Show("Datei fertig eingelesen!", "Datei einlesen", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show(Datei.Meldung, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// The screen is reset whether or not the file could be read.
			New_Click(null, null);
		}

		/// <summary>
		/// Books every open position of the chosen order as a Warenzugang, each with its remaining
		/// ordered quantity.
		/// </summary>
		private void BestellPositionenKomplettBuchen(object sender, System.EventArgs e)
		{			
			// The positions are copied first because each Save_Click replaces the position list of
			// TextBoxPositionszeile while the loop runs.
			ArrayList Positionszeilen = new ArrayList();
			LagerbewegungItem Lagerbewegung = (LagerbewegungItem)_AktuelleLagerbewegung;
			if (Lagerbewegung.Satzart != _FirmenDaten.Programmsteuerkonstanten.Warenzugang)
			{
				MessageBox.Show("Nur bei Warenzugang möglich!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			if (this.TextBoxPositionszeile.PositionszeileList != null)
			{
				foreach (PositionszeileItemView aktP in this.TextBoxPositionszeile.PositionszeileList)
				{
					Positionszeilen.Add(aktP);
				}
			}
			if(Positionszeilen.Count==0)
			{
				MessageBox.Show("Keine Buchungsätze zum Verbuchen gefunden", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			CancelCurrentEdit();
			ClearDataBindings();
			LabelInfo.Text = "Anzahl Sätze verarbeitet: 0";
			LabelInfo.Visible = true;
			Application.DoEvents();

			for (int i=0;i<Positionszeilen.Count;i++)
			{
				LabelInfo.Text = "Anzahl Sätze verarbeitet:" + (i + 1).ToString();
				Application.DoEvents();
			
				EndCurrentEdit();
				ClearDataBindings();
				this.TextBoxPositionszeile.PositionszeileItem = (PositionszeileItemView)Positionszeilen[i];
				// The position handler is called directly so that each position prefills the
				// movement exactly as a manual selection would.
				TextBoxPositionszeile_PositionszeileChanged(null, null);
				SetupDataBindings();
				UpdateView();
				TextBoxMenge.Focus();
				Save_Click(null, null);
			}
			// After all positions are booked, the order field is set back to the empty order
			// before the screen is reset.
			this.TextBoxBestellauftrag.KopfzeileItemView = KopfzeileItemView.LeereKopfzeile;
			MessageBox.Show("Bestellpositionen fertig verarbeitet!", "Bestelllung verarbeiten", MessageBoxButtons.OK, MessageBoxIcon.Information);
			New_Click(null, null);
		}

	}
}
