/*
 * Edits the material position lines of an order, extending the base position-line control with
 * cost price, net price, subproject, a yes/no flag and supplier fields. The constructor builds the
 * layout and adds a Shift+F4 menu entry that switches the list between a compressed and a full
 * view. It also copies every date-picker change into Positionszeilendatum. BindToData and
 * UpdateView do nothing unless the owning order control's current mask is this control; both read
 * the current header line and position line. Saving and exiting both call Update on the current
 * header line, and exiting then switches to Maske3.
 */
using System;
using DAL.Common.Forms;
using DAL.Common;
using DAL.Kontakt;
using DAL.Stammdaten;

namespace DAL.Auftrag.Forms
{
	public class MaterialPositionszeilenControl : PositionszeilenControl
	{
		#region Private Felder
			protected PreisTextBox TextBoxEinstandspreis;
			protected PreisTextBox TextBoxNettopreis;
			protected System.Windows.Forms.Label LabelEinstandspreis;
			protected System.Windows.Forms.Label LabelNettopreis;
			protected System.Windows.Forms.Label LabelTeilprojekt;
			private System.Windows.Forms.TextBox TextBoxTeilprojekt;
			protected System.Windows.Forms.Label LabeRegieleistung;
			private Galtaza.YesNoControl.YesNoControl YesNoRegieleistung;
			protected System.Windows.Forms.Label LabelVerkaufspreis;
			protected System.Windows.Forms.Label LabelLieferant;
			private DAL.Kontakt.Forms.TextBoxKontakt TextBoxLieferant;
		#endregion

			/// <summary>
			/// Starts false, so the full list shows first; Collapse_Click flips it and UpdateView
			/// reads it.
			/// </summary>
			private bool PositionenZusammenfassen = false;

			public MaterialPositionszeilenControl()
		{
			InitializeComponent();
						
			PositionszeileListView.ViewDatum = true;

			// Menüpositionen zur Liste hinzufügen
			AddMenuItem("Positionen zusammenfassen", new System.EventHandler(Collapse_Click), System.Windows.Forms.Shortcut.ShiftF4);

			DateTimeDatum.ValueChanged += new System.EventHandler(DateTimeDatum_ValueChanged);
		}

		private void Collapse_Click(object sender, System.EventArgs e)
		{
			PositionenZusammenfassen = !PositionenZusammenfassen;
			UpdateView();
		}
		
		public override void InitViewLists() 
		{
			// After the base setup, the supplier box gets the supplier list from the company data,
			// so _FirmenDaten must be a FirmenStammdaten or the cast throws InvalidCastException.
			base.InitViewLists();

			// TextboxKontakt Lieferanten verknüpfen
			TextBoxLieferant.KontaktViewList = ((FirmenStammdaten)_AuftragControl._FirmenDaten).LieferantenViewList;
			TextBoxLieferant.DefaultValue = KontaktItemView.KeineAdresse;
			TextBoxLieferant.AllowNewKontaktnummer = false;
		}

		#region Datenbindung
		public override bool BindToData()
		{
			// Returns false without binding while another mask is active.
			if(_AuftragControl == null || _AuftragControl.CurrentMaskeControl != this)
				return false;

			// PositionszeileItem noch nicht instanziert
			if(_AktuellePositionszeile == null) 
			{
				// With no position line, only the subproject text is cleared and the base class
				// does the rest.
				TextBoxTeilprojekt.Text = "";
				return base.BindToData();
			}

			// Hier wird eine neue Datenbindung aufgebaut
			TextBoxEinstandspreis.DataBindings.Add("Value", _AktuellePositionszeile, "Einstandspreis");
			TextBoxNettopreis.DataBindings.Add("Value", _AktuellePositionszeile, "Nettopreis");

			TextBoxTeilprojekt.DataBindings.Add("Text", _AktuellePositionszeile, "Teilprojekt");
			YesNoRegieleistung.DataBindings.Add("Value", _AktuellePositionszeile, "Regieleistung");
			TextBoxLieferant.DataBindings.Add("KontaktView", _AktuellePositionszeile, "Lieferant");

			return base.BindToData ();
		}
		#endregion

