/*
 * Builds dunning letters for overdue open items and prints or previews them. RefreshMahnungsliste
 * filters the company's open-items list by nonzero balance, a due date before the dunning date and
 * an account range, then puts the result into the list view. Edits to either account box or to the
 * date rerun that filter. Print and PrintPreview both refresh the list first, collect the distinct
 * accounts in it and call PrepareReport for each one. PrepareReport drops accounts whose overdue
 * balance does not exceed the minimum, can raise and save each item's dunning counter, and builds
 * one Mahnung per account.
 */
#region Using Directives
using System;
using System.Data.OleDb;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Teslab.OwnerDataListView;

using DAL.Common;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Kontakt.Forms;
using DAL.Rechnungsjournal;
using DAL.Rechnungsjournal.Forms;
using DAL.Stammdaten;
using DAL.Stammdaten.Forms;
using DAL.Auftragsbearbeitung.Reports;
using DAL.Auftragsbearbeitung;
#endregion

namespace DAL.Auftragsbearbeitung
{
	/// <summary>
	/// Summary description for MahnungDruckControl.
	/// </summary>
	public class MahnungDruckControl : ControlBaseFirmenDaten, ControlPrint
	{
		private System.Windows.Forms.Label LabelMahnzaehler;
		private System.Windows.Forms.CheckBox CheckBoxMahnzaehler;
		private System.Windows.Forms.Label LabelMahndatum;
		private System.Windows.Forms.Label LabelKontaktNrVon;
		private TextBoxKontakt TextBoxKontaktNummerVon;
		private TextBoxKontakt TextBoxKontaktNummerBis;
		private System.Windows.Forms.Label LabelKontaktNrBis;
		private System.Windows.Forms.DateTimePicker DTPMahndatum;
		private System.Windows.Forms.CheckBox CheckBoxMahnspesen;
		private System.Windows.Forms.Label LabelMahnspesen;
		private OffenePostenItemListView Mahnungsliste;
		private System.Windows.Forms.Label LabelMindestbetrag;
		protected Teslab.DoubleTextBox.DoubleTextBox TextBoxMindestbetrag;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.CheckBox chkFirmenLogo;
		private Teslab.AutoScalePanel.AutoScalePanel Panel;

	
		/// <summary>
		/// Passes null company data and adds no menu entries, unlike the constructor below.
		/// </summary>
		public MahnungDruckControl() : base(null)
		{
			InitializeComponent();
		}

		public MahnungDruckControl(FirmenDaten fd) : base(fd)
		{
			InitializeComponent();

			// F10 only redraws the list through UpdateView and does not rerun the filter.
			AddMenuItem("Suchen", new EventHandler(Search), Shortcut.F10);
			AddMenuItem("Drucken", new EventHandler(Print), Shortcut.F8);
			AddMenuItem("Druckvorschau", new EventHandler(PrintPreview), Shortcut.F9);
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			UpdateView();
		}

		#region ControlBaseFirmenDaten

		public override void InitViewLists()
		{
			if (DesignMode)
				return;

			// Assigning the date can raise ValueChanged and run RefreshMahnungsliste early. The
			// call at the end rebuilds the list once the range and contact list are set.
			DTPMahndatum.Value = DateTime.Now;
			
			//Kontaktnummer --> Kontaktview nach Änderung holen
			TextBoxKontaktNummerVon.AllowNewKontaktnummer = true;
			TextBoxKontaktNummerBis.AllowNewKontaktnummer = true;
			// 0 to 999999 spans every number the six-character boxes can hold.
			TextBoxKontaktNummerVon.Text = "0";
			TextBoxKontaktNummerBis.Text = "999999";

			TextBoxKontaktNummerVon.KontaktViewList = _FirmenDaten.KontaktViewList;
			TextBoxKontaktNummerBis.KontaktViewList = _FirmenDaten.KontaktViewList;

			Mahnungsliste.OffenePostenViewArrayList = null;
			Mahnungsliste.OffenePostenViewList = null;

			RefreshMahnungsliste();
		}
		#endregion

