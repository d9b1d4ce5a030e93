/*
 * Provides a form control that copies a header record of one kind and customer to a target
 * customer and kind. Five source radio buttons set Quelle, and InitViewLists then rebuilds the
 * customer lists and the list of headers that TextBoxKopfzeile searches, filtered by the selected
 * source customer. Picking a header moves the source customer to that header's customer. Changing
 * the source customer clears the header and rebuilds the lists. Copy, on the Alt+F2 menu entry,
 * calls Kopfzeile.Copy and shows the new number.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Teslab.AutoScalePanel;

using DAL.Kontakt;
using DAL.Kontakt.Forms;
using DAL.Kopfzeile;
using DAL.Firmendaten;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Stammdaten;

namespace DAL.Auftrag.Forms
{
	public class KopfzeileKopierenControl : ControlBaseFirmenDaten
	{
		protected AutoScalePanel Panel;
		
		protected Label LabelKundennummer1;
		protected Label LabelLabelKundennummer;
		protected TextBoxKontakt TextBoxKundennummerVon;
		protected TextBoxKontakt TextBoxKundennummerNach;
		protected Label LabelKundeninfoVon;
		protected Label LabelKopfzeilenart;
		protected Label LabelKundeninfoNach;
		private Label LabelKopierenNach;
		protected Label LabelNeueKopfzeilennummer;
		protected Label LabelNeueNummer;
		protected Label LabelMatchcode;
		protected TextBoxKontakt TextBoxMatchcodeVon;
		protected TextBoxKopfzeile TextBoxKopfzeile;
		protected Label LabelMatchcode1;
		protected TextBoxKontakt TextBoxMatchcodeNach;
		protected JoinedKontaktTextBoxes KontaktTextBoxesVon;
		protected JoinedKontaktTextBoxes KontaktTextBoxesNach;
		private Label label1;
		private RadioButton RadioButtonVonAngebot;
		private RadioButton RadioButtonVonAuftraege;
		private RadioButton RadioButtonVonArchivAuftraege;
		private RadioButton RadioButtonVonArchivAngebote;
		private RadioButton RadioButtonNachAuftraege;
		private RadioButton RadioButtonVonMaterialscheine;
		private RadioButton RadioButtonNachMaterialscheine;
		private Panel panel1;
		private RadioButton RadioButtonNachAngebote;

		/// <summary>
		/// KontaktTextBoxesVon stays null here, so InitViewLists returns at once for an instance
		/// built this way.
		/// </summary>
		public KopfzeileKopierenControl() : base(null)
		{
			InitializeComponent();
		}

		public KopfzeileKopierenControl(FirmenDaten fd, Kopfzeilenart kopfzeilenart)
			: base(fd)
		{
			InitializeComponent();

			// The Quelle setter calls InitViewLists, which does nothing yet because the joined
			// boxes are created below. The Ziel setter has no archive cases, so an archive kind
			// leaves the default Angebote target checked.
			Quelle = kopfzeilenart;
			Ziel = kopfzeilenart;

			KontaktTextBoxesVon = new JoinedKontaktTextBoxes(TextBoxKundennummerVon, TextBoxMatchcodeVon, LabelKundeninfoVon);
			KontaktTextBoxesNach = new JoinedKontaktTextBoxes(TextBoxKundennummerNach, TextBoxMatchcodeNach, LabelKundeninfoNach);
			AddMenuItem("Kopieren", new System.EventHandler(Copy), Shortcut.AltF2);

			// The source starts at AlleAdressen and the target at KeineAdresse. Copy refuses to
			// run while the source is KeineAdresse.
			KontaktTextBoxesVon.DefaultValue = KontaktItemView.AlleAdressen;
			KontaktTextBoxesNach.DefaultValue = KontaktItemView.KeineAdresse;

			// Only source-customer changes are handled; a change in the target customer triggers
			// nothing.
			KontaktTextBoxesVon.KontaktChanged += new EventHandler(KontaktTextBoxesVon_KontaktChanged);
		}

		public override void InitViewLists()
		{
			if (DesignMode)
				return;

			// This guard covers the Quelle assignment in the constructor, which runs before the
			// joined boxes exist.
			if (KontaktTextBoxesVon == null)
				return;

			KontaktTextBoxesVon.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KundenViewList;
			KontaktTextBoxesNach.KontaktViewList = ((FirmenStammdaten)_FirmenDaten).KundenViewList;

			KopfzeileViewList kvl = null;

			// Each of the five values the Quelle getter can return has a case here.
			switch (Quelle)
			{
				case Kopfzeilenart.Auftrag:
					kvl = _FirmenDaten.AuftragViewList(KontaktTextBoxesVon.KontaktView, false);
					break;

				case Kopfzeilenart.Angebot:
					kvl = _FirmenDaten.AngebotViewList(KontaktTextBoxesVon.KontaktView, false);
					break;

				case Kopfzeilenart.ArchivAngebot:
					kvl = _FirmenDaten.AngebotViewList(KontaktTextBoxesVon.KontaktView, true);
					break;

				case Kopfzeilenart.ArchivAuftrag:
					kvl = _FirmenDaten.AuftragViewList(KontaktTextBoxesVon.KontaktView, true);
					break;

				case Kopfzeilenart.Materialschein:
					kvl = _FirmenDaten.MaterialViewList(KontaktTextBoxesVon.KontaktView);
					break;
			}

			// After every rebuild the header box is reset to LeereKopfzeile, so a header chosen
			// earlier must be selected again.
			TextBoxKopfzeile.KopfzeileViewList = kvl;
			TextBoxKopfzeile.KopfzeileItemView = KopfzeileItemView.LeereKopfzeile;		
		}
	
		private void InitializeComponent()
		{
			this.TextBoxKundennummerVon = new TextBoxKontakt();
			this.LabelLabelKundennummer = new System.Windows.Forms.Label();
			this.LabelKopfzeilenart = new System.Windows.Forms.Label();
			this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.RadioButtonVonMaterialscheine = new System.Windows.Forms.RadioButton();
			this.RadioButtonVonAngebot = new System.Windows.Forms.RadioButton();
			this.RadioButtonVonAuftraege = new System.Windows.Forms.RadioButton();
			this.RadioButtonVonArchivAuftraege = new System.Windows.Forms.RadioButton();
			this.RadioButtonVonArchivAngebote = new System.Windows.Forms.RadioButton();
			this.LabelKundeninfoVon = new System.Windows.Forms.Label();
			this.TextBoxMatchcodeVon = new TextBoxKontakt();
			this.LabelMatchcode = new System.Windows.Forms.Label();
			this.TextBoxMatchcodeNach = new TextBoxKontakt();
			this.LabelMatchcode1 = new System.Windows.Forms.Label();
			this.LabelNeueNummer = new System.Windows.Forms.Label();
			this.LabelNeueKopfzeilennummer = new System.Windows.Forms.Label();
			this.TextBoxKundennummerNach = new TextBoxKontakt();
			this.LabelKundennummer1 = new System.Windows.Forms.Label();
			this.LabelKopierenNach = new System.Windows.Forms.Label();
			this.LabelKundeninfoNach = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.RadioButtonNachAuftraege = new System.Windows.Forms.RadioButton();
			this.RadioButtonNachAngebote = new System.Windows.Forms.RadioButton();
			this.RadioButtonNachMaterialscheine = new System.Windows.Forms.RadioButton();
			this.TextBoxKopfzeile = new TextBoxKopfzeile();
			this.Panel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// TextBoxKundennummerVon
			// 
			this.TextBoxKundennummerVon.DefaultValue = null;
			this.TextBoxKundennummerVon.KontaktView = null;
			this.TextBoxKundennummerVon.Location = new System.Drawing.Point(200, 72);
			this.TextBoxKundennummerVon.MaxLength = 6;
			this.TextBoxKundennummerVon.Name = "TextBoxKundennummerVon";
			this.TextBoxKundennummerVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Verwaltungsnummer;
			this.TextBoxKundennummerVon.Size = new System.Drawing.Size(152, 20);
			this.TextBoxKundennummerVon.TabIndex = 1;
			this.TextBoxKundennummerVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelLabelKundennummer
			// 
			this.LabelLabelKundennummer.Location = new System.Drawing.Point(8, 72);
			this.LabelLabelKundennummer.Name = "LabelLabelKundennummer";
			this.LabelLabelKundennummer.Size = new System.Drawing.Size(152, 21);
			this.LabelLabelKundennummer.TabIndex = 4;
			this.LabelLabelKundennummer.Text = "Kundennummer";
			// 
			// LabelKopfzeilenart
			// 
			this.LabelKopfzeilenart.Location = new System.Drawing.Point(8, 120);
			this.LabelKopfzeilenart.Name = "LabelKopfzeilenart";
			this.LabelKopfzeilenart.Size = new System.Drawing.Size(152, 21);
			this.LabelKopfzeilenart.TabIndex = 4;
			this.LabelKopfzeilenart.Text = "Auftragsnummer";
			// 
			// Panel
			// 
			this.Panel.Controls.Add(this.panel1);
			this.Panel.Controls.Add(this.LabelKundeninfoVon);
			this.Panel.Controls.Add(this.TextBoxKopfzeile);
			this.Panel.Controls.Add(this.TextBoxKundennummerVon);
			this.Panel.Controls.Add(this.LabelLabelKundennummer);
			this.Panel.Controls.Add(this.LabelKopfzeilenart);
			this.Panel.Controls.Add(this.TextBoxMatchcodeVon);
			this.Panel.Controls.Add(this.LabelMatchcode);
			this.Panel.Controls.Add(this.TextBoxMatchcodeNach);
			this.Panel.Controls.Add(this.LabelMatchcode1);
			this.Panel.Controls.Add(this.LabelNeueNummer);
			this.Panel.Controls.Add(this.LabelNeueKopfzeilennummer);
			this.Panel.Controls.Add(this.TextBoxKundennummerNach);
			this.Panel.Controls.Add(this.LabelKundennummer1);
			this.Panel.Controls.Add(this.LabelKopierenNach);
			this.Panel.Controls.Add(this.LabelKundeninfoNach);
			this.Panel.Controls.Add(this.label1);
			this.Panel.Controls.Add(this.RadioButtonNachAuftraege);
			this.Panel.Controls.Add(this.RadioButtonNachAngebote);
			this.Panel.Controls.Add(this.RadioButtonNachMaterialscheine);
			this.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Panel.Location = new System.Drawing.Point(0, 0);
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(880, 272);
			this.Panel.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.RadioButtonVonMaterialscheine);
			this.panel1.Controls.Add(this.RadioButtonVonAngebot);
			this.panel1.Controls.Add(this.RadioButtonVonAuftraege);
			this.panel1.Controls.Add(this.RadioButtonVonArchivAuftraege);
			this.panel1.Controls.Add(this.RadioButtonVonArchivAngebote);
			this.panel1.Location = new System.Drawing.Point(192, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(400, 56);
			this.panel1.TabIndex = 19;
			// 
			// RadioButtonVonMaterialscheine
			// 
			this.RadioButtonVonMaterialscheine.Location = new System.Drawing.Point(264, 8);
			this.RadioButtonVonMaterialscheine.Name = "RadioButtonVonMaterialscheine";
			this.RadioButtonVonMaterialscheine.Size = new System.Drawing.Size(128, 24);
			this.RadioButtonVonMaterialscheine.TabIndex = 24;
			this.RadioButtonVonMaterialscheine.Text = "Materialscheine";
			this.RadioButtonVonMaterialscheine.Click += new System.EventHandler(RadioButtonVon_Click);
			// 
			// RadioButtonVonAngebot
			// 
			this.RadioButtonVonAngebot.Location = new System.Drawing.Point(8, 8);
			this.RadioButtonVonAngebot.Name = "RadioButtonVonAngebot";
			this.RadioButtonVonAngebot.Size = new System.Drawing.Size(104, 24);
			this.RadioButtonVonAngebot.TabIndex = 20;
			this.RadioButtonVonAngebot.Text = "Angebote";
			this.RadioButtonVonAngebot.Click += new System.EventHandler(RadioButtonVon_Click);
			// 
			// RadioButtonVonAuftraege
			// 
			this.RadioButtonVonAuftraege.Location = new System.Drawing.Point(8, 32);
			this.RadioButtonVonAuftraege.Name = "RadioButtonVonAuftraege";
			this.RadioButtonVonAuftraege.Size = new System.Drawing.Size(104, 24);
			this.RadioButtonVonAuftraege.TabIndex = 21;
			this.RadioButtonVonAuftraege.Text = "Aufträge";
			this.RadioButtonVonAuftraege.Click += new System.EventHandler(RadioButtonVon_Click);
			// 
			// RadioButtonVonArchivAuftraege
			// 
			this.RadioButtonVonArchivAuftraege.Location = new System.Drawing.Point(120, 32);
			this.RadioButtonVonArchivAuftraege.Name = "RadioButtonVonArchivAuftraege";
			this.RadioButtonVonArchivAuftraege.Size = new System.Drawing.Size(128, 24);
			this.RadioButtonVonArchivAuftraege.TabIndex = 23;
			this.RadioButtonVonArchivAuftraege.Text = "Archiv Aufträge";
			this.RadioButtonVonArchivAuftraege.Click += new System.EventHandler(RadioButtonVon_Click);
			// 
			// RadioButtonVonArchivAngebote
			// 
			this.RadioButtonVonArchivAngebote.Location = new System.Drawing.Point(120, 8);
			this.RadioButtonVonArchivAngebote.Name = "RadioButtonVonArchivAngebote";
			this.RadioButtonVonArchivAngebote.Size = new System.Drawing.Size(128, 24);
			this.RadioButtonVonArchivAngebote.TabIndex = 22;
			this.RadioButtonVonArchivAngebote.Text = "Archiv Angebote";
			this.RadioButtonVonArchivAngebote.Click += new System.EventHandler(RadioButtonVon_Click);
			// 
			// LabelKundeninfoVon
			// 
			this.LabelKundeninfoVon.Location = new System.Drawing.Point(376, 72);
			this.LabelKundeninfoVon.Name = "LabelKundeninfoVon";
			this.LabelKundeninfoVon.Size = new System.Drawing.Size(496, 48);
			this.LabelKundeninfoVon.TabIndex = 8;
			this.LabelKundeninfoVon.Text = "Kundeninfo";
			// 
			// TextBoxMatchcodeVon
			// 
			this.TextBoxMatchcodeVon.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.TextBoxMatchcodeVon.DefaultValue = null;
			this.TextBoxMatchcodeVon.KontaktView = null;
			this.TextBoxMatchcodeVon.Location = new System.Drawing.Point(200, 96);
			this.TextBoxMatchcodeVon.MaxLength = 45;
			this.TextBoxMatchcodeVon.Name = "TextBoxMatchcodeVon";
			this.TextBoxMatchcodeVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Matchcode;
			this.TextBoxMatchcodeVon.Size = new System.Drawing.Size(152, 20);
			this.TextBoxMatchcodeVon.TabIndex = 2;
			// 
			// LabelMatchcode
			// 
			this.LabelMatchcode.Location = new System.Drawing.Point(8, 96);
			this.LabelMatchcode.Name = "LabelMatchcode";
			this.LabelMatchcode.Size = new System.Drawing.Size(152, 21);
			this.LabelMatchcode.TabIndex = 4;
			this.LabelMatchcode.Text = "Matchcode";
			// 
			// TextBoxMatchcodeNach
			// 
			this.TextBoxMatchcodeNach.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.TextBoxMatchcodeNach.DefaultValue = null;
			this.TextBoxMatchcodeNach.KontaktView = null;
			this.TextBoxMatchcodeNach.Location = new System.Drawing.Point(200, 216);
			this.TextBoxMatchcodeNach.MaxLength = 45;
			this.TextBoxMatchcodeNach.Name = "TextBoxMatchcodeNach";
			this.TextBoxMatchcodeNach.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Matchcode;
			this.TextBoxMatchcodeNach.Size = new System.Drawing.Size(152, 20);
			this.TextBoxMatchcodeNach.TabIndex = 5;
			// 
			// LabelMatchcode1
			// 
			this.LabelMatchcode1.Location = new System.Drawing.Point(8, 208);
			this.LabelMatchcode1.Name = "LabelMatchcode1";
			this.LabelMatchcode1.Size = new System.Drawing.Size(152, 21);
			this.LabelMatchcode1.TabIndex = 4;
			this.LabelMatchcode1.Text = "Matchcode";
			// 
			// LabelNeueNummer
			// 
			this.LabelNeueNummer.Location = new System.Drawing.Point(280, 240);
			this.LabelNeueNummer.Name = "LabelNeueNummer";
			this.LabelNeueNummer.Size = new System.Drawing.Size(72, 21);
			this.LabelNeueNummer.TabIndex = 4;
			this.LabelNeueNummer.Text = "0";
			this.LabelNeueNummer.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// LabelNeueKopfzeilennummer
			// 
			this.LabelNeueKopfzeilennummer.Location = new System.Drawing.Point(8, 240);
			this.LabelNeueKopfzeilennummer.Name = "LabelNeueKopfzeilennummer";
			this.LabelNeueKopfzeilennummer.Size = new System.Drawing.Size(248, 21);
			this.LabelNeueKopfzeilennummer.TabIndex = 4;
			this.LabelNeueKopfzeilennummer.Text = "Neue Auftragsnummer";
			// 
			// TextBoxKundennummerNach
			// 
			this.TextBoxKundennummerNach.DefaultValue = null;
			this.TextBoxKundennummerNach.KontaktView = null;
			this.TextBoxKundennummerNach.Location = new System.Drawing.Point(200, 192);
			this.TextBoxKundennummerNach.MaxLength = 6;
			this.TextBoxKundennummerNach.Name = "TextBoxKundennummerNach";
			this.TextBoxKundennummerNach.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Verwaltungsnummer;
			this.TextBoxKundennummerNach.Size = new System.Drawing.Size(152, 20);
			this.TextBoxKundennummerNach.TabIndex = 4;
			this.TextBoxKundennummerNach.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelKundennummer1
			// 
			this.LabelKundennummer1.Location = new System.Drawing.Point(8, 184);
			this.LabelKundennummer1.Name = "LabelKundennummer1";
			this.LabelKundennummer1.Size = new System.Drawing.Size(152, 21);
			this.LabelKundennummer1.TabIndex = 4;
			this.LabelKundennummer1.Text = "Kundennummer";
			// 
			// LabelKopierenNach
			// 
			this.LabelKopierenNach.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LabelKopierenNach.Location = new System.Drawing.Point(8, 160);
			this.LabelKopierenNach.Name = "LabelKopierenNach";
			this.LabelKopierenNach.Size = new System.Drawing.Size(152, 23);
			this.LabelKopierenNach.TabIndex = 7;
			this.LabelKopierenNach.Text = "Kopieren nach";
			// 
			// LabelKundeninfoNach
			// 
			this.LabelKundeninfoNach.Location = new System.Drawing.Point(376, 192);
			this.LabelKundeninfoNach.Name = "LabelKundeninfoNach";
			this.LabelKundeninfoNach.Size = new System.Drawing.Size(488, 48);
			this.LabelKundeninfoNach.TabIndex = 8;
			this.LabelKundeninfoNach.Text = "Kundeninfo";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 23);
			this.label1.TabIndex = 7;
			this.label1.Text = "Kopieren von";
			// 
			// RadioButtonNachAuftraege
			// 
			this.RadioButtonNachAuftraege.Location = new System.Drawing.Point(320, 160);
			this.RadioButtonNachAuftraege.Name = "RadioButtonNachAuftraege";
			this.RadioButtonNachAuftraege.Size = new System.Drawing.Size(104, 24);
			this.RadioButtonNachAuftraege.TabIndex = 14;
			this.RadioButtonNachAuftraege.Text = "Aufträge";
			this.RadioButtonNachAuftraege.Click += new System.EventHandler(RadioButtonNach_Click);
			// 
			// RadioButtonNachAngebote
			// 
			this.RadioButtonNachAngebote.Checked = true;
			this.RadioButtonNachAngebote.Location = new System.Drawing.Point(200, 160);
			this.RadioButtonNachAngebote.Name = "RadioButtonNachAngebote";
			this.RadioButtonNachAngebote.Size = new System.Drawing.Size(104, 24);
			this.RadioButtonNachAngebote.TabIndex = 13;
			this.RadioButtonNachAngebote.TabStop = true;
			this.RadioButtonNachAngebote.Text = "Angebote";
			this.RadioButtonNachAngebote.Click += new System.EventHandler(RadioButtonNach_Click);
			// 
			// RadioButtonNachMaterialscheine
			// 
			this.RadioButtonNachMaterialscheine.Location = new System.Drawing.Point(464, 160);
			this.RadioButtonNachMaterialscheine.Name = "RadioButtonNachMaterialscheine";
			this.RadioButtonNachMaterialscheine.Size = new System.Drawing.Size(136, 24);
			this.RadioButtonNachMaterialscheine.TabIndex = 15;
			this.RadioButtonNachMaterialscheine.Text = "Materialscheine";
			this.RadioButtonNachMaterialscheine.Click += new System.EventHandler(RadioButtonNach_Click);
			// 
			// TextBoxKopfzeile
			// 
			this.TextBoxKopfzeile.DefaultValue = null;
			this.TextBoxKopfzeile.KopfzeileItemView = null;
			this.TextBoxKopfzeile.Location = new System.Drawing.Point(200, 120);
			this.TextBoxKopfzeile.MaxLength = 8;
			this.TextBoxKopfzeile.Name = "TextBoxKopfzeile";
			this.TextBoxKopfzeile.SearchColumn = KopfzeileViewListSortColumns.Verwaltungsnummer;
			this.TextBoxKopfzeile.Size = new System.Drawing.Size(152, 20);
			this.TextBoxKopfzeile.TabIndex = 3;
			this.TextBoxKopfzeile.Text = "0";
			this.TextBoxKopfzeile.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxKopfzeile.Verwaltungsnummer = 0;
			this.TextBoxKopfzeile.KopfzeileChanged += new System.EventHandler(this.TextBoxKopfzeile_KopfzeileChanged);
			// 
			// KopfzeileKopierenControl
			// 
			this.Controls.Add(this.Panel);
			this.HeaderText = "Angebote/Aufträge kopieren";
			this.Name = "KopfzeileKopierenControl";
			this.Size = new System.Drawing.Size(880, 272);
			this.Panel.ResumeLayout(false);
			this.Panel.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void TextBoxKopfzeile_KopfzeileChanged(object sender, System.EventArgs e)
		{
			KopfzeileItemView kziv = TextBoxKopfzeile.KopfzeileItemView;
			if (kziv == null)
				return;

			// Looks up the source customer whose Verwaltungsnummer matches the header's
			// Kundennummer.
			int i = KontaktTextBoxesVon.KontaktViewList.IndexOf(KontaktViewListSortColumns.Verwaltungsnummer, kziv.Kundennummer, true);
			KontaktTextBoxesVon.KontaktView = (KontaktItemView) KontaktTextBoxesVon.KontaktViewList[i];
		}

		private void KontaktTextBoxesVon_KontaktChanged(object sender, System.EventArgs e)
		{
			// The header is cleared before the rebuild because it may not belong to the new
			// customer's list.
			TextBoxKopfzeile.KopfzeileItemView = null;
			InitViewLists();
		}

		private void Copy(object sender, System.EventArgs e)
		{
			if (TextBoxKopfzeile.KopfzeileItemView == null)
				return;

			// Copy proceeds only with a real header and a source customer other than KeineAdresse.
			if (KontaktTextBoxesVon.KontaktView == KontaktItemView.KeineAdresse)
				return;

			if (TextBoxKopfzeile.KopfzeileItemView == KopfzeileItemView.LeereKopfzeile)
				return;

			// The target customer is taken from TextBoxKundennummerNach.KontaktView.
			KopfzeileItemView kziv = Kopfzeile.Copy((FirmenStammdaten) _FirmenDaten,
				TextBoxKopfzeile.KopfzeileItemView, Quelle, TextBoxKundennummerNach.KontaktView, Ziel, false);
			// The rebuild refreshes the header list and resets the header box to LeereKopfzeile.
			InitViewLists();

			// Shows "0" when Kopfzeile.Copy returns null, otherwise the Verwaltungsnummer of the
			// new header.
			LabelNeueNummer.Text = (kziv == null) ? "0" : kziv.Verwaltungsnummer.ToString();
		}

		private void RadioButtonVon_Click(object sender, EventArgs e)
		{
			InitViewLists();
		}	
		
		/// <summary>
		/// Maps the source kind to the five source radio buttons. The setter always rebuilds the
		/// lists, even for a value with no matching case.
		/// </summary>
		public Kopfzeilenart Quelle
		{
			set
			{
				switch (value)
				{
					case Kopfzeilenart.Angebot:
						RadioButtonVonAngebot.Checked = true;
						break;

					case Kopfzeilenart.Auftrag:
						RadioButtonVonAuftraege.Checked = true;
						break;

					case Kopfzeilenart.ArchivAngebot:
						RadioButtonVonArchivAngebote.Checked = true;
						break;

					case Kopfzeilenart.ArchivAuftrag:
						RadioButtonVonArchivAuftraege.Checked = true;
						break;

					case Kopfzeilenart.Materialschein:
						RadioButtonVonMaterialscheine.Checked = true;
						break;
				}
				
				InitViewLists();
			}

			// The buttons are tested in a fixed order; if none is checked, Angebot is returned.
			get
			{
				if (RadioButtonVonAngebot.Checked)
					return Kopfzeilenart.Angebot;

				if (RadioButtonVonAuftraege.Checked)
					return Kopfzeilenart.Auftrag;

				if (RadioButtonVonArchivAngebote.Checked)
					return Kopfzeilenart.ArchivAngebot;

				if (RadioButtonVonArchivAuftraege.Checked)
					return Kopfzeilenart.ArchivAuftrag;

				if (RadioButtonVonMaterialscheine.Checked)
					return Kopfzeilenart.Materialschein;

				return Kopfzeilenart.Angebot;
			}
		}
		
		/// <summary>
		/// Only Angebot, Auftrag and Materialschein are valid targets. Changing the target does not
		/// rebuild any list.
		/// </summary>
		public Kopfzeilenart Ziel
		{
			set
			{
				switch (value)
				{
					case Kopfzeilenart.Angebot:
						RadioButtonNachAngebote.Checked = true;
						break;

					case Kopfzeilenart.Auftrag:
						RadioButtonNachAuftraege.Checked = true;
						break;

					case Kopfzeilenart.Materialschein:
						RadioButtonNachMaterialscheine.Checked = true;
						break;
				}		
			}

			get
			{
				if (RadioButtonNachAngebote.Checked)
					return Kopfzeilenart.Angebot;

				if (RadioButtonNachAuftraege.Checked)
					return Kopfzeilenart.Auftrag;

				if (RadioButtonNachMaterialscheine.Checked)
					return Kopfzeilenart.Materialschein;

				return Kopfzeilenart.Angebot;
			}
		}	
		private void RadioButtonNach_Click(object sender, EventArgs e)
		{
		}
	}
}
