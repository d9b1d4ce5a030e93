/*
 * Collects filter ranges for an article sales statistic, packs them into a
 * CocaColaStatistikRestrictions and exports the resulting rows as a semicolon-separated CSV file.
 * The filters cover article number, an article number list, product group, customer,
 * representative, branch, customer group, sales area, postal code and period, plus sort order,
 * recipient type and whether current orders are included. InitViewLists binds the lookup lists
 * from the company data and sets defaults that cover every value. Save, bound to F6, calls
 * PrepareRestrictions, builds the statistic object from the company data and those restrictions,
 * then writes its Data rows to a file the user picks.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Auftragsbearbeitung;
using DAL.Konstante.Forms;
using DAL.Kontakt.Forms;
using DAL.Artikel.Forms;
using DAL.Stammdaten;
using Reports;

namespace DAL.Statistik.Forms
{
	/// <summary>
	/// Derives from ControlBaseFirmenDaten, which supplies the _FirmenDaten, AddMenuItem and
	/// HeaderText members used below.
	/// </summary>
	public class CocaColaStatistik : ControlBaseFirmenDaten
	{
		#region Variables

		/// <summary>
		/// Each Von/Bis control pair forms one inclusive range that PrepareRestrictions reads into
		/// the matching restriction fields.
		/// </summary>
		ComboBoxKonstante ComboBoxWarengruppeBis;
		ComboBoxKonstante ComboBoxWarengruppeVon;
		TextBoxArtikel TextBoxArtikelnummerVon;
		TextBoxArtikel TextBoxArtikelnummerBis;
		Label LabelZeitraumVon;
		ComboBoxKonstante ComboBoxVerkaufsgebietBis;
		Label LabelVerkaufsgebietBis;
		ComboBoxKonstante ComboBoxVerkaufsgebietVon;
		Label LabelVerkaufsgebietVon;
		ComboBoxKonstante ComboBoxKundengruppeBis;
		Label LabelKundengruppeBis;
		ComboBoxKonstante ComboBoxKundengruppeVon;
		Label LabelKundengruppeVon;
		ComboBoxKonstante ComboBoxBrancheBis;
		ComboBoxKonstante ComboBoxBrancheVon;
		Label LabelBrancheBis;
		Label LabelBrancheVon;
		TextBoxKontakt TextBoxVertreterBis;
		TextBoxKontakt TextBoxVertreterVon;
		Label LabelVertreterBis;
		Label LabelVertreterVon;
		TextBoxKontakt TextBoxKundennummerBis;
		Label LabelKundennummerBis;
		Label LabelKundennummerVON;
		Label LabelWarengruppeBis;
		DateTimePicker DateTimePickerZeitraumBis;
		DateTimePicker DateTimePickerZeitraumVon;
		Label LabelZeitraumBis;
		Label LabelArtikelnummerBis;
		Label LabelArtikelnummerVon;
		Label LabelSortierung;
		Label LabelWarengruppeVon;
		TextBoxKontakt TextBoxKundennummerVon;
		ComboBox ComboBoxSortierung;
		TextBoxKontakt TextBoxPLZBis;
		TextBoxKontakt TextBoxPLZVon;
		Label LabelPLZVon;
		Label LabelPLZBis;
		/// <summary>
		/// Free-text list of article numbers, filtered while typing by
		/// TextBoxArtikelnummerListe_KeyPress and normalised and written back by
		/// PrepareRestrictions.
		/// </summary>
		TextBox TextBoxArtikelnummerListe;
		Label label1;
		GroupBox groupBox2;
		RadioButton RadioButtonRechnungsempfänger;
		RadioButton RadioButtonWarenempfänger;
		Label LabelAktuelleAuftraege;
		/// <summary>
		/// Its Value becomes InklAktuelleAuftraege in the restrictions.
		/// </summary>
		protected Galtaza.YesNoControl.YesNoControl JaNeinAktuelleAuftraege;
		Galtaza.AutoScalePanel.AutoScalePanel Panel;

		#endregion
			
		#region Constructor

		/// <summary>
		/// Passes null company data and registers no export menu entry, so F6 does nothing on an
		/// instance built this way.
		/// </summary>
		public CocaColaStatistik()
            : base((FirmenDaten)null)
		{
            InitializeComponent();
        }

        public CocaColaStatistik(FirmenDaten fd)
            : base(fd)
        {
            InitializeComponent();
            // F6 and the menu entry both run Save.
            AddMenuItem("Liste exportieren", new System.EventHandler(this.Save), Shortcut.F6);
        }

		#endregion
		
		#region Methods
		/// <summary>
		/// Does nothing in design mode, because the casts of _FirmenDaten to FirmenStammdaten below
		/// need real company data.
		/// </summary>
		public override void InitViewLists()
		{			
			if ( DesignMode ) return;

			//Artikelnummer
			TextBoxArtikelnummerVon.AllowNewArtikelnummer = true;
			TextBoxArtikelnummerBis.AllowNewArtikelnummer = true;

			// The defaults 0 and 999999999 fill the nine-character MaxLength, so the initial range
			// spans every article number.
			TextBoxArtikelnummerVon.Text = "0";
			TextBoxArtikelnummerBis.Text = "999999999";
			
			TextBoxArtikelnummerVon.ArtikelViewList = ((FirmenStammdaten)_FirmenDaten).ArtikelViewList();
			TextBoxArtikelnummerBis.ArtikelViewList = ((FirmenStammdaten)_FirmenDaten).ArtikelViewList();

			//Kundennummer 
			TextBoxKundennummerVon.AllowNewKontaktnummer = true;
			TextBoxKundennummerBis.AllowNewKontaktnummer = true;

			// 999999 fills the six-character MaxLength of the customer boxes; the representative
			// boxes below use the same limits.
			TextBoxKundennummerVon.Text = "0";
			TextBoxKundennummerBis.Text = "999999";
			
			TextBoxKundennummerVon.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KontaktViewList;
			TextBoxKundennummerBis.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KontaktViewList;

			//Vertreter
			TextBoxVertreterVon.AllowNewKontaktnummer = true;
			TextBoxVertreterBis.AllowNewKontaktnummer = true;

			TextBoxVertreterVon.Text = "0";
			TextBoxVertreterBis.Text = "999999";
			
			TextBoxVertreterVon.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).VertreterViewList;
			TextBoxVertreterBis.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).VertreterViewList;

			//Postleitzahlen
			TextBoxPLZVon.AllowNewKontaktnummer = true;
			TextBoxPLZBis.AllowNewKontaktnummer = true;

            // The postal code range compares as strings, from a single space up to twenty 'z'
            // characters. MaxLength 8 limits only typing, not text assigned in code.
            TextBoxPLZVon.Text = " ";
            TextBoxPLZBis.Text = "zzzzzzzzzzzzzzzzzzzz";
			
			TextBoxPLZVon.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KontaktViewList;
			TextBoxPLZBis.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KontaktViewList;		

			//Konstanten
			ComboBoxWarengruppeVon.Konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten.Warengruppen;
			ComboBoxWarengruppeBis.Konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten.Warengruppen;
			ComboBoxBrancheBis.Konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten.Branche;
			ComboBoxBrancheVon.Konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten.Branche;
			ComboBoxKundengruppeVon.Konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten.Kundengruppe;
			ComboBoxKundengruppeBis.Konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten.Kundengruppe;
			ComboBoxVerkaufsgebietVon.Konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten.Verkaufsgebiet;
            ComboBoxVerkaufsgebietBis.Konstanten = ((FirmenStammdaten)_FirmenDaten).Konstanten.Verkaufsgebiet;

			// Index 0 and Items.Count-1 select the first and last entries, so each default range
			// covers the whole list.
			ComboBoxWarengruppeVon.SelectedIndex = 0;
			ComboBoxWarengruppeBis.SelectedIndex = ComboBoxWarengruppeBis.Items.Count-1; 
			ComboBoxBrancheVon.SelectedIndex = 0;
			ComboBoxBrancheBis.SelectedIndex = ComboBoxBrancheBis.Items.Count-1; 
			ComboBoxKundengruppeVon.SelectedIndex = 0;
			ComboBoxKundengruppeBis.SelectedIndex = ComboBoxKundengruppeBis.Items.Count-1; 
			ComboBoxVerkaufsgebietVon.SelectedIndex = 0;  			
			ComboBoxVerkaufsgebietBis.SelectedIndex = ComboBoxVerkaufsgebietBis.Items.Count-1;  

			// Index 1 is "Kunde" in the designer's item list.
			ComboBoxSortierung.SelectedIndex = 1;

			// Spans the current month. The end date is day 1 plus DaysInMonth-1 days, so in a
			// 30-day month 1 + 29 gives day 30.
			DateTimePickerZeitraumVon.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
			DateTimePickerZeitraumBis.Value = DateTimePickerZeitraumVon.Value.AddDays(System.DateTime.DaysInMonth(DateTime.Today.Year, DateTime.Today.Month)-1);

            // Only RadioButtonRechnungsempfänger is read later, so delivery recipient is the
            // default.
            RadioButtonRechnungsempfänger.Checked = false;
            RadioButtonWarenempfänger.Checked = true;
		}

        
		#endregion
        
		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.Panel = new Galtaza.AutoScalePanel.AutoScalePanel();
            this.LabelAktuelleAuftraege = new System.Windows.Forms.Label();
            this.JaNeinAktuelleAuftraege = new Galtaza.YesNoControl.YesNoControl();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.RadioButtonRechnungsempfänger = new System.Windows.Forms.RadioButton();
            this.RadioButtonWarenempfänger = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.TextBoxArtikelnummerListe = new System.Windows.Forms.TextBox();
            this.LabelPLZVon = new System.Windows.Forms.Label();
            this.LabelPLZBis = new System.Windows.Forms.Label();
            this.TextBoxPLZBis = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.TextBoxPLZVon = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.TextBoxArtikelnummerVon = new DAL.Artikel.Forms.TextBoxArtikel();
            this.TextBoxArtikelnummerBis = new DAL.Artikel.Forms.TextBoxArtikel();
            this.LabelArtikelnummerBis = new System.Windows.Forms.Label();
            this.LabelArtikelnummerVon = new System.Windows.Forms.Label();
            this.ComboBoxSortierung = new System.Windows.Forms.ComboBox();
            this.LabelSortierung = new System.Windows.Forms.Label();
            this.DateTimePickerZeitraumBis = new System.Windows.Forms.DateTimePicker();
            this.DateTimePickerZeitraumVon = new System.Windows.Forms.DateTimePicker();
            this.LabelZeitraumBis = new System.Windows.Forms.Label();
            this.LabelZeitraumVon = new System.Windows.Forms.Label();
            this.ComboBoxVerkaufsgebietBis = new DAL.Konstante.Forms.ComboBoxKonstante();
            this.LabelVerkaufsgebietBis = new System.Windows.Forms.Label();
            this.ComboBoxVerkaufsgebietVon = new DAL.Konstante.Forms.ComboBoxKonstante();
            this.LabelVerkaufsgebietVon = new System.Windows.Forms.Label();
            this.ComboBoxKundengruppeBis = new DAL.Konstante.Forms.ComboBoxKonstante();
            this.LabelKundengruppeBis = new System.Windows.Forms.Label();
            this.ComboBoxKundengruppeVon = new DAL.Konstante.Forms.ComboBoxKonstante();
            this.LabelKundengruppeVon = new System.Windows.Forms.Label();
            this.ComboBoxBrancheBis = new DAL.Konstante.Forms.ComboBoxKonstante();
            this.ComboBoxBrancheVon = new DAL.Konstante.Forms.ComboBoxKonstante();
            this.LabelBrancheBis = new System.Windows.Forms.Label();
            this.LabelBrancheVon = new System.Windows.Forms.Label();
            this.TextBoxVertreterBis = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.TextBoxVertreterVon = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.LabelVertreterBis = new System.Windows.Forms.Label();
            this.LabelVertreterVon = new System.Windows.Forms.Label();
            this.TextBoxKundennummerBis = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.TextBoxKundennummerVon = new DAL.Kontakt.Forms.TextBoxKontakt();
            this.LabelKundennummerBis = new System.Windows.Forms.Label();
            this.LabelKundennummerVON = new System.Windows.Forms.Label();
            this.ComboBoxWarengruppeBis = new DAL.Konstante.Forms.ComboBoxKonstante();
            this.ComboBoxWarengruppeVon = new DAL.Konstante.Forms.ComboBoxKonstante();
            this.LabelWarengruppeBis = new System.Windows.Forms.Label();
            this.LabelWarengruppeVon = new System.Windows.Forms.Label();
            this.Panel.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Panel
            // 
            this.Panel.Controls.Add(this.LabelAktuelleAuftraege);
            this.Panel.Controls.Add(this.JaNeinAktuelleAuftraege);
            this.Panel.Controls.Add(this.groupBox2);
            this.Panel.Controls.Add(this.label1);
            this.Panel.Controls.Add(this.TextBoxArtikelnummerListe);
            this.Panel.Controls.Add(this.LabelPLZVon);
            this.Panel.Controls.Add(this.LabelPLZBis);
            this.Panel.Controls.Add(this.TextBoxPLZBis);
            this.Panel.Controls.Add(this.TextBoxPLZVon);
            this.Panel.Controls.Add(this.TextBoxArtikelnummerVon);
            this.Panel.Controls.Add(this.TextBoxArtikelnummerBis);
            this.Panel.Controls.Add(this.LabelArtikelnummerBis);
            this.Panel.Controls.Add(this.LabelArtikelnummerVon);
            this.Panel.Controls.Add(this.ComboBoxSortierung);
            this.Panel.Controls.Add(this.LabelSortierung);
            this.Panel.Controls.Add(this.DateTimePickerZeitraumBis);
            this.Panel.Controls.Add(this.DateTimePickerZeitraumVon);
            this.Panel.Controls.Add(this.LabelZeitraumBis);
            this.Panel.Controls.Add(this.LabelZeitraumVon);
            this.Panel.Controls.Add(this.ComboBoxVerkaufsgebietBis);
            this.Panel.Controls.Add(this.LabelVerkaufsgebietBis);
            this.Panel.Controls.Add(this.ComboBoxVerkaufsgebietVon);
            this.Panel.Controls.Add(this.LabelVerkaufsgebietVon);
            this.Panel.Controls.Add(this.ComboBoxKundengruppeBis);
            this.Panel.Controls.Add(this.LabelKundengruppeBis);
            this.Panel.Controls.Add(this.ComboBoxKundengruppeVon);
            this.Panel.Controls.Add(this.LabelKundengruppeVon);
            this.Panel.Controls.Add(this.ComboBoxBrancheBis);
            this.Panel.Controls.Add(this.ComboBoxBrancheVon);
            this.Panel.Controls.Add(this.LabelBrancheBis);
            this.Panel.Controls.Add(this.LabelBrancheVon);
            this.Panel.Controls.Add(this.TextBoxVertreterBis);
            this.Panel.Controls.Add(this.TextBoxVertreterVon);
            this.Panel.Controls.Add(this.LabelVertreterBis);
            this.Panel.Controls.Add(this.LabelVertreterVon);
            this.Panel.Controls.Add(this.TextBoxKundennummerBis);
            this.Panel.Controls.Add(this.TextBoxKundennummerVon);
            this.Panel.Controls.Add(this.LabelKundennummerBis);
            this.Panel.Controls.Add(this.LabelKundennummerVON);
            this.Panel.Controls.Add(this.ComboBoxWarengruppeBis);
            this.Panel.Controls.Add(this.ComboBoxWarengruppeVon);
            this.Panel.Controls.Add(this.LabelWarengruppeBis);
            this.Panel.Controls.Add(this.LabelWarengruppeVon);
            this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel.Location = new System.Drawing.Point(0, 0);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(728, 415);
            this.Panel.TabIndex = 0;
            // 
            // LabelAktuelleAuftraege
            // 
            this.LabelAktuelleAuftraege.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelAktuelleAuftraege.Location = new System.Drawing.Point(8, 305);
            this.LabelAktuelleAuftraege.Name = "LabelAktuelleAuftraege";
            this.LabelAktuelleAuftraege.Size = new System.Drawing.Size(184, 21);
            this.LabelAktuelleAuftraege.TabIndex = 255;
            this.LabelAktuelleAuftraege.Text = "inkl. aktuelle Auftragsdatei";
            // 
            // JaNeinAktuelleAuftraege
            // 
            this.JaNeinAktuelleAuftraege.Auswahl1 = "&Ja";
            this.JaNeinAktuelleAuftraege.Auswahl2 = "&Nein";
            this.JaNeinAktuelleAuftraege.Location = new System.Drawing.Point(200, 305);
            this.JaNeinAktuelleAuftraege.Name = "JaNeinAktuelleAuftraege";
            this.JaNeinAktuelleAuftraege.Size = new System.Drawing.Size(120, 21);
            this.JaNeinAktuelleAuftraege.TabIndex = 254;
            this.JaNeinAktuelleAuftraege.Value = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.RadioButtonRechnungsempfänger);
            this.groupBox2.Controls.Add(this.RadioButtonWarenempfänger);
            this.groupBox2.Location = new System.Drawing.Point(191, 332);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(231, 76);
            this.groupBox2.TabIndex = 253;
            this.groupBox2.TabStop = false;
            // 
            // RadioButtonRechnungsempfänger
            // 
            this.RadioButtonRechnungsempfänger.Location = new System.Drawing.Point(9, 16);
            this.RadioButtonRechnungsempfänger.Name = "RadioButtonRechnungsempfänger";
            this.RadioButtonRechnungsempfänger.Size = new System.Drawing.Size(200, 21);
            this.RadioButtonRechnungsempfänger.TabIndex = 20;
            this.RadioButtonRechnungsempfänger.Text = "nach Rechnungsempfänger";
            // 
            // RadioButtonWarenempfänger
            // 
            this.RadioButtonWarenempfänger.Location = new System.Drawing.Point(9, 43);
            this.RadioButtonWarenempfänger.Name = "RadioButtonWarenempfänger";
            this.RadioButtonWarenempfänger.Size = new System.Drawing.Size(200, 21);
            this.RadioButtonWarenempfänger.TabIndex = 21;
            this.RadioButtonWarenempfänger.Text = "nach Warenempfänger";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.label1.Location = new System.Drawing.Point(8, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(184, 20);
            this.label1.TabIndex = 247;
            this.label1.Text = "Artikelnummer Liste (durch , getrennt)";
            // 
            // TextBoxArtikelnummerListe
            // 
            this.TextBoxArtikelnummerListe.Location = new System.Drawing.Point(200, 32);
            this.TextBoxArtikelnummerListe.Multiline = true;
            this.TextBoxArtikelnummerListe.Name = "TextBoxArtikelnummerListe";
            this.TextBoxArtikelnummerListe.Size = new System.Drawing.Size(344, 46);
            this.TextBoxArtikelnummerListe.TabIndex = 246;
            this.TextBoxArtikelnummerListe.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxArtikelnummerListe_KeyPress);
            // 
            // LabelPLZVon
            // 
            this.LabelPLZVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelPLZVon.Location = new System.Drawing.Point(8, 226);
            this.LabelPLZVon.Name = "LabelPLZVon";
            this.LabelPLZVon.Size = new System.Drawing.Size(184, 21);
            this.LabelPLZVon.TabIndex = 245;
            this.LabelPLZVon.Text = "Postleitzahl von";
            // 
            // LabelPLZBis
            // 
            this.LabelPLZBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelPLZBis.Location = new System.Drawing.Point(392, 226);
            this.LabelPLZBis.Name = "LabelPLZBis";
            this.LabelPLZBis.Size = new System.Drawing.Size(48, 21);
            this.LabelPLZBis.TabIndex = 244;
            this.LabelPLZBis.Text = "bis";
            // 
            // TextBoxPLZBis
            // 
            this.TextBoxPLZBis.DefaultValue = null;
            this.TextBoxPLZBis.KontaktView = null;
            this.TextBoxPLZBis.Location = new System.Drawing.Point(440, 226);
            this.TextBoxPLZBis.MaxLength = 8;
            this.TextBoxPLZBis.Name = "TextBoxPLZBis";
            this.TextBoxPLZBis.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.sortcolumns_plz;
            this.TextBoxPLZBis.Size = new System.Drawing.Size(100, 20);
            this.TextBoxPLZBis.TabIndex = 243;
            this.TextBoxPLZBis.Text = "zzzzzzzzzzzzzzzzzzzz";
            this.TextBoxPLZBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxPLZVon
            // 
            this.TextBoxPLZVon.DefaultValue = null;
            this.TextBoxPLZVon.KontaktView = null;
            this.TextBoxPLZVon.Location = new System.Drawing.Point(200, 226);
            this.TextBoxPLZVon.MaxLength = 8;
            this.TextBoxPLZVon.Name = "TextBoxPLZVon";
            this.TextBoxPLZVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.sortcolumns_plz;
            this.TextBoxPLZVon.Size = new System.Drawing.Size(100, 20);
            this.TextBoxPLZVon.TabIndex = 242;
            this.TextBoxPLZVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxArtikelnummerVon
            // 
            this.TextBoxArtikelnummerVon.ArtikelItemView = null;
            this.TextBoxArtikelnummerVon.DefaultValue = null;
            this.TextBoxArtikelnummerVon.Location = new System.Drawing.Point(200, 8);
            this.TextBoxArtikelnummerVon.MaxLength = 9;
            this.TextBoxArtikelnummerVon.Name = "TextBoxArtikelnummerVon";
            this.TextBoxArtikelnummerVon.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.ArtikelnummerNumber;
            this.TextBoxArtikelnummerVon.Size = new System.Drawing.Size(104, 20);
            this.TextBoxArtikelnummerVon.TabIndex = 1;
            this.TextBoxArtikelnummerVon.Text = "0";
            this.TextBoxArtikelnummerVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxArtikelnummerBis
            // 
            this.TextBoxArtikelnummerBis.ArtikelItemView = null;
            this.TextBoxArtikelnummerBis.DefaultValue = null;
            this.TextBoxArtikelnummerBis.Location = new System.Drawing.Point(440, 8);
            this.TextBoxArtikelnummerBis.MaxLength = 9;
            this.TextBoxArtikelnummerBis.Name = "TextBoxArtikelnummerBis";
            this.TextBoxArtikelnummerBis.SearchColumn = DAL.Artikel.ArtikelViewListSortColumns.ArtikelnummerNumber;
            this.TextBoxArtikelnummerBis.Size = new System.Drawing.Size(104, 20);
            this.TextBoxArtikelnummerBis.TabIndex = 2;
            this.TextBoxArtikelnummerBis.Text = "999999999";
            this.TextBoxArtikelnummerBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelArtikelnummerBis
            // 
            this.LabelArtikelnummerBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelArtikelnummerBis.Location = new System.Drawing.Point(392, 8);
            this.LabelArtikelnummerBis.Name = "LabelArtikelnummerBis";
            this.LabelArtikelnummerBis.Size = new System.Drawing.Size(48, 20);
            this.LabelArtikelnummerBis.TabIndex = 241;
            this.LabelArtikelnummerBis.Text = "bis";
            // 
            // LabelArtikelnummerVon
            // 
            this.LabelArtikelnummerVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelArtikelnummerVon.Location = new System.Drawing.Point(8, 8);
            this.LabelArtikelnummerVon.Name = "LabelArtikelnummerVon";
            this.LabelArtikelnummerVon.Size = new System.Drawing.Size(184, 20);
            this.LabelArtikelnummerVon.TabIndex = 240;
            this.LabelArtikelnummerVon.Text = "Artikelnummer von";
            // 
            // ComboBoxSortierung
            // 
            this.ComboBoxSortierung.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxSortierung.Items.AddRange(new object[] {
            "Artikelnummer",
            "Kunde",
            "Vertreter",
            "Branche",
            "Kundengruppe",
            "Verkaufsgebiet",
            "Postleitzahl"});
            this.ComboBoxSortierung.Location = new System.Drawing.Point(200, 274);
            this.ComboBoxSortierung.Name = "ComboBoxSortierung";
            this.ComboBoxSortierung.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxSortierung.TabIndex = 17;
            // 
            // LabelSortierung
            // 
            this.LabelSortierung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelSortierung.Location = new System.Drawing.Point(8, 274);
            this.LabelSortierung.Name = "LabelSortierung";
            this.LabelSortierung.Size = new System.Drawing.Size(184, 21);
            this.LabelSortierung.TabIndex = 236;
            this.LabelSortierung.Text = "Sortierung";
            // 
            // DateTimePickerZeitraumBis
            // 
            this.DateTimePickerZeitraumBis.CustomFormat = "dd.MMMM.yyyy";
            this.DateTimePickerZeitraumBis.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DateTimePickerZeitraumBis.Location = new System.Drawing.Point(440, 250);
            this.DateTimePickerZeitraumBis.Name = "DateTimePickerZeitraumBis";
            this.DateTimePickerZeitraumBis.Size = new System.Drawing.Size(184, 20);
            this.DateTimePickerZeitraumBis.TabIndex = 16;
            this.DateTimePickerZeitraumBis.Value = new System.DateTime(2016, 12, 31, 0, 0, 0, 0);
            // 
            // DateTimePickerZeitraumVon
            // 
            this.DateTimePickerZeitraumVon.CustomFormat = "dd.MMMM.yyyy";
            this.DateTimePickerZeitraumVon.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DateTimePickerZeitraumVon.Location = new System.Drawing.Point(200, 250);
            this.DateTimePickerZeitraumVon.Name = "DateTimePickerZeitraumVon";
            this.DateTimePickerZeitraumVon.Size = new System.Drawing.Size(184, 20);
            this.DateTimePickerZeitraumVon.TabIndex = 15;
            this.DateTimePickerZeitraumVon.Value = new System.DateTime(2016, 1, 1, 0, 0, 0, 0);
            // 
            // LabelZeitraumBis
            // 
            this.LabelZeitraumBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelZeitraumBis.Location = new System.Drawing.Point(392, 250);
            this.LabelZeitraumBis.Name = "LabelZeitraumBis";
            this.LabelZeitraumBis.Size = new System.Drawing.Size(48, 20);
            this.LabelZeitraumBis.TabIndex = 227;
            this.LabelZeitraumBis.Text = "bis";
            // 
            // LabelZeitraumVon
            // 
            this.LabelZeitraumVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelZeitraumVon.Location = new System.Drawing.Point(8, 250);
            this.LabelZeitraumVon.Name = "LabelZeitraumVon";
            this.LabelZeitraumVon.Size = new System.Drawing.Size(184, 20);
            this.LabelZeitraumVon.TabIndex = 226;
            this.LabelZeitraumVon.Text = "Zeitraum von";
            // 
            // ComboBoxVerkaufsgebietBis
            // 
            this.ComboBoxVerkaufsgebietBis.DefaultValue = null;
            this.ComboBoxVerkaufsgebietBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxVerkaufsgebietBis.Konstanten = null;
            this.ComboBoxVerkaufsgebietBis.Location = new System.Drawing.Point(440, 202);
            this.ComboBoxVerkaufsgebietBis.Name = "ComboBoxVerkaufsgebietBis";
            this.ComboBoxVerkaufsgebietBis.SelectedKonstante = null;
            this.ComboBoxVerkaufsgebietBis.SelectedKonstanteNummer = -1;
            this.ComboBoxVerkaufsgebietBis.SelectedKonstanteWert = "";
            this.ComboBoxVerkaufsgebietBis.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxVerkaufsgebietBis.TabIndex = 14;
            // 
            // LabelVerkaufsgebietBis
            // 
            this.LabelVerkaufsgebietBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelVerkaufsgebietBis.Location = new System.Drawing.Point(392, 202);
            this.LabelVerkaufsgebietBis.Name = "LabelVerkaufsgebietBis";
            this.LabelVerkaufsgebietBis.Size = new System.Drawing.Size(48, 21);
            this.LabelVerkaufsgebietBis.TabIndex = 223;
            this.LabelVerkaufsgebietBis.Text = "bis";
            // 
            // ComboBoxVerkaufsgebietVon
            // 
            this.ComboBoxVerkaufsgebietVon.DefaultValue = null;
            this.ComboBoxVerkaufsgebietVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxVerkaufsgebietVon.Konstanten = null;
            this.ComboBoxVerkaufsgebietVon.Location = new System.Drawing.Point(200, 202);
            this.ComboBoxVerkaufsgebietVon.Name = "ComboBoxVerkaufsgebietVon";
            this.ComboBoxVerkaufsgebietVon.SelectedKonstante = null;
            this.ComboBoxVerkaufsgebietVon.SelectedKonstanteNummer = -1;
            this.ComboBoxVerkaufsgebietVon.SelectedKonstanteWert = "";
            this.ComboBoxVerkaufsgebietVon.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxVerkaufsgebietVon.TabIndex = 13;
            // 
            // LabelVerkaufsgebietVon
            // 
            this.LabelVerkaufsgebietVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelVerkaufsgebietVon.Location = new System.Drawing.Point(8, 202);
            this.LabelVerkaufsgebietVon.Name = "LabelVerkaufsgebietVon";
            this.LabelVerkaufsgebietVon.Size = new System.Drawing.Size(184, 21);
            this.LabelVerkaufsgebietVon.TabIndex = 221;
            this.LabelVerkaufsgebietVon.Text = "Verkaufsgebiet von";
            // 
            // ComboBoxKundengruppeBis
            // 
            this.ComboBoxKundengruppeBis.DefaultValue = null;
            this.ComboBoxKundengruppeBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxKundengruppeBis.Konstanten = null;
            this.ComboBoxKundengruppeBis.Location = new System.Drawing.Point(440, 178);
            this.ComboBoxKundengruppeBis.Name = "ComboBoxKundengruppeBis";
            this.ComboBoxKundengruppeBis.SelectedKonstante = null;
            this.ComboBoxKundengruppeBis.SelectedKonstanteNummer = -1;
            this.ComboBoxKundengruppeBis.SelectedKonstanteWert = "";
            this.ComboBoxKundengruppeBis.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxKundengruppeBis.TabIndex = 12;
            // 
            // LabelKundengruppeBis
            // 
            this.LabelKundengruppeBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelKundengruppeBis.Location = new System.Drawing.Point(392, 178);
            this.LabelKundengruppeBis.Name = "LabelKundengruppeBis";
            this.LabelKundengruppeBis.Size = new System.Drawing.Size(48, 21);
            this.LabelKundengruppeBis.TabIndex = 219;
            this.LabelKundengruppeBis.Text = "bis";
            // 
            // ComboBoxKundengruppeVon
            // 
            this.ComboBoxKundengruppeVon.DefaultValue = null;
            this.ComboBoxKundengruppeVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxKundengruppeVon.Konstanten = null;
            this.ComboBoxKundengruppeVon.Location = new System.Drawing.Point(200, 178);
            this.ComboBoxKundengruppeVon.Name = "ComboBoxKundengruppeVon";
            this.ComboBoxKundengruppeVon.SelectedKonstante = null;
            this.ComboBoxKundengruppeVon.SelectedKonstanteNummer = -1;
            this.ComboBoxKundengruppeVon.SelectedKonstanteWert = "";
            this.ComboBoxKundengruppeVon.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxKundengruppeVon.TabIndex = 11;
            // 
            // LabelKundengruppeVon
            // 
            this.LabelKundengruppeVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelKundengruppeVon.Location = new System.Drawing.Point(8, 178);
            this.LabelKundengruppeVon.Name = "LabelKundengruppeVon";
            this.LabelKundengruppeVon.Size = new System.Drawing.Size(184, 21);
            this.LabelKundengruppeVon.TabIndex = 217;
            this.LabelKundengruppeVon.Text = "Kundengruppe von";
            // 
            // ComboBoxBrancheBis
            // 
            this.ComboBoxBrancheBis.DefaultValue = null;
            this.ComboBoxBrancheBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxBrancheBis.Konstanten = null;
            this.ComboBoxBrancheBis.Location = new System.Drawing.Point(440, 154);
            this.ComboBoxBrancheBis.Name = "ComboBoxBrancheBis";
            this.ComboBoxBrancheBis.SelectedKonstante = null;
            this.ComboBoxBrancheBis.SelectedKonstanteNummer = -1;
            this.ComboBoxBrancheBis.SelectedKonstanteWert = "";
            this.ComboBoxBrancheBis.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxBrancheBis.TabIndex = 10;
            // 
            // ComboBoxBrancheVon
            // 
            this.ComboBoxBrancheVon.DefaultValue = null;
            this.ComboBoxBrancheVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxBrancheVon.Konstanten = null;
            this.ComboBoxBrancheVon.Location = new System.Drawing.Point(200, 154);
            this.ComboBoxBrancheVon.Name = "ComboBoxBrancheVon";
            this.ComboBoxBrancheVon.SelectedKonstante = null;
            this.ComboBoxBrancheVon.SelectedKonstanteNummer = -1;
            this.ComboBoxBrancheVon.SelectedKonstanteWert = "";
            this.ComboBoxBrancheVon.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxBrancheVon.TabIndex = 9;
            // 
            // LabelBrancheBis
            // 
            this.LabelBrancheBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelBrancheBis.Location = new System.Drawing.Point(392, 154);
            this.LabelBrancheBis.Name = "LabelBrancheBis";
            this.LabelBrancheBis.Size = new System.Drawing.Size(48, 21);
            this.LabelBrancheBis.TabIndex = 215;
            this.LabelBrancheBis.Text = "bis";
            // 
            // LabelBrancheVon
            // 
            this.LabelBrancheVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelBrancheVon.Location = new System.Drawing.Point(8, 154);
            this.LabelBrancheVon.Name = "LabelBrancheVon";
            this.LabelBrancheVon.Size = new System.Drawing.Size(184, 21);
            this.LabelBrancheVon.TabIndex = 214;
            this.LabelBrancheVon.Text = "Branche von";
            // 
            // TextBoxVertreterBis
            // 
            this.TextBoxVertreterBis.DefaultValue = null;
            this.TextBoxVertreterBis.KontaktView = null;
            this.TextBoxVertreterBis.Location = new System.Drawing.Point(440, 130);
            this.TextBoxVertreterBis.MaxLength = 6;
            this.TextBoxVertreterBis.Name = "TextBoxVertreterBis";
            this.TextBoxVertreterBis.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.sortcolumns_kontaktnummer;
            this.TextBoxVertreterBis.Size = new System.Drawing.Size(100, 20);
            this.TextBoxVertreterBis.TabIndex = 8;
            this.TextBoxVertreterBis.Text = "999999";
            this.TextBoxVertreterBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxVertreterVon
            // 
            this.TextBoxVertreterVon.DefaultValue = null;
            this.TextBoxVertreterVon.KontaktView = null;
            this.TextBoxVertreterVon.Location = new System.Drawing.Point(200, 130);
            this.TextBoxVertreterVon.MaxLength = 6;
            this.TextBoxVertreterVon.Name = "TextBoxVertreterVon";
            this.TextBoxVertreterVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.sortcolumns_kontaktnummer;
            this.TextBoxVertreterVon.Size = new System.Drawing.Size(100, 20);
            this.TextBoxVertreterVon.TabIndex = 7;
            this.TextBoxVertreterVon.Text = "0";
            this.TextBoxVertreterVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelVertreterBis
            // 
            this.LabelVertreterBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelVertreterBis.Location = new System.Drawing.Point(392, 130);
            this.LabelVertreterBis.Name = "LabelVertreterBis";
            this.LabelVertreterBis.Size = new System.Drawing.Size(48, 20);
            this.LabelVertreterBis.TabIndex = 210;
            this.LabelVertreterBis.Text = "bis";
            // 
            // LabelVertreterVon
            // 
            this.LabelVertreterVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelVertreterVon.Location = new System.Drawing.Point(8, 130);
            this.LabelVertreterVon.Name = "LabelVertreterVon";
            this.LabelVertreterVon.Size = new System.Drawing.Size(184, 20);
            this.LabelVertreterVon.TabIndex = 209;
            this.LabelVertreterVon.Text = "Vertreter von";
            // 
            // TextBoxKundennummerBis
            // 
            this.TextBoxKundennummerBis.DefaultValue = null;
            this.TextBoxKundennummerBis.KontaktView = null;
            this.TextBoxKundennummerBis.Location = new System.Drawing.Point(440, 106);
            this.TextBoxKundennummerBis.MaxLength = 6;
            this.TextBoxKundennummerBis.Name = "TextBoxKundennummerBis";
            this.TextBoxKundennummerBis.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.sortcolumns_kontaktnummer;
            this.TextBoxKundennummerBis.Size = new System.Drawing.Size(100, 20);
            this.TextBoxKundennummerBis.TabIndex = 6;
            this.TextBoxKundennummerBis.Text = "999999";
            this.TextBoxKundennummerBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TextBoxKundennummerVon
            // 
            this.TextBoxKundennummerVon.DefaultValue = null;
            this.TextBoxKundennummerVon.KontaktView = null;
            this.TextBoxKundennummerVon.Location = new System.Drawing.Point(200, 106);
            this.TextBoxKundennummerVon.MaxLength = 6;
            this.TextBoxKundennummerVon.Name = "TextBoxKundennummerVon";
            this.TextBoxKundennummerVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.sortcolumns_kontaktnummer;
            this.TextBoxKundennummerVon.Size = new System.Drawing.Size(100, 20);
            this.TextBoxKundennummerVon.TabIndex = 5;
            this.TextBoxKundennummerVon.Text = "0";
            this.TextBoxKundennummerVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // LabelKundennummerBis
            // 
            this.LabelKundennummerBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelKundennummerBis.Location = new System.Drawing.Point(392, 106);
            this.LabelKundennummerBis.Name = "LabelKundennummerBis";
            this.LabelKundennummerBis.Size = new System.Drawing.Size(48, 20);
            this.LabelKundennummerBis.TabIndex = 208;
            this.LabelKundennummerBis.Text = "bis";
            // 
            // LabelKundennummerVON
            // 
            this.LabelKundennummerVON.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelKundennummerVON.Location = new System.Drawing.Point(8, 106);
            this.LabelKundennummerVON.Name = "LabelKundennummerVON";
            this.LabelKundennummerVON.Size = new System.Drawing.Size(184, 20);
            this.LabelKundennummerVON.TabIndex = 207;
            this.LabelKundennummerVON.Text = "Kundennummer von";
            // 
            // ComboBoxWarengruppeBis
            // 
            this.ComboBoxWarengruppeBis.DefaultValue = null;
            this.ComboBoxWarengruppeBis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxWarengruppeBis.Konstanten = null;
            this.ComboBoxWarengruppeBis.Location = new System.Drawing.Point(440, 82);
            this.ComboBoxWarengruppeBis.Name = "ComboBoxWarengruppeBis";
            this.ComboBoxWarengruppeBis.SelectedKonstante = null;
            this.ComboBoxWarengruppeBis.SelectedKonstanteNummer = -1;
            this.ComboBoxWarengruppeBis.SelectedKonstanteWert = "";
            this.ComboBoxWarengruppeBis.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxWarengruppeBis.TabIndex = 4;
            // 
            // ComboBoxWarengruppeVon
            // 
            this.ComboBoxWarengruppeVon.DefaultValue = null;
            this.ComboBoxWarengruppeVon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxWarengruppeVon.Konstanten = null;
            this.ComboBoxWarengruppeVon.Location = new System.Drawing.Point(200, 82);
            this.ComboBoxWarengruppeVon.Name = "ComboBoxWarengruppeVon";
            this.ComboBoxWarengruppeVon.SelectedKonstante = null;
            this.ComboBoxWarengruppeVon.SelectedKonstanteNummer = -1;
            this.ComboBoxWarengruppeVon.SelectedKonstanteWert = "";
            this.ComboBoxWarengruppeVon.Size = new System.Drawing.Size(184, 21);
            this.ComboBoxWarengruppeVon.TabIndex = 3;
            // 
            // LabelWarengruppeBis
            // 
            this.LabelWarengruppeBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelWarengruppeBis.Location = new System.Drawing.Point(392, 82);
            this.LabelWarengruppeBis.Name = "LabelWarengruppeBis";
            this.LabelWarengruppeBis.Size = new System.Drawing.Size(48, 21);
            this.LabelWarengruppeBis.TabIndex = 215;
            this.LabelWarengruppeBis.Text = "bis";
            // 
            // LabelWarengruppeVon
            // 
            this.LabelWarengruppeVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.LabelWarengruppeVon.Location = new System.Drawing.Point(8, 82);
            this.LabelWarengruppeVon.Name = "LabelWarengruppeVon";
            this.LabelWarengruppeVon.Size = new System.Drawing.Size(184, 21);
            this.LabelWarengruppeVon.TabIndex = 214;
            this.LabelWarengruppeVon.Text = "Warengruppe von";
            // 
            // CocaColaStatistik
            // 
            this.Controls.Add(this.Panel);
            this.HeaderText = "Artikelstatistik";
            this.Name = "CocaColaStatistik";
            this.Size = new System.Drawing.Size(728, 413);
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion
				
		/// <summary>
		/// Shows an information box instead of a file dialog when the statistic has null or empty
		/// Data. Otherwise it writes one header line and one line per row.
		/// </summary>
		public void Save(Object sender, EventArgs e)
        {
            CocaColaStatistikRestrictions cocacolaStatistikRestrictions = this.PrepareRestrictions();
            CocaCola cocaCola = new CocaCola(this._FirmenDaten, cocacolaStatistikRestrictions);

            if (cocaCola != null && cocaCola.Data != null && cocaCola.Data.Count != 0)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "CSV (Trennzeichen-getrennt) (*.csv)|*.csv";
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.RestoreDirectory = true;

                // Month and year come only from the start date and are written into every row, so
                // a period spanning months is labelled with its first month.
                string month = cocacolaStatistikRestrictions.DatumVon.Month.ToString();
                string year = cocacolaStatistikRestrictions.DatumVon.Year.ToString();


                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    System.IO.Stream exportArtikelstatistikCSV;
                    if ((exportArtikelstatistikCSV = saveFileDialog.OpenFile()) != null)
                    {
                        // Encoding.Default writes with the system's ANSI code page rather than
                        // UTF-8.
                        System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(exportArtikelstatistikCSV, System.Text.Encoding.Default);

                        // Write Header
                        streamWriter.WriteLine("Outletnummer;Outletname;PLZ;Ort;Adresse;Channel;Artikel Nummer;Artikelbezeichnung;EAN Code;Absatzvolumen / Kisten;Absatzvolument /lt.;Einheit;Packungsart;Monat;Jahr");

                        // Write Data
                        foreach (CocaColaStatistikData row in cocaCola.Data)
                        {

                            // Fields are not quoted, so every text field has ';' and '"' removed
                            // to keep the column count intact.
                            streamWriter.Write(row.Kundennummer.ToString());
                            streamWriter.Write(";");
                            streamWriter.Write(row.Name.Replace(";", "").Replace("\"", ""));
                            streamWriter.Write(";");
                            streamWriter.Write(row.PLZBezeichnung.Replace(";", "").Replace("\"", ""));
                            streamWriter.Write(";");
                            streamWriter.Write(row.Ort.Replace(";", "").Replace("\"", ""));
                            streamWriter.Write(";");
                            streamWriter.Write(row.Adresse.Replace(";", "").Replace("\"", ""));
                            streamWriter.Write(";");
                            streamWriter.Write(row.Branchebezeichnung.Replace(";", "").Replace("\"", ""));
                            streamWriter.Write(";");
                            streamWriter.Write(row.Artikelnummer.Replace(";", "").Replace("\"", ""));
                            streamWriter.Write(";");
                            streamWriter.Write(row.Artikelbezeichnung.Replace(";", "").Replace("\"", ""));
                            streamWriter.Write(";");
                            streamWriter.Write(row.EAN.Replace(";", "").Replace("\"", ""));
                            streamWriter.Write(";");
                            // Numbers are formatted with the current culture, so decimals may use
                            // a comma.
                            streamWriter.Write(row.laufenderMonatMenge.ToString());
                            streamWriter.Write(";");
                            // The litre column is quantity times LiterMenge; for example, 10
                            // crates with a LiterMenge of 12 writes 120.
                            streamWriter.Write((row.laufenderMonatMenge * row.LiterMenge).ToString());
                            streamWriter.Write(";");
                            streamWriter.Write(row.Einheit.Replace(";", "").Replace("\"", ""));
                            streamWriter.Write(";");
                            streamWriter.Write(row.Packungsart.Replace(";", "").Replace("\"", ""));
                            streamWriter.Write(";");
                            streamWriter.Write(month);
                            streamWriter.Write(";");
                            streamWriter.Write(year);
                            // Ends the row after the year column.
                            streamWriter.WriteLine("");
                        }
                        //Flush, Close and Release Stream that is written
                        streamWriter.Flush();
                        // Closing the writer also closes the stream returned by OpenFile.
                        streamWriter.Close();
                    }
                }

            }
            else
            {

                // Reached when the statistic object or its Data is null or has no rows.
                MessageBox.Show("Es konnten keine Daten gefunden werden", "Export", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }



        }
		
		/// <summary>
		/// Reads every filter control and also writes back to some of them: empty number boxes get
		/// their defaults, and the article list is replaced by its normalised form.
		/// </summary>
		public CocaColaStatistikRestrictions PrepareRestrictions()
		{
			CocaColaStatistikRestrictions restrictions = new CocaColaStatistikRestrictions();

			try
			{
				// Takes the ID of the second Statistik constant. Any exception here, such as a
				// missing entry, falls back to Guid.Empty.
				restrictions.Statistik = ((FirmenStammdaten)_FirmenDaten).Konstanten.Statistik[1].ID;
			}
			catch
			{
				restrictions.Statistik = Guid.Empty;
			}

			// Refills empty boxes with the full-range defaults before the Int32.Parse calls below
			// read them.
			if(TextBoxKundennummerVon.Text == "") TextBoxKundennummerVon.Text = "0";
			if(TextBoxKundennummerBis.Text == "") TextBoxKundennummerBis.Text = "999999";
			if(TextBoxVertreterVon.Text == "") TextBoxVertreterVon.Text = "0";
			if(TextBoxVertreterBis.Text == "") TextBoxVertreterBis.Text = "999999";

			// Both bounds go through ArtikelnummerConverter.ToDBValue, the same conversion applied
			// to each list entry below.
			restrictions.ArtikelVon = DAL.Artikel.ArtikelnummerConverter.ToDBValue(TextBoxArtikelnummerVon.Text);
			restrictions.ArtikelBis = DAL.Artikel.ArtikelnummerConverter.ToDBValue(TextBoxArtikelnummerBis.Text);

			restrictions.Artikelnummerliste = TextBoxArtikelnummerListe.Text.Trim();
			string ArtikelnummernListeStr = "";
            string ArtikelnummernListeDBStr = "";

			// Commas, dots and semicolons become spaces, then Split() with no arguments splits on
			// whitespace. Runs of separators yield empty tokens, which the Trim check skips.
			string[] Number = restrictions.Artikelnummerliste.Replace(",", " ").Replace(".", " ").Replace(";", " ").Split();

			foreach (string s in Number)
			{
				if (s.Trim() != "")
				{
					try
					{
						// Only tokens that parse as positive integers are kept; zero, negatives
						// and non-numbers are silently dropped by the empty catch. For example,
						// "12, abc;0 7" keeps 12 and 7, giving ", 12, 7" and ",'<12>','<7>'" in DB
						// form.
						if (int.Parse(s.Trim()) > 0)
						{
							ArtikelnummernListeStr = ArtikelnummernListeStr + ", " + s.Trim();
							ArtikelnummernListeDBStr = ArtikelnummernListeDBStr + ",'" + DAL.Artikel.ArtikelnummerConverter.ToDBValue(s.Trim()) + "'";
						}
					}
					catch
					{
					}
				}
			}

			// Strips the leading ", " or "," separator, turning ", 12, 7" into "12, 7".
			if (ArtikelnummernListeStr.Length > 0)
			{
				restrictions.Artikelnummerliste = ArtikelnummernListeStr.Substring(2);
				restrictions.ArtikelnummerlisteDB = ArtikelnummernListeDBStr.Substring(1);
			}
			else
			{
				restrictions.Artikelnummerliste = "";
				restrictions.ArtikelnummerlisteDB = "";
			}

			// Shows the user which numbers were actually used.
			TextBoxArtikelnummerListe.Text = restrictions.Artikelnummerliste;
			TextBoxArtikelnummerListe.Refresh();
			
			// Each combo box needs a selected constant here; InitViewLists sets one for all of
			// them.
			restrictions.WarengruppeVon = ComboBoxWarengruppeVon.SelectedKonstante.Nummer;			
			restrictions.WarengruppeBis = ComboBoxWarengruppeBis.SelectedKonstante.Nummer;			
			
			restrictions.KundeVon = Int32.Parse(this.TextBoxKundennummerVon.Text);
			restrictions.KundeBis = Int32.Parse(this.TextBoxKundennummerBis.Text);

			restrictions.VertreterVon = Int32.Parse(this.TextBoxVertreterVon.Text);
			restrictions.VertreterBis = Int32.Parse(this.TextBoxVertreterBis.Text);

			restrictions.BrancheVon= ComboBoxBrancheVon.SelectedKonstante.Nummer;			
			restrictions.BrancheBis= ComboBoxBrancheBis.SelectedKonstante.Nummer;

			restrictions.KundengruppeVon = ComboBoxKundengruppeVon.SelectedKonstante.Nummer;			
			restrictions.KundengruppeBis = ComboBoxKundengruppeBis.SelectedKonstante.Nummer;

			restrictions.VerkaufsgebietVon = ComboBoxVerkaufsgebietVon.SelectedKonstante.Nummer;			
			restrictions.VerkaufsgebietBis = ComboBoxVerkaufsgebietBis.SelectedKonstante.Nummer;

			restrictions.PLZVon = TextBoxPLZVon.Text;			
			restrictions.PLZBis = TextBoxPLZBis.Text;			

			restrictions.DatumVon = DateTimePickerZeitraumVon.Value;			
			restrictions.DatumBis = DateTimePickerZeitraumBis.Value;
			// The start becomes 00:00:00 and the end 23:59:59, so the whole last day falls inside
			// the period.
			restrictions.DatumVon = new System.DateTime(restrictions.DatumVon.Year, restrictions.DatumVon.Month, restrictions.DatumVon.Day, 0, 0, 0);
			restrictions.DatumBis = new System.DateTime(restrictions.DatumBis.Year, restrictions.DatumBis.Month, restrictions.DatumBis.Day, 23, 59, 59);

			// The selected item's text is passed as the sort criterion, for example "Kunde" by
			// default.
			if (ComboBoxSortierung.SelectedItem.ToString() == "") restrictions.Sortierkriterium = "Artikelnummer";
			else restrictions.Sortierkriterium = ComboBoxSortierung.SelectedItem.ToString();

			// The result is true unless the invoice recipient option is checked.
			restrictions.WarenEmpfaenger = !RadioButtonRechnungsempfänger.Checked;

			restrictions.InklAktuelleAuftraege = JaNeinAktuelleAuftraege.Value;

			return restrictions;
		}
		
		/// <summary>
		/// Lets through digits, space, comma and backspace (8) and suppresses every other key.
		/// Pasted text skips this handler, which is why PrepareRestrictions also accepts dots and
		/// semicolons.
		/// </summary>
		private void TextBoxArtikelnummerListe_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (!(char.IsNumber(e.KeyChar)) && e.KeyChar != ' ' && e.KeyChar != ',' && e.KeyChar != 8)
			{
				e.Handled = true;
			}			
		}

    }
}
