/*
 * Provides the order-line entry screen for one order header: a top area for position number, text
 * block and article lookup, a panel of line data (quantities, price, discounts, sales rep,
 * commission, piece lengths, production ID) and a list of all lines of the header below it.
 * Picking an article or a text block creates a new line object; selecting a row in the list loads
 * an existing one, and both paths end in SetupDataBindings and UpdateView. BindToData binds the
 * fields to _AktuellePositionszeile, which stays null while a new line is being entered, and
 * UpdateView shows or hides fields by line type, header type and project switches. Edits reach the
 * header's line list only in Save_Click, which also enforces unique position numbers and rounds
 * quantities to packaging units; most other actions first discard pending edits and remove the
 * bindings.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;

using Galtaza.DateTimePicker.Forms;
using Galtaza.PrinterSettings;

using DAL;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Forms;
using DAL.Kontakt;
using DAL.Kontakt.Forms;
using DAL.Artikel;
using DAL.Artikel.Forms;
using DAL.Konstante;
using DAL.Konstante.Forms;
using DAL.Firmendaten;
using DAL.Lagerbuchhaltung;

namespace DAL.Auftrag.Forms
{
    /// <summary>
    /// Depends on the parent AuftragControl for the current header, customer and company data, so
    /// most members do nothing or return early until that parent is known.
    /// </summary>
    public class PositionszeilenControl : DAL.Common.Forms.ControlBaseFirmenDaten
    {
        protected System.Windows.Forms.Label LabelGelieferteMenge;
        protected System.Windows.Forms.Label AnzeigeGelieferteMenge;
        protected System.Windows.Forms.Label LabelNichtRabattfähig;
        protected System.Windows.Forms.Label LabelKundeninfo;
        protected System.Windows.Forms.Label LabelTextbaustein;
        protected System.Windows.Forms.Label LabelPosition;
        protected System.Windows.Forms.Label LabelArtikelnummer;
        protected System.Windows.Forms.Label LabelBestellmenge;
        protected System.Windows.Forms.Label LabelKonditionenrabatt;
        protected System.Windows.Forms.Label LabelPreisPro1;
        protected System.Windows.Forms.Label LabelSonderrabatt;
        protected System.Windows.Forms.Label LabelArtikelMatchcode;
        protected System.Windows.Forms.Label LabelLiefermenge;
        protected System.Windows.Forms.Label LabelVertreternummer;
        protected System.Windows.Forms.Label LabelProvision;
        protected System.Windows.Forms.Label LabelBezeichnung;
        protected System.Windows.Forms.Label LabelMengeneinheit;
        protected Galtaza.DoubleTextBox.DoubleTextBox TextBoxPositionsnummer;
        protected DAL.Artikel.Forms.TextBoxArtikel TextBoxArtikelnummer;
        protected DAL.Artikel.Forms.TextBoxArtikel TextBoxArtikelMatchcode;
        protected Galtaza.DoubleTextBox.DoubleTextBox TextBoxBestellmenge;
        protected Galtaza.DoubleTextBox.DoubleTextBox TextBoxLiefermenge;
        protected DAL.Common.Forms.PreisTextBox TextBoxPreisPro1;
        protected Galtaza.DoubleTextBox.DoubleTextBox TextBoxKonditionenrabatt;
        protected Galtaza.DoubleTextBox.DoubleTextBox TextBoxSonderrabatt;
        protected DAL.Kontakt.Forms.TextBoxKontakt TextBoxVertreter;
        protected Galtaza.DoubleTextBox.DoubleTextBox TextBoxProvision;
        protected DAL.Konstante.Forms.ComboBoxKonstante ComboBoxMengeneinheit;
        protected DAL.Artikel.Forms.TextBoxArtikel TextBoxBezeichnung;
        protected System.Windows.Forms.Label LabelPositionswert1;
        protected Galtaza.BlinkLabel.BlinkLabel LabelPositionswert;
        protected System.Windows.Forms.Panel Panel;
        /// <summary>
        /// Public so callers can reach the list of lines; its selection change is what loads a line
        /// into the fields above it.
        /// </summary>
        public PositionszeileListView PositionszeileListView;
        protected System.Windows.Forms.Panel PanelPositionsdaten;
        protected System.Windows.Forms.Label LabelWährung;
        protected Galtaza.BlinkLabel.BlinkLabel LabelWährung1;
        protected System.Windows.Forms.Label LabelIndividualtext;
        protected System.Windows.Forms.TextBox TextBoxIndividualtext;
        protected DAL.Textbaustein.Forms.ComboBoxTextbaustein ComboBoxZusatztext;
        protected DAL.Artikel.Forms.TextBoxArtikelCode TextBoxArtikelCode;
        protected DAL.Lagerbuchhaltung.Forms.TextBoxStücklängen TextBoxStücklänge;
        protected System.Windows.Forms.Label LabelStücklängen1;
        protected System.Windows.Forms.Label LabelStücklängen;
        protected System.Windows.Forms.Label LabelDatum;
        protected System.Windows.Forms.DateTimePicker DateTimeDatum;
        protected System.Windows.Forms.TextBox TextBoxBemerkung;
        protected System.Windows.Forms.Label LabelBemerkung;
        /// <summary>
        /// Couples the article number, matchcode and description boxes so a lookup in any of them
        /// yields a single article view and a single ArtikelChanged event.
        /// </summary>
        private JoinedArtikelTextBoxes _JoinedArtikelTextBoxes;
        protected DAL.Common.Forms.PreisTextBox TextBoxBiersteuer;
        protected System.Windows.Forms.Label LabelBiersteuer;
        protected System.Windows.Forms.Label LabelArtikelCode;
        protected Label LabelProduktionsID;
        protected TextBoxProduktionsID TextBoxProduktionsID;
        protected System.Windows.Forms.Button ButtonZusatzdaten;
        protected Galtaza.BlinkLabel.BlinkLabel LabelWarnung;
        protected System.Windows.Forms.Button ButtonLiefertermin;

        /// <summary>
        /// Shown only when the customer or article has an important remark, which is then placed in
        /// BemerkungToolTip.
        /// </summary>
        protected Galtaza.BlinkLabel.BlinkLabel BlinkLabelBemerkungLesen;
        private ToolTip BemerkungToolTip;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Taken from Parent in OnCreateControl; while it is null, BindToData and UpdateView return
        /// at once.
        /// </summary>
        protected AuftragControl _AuftragControl = null;
        /// <summary>
        /// The line bound to the fields; null means the empty entry state in which no line exists
        /// yet.
        /// </summary>
        public PositionszeileItem _AktuellePositionszeile = null;
        /// <summary>
        /// Purchase price of the current article, compared with the per-unit line value to make the
        /// value label blink when selling below it; zero for text lines.
        /// </summary>
        private double _AktuellerEinstandspreis = 0.0;
        /// <summary>
        /// Article priced by GetArtikel for the current line; null for text lines and before any
        /// article is chosen.
        /// </summary>
        private DAL.Artikel.Artikel _AktuellerArtikel = null;

        /// <summary>
        /// Date handed to each new line; UpdateView resets it to today whenever the header has no
        /// lines yet.
        /// </summary>
        protected System.DateTime Positionszeilendatum = System.DateTime.Today;

        /// <summary>
        /// Verhindert das Erzeugen einer neuen Positionszeile, solange die Artikel- und Textbausteinfelder in BindToData gesetzt werden.
        /// </summary>
        private bool KeinePositionszeileErzeugen = false;

        /// <summary>
        /// Registers the function-key menu entries (F2 new through F12 overview) and links the
        /// three article boxes; event wiring that needs lookup lists is left to OnCreateControl and
        /// InitViewLists.
        /// </summary>
        public PositionszeilenControl() : base(null)
        {
            // Dieser Aufruf ist für den Windows Form-Designer erforderlich.
            InitializeComponent();

            AddMenuItem("Neue Position", new EventHandler(New_Click), Shortcut.F2);
            AddMenuItem("Vorige Position", new EventHandler(Back_Click), Shortcut.F3);
            AddMenuItem("Nächste Position", new EventHandler(Next_Click), Shortcut.F4);
            AddMenuItem("Speichern", new EventHandler(Save_Click), Shortcut.F6);
            AddMenuItem("Löschen", new EventHandler(Delete_Click), Shortcut.F7);
            AddMenuItem("Weiter", new EventHandler(Exit_Click), Shortcut.F11);
            AddMenuItem("Übersicht", new EventHandler(Overview_Click), Shortcut.F12);

            this._JoinedArtikelTextBoxes = new JoinedArtikelTextBoxes(this.TextBoxArtikelnummer, this.TextBoxArtikelMatchcode, this.TextBoxBezeichnung);
        }
        /// <summary>
        /// Reads the parent before calling base, so _AuftragControl is already set when the base
        /// class runs; the context menus and the article, text block and value handlers are
        /// attached only at runtime, never in the designer.
        /// </summary>
        protected override void OnCreateControl()
        {
            _AuftragControl = this.Parent as AuftragControl;
            base.OnCreateControl();

            if (base.DesignMode) return;

            SortedContextMenu Menu1 = new SortedContextMenu(this);
            Menu1.AddMenuItem("Artikelinformation", new EventHandler(Info_Click), Shortcut.F10);
            TextBoxBestellmenge.ContextMenu = Menu1.CreateContextMenu();

            SortedContextMenu Menu2 = new SortedContextMenu(this);
            Menu2.AddMenuItem("Artikelinformation", new EventHandler(LagerbewegungInfo_Click), Shortcut.F10);
            TextBoxPreisPro1.ContextMenu = Menu2.CreateContextMenu();

            this._JoinedArtikelTextBoxes.ArtikelChanged += new EventHandler(ArtikelChanged);
            this.TextBoxArtikelCode.ArtikelChanged += new EventHandler(ArtikelChanged);
            this.ComboBoxZusatztext.TextbausteinChanged += new EventHandler(ComboBoxZusatztext_TextbausteinChanged);

            LabelPositionswert.TextChanged += new EventHandler(LabelPositionswert_TextChanged);
        }
        /// <summary>
        /// Fills every lookup control from the parent's company data, so it needs _AuftragControl
        /// to be set already; the default values set at the end are the sentinels BindToData and
        /// CreatePositionszeile reset the boxes to.
        /// </summary>
        public override void InitViewLists()
        {
            if (base.DesignMode) return;

            DAL.Stammdaten.Konstanten Konstanten = _AuftragControl._FirmenDaten.Konstanten;

            ComboBoxZusatztext.Textbausteine = _AuftragControl._FirmenDaten.Textbausteine;
            // The joined boxes and the article code box each get their own full list and filtered
            // list taken from the same company data.
            this._JoinedArtikelTextBoxes.ArtikelViewList = _AuftragControl._FirmenDaten.ArtikelViewList();
            this._JoinedArtikelTextBoxes.FilteredArtikelViewList = _AuftragControl._FirmenDaten.ArtikelViewList(false, true);
            this.TextBoxArtikelCode.ArtikelViewList = _AuftragControl._FirmenDaten.ArtikelViewList();
            this.TextBoxArtikelCode.FilteredArtikelViewList = _AuftragControl._FirmenDaten.ArtikelViewList(false, true);

            ComboBoxMengeneinheit.Konstanten = Konstanten.Mengeneinheit;

            this.TextBoxVertreter.KontaktViewList = _AuftragControl._FirmenDaten.VertreterViewList;

            ComboBoxZusatztext.DefaultValue = DAL.Stammdaten.Standardwerte.KeinText;
            this._JoinedArtikelTextBoxes.DefaultValue = ArtikelItemView.KeinArtikel;
            TextBoxArtikelCode.DefaultValue = ArtikelItemView.KeinArtikel;
            TextBoxArtikelCode.FirmenDaten = _AuftragControl._FirmenDaten;
            TextBoxVertreter.DefaultValue = KontaktItemView.KeineAdresse;
        }
        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Designer-generated layout: all line-data controls sit in PanelPositionsdaten, which
        /// UpdateView enables or hides as a group or control by control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.LabelTextbaustein = new System.Windows.Forms.Label();
            this.LabelPosition = new System.Windows.Forms.Label();
            this.LabelArtikelnummer = new System.Windows.Forms.Label();
            this.LabelBestellmenge = new System.Windows.Forms.Label();
            this.LabelKonditionenrabatt = new System.Windows.Forms.Label();
            this.LabelPreisPro1 = new System.Windows.Forms.Label();
            this.LabelSonderrabatt = new System.Windows.Forms.Label();
            this.LabelBezeichnung = new System.Windows.Forms.Label();
            this.LabelKundeninfo = new System.Windows.Forms.Label();
            this.LabelArtikelMatchcode = new System.Windows.Forms.Label();
            this.LabelLiefermenge = new System.Windows.Forms.Label();
            this.LabelVertreternummer = new System.Windows.Forms.Label();
            this.LabelProvision = new System.Windows.Forms.Label();
            this.LabelMengeneinheit = new System.Windows.Forms.Label();
            this.LabelPositionswert1 = new System.Windows.Forms.Label();
            this.TextBoxPositionsnummer = new Galtaza.DoubleTextBox.DoubleTextBox();
            this.TextBoxArtikelnummer = new DAL.Artikel.Forms.TextBoxArtikel();
            this.TextBoxArtikelMatchcode = new DAL.Artikel.Forms.TextBoxArtikel();
            this.TextBoxBestellmenge = new Galtaza.DoubleTextBox.DoubleTextBox();
            this.TextBoxLiefermenge = new Galtaza.DoubleTextBox.DoubleTextBox();
            this.TextBoxPreisPro1 = new DAL.Common.Forms.PreisTextBox();
            this.TextBoxKonditionenrabatt = new Galtaza.DoubleTextBox.DoubleTextBox();
            this.TextBoxSonderrabatt = new Galtaza.DoubleTextBox.DoubleTextBox();
            this.TextBoxVertreter = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.TextBoxProvision = new Galtaza.DoubleTextBox.DoubleTextBox();
            this.ComboBoxMengeneinheit = new DAL.Konstante.Forms.ComboBoxKonstante();
            this.TextBoxBezeichnung = new DAL.Artikel.Forms.TextBoxArtikel();
            this.LabelPositionswert = new Galtaza.BlinkLabel.BlinkLabel();
            this.Panel = new System.Windows.Forms.Panel();
            this.BlinkLabelBemerkungLesen = new Galtaza.BlinkLabel.BlinkLabel();
            this.ButtonLiefertermin = new System.Windows.Forms.Button();
            this.LabelWarnung = new Galtaza.BlinkLabel.BlinkLabel();
            this.ButtonZusatzdaten = new System.Windows.Forms.Button();
            this.TextBoxArtikelCode = new DAL.Artikel.Forms.TextBoxArtikelCode();
            this.LabelArtikelCode = new System.Windows.Forms.Label();
            this.LabelDatum = new System.Windows.Forms.Label();
            this.DateTimeDatum = new System.Windows.Forms.DateTimePicker();
            this.ComboBoxZusatztext = new DAL.Textbaustein.Forms.ComboBoxTextbaustein();
            this.PanelPositionsdaten = new System.Windows.Forms.Panel();
            this.LabelProduktionsID = new System.Windows.Forms.Label();
            this.TextBoxProduktionsID = new DAL.Artikel.Forms.TextBoxProduktionsID();
            this.TextBoxBiersteuer = new DAL.Common.Forms.PreisTextBox();
            this.LabelBiersteuer = new System.Windows.Forms.Label();
            this.TextBoxBemerkung = new System.Windows.Forms.TextBox();
            this.LabelBemerkung = new System.Windows.Forms.Label();
            this.LabelGelieferteMenge = new System.Windows.Forms.Label();
            this.LabelWährung = new System.Windows.Forms.Label();
            this.LabelWährung1 = new Galtaza.BlinkLabel.BlinkLabel();
            this.TextBoxIndividualtext = new System.Windows.Forms.TextBox();
            this.LabelIndividualtext = new System.Windows.Forms.Label();
            this.LabelNichtRabattfähig = new System.Windows.Forms.Label();
            this.LabelStücklängen1 = new System.Windows.Forms.Label();
            this.TextBoxStücklänge = new DAL.Lagerbuchhaltung.Forms.TextBoxStücklängen();
            this.LabelStücklängen = new System.Windows.Forms.Label();
            this.AnzeigeGelieferteMenge = new System.Windows.Forms.Label();
            this.PositionszeileListView = new DAL.Auftrag.Forms.PositionszeileListView();
            this.BemerkungToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.Panel.SuspendLayout();
            this.PanelPositionsdaten.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelTextbaustein
            // 
            this.LabelTextbaustein.Location = new System.Drawing.Point(8, 96);
            this.LabelTextbaustein.Name = "LabelTextbaustein";
            this.LabelTextbaustein.Size = new System.Drawing.Size(112, 21);
            this.LabelTextbaustein.TabIndex = 0;
            this.LabelTextbaustein.Text = "Textbaustein";
            // 
            // LabelPosition
            // 
            this.LabelPosition.Location = new System.Drawing.Point(8, 72);
            this.LabelPosition.Name = "LabelPosition";
            this.LabelPosition.Size = new System.Drawing.Size(112, 21);
            this.LabelPosition.TabIndex = 0;
            this.LabelPosition.Text = "Position";
            // 
            // LabelArtikelnummer
            // 
            this.LabelArtikelnummer.Location = new System.Drawing.Point(8, 120);
            this.LabelArtikelnummer.Name = "LabelArtikelnummer";
            this.LabelArtikelnummer.Size = new System.Drawing.Size(112, 21);
            this.LabelArtikelnummer.TabIndex = 0;
            this.LabelArtikelnummer.Text = "Artikelnummer";
            // 
            // LabelBestellmenge
            // 
            this.LabelBestellmenge.Location = new System.Drawing.Point(8, 32);
            this.LabelBestellmenge.Name = "LabelBestellmenge";
            this.LabelBestellmenge.Size = new System.Drawing.Size(112, 21);
            this.LabelBestellmenge.TabIndex = 0;
            this.LabelBestellmenge.Text = "Bestellmenge";
            // 
            // LabelKonditionenrabatt
            // 
            this.LabelKonditionenrabatt.Location = new System.Drawing.Point(8, 80);
            this.LabelKonditionenrabatt.Name = "LabelKonditionenrabatt";
            this.LabelKonditionenrabatt.Size = new System.Drawing.Size(112, 21);
            this.LabelKonditionenrabatt.TabIndex = 0;
            this.LabelKonditionenrabatt.Text = "Konditionenrabatt";
            // 
            // LabelPreisPro1
            // 
            this.LabelPreisPro1.Location = new System.Drawing.Point(8, 56);
            this.LabelPreisPro1.Name = "LabelPreisPro1";
            this.LabelPreisPro1.Size = new System.Drawing.Size(112, 21);
            this.LabelPreisPro1.TabIndex = 0;
            this.LabelPreisPro1.Text = "Preis /";
            // 
            // LabelSonderrabatt
            // 
            this.LabelSonderrabatt.Location = new System.Drawing.Point(408, 80);
            this.LabelSonderrabatt.Name = "LabelSonderrabatt";
            this.LabelSonderrabatt.Size = new System.Drawing.Size(112, 21);
            this.LabelSonderrabatt.TabIndex = 0;
            this.LabelSonderrabatt.Text = "Sonderrabatt";
            // 
            // LabelBezeichnung
            // 
            this.LabelBezeichnung.Location = new System.Drawing.Point(8, 152);
            this.LabelBezeichnung.Name = "LabelBezeichnung";
            this.LabelBezeichnung.Size = new System.Drawing.Size(112, 21);
            this.LabelBezeichnung.TabIndex = 0;
            this.LabelBezeichnung.Text = "Bezeichnung";
            // 
            // LabelKundeninfo
            // 
            this.LabelKundeninfo.Location = new System.Drawing.Point(8, 0);
            this.LabelKundeninfo.Name = "LabelKundeninfo";
            this.LabelKundeninfo.Size = new System.Drawing.Size(496, 48);
            this.LabelKundeninfo.TabIndex = 0;
            this.LabelKundeninfo.Text = "Kundeninfo";
            // 
            // LabelArtikelMatchcode
            // 
            this.LabelArtikelMatchcode.Location = new System.Drawing.Point(328, 120);
            this.LabelArtikelMatchcode.Name = "LabelArtikelMatchcode";
            this.LabelArtikelMatchcode.Size = new System.Drawing.Size(112, 21);
            this.LabelArtikelMatchcode.TabIndex = 0;
            this.LabelArtikelMatchcode.Text = "Matchcode";
            // 
            // LabelLiefermenge
            // 
            this.LabelLiefermenge.Location = new System.Drawing.Point(408, 32);
            this.LabelLiefermenge.Name = "LabelLiefermenge";
            this.LabelLiefermenge.Size = new System.Drawing.Size(112, 21);
            this.LabelLiefermenge.TabIndex = 0;
            this.LabelLiefermenge.Text = "Liefermenge";
            // 
            // LabelVertreternummer
            // 
            this.LabelVertreternummer.Location = new System.Drawing.Point(8, 104);
            this.LabelVertreternummer.Name = "LabelVertreternummer";
            this.LabelVertreternummer.Size = new System.Drawing.Size(112, 21);
            this.LabelVertreternummer.TabIndex = 0;
            this.LabelVertreternummer.Text = "Vertreternummer";
            // 
            // LabelProvision
            // 
            this.LabelProvision.Location = new System.Drawing.Point(408, 104);
            this.LabelProvision.Name = "LabelProvision";
            this.LabelProvision.Size = new System.Drawing.Size(112, 21);
            this.LabelProvision.TabIndex = 0;
            this.LabelProvision.Text = "Provision";
            // 
            // LabelMengeneinheit
            // 
            this.LabelMengeneinheit.Location = new System.Drawing.Point(8, 128);
            this.LabelMengeneinheit.Name = "LabelMengeneinheit";
            this.LabelMengeneinheit.Size = new System.Drawing.Size(112, 21);
            this.LabelMengeneinheit.TabIndex = 0;
            this.LabelMengeneinheit.Text = "Mengeneinheit";
            // 
            // LabelPositionswert1
            // 
            this.LabelPositionswert1.Location = new System.Drawing.Point(408, 128);
            this.LabelPositionswert1.Name = "LabelPositionswert1";
            this.LabelPositionswert1.Size = new System.Drawing.Size(112, 21);
            this.LabelPositionswert1.TabIndex = 0;
            this.LabelPositionswert1.Text = "Positionswert";
            // 
            // TextBoxPositionsnummer
            // 
            this.TextBoxPositionsnummer.AllowNegativeNumbers = false;
            this.TextBoxPositionsnummer.Decimal = 0;
            this.TextBoxPositionsnummer.Location = new System.Drawing.Point(136, 72);
            this.TextBoxPositionsnummer.Name = "TextBoxPositionsnummer";
            this.TextBoxPositionsnummer.Size = new System.Drawing.Size(184, 20);
            this.TextBoxPositionsnummer.TabIndex = 0;
            this.TextBoxPositionsnummer.Text = "0";
            this.TextBoxPositionsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxPositionsnummer.Value = 0;
            // 
            // TextBoxArtikelnummer
            // 
            this.TextBoxArtikelnummer.ArtikelItemView = null;
            this.TextBoxArtikelnummer.DefaultValue = null;
            this.TextBoxArtikelnummer.Location = new System.Drawing.Point(136, 120);
            this.TextBoxArtikelnummer.MaxLength = 9;
            this.TextBoxArtikelnummer.Name = "TextBoxArtikelnummer";
            this.TextBoxArtikelnummer.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.Nummer;
            this.TextBoxArtikelnummer.Size = new System.Drawing.Size(184, 20);
            this.TextBoxArtikelnummer.TabIndex = 3;
            this.TextBoxArtikelnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxArtikelMatchcode
            // 
            this.TextBoxArtikelMatchcode.ArtikelItemView = null;
            this.TextBoxArtikelMatchcode.CharacterCasing = CharacterCasing.Upper;
            this.TextBoxArtikelMatchcode.DefaultValue = null;
            this.TextBoxArtikelMatchcode.Location = new System.Drawing.Point(400, 120);
            this.TextBoxArtikelMatchcode.MaxLength = 45;
            this.TextBoxArtikelMatchcode.Name = "TextBoxArtikelMatchcode";
            this.TextBoxArtikelMatchcode.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.MatchCode;
            this.TextBoxArtikelMatchcode.Size = new System.Drawing.Size(184, 20);
            this.TextBoxArtikelMatchcode.TabIndex = 4;
            this.TextBoxArtikelMatchcode.LostFocus += new System.EventHandler(this.TextBoxArtikelMatchcode_LostFocus);
            // 
            // TextBoxBestellmenge
            // 
            this.TextBoxBestellmenge.AllowNegativeNumbers = true;
            this.TextBoxBestellmenge.Decimal = 0;
            this.TextBoxBestellmenge.Location = new System.Drawing.Point(136, 32);
            this.TextBoxBestellmenge.Name = "TextBoxBestellmenge";
            this.TextBoxBestellmenge.Size = new System.Drawing.Size(184, 20);
            this.TextBoxBestellmenge.TabIndex = 50;
            this.TextBoxBestellmenge.Text = "0";
            this.TextBoxBestellmenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxBestellmenge.Value = 0;
            this.TextBoxBestellmenge.Leave += new System.EventHandler(this.TextBoxBestellmenge_Leave);
            // 
            // TextBoxLiefermenge
            // 
            this.TextBoxLiefermenge.AllowNegativeNumbers = false;
            this.TextBoxLiefermenge.Decimal = 0;
            this.TextBoxLiefermenge.Location = new System.Drawing.Point(528, 32);
            this.TextBoxLiefermenge.Name = "TextBoxLiefermenge";
            this.TextBoxLiefermenge.Size = new System.Drawing.Size(184, 20);
            this.TextBoxLiefermenge.TabIndex = 60;
            this.TextBoxLiefermenge.Text = "0";
            this.TextBoxLiefermenge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxLiefermenge.Value = 0;
            this.TextBoxLiefermenge.Leave += new System.EventHandler(this.TextBoxLiefermenge_Leave);
            // 
            // TextBoxPreisPro1
            // 
            this.TextBoxPreisPro1.AllowNegativeNumbers = false;
            this.TextBoxPreisPro1.Decimal = 2;
            this.TextBoxPreisPro1.Location = new System.Drawing.Point(136, 56);
            this.TextBoxPreisPro1.Name = "TextBoxPreisPro1";
            this.TextBoxPreisPro1.Size = new System.Drawing.Size(184, 20);
            this.TextBoxPreisPro1.TabIndex = 70;
            this.TextBoxPreisPro1.Text = "0,00";
            this.TextBoxPreisPro1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxPreisPro1.Value = 0.0;
            // 
            // TextBoxKonditionenrabatt
            // 
            this.TextBoxKonditionenrabatt.AllowNegativeNumbers = false;
            this.TextBoxKonditionenrabatt.Decimal = 2;
            this.TextBoxKonditionenrabatt.Location = new System.Drawing.Point(136, 80);
            this.TextBoxKonditionenrabatt.Name = "TextBoxKonditionenrabatt";
            this.TextBoxKonditionenrabatt.Size = new System.Drawing.Size(184, 20);
            this.TextBoxKonditionenrabatt.TabIndex = 80;
            this.TextBoxKonditionenrabatt.Text = "0";
            this.TextBoxKonditionenrabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxKonditionenrabatt.Value = 0;
            // 
            // TextBoxSonderrabatt
            // 
            this.TextBoxSonderrabatt.AllowNegativeNumbers = false;
            this.TextBoxSonderrabatt.Decimal = 2;
            this.TextBoxSonderrabatt.Location = new System.Drawing.Point(528, 80);
            this.TextBoxSonderrabatt.Name = "TextBoxSonderrabatt";
            this.TextBoxSonderrabatt.Size = new System.Drawing.Size(184, 20);
            this.TextBoxSonderrabatt.TabIndex = 90;
            this.TextBoxSonderrabatt.Text = "0";
            this.TextBoxSonderrabatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxSonderrabatt.Value = 0;
            // 
            // TextBoxVertreter
            // 
            this.TextBoxVertreter.DefaultValue = null;
            this.TextBoxVertreter.KontaktView = null;
            this.TextBoxVertreter.Location = new System.Drawing.Point(136, 104);
            this.TextBoxVertreter.MaxLength = 6;
            this.TextBoxVertreter.Name = "TextBoxVertreter";
            this.TextBoxVertreter.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Nummer;
            this.TextBoxVertreter.Size = new System.Drawing.Size(184, 20);
            this.TextBoxVertreter.TabIndex = 100;
            this.TextBoxVertreter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxVertreter.KontaktChanged += new System.EventHandler(this.VertreterChanged);
            // 
            // TextBoxProvision
            // 
            this.TextBoxProvision.AllowNegativeNumbers = false;
            this.TextBoxProvision.Decimal = 2;
            this.TextBoxProvision.Location = new System.Drawing.Point(528, 104);
            this.TextBoxProvision.Name = "TextBoxProvision";
            this.TextBoxProvision.Size = new System.Drawing.Size(184, 20);
            this.TextBoxProvision.TabIndex = 110;
            this.TextBoxProvision.Text = "0";
            this.TextBoxProvision.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxProvision.Value = 0;
            // 
            // ComboBoxMengeneinheit
            // 
            this.ComboBoxMengeneinheit.DefaultValue = null;
            this.ComboBoxMengeneinheit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxMengeneinheit.Konstanten = null;
            this.ComboBoxMengeneinheit.Location = new System.Drawing.Point(136, 128);
            this.ComboBoxMengeneinheit.Name = "ComboBoxMengeneinheit";
            this.ComboBoxMengeneinheit.SelectedKonstante = null;
            this.ComboBoxMengeneinheit.SelectedKonstanteNummer = -1;
            this.ComboBoxMengeneinheit.SelectedKonstanteWert = "";
            this.ComboBoxMengeneinheit.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxMengeneinheit.TabIndex = 120;
            // 
            // TextBoxBezeichnung
            // 
            this.TextBoxBezeichnung.ArtikelItemView = null;
            this.TextBoxBezeichnung.DefaultValue = null;
            this.TextBoxBezeichnung.Location = new System.Drawing.Point(136, 152);
            this.TextBoxBezeichnung.MaxLength = 2147483647;
            this.TextBoxBezeichnung.Multiline = true;
            this.TextBoxBezeichnung.Name = "TextBoxBezeichnung";
            this.TextBoxBezeichnung.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.Bezeichnung1;
            this.TextBoxBezeichnung.Size = new System.Drawing.Size(576, 96);
            this.TextBoxBezeichnung.TabIndex = 130;
            // 
            // LabelPositionswert
            // 
            this.LabelPositionswert.Blinken = false;
            this.LabelPositionswert.BlinkFarbe = System.Drawing.Color.Red;
            this.LabelPositionswert.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LabelPositionswert.Location = new System.Drawing.Point(528, 128);
            this.LabelPositionswert.Name = "LabelPositionswert";
            this.LabelPositionswert.Size = new System.Drawing.Size(112, 21);
            this.LabelPositionswert.TabIndex = 0;
            this.LabelPositionswert.Text = "Positionswert";
            // 
            // Panel
            // 
            this.Panel.Controls.Add(this.BlinkLabelBemerkungLesen);
            this.Panel.Controls.Add(this.ButtonLiefertermin);
            this.Panel.Controls.Add(this.LabelWarnung);
            this.Panel.Controls.Add(this.ButtonZusatzdaten);
            this.Panel.Controls.Add(this.TextBoxArtikelCode);
            this.Panel.Controls.Add(this.LabelArtikelCode);
            this.Panel.Controls.Add(this.LabelDatum);
            this.Panel.Controls.Add(this.DateTimeDatum);
            this.Panel.Controls.Add(this.ComboBoxZusatztext);
            this.Panel.Controls.Add(this.PanelPositionsdaten);
            this.Panel.Controls.Add(this.LabelPosition);
            this.Panel.Controls.Add(this.TextBoxArtikelMatchcode);
            this.Panel.Controls.Add(this.TextBoxPositionsnummer);
            this.Panel.Controls.Add(this.LabelArtikelMatchcode);
            this.Panel.Controls.Add(this.LabelKundeninfo);
            this.Panel.Controls.Add(this.LabelTextbaustein);
            this.Panel.Controls.Add(this.LabelArtikelnummer);
            this.Panel.Controls.Add(this.TextBoxArtikelnummer);
            this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel.Location = new System.Drawing.Point(0, 0);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(824, 416);
            this.Panel.TabIndex = 58;
            // 
            // BlinkLabelBemerkungLesen
            // 
            this.BlinkLabelBemerkungLesen.Blinken = true;
            this.BlinkLabelBemerkungLesen.BlinkFarbe = System.Drawing.Color.Red;
            this.BlinkLabelBemerkungLesen.ForeColor = System.Drawing.Color.Red;
            this.BlinkLabelBemerkungLesen.Location = new System.Drawing.Point(512, 27);
            this.BlinkLabelBemerkungLesen.Name = "BlinkLabelBemerkungLesen";
            this.BlinkLabelBemerkungLesen.Size = new System.Drawing.Size(192, 21);
            this.BlinkLabelBemerkungLesen.TabIndex = 110;
            this.BlinkLabelBemerkungLesen.Text = "Bemerkung lesen...";
            this.BlinkLabelBemerkungLesen.Visible = false;
            // 
            // ButtonLiefertermin
            // 
            this.ButtonLiefertermin.Location = new System.Drawing.Point(734, 224);
            this.ButtonLiefertermin.Name = "ButtonLiefertermin";
            this.ButtonLiefertermin.Size = new System.Drawing.Size(25, 23);
            this.ButtonLiefertermin.TabIndex = 64;
            this.ButtonLiefertermin.Text = ">";
            this.ButtonLiefertermin.UseVisualStyleBackColor = true;
            this.ButtonLiefertermin.Click += new System.EventHandler(this.ButtonLiefertermin_Click);
            // 
            // LabelWarnung
            // 
            this.LabelWarnung.Blinken = false;
            this.LabelWarnung.BlinkFarbe = System.Drawing.Color.Red;
            this.LabelWarnung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LabelWarnung.Location = new System.Drawing.Point(510, 0);
            this.LabelWarnung.Name = "LabelWarnung";
            this.LabelWarnung.Size = new System.Drawing.Size(249, 21);
            this.LabelWarnung.TabIndex = 63;
            // 
            // ButtonZusatzdaten
            // 
            this.ButtonZusatzdaten.Location = new System.Drawing.Point(734, 147);
            this.ButtonZusatzdaten.Name = "ButtonZusatzdaten";
            this.ButtonZusatzdaten.Size = new System.Drawing.Size(25, 23);
            this.ButtonZusatzdaten.TabIndex = 62;
            this.ButtonZusatzdaten.Text = ">";
            this.ButtonZusatzdaten.UseVisualStyleBackColor = true;
            this.ButtonZusatzdaten.Click += new System.EventHandler(this.ButtonZusatzdaten_Click);
            // 
            // TextBoxArtikelCode
            // 
            this.TextBoxArtikelCode.AllowNewArtikelnummer = false;
            this.TextBoxArtikelCode.ArtikelItemView = null;
            this.TextBoxArtikelCode.ArtikelViewList = null;
            this.TextBoxArtikelCode.DefaultValue = null;
            this.TextBoxArtikelCode.FilteredArtikelViewList = null;
            this.TextBoxArtikelCode.FirmenDaten = null;
            this.TextBoxArtikelCode.Location = new System.Drawing.Point(616, 120);
            this.TextBoxArtikelCode.Name = "TextBoxArtikelCode";
            this.TextBoxArtikelCode.Size = new System.Drawing.Size(256, 20);
            this.TextBoxArtikelCode.TabIndex = 5;
            // 
            // LabelArtikelCode
            // 
            this.LabelArtikelCode.Location = new System.Drawing.Point(592, 120);
            this.LabelArtikelCode.Name = "LabelArtikelCode";
            this.LabelArtikelCode.Size = new System.Drawing.Size(24, 21);
            this.LabelArtikelCode.TabIndex = 61;
            this.LabelArtikelCode.Text = "AC";
            // 
            // LabelDatum
            // 
            this.LabelDatum.Location = new System.Drawing.Point(8, 48);
            this.LabelDatum.Name = "LabelDatum";
            this.LabelDatum.Size = new System.Drawing.Size(104, 21);
            this.LabelDatum.TabIndex = 59;
            this.LabelDatum.Text = "Datum";
            this.LabelDatum.Visible = false;
            // 
            // DateTimeDatum
            // 
            this.DateTimeDatum.Location = new System.Drawing.Point(136, 48);
            this.DateTimeDatum.Name = "DateTimeDatum";
            this.DateTimeDatum.Size = new System.Drawing.Size(240, 20);
            this.DateTimeDatum.TabIndex = 60;
            this.DateTimeDatum.Visible = false;
            // 
            // ComboBoxZusatztext
            // 
            this.ComboBoxZusatztext.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(128)));
            this.ComboBoxZusatztext.Location = new System.Drawing.Point(136, 96);
            this.ComboBoxZusatztext.Name = "ComboBoxZusatztext";
            this.ComboBoxZusatztext.SelectedTextbaustein = null;
            this.ComboBoxZusatztext.Size = new System.Drawing.Size(576, 21);
            this.ComboBoxZusatztext.TabIndex = 1;
            this.ComboBoxZusatztext.Textbausteine = null;
            // 
            // PanelPositionsdaten
            // 
            this.PanelPositionsdaten.Controls.Add(this.LabelProduktionsID);
            this.PanelPositionsdaten.Controls.Add(this.TextBoxProduktionsID);
            this.PanelPositionsdaten.Controls.Add(this.TextBoxBiersteuer);
            this.PanelPositionsdaten.Controls.Add(this.LabelBiersteuer);
            this.PanelPositionsdaten.Controls.Add(this.TextBoxBemerkung);
            this.PanelPositionsdaten.Controls.Add(this.LabelBemerkung);
            this.PanelPositionsdaten.Controls.Add(this.LabelGelieferteMenge);
            this.PanelPositionsdaten.Controls.Add(this.TextBoxBestellmenge);
            this.PanelPositionsdaten.Controls.Add(this.LabelVertreternummer);
            this.PanelPositionsdaten.Controls.Add(this.LabelPositionswert);
            this.PanelPositionsdaten.Controls.Add(this.LabelPositionswert1);
            this.PanelPositionsdaten.Controls.Add(this.LabelProvision);
            this.PanelPositionsdaten.Controls.Add(this.TextBoxLiefermenge);
            this.PanelPositionsdaten.Controls.Add(this.LabelBezeichnung);
            this.PanelPositionsdaten.Controls.Add(this.TextBoxProvision);
            this.PanelPositionsdaten.Controls.Add(this.LabelBestellmenge);
            this.PanelPositionsdaten.Controls.Add(this.TextBoxPreisPro1);
            this.PanelPositionsdaten.Controls.Add(this.ComboBoxMengeneinheit);
            this.PanelPositionsdaten.Controls.Add(this.TextBoxKonditionenrabatt);
            this.PanelPositionsdaten.Controls.Add(this.LabelPreisPro1);
            this.PanelPositionsdaten.Controls.Add(this.LabelKonditionenrabatt);
            this.PanelPositionsdaten.Controls.Add(this.TextBoxSonderrabatt);
            this.PanelPositionsdaten.Controls.Add(this.TextBoxVertreter);
            this.PanelPositionsdaten.Controls.Add(this.LabelLiefermenge);
            this.PanelPositionsdaten.Controls.Add(this.TextBoxBezeichnung);
            this.PanelPositionsdaten.Controls.Add(this.LabelMengeneinheit);
            this.PanelPositionsdaten.Controls.Add(this.LabelSonderrabatt);
            this.PanelPositionsdaten.Controls.Add(this.LabelWährung);
            this.PanelPositionsdaten.Controls.Add(this.LabelWährung1);
            this.PanelPositionsdaten.Controls.Add(this.TextBoxIndividualtext);
            this.PanelPositionsdaten.Controls.Add(this.LabelIndividualtext);
            this.PanelPositionsdaten.Controls.Add(this.LabelNichtRabattfähig);
            this.PanelPositionsdaten.Controls.Add(this.LabelStücklängen1);
            this.PanelPositionsdaten.Controls.Add(this.TextBoxStücklänge);
            this.PanelPositionsdaten.Controls.Add(this.LabelStücklängen);
            this.PanelPositionsdaten.Location = new System.Drawing.Point(0, 144);
            this.PanelPositionsdaten.Name = "PanelPositionsdaten";
            this.PanelPositionsdaten.Size = new System.Drawing.Size(728, 272);
            this.PanelPositionsdaten.TabIndex = 58;
            // 
            // LabelProduktionsID
            // 
            this.LabelProduktionsID.Location = new System.Drawing.Point(8, 8);
            this.LabelProduktionsID.Name = "LabelProduktionsID";
            this.LabelProduktionsID.Size = new System.Drawing.Size(112, 21);
            this.LabelProduktionsID.TabIndex = 163;
            this.LabelProduktionsID.Text = "Produktions ID";
            // 
            // TextBoxProduktionsID
            // 
            this.TextBoxProduktionsID.Location = new System.Drawing.Point(136, 8);
            this.TextBoxProduktionsID.MaxLength = 30;
            this.TextBoxProduktionsID.Name = "TextBoxProduktionsID";
            this.TextBoxProduktionsID.SearchColumn = DAL.Lagerbuchhaltung.LagermengenViewListSortColumns.ProduktionsID;
            this.TextBoxProduktionsID.Size = new System.Drawing.Size(184, 20);
            this.TextBoxProduktionsID.TabIndex = 6;
            // 
            // TextBoxBiersteuer
            // 
            this.TextBoxBiersteuer.AllowNegativeNumbers = false;
            this.TextBoxBiersteuer.Decimal = 2;
            this.TextBoxBiersteuer.Location = new System.Drawing.Point(528, 56);
            this.TextBoxBiersteuer.Name = "TextBoxBiersteuer";
            this.TextBoxBiersteuer.Size = new System.Drawing.Size(184, 20);
            this.TextBoxBiersteuer.TabIndex = 75;
            this.TextBoxBiersteuer.Text = "0,00";
            this.TextBoxBiersteuer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxBiersteuer.Value = 0.0;
            // 
            // LabelBiersteuer
            // 
            this.LabelBiersteuer.Location = new System.Drawing.Point(408, 56);
            this.LabelBiersteuer.Name = "LabelBiersteuer";
            this.LabelBiersteuer.Size = new System.Drawing.Size(112, 21);
            this.LabelBiersteuer.TabIndex = 0;
            this.LabelBiersteuer.Text = "Biersteuer / Einheit";
            // 
            // TextBoxBemerkung
            // 
            this.TextBoxBemerkung.Location = new System.Drawing.Point(136, 248);
            this.TextBoxBemerkung.MaxLength = 50;
            this.TextBoxBemerkung.Name = "TextBoxBemerkung";
            this.TextBoxBemerkung.Size = new System.Drawing.Size(576, 20);
            this.TextBoxBemerkung.TabIndex = 162;
            // 
            // LabelBemerkung
            // 
            this.LabelBemerkung.Location = new System.Drawing.Point(8, 248);
            this.LabelBemerkung.Name = "LabelBemerkung";
            this.LabelBemerkung.Size = new System.Drawing.Size(112, 21);
            this.LabelBemerkung.TabIndex = 161;
            this.LabelBemerkung.Text = "Bemerkung";
            // 
            // LabelGelieferteMenge
            // 
            this.LabelGelieferteMenge.Location = new System.Drawing.Point(584, 56);
            this.LabelGelieferteMenge.Name = "LabelGelieferteMenge";
            this.LabelGelieferteMenge.Size = new System.Drawing.Size(100, 23);
            this.LabelGelieferteMenge.TabIndex = 0;
            // 
            // LabelWährung
            // 
            this.LabelWährung.Location = new System.Drawing.Point(328, 56);
            this.LabelWährung.Name = "LabelWährung";
            this.LabelWährung.Size = new System.Drawing.Size(48, 21);
            this.LabelWährung.TabIndex = 0;
            this.LabelWährung.Text = "€";
            // 
            // LabelWährung1
            // 
            this.LabelWährung1.Blinken = false;
            this.LabelWährung1.BlinkFarbe = System.Drawing.Color.Red;
            this.LabelWährung1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.LabelWährung1.Location = new System.Drawing.Point(640, 128);
            this.LabelWährung1.Name = "LabelWährung1";
            this.LabelWährung1.Size = new System.Drawing.Size(48, 21);
            this.LabelWährung1.TabIndex = 0;
            this.LabelWährung1.Text = "€";
            // 
            // TextBoxIndividualtext
            // 
            this.TextBoxIndividualtext.Location = new System.Drawing.Point(136, 32);
            this.TextBoxIndividualtext.Multiline = true;
            this.TextBoxIndividualtext.Name = "TextBoxIndividualtext";
            this.TextBoxIndividualtext.Size = new System.Drawing.Size(576, 216);
            this.TextBoxIndividualtext.TabIndex = 140;
            this.TextBoxIndividualtext.Visible = false;
            // 
            // LabelIndividualtext
            // 
            this.LabelIndividualtext.Location = new System.Drawing.Point(8, 32);
            this.LabelIndividualtext.Name = "LabelIndividualtext";
            this.LabelIndividualtext.Size = new System.Drawing.Size(112, 21);
            this.LabelIndividualtext.TabIndex = 0;
            this.LabelIndividualtext.Text = "Text";
            this.LabelIndividualtext.Visible = false;
            // 
            // LabelNichtRabattfähig
            // 
            this.LabelNichtRabattfähig.Location = new System.Drawing.Point(136, 80);
            this.LabelNichtRabattfähig.Name = "LabelNichtRabattfähig";
            this.LabelNichtRabattfähig.Size = new System.Drawing.Size(568, 21);
            this.LabelNichtRabattfähig.TabIndex = 0;
            this.LabelNichtRabattfähig.Text = "Der Artikel ist nicht rabattfähig!";
            this.LabelNichtRabattfähig.Visible = false;
            // 
            // LabelStücklängen1
            // 
            this.LabelStücklängen1.Location = new System.Drawing.Point(8, 8);
            this.LabelStücklängen1.Name = "LabelStücklängen1";
            this.LabelStücklängen1.Size = new System.Drawing.Size(112, 21);
            this.LabelStücklängen1.TabIndex = 0;
            this.LabelStücklängen1.Text = "Stücklängen";
            // 
            // TextBoxStücklänge
            // 
            this.TextBoxStücklänge.Location = new System.Drawing.Point(136, 8);
            this.TextBoxStücklänge.MaxLength = 100000;
            this.TextBoxStücklänge.Name = "TextBoxStücklänge";
            this.TextBoxStücklänge.Size = new System.Drawing.Size(184, 20);
            this.TextBoxStücklänge.TabIndex = 6;
            this.TextBoxStücklänge.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxStücklänge.StücklängenChanged += new System.EventHandler(this.TextBoxStücklänge_StücklängenChanged);
            // 
            // LabelStücklängen
            // 
            this.LabelStücklängen.Location = new System.Drawing.Point(328, 8);
            this.LabelStücklängen.Name = "LabelStücklängen";
            this.LabelStücklängen.Size = new System.Drawing.Size(384, 21);
            this.LabelStücklängen.TabIndex = 0;
            this.LabelStücklängen.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AnzeigeGelieferteMenge
            // 
            this.AnzeigeGelieferteMenge.Location = new System.Drawing.Point(584, 56);
            this.AnzeigeGelieferteMenge.Name = "AnzeigeGelieferteMenge";
            this.AnzeigeGelieferteMenge.Size = new System.Drawing.Size(128, 21);
            this.AnzeigeGelieferteMenge.TabIndex = 0;
            this.AnzeigeGelieferteMenge.Text = "0";
            this.AnzeigeGelieferteMenge.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PositionszeileListView
            // 
            this.PositionszeileListView.BkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(225)), ((System.Byte)(255)), ((System.Byte)(255)));
            this.PositionszeileListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PositionszeileListView.ImageList = null;
            this.PositionszeileListView.ItemCount = 0;
            this.PositionszeileListView.Location = new System.Drawing.Point(0, 416);
            this.PositionszeileListView.Name = "PositionszeileListView";
            this.PositionszeileListView.PositionszeileList = null;
            this.PositionszeileListView.SelectedItem = -1;
            this.PositionszeileListView.Size = new System.Drawing.Size(824, 240);
            this.PositionszeileListView.TabIndex = 600;
            this.PositionszeileListView.SelectedIndexChanged += new System.EventHandler(PositionszeileListView_SelectedIndexChanged);
            // 
            // PositionszeilenControl
            // 
            this.Controls.Add(this.PositionszeileListView);
            this.Controls.Add(this.Panel);
            this.Name = "PositionszeilenControl";
            this.Size = new System.Drawing.Size(824, 656);
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this.PanelPositionsdaten.ResumeLayout(false);
            this.PanelPositionsdaten.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion


        /// <summary>
        /// Returns false when nothing or only the position number and free text were bound (no
        /// parent, another mask active, no current line, or a text line) and true after the full
        /// set of article-line bindings was added.
        /// </summary>
        public override bool BindToData()
        {
            if (_AuftragControl == null) return false;
            // Only the mask the parent currently shows binds, so hidden masks never hold bindings
            // on the shared line.
            if (_AuftragControl.CurrentMaskeControl != (ControlBase)this) return false;

            // Parent and header bar both point at the same line so its state display follows the
            // line being edited.
            _AuftragControl._AktuellesDALStateItem = _AktuellePositionszeile;
            HeaderBar.DALStateItem = _AktuellePositionszeile;

            // Empty entry state: proposes the parent's next position number and blanks the article
            // and text block boxes without creating a line.
            if (_AktuellePositionszeile == null)
            {
                this.TextBoxPositionsnummer.Text = _AuftragControl.NextPositionsnummer.ToString();

                // The guard flag is raised around the programmatic assignments so ArtikelChanged
                // and the text block handler return early instead of creating a line.
                KeinePositionszeileErzeugen = true;
                this.TextBoxBemerkung.Text = "";
                this.TextBoxArtikelnummer.ArtikelItemView = ArtikelItemView.KeinArtikel;
                this.TextBoxArtikelMatchcode.ArtikelItemView = ArtikelItemView.KeinArtikel;
                this.TextBoxArtikelCode.ArtikelItemView = ArtikelItemView.KeinArtikel;
                this.ComboBoxZusatztext.SelectedTextbaustein = DAL.Stammdaten.Standardwerte.KeinText;
                KeinePositionszeileErzeugen = false;

                this.TextBoxArtikelnummer.SelectAll();
                this.TextBoxArtikelnummer.Select();
                return false;
            }

            // Same guard while the lookup boxes are set to the current line's article, which is
            // the priced _AktuellerArtikel rather than the line's stored article view.
            KeinePositionszeileErzeugen = true;

            ArtikelItemView aiv = _AktuellerArtikel == null ? ArtikelItemView.KeinArtikel : new ArtikelItemView(_AktuellerArtikel);
            this.TextBoxArtikelnummer.ArtikelItemView = aiv;
            this.TextBoxArtikelMatchcode.ArtikelItemView = aiv;
            this.TextBoxArtikelCode.ArtikelItemView = aiv;
            this.ComboBoxZusatztext.SelectedTextbaustein = _AktuellePositionszeile.Textbaustein;

            KeinePositionszeileErzeugen = false;

            // Cuts the label back to the text up to and including the slash and appends the
            // billing quantity, so repeated binds do not stack: "Preis / 100" becomes "Preis /"
            // and then "Preis / 100" again; without a slash, IndexOf gives -1 and the prefix
            // becomes empty.
            LabelPreisPro1.Text = LabelPreisPro1.Text.Substring(0, LabelPreisPro1.Text.IndexOf('/') + 1);
            LabelPreisPro1.Text = LabelPreisPro1.Text + " " + _AktuellePositionszeile.Verrechnungsmenge.ToString();
            // Quantity boxes take their decimal places from the line before the quantity bindings
            // are added, so bound values are shown with that precision.
            TextBoxBestellmenge.Decimal = _AktuellePositionszeile.Nachkommastellen;
            TextBoxLiefermenge.Decimal = _AktuellePositionszeile.Nachkommastellen;

            // Text lines bind only the position number and the free text; all other fields stay
            // unbound and are hidden by UpdateView.
            if (_AktuellePositionszeile.Typ == PositionszeilenTyp.Text)
            {
                this.TextBoxPositionsnummer.DataBindings.Add("Value", _AktuellePositionszeile, "Positionsnummer");
                this.TextBoxIndividualtext.DataBindings.Add("Text", _AktuellePositionszeile, "Text");
                return false;
            }
            // Purchase-cost headers (Einstandskopfzeile) have no sales rep or commission, so those
            // two boxes stay unbound there and are hidden by UpdateView.
            if (_AuftragControl._AktuelleKopfzeile.Kopfzeilenart != Kopfzeilenart.Einstandskopfzeile)
            {
                this.TextBoxVertreter.DataBindings.Add("KontaktView", _AktuellePositionszeile, "Vertreter1");
                this.TextBoxProvision.DataBindings.Add("Value", _AktuellePositionszeile, "Provision");
            }

            this.TextBoxPreisPro1.DataBindings.Add("Value", _AktuellePositionszeile, "Preis");
            this.DateTimeDatum.DataBindings.Add("Value", _AktuellePositionszeile, "Datum");
            this.TextBoxBemerkung.DataBindings.Add("Text", _AktuellePositionszeile, "Bemerkung");
            this.TextBoxPositionsnummer.DataBindings.Add("Value", _AktuellePositionszeile, "Positionsnummer");
            this.TextBoxStücklänge.DataBindings.Add("StücklängenItemView", _AktuellePositionszeile, "Stücklängen");
            this.TextBoxBestellmenge.DataBindings.Add("Value", _AktuellePositionszeile, "Bestellmenge");
            this.TextBoxLiefermenge.DataBindings.Add("Value", _AktuellePositionszeile, "Liefermenge");
            this.TextBoxKonditionenrabatt.DataBindings.Add("Value", _AktuellePositionszeile, "Konditionenrabatt");
            this.TextBoxSonderrabatt.DataBindings.Add("Value", _AktuellePositionszeile, "Sonderrabatt");
            this.ComboBoxMengeneinheit.DataBindings.Add("SelectedKonstante", _AktuellePositionszeile, "VerrechnungsmengeEinheit");
            // The line value label is bound too, so every change of Bestellwert raises
            // LabelPositionswert_TextChanged and rechecks the below-cost warning.
            this.LabelPositionswert.DataBindings.Add("Text", _AktuellePositionszeile, "Bestellwert");
            TextBoxBezeichnung.DataBindings.Add("Text", _AktuellePositionszeile, "Text");
            TextBoxBiersteuer.DataBindings.Add("Value", _AktuellePositionszeile, "Biersteuer");
            this.TextBoxProduktionsID.DataBindings.Add("Text", _AktuellePositionszeile, "ProduktionsID");

            return true;
        }
        /// <summary>
        /// Recomputes the visible state from the parent's current header and
        /// _AktuellePositionszeile; it only reads bound data and never changes the line, so it can
        /// run after any action.
        /// </summary>
        public override void UpdateView()
        {
            if (_AuftragControl == null) return;
            if (_AuftragControl.CurrentMaskeControl != (ControlBase)this) return;

            this.SuspendLayout();

            // An empty header restarts the line date at today; the date otherwise carries over
            // from earlier entries.
            if (_AuftragControl._AktuelleKopfzeile.PositionszeileList.Count == 0) Positionszeilendatum = System.DateTime.Today;
            PositionszeileListView.PositionszeileList = _AuftragControl._AktuelleKopfzeile.PositionszeileItemViewList(false);
            string kundeninfo = _AuftragControl._AktuelleKopfzeile.Kundenname;
            // Customer number, name and a phone line (only when a phone number exists) make up the
            // info label, number first.
            string telefon = ((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Kunde.Telefon;
            if (telefon.Length > 0) kundeninfo = kundeninfo + "\nTel: " + telefon;

            kundeninfo = ((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Kunde.Nummer + "\n" + kundeninfo;
            LabelKundeninfo.Text = kundeninfo;
            LabelWährung.Text = ((KopfzeileItem)_AuftragControl._AktuelleKopfzeile).Währung.Bezeichnung;
            LabelWährung1.Text = LabelWährung.Text;
            PanelPositionsdaten.Enabled = true;
            // Remark visibility depends on project switch texts, checked in order: the first
            // switch shows label and box, the SPEDITION switch shows the label only, otherwise
            // both are hidden; later branches for a missing line or article hide the label again.
            if (_AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.LB_Ausweitung).IndexOf("TELRIREX") != -1)
            {
                LabelBemerkung.Visible = true;
                this.TextBoxBemerkung.Visible = true;
            }
            else if (_AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.Allgemein).IndexOf("SPEDITION") != -1)
            {
                LabelBemerkung.Visible = true;
                this.TextBoxBemerkung.Visible = false;
            }
            else
            {
                LabelBemerkung.Visible = false;
                this.TextBoxBemerkung.Visible = false;
            }

            // Every line-data control except the description box is disabled while no line exists;
            // the description box stays usable so it can act as an article lookup.
            foreach (Control c in PanelPositionsdaten.Controls) if (c != this.TextBoxBezeichnung) c.Enabled = _AktuellePositionszeile != null;

            bool textbaustein = false;
            bool rabattfähig = true;
            bool preisfix = false;
            bool einstandskopfzeile = _AuftragControl._AktuelleKopfzeile.Kopfzeilenart == Kopfzeilenart.Einstandskopfzeile;

            // The additional-data button appears only for invoices, partial invoices, delivery
            // notes and final invoices.
            ButtonZusatzdaten.Visible = (_AuftragControl._AktuelleKopfzeile.Kopfzeilenart == Kopfzeilenart.Rechnung
                || _AuftragControl._AktuelleKopfzeile.Kopfzeilenart == Kopfzeilenart.Teilrechnung
                || _AuftragControl._AktuelleKopfzeile.Kopfzeilenart == Kopfzeilenart.Lieferschein)
                || _AuftragControl._AktuelleKopfzeile.Kopfzeilenart == Kopfzeilenart.SchlussRechnung;

            // No current line: all fields are blanked, the delivered quantity shows 0 and every
            // warning and remark hint is cleared.
            if (_AktuellePositionszeile == null)
            {
                this.TextBoxBemerkung.Text = "";
                this.TextBoxBestellmenge.Text = "";
                this.TextBoxLiefermenge.Text = "";
                this.TextBoxPreisPro1.Text = "";
                this.TextBoxKonditionenrabatt.Text = "";
                this.TextBoxSonderrabatt.Text = "";
                this.TextBoxVertreter.Text = "";
                this.TextBoxProvision.Text = "";
                this.ComboBoxMengeneinheit.SelectedIndex = -1;
                this.LabelPositionswert.Text = "";
                this.TextBoxBezeichnung.Text = "";
                this.AnzeigeGelieferteMenge.Text = "0";
                this.LabelStücklängen.Text = "";
                this.LabelNichtRabattfähig.Visible = false;
                this.TextBoxStücklänge.StücklängenItemView = StücklängenItemView.Empty;
                this.TextBoxProduktionsID.Text = "";
                LabelWarnung.Text = "";
                LabelWarnung.Blinken = false;
                LabelBemerkung.Visible = false;
                BlinkLabelBemerkungLesen.Visible = false;
            }
            else
            {
                rabattfähig = _AktuellePositionszeile.Rabattfähig;
                preisfix = _AktuellePositionszeile.PreiscodeFixpreis;
                textbaustein = _AktuellePositionszeile.Typ == PositionszeilenTyp.Text;
                LabelStücklängen.Text = _AktuellePositionszeile.Stücklängen.Bezeichnung;
                // When piece lengths are chosen, the order quantity box is disabled;
                // TextBoxStücklänge_StücklängenChanged applies the same rule on later changes.
                this.TextBoxBestellmenge.Enabled = (_AktuellePositionszeile.Stücklängen == StücklängenItemView.Empty);

                if (_AktuellerArtikel != null && !_AktuellerArtikel.Empty)
                {
                    // Only stock articles with negative stock trigger the blinking minus-stock
                    // warning.
                    if (_AktuellerArtikel.Lagerartikel && _AktuellerArtikel.Bestand < 0)
                    {
                        LabelWarnung.Text = "ACHTUNG: Minusbestand!";
                        LabelWarnung.Blinken = true;
                    }
                    else
                    {
                        LabelWarnung.Text = "";
                        LabelWarnung.Blinken = false;
                    }
                    // With the SPEDITION switch the remark hint shows the current customer's
                    // important remark; otherwise it shows the article's.
                    if (_AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.Allgemein).IndexOf("SPEDITION") != -1)
                    {
                        if (_AuftragControl._AktuellerKunde != null)
                        {
                            DAL.Kontakt.KontaktItem Kunde = _AuftragControl._AktuellerKunde;
                            if ((Kunde != null) && Kunde.WichtigeBemerkung)
                            {
                                // The tooltip is cleared first, then the hint is made visible and
                                // the remark text is set.
                                BemerkungToolTip.SetToolTip(BlinkLabelBemerkungLesen, "");
                                BlinkLabelBemerkungLesen.Visible = true;
                                BemerkungToolTip.SetToolTip(BlinkLabelBemerkungLesen, Kunde.Bemerkung);
                            }
                            else
                            {
                                BlinkLabelBemerkungLesen.Visible = false;
                            }
                        }
                        else
                        {
                            BlinkLabelBemerkungLesen.Visible = false;
                        }
                    }
                    else
                    {
                        if (_AktuellerArtikel.WichtigeBemerkung)
                        {
                            BemerkungToolTip.SetToolTip(BlinkLabelBemerkungLesen, "");
                            BlinkLabelBemerkungLesen.Visible = true;
                            BemerkungToolTip.SetToolTip(BlinkLabelBemerkungLesen, _AktuellerArtikel.Bemerkung);
                        }
                        else
                        {
                            LabelBemerkung.Visible = false;
                            BlinkLabelBemerkungLesen.Visible = false;
                        }
                    }
                }
                else
                {
                    LabelWarnung.Text = "";
                    LabelWarnung.Blinken = false;
                    LabelBemerkung.Visible = false;
                    BlinkLabelBemerkungLesen.Visible = false;
                }
            }

            // Piece-length handling depends on the company configuration and the article's own
            // flag; the production ID field is used only when piece lengths are off and the
            // PRODUKTIONSID switch text is present.
            bool einzelstückverwaltung = false;
            bool produktionsid = _AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.LB_Ausweitung).IndexOf("PRODUKTIONSID") != -1;
            if (_AktuellerArtikel != null && !_AktuellerArtikel.Empty)
            {
                if (_AuftragControl._FirmenDaten.Konfigurationen.Einzelstückverwaltung.Value)
                {
                    ArtikelItem ai = _AktuellerArtikel;
                    einzelstückverwaltung = ai.EinzelstückVerwaltung;
                    // The piece-length choices are loaded for the current article each time the
                    // view refreshes.
                    this.TextBoxStücklänge.StücklängenViewList = _AuftragControl._FirmenDaten.StücklängenViewList(new DAL.Artikel.ArtikelItemView(ai), true);
                }
                else
                {
                    if (produktionsid)
                        this.TextBoxProduktionsID.LagermengenView = new DAL.Lagerbuchhaltung.LagermengenViewList(_AuftragControl._FirmenDaten, _AktuellerArtikel.ID.ToString());
                }
            }

            this.LabelStücklängen.Visible = einzelstückverwaltung;
            this.TextBoxStücklänge.Visible = einzelstückverwaltung;
            this.LabelStücklängen1.Visible = einzelstückverwaltung;

            this.LabelProduktionsID.Visible = !einzelstückverwaltung && !textbaustein && produktionsid;
            this.TextBoxProduktionsID.Visible = !einzelstückverwaltung && !textbaustein && produktionsid;

            // Text lines hide every quantity, price, discount and value field and show only the
            // free-text box instead.
            this.LabelBestellmenge.Visible = !textbaustein;
            this.TextBoxBestellmenge.Visible = !textbaustein;
            // The delivery quantity box and the delivered quantity display are assigned again
            // further down; those later values are the ones that take effect.
            this.LabelLiefermenge.Visible = !textbaustein;
            this.TextBoxLiefermenge.Visible = !textbaustein;
            this.LabelPreisPro1.Visible = !textbaustein;
            this.TextBoxPreisPro1.Visible = !textbaustein;
            // A fixed-price code makes the price box read-only and, like a non-discountable
            // article, replaces both discount boxes with the "not discountable" notice.
            this.TextBoxPreisPro1.ReadOnly = preisfix;
            this.LabelWährung.Visible = !textbaustein;
            this.LabelKonditionenrabatt.Visible = !textbaustein && rabattfähig && !preisfix;
            this.LabelSonderrabatt.Visible = !textbaustein && rabattfähig && !preisfix;
            this.TextBoxKonditionenrabatt.Visible = !textbaustein && rabattfähig && !preisfix;
            this.TextBoxSonderrabatt.Visible = !textbaustein && rabattfähig && !preisfix;
            this.LabelNichtRabattfähig.Visible = !textbaustein && (!rabattfähig || preisfix);
            this.LabelMengeneinheit.Visible = !textbaustein;
            this.ComboBoxMengeneinheit.Visible = !textbaustein;
            this.LabelPositionswert.Visible = !textbaustein;
            this.LabelPositionswert1.Visible = !textbaustein;
            this.LabelWährung1.Visible = !textbaustein;
            this.LabelBezeichnung.Visible = !textbaustein;
            this.TextBoxBezeichnung.Visible = !textbaustein;
            this.AnzeigeGelieferteMenge.Visible = !textbaustein;
            this.LabelGelieferteMenge.Visible = !textbaustein;
            this.LabelIndividualtext.Visible = textbaustein;
            this.TextBoxIndividualtext.Visible = textbaustein;
            // Sales rep and commission are hidden on purchase-cost headers and text lines,
            // matching the bindings skipped in BindToData.
            this.LabelVertreternummer.Visible = !einstandskopfzeile && !textbaustein;
            this.TextBoxVertreter.Visible = !einstandskopfzeile && !textbaustein;
            this.LabelProvision.Visible = !einstandskopfzeile && !textbaustein;
            this.TextBoxProvision.Visible = !einstandskopfzeile && !textbaustein;

            bool biersteuer = false;
            // The beer tax field depends on the GETRÄNKE switch text and also hides the delivered
            // quantity display further down.
            if (_AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.Allgemein).IndexOf("GETRÄNKE") != -1) biersteuer = true;
            this.LabelBiersteuer.Visible = biersteuer && !einstandskopfzeile && !textbaustein;
            this.TextBoxBiersteuer.Visible = biersteuer && !einstandskopfzeile && !textbaustein;

            bool neu = true;
            // Any "N" anywhere in the MengenManuell switch text counts, not only a value equal to
            // "N"; this is the same test Save_Click uses to copy the order quantity into the
            // delivery and backlog quantities.
            if (_AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.MengenManuell).IndexOf("N") != -1) neu = false;
            if (_AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.LB_Ausweitung).IndexOf("SELSATRO") != -1) neu = false;

            // These override the visibility set above: delivery quantity fields show only when
            // neither switch matches and the line is not a text line.
            this.LabelLiefermenge.Visible = neu && !textbaustein;
            this.TextBoxLiefermenge.Visible = neu && !textbaustein;
            this.AnzeigeGelieferteMenge.Visible = neu && !textbaustein && !biersteuer;
            this.LabelGelieferteMenge.Visible = neu && !textbaustein && !biersteuer;

            this.ResumeLayout();
        }

        /// <summary>
        /// Pending edits are discarded before asking; on "No" the bindings and view are rebuilt so
        /// the line stays as it was.
        /// </summary>
        private void Delete_Click(object sender, System.EventArgs e)
        {
            CancelCurrentEdit();
            ClearDataBindings();

            if (_AktuellePositionszeile == null) return;
            // "No" is the default button, so pressing Enter does not delete.
            DialogResult result = MessageBox.Show(null, "Position tatsächlich löschen?", "Sicherheitsabfrage", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            if (result == DialogResult.No)
            {
                SetupDataBindings();
                UpdateView();
                return;
            }

            // After removal the same list index is selected again, so the line that moved up into
            // that place is loaded next; the handler is called directly so that line (or none) is
            // bound.
            int alterindex = this.PositionszeileListView.SelectedItem;
            _AuftragControl._AktuelleKopfzeile.PositionszeileList.Remove(_AktuellePositionszeile);
            // ResetState on the header follows every change to its line list.
            _AuftragControl._AktuelleKopfzeile.ResetState();
            _AktuellePositionszeile = null;
            PositionszeileListView.UpdateItemCount();
            this.PositionszeileListView.SelectedItem = alterindex;
            this.PositionszeileListView_SelectedIndexChanged(this, EventArgs.Empty);

        }
        /// <summary>
        /// Drops the current line without saving and returns to the empty entry state; a line not
        /// yet saved is simply discarded.
        /// </summary>
        private void New_Click(object sender, System.EventArgs e)
        {
            CancelCurrentEdit();
            ClearDataBindings();
            _AktuellePositionszeile = null;
            this.SetupDataBindings();
            UpdateView();
        }

        /// <summary>
        /// Commits the edited line: checks that the position number stays unique, pushes bound
        /// values into the line, adds a new line to the header, adjusts quantities and rounds them
        /// to packaging units.
        /// </summary>
        protected virtual void Save_Click(object sender, System.EventArgs e)
        {
            // The flag is set to true here, so neither test on it below depends on whether the box
            // is actually enabled.
            bool TextBoxBestellmenge_Enabled = true;

            if (ActiveControl == TextBoxBestellmenge && !TextBoxBestellmenge_Enabled) return;

            if (_AktuellePositionszeile == null) return;

            // Positionsnummern Test - Muss eindeutig bleiben
            ArrayList alleZeilen = _AuftragControl._AktuelleKopfzeile.PositionszeileList;
            // neu is the current line's index in the header list (-1 if not yet saved); alt is the
            // index of the first line with the requested number.
            int neu = alleZeilen.IndexOf(_AktuellePositionszeile);
            int wunschindex = int.Parse(this.TextBoxPositionsnummer.Text);
            int alt = -1;
            for (int i = 0; i < alleZeilen.Count; i++)
                if (((PositionszeileItem)alleZeilen[i]).Positionsnummer == wunschindex)
                {
                    alt = i;
                    break;
                }

            bool eintraginliste = (neu != -1);
            bool wunsch_besetzt = (alt != -1);

            // Case 1 is a new line asking for a taken number; case 2 is a saved line asking for a
            // number held by another line. Example: numbers 10 and 20 exist and a new line
            // requests 20, giving neu = -1 and alt = 1, so case 1 rejects it; a saved line keeping
            // its own number has neu == alt and passes.
            if (!eintraginliste && wunsch_besetzt)
            {
                MessageBox.Show(this, "Fall 1: Es existiert bereits eine Positionszeile mit der Nummer " + wunschindex + "!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else if (eintraginliste && wunsch_besetzt && neu != alt)
            {
                MessageBox.Show(this, "Fall 2: Es existiert bereits eine Positionszeile mit der Nummer " + wunschindex + "!", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Bound field values reach the line only here, after the checks, so a rejected save
            // leaves the line object unchanged.
            EndCurrentEdit();
            _AuftragControl._AktuelleKopfzeile.ResetState();

            if (!eintraginliste)
            {
                alleZeilen.Add(_AktuellePositionszeile);
            }
            // With the MengenManuell switch text containing "N", delivery and backlog quantities
            // always follow the order quantity.
            if (_AuftragControl._FirmenDaten.Projektschalter(ProjektschalterID.MengenManuell).IndexOf("N") != -1)
            {
                _AktuellePositionszeile.Liefermenge = _AktuellePositionszeile.Bestellmenge;
                _AktuellePositionszeile.Rückstandsmenge = _AktuellePositionszeile.Bestellmenge;
            }
            // Saving while the cursor is in the order quantity box also copies it into delivery
            // and backlog quantities.
            if (ActiveControl == TextBoxBestellmenge && TextBoxBestellmenge_Enabled)
            {
                _AktuellePositionszeile.Liefermenge = _AktuellePositionszeile.Bestellmenge;
                _AktuellePositionszeile.Rückstandsmenge = _AktuellePositionszeile.Bestellmenge;
            }

            if (_AktuellerArtikel != null)
            {
                double VPMenge = _AktuellerArtikel.Verpackungsmenge;
                double neueMenge = 0.0;
                // Packaging sizes of 0 and 1 mean no rounding; otherwise order, backlog and
                // delivery quantities are each rounded up to whole packages and only written back
                // when rounding changed them.
                if (VPMenge != 0 && VPMenge != 1)
                {
                    neueMenge = VPMengeRunden(_AktuellePositionszeile.Bestellmenge, VPMenge, _AktuellePositionszeile.Nachkommastellen);
                    if (neueMenge != Math.Round(_AktuellePositionszeile.Bestellmenge, _AktuellePositionszeile.Nachkommastellen))
                    {
                        _AktuellePositionszeile.Bestellmenge = neueMenge;
                        // The boxes are set and refreshed by hand because the bindings may not
                        // show values written to the line after EndCurrentEdit.
                        TextBoxBestellmenge.Value = neueMenge;
                        TextBoxBestellmenge.Refresh();
                    }
                    neueMenge = VPMengeRunden(_AktuellePositionszeile.Rückstandsmenge, VPMenge, _AktuellePositionszeile.Nachkommastellen);
                    if (neueMenge != Math.Round(_AktuellePositionszeile.Rückstandsmenge, _AktuellePositionszeile.Nachkommastellen))
                    {
                        _AktuellePositionszeile.Rückstandsmenge = neueMenge;
                    }
                    neueMenge = VPMengeRunden(_AktuellePositionszeile.Liefermenge, VPMenge, _AktuellePositionszeile.Nachkommastellen);
                    if (neueMenge != Math.Round(_AktuellePositionszeile.Liefermenge, _AktuellePositionszeile.Nachkommastellen))
                    {
                        _AktuellePositionszeile.Liefermenge = neueMenge;
                        TextBoxLiefermenge.Value = neueMenge;
                        TextBoxLiefermenge.Refresh();
                    }
                }
            }
            UpdateView();
            _AuftragControl._AktuelleKopfzeile.ResetState();

            // A newly added line is followed by a fresh empty entry so the next position can be
            // typed right away; an edited existing line stays selected.
            if (!eintraginliste)
            {
                this.ClearDataBindings();
                New_Click(this, null);
            }

            this.TextBoxArtikelnummer.Select();
        }

        /// <summary>
        /// With no selection and at least one row, jumps to the first row; otherwise steps back one
        /// and stops at the first row.
        /// </summary>
        private void Back_Click(object sender, System.EventArgs e)
        {
            if (this.PositionszeileListView.SelectedItem == -1 && PositionszeileListView.ItemCount > 0) this.PositionszeileListView.SelectedItem = 0;
            else { if (this.PositionszeileListView.SelectedItem > 0) this.PositionszeileListView.SelectedItem--; }
        }
        /// <summary>
        /// Same as Back_Click but steps forward and stops at the last row.
        /// </summary>
        private void Next_Click(object sender, System.EventArgs e)
        {
            if (this.PositionszeileListView.SelectedItem == -1 && PositionszeileListView.ItemCount > 0) this.PositionszeileListView.SelectedItem = 0;
            else { if (this.PositionszeileListView.SelectedItem < (PositionszeileListView.ItemCount - 1)) this.PositionszeileListView.SelectedItem++; }
        }
        /// <summary>
        /// Leaving the mask discards unsaved edits of the current line before switching.
        /// </summary>
        private void Overview_Click(object sender, System.EventArgs e)
        {
            CancelCurrentEdit();
            ClearDataBindings();
            _AuftragControl.SwitchTo(AuftragMaske.Übersicht);
        }
        protected virtual void Exit_Click(object sender, System.EventArgs e)
        {
            CancelCurrentEdit();
            ClearDataBindings();
            _AuftragControl.SwitchTo(AuftragMaske.Maske3);
        }

        /// <summary>
        /// Article information for the order quantity box; the received quantity is passed only
        /// once the header status number has reached the "delivery note printed" status, otherwise
        /// 0.
        /// </summary>
        private void Info_Click(object sender, System.EventArgs e)
        {
            if (_AktuellePositionszeile.Typ != PositionszeilenTyp.Artikel) return;

            double erhalteneMenge = 0.0;
            KopfzeileItem akktuelleKopfzeile = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
            if (akktuelleKopfzeile.Status.Nummer >=
                _AuftragControl._FirmenDaten.Programmsteuerkonstanten.Lieferschein_gedruckt.Nummer) 
            {
                erhalteneMenge = _AktuellePositionszeile.GelieferteMenge;
            }
            
            DAL.Artikel.Forms.Artikelinformation dlg = new DAL.Artikel.Forms.Artikelinformation(
                _AktuellerArtikel, 
                _AktuellePositionszeile.Bestellmenge,
                erhalteneMenge
                );
            dlg.ShowDialog();
        }

        /// <summary>
        /// Stock movement information for the price box, available only for article lines.
        /// </summary>
        private void LagerbewegungInfo_Click(object sender, System.EventArgs e)
        {
            if (_AktuellePositionszeile.Typ != PositionszeilenTyp.Artikel) return;

            ArtikelLagerbewegungInfo dlg = new ArtikelLagerbewegungInfo(
                _AktuellerArtikel,
                _AuftragControl._FirmenDaten
                );
            dlg.ShowDialog();    

        }

        /// <summary>
        /// Changes supplier, purchase price and stock flag of the line only when the dialog ends
        /// with OK; other outcomes leave the line unchanged.
        /// </summary>
        private void ButtonZusatzdaten_Click(object sender, System.EventArgs e)
        {
            if (_AktuellePositionszeile == null || _AktuellePositionszeile.Typ != PositionszeilenTyp.Artikel) return;

            Positionszeilezusatzdaten Positionszeilezusatzdaten = new Positionszeilezusatzdaten(
                _AuftragControl._FirmenDaten,
                _AktuellerArtikel,
                _AktuellePositionszeile.Lieferant,
                _AktuellePositionszeile.Einstandspreis,
                _AktuellePositionszeile.Lagerartikel
                );
            if (Positionszeilezusatzdaten.ShowDialog() == DialogResult.OK)
            {
                _AktuellePositionszeile.Lieferant = Positionszeilezusatzdaten.TextBoxLieferant.KontaktView;
                _AktuellePositionszeile.Einstandspreis = Positionszeilezusatzdaten.TextBoxEinstandspreis.Value;
                _AktuellePositionszeile.Lagerartikel = Positionszeilezusatzdaten.YesNoControlLagerartikel.Value;
            }
        }
        /// <summary>
        /// The delivery date is stored as a short date string in the line's Teilprojekt field; text
        /// that cannot be parsed opens the dialog at 1 Jan 1901, and OK writes the picked date back
        /// as a short date string.
        /// </summary>
        private void ButtonLiefertermin_Click(object sender, System.EventArgs e)
        {
            if (_AktuellePositionszeile == null || _AktuellePositionszeile.Typ != PositionszeilenTyp.Artikel) return;

            System.DateTime ausgangsDatum;
            try
            {
                ausgangsDatum = Convert.ToDateTime(_AktuellePositionszeile.Teilprojekt);
            }
            catch
            {
                ausgangsDatum = new System.DateTime(1901, 1, 1);
            }
            PositionszeileLiefertermin Positionszeilezusatzdaten = new PositionszeileLiefertermin(
                _AuftragControl._FirmenDaten,
                _AktuellerArtikel,
                ausgangsDatum
                );
            if (Positionszeilezusatzdaten.ShowDialog() == DialogResult.OK)
            {
                _AktuellePositionszeile.Teilprojekt = Positionszeilezusatzdaten.DateTimeKWPickerLiefertermin.Value.ToShortDateString();
            }
        }

        /// <summary>
        /// Rounds a quantity to the given decimals and then, except on purchase-cost headers, away
        /// from zero to the next whole multiple of the packaging size. Example with 0 decimals and
        /// size 3: 7 gives Truncate(2.33) = 2, 2 × 3 = 6 ≠ 7, so (2 + 1) × 3 = 9; −7 gives −6 ≠ −7,
        /// so (−2 − 1) × 3 = −9; 6 is already a multiple and stays 6.
        /// </summary>
        private double VPMengeRunden(double Menge, double VPMenge, int Nachkommastellen)
        {
            decimal ret = Math.Round(Convert.ToDecimal(Menge), Nachkommastellen);
            if (_AuftragControl._AktuelleKopfzeile.Kopfzeilenart != DAL.Common.Kopfzeilenart.Einstandskopfzeile)
            {
                decimal VPMengeDecimal = Math.Round(Convert.ToDecimal(VPMenge), Nachkommastellen);
                // The packaging size is rounded to the same decimals first, so a size that rounds
                // to 0 or 1 leaves the quantity only rounded to decimals.
                if (VPMengeDecimal != 0 && VPMengeDecimal != 1)
                {
                    if (ret < 0)
                    {
                        if (ret != Math.Round(Math.Truncate(ret / VPMengeDecimal) * VPMengeDecimal, Nachkommastellen))
                        {
                            return Convert.ToDouble(Math.Round((Math.Truncate(ret / VPMengeDecimal) - 1) * VPMengeDecimal, Nachkommastellen));
                        }
                    }
                    else
                    {
                        if (ret != Math.Round(Math.Truncate(ret / VPMengeDecimal) * VPMengeDecimal, Nachkommastellen))
                        {
                            return Convert.ToDouble(Math.Round((Math.Truncate(ret / VPMengeDecimal) + 1) * VPMengeDecimal, Nachkommastellen));
                        }
                    }
                }
            }
            return Convert.ToDouble(ret);
        }
        /// <summary>
        /// Prices the article for the current header: delivery notes, invoices, pro-forma invoices
        /// and material slips use sales pricing with the customer's first sales rep (if the
        /// customer has additional data); every other header type uses purchase pricing. Both use
        /// today's date, so loading an old line reprices its article as of today.
        /// </summary>
        private DAL.Artikel.Artikel GetArtikel(DAL.Artikel.ArtikelItemView aiv)
        {
            DAL.Artikel.Artikel artikel = new DAL.Artikel.Artikel(_AuftragControl._FirmenDaten);
            KopfzeileItem kopfzeile = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
            if (_AuftragControl._AktuelleKopfzeile.Kopfzeilenart == DAL.Common.Kopfzeilenart.Lieferschein
                || _AuftragControl._AktuelleKopfzeile.Kopfzeilenart == DAL.Common.Kopfzeilenart.Rechnung
                || _AuftragControl._AktuelleKopfzeile.Kopfzeilenart == DAL.Common.Kopfzeilenart.Proformarechnung
                || _AuftragControl._AktuelleKopfzeile.Kopfzeilenart == DAL.Common.Kopfzeilenart.Materialschein)
            {
                KontaktItemView vertreter = null;
                if (_AuftragControl._AktuellerKunde.Kundenzusatzdaten != null)
                    vertreter = _AuftragControl._AktuellerKunde.Kundenzusatzdaten.Vertreter1;

                artikel.RefreshVerkauf(
                    aiv,
                    kopfzeile.Kunde,
                    vertreter,
                    kopfzeile.Preisliste,
                    System.DateTime.Today
                    );
            }
            else
            {
                artikel.RefreshEinkauf(
                    aiv,
                    kopfzeile.Kunde,
                    kopfzeile.Preisliste,
                    System.DateTime.Today
                    );
            }

            return artikel;
        }

        /// <summary>
        /// Creates a text-block line: clears the article boxes to their defaults, loads the text
        /// block by ID and asks the header for a new line at the number shown in the position box.
        /// </summary>
        private void CreatePositionszeile(DAL.Textbaustein.TextbausteinItemView TextbausteinView)
        {
            CancelCurrentEdit();
            ClearDataBindings();

            this.TextBoxArtikelnummer.ArtikelItemView = this.TextBoxArtikelnummer.DefaultValue;
            this.TextBoxArtikelMatchcode.ArtikelItemView = this.TextBoxArtikelMatchcode.DefaultValue;
            this.TextBoxArtikelCode.ArtikelItemView = this.TextBoxArtikelCode.DefaultValue;

            FirmenDaten firmenDaten = _AuftragControl._FirmenDaten;
            DAL.Textbaustein.Textbaustein textbaustein = new DAL.Textbaustein.Textbaustein(firmenDaten);
            textbaustein.Refresh(TextbausteinView.ID);

            _AktuellerArtikel = null;
            _AktuellerEinstandspreis = 0.0;
            // The position box must hold an integer here; a 0 is passed on unchanged, unlike
            // ArtikelChanged which replaces 0 with the next free number.
            int position = int.Parse(this.TextBoxPositionsnummer.Text);
            _AktuellePositionszeile = _AuftragControl._AktuelleKopfzeile.NewPosition(
                position,
                _AuftragControl._AktuellerKunde,
                textbaustein,
                _AuftragControl._FirmenDaten,
                Positionszeilendatum
                );
            // The "no text" sentinel is the free-text line from Shift+T, and its order quantity is
            // forced to 0.
            if (TextbausteinView == DAL.Stammdaten.Standardwerte.KeinText) _AktuellePositionszeile.Bestellmenge = 0;

            SetupDataBindings();
            UpdateView();
        }
        /// <summary>
        /// Runs for lookups in the joined article boxes and in the article code box; while
        /// BindToData or the empty state sets those boxes, the guard flag makes it return early.
        /// </summary>
        private void ArtikelChanged(object sender, System.EventArgs e)
        {
            if (KeinePositionszeileErzeugen) return;
            CancelCurrentEdit();
            ClearDataBindings();

            ArtikelItemView aiv = null;
            if (sender == this.TextBoxArtikelCode)
                aiv = this.TextBoxArtikelCode.ArtikelItemView;
            else
                aiv = this._JoinedArtikelTextBoxes.ArtikelView;

            // An empty article (for example the "no article" sentinel) leaves no current line and
            // shows the empty view.
            _AktuellerArtikel = GetArtikel(aiv);

            if (_AktuellerArtikel.Empty)
            {
                _AktuellePositionszeile = null;
                UpdateView();
                return;
            }

            int position = int.Parse(this.TextBoxPositionsnummer.Text);
            // Position 0 falls back to the parent's next position number.
            if (position == 0) position = _AuftragControl.NextPositionsnummer;
            _AktuellePositionszeile = _AuftragControl._AktuelleKopfzeile.NewPosition(
                position,
                _AuftragControl._AktuellerKunde,
                _AktuellerArtikel,
                _AuftragControl._FirmenDaten,
                Positionszeilendatum,
                _AuftragControl._AktuelleKopfzeile.KopfzeileItem.Preisliste
                );
            // Stores the purchase price for the below-cost blink in
            // LabelPositionswert_TextChanged.
            _AktuellerEinstandspreis = _AktuellerArtikel.Einstandspreis;

            SetupDataBindings();
            UpdateView();
        }
        /// <summary>
        /// A text block chosen by the user creates a text line at once and moves the cursor to the
        /// order quantity box.
        /// </summary>
        private void ComboBoxZusatztext_TextbausteinChanged(object sender, System.EventArgs e)
        {
            if (KeinePositionszeileErzeugen) return;
            CreatePositionszeile(ComboBoxZusatztext.SelectedTextbaustein);
            this.TextBoxBestellmenge.SelectAll();
            this.TextBoxBestellmenge.Select();
        }
        /// <summary>
        /// The finally block always rebinds and refreshes, so even an early return (no parent, no
        /// header, or no line for the selection) ends in a consistent view.
        /// </summary>
        private void PositionszeileListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            CancelCurrentEdit();
            ClearDataBindings();
            try
            {
                PositionszeileItemView pziv = PositionszeileListView.SelectedPositionszeile;

                if (_AuftragControl == null) return;
                if (_AuftragControl._AktuelleKopfzeile == null) return;
                _AktuellePositionszeile = _AuftragControl._AktuelleKopfzeile.GetPositionszeile(pziv);
                if (_AktuellePositionszeile == null) return;

                if (_AktuellePositionszeile.Typ == PositionszeilenTyp.Artikel)
                {
                    // Article lines are repriced through GetArtikel so stock, remarks and purchase
                    // price reflect current data; other lines clear the article state.
                    _AktuellerArtikel = GetArtikel(_AktuellePositionszeile.Artikel);
                    _AktuellerEinstandspreis = _AktuellerArtikel.Einstandspreis;
                }
                else
                {
                    _AktuellerArtikel = null;
                    _AktuellerEinstandspreis = 0.0;
                }
            }
            finally
            {
                SetupDataBindings();
                UpdateView();
            }
        }
        /// <summary>
        /// Finds the row by line ID and selects it; with a null view or no matching ID the
        /// selection stays unchanged.
        /// </summary>
        public void SelectPositionszeile(PositionszeileItemView pziv)
        {
            if (pziv == null) return;
            for (int i = 0; i < PositionszeileListView.PositionszeileList.Length; i++)
                if (PositionszeileListView.PositionszeileList[i].ID == pziv.ID)
                {
                    PositionszeileListView.SelectedItem = i;
                    return;
                }
        }

        /// <summary>
        /// Shift+T in the article number box starts a free-text line and puts the cursor in the
        /// text box.
        /// </summary>
        protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData)
        {
            if ((keyData == (Keys.T | Keys.Shift)) && this.ActiveControl == this.TextBoxArtikelnummer)
            {
                CreatePositionszeile(DAL.Stammdaten.Standardwerte.KeinText);
                this.TextBoxIndividualtext.Select();
                return true;
            }

            // Any dialog key while the order quantity box is active copies the absolute quantity
            // into the delivery quantity, so an order quantity of −5 gives a delivery quantity of
            // 5.
            if (ActiveControl == TextBoxBestellmenge && _AktuellePositionszeile != null)
                _AktuellePositionszeile.Liefermenge = Math.Abs(TextBoxBestellmenge.Value);
            // Enter in any article lookup box moves on: to the price for forwarding-type headers,
            // to piece lengths when that box is visible, otherwise to the order quantity.
            if ((this.ActiveControl == TextBoxArtikelnummer || this.ActiveControl == TextBoxArtikelMatchcode || this.ActiveControl == TextBoxArtikelCode)
                && keyData == (Keys.Return))
            {
                if (_AuftragControl._AktuelleKopfzeile.Spedition)
                {
                    this.TextBoxPreisPro1.SelectAll();
                    this.TextBoxPreisPro1.Select();
                }
                else if (this.TextBoxStücklänge.Visible)
                {
                    this.TextBoxStücklänge.SelectAll();
                    this.TextBoxStücklänge.Select();
                }
                else
                {
                    this.TextBoxBestellmenge.SelectAll();
                    this.TextBoxBestellmenge.Select();
                }
                return true;
            }

            return base.ProcessDialogKey(keyData);
        }
        /// <summary>
        /// Commits current edits, sets the new sales rep and recomputes the commission for rep,
        /// customer, price list, article and today's date; the commission depends on the order
        /// quantity and is 0 when no rule is found or the rep number is 0.
        /// </summary>
        private void VertreterChanged(object sender, System.EventArgs e)
        {
            this.EndCurrentEdit();
            ClearDataBindings();

            KontaktItemView vertreter = this.TextBoxVertreter.KontaktView;
            KopfzeileItem k = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
            PositionszeileItem p = _AktuellePositionszeile;
            FirmenDaten firmendaten = _AuftragControl._FirmenDaten;

            DAL.Vertreterprovision.Vertreterprovision provision = new DAL.Vertreterprovision.Vertreterprovision(firmendaten);
            provision.Refresh(vertreter, k.Kunde, k.Preisliste, p.Artikel, System.DateTime.Today);
            p.Vertreter1 = vertreter;
            if (!provision.Empty && vertreter.Nummer != 0) p.Provision = provision.Provision(p.Bestellmenge);
            else p.Provision = 0.0;

            // Rebinding afterwards shows the new commission, and the cursor returns to the sales
            // rep box.
            SetupDataBindings();
            UpdateView();
            this.TextBoxVertreter.SelectAll();
            TextBoxVertreter.Select();
        }
        /// <summary>
        /// Runs whenever the bound line value changes; it refreshes the delivered quantity and
        /// decides whether the value blinks.
        /// </summary>
        private void LabelPositionswert_TextChanged(object sender, System.EventArgs e)
        {
            PositionszeileItem p = _AktuellePositionszeile;
            if (p == null) return;

            AnzeigeGelieferteMenge.Text = p.GelieferteMenge.ToString();

            // Text lines never blink and clear the warning text.
            if (p.Typ != PositionszeilenTyp.Artikel)
            {
                LabelPositionswert.Blinken = false;
                LabelWährung1.Blinken = false;
                LabelWarnung.Text = "";
                LabelWarnung.Blinken = false;
                return;
            }

            if (_AuftragControl._AktuelleKopfzeile != null)
                if (_AuftragControl._AktuelleKopfzeile.Kopfzeilenart == Kopfzeilenart.Einstandskopfzeile) return;

            // Blinks when the value per unit is below the purchase price: a value of 90 for 10
            // units is 9 per unit, below a purchase price of 9.50, so both labels blink.
            bool blink = (p.Bestellwert / p.Bestellmenge) < _AktuellerEinstandspreis;
            LabelPositionswert.Blinken = blink;
            LabelWährung1.Blinken = blink;
        }
        /// <summary>
        /// Commits the chosen piece lengths to the line, then locks the order quantity box while
        /// any piece lengths are set and shows their description.
        /// </summary>
        private void TextBoxStücklänge_StücklängenChanged(object sender, System.EventArgs e)
        {
            EndCurrentEdit();
            this.TextBoxBestellmenge.Enabled = (TextBoxStücklänge.StücklängenItemView == StücklängenItemView.Empty);
            LabelStücklängen.Text = TextBoxStücklänge.StücklängenItemView.Bezeichnung;
        }

        /// <summary>
        /// Resolves a typed matchcode when the box loses focus; it does nothing while the search
        /// dialog is open, when the text is empty, or when the text already matches the current
        /// line's article.
        /// </summary>
        private void TextBoxArtikelMatchcode_LostFocus(object sender, System.EventArgs e)
        {
            if (TextBoxArtikelMatchcode.SearchDialogVisible) return;
            if (_AktuellePositionszeile != null && _AktuellePositionszeile.Artikel != null &&
                _AktuellePositionszeile.Artikel.MatchCode == TextBoxArtikelMatchcode.Text) return;
            var arw = _AuftragControl._FirmenDaten.ArtikelViewList();
            if (TextBoxArtikelMatchcode.Text == "") return;
            int i = arw.IndexOf(ArtikelViewListSortColumns.MatchCode, TextBoxArtikelMatchcode.Text, true);
            if (i != -1)
            {
                // A matchcode found in the list is assigned to the joined boxes, which leads to a
                // new line through ArtikelChanged.
                _JoinedArtikelTextBoxes.ArtikelView = (ArtikelItemView) _AuftragControl._FirmenDaten.ArtikelViewList()[i];
            }
            else
            {
                // No match opens the search dialog, takes over whatever article it leaves in the
                // box and returns focus to the matchcode box.
                this.TextBoxArtikelMatchcode.SearchArtikel_Click(this, null);
                _JoinedArtikelTextBoxes.ArtikelView = TextBoxArtikelMatchcode.ArtikelItemView;
                TextBoxArtikelMatchcode.Focus();
            }
        }

        /// <summary>
        /// Rounds the typed order quantity to whole packages and writes it as both order and
        /// delivery quantity, to the line and to both boxes. Example with packaging size 6 and 0
        /// decimals: 10 becomes 12.
        /// </summary>
        private void TextBoxBestellmenge_Leave(object sender, EventArgs e)
        {
            // speiche Bestellmenge
            if (_AktuellerArtikel != null && _AktuellePositionszeile != null)
            {
                double neueBestellmenge = VPMengeRunden(TextBoxBestellmenge.Value, 
                    _AktuellerArtikel.Verpackungsmenge, 
                    _AktuellePositionszeile.Nachkommastellen);
                _AktuellePositionszeile.Bestellmenge = neueBestellmenge;
                _AktuellePositionszeile.Liefermenge = neueBestellmenge;
                TextBoxBestellmenge.Value = neueBestellmenge;
                TextBoxLiefermenge.Value = neueBestellmenge;
            }
        }

        /// <summary>
        /// Rounds only the delivery quantity to whole packages; the order quantity is left as it
        /// is.
        /// </summary>
        private void TextBoxLiefermenge_Leave(object sender, EventArgs e)
        {
            if (_AktuellerArtikel != null && _AktuellePositionszeile != null)
            {
                double neueBestellmenge = VPMengeRunden(TextBoxLiefermenge.Value,
                    _AktuellerArtikel.Verpackungsmenge,
                    _AktuellePositionszeile.Nachkommastellen);
                _AktuellePositionszeile.Liefermenge = neueBestellmenge;
                TextBoxLiefermenge.Value = neueBestellmenge;
            }
        }
    }
}