		/// <summary>
		/// The top panel holds the filters and the list fills the rest. Both account boxes and the
		/// date picker share the KontaktChanged handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
			this.chkFirmenLogo = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.TextBoxMindestbetrag = new Teslab.DoubleTextBox.DoubleTextBox();
			this.CheckBoxMahnspesen = new System.Windows.Forms.CheckBox();
			this.LabelMahnspesen = new System.Windows.Forms.Label();
			this.TextBoxKontaktNummerBis = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.LabelKontaktNrBis = new System.Windows.Forms.Label();
			this.TextBoxKontaktNummerVon = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.LabelKontaktNrVon = new System.Windows.Forms.Label();
			this.DTPMahndatum = new System.Windows.Forms.DateTimePicker();
			this.LabelMahndatum = new System.Windows.Forms.Label();
			this.CheckBoxMahnzaehler = new System.Windows.Forms.CheckBox();
			this.LabelMahnzaehler = new System.Windows.Forms.Label();
			this.LabelMindestbetrag = new System.Windows.Forms.Label();
			this.Mahnungsliste = new DAL.Rechnungsjournal.Forms.OffenePostenItemListView();
			this.Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Controls.Add(this.chkFirmenLogo);
			this.Panel.Controls.Add(this.label1);
			this.Panel.Controls.Add(this.TextBoxMindestbetrag);
			this.Panel.Controls.Add(this.CheckBoxMahnspesen);
			this.Panel.Controls.Add(this.LabelMahnspesen);
			this.Panel.Controls.Add(this.TextBoxKontaktNummerBis);
			this.Panel.Controls.Add(this.LabelKontaktNrBis);
			this.Panel.Controls.Add(this.TextBoxKontaktNummerVon);
			this.Panel.Controls.Add(this.LabelKontaktNrVon);
			this.Panel.Controls.Add(this.DTPMahndatum);
			this.Panel.Controls.Add(this.LabelMahndatum);
			this.Panel.Controls.Add(this.CheckBoxMahnzaehler);
			this.Panel.Controls.Add(this.LabelMahnzaehler);
			this.Panel.Controls.Add(this.LabelMindestbetrag);
			this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.Panel.Location = new System.Drawing.Point(0, 0);
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(720, 184);
			this.Panel.TabIndex = 60;
			// 
			// TextBoxMindestbetrag
			// 
			this.TextBoxMindestbetrag.AllowNegativeNumbers = false;
			this.TextBoxMindestbetrag.Decimal = ((int)(0));
			this.TextBoxMindestbetrag.Location = new System.Drawing.Point(174, 136);
			this.TextBoxMindestbetrag.Name = "TextBoxMindestbetrag";
			this.TextBoxMindestbetrag.TabIndex = 81;
			this.TextBoxMindestbetrag.Text = "2";
			this.TextBoxMindestbetrag.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxMindestbetrag.Value = 2;
			// 
			// LabelMindestbetrag
			// 
			this.LabelMindestbetrag.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelMindestbetrag.Location = new System.Drawing.Point(8, 136);
			this.LabelMindestbetrag.Name = "LabelMindestbetrag";
			this.LabelMindestbetrag.Size = new System.Drawing.Size(136, 23);
			this.LabelMindestbetrag.TabIndex = 68;
			this.LabelMindestbetrag.Text = "Mindestbetrag";
			// 
			// chkFirmenLogo
			// 
			this.chkFirmenLogo.Location = new System.Drawing.Point(175, 160);
			this.chkFirmenLogo.Name = "chkFirmenLogo";
			this.chkFirmenLogo.Size = new System.Drawing.Size(64, 16);
			this.chkFirmenLogo.TabIndex = 83;
			this.chkFirmenLogo.Text = "Ja";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 160);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 23);
			this.label1.TabIndex = 82;
			this.label1.Text = "Firmenlogo drucken";
			// 
			// CheckBoxMahnspesen
			// 
			this.CheckBoxMahnspesen.Location = new System.Drawing.Point(175, 33);
			this.CheckBoxMahnspesen.Name = "CheckBoxMahnspesen";
			this.CheckBoxMahnspesen.Size = new System.Drawing.Size(64, 16);
			this.CheckBoxMahnspesen.TabIndex = 71;
			this.CheckBoxMahnspesen.Text = "Ja";
			// 
			// LabelMahnspesen
			// 
			this.LabelMahnspesen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelMahnspesen.Location = new System.Drawing.Point(8, 35);
			this.LabelMahnspesen.Name = "LabelMahnspesen";
			this.LabelMahnspesen.Size = new System.Drawing.Size(152, 23);
			this.LabelMahnspesen.TabIndex = 70;
			this.LabelMahnspesen.Text = "Mahnspesen verrechnen";
			// 
			// TextBoxKontaktNummerBis
			// 
			this.TextBoxKontaktNummerBis.DefaultValue = null;
			this.TextBoxKontaktNummerBis.KontaktView = null;
			this.TextBoxKontaktNummerBis.Location = new System.Drawing.Point(174, 108);
			this.TextBoxKontaktNummerBis.MaxLength = 6;
			this.TextBoxKontaktNummerBis.Name = "TextBoxKontaktNummerBis";
			this.TextBoxKontaktNummerBis.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.KontaktNummer;
			this.TextBoxKontaktNummerBis.TabIndex = 69;
			this.TextBoxKontaktNummerBis.Text = "999999";
			this.TextBoxKontaktNummerBis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxKontaktNummerBis.KontaktChanged += new System.EventHandler(this.KontaktChanged);
			// 
			// LabelKontaktNrBis
			// 
			this.LabelKontaktNrBis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelKontaktNrBis.Location = new System.Drawing.Point(8, 112);
			this.LabelKontaktNrBis.Name = "LabelKontaktNrBis";
			this.LabelKontaktNrBis.Size = new System.Drawing.Size(136, 23);
			this.LabelKontaktNrBis.TabIndex = 68;
			this.LabelKontaktNrBis.Text = "Kundennummer bis";
			// 
			// TextBoxKontaktNummerVon
			// 
			this.TextBoxKontaktNummerVon.DefaultValue = null;
			this.TextBoxKontaktNummerVon.KontaktView = null;
			this.TextBoxKontaktNummerVon.Location = new System.Drawing.Point(174, 84);
			this.TextBoxKontaktNummerVon.MaxLength = 6;
			this.TextBoxKontaktNummerVon.Name = "TextBoxKontaktNummerVon";
			this.TextBoxKontaktNummerVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.KontaktNummer;
			this.TextBoxKontaktNummerVon.TabIndex = 67;
			this.TextBoxKontaktNummerVon.Text = "0";
			this.TextBoxKontaktNummerVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.TextBoxKontaktNummerVon.KontaktChanged += new System.EventHandler(this.KontaktChanged);
			// 
			// LabelKontaktNrVon
			// 
			this.LabelKontaktNrVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelKontaktNrVon.Location = new System.Drawing.Point(7, 86);
			this.LabelKontaktNrVon.Name = "LabelKontaktNrVon";
			this.LabelKontaktNrVon.Size = new System.Drawing.Size(136, 23);
			this.LabelKontaktNrVon.TabIndex = 66;
			this.LabelKontaktNrVon.Text = "Kundennummer von";
			// 
			// DTPMahndatum
			// 
			this.DTPMahndatum.Location = new System.Drawing.Point(174, 60);
			this.DTPMahndatum.Name = "DTPMahndatum";
			this.DTPMahndatum.Size = new System.Drawing.Size(192, 20);
			this.DTPMahndatum.TabIndex = 65;
			this.DTPMahndatum.ValueChanged += new System.EventHandler(this.KontaktChanged);
			// 
			// LabelMahndatum
			// 
			this.LabelMahndatum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelMahndatum.Location = new System.Drawing.Point(7, 62);
			this.LabelMahndatum.Name = "LabelMahndatum";
			this.LabelMahndatum.Size = new System.Drawing.Size(152, 23);
			this.LabelMahndatum.TabIndex = 64;
			this.LabelMahndatum.Text = "Mahndatum";
			// 
			// CheckBoxMahnzaehler
			// 
			this.CheckBoxMahnzaehler.Location = new System.Drawing.Point(175, 12);
			this.CheckBoxMahnzaehler.Name = "CheckBoxMahnzaehler";
			this.CheckBoxMahnzaehler.Size = new System.Drawing.Size(64, 16);
			this.CheckBoxMahnzaehler.TabIndex = 63;
			this.CheckBoxMahnzaehler.Text = "Ja";
			// 
			// LabelMahnzaehler
			// 
			this.LabelMahnzaehler.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelMahnzaehler.Location = new System.Drawing.Point(8, 13);
			this.LabelMahnzaehler.Name = "LabelMahnzaehler";
			this.LabelMahnzaehler.Size = new System.Drawing.Size(152, 23);
			this.LabelMahnzaehler.TabIndex = 62;
			this.LabelMahnzaehler.Text = "Mahnzähler erhöhen";
			// 
			// Mahnungsliste
			// 
			this.Mahnungsliste.BackColor = System.Drawing.SystemColors.Info;
			this.Mahnungsliste.BkColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(225)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.Mahnungsliste.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Mahnungsliste.ImageList = null;
			this.Mahnungsliste.ItemCount = 0;
			this.Mahnungsliste.Location = new System.Drawing.Point(0, 184);
			this.Mahnungsliste.Name = "Mahnungsliste";
			this.Mahnungsliste.OffenePostenViewArrayList = null;
			this.Mahnungsliste.OffenePostenViewList = null;
			this.Mahnungsliste.SelectedItem = -1;
			this.Mahnungsliste.Size = new System.Drawing.Size(720, 320);
			this.Mahnungsliste.SortColumn = null;
			this.Mahnungsliste.TabIndex = 61;
			// 
			// MahnungDruckControl
			// 
			this.Controls.Add(this.Mahnungsliste);
			this.Controls.Add(this.Panel);
			this.HeaderText = "Mahnungen drucken";
			this.Name = "MahnungDruckControl";
			this.ProgID = "D280:";
			this.Size = new System.Drawing.Size(720, 504);
			this.Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Only repaints the list view. The data it shows is set by RefreshMahnungsliste.
		/// </summary>
		public override void UpdateView()
		{
			SuspendLayout();

			Mahnungsliste.Refresh();
				
			ResumeLayout();
		}

		#region ControlPrint

		/// <summary>
		/// The list is rebuilt first so the letters match the current filters. Each account gets at
		/// most one letter, printed as one copy.
		/// </summary>
		public void Print(object sender, EventArgs e)
		{
			RefreshMahnungsliste();

			ArrayList alKontonummern = new ArrayList();
			ArrayList Mahnungen = new ArrayList();

			//alle Kontonummern holen, die in den Mahnungen vorkommen
			foreach (OffenePostenItemView item in Mahnungsliste.OffenePostenViewArrayList)
				if (alKontonummern.IndexOf(item.Konto, 0) == -1)
					alKontonummern.Add(item.Konto);

			//Für jede Kontonummer eine Mahnung erstellen
			Mahnung rh = null;
			// Accounts keep first-seen order, and IndexOf keeps out duplicates. For example, items
			// for accounts 5, 7 and 5 give 5 and 7.
			foreach (int iKdNr in alKontonummern)
			{
				rh = PrepareReport(iKdNr, TextBoxMindestbetrag.Value);
				if (rh != null)
					Mahnungen.Add(rh);
			}

			//Mahnungen drucken
			foreach (Mahnung rhUeb in Mahnungen)
			{
				rhUeb.PrintToPrinter(1);
			}

			// Unchecked so that a repeated run does not raise the dunning counters again.
			CheckBoxMahnzaehler.Checked = false;
		}

		/// <summary>
		/// Same steps as Print, but each letter is shown in a preview. When the box is checked,
		/// counters are still raised and saved.
		/// </summary>
		public void PrintPreview(object sender, EventArgs e)
		{
			RefreshMahnungsliste();

			ArrayList alKontonummern = new ArrayList();
			ArrayList Mahnungen = new ArrayList();

			//alle Kontonummern holen, die in den Mahnungen vorkommen
			foreach (OffenePostenItemView item in Mahnungsliste.OffenePostenViewArrayList)
				if (alKontonummern.IndexOf(item.Konto, 0) == -1)
					alKontonummern.Add(item.Konto);

			//Für jede Kontonummer eine Mahnung erstellen
			Mahnung rh = null;
			foreach (int iKdNr in alKontonummern)
			{
				rh = PrepareReport(iKdNr, TextBoxMindestbetrag.Value);
				if (rh != null)
					Mahnungen.Add(rh);
			}

			//Mahnungen zeigen
			foreach (Mahnung rhGut in Mahnungen)
			{
				MLReportPreview.Show(rhGut);
			}

			CheckBoxMahnzaehler.Checked = false;
		}

		public void Search(object sender, EventArgs e)
		{
			UpdateView();
		}
		#endregion

	
		private Mahnung PrepareReport(int iKdNr, double Mindestbetrag)
		{
			//Kontaktview holen
			KontaktItemView kiv = null;
			KontaktViewList kvl = _FirmenDaten.KontaktViewList;
			// kiv stays null when no contact has this number.
			int idx = kvl.IndexOf(KontaktViewListSortColumns.KontaktNummer, iKdNr, true);
			if (idx != -1)
				kiv = kvl[idx] as KontaktItemView;

			//Items, die diese Kontonummer haben sammeln
			ArrayList alKundenKonto = new ArrayList();
			string Währung = "";
			foreach (object o in Mahnungsliste.OffenePostenViewArrayList)
			{
				OffenePostenItemView oiv = (OffenePostenItemView)o;

				if (oiv.Konto == iKdNr)
				{
					alKundenKonto.Add(oiv);
					// If the account's items differ in currency, the last matching item wins.
					Währung = oiv.Währung;
				}
			}

			//Offene Posten des Kunden gesamt holen
			double lOffenePostenGesamt = 0;
			// This total covers all open items of the account in the full list, not only the
			// overdue ones. It can therefore exceed the overdue sum.
			foreach (OffenePostenItemView apv in _FirmenDaten.OffenePostenViewList(false, KontaktItemView.AlleAdressen))
			{
				if (apv.Konto == iKdNr)
				{
					lOffenePostenGesamt +=apv.Auftragswert-apv.Zahlung;
				}
			}
		
			double offenerBetrag = 0;

			foreach (OffenePostenItemView oiv in alKundenKonto)
			{
				double iOffenerBetrag = oiv.Auftragswert - oiv.Zahlung;
				offenerBetrag += iOffenerBetrag;
			}

			// The sum is rounded to cents and the test is strict. With a minimum of 2, a balance
			// of 2.00 gives no letter and 2.01 gives one.
			offenerBetrag = Math.Round(offenerBetrag, 2);

			// wenn die Summe der fälligen Posten den Mindestbetrag nicht überschreitet
			// nicht drucken
			if (offenerBetrag <= Mindestbetrag)
				return null;

			//Offene Posten für diese Kontonummer sammeln
			ArrayList ol = new ArrayList();
			OffenePosten op = new OffenePosten(_FirmenDaten);
			foreach (object o in alKundenKonto)
			{
				op = new OffenePosten(_FirmenDaten);
				OffenePostenItemView oiv = (OffenePostenItemView)o;
				op.Refresh(oiv);
				int i = ol.Add(op);
							
				// Each counter is written back before the report exists, so the saved increment
				// does not depend on the later print or preview.
				if (CheckBoxMahnzaehler.Checked)
				{
					OffenePostenItem opn = op;
					opn.Mahnzahl += 1;
					op.Update();
				}
			}

			//Mahnung erstellen
			return new Mahnung(kiv, DTPMahndatum.Value, ol, lOffenePostenGesamt, _FirmenDaten, CheckBoxMahnspesen.Checked, Währung, chkFirmenLogo.Checked);
		}

		private void RefreshMahnungsliste()
		{
			//Kundennummer ist empty --> diese auf default wert Von=0, Bis=999999 setzen
			if (TextBoxKontaktNummerVon.Text == "")
				TextBoxKontaktNummerVon.Text = "0";
			if (TextBoxKontaktNummerBis.Text == "")
				TextBoxKontaktNummerBis.Text = "999999";

			//alle OffenePosten im gewünschten Bereich holen
			ArrayList alRList = new ArrayList();
			// Empty boxes were reset above, but other non-numeric text makes Int32.Parse throw.
			int iVon = Int32.Parse(TextBoxKontaktNummerVon.Text);
			int iBis = Int32.Parse(TextBoxKontaktNummerBis.Text);

			//alle unbezahlten Rechnungen aufsteigend nach Kontonummern holen
			foreach (OffenePostenItemView opv in _FirmenDaten.OffenePostenViewList(false, KontaktItemView.AlleAdressen))
			{
				// Negative balances also pass. The due date must be strictly earlier than the
				// picker value, including its time of day.
				if ((opv.Auftragswert - opv.Zahlung != 0) &&
					 (opv.Fällig < DTPMahndatum.Value))		//nur Mahnungen erstellen, wenn Fälligkeitsdatum vorüber ist
				{
					// Both range ends are inclusive.
					if (opv.Konto >= iVon && opv.Konto <= iBis)
					{
						alRList.Add(opv);
					}
				}
			}

			//Mahnungsliste setzen
			Mahnungsliste.OffenePostenViewArrayList = alRList;
			UpdateView();
		}

		private string MakeReportDescription()
		{
			string Description = String.Empty;

			
			return Description;
		}

		/// <summary>
		/// Shared by both account boxes and the date picker, so any change rebuilds the list.
		/// </summary>
		private void KontaktChanged(object sender, EventArgs e)
		{
			RefreshMahnungsliste();
		}
	}
}