		#region UpdateView
		public override void UpdateView()
		{
			if(_AuftragControl == null || _AuftragControl.CurrentMaskeControl != this)
				return;

			this.SuspendLayout();

			if(PositionenZusammenfassen)
				PositionszeileListView.PositionszeileList = _AuftragControl._AktuelleKopfzeile.CompressedPositionszeileItemViewList(true);
			else 
				PositionszeileListView.PositionszeileList = _AuftragControl._AktuelleKopfzeile.PositionszeileItemViewList(true);
			
			LabelKundeninfo.Text			= _AuftragControl._AktuelleKopfzeile.Kunde.ToString();
			LabelWährung.Text				= _AuftragControl._AktuelleKopfzeile.Währung.Bezeichnung;
			LabelWährung1.Text = LabelWährung.Text;

			PanelPositionsdaten.Enabled		= true;
			// The panel stays enabled so the description box remains usable; every other control
			// in it is enabled only while a position line exists.
			foreach(System.Windows.Forms.Control c in PanelPositionsdaten.Controls)
				if(c != TextBoxBezeichnung)
					c.Enabled	= (_AktuellePositionszeile != null);
			
			if(_AktuellePositionszeile == null) 
			{
				TextBoxBestellmenge.Text    = "";
				TextBoxPreisPro1.Text		= "";
				TextBoxBezeichnung.Text		= "";
				// Resets the supplier to the KeineAdresse default set in InitViewLists.
				TextBoxLieferant.KontaktView = TextBoxLieferant.DefaultValue;
			}

			this.ResumeLayout();
		}
		#endregion

		#region OnClick
		#region Save_Click
		protected override void Save_Click(object sender, System.EventArgs e)
		{
			base.Save_Click (sender, e);

			_AuftragControl._AktuelleKopfzeile.Update();
		}

		#endregion

		#region Exit_Click
		protected override void Exit_Click(object sender, System.EventArgs e)
		{
			// Pending edits are cancelled before the bindings are cleared, and only then is the
			// header updated and the mask switched.
			CancelCurrentEdit();
			ClearDataBindings();
			_AuftragControl._AktuelleKopfzeile.Update();

			_AuftragControl.SwitchTo(AuftragMaske.Maske3);
		}
		#endregion
		#endregion

