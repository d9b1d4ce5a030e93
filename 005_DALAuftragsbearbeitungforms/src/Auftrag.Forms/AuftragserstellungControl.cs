/*
 * Turns a set of headers into orders, one order per header. Headers are picked by a from/to number
 * range, or one at a time by entering a number in a third box, which adds the entry to the list
 * view; F7 in the list's context menu removes the selected entry. Create (F2) merges the range
 * matches with the listed entries. For each entry it gets the full header from GetKopfzeile,
 * copies it into an order through AuftragKopfzeile.New, and then shows the created orders together
 * with the number of failures. A subclass sets Kopfzeilen before calling InitViewLists and
 * overrides GetKopfzeile.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Teslab.AutoScalePanel;
using DAL;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Stammdaten;

namespace DAL.Auftrag.Forms
{
	/// <summary>
	/// Steuerelement, mit dessen Hilfe aus mehreren Angeboten Aufträge (pro Angebot ein Auftrag) erstellt werden können.
	/// </summary>
	public class AuftragserstellungControl : ControlBaseFirmenDaten
	{
		protected AutoScalePanel Panel;
		protected Label LabelVonAuftragsnummer;
		protected Label LabelBisAuftragsnummer;
		protected TextBoxKopfzeile TextBoxVonVerwaltungsnummer;
		protected TextBoxKopfzeile TextBoxBisVerwaltungsnummer;
		protected KopfzeileListView ListViewAngebote;
		protected TextBoxKopfzeile TextBoxKopfzeile;
		protected Label label1;

		/// <summary>
		/// The header list that all three number boxes look numbers up in, and that Create scans
		/// for the range.
		/// </summary>
		protected KopfzeileViewList Kopfzeilen = null;
		/// <summary>
		/// Passed to AuftragKopfzeile.New with every copied header.
		/// </summary>
		protected bool CompressPositions = false;
		/// <summary>
		/// When true, each source header is deleted after its order is made, and the list view is
		/// emptied at the end.
		/// </summary>
		protected bool DeleteSourceKopfzeile = false;

		public AuftragserstellungControl() : base(null)
		{
			InitializeComponent();
		}

		public AuftragserstellungControl(FirmenDaten fd) : base(fd)
		{
			InitializeComponent();
			TextBoxVonVerwaltungsnummer.AllowNewNumber = true;
			TextBoxBisVerwaltungsnummer.AllowNewNumber = true;

			AddMenuItem("Aufträge erstellen", new EventHandler(Create), Shortcut.F2);
		}

		protected override void OnCreateControl()
		{ 
			base.OnCreateControl();

			// The context menu is built here rather than in the constructor.
			SortedContextMenu scm = new SortedContextMenu(this);

			scm.AddMenuItem("Angebot aus Liste entfernen", new EventHandler(RemoveAngebot_Click), Shortcut.F7);

			ListViewAngebote.ContextMenu = scm.CreateContextMenu();
		}
 

		public override void InitViewLists()
		{
			if (DesignMode)
				return;
			TextBoxVonVerwaltungsnummer.KopfzeileViewList = Kopfzeilen;
			TextBoxBisVerwaltungsnummer.KopfzeileViewList = Kopfzeilen;
			this.TextBoxKopfzeile.KopfzeileViewList = Kopfzeilen;
		}

		private void InitializeComponent()
		{ 
			Panel = new AutoScalePanel();
			LabelVonAuftragsnummer = new Label();
			LabelBisAuftragsnummer = new Label();
			TextBoxVonVerwaltungsnummer = new TextBoxKopfzeile();
			TextBoxBisVerwaltungsnummer = new TextBoxKopfzeile();
			label1 = new Label();
			this.TextBoxKopfzeile = new TextBoxKopfzeile();
			ListViewAngebote = new KopfzeileListView();
			Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			Panel.Controls.AddRange(
				new Control[] {LabelVonAuftragsnummer, LabelBisAuftragsnummer, TextBoxVonVerwaltungsnummer,
								   TextBoxBisVerwaltungsnummer, label1, this.TextBoxKopfzeile});
			Panel.Dock = DockStyle.Top;
			Panel.Name = "Panel";
			Panel.Size = new Size(584, 112);
			Panel.TabIndex = 0;
			// 
			// LabelVonAuftragsnummer
			// 
			LabelVonAuftragsnummer.Location = new Point(8, 8);
			LabelVonAuftragsnummer.Name = "LabelVonAuftragsnummer";
			LabelVonAuftragsnummer.Size = new Size(184, 23);
			LabelVonAuftragsnummer.TabIndex = 0;
			LabelVonAuftragsnummer.Text = "Von Angebotsnummer";
			// 
			// LabelBisAuftragsnummer
			// 
			LabelBisAuftragsnummer.Location = new Point(392, 8);
			LabelBisAuftragsnummer.Name = "LabelBisAuftragsnummer";
			LabelBisAuftragsnummer.Size = new Size(48, 23);
			LabelBisAuftragsnummer.TabIndex = 0;
			LabelBisAuftragsnummer.Text = "bis";
			// 
			// TextBoxVonVerwaltungsnummer
			// 
			TextBoxVonVerwaltungsnummer.KopfzeileItemView = null;
			TextBoxVonVerwaltungsnummer.Location = new Point(264, 8);
			TextBoxVonVerwaltungsnummer.MaxLength = 8;
			TextBoxVonVerwaltungsnummer.Name = "TextBoxVonVerwaltungsnummer";
			TextBoxVonVerwaltungsnummer.TabIndex = 2;
			TextBoxVonVerwaltungsnummer.Text = "0";
			TextBoxVonVerwaltungsnummer.TextAlign = HorizontalAlignment.Right;
			TextBoxVonVerwaltungsnummer.Verwaltungsnummer = 0;
			// 
			// TextBoxBisVerwaltungsnummer
			// 
			TextBoxBisVerwaltungsnummer.KopfzeileItemView = null;
			TextBoxBisVerwaltungsnummer.Location = new Point(448, 8);
			TextBoxBisVerwaltungsnummer.MaxLength = 8;
			TextBoxBisVerwaltungsnummer.Name = "TextBoxBisVerwaltungsnummer";
			TextBoxBisVerwaltungsnummer.TabIndex = 3;
			TextBoxBisVerwaltungsnummer.Text = "0";
			TextBoxBisVerwaltungsnummer.TextAlign = HorizontalAlignment.Right;
			TextBoxBisVerwaltungsnummer.Verwaltungsnummer = 0;
			// 
			// label1
			// 
			label1.Location = new Point(8, 48);
			label1.Name = "label1";
			label1.Size = new Size(232, 56);
			label1.TabIndex = 0;
			label1.Text =
				"Einzahlauswahl von Angeboten (Hinzufügen mit Eingabe der Auftragsnummer oder F-10 Taste)";
			// 
			// TextBoxKopfzeile
			// 
			this.TextBoxKopfzeile.KopfzeileItemView = null;
			this.TextBoxKopfzeile.Location = new Point(264, 48);
			this.TextBoxKopfzeile.MaxLength = 8;
			this.TextBoxKopfzeile.Name = "TextBoxKopfzeile";
			this.TextBoxKopfzeile.TabIndex = 4;
			this.TextBoxKopfzeile.Text = "0";
			this.TextBoxKopfzeile.TextAlign = HorizontalAlignment.Right;
			this.TextBoxKopfzeile.Verwaltungsnummer = 0;
			this.TextBoxKopfzeile.KopfzeileChanged += new EventHandler(TextBoxKopfzeile_KopfzeileChanged);
			// 
			// ListViewAngebote
			// 
			ListViewAngebote.BkColor = Color.FromArgb(0, 225, 255, 255);
			ListViewAngebote.Dock = DockStyle.Fill;
			ListViewAngebote.ItemCount = 0;
			ListViewAngebote.KopfzeileViewArrayList = null;
			ListViewAngebote.KopfzeileViewList = null;
			ListViewAngebote.Location = new Point(0, 112);
			ListViewAngebote.Name = "ListViewAngebote";
			ListViewAngebote.SelectedItem = -1;
			ListViewAngebote.Size = new Size(584, 320);
			ListViewAngebote.SortColumn = null;
			ListViewAngebote.TabIndex = 5;
			// 
			// AngebotAuftragserstellungControl
			// 
			Controls.AddRange(new Control[] {ListViewAngebote, Panel});
			HeaderText = "Auftragserstellung";
			Name = "AngebotAuftragserstellungControl";
			Size = new Size(584, 432);
			Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#region Methoden zur Erstellung von Aufträgen, hinzufügen neuer Angebote

		public virtual void Create(object sender, EventArgs e)
		{
			// Starts from the entries already in the list view, so singly added offers are kept
			// and range matches are added to them.
			ArrayList al = ListViewAngebote.KopfzeileViewArrayList;

			if (al == null)
				al = new ArrayList();

			foreach (KopfzeileItemView kziv in Kopfzeilen)
			{
				try
				{
					// Both bounds are inclusive and are parsed for each entry. With Von "10" and
					// Bis "20", numbers 10 through 20 are taken. Non-numeric text throws, and the
					// empty catch skips that entry.
					if (kziv.Verwaltungsnummer < int.Parse(TextBoxVonVerwaltungsnummer.Text))
					{
						continue;
					}

					if (kziv.Verwaltungsnummer > int.Parse(TextBoxBisVerwaltungsnummer.Text))
					{
						continue;
					}

					// Prevents an entry that is both listed and inside the range from making two
					// orders.
					if (al.Contains(kziv))
					{
						continue;
					}

					al.Add(kziv);
				}
				catch (Exception)
				{
				}
			}
			if (al.Count == 0)
			{
				MessageBox.Show("Es wurden keine Auswahl getroffen.", "Meldung");
				return;
			}

			// One AuftragKopfzeile object is reused for every source, and a KopfzeileItemView of
			// it is taken right after each New call.
			AuftragKopfzeile auftKopfzeile = new AuftragKopfzeile((FirmenStammdaten) _FirmenDaten, false);

			ArrayList resale = new ArrayList();

			foreach (KopfzeileItemView kviKopfzeile in al)
			{
				try
				{
					Kopfzeile Kopfzeile = GetKopfzeile(kviKopfzeile);
					auftKopfzeile.New(Kopfzeile, CompressPositions, (FirmenStammdaten) _FirmenDaten);
					resale.Add(new KopfzeileItemView(auftKopfzeile));
					// The source is deleted only after New and the view wrapping have succeeded.
					if (DeleteSourceKopfzeile)
						Kopfzeile.Delete();
				}
				catch (Exception ee)
				{
					// A failure is reported for that entry only, and the loop continues with the
					// next one.
					MessageBox.Show(
						"Fehler bei der Auftragserstellung (Verwaltungsnummer : " +
						kviKopfzeile.Verwaltungsnummer + ")\n" + ee.Message, "Fehler",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}

			// For example, 5 selected and 4 created gives the title "Erzeugte Aufträge (1
			// Fehler)".
			int fehleranzahl = al.Count - resale.Count;

			KopfzeileSelectDialog kopfzeileSelectDialog = new KopfzeileSelectDialog();
			kopfzeileSelectDialog.Text = "Erzeugte Aufträge (" + fehleranzahl + " Fehler)";
			kopfzeileSelectDialog.KopfzeileArrayList = resale;
			kopfzeileSelectDialog.ShowDialog();

			if (DeleteSourceKopfzeile)
			{
				ListViewAngebote.KopfzeileViewArrayList = new ArrayList();
			}
		}

		private void TextBoxKopfzeile_KopfzeileChanged(object sender, EventArgs e)
		{
			// Does nothing when the entered number resolved to no header, or when that header is
			// already listed.
			KopfzeileItemView newEkziv = TextBoxKopfzeile.KopfzeileItemView;
			if (newEkziv == null)
				return;

			ArrayList al = ListViewAngebote.KopfzeileViewArrayList;
			if (al == null)
				al = new ArrayList();

			foreach (KopfzeileItemView ekziv in al)
				if (ekziv == newEkziv)
					return;

			al.Add(newEkziv);
			// Assigned back so that a list created here is attached to the view.
			ListViewAngebote.KopfzeileViewArrayList = al;
		}

		private void RemoveAngebot_Click(object sender, EventArgs e)
		{
			KopfzeileItemView kviAngebot = ListViewAngebote.SelectedKopfzeileView;
			if (kviAngebot == null)
				return;

			RemoveAngebot(kviAngebot);
		}

		private void RemoveAngebot(KopfzeileItemView kiv)
		{
			if (kiv == null)
				return;

			ArrayList al = ListViewAngebote.KopfzeileViewArrayList;

			if (al == null || !al.Contains(kiv))
				return;

			al.Remove(kiv);
			ListViewAngebote.KopfzeileViewArrayList = al;
		}
		#endregion


		/// <summary>
		/// The base returns null, so subclasses must supply the header to copy.
		/// </summary>
		protected virtual Kopfzeile GetKopfzeile(KopfzeileItemView kziv)
		{
			return null;
		}

	}
}
