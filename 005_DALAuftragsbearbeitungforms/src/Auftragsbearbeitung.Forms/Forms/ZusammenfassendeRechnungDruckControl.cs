/*
 * Lets the user pick a customer number, a document-date range, an invoice date for the summary and
 * whether to print the logo, then builds a summary invoice report for that customer. Print and
 * PrintPreview both go through PrepareReport, which looks the typed number up in the company's
 * contact list, queries the customer-account table for matching invoices and wraps each row as a
 * ZMRPosition. If the customer is unknown or no invoices fall in the range, the user sees an error
 * box and nothing is printed or previewed. InitViewLists sets the field defaults from the current
 * date and reads the logo flag from the document configuration.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Teslab.Controls;
using DAL.Kontakt;
using DAL.Kontakt.Forms;
using DAL.Konfiguration;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Common.Db;
using DAL.Stammdaten;
using DAL.Firmendaten;
using DAL.Auftragsbearbeitung;
using DAL.Auftragsbearbeitung.Forms ;
using DAL.Auftragsbearbeitung.Reports ;

namespace DAL.Auftragsbearbeitung
{
	public class ZusammenfassendeRechnungDruckControl : DAL.Common.Forms.ControlBaseFirmenDaten, ControlPrint
	{
		private System.Windows.Forms.Label LabelzfRdatum;
		private System.Windows.Forms.Label LabelKontaktNrVon;
		private DAL.Kontakt.Forms.TextBoxKontakt TextBoxKontaktNummerVon;
		private System.Windows.Forms.DateTimePicker DateTimePickerZFRDatum;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker DateTimePickerDatumBis;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker DateTimePickerDatumVon;
		private System.Windows.Forms.CheckBox chkFirmenLogo;
		private Teslab.AutoScalePanel.AutoScalePanel Panel;
	
		/// <summary>
		/// Passes null company data to the base and registers no menu items, so Search, Print and
		/// Preview can be reached only through the other constructor.
		/// </summary>
		public ZusammenfassendeRechnungDruckControl() : base(null)
		{
			this.InitializeComponent () ;
		}

		public ZusammenfassendeRechnungDruckControl(FirmenDaten fd) : base(fd)
		{
			this.InitializeComponent () ;	

			// use menu entry for dialog buttons
			this.AddMenuItem("Suchen", new EventHandler(this.Search), Shortcut.F10);
			this.AddMenuItem("Drucken", new EventHandler(this.Print), Shortcut.F8);
			this.AddMenuItem("Druckvorschau", new EventHandler(this.PrintPreview), Shortcut.F9);
		}

		/// <summary>
		/// After creating, update UI
		/// </summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl ();
			
			this.UpdateView ();
		}

		public override void InitViewLists()
		{
			if (this.DesignMode)
				return;

			// The default range runs from 1 January of the current year to today, and the invoice
			// date also defaults to today.
			DateTimePickerDatumVon.Value = new DateTime(DateTime.Today.Year,1,1);
			DateTimePickerDatumBis.Value = DateTime.Today;
			DateTimePickerZFRDatum.Value = DateTime.Today;

			TextBoxKontaktNummerVon.AllowNewKontaktnummer = true;
			TextBoxKontaktNummerVon.Text = "0";
			
			TextBoxKontaktNummerVon.KontaktViewList = _FirmenDaten.KontaktViewList;

			
			DAL.Konfiguration.Konfiguration a_konfiguration;
			a_konfiguration = new DAL.Konfiguration.Konfiguration( _FirmenDaten.Database.ServerConnection, _FirmenDaten.Tabellennamen  );
			a_konfiguration.Refresh(KonfigurationKennung.Beleginformation,0);

			// Any exception while reading the logo setting leaves the checkbox unchecked instead
			// of stopping initialisation.
			try
			{			
				BelegKonfigurationItem k = new BelegKonfigurationItem(a_konfiguration);
				chkFirmenLogo.Checked = k[BelegKonfigId.ProduktbildAufBelegenDrucken];
			}
			catch 
			{
				chkFirmenLogo.Checked = false;
			}
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
			this.DateTimePickerDatumBis = new System.Windows.Forms.DateTimePicker();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.DateTimePickerDatumVon = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.TextBoxKontaktNummerVon = new DAL.Kontakt.Forms.TextBoxKontakt();
			this.LabelKontaktNrVon = new System.Windows.Forms.Label();
			this.DateTimePickerZFRDatum = new System.Windows.Forms.DateTimePicker();
			this.LabelzfRdatum = new System.Windows.Forms.Label();
			this.chkFirmenLogo = new System.Windows.Forms.CheckBox();
			this.Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Controls.Add(this.DateTimePickerDatumBis);
			this.Panel.Controls.Add(this.label3);
			this.Panel.Controls.Add(this.label2);
			this.Panel.Controls.Add(this.DateTimePickerDatumVon);
			this.Panel.Controls.Add(this.chkFirmenLogo);
			this.Panel.Controls.Add(this.label1);
			this.Panel.Controls.Add(this.TextBoxKontaktNummerVon);
			this.Panel.Controls.Add(this.LabelKontaktNrVon);
			this.Panel.Controls.Add(this.DateTimePickerZFRDatum);
			this.Panel.Controls.Add(this.LabelzfRdatum);
			this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.Panel.Location = new System.Drawing.Point(0, 0);
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(720, 109);
			this.Panel.TabIndex = 60;
			// 
			// DateTimePickerDatumBis
			// 
			this.DateTimePickerDatumBis.Location = new System.Drawing.Point(434, 27);
			this.DateTimePickerDatumBis.Name = "DateTimePickerDatumBis";
			this.DateTimePickerDatumBis.Size = new System.Drawing.Size(192, 20);
			this.DateTimePickerDatumBis.TabIndex = 21;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, 
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(394, 29);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(34, 23);
			this.label3.TabIndex = 86;
			this.label3.Text = "bis";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, 
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(5, 29);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(136, 23);
			this.label2.TabIndex = 85;
			this.label2.Text = "Belegdatum von";
			// 
			// DateTimePickerDatumVon
			// 
			this.DateTimePickerDatumVon.Location = new System.Drawing.Point(173, 27);
			this.DateTimePickerDatumVon.Name = "DateTimePickerDatumVon";
			this.DateTimePickerDatumVon.Size = new System.Drawing.Size(192, 20);
			this.DateTimePickerDatumVon.TabIndex = 20;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, 
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(6, 77);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(152, 23);
			this.label1.TabIndex = 82;
			this.label1.Text = "Firmenlogo drucken";
			// 
			// TextBoxKontaktNummerVon
			// 
			this.TextBoxKontaktNummerVon.DefaultValue = null;
			this.TextBoxKontaktNummerVon.KontaktView = null;
			this.TextBoxKontaktNummerVon.Location = new System.Drawing.Point(172, 3);
			this.TextBoxKontaktNummerVon.MaxLength = 6;
			this.TextBoxKontaktNummerVon.Name = "TextBoxKontaktNummerVon";
			this.TextBoxKontaktNummerVon.SearchColumn = DAL.Kontakt.KontaktViewListSortColumns.Kontaktnummer;
			this.TextBoxKontaktNummerVon.Size = new System.Drawing.Size(100, 20);
			this.TextBoxKontaktNummerVon.TabIndex = 10;
			this.TextBoxKontaktNummerVon.Text = "0";
			this.TextBoxKontaktNummerVon.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// LabelKontaktNrVon
			// 
			this.LabelKontaktNrVon.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, 
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0)));
			this.LabelKontaktNrVon.Location = new System.Drawing.Point(5, 5);
			this.LabelKontaktNrVon.Name = "LabelKontaktNrVon";
			this.LabelKontaktNrVon.Size = new System.Drawing.Size(136, 23);
			this.LabelKontaktNrVon.TabIndex = 66;
			this.LabelKontaktNrVon.Text = "Kundennummer";
			// 
			// DateTimePickerZFRDatum
			// 
			this.DateTimePickerZFRDatum.Location = new System.Drawing.Point(172, 51);
			this.DateTimePickerZFRDatum.Name = "DateTimePickerZFRDatum";
			this.DateTimePickerZFRDatum.Size = new System.Drawing.Size(192, 20);
			this.DateTimePickerZFRDatum.TabIndex = 30;
			// 
			// LabelzfRdatum
			// 
			this.LabelzfRdatum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, 
				System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 
				((System.Byte)(0)));
			this.LabelzfRdatum.Location = new System.Drawing.Point(5, 53);
			this.LabelzfRdatum.Name = "LabelzfRdatum";
			this.LabelzfRdatum.Size = new System.Drawing.Size(152, 23);
			this.LabelzfRdatum.TabIndex = 64;
			this.LabelzfRdatum.Text = "ZF-Rechnungsdatum";
			// 
			// chkFirmenLogo
			// 
			this.chkFirmenLogo.Location = new System.Drawing.Point(173, 75);
			this.chkFirmenLogo.Name = "chkFirmenLogo";
			this.chkFirmenLogo.Size = new System.Drawing.Size(64, 16);
			this.chkFirmenLogo.TabIndex = 40;
			this.chkFirmenLogo.Text = "Ja";
			// 
			// ZusammenfassendeRechnungDruckControl
			// 
			this.Controls.Add(this.Panel);
			this.HeaderText = "Zusammenfassende Rechnung drucken";
			this.Name = "ZusammenfassendeRechnungDruckControl";
			this.ProgID = "D280:";
			this.Size = new System.Drawing.Size(720, 504);
			this.Panel.ResumeLayout(false);
			this.Panel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// This only suspends and resumes layout, and Search relies on it, so Search runs no query
		/// of its own.
		/// </summary>
		public override void UpdateView ()
		{
			this.SuspendLayout();
			
			this.ResumeLayout(true);
		}

		public void Print(Object sender, EventArgs e)
		{
			ZusammenfassendeRechnung r = this.PrepareReport(this.TextBoxKontaktNummerVon.Text);
			// A null result means PrepareReport has already shown an error box, so nothing more is
			// done here.
			if (r!=null) r.PrintToPrinter(1);
		}

		public void PrintPreview(Object sender, EventArgs e)
		{
			ZusammenfassendeRechnung r = this.PrepareReport(this.TextBoxKontaktNummerVon.Text);
			if (r!=null) MLReportPreview.Show(r);
		}

		public void Search( Object sender, EventArgs e)
		{		
			this.UpdateView ();
		}


		private ZusammenfassendeRechnung PrepareReport(string Kundennummer)
		{
			KontaktItemView a_kontakt = null;
			KontaktViewList list = _FirmenDaten.KontaktViewList;
			int iKdNr;
			// Text that is not an integer, such as an empty box, gives index -1 and ends in the
			// unknown-customer message below.
			int index = int.TryParse(Kundennummer, out iKdNr) ? list.IndexOf(KontaktViewListSortColumns.Kontaktnummer, iKdNr, true) : -1;

            if (index != -1)
				a_kontakt = (KontaktItemView)list[index];

			string vonDatum = DateTimePickerDatumVon.Value.ToShortDateString();
			// One day is added because the query compares with < at midnight: an end date of the
			// 31st becomes a bound at midnight on the 1st, so invoices dated anywhere on the 31st
			// are included.
			string bisDatum = DateTimePickerDatumBis.Value.AddDays(1).ToShortDateString();

			if (a_kontakt == null)
			{
				MessageBox.Show("Unbekannter Kunde",
								"Selektionsfehler",
								MessageBoxButtons.OK,
								MessageBoxIcon.Error);

				return null;
			}											

			// Selects customer-account rows whose document number is among the invoice numbers of
			// current or archived orders tied to the contact, either as the customer or through an
			// invoice address whose anschriftid is the contact's ID. The left join keeps rows that
			// have no matching document record.
			string sql = @"SELECT kk.beleg_nummer, kk.beleg_datum, kk.auftragswert, be.ustpositionen, be.währung 
 FROM $KUNDENKONTEN$ as kk 
 LEFT OUTER JOIN $BELEGE_RE$ as be ON be.belegnummer = kk.beleg_nummer 
 WHERE kk.Beleg_datum >= '" + vonDatum + @" 00:00:00' and kk.Beleg_datum < '" + bisDatum + @" 00:00:00' 
 and kk.beleg_nummer in ( 
 select rechnungsnummer from $AUFTRÄGE$ where (rechnungsempfänger = '00000000-0000-0000-0000-000000000000' and kundenid = '" +a_kontakt.ID.ToString()+ @"') or (rechnungsempfänger in (select id from $RECHNUNGSANSCHRIFTEN$ where anschriftid = '"+a_kontakt.ID.ToString()+@"')) 
 union all 
 select rechnungsnummer from $ARCHIVAUFTRÄGE$ where (rechnungsempfänger = '00000000-0000-0000-0000-000000000000' and kundenid = '" +a_kontakt.ID.ToString()+ @"') or (rechnungsempfänger in (select id from $RECHNUNGSANSCHRIFTEN$ where anschriftid = '"+a_kontakt.ID.ToString()+@"')) 
 ) 
 ORDER BY kk.beleg_nummer";

			// The $...$ placeholders are table-name tokens and have to be replaced before the
			// command can run.
			sql = _FirmenDaten.Tabellennamen.ReplaceTablenames(sql);
			
			
			DBAL.SQL.Client.SqlCommand cmd = new DBAL.SQL.Client.SqlCommand();
			cmd.CommandText = sql;
			cmd.Connection = _FirmenDaten.Database.ServerConnection;
			cmd.CommandTimeout = 300;
							
			IDataReader dataReader = cmd.ExecuteReader();

			ArrayList data = new ArrayList ();				

			while ( dataReader.Read() == true)
			{
				ZMRPosition p = new ZMRPosition();
				p.Belegnummer = Convert.ToInt32( dataReader["Beleg_nummer"]) ;
				p.Belegdatum = Convert.ToDateTime (dataReader ["Beleg_datum"]) ;
				p.SetUSTPositionen(Convert.ToDouble(dataReader["Auftragswert"]), Convert.ToString(dataReader["USTPositionen"]));
				p.Waehrung = Convert.ToString(dataReader["Währung"]);
				data.Add (p);			
			}

			dataReader.Close();

			if (data.Count == 0)
			{
				MessageBox.Show("Keine Rechnungen im angeführten Zeitraum gefunden",
					"Selektionsfehler",
					MessageBoxButtons.OK,
					MessageBoxIcon.Error);

				return null;
			}


			// The report's currency comes from the first row, which is the lowest document number
			// because the query orders by beleg_nummer.
			string waehrung = ((ZMRPosition)data[0]).Waehrung;

			return new ZusammenfassendeRechnung(
				a_kontakt,
				DateTimePickerZFRDatum.Value,
				data,
				_FirmenDaten,
				waehrung,
				DateTimePickerDatumVon.Value,
				DateTimePickerDatumBis.Value,
				chkFirmenLogo.Checked
				);


		}

		private string MakeReportDescription()
		{
			return "";
		}	
	} 
}
