/*
 * Specializes the order-creation control for material slips. InitViewLists loads all material-slip
 * headers into Kopfzeilen with CompressPositions on, then calls the base method. GetKopfzeile
 * loads each chosen header as a MaterialerfassungKopfzeile. Both constructors set
 * DeleteSourceKopfzeile.
 */
using System;
using System.Windows.Forms;

using DAL.Kontakt;
using DAL.Firmendaten;
using DAL.Kopfzeile;
using DAL.Stammdaten;

namespace DAL.Auftrag.Forms
{
	public class MaterialscheinAuftragserstellungControl : AuftragserstellungControl
	{
		public MaterialscheinAuftragserstellungControl() :base(null)
		{
			InitializeComponent();

			DeleteSourceKopfzeile = true;
		}

		public MaterialscheinAuftragserstellungControl(FirmenDaten fd) : base(fd)
		{
			InitializeComponent();

			DeleteSourceKopfzeile = true;
		}

		public override void InitViewLists()
		{
			if (DesignMode)
				return;

			// Both values are assigned before base.InitViewLists runs.
			CompressPositions = true;
			// The list is built with AlleAdressen, so it is not narrowed to one customer.
			KopfzeileViewList kvl = _FirmenDaten.MaterialViewList(KontaktItemView.AlleAdressen);
			Kopfzeilen = kvl;

			base.InitViewLists();
		}
	
		private void InitializeComponent()
		{
			Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Name = "Panel";
			// 
			// LabelVonAuftragsnummer
			// 
			this.LabelVonAuftragsnummer.Name = "LabelVonAuftragsnummer";
			this.LabelVonAuftragsnummer.Text = "Von Materialscheinnummer";
			// 
			// LabelBisAuftragsnummer
			// 
			this.LabelBisAuftragsnummer.Name = "LabelBisAuftragsnummer";
			// 
			// TextBoxVonVerwaltungsnummer
			// 
			this.TextBoxVonVerwaltungsnummer.Name = "TextBoxVonVerwaltungsnummer";
			// 
			// label1
			// 
			this.label1.Name = "label1";
			this.label1.Text = "Einzahlauswahl von Materialscheinen (Hinzufügen mit Eingabe der Materialscheinnummer oder F-10 Taste)";
			// 
			// ListViewAngebote
			// 
			this.ListViewAngebote.Name = "ListViewAngebote";
			// 
			// TextBoxKopfzeile
			// 
			this.TextBoxKopfzeile.Name = "TextBoxKopfzeile";
			// 
			// TextBoxBisVerwaltungsnummer
			// 
			this.TextBoxBisVerwaltungsnummer.Name = "TextBoxBisVerwaltungsnummer";
			// 
			// MaterialscheinAuftragserstellungControl
			// 
			this.HeaderText = "Auftragserstellung";
			this.Name = "MaterialscheinAuftragserstellungControl";
			this.Load += new System.EventHandler(this.MaterialscheinAuftragserstellungControl_Load);
			Panel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		protected override Kopfzeile GetKopfzeile(KopfzeileItemView kziv)
		{
			MaterialerfassungKopfzeile mek = new MaterialerfassungKopfzeile((FirmenStammdaten) _FirmenDaten);
			// Fills the header from the chosen list entry, using the firm's Konstanten.
			mek.Refresh(kziv, ((FirmenStammdaten) _FirmenDaten).Konstanten);

			return mek;
		}

		private void MaterialscheinAuftragserstellungControl_Load(object sender, EventArgs e)
		{
		}
	}
}
