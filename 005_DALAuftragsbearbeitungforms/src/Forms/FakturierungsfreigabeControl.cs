/*
 * Shows a control for releasing orders for invoicing. Orders are chosen in two ways: a from/to
 * number range, or one at a time in TextBoxKopfzeile. Either way they collect in ListViewAngebote.
 * Create (F6) merges the range hits with that list and passes them with the chosen Rechnungsart to
 * Aufträge_freigeben. Aufträge_freigeben reloads each order, checks its type and status, and sets
 * the released status. InitViewLists must have filled ComboBoxRechnungsart before Create runs,
 * because Create reads its selected item unguarded.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DAL.Common;
using DAL.Stammdaten;
using DAL.Kontakt;
using DAL.Common.Forms;
using DAL.Firmendaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// Zusammenfassung für FakturierungsfreigabeControl.
	/// </summary>
	public class FakturierungsfreigabeControl : DAL.Common.Forms.ControlBaseFirmenDaten
	{

		#region Komponenten-Designer-generierter Code
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		protected Teslab.AutoScalePanel.AutoScalePanel Panel;
		protected System.Windows.Forms.Label LabelVonAuftragsnummer;
		protected System.Windows.Forms.Label LabelBisAuftragsnummer;
		protected DAL.Auftrag.Forms.TextBoxKopfzeile TextBoxVonVerwaltungsnummer;
		protected System.Windows.Forms.Label label1;
		protected DAL.Auftrag.Forms.KopfzeileListView ListViewAngebote;
		#endregion	
		protected DAL.Auftrag.Forms.TextBoxKopfzeile TextBoxKopfzeile;
		protected DAL.Konstante.Forms.ComboBoxKonstante ComboBoxRechnungsart;
		private System.Windows.Forms.Label LabelRechnungsart;
		protected System.Windows.Forms.Label label2;
		protected DAL.Auftrag.Forms.TextBoxKopfzeile TextBoxBisVerwaltungsnummer;

		protected bool CompressPositions = false;
		protected bool DeleteSourceKopfzeile = false;

		/// <summary>
		/// Passes no company data to the base, and unlike the other constructor it neither enables
		/// new numbers nor registers the F6 menu item.
		/// </summary>
		public FakturierungsfreigabeControl() : base(null)
		{
			InitializeComponent();
		}

		public FakturierungsfreigabeControl(FirmenDaten fd) : base(fd)
		{
			// Dieser Aufruf ist für den Windows.Forms-Komponenten-Designer erforderlich.
			InitializeComponent();

			// Only the two range boxes get AllowNewNumber; TextBoxKopfzeile keeps its default.
			this.TextBoxVonVerwaltungsnummer.AllowNewNumber = true;
			this.TextBoxBisVerwaltungsnummer.AllowNewNumber = true;

			this.AddMenuItem("Aufträge zur Fakturierung freigeben", new System.EventHandler(Create), Shortcut.F6); 	
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl ();

			// The context menu is built here instead of in the constructor, and F7 on the list
			// removes the selected order via RemoveAngebot_Click.
			SortedContextMenu cm = new SortedContextMenu(this);
			cm.AddMenuItem("Auftrag aus Liste entfernen", new System.EventHandler(this.RemoveAngebot_Click), Shortcut.F7);
			this.ListViewAngebote.ContextMenu = cm.CreateContextMenu();
		}





		#region Überschriebene Methoden
		public override void InitViewLists()
		{
			if (this.DesignMode) return;

			// The full order list is assigned first, and SetNewViewlist below replaces it with the
			// list filtered by Rechnungsart.
			KopfzeileViewList kvl = _FirmenDaten.AuftragViewList(DAL.Kontakt.KontaktItemView.AlleAdressen, false);
			this.TextBoxVonVerwaltungsnummer.KopfzeileViewList = kvl;
			this.TextBoxBisVerwaltungsnummer.KopfzeileViewList = kvl;
			this.TextBoxKopfzeile.KopfzeileViewList = kvl;


			this.ComboBoxRechnungsart.Konstanten = ((FirmenStammdaten)this._FirmenDaten).Konstanten.Rechnungsart;
			// Setting the index can raise SelectedIndexChanged, which already calls
			// SetNewViewlist; the explicit call below runs it again after the range texts are
			// reset to "0".
			this.ComboBoxRechnungsart.SelectedIndex = 0;

			this.TextBoxVonVerwaltungsnummer.Text = "0";
			this.TextBoxBisVerwaltungsnummer.Text = "0";
			this.SetNewViewlist();
		}

		private void SetNewViewlist()
		{
			if (this.DesignMode) return;

			// With nothing selected, Guid.Empty is passed as the Rechnungsart filter.
			Guid Rechnungsartid = Guid.Empty;
			if (this.ComboBoxRechnungsart.SelectedDALItemView != null) Rechnungsartid = this.ComboBoxRechnungsart.SelectedDALItemView.ID;

			// The entered range texts are saved here and written back after the lists are swapped,
			// so a change of Rechnungsart keeps the range the user typed.
			string Vonverwaltungsnummer = this.TextBoxVonVerwaltungsnummer.Text;
			string Bisverwaltungsnummer = this.TextBoxBisVerwaltungsnummer.Text;

			KopfzeileViewList kvl = null;
			// Asks for orders of the chosen Rechnungsart across the full int range, passing the
			// status numbers of Auftrag_erfasst and Lieferschein_gedruckt as the last two
			// arguments.
			kvl = _FirmenDaten.KopfzeileViewList
				(DAL.Common.Kopfzeilenart.Auftrag, 
				Rechnungsartid, 
				int.MinValue, 
				int.MaxValue, 
				((DAL.Stammdaten.FirmenStammdaten)_FirmenDaten).Programmsteuerkonstanten.Auftrag_erfasst.Nummer, 
				((DAL.Stammdaten.FirmenStammdaten)_FirmenDaten).Programmsteuerkonstanten.Lieferschein_gedruckt.Nummer);

			this.TextBoxVonVerwaltungsnummer.KopfzeileViewList = kvl;
			this.TextBoxBisVerwaltungsnummer.KopfzeileViewList = kvl;
			this.TextBoxKopfzeile.KopfzeileViewList = kvl;

			this.TextBoxVonVerwaltungsnummer.Text = Vonverwaltungsnummer;
			this.TextBoxBisVerwaltungsnummer.Text = Bisverwaltungsnummer;
		}

		#endregion


		#region Steuerelement-Designer-generierter Code
		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
			this.ComboBoxRechnungsart = new DAL.Konstante.Forms.ComboBoxKonstante();
			this.LabelRechnungsart = new System.Windows.Forms.Label();
			this.LabelVonAuftragsnummer = new System.Windows.Forms.Label();
			this.LabelBisAuftragsnummer = new System.Windows.Forms.Label();
			this.TextBoxVonVerwaltungsnummer = new DAL.Auftrag.Forms.TextBoxKopfzeile();
			this.TextBoxBisVerwaltungsnummer = new DAL.Auftrag.Forms.TextBoxKopfzeile();
			this.label1 = new System.Windows.Forms.Label();
			this.TextBoxKopfzeile = new DAL.Auftrag.Forms.TextBoxKopfzeile();
			this.label2 = new System.Windows.Forms.Label();
			this.ListViewAngebote = new DAL.Auftrag.Forms.KopfzeileListView();
			this.Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Controls.Add(this.ComboBoxRechnungsart);
			this.Panel.Controls.Add(this.LabelRechnungsart);
			this.Panel.Controls.Add(this.LabelVonAuftragsnummer);
			this.Panel.Controls.Add(this.LabelBisAuftragsnummer);
			this.Panel.Controls.Add(this.TextBoxVonVerwaltungsnummer);
			this.Panel.Controls.Add(this.TextBoxBisVerwaltungsnummer);
			this.Panel.Controls.Add(this.label1);
			this.Panel.Controls.Add(this.TextBoxKopfzeile);
			this.Panel.Controls.Add(this.label2);
			this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.Panel.Location = new System.Drawing.Point(0, 0);
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(728, 144);
			this.Panel.TabIndex = 0;
			// 
			// ComboBoxRechnungsart
			// 
			this.ComboBoxRechnungsart.DefaultValue = null;
			this.ComboBoxRechnungsart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ComboBoxRechnungsart.ItemHeight = 13;
			this.ComboBoxRechnungsart.Konstanten = null;
			this.ComboBoxRechnungsart.Location = new System.Drawing.Point(264, 8);
			this.ComboBoxRechnungsart.Name = "ComboBoxRechnungsart";
			this.ComboBoxRechnungsart.SelectedKonstante = null;
			this.ComboBoxRechnungsart.SelectedKonstanteWert = "";
			this.ComboBoxRechnungsart.Size = new System.Drawing.Size(144, 21);
			this.ComboBoxRechnungsart.TabIndex = 27;
			this.ComboBoxRechnungsart.SelectedIndexChanged += new System.EventHandler(this.ComboBoxRechnungsart_SelectedIndexChanged);
			// 
			// LabelRechnungsart
			// 
			this.LabelRechnungsart.Location = new System.Drawing.Point(8, 8);
			this.LabelRechnungsart.Name = "LabelRechnungsart";
			this.LabelRechnungsart.Size = new System.Drawing.Size(200, 23);
			this.LabelRechnungsart.TabIndex = 26;
			this.LabelRechnungsart.Text = "Belegart";
			// 
			// LabelVonAuftragsnummer
			// 
			this.LabelVonAuftragsnummer.Location = new System.Drawing.Point(8, 40);
			this.LabelVonAuftragsnummer.Name = "LabelVonAuftragsnummer";
			this.LabelVonAuftragsnummer.Size = new System.Drawing.Size(184, 23);
			this.LabelVonAuftragsnummer.TabIndex = 0;
			this.LabelVonAuftragsnummer.Text = "Von Auftragsnummer";
			// 
			// LabelBisAuftragsnummer
			// 
			this.LabelBisAuftragsnummer.Location = new System.Drawing.Point(392, 40);
			this.LabelBisAuftragsnummer.Name = "LabelBisAuftragsnummer";
			this.LabelBisAuftragsnummer.Size = new System.Drawing.Size(48, 23);
			this.LabelBisAuftragsnummer.TabIndex = 0;
			this.LabelBisAuftragsnummer.Text = "bis";
			// 
			// TextBoxVonVerwaltungsnummer
			// 
			this.TextBoxVonVerwaltungsnummer.DefaultValue = null;
			this.TextBoxVonVerwaltungsnummer.KopfzeileItemView = null;
			this.TextBoxVonVerwaltungsnummer.Location = new System.Drawing.Point(264, 40);
			this.TextBoxVonVerwaltungsnummer.MaxLength = 8;
			this.TextBoxVonVerwaltungsnummer.Name = "TextBoxVonVerwaltungsnummer";
			this.TextBoxVonVerwaltungsnummer.SearchColumn = DAL.Auftrag.KopfzeileViewListSortColumns.Bezeichnung;
			this.TextBoxVonVerwaltungsnummer.TabIndex = 2;
			this.TextBoxVonVerwaltungsnummer.Text = "0";
			this.TextBoxVonVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxVonVerwaltungsnummer.Verwaltungsnummer = 0;
			this.TextBoxVonVerwaltungsnummer.KopfzeileChanged += new System.EventHandler(this.TextBoxVonBisKopfzeile_KopfzeileChanged);
			// 
			// TextBoxBisVerwaltungsnummer
			// 
			this.TextBoxBisVerwaltungsnummer.DefaultValue = null;
			this.TextBoxBisVerwaltungsnummer.KopfzeileItemView = null;
			this.TextBoxBisVerwaltungsnummer.Location = new System.Drawing.Point(448, 40);
			this.TextBoxBisVerwaltungsnummer.MaxLength = 68;
			this.TextBoxBisVerwaltungsnummer.Name = "TextBoxBisVerwaltungsnummer";
			this.TextBoxBisVerwaltungsnummer.SearchColumn = DAL.Auftrag.KopfzeileViewListSortColumns.Bezeichnung;
			this.TextBoxBisVerwaltungsnummer.TabIndex = 3;
			this.TextBoxBisVerwaltungsnummer.Text = "0";
			this.TextBoxBisVerwaltungsnummer.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxBisVerwaltungsnummer.Verwaltungsnummer = 0;
			this.TextBoxBisVerwaltungsnummer.KopfzeileChanged += new System.EventHandler(this.TextBoxVonBisKopfzeile_KopfzeileChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 80);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(232, 56);
			this.label1.TabIndex = 0;
			this.label1.Text = "Einzelauswahl von Aufträgen (Hinzufügen mit Eingabe der Auftragsnummer oder F-10 " +
				"Taste)";
			// 
			// TextBoxKopfzeile
			// 
			this.TextBoxKopfzeile.DefaultValue = null;
			this.TextBoxKopfzeile.KopfzeileItemView = null;
			this.TextBoxKopfzeile.Location = new System.Drawing.Point(264, 80);
			this.TextBoxKopfzeile.MaxLength = 8;
			this.TextBoxKopfzeile.Name = "TextBoxKopfzeile";
			this.TextBoxKopfzeile.SearchColumn = DAL.Auftrag.KopfzeileViewListSortColumns.Bezeichnung;
			this.TextBoxKopfzeile.TabIndex = 4;
			this.TextBoxKopfzeile.Text = "0";
			this.TextBoxKopfzeile.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxKopfzeile.Verwaltungsnummer = 0;
			this.TextBoxKopfzeile.KopfzeileChanged += new System.EventHandler(this.TextBoxKopfzeile_KopfzeileChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(392, 80);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(280, 56);
			this.label2.TabIndex = 0;
			this.label2.Text = "Sammel- und Monatsrechnungen müssen den Status \"Auftrag erfaßt\" besitzen, damit s" +
				"ie verarbeitet werden.";
			// 
			// ListViewAngebote
			// 
			this.ListViewAngebote.BkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(225)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.ListViewAngebote.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ListViewAngebote.ImageList = null;
			this.ListViewAngebote.ItemCount = 0;
			this.ListViewAngebote.KopfzeileViewArrayList = null;
			this.ListViewAngebote.KopfzeileViewList = null;
			this.ListViewAngebote.Location = new System.Drawing.Point(0, 144);
			this.ListViewAngebote.Name = "ListViewAngebote";
			this.ListViewAngebote.SelectedItem = -1;
			this.ListViewAngebote.Size = new System.Drawing.Size(728, 288);
			this.ListViewAngebote.SortColumn = null;
			this.ListViewAngebote.TabIndex = 5;
			// 
			// FakturierungsfreigabeControl
			// 
			this.Controls.Add(this.ListViewAngebote);
			this.Controls.Add(this.Panel);
			this.HeaderText = "Freigabe von Aufträgen zur Fakturierung";
			this.Name = "FakturierungsfreigabeControl";
			this.Size = new System.Drawing.Size(728, 432);
			this.Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion



		#region Eventhandler
		public virtual void Create(object sender, System.EventArgs e)
		{
			Cursor oldC = this.Cursor;
			this.Cursor = Cursors.WaitCursor;

			int Vonauftragsnummer = 0;
			int Bisauftragsnummer = 0;

			// This cast sits outside the try block, so a missing selection throws instead of
			// showing the message below.
			int Rechnungsart = ((DAL.Konstante.KonstanteItemView)this.ComboBoxRechnungsart.SelectedItem).Nummer;
			try
			{
				// Both texts must parse as whole numbers; for example "12a" shows the message and
				// returns with the cursor restored.
				Vonauftragsnummer = int.Parse(this.TextBoxVonVerwaltungsnummer.Text);
				Bisauftragsnummer = int.Parse(this.TextBoxBisVerwaltungsnummer.Text);
			}
			catch (Exception)
			{
				MessageBox.Show("Bitte gültige Auftragsnummern eingeben.", "Meldung");
				this.Cursor = oldC;
				return;
			}

			// Range hits are added to the list the user already built, so single picks and the
			// range are released together.
			ArrayList Aufträge = ListViewAngebote.KopfzeileViewArrayList;
			if (Aufträge == null) Aufträge = new ArrayList();

			// The range is matched against the unfiltered order list, not the list filtered by
			// Rechnungsart. For example, Von 100 and Bis 105 adds orders 100 through 105, and Von
			// 105 with Bis 100 adds none.
			KopfzeileViewList kvl = _FirmenDaten.AuftragViewList(DAL.Kontakt.KontaktItemView.AlleAdressen, false);
			foreach (KopfzeileItemView kziv in kvl)
			{
				try
				{
					if (kziv.Verwaltungsnummer < Vonauftragsnummer) continue;
					if (kziv.Verwaltungsnummer > Bisauftragsnummer) continue;

					// Contains keeps an order that is already in the list from being added twice.
					if (Aufträge.Contains(kziv)) continue;
					Aufträge.Add(kziv);
				}
				catch (Exception)
				{
				}
			}

			if (Aufträge.Count == 0) 
			{
				MessageBox.Show("Es wurde keine Auswahl getroffen.", "Meldung");
				this.Cursor = oldC;
				return;
			}

			Aufträge_freigeben(Aufträge, Rechnungsart);

			// After releasing, the lists are reloaded. SetNewViewlist assigns the filtered list to
			// TextBoxKopfzeile, but the next line replaces it with the full order list.
			kvl = _FirmenDaten.AuftragViewList(DAL.Kontakt.KontaktItemView.AlleAdressen, false);
			this.SetNewViewlist();
			this.TextBoxKopfzeile.KopfzeileViewList = kvl;
			// Clears the shared list in place, so the next selection starts empty.
			if (this.ListViewAngebote.KopfzeileViewArrayList != null) this.ListViewAngebote.KopfzeileViewArrayList.Clear();
			this.ListViewAngebote.Refresh();

			this.Cursor = oldC;
		}

		private void TextBoxKopfzeile_KopfzeileChanged(object sender, System.EventArgs e)
		{
			KopfzeileItemView kziv = this.TextBoxKopfzeile.KopfzeileItemView;
			if (kziv == null) return;

			ArrayList Aufträge = this.ListViewAngebote.KopfzeileViewArrayList;
			if (Aufträge == null) Aufträge = new ArrayList();

			// An order already in the list, compared with ==, is not added again.
			foreach (KopfzeileItemView zwkziv in Aufträge) if (zwkziv == kziv) return;
			Aufträge.Add(kziv);
			// Assigned back because the list may have been created new just above.
			this.ListViewAngebote.KopfzeileViewArrayList = Aufträge;
		}

		/// <summary>
		/// Runs only when both boxes resolve to orders, and it replaces the whole list, discarding
		/// single picks. For example, Von 200 with Bis 150 leaves the list unchanged.
		/// </summary>
		private void TextBoxVonBisKopfzeile_KopfzeileChanged(object sender, System.EventArgs e)
		{
			if (this.TextBoxVonVerwaltungsnummer.KopfzeileItemView == null) return;
			if (this.TextBoxBisVerwaltungsnummer.KopfzeileItemView == null) return;

			int Vonverwaltungsnummer = this.TextBoxVonVerwaltungsnummer.KopfzeileItemView.Verwaltungsnummer;
			int Bisverwaltungsnummer = this.TextBoxBisVerwaltungsnummer.KopfzeileItemView.Verwaltungsnummer;

			if (Vonverwaltungsnummer > Bisverwaltungsnummer) return;
			ArrayList Aufträge = new ArrayList();
			KopfzeileViewList kvl = _FirmenDaten.AuftragViewList(DAL.Kontakt.KontaktItemView.AlleAdressen, false);

			foreach (KopfzeileItemView kziv in kvl)
			{
				if (kziv.Verwaltungsnummer < Vonverwaltungsnummer) continue;
				if (kziv.Verwaltungsnummer > Bisverwaltungsnummer) continue;

				Aufträge.Add(kziv);
			}
			this.ListViewAngebote.KopfzeileViewArrayList = Aufträge;
		}

		/// <summary>
		/// Removes the order selected in the list view, if it is in the list, and reassigns the
		/// list so the view updates.
		/// </summary>
		private void RemoveAngebot_Click(object sender, System.EventArgs e)
		{
			KopfzeileItemView kziv = this.ListViewAngebote.SelectedKopfzeileView;
			if (kziv == null) return;

			ArrayList Aufträge = this.ListViewAngebote.KopfzeileViewArrayList;
			if (Aufträge == null) return;
			if (Aufträge.Contains(kziv) == false) return;

			Aufträge.Remove(kziv);
			this.ListViewAngebote.KopfzeileViewArrayList = Aufträge;
		}


		#endregion

		private void ComboBoxRechnungsart_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.SetNewViewlist();		
		}



		/// <summary>
		/// Each order is reloaded into its own AuftragKopfzeile. Orders of another Rechnungsart are
		/// skipped. When Rechnungsart is not 0, the status must be at least Auftrag_erfasst, and
		/// orders already at or above the release status are skipped. The rest get that status and
		/// are updated.
		/// </summary>
		private void Aufträge_freigeben(ArrayList Rechnungen, int Rechnungsart)
		{

			DAL.Konstante.KonstanteItemView FakturierungFreigegeben = ((DAL.Stammdaten.FirmenStammdaten)_FirmenDaten).Programmsteuerkonstanten.Auftrag_für_Fakturierung_frei;
			DAL.Konstante.KonstanteItemView Lieferschein_gedruckt = ((DAL.Stammdaten.FirmenStammdaten)_FirmenDaten).Programmsteuerkonstanten.Lieferschein_gedruckt;


			foreach (KopfzeileItemView kopfview in Rechnungen)
			{
				AuftragKopfzeile ak = new AuftragKopfzeile((FirmenStammdaten)_FirmenDaten, false);
				try
				{
					(ak).Refresh(kopfview, ((DAL.Stammdaten.FirmenStammdaten)_FirmenDaten).Konstanten);
					KopfzeileItem kzi = (KopfzeileItem)ak;
					if (kzi.Rechnungsart.Nummer != Rechnungsart) continue;

					if (Rechnungsart != 0)
					{
						if (kzi.Status.Nummer < ((DAL.Stammdaten.FirmenStammdaten)_FirmenDaten).Programmsteuerkonstanten.Auftrag_erfasst.Nummer) continue;
					}

					if (kzi.Status.Nummer >= FakturierungFreigegeben.Nummer) continue;	// bereits freigegeben

					kzi.Status = FakturierungFreigegeben;
					((DAL.Common.DALItem)ak).Update();
				}
				catch (Exception ex)
				{
					// A failure is reported for that order only, and the loop goes on with the
					// next one.
					MessageBox.Show("Auftrag " + kopfview.Verwaltungsnummer + " konnte nicht freigegeben werden: " + ex.Message, "Meldung");
				}
			}
		}

	}
}
