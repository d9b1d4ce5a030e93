/*
 * Edits the forwarding header of the order held by the parent AuftragControl: the sender address,
 * Von/Nach, six package rows, enclosures and the invoice recipient. The flow is fixed:
 * OnCreateControl finds the parent and builds the two joined number/match-code pairs,
 * InitViewLists then gives them the parent's customer and postcode lists, and BindToData binds
 * every field to the current header's SpeditionKopfDaten. All three depend on that order, because
 * the later methods dereference the pairs and the parent. Picking a sender, an invoice recipient
 * or an invoice address copies that contact's billing settings into the current KopfzeileItem. It
 * also sets the parent's collective-invoice currency.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Kontakt.Forms;
using DAL.Konstante;
using DAL.Stammdaten;
using DAL.Auftrag.Forms;
using DAL.Rechnungsanschrift;
using DAL.Rechnungsanschrift.Forms;

namespace DAL.Auftrag.Forms
{
    /// <summary>
    /// Both constructors pass a null FirmenDaten to the base class, so all company data is reached
    /// through _AuftragControl._FirmenDaten instead.
    /// </summary>
    public class SpeditionkopfzeileControl : ControlBaseFirmenDaten
    {
        protected TextBox TextBoxNach;
        protected Label LabelAnrede;
        protected TextBox TextBoxBeilage;
        protected TextBox TextBoxVon;
        protected Galtaza.AutoScalePanel.AutoScalePanel Panel1;
        protected Label LabelZuname;
        protected Label LabelVorname;
        private ToolTip BemerkungToolTip;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Six rows of Zeichen, Anzahl, Inhalt and Gewicht boxes, numbered 1 to 6, are each bound
        /// in BindToData to the property with the same number on the forwarding data.
        /// </summary>
        protected Galtaza.DoubleTextBox.DoubleTextBox DoubleTextBoxGewicht1;
        protected TextBox TextBoxInhalt1;
        protected TextBox TextBoxAnzahl1;
        protected TextBox TextBoxZeichen1;
        protected Label LabelGewicht;
        protected Label LabelInhalt;
        protected Label LabelAnzahl;
        protected Label labelZeichen;
        protected Galtaza.DoubleTextBox.DoubleTextBox DoubleTextBoxGewicht6;
        protected TextBox TextBoxInhalt6;
        protected TextBox TextBoxAnzahl6;
        protected TextBox TextBoxZeichen6;
        protected Galtaza.DoubleTextBox.DoubleTextBox DoubleTextBoxGewicht5;
        protected TextBox TextBoxInhalt5;
        protected TextBox TextBoxAnzahl5;
        protected TextBox TextBoxZeichen5;
        protected Galtaza.DoubleTextBox.DoubleTextBox DoubleTextBoxGewicht4;
        protected TextBox TextBoxInhalt4;
        protected TextBox TextBoxAnzahl4;
        protected TextBox TextBoxZeichen4;
        protected Galtaza.DoubleTextBox.DoubleTextBox DoubleTextBoxGewicht3;
        protected TextBox TextBoxInhalt3;
        protected TextBox TextBoxAnzahl3;
        protected TextBox TextBoxZeichen3;
        protected Galtaza.DoubleTextBox.DoubleTextBox DoubleTextBoxGewicht2;
        protected TextBox TextBoxInhalt2;
        protected TextBox TextBoxAnzahl2;
        protected TextBox TextBoxZeichen2;
        /// <summary>
        /// The sender number and match-code boxes are joined into KundenTextBoxes in
        /// OnCreateControl, whose KontaktChanged event is handled by KundeChanged.
        /// </summary>
        protected TextBoxKontakt TextBoxKundennummer;
        protected Label LabelMatchcode;
        protected TextBoxKontakt TextBoxKundenMatchCode;
        protected Label LabelKundennummer;
        protected Label LabelName3;
        protected TextBox TextBoxZuname;
        protected Label label1;
        protected Label label2;
        protected TextBox TextBoxLand;
        protected TextBox TextBoxName3;
        protected TextBox TextBoxName2;
        protected Label LabelStrasse;
        protected Label LabelAdresse;
        protected TextBox TextBoxVorname;
        protected Label LabelName2;
        protected ComboBoxKontaktOrt ComboBoxOrt;
        protected Galtaza.DoubleTextBox.DoubleTextBox TextBoxPLZ;
        protected TextBox TextBoxAnrede;
        protected TextBox TextBoxStrasse;
        protected Label label3;
        /// <summary>
        /// Created in OnCreateControl rather than by the designer, so this is null until the
        /// control has been created; InitViewLists and BindToData dereference it.
        /// </summary>
        protected JoinedKontaktTextBoxes KundenTextBoxes;
        /// <summary>
        /// Pairs the invoice address number and match code. Its KontaktChanged handler is attached
        /// only in SetupAnschriftDaten, which detaches and reattaches it around programmatic
        /// changes.
        /// </summary>
        protected JoinedKontaktTextBoxes AnschriftTextBoxes;
        protected Label LabelRechnungsempfänger;
        protected ComboBoxRechnungsanschrift ComboBoxRechnungsempfänger;
        protected TextBoxKontakt TextBoxAnschriftnummer;
        protected TextBoxKontakt TextBoxAnschriftMatchCode;
        protected Label LabelAnschriftKundennummer;
        protected Label LabelAnschriftAdresse;
        protected Label LabelAnschriftMatchcode;
        private Kopfzeilenart _Kopfzeilenart;

        /// <summary>
        /// Resolved from Parent in OnCreateControl and stays null when the parent is not an
        /// AuftragControl. BindToData and UpdateView then return early.
        /// </summary>
        protected AuftragControl _AuftragControl = null;

        /// <summary>
        /// Only this constructor registers the Save menu entry on F6; the Kopfzeilenart constructor
        /// below adds no menu item.
        /// </summary>
        public SpeditionkopfzeileControl() : base((FirmenDaten)null)
        {
            InitializeComponent();

            AddMenuItem("Speichern", new System.EventHandler(Save_Click), Shortcut.F6);
        }

        /// <summary>
        /// Stores the header kind, then builds the controls.
        /// </summary>
        public SpeditionkopfzeileControl(Kopfzeilenart _Kopfzeilenart) : base((FirmenDaten)null)
        {
            this._Kopfzeilenart = _Kopfzeilenart;

            InitializeComponent();
        }

        /// <summary>
        /// In the designer this returns before base.OnCreateControl, so no joined pairs exist at
        /// design time.
        /// </summary>
        protected override void OnCreateControl()
        {
            if (DesignMode)
                return;

            // The as cast yields null instead of throwing when the control sits in another kind of
            // parent.
            _AuftragControl = Parent as AuftragControl;

            KundenTextBoxes = new JoinedKontaktTextBoxes(TextBoxKundennummer, TextBoxKundenMatchCode);
            // KeineAdresse is the empty state of the pair; KundeChanged compares the chosen view
            // against it to decide whether the address boxes are disabled.
            KundenTextBoxes.DefaultValue = KontaktItemView.KeineAdresse;
            // Only the sender pair is hooked here; the invoice address pair is hooked later in
            // SetupAnschriftDaten.
            KundenTextBoxes.KontaktChanged += new EventHandler(KundeChanged);

            AnschriftTextBoxes = new JoinedKontaktTextBoxes(TextBoxAnschriftnummer, TextBoxAnschriftMatchCode);
            AnschriftTextBoxes.DefaultValue = KontaktItemView.KeineAdresse;

            base.OnCreateControl();
        }

        /// <summary>
        /// Both pairs search the same customer list, so any customer can be picked as the invoice
        /// address. This must run after OnCreateControl, or KundenTextBoxes and _AuftragControl are
        /// still null.
        /// </summary>
        public override void InitViewLists()
        {
            if (DesignMode)
                return;

            KundenTextBoxes.KontaktViewList = _AuftragControl._FirmenDaten.KundenViewList;
            AnschriftTextBoxes.KontaktViewList = _AuftragControl._FirmenDaten.KundenViewList;

            // The postcode table lets ComboBoxOrt offer towns for a postcode;
            // TextBoxPLZLeaveHandler refreshes those choices.
            ComboBoxOrt.Postleitzahlen = _AuftragControl._FirmenDaten.Postleitzahlen;
        }

        #region Vom Windows Form Designer generiert.
        /// <summary>
        /// Lays out one 728x614 auto-scaling panel. Tab order runs: sender block 1 to 18, Von/Nach
        /// 50 and 51, package rows 111 to 164 in steps of ten per row, Beilage 200, invoice
        /// recipient 220 to 222.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TextBoxNach = new System.Windows.Forms.TextBox();
            this.LabelAnrede = new System.Windows.Forms.Label();
            this.TextBoxBeilage = new System.Windows.Forms.TextBox();
            this.TextBoxVon = new System.Windows.Forms.TextBox();
            this.LabelZuname = new System.Windows.Forms.Label();
            this.Panel1 = new Galtaza.AutoScalePanel.AutoScalePanel();
            this.LabelRechnungsempfänger = new System.Windows.Forms.Label();
            this.ComboBoxRechnungsempfänger = new DAL.Rechnungsanschrift.Forms.ComboBoxRechnungsanschrift();
            this.TextBoxAnschriftnummer = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.TextBoxAnschriftMatchCode = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.LabelAnschriftKundennummer = new System.Windows.Forms.Label();
            this.LabelAnschriftAdresse = new System.Windows.Forms.Label();
            this.LabelAnschriftMatchcode = new System.Windows.Forms.Label();
            this.TextBoxKundennummer = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.LabelMatchcode = new System.Windows.Forms.Label();
            this.TextBoxKundenMatchCode = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.LabelKundennummer = new System.Windows.Forms.Label();
            this.LabelName3 = new System.Windows.Forms.Label();
            this.TextBoxZuname = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.TextBoxLand = new System.Windows.Forms.TextBox();
            this.TextBoxName3 = new System.Windows.Forms.TextBox();
            this.TextBoxName2 = new System.Windows.Forms.TextBox();
            this.LabelStrasse = new System.Windows.Forms.Label();
            this.LabelAdresse = new System.Windows.Forms.Label();
            this.TextBoxVorname = new System.Windows.Forms.TextBox();
            this.LabelName2 = new System.Windows.Forms.Label();
            this.ComboBoxOrt = new DAL.Kontakt.Forms.ComboBoxKontaktOrt();
            this.TextBoxPLZ = new Galtaza.DoubleTextBox.DoubleTextBox();
            this.TextBoxAnrede = new System.Windows.Forms.TextBox();
            this.TextBoxStrasse = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.DoubleTextBoxGewicht6 = new Galtaza.DoubleTextBox.DoubleTextBox();
            this.TextBoxInhalt6 = new System.Windows.Forms.TextBox();
            this.TextBoxAnzahl6 = new System.Windows.Forms.TextBox();
            this.TextBoxZeichen6 = new System.Windows.Forms.TextBox();
            this.DoubleTextBoxGewicht5 = new Galtaza.DoubleTextBox.DoubleTextBox();
            this.TextBoxInhalt5 = new System.Windows.Forms.TextBox();
            this.TextBoxAnzahl5 = new System.Windows.Forms.TextBox();
            this.TextBoxZeichen5 = new System.Windows.Forms.TextBox();
            this.DoubleTextBoxGewicht4 = new Galtaza.DoubleTextBox.DoubleTextBox();
            this.TextBoxInhalt4 = new System.Windows.Forms.TextBox();
            this.TextBoxAnzahl4 = new System.Windows.Forms.TextBox();
            this.TextBoxZeichen4 = new System.Windows.Forms.TextBox();
            this.DoubleTextBoxGewicht3 = new Galtaza.DoubleTextBox.DoubleTextBox();
            this.TextBoxInhalt3 = new System.Windows.Forms.TextBox();
            this.TextBoxAnzahl3 = new System.Windows.Forms.TextBox();
            this.TextBoxZeichen3 = new System.Windows.Forms.TextBox();
            this.DoubleTextBoxGewicht2 = new Galtaza.DoubleTextBox.DoubleTextBox();
            this.TextBoxInhalt2 = new System.Windows.Forms.TextBox();
            this.TextBoxAnzahl2 = new System.Windows.Forms.TextBox();
            this.TextBoxZeichen2 = new System.Windows.Forms.TextBox();
            this.LabelGewicht = new System.Windows.Forms.Label();
            this.LabelInhalt = new System.Windows.Forms.Label();
            this.LabelAnzahl = new System.Windows.Forms.Label();
            this.labelZeichen = new System.Windows.Forms.Label();
            this.DoubleTextBoxGewicht1 = new Galtaza.DoubleTextBox.DoubleTextBox();
            this.TextBoxInhalt1 = new System.Windows.Forms.TextBox();
            this.TextBoxAnzahl1 = new System.Windows.Forms.TextBox();
            this.TextBoxZeichen1 = new System.Windows.Forms.TextBox();
            this.LabelVorname = new System.Windows.Forms.Label();
            this.BemerkungToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.Panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextBoxNach
            // 
            this.TextBoxNach.Location = new System.Drawing.Point(162, 229);
            this.TextBoxNach.MaxLength = 35;
            this.TextBoxNach.Name = "TextBoxNach";
            this.TextBoxNach.Size = new System.Drawing.Size(240, 20);
            this.TextBoxNach.TabIndex = 51;
            // 
            // LabelAnrede
            // 
            this.LabelAnrede.Location = new System.Drawing.Point(10, 205);
            this.LabelAnrede.Name = "LabelAnrede";
            this.LabelAnrede.Size = new System.Drawing.Size(152, 23);
            this.LabelAnrede.TabIndex = 83;
            this.LabelAnrede.Text = "Von";
            // 
            // TextBoxBeilage
            // 
            this.TextBoxBeilage.Location = new System.Drawing.Point(162, 449);
            this.TextBoxBeilage.MaxLength = 500;
            this.TextBoxBeilage.Multiline = true;
            this.TextBoxBeilage.Name = "TextBoxBeilage";
            this.TextBoxBeilage.Size = new System.Drawing.Size(240, 64);
            this.TextBoxBeilage.TabIndex = 200;
            // 
            // TextBoxVon
            // 
            this.TextBoxVon.Location = new System.Drawing.Point(162, 205);
            this.TextBoxVon.MaxLength = 35;
            this.TextBoxVon.Name = "TextBoxVon";
            this.TextBoxVon.Size = new System.Drawing.Size(240, 20);
            this.TextBoxVon.TabIndex = 50;
            // 
            // LabelZuname
            // 
            this.LabelZuname.Location = new System.Drawing.Point(10, 229);
            this.LabelZuname.Name = "LabelZuname";
            this.LabelZuname.Size = new System.Drawing.Size(152, 21);
            this.LabelZuname.TabIndex = 82;
            this.LabelZuname.Text = "Nach";
            // 
            // Panel1
            // 
            this.Panel1.Controls.Add(this.LabelRechnungsempfänger);
            this.Panel1.Controls.Add(this.ComboBoxRechnungsempfänger);
            this.Panel1.Controls.Add(this.TextBoxAnschriftnummer);
            this.Panel1.Controls.Add(this.TextBoxAnschriftMatchCode);
            this.Panel1.Controls.Add(this.LabelAnschriftKundennummer);
            this.Panel1.Controls.Add(this.LabelAnschriftAdresse);
            this.Panel1.Controls.Add(this.LabelAnschriftMatchcode);
            this.Panel1.Controls.Add(this.TextBoxKundennummer);
            this.Panel1.Controls.Add(this.LabelMatchcode);
            this.Panel1.Controls.Add(this.TextBoxKundenMatchCode);
            this.Panel1.Controls.Add(this.LabelKundennummer);
            this.Panel1.Controls.Add(this.LabelName3);
            this.Panel1.Controls.Add(this.TextBoxZuname);
            this.Panel1.Controls.Add(this.label1);
            this.Panel1.Controls.Add(this.label2);
            this.Panel1.Controls.Add(this.TextBoxLand);
            this.Panel1.Controls.Add(this.TextBoxName3);
            this.Panel1.Controls.Add(this.TextBoxName2);
            this.Panel1.Controls.Add(this.LabelStrasse);
            this.Panel1.Controls.Add(this.LabelAdresse);
            this.Panel1.Controls.Add(this.TextBoxVorname);
            this.Panel1.Controls.Add(this.LabelName2);
            this.Panel1.Controls.Add(this.ComboBoxOrt);
            this.Panel1.Controls.Add(this.TextBoxPLZ);
            this.Panel1.Controls.Add(this.TextBoxAnrede);
            this.Panel1.Controls.Add(this.TextBoxStrasse);
            this.Panel1.Controls.Add(this.label3);
            this.Panel1.Controls.Add(this.DoubleTextBoxGewicht6);
            this.Panel1.Controls.Add(this.TextBoxInhalt6);
            this.Panel1.Controls.Add(this.TextBoxAnzahl6);
            this.Panel1.Controls.Add(this.TextBoxZeichen6);
            this.Panel1.Controls.Add(this.DoubleTextBoxGewicht5);
            this.Panel1.Controls.Add(this.TextBoxInhalt5);
            this.Panel1.Controls.Add(this.TextBoxAnzahl5);
            this.Panel1.Controls.Add(this.TextBoxZeichen5);
            this.Panel1.Controls.Add(this.DoubleTextBoxGewicht4);
            this.Panel1.Controls.Add(this.TextBoxInhalt4);
            this.Panel1.Controls.Add(this.TextBoxAnzahl4);
            this.Panel1.Controls.Add(this.TextBoxZeichen4);
            this.Panel1.Controls.Add(this.DoubleTextBoxGewicht3);
            this.Panel1.Controls.Add(this.TextBoxInhalt3);
            this.Panel1.Controls.Add(this.TextBoxAnzahl3);
            this.Panel1.Controls.Add(this.TextBoxZeichen3);
            this.Panel1.Controls.Add(this.DoubleTextBoxGewicht2);
            this.Panel1.Controls.Add(this.TextBoxInhalt2);
            this.Panel1.Controls.Add(this.TextBoxAnzahl2);
            this.Panel1.Controls.Add(this.TextBoxZeichen2);
            this.Panel1.Controls.Add(this.LabelGewicht);
            this.Panel1.Controls.Add(this.LabelInhalt);
            this.Panel1.Controls.Add(this.LabelAnzahl);
            this.Panel1.Controls.Add(this.labelZeichen);
            this.Panel1.Controls.Add(this.DoubleTextBoxGewicht1);
            this.Panel1.Controls.Add(this.TextBoxInhalt1);
            this.Panel1.Controls.Add(this.TextBoxAnzahl1);
            this.Panel1.Controls.Add(this.TextBoxZeichen1);
            this.Panel1.Controls.Add(this.TextBoxNach);
            this.Panel1.Controls.Add(this.LabelZuname);
            this.Panel1.Controls.Add(this.LabelAnrede);
            this.Panel1.Controls.Add(this.TextBoxBeilage);
            this.Panel1.Controls.Add(this.TextBoxVon);
            this.Panel1.Controls.Add(this.LabelVorname);
            this.Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Panel1.Location = new System.Drawing.Point(0, 0);
            this.Panel1.Name = "Panel1";
            this.Panel1.Size = new System.Drawing.Size(728, 614);
            this.Panel1.TabIndex = 106;
            // 
            // LabelRechnungsempfänger
            // 
            this.LabelRechnungsempfänger.Location = new System.Drawing.Point(10, 535);
            this.LabelRechnungsempfänger.Name = "LabelRechnungsempfänger";
            this.LabelRechnungsempfänger.Size = new System.Drawing.Size(152, 21);
            this.LabelRechnungsempfänger.TabIndex = 219;
            this.LabelRechnungsempfänger.Text = "Rechnungsempfänger";
            // 
            // ComboBoxRechnungsempfänger
            // 
            this.ComboBoxRechnungsempfänger.DefaultValue = null;
            this.ComboBoxRechnungsempfänger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxRechnungsempfänger.Location = new System.Drawing.Point(162, 535);
            this.ComboBoxRechnungsempfänger.Name = "ComboBoxRechnungsempfänger";
            this.ComboBoxRechnungsempfänger.RechnungsanschriftViewList = null;
            this.ComboBoxRechnungsempfänger.SelectedRechnungsanschrift = null;
            this.ComboBoxRechnungsempfänger.Size = new System.Drawing.Size(552, 21);
            this.ComboBoxRechnungsempfänger.TabIndex = 220;
            // 
            // TextBoxAnschriftnummer
            // 
            this.TextBoxAnschriftnummer.DefaultValue = null;
            this.TextBoxAnschriftnummer.KontaktView = null;
            this.TextBoxAnschriftnummer.Location = new System.Drawing.Point(162, 559);
            this.TextBoxAnschriftnummer.MaxLength = 6;
            this.TextBoxAnschriftnummer.Name = "TextBoxAnschriftnummer";
            this.TextBoxAnschriftnummer.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.ID;
            this.TextBoxAnschriftnummer.Size = new System.Drawing.Size(192, 20);
            this.TextBoxAnschriftnummer.TabIndex = 221;
            this.TextBoxAnschriftnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxAnschriftMatchCode
            // 
            this.TextBoxAnschriftMatchCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TextBoxAnschriftMatchCode.DefaultValue = null;
            this.TextBoxAnschriftMatchCode.KontaktView = null;
            this.TextBoxAnschriftMatchCode.Location = new System.Drawing.Point(562, 559);
            this.TextBoxAnschriftMatchCode.MaxLength = 45;
            this.TextBoxAnschriftMatchCode.Name = "TextBoxAnschriftMatchCode";
            this.TextBoxAnschriftMatchCode.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.MatchCode;
            this.TextBoxAnschriftMatchCode.Size = new System.Drawing.Size(152, 20);
            this.TextBoxAnschriftMatchCode.TabIndex = 222;
            // 
            // LabelAnschriftKundennummer
            // 
            this.LabelAnschriftKundennummer.Location = new System.Drawing.Point(10, 559);
            this.LabelAnschriftKundennummer.Name = "LabelAnschriftKundennummer";
            this.LabelAnschriftKundennummer.Size = new System.Drawing.Size(152, 21);
            this.LabelAnschriftKundennummer.TabIndex = 217;
            this.LabelAnschriftKundennummer.Text = "RE-Empf.Kundennummer";
            // 
            // LabelAnschriftAdresse
            // 
            this.LabelAnschriftAdresse.Location = new System.Drawing.Point(162, 583);
            this.LabelAnschriftAdresse.Name = "LabelAnschriftAdresse";
            this.LabelAnschriftAdresse.Size = new System.Drawing.Size(552, 21);
            this.LabelAnschriftAdresse.TabIndex = 218;
            this.LabelAnschriftAdresse.Text = "Rechnungsempf. Adresse";
            // 
            // LabelAnschriftMatchcode
            // 
            this.LabelAnschriftMatchcode.Location = new System.Drawing.Point(426, 559);
            this.LabelAnschriftMatchcode.Name = "LabelAnschriftMatchcode";
            this.LabelAnschriftMatchcode.Size = new System.Drawing.Size(112, 21);
            this.LabelAnschriftMatchcode.TabIndex = 216;
            this.LabelAnschriftMatchcode.Text = "MatchCode";
            // 
            // TextBoxKundennummer
            // 
            this.TextBoxKundennummer.DefaultValue = null;
            this.TextBoxKundennummer.KontaktView = null;
            this.TextBoxKundennummer.Location = new System.Drawing.Point(162, 10);
            this.TextBoxKundennummer.MaxLength = 6;
            this.TextBoxKundennummer.Name = "TextBoxKundennummer";
            this.TextBoxKundennummer.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.ID;
            this.TextBoxKundennummer.Size = new System.Drawing.Size(130, 20);
            this.TextBoxKundennummer.TabIndex = 1;
            this.TextBoxKundennummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelMatchcode
            // 
            this.LabelMatchcode.Location = new System.Drawing.Point(310, 10);
            this.LabelMatchcode.Name = "LabelMatchcode";
            this.LabelMatchcode.Size = new System.Drawing.Size(92, 21);
            this.LabelMatchcode.TabIndex = 132;
            this.LabelMatchcode.Text = "MatchCode";
            // 
            // TextBoxKundenMatchCode
            // 
            this.TextBoxKundenMatchCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TextBoxKundenMatchCode.DefaultValue = null;
            this.TextBoxKundenMatchCode.KontaktView = null;
            this.TextBoxKundenMatchCode.Location = new System.Drawing.Point(418, 10);
            this.TextBoxKundenMatchCode.MaxLength = 45;
            this.TextBoxKundenMatchCode.Name = "TextBoxKundenMatchCode";
            this.TextBoxKundenMatchCode.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.MatchCode;
            this.TextBoxKundenMatchCode.Size = new System.Drawing.Size(152, 20);
            this.TextBoxKundenMatchCode.TabIndex = 2;
            // 
            // LabelKundennummer
            // 
            this.LabelKundennummer.Location = new System.Drawing.Point(10, 10);
            this.LabelKundennummer.Name = "LabelKundennummer";
            this.LabelKundennummer.Size = new System.Drawing.Size(152, 21);
            this.LabelKundennummer.TabIndex = 131;
            this.LabelKundennummer.Text = "Absendernummer";
            // 
            // LabelName3
            // 
            this.LabelName3.Location = new System.Drawing.Point(10, 130);
            this.LabelName3.Name = "LabelName3";
            this.LabelName3.Size = new System.Drawing.Size(152, 23);
            this.LabelName3.TabIndex = 142;
            this.LabelName3.Text = "Name 3";
            // 
            // TextBoxZuname
            // 
            this.TextBoxZuname.Location = new System.Drawing.Point(162, 58);
            this.TextBoxZuname.MaxLength = 35;
            this.TextBoxZuname.Name = "TextBoxZuname";
            this.TextBoxZuname.Size = new System.Drawing.Size(240, 20);
            this.TextBoxZuname.TabIndex = 11;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(152, 21);
            this.label1.TabIndex = 140;
            this.label1.Text = "Zuname";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(10, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(152, 23);
            this.label2.TabIndex = 141;
            this.label2.Text = "Anrede";
            // 
            // TextBoxLand
            // 
            this.TextBoxLand.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TextBoxLand.Location = new System.Drawing.Point(162, 178);
            this.TextBoxLand.MaxLength = 3;
            this.TextBoxLand.Name = "TextBoxLand";
            this.TextBoxLand.Size = new System.Drawing.Size(32, 20);
            this.TextBoxLand.TabIndex = 16;
            // 
            // TextBoxName3
            // 
            this.TextBoxName3.Location = new System.Drawing.Point(162, 130);
            this.TextBoxName3.MaxLength = 35;
            this.TextBoxName3.Name = "TextBoxName3";
            this.TextBoxName3.Size = new System.Drawing.Size(240, 20);
            this.TextBoxName3.TabIndex = 14;
            // 
            // TextBoxName2
            // 
            this.TextBoxName2.Location = new System.Drawing.Point(162, 106);
            this.TextBoxName2.MaxLength = 35;
            this.TextBoxName2.Name = "TextBoxName2";
            this.TextBoxName2.Size = new System.Drawing.Size(240, 20);
            this.TextBoxName2.TabIndex = 13;
            // 
            // LabelStrasse
            // 
            this.LabelStrasse.Location = new System.Drawing.Point(10, 154);
            this.LabelStrasse.Name = "LabelStrasse";
            this.LabelStrasse.Size = new System.Drawing.Size(152, 23);
            this.LabelStrasse.TabIndex = 145;
            this.LabelStrasse.Text = "Strasse";
            // 
            // LabelAdresse
            // 
            this.LabelAdresse.Location = new System.Drawing.Point(10, 178);
            this.LabelAdresse.Name = "LabelAdresse";
            this.LabelAdresse.Size = new System.Drawing.Size(152, 23);
            this.LabelAdresse.TabIndex = 144;
            this.LabelAdresse.Text = "Land / PLZ / Ort";
            // 
            // TextBoxVorname
            // 
            this.TextBoxVorname.Location = new System.Drawing.Point(162, 82);
            this.TextBoxVorname.MaxLength = 35;
            this.TextBoxVorname.Name = "TextBoxVorname";
            this.TextBoxVorname.Size = new System.Drawing.Size(240, 20);
            this.TextBoxVorname.TabIndex = 12;
            // 
            // LabelName2
            // 
            this.LabelName2.Location = new System.Drawing.Point(10, 106);
            this.LabelName2.Name = "LabelName2";
            this.LabelName2.Size = new System.Drawing.Size(152, 23);
            this.LabelName2.TabIndex = 143;
            this.LabelName2.Text = "Name 2";
            // 
            // ComboBoxOrt
            // 
            this.ComboBoxOrt.KontaktView = null;
            this.ComboBoxOrt.Location = new System.Drawing.Point(258, 178);
            this.ComboBoxOrt.MaxLength = 35;
            this.ComboBoxOrt.Name = "ComboBoxOrt";
            this.ComboBoxOrt.Size = new System.Drawing.Size(144, 21);
            this.ComboBoxOrt.Sorted = true;
            this.ComboBoxOrt.TabIndex = 18;
            // 
            // TextBoxPLZ
            // 
            this.TextBoxPLZ.AllowNegativeNumbers = false;
            this.TextBoxPLZ.Decimal = ((byte)(0));
            this.TextBoxPLZ.Location = new System.Drawing.Point(202, 178);
            this.TextBoxPLZ.MaxLength = 8;
            this.TextBoxPLZ.Name = "TextBoxPLZ";
            this.TextBoxPLZ.Size = new System.Drawing.Size(48, 20);
            this.TextBoxPLZ.TabIndex = 17;
            this.TextBoxPLZ.Text = "0";
            this.TextBoxPLZ.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.TextBoxPLZ.Value = 0;
            // 
            // TextBoxAnrede
            // 
            this.TextBoxAnrede.Location = new System.Drawing.Point(162, 34);
            this.TextBoxAnrede.MaxLength = 6;
            this.TextBoxAnrede.Name = "TextBoxAnrede";
            this.TextBoxAnrede.Size = new System.Drawing.Size(240, 20);
            this.TextBoxAnrede.TabIndex = 10;
            // 
            // TextBoxStrasse
            // 
            this.TextBoxStrasse.Location = new System.Drawing.Point(162, 154);
            this.TextBoxStrasse.MaxLength = 35;
            this.TextBoxStrasse.Name = "TextBoxStrasse";
            this.TextBoxStrasse.Size = new System.Drawing.Size(240, 20);
            this.TextBoxStrasse.TabIndex = 15;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(10, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(152, 21);
            this.label3.TabIndex = 139;
            this.label3.Text = "Vorname";
            // 
            // DoubleTextBoxGewicht6
            // 
            this.DoubleTextBoxGewicht6.AllowNegativeNumbers = false;
            this.DoubleTextBoxGewicht6.Decimal = ((byte)(2));
            this.DoubleTextBoxGewicht6.Location = new System.Drawing.Point(496, 409);
            this.DoubleTextBoxGewicht6.MaxLength = 10;
            this.DoubleTextBoxGewicht6.Name = "DoubleTextBoxGewicht6";
            this.DoubleTextBoxGewicht6.Size = new System.Drawing.Size(74, 20);
            this.DoubleTextBoxGewicht6.TabIndex = 164;
            this.DoubleTextBoxGewicht6.Text = "0";
            this.DoubleTextBoxGewicht6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.DoubleTextBoxGewicht6.Value = 0;
            // 
            // TextBoxInhalt6
            // 
            this.TextBoxInhalt6.Location = new System.Drawing.Point(284, 409);
            this.TextBoxInhalt6.MaxLength = 50;
            this.TextBoxInhalt6.Name = "TextBoxInhalt6";
            this.TextBoxInhalt6.Size = new System.Drawing.Size(206, 20);
            this.TextBoxInhalt6.TabIndex = 163;
            // 
            // TextBoxAnzahl6
            // 
            this.TextBoxAnzahl6.Location = new System.Drawing.Point(162, 409);
            this.TextBoxAnzahl6.MaxLength = 25;
            this.TextBoxAnzahl6.Name = "TextBoxAnzahl6";
            this.TextBoxAnzahl6.Size = new System.Drawing.Size(116, 20);
            this.TextBoxAnzahl6.TabIndex = 162;
            // 
            // TextBoxZeichen6
            // 
            this.TextBoxZeichen6.Location = new System.Drawing.Point(10, 409);
            this.TextBoxZeichen6.MaxLength = 50;
            this.TextBoxZeichen6.Name = "TextBoxZeichen6";
            this.TextBoxZeichen6.Size = new System.Drawing.Size(146, 20);
            this.TextBoxZeichen6.TabIndex = 161;
            // 
            // DoubleTextBoxGewicht5
            // 
            this.DoubleTextBoxGewicht5.AllowNegativeNumbers = false;
            this.DoubleTextBoxGewicht5.Decimal = ((byte)(2));
            this.DoubleTextBoxGewicht5.Location = new System.Drawing.Point(496, 385);
            this.DoubleTextBoxGewicht5.MaxLength = 10;
            this.DoubleTextBoxGewicht5.Name = "DoubleTextBoxGewicht5";
            this.DoubleTextBoxGewicht5.Size = new System.Drawing.Size(74, 20);
            this.DoubleTextBoxGewicht5.TabIndex = 154;
            this.DoubleTextBoxGewicht5.Text = "0";
            this.DoubleTextBoxGewicht5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.DoubleTextBoxGewicht5.Value = 0;
            // 
            // TextBoxInhalt5
            // 
            this.TextBoxInhalt5.Location = new System.Drawing.Point(284, 385);
            this.TextBoxInhalt5.MaxLength = 50;
            this.TextBoxInhalt5.Name = "TextBoxInhalt5";
            this.TextBoxInhalt5.Size = new System.Drawing.Size(206, 20);
            this.TextBoxInhalt5.TabIndex = 153;
            // 
            // TextBoxAnzahl5
            // 
            this.TextBoxAnzahl5.Location = new System.Drawing.Point(162, 385);
            this.TextBoxAnzahl5.MaxLength = 25;
            this.TextBoxAnzahl5.Name = "TextBoxAnzahl5";
            this.TextBoxAnzahl5.Size = new System.Drawing.Size(116, 20);
            this.TextBoxAnzahl5.TabIndex = 152;
            // 
            // TextBoxZeichen5
            // 
            this.TextBoxZeichen5.Location = new System.Drawing.Point(10, 385);
            this.TextBoxZeichen5.MaxLength = 50;
            this.TextBoxZeichen5.Name = "TextBoxZeichen5";
            this.TextBoxZeichen5.Size = new System.Drawing.Size(146, 20);
            this.TextBoxZeichen5.TabIndex = 151;
            // 
            // DoubleTextBoxGewicht4
            // 
            this.DoubleTextBoxGewicht4.AllowNegativeNumbers = false;
            this.DoubleTextBoxGewicht4.Decimal = ((byte)(2));
            this.DoubleTextBoxGewicht4.Location = new System.Drawing.Point(496, 361);
            this.DoubleTextBoxGewicht4.MaxLength = 10;
            this.DoubleTextBoxGewicht4.Name = "DoubleTextBoxGewicht4";
            this.DoubleTextBoxGewicht4.Size = new System.Drawing.Size(74, 20);
            this.DoubleTextBoxGewicht4.TabIndex = 144;
            this.DoubleTextBoxGewicht4.Text = "0";
            this.DoubleTextBoxGewicht4.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.DoubleTextBoxGewicht4.Value = 0;
            // 
            // TextBoxInhalt4
            // 
            this.TextBoxInhalt4.Location = new System.Drawing.Point(284, 361);
            this.TextBoxInhalt4.MaxLength = 50;
            this.TextBoxInhalt4.Name = "TextBoxInhalt4";
            this.TextBoxInhalt4.Size = new System.Drawing.Size(206, 20);
            this.TextBoxInhalt4.TabIndex = 143;
            // 
            // TextBoxAnzahl4
            // 
            this.TextBoxAnzahl4.Location = new System.Drawing.Point(162, 361);
            this.TextBoxAnzahl4.MaxLength = 25;
            this.TextBoxAnzahl4.Name = "TextBoxAnzahl4";
            this.TextBoxAnzahl4.Size = new System.Drawing.Size(116, 20);
            this.TextBoxAnzahl4.TabIndex = 142;
            // 
            // TextBoxZeichen4
            // 
            this.TextBoxZeichen4.Location = new System.Drawing.Point(10, 361);
            this.TextBoxZeichen4.MaxLength = 50;
            this.TextBoxZeichen4.Name = "TextBoxZeichen4";
            this.TextBoxZeichen4.Size = new System.Drawing.Size(146, 20);
            this.TextBoxZeichen4.TabIndex = 141;
            // 
            // DoubleTextBoxGewicht3
            // 
            this.DoubleTextBoxGewicht3.AllowNegativeNumbers = false;
            this.DoubleTextBoxGewicht3.Decimal = ((byte)(2));
            this.DoubleTextBoxGewicht3.Location = new System.Drawing.Point(496, 337);
            this.DoubleTextBoxGewicht3.MaxLength = 10;
            this.DoubleTextBoxGewicht3.Name = "DoubleTextBoxGewicht3";
            this.DoubleTextBoxGewicht3.Size = new System.Drawing.Size(74, 20);
            this.DoubleTextBoxGewicht3.TabIndex = 134;
            this.DoubleTextBoxGewicht3.Text = "0";
            this.DoubleTextBoxGewicht3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.DoubleTextBoxGewicht3.Value = 0;
            // 
            // TextBoxInhalt3
            // 
            this.TextBoxInhalt3.Location = new System.Drawing.Point(284, 337);
            this.TextBoxInhalt3.MaxLength = 50;
            this.TextBoxInhalt3.Name = "TextBoxInhalt3";
            this.TextBoxInhalt3.Size = new System.Drawing.Size(206, 20);
            this.TextBoxInhalt3.TabIndex = 133;
            // 
            // TextBoxAnzahl3
            // 
            this.TextBoxAnzahl3.Location = new System.Drawing.Point(162, 337);
            this.TextBoxAnzahl3.MaxLength = 25;
            this.TextBoxAnzahl3.Name = "TextBoxAnzahl3";
            this.TextBoxAnzahl3.Size = new System.Drawing.Size(116, 20);
            this.TextBoxAnzahl3.TabIndex = 132;
            // 
            // TextBoxZeichen3
            // 
            this.TextBoxZeichen3.Location = new System.Drawing.Point(10, 337);
            this.TextBoxZeichen3.MaxLength = 50;
            this.TextBoxZeichen3.Name = "TextBoxZeichen3";
            this.TextBoxZeichen3.Size = new System.Drawing.Size(146, 20);
            this.TextBoxZeichen3.TabIndex = 131;
            // 
            // DoubleTextBoxGewicht2
            // 
            this.DoubleTextBoxGewicht2.AllowNegativeNumbers = false;
            this.DoubleTextBoxGewicht2.Decimal = ((byte)(2));
            this.DoubleTextBoxGewicht2.Location = new System.Drawing.Point(496, 313);
            this.DoubleTextBoxGewicht2.MaxLength = 10;
            this.DoubleTextBoxGewicht2.Name = "DoubleTextBoxGewicht2";
            this.DoubleTextBoxGewicht2.Size = new System.Drawing.Size(74, 20);
            this.DoubleTextBoxGewicht2.TabIndex = 124;
            this.DoubleTextBoxGewicht2.Text = "0";
            this.DoubleTextBoxGewicht2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.DoubleTextBoxGewicht2.Value = 0;
            // 
            // TextBoxInhalt2
            // 
            this.TextBoxInhalt2.Location = new System.Drawing.Point(284, 313);
            this.TextBoxInhalt2.MaxLength = 50;
            this.TextBoxInhalt2.Name = "TextBoxInhalt2";
            this.TextBoxInhalt2.Size = new System.Drawing.Size(206, 20);
            this.TextBoxInhalt2.TabIndex = 123;
            // 
            // TextBoxAnzahl2
            // 
            this.TextBoxAnzahl2.Location = new System.Drawing.Point(162, 313);
            this.TextBoxAnzahl2.MaxLength = 25;
            this.TextBoxAnzahl2.Name = "TextBoxAnzahl2";
            this.TextBoxAnzahl2.Size = new System.Drawing.Size(116, 20);
            this.TextBoxAnzahl2.TabIndex = 122;
            // 
            // TextBoxZeichen2
            // 
            this.TextBoxZeichen2.Location = new System.Drawing.Point(10, 313);
            this.TextBoxZeichen2.MaxLength = 50;
            this.TextBoxZeichen2.Name = "TextBoxZeichen2";
            this.TextBoxZeichen2.Size = new System.Drawing.Size(146, 20);
            this.TextBoxZeichen2.TabIndex = 121;
            // 
            // LabelGewicht
            // 
            this.LabelGewicht.Location = new System.Drawing.Point(496, 265);
            this.LabelGewicht.Name = "LabelGewicht";
            this.LabelGewicht.Size = new System.Drawing.Size(74, 21);
            this.LabelGewicht.TabIndex = 0;
            this.LabelGewicht.Text = "Gewicht";
            // 
            // LabelInhalt
            // 
            this.LabelInhalt.Location = new System.Drawing.Point(284, 265);
            this.LabelInhalt.Name = "LabelInhalt";
            this.LabelInhalt.Size = new System.Drawing.Size(152, 21);
            this.LabelInhalt.TabIndex = 0;
            this.LabelInhalt.Text = "Inhalt";
            // 
            // LabelAnzahl
            // 
            this.LabelAnzahl.Location = new System.Drawing.Point(162, 265);
            this.LabelAnzahl.Name = "LabelAnzahl";
            this.LabelAnzahl.Size = new System.Drawing.Size(116, 21);
            this.LabelAnzahl.TabIndex = 0;
            this.LabelAnzahl.Text = "Anzahl";
            // 
            // labelZeichen
            // 
            this.labelZeichen.Location = new System.Drawing.Point(10, 265);
            this.labelZeichen.Name = "labelZeichen";
            this.labelZeichen.Size = new System.Drawing.Size(143, 21);
            this.labelZeichen.TabIndex = 0;
            this.labelZeichen.Text = "Zeichen und Nr";
            // 
            // DoubleTextBoxGewicht1
            // 
            this.DoubleTextBoxGewicht1.AllowNegativeNumbers = false;
            this.DoubleTextBoxGewicht1.Decimal = ((byte)(2));
            this.DoubleTextBoxGewicht1.Location = new System.Drawing.Point(496, 289);
            this.DoubleTextBoxGewicht1.MaxLength = 10;
            this.DoubleTextBoxGewicht1.Name = "DoubleTextBoxGewicht1";
            this.DoubleTextBoxGewicht1.Size = new System.Drawing.Size(74, 20);
            this.DoubleTextBoxGewicht1.TabIndex = 114;
            this.DoubleTextBoxGewicht1.Text = "0";
            this.DoubleTextBoxGewicht1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.DoubleTextBoxGewicht1.Value = 0;
            // 
            // TextBoxInhalt1
            // 
            this.TextBoxInhalt1.Location = new System.Drawing.Point(284, 289);
            this.TextBoxInhalt1.MaxLength = 50;
            this.TextBoxInhalt1.Name = "TextBoxInhalt1";
            this.TextBoxInhalt1.Size = new System.Drawing.Size(206, 20);
            this.TextBoxInhalt1.TabIndex = 113;
            // 
            // TextBoxAnzahl1
            // 
            this.TextBoxAnzahl1.Location = new System.Drawing.Point(162, 289);
            this.TextBoxAnzahl1.MaxLength = 25;
            this.TextBoxAnzahl1.Name = "TextBoxAnzahl1";
            this.TextBoxAnzahl1.Size = new System.Drawing.Size(116, 20);
            this.TextBoxAnzahl1.TabIndex = 112;
            // 
            // TextBoxZeichen1
            // 
            this.TextBoxZeichen1.Location = new System.Drawing.Point(10, 289);
            this.TextBoxZeichen1.MaxLength = 50;
            this.TextBoxZeichen1.Name = "TextBoxZeichen1";
            this.TextBoxZeichen1.Size = new System.Drawing.Size(146, 20);
            this.TextBoxZeichen1.TabIndex = 111;
            // 
            // LabelVorname
            // 
            this.LabelVorname.Location = new System.Drawing.Point(10, 449);
            this.LabelVorname.Name = "LabelVorname";
            this.LabelVorname.Size = new System.Drawing.Size(152, 21);
            this.LabelVorname.TabIndex = 0;
            this.LabelVorname.Text = "Beilage";
            // 
            // SpeditionkopfzeileControl
            // 
            this.Controls.Add(this.Panel1);
            this.Name = "SpeditionkopfzeileControl";
            this.Size = new System.Drawing.Size(728, 614);
            this.Enter += new System.EventHandler(this.SpeditionkopfzeileControl_Enter);
            this.Panel1.ResumeLayout(false);
            this.Panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Returns false without binding unless this control is the parent's current mask and the
        /// current header is not empty; otherwise it binds every field and returns the base result.
        /// Adding a second binding for the same property throws, so earlier bindings must be
        /// cleared first, as Save_Click does with ClearDataBindings.
        /// </summary>
        public override bool BindToData()
        {
            if (_AuftragControl == null || _AuftragControl.CurrentMaskeControl != this)
                return false;
            if (_AuftragControl._AktuelleKopfzeile.Empty)
            {
                return false;
            }
            else
            {
                KopfzeileItem Kopfzeile = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;

                // Fills the recipient list and address display from the stored recipient and
                // address ID before the combo box itself is bound to Rechnungsempfänger.
                SetupAnschriftDaten(Kopfzeile.Rechnungsempfänger, Kopfzeile.RechnungsanschriftID);

                ComboBoxRechnungsempfänger.DataBindings.Add("SelectedRechnungsanschrift", Kopfzeile, "Rechnungsempfänger");

                SpeditionKopfDatenItem Auftrag = (SpeditionKopfDatenItem)_AuftragControl._AktuelleKopfzeile.SpeditionKopfDaten;

                // An empty AbsenderID means no sender contact: the pair shows KeineAdresse and the
                // address boxes are disabled. Otherwise the contact is reloaded and the boxes are
                // enabled.
                if (Auftrag.AbsenderID == Guid.Empty)
                {
                    KundenTextBoxes.KontaktView = KontaktItemView.KeineAdresse;

                    TextBoxAnrede.Enabled = false;
                    TextBoxZuname.Enabled = false;
                    TextBoxVorname.Enabled = false;
                    TextBoxName2.Enabled = false;
                    TextBoxName3.Enabled = false;
                    TextBoxStrasse.Enabled = false;
                    TextBoxLand.Enabled = false;
                    TextBoxPLZ.Enabled = false;
                    ComboBoxOrt.Enabled = false;
                }
                else
                {
                    DAL.Kontakt.Kontakt Kunde = new DAL.Kontakt.Kontakt(_AuftragControl._FirmenDaten);
                    // Loads the stored sender by ID so that the pair can show its number and match
                    // code.
                    Kunde.Refresh(Auftrag.AbsenderID);
                    KundenTextBoxes.KontaktView = new KontaktItemView(Kunde);

                    TextBoxAnrede.Enabled = true;
                    TextBoxZuname.Enabled = true;
                    TextBoxVorname.Enabled = true;
                    TextBoxName2.Enabled = true;
                    TextBoxName3.Enabled = true;
                    TextBoxStrasse.Enabled = true;
                    TextBoxLand.Enabled = true;
                    TextBoxPLZ.Enabled = true;
                    ComboBoxOrt.Enabled = true;
                }

                // Address and text fields bind their Text property, PLZ included, while the weight
                // boxes below bind Value.
                TextBoxAnrede.DataBindings.Add("Text", Auftrag, "Anrede");
                TextBoxZuname.DataBindings.Add("Text", Auftrag, "Zuname");
                TextBoxVorname.DataBindings.Add("Text", Auftrag, "Vorname");
                TextBoxName2.DataBindings.Add("Text", Auftrag, "Name2");
                TextBoxName3.DataBindings.Add("Text", Auftrag, "Name3");
                TextBoxStrasse.DataBindings.Add("Text", Auftrag, "Strasse");
                TextBoxLand.DataBindings.Add("Text", Auftrag, "Land");
                TextBoxPLZ.DataBindings.Add("Text", Auftrag, "PLZ");
                ComboBoxOrt.DataBindings.Add("Text", Auftrag, "Ort");

                TextBoxVon.DataBindings.Add("Text", Auftrag, "Von");
                TextBoxNach.DataBindings.Add("Text", Auftrag, "Nach");
                TextBoxBeilage.DataBindings.Add("Text", Auftrag, "Beilagen");
                TextBoxZeichen1.DataBindings.Add("Text", Auftrag, "Zeichen1");
                TextBoxAnzahl1.DataBindings.Add("Text", Auftrag, "Anzahl1");
                TextBoxInhalt1.DataBindings.Add("Text", Auftrag, "Inhalt1");
                // The weight boxes are configured by the designer for two decimals and no negative
                // numbers.
                DoubleTextBoxGewicht1.DataBindings.Add("Value", Auftrag, "Gewicht1");

                TextBoxZeichen2.DataBindings.Add("Text", Auftrag, "Zeichen2");
                TextBoxAnzahl2.DataBindings.Add("Text", Auftrag, "Anzahl2");
                TextBoxInhalt2.DataBindings.Add("Text", Auftrag, "Inhalt2");
                DoubleTextBoxGewicht2.DataBindings.Add("Value", Auftrag, "Gewicht2");

                TextBoxZeichen3.DataBindings.Add("Text", Auftrag, "Zeichen3");
                TextBoxAnzahl3.DataBindings.Add("Text", Auftrag, "Anzahl3");
                TextBoxInhalt3.DataBindings.Add("Text", Auftrag, "Inhalt3");
                DoubleTextBoxGewicht3.DataBindings.Add("Value", Auftrag, "Gewicht3");

                TextBoxZeichen4.DataBindings.Add("Text", Auftrag, "Zeichen4");
                TextBoxAnzahl4.DataBindings.Add("Text", Auftrag, "Anzahl4");
                TextBoxInhalt4.DataBindings.Add("Text", Auftrag, "Inhalt4");
                DoubleTextBoxGewicht4.DataBindings.Add("Value", Auftrag, "Gewicht4");

                TextBoxZeichen5.DataBindings.Add("Text", Auftrag, "Zeichen5");
                TextBoxAnzahl5.DataBindings.Add("Text", Auftrag, "Anzahl5");
                TextBoxInhalt5.DataBindings.Add("Text", Auftrag, "Inhalt5");
                DoubleTextBoxGewicht5.DataBindings.Add("Value", Auftrag, "Gewicht5");

                TextBoxZeichen6.DataBindings.Add("Text", Auftrag, "Zeichen6");
                TextBoxAnzahl6.DataBindings.Add("Text", Auftrag, "Anzahl6");
                TextBoxInhalt6.DataBindings.Add("Text", Auftrag, "Inhalt6");
                DoubleTextBoxGewicht6.DataBindings.Add("Value", Auftrag, "Gewicht6");

                return base.BindToData();
            }
        }

        /// <summary>
        /// Uses the same guard as BindToData; after it, the only work is a layout pass through
        /// SuspendLayout and ResumeLayout.
        /// </summary>
        public override void UpdateView()
        {
            if (_AuftragControl == null || _AuftragControl.CurrentMaskeControl != this)
                return;

            SuspendLayout();
            ResumeLayout();
        }

        protected virtual void Print_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// F6 handler. It commits pending edits, drops all bindings and focuses the control before
        /// looking at the header. An empty header ends it there; otherwise the parent switches to
        /// Maske2.
        /// </summary>
        protected void Save_Click(object sender, System.EventArgs e)
        {
            // EndCurrentEdit runs before ClearDataBindings so that values still being typed reach
            // the data object before the bindings are removed.
            EndCurrentEdit();
            ClearDataBindings();

            Focus();

            if (_AuftragControl._AktuelleKopfzeile.Empty)
                return;

            if (_AuftragControl._AktuelleKopfzeile.Empty)
            {
                SetupDataBindings();
                UpdateView();
            }
            else
                _AuftragControl.SwitchTo(AuftragMaske.Maske2);
        }

        /// <summary>
        /// Both change handlers are detached while the combo box and the address pair are filled,
        /// then reattached. This keeps the programmatic setup from running the handlers that
        /// overwrite the header's billing data. Removing with a new delegate works because
        /// delegates for the same method and target compare equal.
        /// </summary>
        private void SetupAnschriftDaten(RechnungsanschriftItemView raiv, Guid raid)
        {
            ComboBoxRechnungsempfänger.SelectedIndexChanged -= new EventHandler(ComboBoxRechnungsempfänger_SelectedIndexChanged);
            AnschriftTextBoxes.KontaktChanged -= new EventHandler(AnschriftChanged);

            KontaktItemView KundeView = new KontaktItemView(_AuftragControl._AktuellerKunde);

            // A header without an invoice recipient defaults the combo box to a recipient built
            // from the current customer.
            if (raiv == Standardwerte.KeineRechnungsanschrift)
                ComboBoxRechnungsempfänger.DefaultValue = new RechnungsanschriftItemView(KundeView);
            else
                ComboBoxRechnungsempfänger.DefaultValue = raiv;

            // Offers only the invoice addresses listed for the current customer.
            ComboBoxRechnungsempfänger.RechnungsanschriftViewList = _AuftragControl._FirmenDaten.RechnungsanschriftViewList(KundeView);

            // With neuLaden false, the stored address is only displayed; its billing data is not
            // copied into the header again.
            SetupAnschriftAdresse(raid, false);

            ComboBoxRechnungsempfänger.SelectedIndexChanged += new EventHandler(ComboBoxRechnungsempfänger_SelectedIndexChanged);
            AnschriftTextBoxes.KontaktChanged += new EventHandler(AnschriftChanged);
        }

        /// <summary>
        /// Guid.Empty clears the address pair and the summary label. Any other ID loads the
        /// contact, shows it in the pair and summarises it in the label. With neuLaden true, its
        /// billing data is also copied into the header.
        /// </summary>
        private void SetupAnschriftAdresse(Guid anschriftID, bool neuLaden)
        {
            if (anschriftID == Guid.Empty)
            {
                AnschriftTextBoxes.KontaktView = KontaktItemView.KeineAdresse;
                LabelAnschriftAdresse.Text = "";
            }
            else
            {
                DAL.Kontakt.Kontakt Anschrift = new DAL.Kontakt.Kontakt(_AuftragControl._FirmenDaten);
                Anschrift.Refresh(anschriftID);
                KontaktItemView AnschriftView = new KontaktItemView(Anschrift);
                AnschriftTextBoxes.KontaktView = AnschriftView;

                if (neuLaden)
                {
                    // Passes the already loaded Kontakt, so the view-based SetupREDaten overload
                    // and its second load are not needed.
                    SetupREDaten(Anschrift);
                }

                SetupAnschriftAdresse(AnschriftView);
            }
        }

        /// <summary>
        /// Raised by the sender pair. Stores the chosen view as Absender, then either disables and
        /// empties the address boxes for KeineAdresse, or enables them and copies the contact's
        /// address into them.
        /// </summary>
        private void KundeChanged(object sender, EventArgs e)
        {
            KontaktItemView kv = ((KontaktChangedEventArgs)e).KontaktView;

            SpeditionKopfDatenItem kd = (SpeditionKopfDatenItem)_AuftragControl._AktuelleKopfzeile.SpeditionKopfDaten;
            kd.Absender = kv;

            if (kv == KontaktItemView.KeineAdresse)
            {
                TextBoxAnrede.Enabled = false;
                TextBoxZuname.Enabled = false;
                TextBoxVorname.Enabled = false;
                TextBoxName2.Enabled = false;
                TextBoxName3.Enabled = false;
                TextBoxStrasse.Enabled = false;
                TextBoxLand.Enabled = false;
                TextBoxPLZ.Enabled = false;
                ComboBoxOrt.Enabled = false;

                TextBoxAnrede.Text = "";
                TextBoxZuname.Text = "";
                TextBoxVorname.Text = "";
                TextBoxName2.Text = "";
                TextBoxName3.Text = "";
                TextBoxStrasse.Text = "";
                TextBoxLand.Text = "";
                TextBoxPLZ.Text = "";
                ComboBoxOrt.Text = "";
            }
            else
            {
                TextBoxAnrede.Enabled = true;
                TextBoxZuname.Enabled = true;
                TextBoxVorname.Enabled = true;
                TextBoxName2.Enabled = true;
                TextBoxName3.Enabled = true;
                TextBoxStrasse.Enabled = true;
                TextBoxLand.Enabled = true;
                TextBoxPLZ.Enabled = true;
                ComboBoxOrt.Enabled = true;

                TextBoxAnrede.Text = kv.Anrede;
                TextBoxZuname.Text = kv.Zuname;
                TextBoxVorname.Text = kv.Vorname;
                TextBoxName2.Text = kv.Name2;
                TextBoxName3.Text = kv.Name3;
                TextBoxStrasse.Text = kv.Strasse;
                TextBoxLand.Text = kv.Land;
                TextBoxPLZ.Text = kv.PLZ;
                ComboBoxOrt.Text = kv.Ort;

                KopfzeileItem a = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
                // The sender also becomes the invoice address only when the header has no address
                // ID, or the ID still equals the recipient's AnschriftID, and the sender is not
                // already that address. Example: ID empty and sender X, so X is applied; ID set to
                // a Y that differs from the recipient's AnschriftID, so nothing changes.
                if ((a.RechnungsanschriftID == Guid.Empty || a.RechnungsanschriftID == a.Rechnungsempfänger.AnschriftID) && a.RechnungsanschriftID != kv.ID)
                {
                    AnschriftTextBoxes.KontaktView = kv;
                    // SetupREDaten sets RechnungsanschriftID to the sender's ID, so choosing the
                    // same sender again fails the last test and is not applied twice.
                    SetupREDaten(kv);
                    SetupAnschriftAdresse(kv);
                }
            }
        }

        /// <summary>
        /// Commits the current edit, then refills the town choices from the typed postcode text.
        /// </summary>
        protected void TextBoxPLZLeaveHandler(object sender, System.EventArgs e)
        {
            EndCurrentEdit();
            ComboBoxOrt.UpdateComboBoxOrtItems(TextBoxPLZ.Text);
        }

        /// <summary>
        /// Loads the selected recipient's address with neuLaden true, which copies its billing
        /// data. When the selection has no AnschriftID the address is only cleared, and the next
        /// line resets the header's ID to Guid.Empty.
        /// </summary>
        private void ComboBoxRechnungsempfänger_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetupAnschriftAdresse(ComboBoxRechnungsempfänger.SelectedRechnungsanschrift.AnschriftID, true);

            KopfzeileItem a = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
            a.RechnungsanschriftID = ComboBoxRechnungsempfänger.SelectedRechnungsanschrift.AnschriftID;
        }

        /// <summary>
        /// Handles an address the user picks in the invoice address pair: copies that contact's
        /// billing data into the header and updates the summary label.
        /// </summary>
        private void AnschriftChanged(object sender, EventArgs e)
        {
            KontaktItemView kv = ((KontaktChangedEventArgs)e).KontaktView;
            SetupREDaten(kv);
            SetupAnschriftAdresse(kv);
        }

        /// <summary>
        /// Reloads the contact by the view's ID to reach its Kundenzusatzdaten, then delegates to
        /// the Kontakt overload.
        /// </summary>
        private void SetupREDaten(KontaktItemView kiv)
        {
            DAL.Kontakt.Kontakt Anschrift = new DAL.Kontakt.Kontakt(_AuftragControl._FirmenDaten);
            Anschrift.Refresh(kiv.ID);
            SetupREDaten(Anschrift);
        }

        /// <summary>
        /// Copies the address's billing settings onto the header and sets RechnungsanschriftID to
        /// the address's ID. The price list and the contact used for the collective-invoice lookup
        /// are then chosen by comparing currencies.
        /// </summary>
        private void SetupREDaten(DAL.Kontakt.Kontakt k)
        {
            KopfzeileItem a = (KopfzeileItem)_AuftragControl._AktuelleKopfzeile;
            a.RechnungsanschriftID = k.ID;

            a.UID_Nr = k.Kundenzusatzdaten.UID_NR;
            a.Zahlungsbedingung = k.Kundenzusatzdaten.Zahlungsbedingung;
            a.Erlöskontogruppe = k.Kundenzusatzdaten.Erlöskontogruppe;
            a.Umsatzsteuergruppe = k.Kundenzusatzdaten.Umsatzsteuergruppe;
            a.Umsatzsteuerbefreiungstext = k.Kundenzusatzdaten.Umsatzsteuerbefreiungstext;
            a.Bankverbindungstext = k.Kundenzusatzdaten.Bankverbindungstext;
            a.Anzahl_Rechnungen = k.Kundenzusatzdaten.Anzahl_Rechnungen;
            a.Rechnungsart = k.Kundenzusatzdaten.Rechnungsart;
            a.Verrechnungskonto = k.Kundenzusatzdaten.VerrechnungskontoFIBU;

            DAL.Kontakt.Kontakt kOriginal = new DAL.Kontakt.Kontakt(_AuftragControl._FirmenDaten);
            // Reloads the order's own customer so that its currency can be compared with the
            // invoice address's currency.
            kOriginal.Refresh(a.Kunde.ID);

            KontaktItemView kiv;
            // Example: the customer bills in one currency and the address in another, so the
            // address's price list and contact are used. If both currencies are equal, the
            // customer's price list and contact are used.
            if (kOriginal.Kundenzusatzdaten.Währung != k.Kundenzusatzdaten.Währung)
            {
                a.Preisliste = k.Kundenzusatzdaten.Preisliste;
                kiv = new KontaktItemView(k);
            }
            else
            {
                a.Preisliste = kOriginal.Kundenzusatzdaten.Preisliste;
                kiv = new KontaktItemView(kOriginal);
            }


            // Looks up orders of the chosen contact filtered by the Sammelrechnung program
            // constant. If any exist, the currency of the first match's price list becomes the
            // parent's collective-invoice currency; with none it is reset to Guid.Empty.
            KopfzeileViewList KopfzeileFilter = _AuftragControl._FirmenDaten.AuftragViewList(kiv, _AuftragControl._FirmenDaten.Programmsteuerkonstanten.Sammelrechnung.ID, false);
            if (KopfzeileFilter.Count > 0)
            {
                // Only the first match is used; its price list constant is resolved to a currency
                // through PreislistenKonstanteView.
                KonstanteItemView preisliste = _AuftragControl._FirmenDaten.Konstanten.Preisliste[((KopfzeileItemView)KopfzeileFilter[0]).Preisliste];
                _AuftragControl._AktuelleSammelrechnungWährungID = new PreislistenKonstanteView(preisliste, _AuftragControl._FirmenDaten.Konstanten.Währung).Währung.ID;
            }
            else
            {
                _AuftragControl._AktuelleSammelrechnungWährungID = System.Guid.Empty;
            }
        }

        /// <summary>
        /// Builds the one-line summary for the label. Example: Land AT, PLZ 1010, Ort Wien, Strasse
        /// Ring 1, Zuname Z, Vorname V gives "Z V, AT 1010 Wien, Ring 1". With no location and no
        /// street, only "Z V" is shown.
        /// </summary>
        private void SetupAnschriftAdresse(KontaktItemView NeuerKontakt)
        {
            string Anzeige;

            // Adresse
            Anzeige = NeuerKontakt.Land + " " + NeuerKontakt.PLZ + " " + NeuerKontakt.Ort;
            // The street is appended only when present, so an empty street adds no trailing comma.
            if (NeuerKontakt.Strasse.Length > 0)
                Anzeige += ", " + NeuerKontakt.Strasse;

            // Trim removes the spaces left by empty Land, PLZ or Ort, so the emptiness test is
            // reliable. Example: all three empty give two spaces, which trim to an empty string.
            Anzeige = Anzeige.Trim();
            if (Anzeige.Length > 0)
            {
                Anzeige = NeuerKontakt.Zuname + " " + NeuerKontakt.Vorname + ", " + Anzeige;
            }
            else
                Anzeige = NeuerKontakt.Zuname + " " + NeuerKontakt.Vorname;

            LabelAnschriftAdresse.Text = Anzeige;
        }

        /// <summary>
        /// Whenever the control is entered, the cursor goes to the sender match-code box.
        /// </summary>
        private void SpeditionkopfzeileControl_Enter(object sender, System.EventArgs e)
        {
            TextBoxKundenMatchCode.Focus();
        }
    }

}