		#region Windows Form-Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.TextBoxEinstandspreis = new DAL.Common.Forms.PreisTextBox();
			this.TextBoxNettopreis = new DAL.Common.Forms.PreisTextBox();
			this.LabelEinstandspreis = new System.Windows.Forms.Label();
			this.LabelNettopreis = new System.Windows.Forms.Label();
			this.LabelTeilprojekt = new System.Windows.Forms.Label();
			this.TextBoxTeilprojekt = new System.Windows.Forms.TextBox();
			this.LabeRegieleistung = new System.Windows.Forms.Label();
			this.YesNoRegieleistung = new Galtaza.YesNoControl.YesNoControl();
			this.LabelVerkaufspreis = new System.Windows.Forms.Label();
			this.LabelLieferant = new System.Windows.Forms.Label();
			this.TextBoxLieferant = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.Panel.SuspendLayout();
			this.PanelPositionsdaten.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelGelieferteMenge
			// 
			this.LabelGelieferteMenge.Location = new System.Drawing.Point(400, 176);
			this.LabelGelieferteMenge.Visible = false;
			// 
			// LabelNichtRabattfähig
			// 
			this.LabelNichtRabattfähig.Location = new System.Drawing.Point(400, 176);
			this.LabelNichtRabattfähig.Size = new System.Drawing.Size(200, 21);
			// 
			// LabelTextbaustein
			// 
			this.LabelTextbaustein.Location = new System.Drawing.Point(536, 8);
			this.LabelTextbaustein.Visible = false;
			// 
			// LabelPosition
			// 
			this.LabelPosition.Location = new System.Drawing.Point(544, 8);
			this.LabelPosition.Visible = false;
			// 
			// LabelArtikelnummer
			// 
			this.LabelArtikelnummer.Location = new System.Drawing.Point(8, 72);
			// 
			// LabelBestellmenge
			// 
			this.LabelBestellmenge.Location = new System.Drawing.Point(8, 0);
			this.LabelBestellmenge.Text = "Liefermenge";
			// 
			// LabelKonditionenrabatt
			// 
			this.LabelKonditionenrabatt.Location = new System.Drawing.Point(408, 176);
			this.LabelKonditionenrabatt.Visible = false;
			// 
			// LabelPreisPro1
			// 
			this.LabelPreisPro1.Location = new System.Drawing.Point(408, 176);
			this.LabelPreisPro1.Text = "Verkaufspreis";
			this.LabelPreisPro1.Visible = false;
			// 
			// LabelSonderrabatt
			// 
			this.LabelSonderrabatt.Location = new System.Drawing.Point(8, 24);
			this.LabelSonderrabatt.Text = "Rabatt";
			// 
			// LabelArtikelMatchcode
			// 
			this.LabelArtikelMatchcode.Location = new System.Drawing.Point(336, 72);
			// 
			// LabelLiefermenge
			// 
			this.LabelLiefermenge.Location = new System.Drawing.Point(384, 176);
			this.LabelLiefermenge.Visible = false;
			// 
			// LabelVertreternummer
			// 
			this.LabelVertreternummer.Location = new System.Drawing.Point(400, 176);
			this.LabelVertreternummer.Visible = false;
			// 
			// LabelProvision
			// 
			this.LabelProvision.Location = new System.Drawing.Point(432, 176);
			this.LabelProvision.Visible = false;
			// 
			// LabelBezeichnung
			// 
			this.LabelBezeichnung.Location = new System.Drawing.Point(8, 96);
			// 
			// LabelMengeneinheit
			// 
			this.LabelMengeneinheit.Location = new System.Drawing.Point(400, 176);
			this.LabelMengeneinheit.Visible = false;
			// 
			// TextBoxPositionsnummer
			// 
			this.TextBoxPositionsnummer.Location = new System.Drawing.Point(520, 8);
			this.TextBoxPositionsnummer.Visible = false;
			// 
			// TextBoxArtikelnummer
			// 
			this.TextBoxArtikelnummer.Location = new System.Drawing.Point(136, 72);
			// 
			// TextBoxArtikelMatchcode
			// 
			this.TextBoxArtikelMatchcode.Location = new System.Drawing.Point(456, 72);
			// 
			// TextBoxBestellmenge
			// 
			this.TextBoxBestellmenge.Location = new System.Drawing.Point(136, 0);
			// 
			// TextBoxLiefermenge
			// 
			this.TextBoxLiefermenge.Location = new System.Drawing.Point(392, 176);
			this.TextBoxLiefermenge.Visible = false;
			// 
			// TextBoxPreisPro1
			// 
			this.TextBoxPreisPro1.Location = new System.Drawing.Point(528, 0);
			// 
			// TextBoxKonditionenrabatt
			// 
			this.TextBoxKonditionenrabatt.Location = new System.Drawing.Point(384, 176);
			this.TextBoxKonditionenrabatt.Visible = false;
			// 
			// TextBoxSonderrabatt
			// 
			this.TextBoxSonderrabatt.Location = new System.Drawing.Point(136, 24);
			// 
			// TextBoxVertreter
			// 
			this.TextBoxVertreter.Location = new System.Drawing.Point(392, 176);
			this.TextBoxVertreter.Visible = false;
			// 
			// TextBoxProvision
			// 
			this.TextBoxProvision.Location = new System.Drawing.Point(400, 176);
			this.TextBoxProvision.Visible = false;
			// 
			// ComboBoxMengeneinheit
			// 
			this.ComboBoxMengeneinheit.Location = new System.Drawing.Point(392, 176);
			this.ComboBoxMengeneinheit.Visible = false;
			// 
			// TextBoxBezeichnung
			// 
			this.TextBoxBezeichnung.Location = new System.Drawing.Point(136, 96);
			this.TextBoxBezeichnung.Size = new System.Drawing.Size(576, 56);
			// 
			// LabelPositionswert1
			// 
			this.LabelPositionswert1.Location = new System.Drawing.Point(408, 72);
			// 
			// LabelPositionswert
			// 
			this.LabelPositionswert.Location = new System.Drawing.Point(600, 72);
			// 
			// Panel
			// 
			this.Panel.Size = new System.Drawing.Size(824, 320);
			// 
			// PositionszeileListView
			// 
			this.PositionszeileListView.BkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(225)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.PositionszeileListView.Location = new System.Drawing.Point(0, 320);
			this.PositionszeileListView.Size = new System.Drawing.Size(824, 336);
			// 
			// PanelPositionsdaten
			// 
			this.PanelPositionsdaten.Controls.Add(this.TextBoxLieferant);
			this.PanelPositionsdaten.Controls.Add(this.YesNoRegieleistung);
			this.PanelPositionsdaten.Controls.Add(this.LabeRegieleistung);
			this.PanelPositionsdaten.Controls.Add(this.LabelTeilprojekt);
			this.PanelPositionsdaten.Controls.Add(this.LabelNettopreis);
			this.PanelPositionsdaten.Controls.Add(this.LabelEinstandspreis);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxNettopreis);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxEinstandspreis);
			this.PanelPositionsdaten.Controls.Add(this.TextBoxTeilprojekt);
			this.PanelPositionsdaten.Controls.Add(this.LabelVerkaufspreis);
			this.PanelPositionsdaten.Controls.Add(this.LabelLieferant);
			this.PanelPositionsdaten.Location = new System.Drawing.Point(0, 96);
			this.PanelPositionsdaten.Size = new System.Drawing.Size(728, 224);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxProduktionsID, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelProduktionsID, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelBiersteuer, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxBiersteuer, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxBemerkung, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelLieferant					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelVerkaufspreis					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxTeilprojekt					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelStücklängen					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxStücklänge					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelStücklängen1					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelNichtRabattfähig				, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelIndividualtext				, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxIndividualtext				, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelWährung1						, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelWährung						, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelSonderrabatt					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelMengeneinheit				, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxBezeichnung				, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelLiefermenge					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxVertreter					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxSonderrabatt				, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelKonditionenrabatt			, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelPreisPro1					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxKonditionenrabatt			, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.ComboBoxMengeneinheit				, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxPreisPro1					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelBestellmenge					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxProvision					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelBezeichnung					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxLiefermenge				, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelProvision					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelPositionswert1				, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelPositionswert				, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelVertreternummer				, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxBestellmenge				, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelGelieferteMenge			, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxEinstandspreis				, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxNettopreis					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelEinstandspreis				, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelNettopreis					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelBemerkung					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabelTeilprojekt					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.LabeRegieleistung					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.YesNoRegieleistung					, 0);
			this.PanelPositionsdaten.Controls.SetChildIndex(this.TextBoxLieferant					, 0);
			// 
			// LabelWährung
			// 
			this.LabelWährung.Location = new System.Drawing.Point(424, 176);
			this.LabelWährung.Visible = false;
			// 
			// LabelWährung1
			// 
			this.LabelWährung1.Location = new System.Drawing.Point(432, 176);
			this.LabelWährung1.Visible = false;
			// 
			// LabelIndividualtext
			// 
			this.LabelIndividualtext.Location = new System.Drawing.Point(400, 176);
			// 
			// TextBoxIndividualtext
			// 
			this.TextBoxIndividualtext.Location = new System.Drawing.Point(392, 176);
			this.TextBoxIndividualtext.Size = new System.Drawing.Size(152, 24);
			// 
			// ComboBoxZusatztext
			// 
			this.ComboBoxZusatztext.Location = new System.Drawing.Point(520, 8);
			this.ComboBoxZusatztext.Size = new System.Drawing.Size(168, 21);
			this.ComboBoxZusatztext.Visible = false;
			// 
			// TextBoxArtikelCode
			// 
			this.TextBoxArtikelCode.Location = new System.Drawing.Point(664, 72);
			// 
			// TextBoxStücklänge
			// 
			this.TextBoxStücklänge.Location = new System.Drawing.Point(392, 176);
			this.TextBoxStücklänge.Visible = false;
			// 
			// LabelStücklängen1
			// 
			this.LabelStücklängen1.Location = new System.Drawing.Point(400, 176);
			this.LabelStücklängen1.Visible = false;
			// 
			// LabelStücklängen
			// 
			this.LabelStücklängen.Location = new System.Drawing.Point(392, 176);
			this.LabelStücklängen.Size = new System.Drawing.Size(200, 21);
			this.LabelStücklängen.Visible = false;
			// 
			// LabelDatum
			// 
			this.LabelDatum.Visible = true;
			// 
			// DateTimeDatum
			// 
			this.DateTimeDatum.Visible = true;
			// 
			// TextBoxBemerkung
			// 
			this.TextBoxBemerkung.Location = new System.Drawing.Point(136, 200);
			// 
			// LabelBemerkung
			// 
			this.LabelBemerkung.Location = new System.Drawing.Point(8, 200);
			// 
			// TextBoxBiersteuer
			// 
			this.TextBoxBiersteuer.Visible = false;
			// 
			// LabelArtikelCode
			// 
			this.LabelArtikelCode.Location = new System.Drawing.Point(640, 72);
			// 
			// LabelProduktionsID
			// 
			this.LabelProduktionsID.Location = new System.Drawing.Point(400, 176);
			this.LabelProduktionsID.Visible = false;
			// 
			// TextBoxProduktionsID
			// 
			this.TextBoxProduktionsID.Location = new System.Drawing.Point(392, 176);
			this.TextBoxProduktionsID.Visible = false;
			// 
			// ButtonZusatzdaten
			// 
			this.ButtonZusatzdaten.Visible = false;
			// 
			// TextBoxEinstandspreis
			// 
			this.TextBoxEinstandspreis.AllowNegativeNumbers = false;
			this.TextBoxEinstandspreis.Decimal = 2;
			this.TextBoxEinstandspreis.Location = new System.Drawing.Point(528, 24);
			this.TextBoxEinstandspreis.Name = "TextBoxEinstandspreis";
			this.TextBoxEinstandspreis.Size = new System.Drawing.Size(184, 20);
			this.TextBoxEinstandspreis.TabIndex = 74;
			this.TextBoxEinstandspreis.Text = "0,00";
			this.TextBoxEinstandspreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxEinstandspreis.Value = 0;
			// 
			// TextBoxNettopreis
			// 
			this.TextBoxNettopreis.AllowNegativeNumbers = false;
			this.TextBoxNettopreis.Decimal = 2;
			this.TextBoxNettopreis.Location = new System.Drawing.Point(528, 48);
			this.TextBoxNettopreis.Name = "TextBoxNettopreis";
			this.TextBoxNettopreis.Size = new System.Drawing.Size(184, 20);
			this.TextBoxNettopreis.TabIndex = 76;
			this.TextBoxNettopreis.Text = "0,00";
			this.TextBoxNettopreis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxNettopreis.Value = 0;
			// 
			// LabelEinstandspreis
			// 
			this.LabelEinstandspreis.Location = new System.Drawing.Point(408, 24);
			this.LabelEinstandspreis.Name = "LabelEinstandspreis";
			this.LabelEinstandspreis.Size = new System.Drawing.Size(112, 21);
			this.LabelEinstandspreis.TabIndex = 143;
			this.LabelEinstandspreis.Text = "Einstandspreis";
			// 
			// LabelNettopreis
			// 
			this.LabelNettopreis.Location = new System.Drawing.Point(408, 48);
			this.LabelNettopreis.Name = "LabelNettopreis";
			this.LabelNettopreis.Size = new System.Drawing.Size(112, 21);
			this.LabelNettopreis.TabIndex = 144;
			this.LabelNettopreis.Text = "Nettopreis";
			// 
			// LabelTeilprojekt
			// 
			this.LabelTeilprojekt.Location = new System.Drawing.Point(8, 152);
			this.LabelTeilprojekt.Name = "LabelTeilprojekt";
			this.LabelTeilprojekt.Size = new System.Drawing.Size(112, 21);
			this.LabelTeilprojekt.TabIndex = 148;
			this.LabelTeilprojekt.Text = "Teilprojekt";
			// 
			// TextBoxTeilprojekt
			// 
			this.TextBoxTeilprojekt.Location = new System.Drawing.Point(136, 152);
			this.TextBoxTeilprojekt.MaxLength = 50;
			this.TextBoxTeilprojekt.Name = "TextBoxTeilprojekt";
			this.TextBoxTeilprojekt.Size = new System.Drawing.Size(576, 20);
			this.TextBoxTeilprojekt.TabIndex = 140;
			// 
			// LabeRegieleistung
			// 
			this.LabeRegieleistung.Location = new System.Drawing.Point(8, 176);
			this.LabeRegieleistung.Name = "LabeRegieleistung";
			this.LabeRegieleistung.Size = new System.Drawing.Size(112, 21);
			this.LabeRegieleistung.TabIndex = 149;
			this.LabeRegieleistung.Text = "Regieleistung";
			// 
			// YesNoRegieleistung
			// 
			this.YesNoRegieleistung.Auswahl1 = "&Ja";
			this.YesNoRegieleistung.Auswahl2 = "&Nein";
			this.YesNoRegieleistung.Location = new System.Drawing.Point(136, 176);
			this.YesNoRegieleistung.Name = "YesNoRegieleistung";
			this.YesNoRegieleistung.Size = new System.Drawing.Size(224, 24);
			this.YesNoRegieleistung.TabIndex = 150;
			this.YesNoRegieleistung.Value = true;
			// 
			// LabelVerkaufspreis
			// 
			this.LabelVerkaufspreis.Location = new System.Drawing.Point(408, 0);
			this.LabelVerkaufspreis.Name = "LabelVerkaufspreis";
			this.LabelVerkaufspreis.Size = new System.Drawing.Size(112, 21);
			this.LabelVerkaufspreis.TabIndex = 143;
			this.LabelVerkaufspreis.Text = "Verkaufspreis";
			// 
			// LabelLieferant
			// 
			this.LabelLieferant.Location = new System.Drawing.Point(8, 48);
			this.LabelLieferant.Name = "LabelLieferant";
			this.LabelLieferant.Size = new System.Drawing.Size(112, 21);
			this.LabelLieferant.TabIndex = 148;
			this.LabelLieferant.Text = "Lieferant";
			// 
			// TextBoxLieferant
			// 
			this.TextBoxLieferant.DefaultValue = null;
			this.TextBoxLieferant.KontaktView = null;
			this.TextBoxLieferant.Location = new System.Drawing.Point(136, 48);
			this.TextBoxLieferant.MaxLength = 6;
			this.TextBoxLieferant.Name = "TextBoxLieferant";
			this.TextBoxLieferant.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Kontaktnummer;
			this.TextBoxLieferant.Size = new System.Drawing.Size(184, 20);
			this.TextBoxLieferant.TabIndex = 75;
			this.TextBoxLieferant.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// MaterialPositionszeilenControl
			// 
			this.Name = "MaterialPositionszeilenControl";
			this.Panel.ResumeLayout(false);
			this.Panel.PerformLayout();
			this.PanelPositionsdaten.ResumeLayout(false);
			this.PanelPositionsdaten.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		protected override bool ProcessDialogKey(System.Windows.Forms.Keys keyData) 
		{
					
			// Returning true marks Shift+T in the article-number box as handled, so the base
			// dialog-key processing is skipped for it.
			if(keyData == (System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Shift) && ActiveControl == TextBoxArtikelnummer)
				return true;
			
			
			return base.ProcessDialogKey (keyData);
		}

		private void DateTimeDatum_ValueChanged(object sender, EventArgs e)
		{
			Positionszeilendatum = DateTimeDatum.Value;
		}
	}
}
