/*
 * Runs one-off database maintenance for the company data held in _FirmenDaten when the start
 * button is clicked. The click handler disables the button, shows a blinking status label and a
 * wait cursor, then calls schema and data routines, restores the UI and reports success. Most
 * steps run only while today's date is before a fixed cutoff, and one runs only when a
 * project-switch text contains a marker. Most routines write SQL with $NAME$ placeholders, turn
 * them into real table names through Tabellennamen.ReplaceTablenames, and execute the result on
 * the shared ServerConnection. Other routines realign invoice and due dates, payment fields, order
 * types, stock movements and order totals across related tables.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using DBAL;
using DBAL.SQL;
using DBAL.SQL.Client;

using DAL.Common;
using DAL.Common.DBAL;
using DAL.Firmendaten;
using DAL.Stammdaten;
using DAL.Artikel;
using DAL.Auftrag;
using DAL.Konstante;
using DAL.Rechnungsjournal;
using DAL.Kontakt;
using DAL.Lagerbuchhaltung;

namespace DAL.Verwaltung.Forms
{
	/// <summary>
	/// Summary for CheckDatabaseControl.
	/// </summary>
	public class CheckDatabaseControl : DAL.Common.Forms.ControlBaseFirmenDaten
	{
		private System.Windows.Forms.Button btnCheckDatabase;
		/// <summary>
		/// Hidden at start; the click handler shows it and sets it blinking while the checks run,
		/// then hides it again so the user sees when work has ended.
		/// </summary>
		private Teslab.BlinkLabel.BlinkLabel lblProgrammState;
		private Teslab.AutoScalePanel.AutoScalePanel Panel;

		/// <summary>
		/// Passes null to the base in place of company data; the database routines here read
		/// _FirmenDaten, so use the other constructor when they must run.
		/// </summary>
		public CheckDatabaseControl() : base(null)
		{   
			InitializeComponent();
		}

		public CheckDatabaseControl(FirmenDaten fd) : base(fd)
		{   
			InitializeComponent();
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.Panel = new Teslab.AutoScalePanel.AutoScalePanel();
			this.btnCheckDatabase = new System.Windows.Forms.Button();
			this.lblProgrammState = new Teslab.BlinkLabel.BlinkLabel();
			this.Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panel
			// 
			this.Panel.Controls.Add(this.btnCheckDatabase);
			this.Panel.Controls.Add(this.lblProgrammState);
			this.Panel.Dock = System.Windows.Forms.DockStyle.Top;
			this.Panel.Location = new System.Drawing.Point(0, 0);
			this.Panel.Name = "Panel";
			this.Panel.Size = new System.Drawing.Size(624, 56);
			this.Panel.TabIndex = 0;
			// 
			// btnCheckDatabase
			// 
			this.btnCheckDatabase.Location = new System.Drawing.Point(8, 32);
			this.btnCheckDatabase.Name = "btnCheckDatabase";
			this.btnCheckDatabase.Size = new System.Drawing.Size(160, 24);
			this.btnCheckDatabase.TabIndex = 206;
			this.btnCheckDatabase.Text = "Datenbankprüfung starten";
			this.btnCheckDatabase.Click += new System.EventHandler(this.btnTest_Click);
			// 
			// lblProgrammState
			// 
			this.lblProgrammState.Blinken = true;
			this.lblProgrammState.BlinkFarbe = System.Drawing.Color.Red;
			this.lblProgrammState.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProgrammState.ForeColor = System.Drawing.Color.Red;
			this.lblProgrammState.Location = new System.Drawing.Point(232, 37);
			this.lblProgrammState.Name = "lblProgrammState";
			this.lblProgrammState.Size = new System.Drawing.Size(248, 23);
			this.lblProgrammState.TabIndex = 202;
			this.lblProgrammState.Text = "Programm arbeitet......";
			this.lblProgrammState.Visible = false;
			// 
			// CheckDatabaseControl
			// 
			this.Controls.Add(this.Panel);
			this.HeaderText = "Datenbank überprüfen";
			this.Name = "CheckDatabaseControl";
			this.Size = new System.Drawing.Size(624, 512);
			this.Panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public override void InitViewLists()
		{
			// Nothing to prepare: the design-mode branch is empty and there is no other code, so
			// no view lists are loaded.
			if(DesignMode)				{ }
		}

		/// <summary>
		/// For each order view, reloads the order header and looks up its invoice number in three
		/// tables loaded once up front: open items, customer info and customer accounts. Where a
		/// stored date differs from the order's data, it runs one parameterized UPDATE for that
		/// row. Loading each table once and searching in memory avoids a query per order. Each
		/// table's sorted DefaultView must be set before Find is used.
		/// </summary>
		public void CheckAufträge(System.Collections.ArrayList Aufträge)
		{

			// Rechnungsdatum OP
			string SQLString;
			SQLString = "SELECT * FROM $OFFENEPOSTEN$";
			DataAdapterBase da1 = new DataAdapterBase(_FirmenDaten.Database.ServerConnection);
			da1.SelectCommand.CommandText = _FirmenDaten.Tabellennamen.ReplaceTablenames(SQLString);
			SQLString = "UPDATE $OFFENEPOSTEN$ SET Beleg_Datum=@Beleg_Datum, Fällig=@Fällig WHERE ID=@ID";
			SQLString = _FirmenDaten.Tabellennamen.ReplaceTablenames(SQLString);
			da1.UpdateCommand.CommandText = SQLString;
			System.Data.DataTable da1table = new System.Data.DataTable();
			da1table = da1.Fill(da1table);
			// DataView.Find searches on the Sort key, so this sort must be set before any lookup;
			// open items are keyed by Beleg_Nummer and matched against the order's invoice number.
			da1table.DefaultView.Sort = "Beleg_Nummer";

			// Rechnungsdatum Kundeninfo
			DataAdapterBase da2 = new DataAdapterBase(_FirmenDaten.Database.ServerConnection);
			da2.SelectCommand.CommandText = _FirmenDaten.Tabellennamen.ReplaceTablenames("SELECT * FROM $KUNDENINFO$");
			System.Data.DataTable da2table = new System.Data.DataTable();
			da2table = da2.Fill(da2table);
			// Customer info is sorted by Rechnungsnummer, so Find below matches on that column;
			// the UPDATE also filters on KundenID, taken from the row that was found.
			da2table.DefaultView.Sort = "Rechnungsnummer";
			SQLString = "UPDATE $KUNDENINFO$ SET Rechnungsdatum=@Beleg_Datum WHERE Rechnungsnummer=@RENR AND KundenID=@KUNDENID";
			SQLString = _FirmenDaten.Tabellennamen.ReplaceTablenames(SQLString);
			da2.UpdateCommand.CommandText = SQLString;

			// Kundenkonten
			DataAdapterBase da3 = new DataAdapterBase(_FirmenDaten.Database.ServerConnection);
			da3.SelectCommand.CommandText = _FirmenDaten.Tabellennamen.ReplaceTablenames("SELECT * FROM $KUNDENKONTEN$");
			System.Data.DataTable da3table = new System.Data.DataTable();
			da3table = da3.Fill(da3table);
			// Customer accounts are searched by Beleg_Nummer, the same way as the open items.
			da3table.DefaultView.Sort = "Beleg_Nummer";
			SQLString = "UPDATE $KUNDENKONTEN$ SET Beleg_Datum=@Beleg_Datum WHERE ID=@ID";
			SQLString = _FirmenDaten.Tabellennamen.ReplaceTablenames(SQLString);
			da3.UpdateCommand.CommandText = SQLString;

			bool changed = false;
			// A single header object serves every order; Refresh reloads it from each view before
			// any field is read.
			DAL.Auftrag.AuftragKopfzeile auft = new DAL.Auftrag.AuftragKopfzeile(_FirmenDaten,false);

			foreach(DAL.Auftrag.KopfzeileItemView view in Aufträge)
			{
				auft.Refresh(view,_FirmenDaten.Konstanten);
				// The header is read through its item form; a null result skips all three
				// corrections for this order.
				DAL.Auftrag.KopfzeileItem ki = auft;
				if(ki != null)
				{
					#region Offene-Posten Rechnungsdatum und Fälligkeit
					{
						// Reset for each section so that a change found in one table never
						// triggers an UPDATE in another.
						changed = false;
						// Find returns -1 when the invoice number is not present, which skips this
						// section; it yields a single index, so only one row is corrected even if
						// several share the number.
						int i = da1table.DefaultView.Find(view.Rechnungsnummer);
						if(i >= 0)
						{
							System.Data.DataRow row = da1table.DefaultView[i].Row;
							System.DateTime Beleg_Datum = Convert.ToDateTime(row["Beleg_Datum"]);
							System.DateTime FaelligkeitsDatum = Convert.ToDateTime(row["Fällig"]);

							// The due date starts from Valutadatum when ValutadatumJN is set,
							// otherwise from Rechnungsdatum, and adds the largest of the three
							// payment-term day counts. Example: base day D with terms of 10, 14
							// and 30 days gives D+30.
							System.DateTime belegdatum = ki.ValutadatumJN?ki.Valutadatum:ki.Rechnungsdatum;
							ZahlungsbedingungItemView zbv = new ZahlungsbedingungItemView(ki.Zahlungsbedingung);
							int tage = Math.Max(zbv.Tage1,zbv.Tage2);
							tage = Math.Max(zbv.Tage3,tage);
							System.DateTime faelligkeit = belegdatum.AddDays(tage);
						
							// The stored document date is aligned to the view's invoice date; the
							// valuta-based date computed above only feeds the due date.
							if(Beleg_Datum.CompareTo(view.Rechnungsdatum) != 0)
							{
								Beleg_Datum = view.Rechnungsdatum;
								changed = true;
							}
							if(FaelligkeitsDatum.CompareTo(faelligkeit) != 0)
							{
								FaelligkeitsDatum = faelligkeit;
								changed = true;
							}
							if(changed)
							{
								// The same UpdateCommand is reused for every row, so its old
								// parameters must be removed before new ones are added.
								da1.UpdateCommand.Parameters.Clear();
								da1.UpdateCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Beleg_Datum",Beleg_Datum));
								da1.UpdateCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Fällig",FaelligkeitsDatum));
								// The row key is passed as a string, converted from the loaded ID
								// column.
								da1.UpdateCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@ID",Convert.ToString(row["ID"])));
								da1.UpdateCommand.ExecuteNonQuery();
							}
						}
					}
					#endregion
					#region Kundeninfo Rechnugnsdatum
					changed = false;
					{
						int i = da2table.DefaultView.Find(view.Rechnungsnummer);
						if (i >= 0)
						{
							System.Data.DataRow row = da2table.DefaultView[i].Row;
							System.DateTime Beleg_Datum = Convert.ToDateTime(row["Rechnungsdatum"]);

							if(Beleg_Datum.CompareTo(view.Rechnungsdatum) != 0)
							{
								Beleg_Datum = view.Rechnungsdatum;
								changed = true;
							}
							if(changed)
							{
								da2.UpdateCommand.Parameters.Clear();
								da2.UpdateCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Beleg_Datum",Beleg_Datum));
								// The invoice number and customer ID both come from the found row,
								// so the UPDATE touches customer-info rows with exactly that pair.
								da2.UpdateCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@RENR",Convert.ToInt32(row["Rechnungsnummer"])));
								da2.UpdateCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@KUNDENID",Convert.ToString(row["KundenID"])));
								da2.UpdateCommand.ExecuteNonQuery();
							}
						}
					}
					#endregion
					#region Kundenkonten Belegdatum
					changed = false;
					{
						int i = da3table.DefaultView.Find(view.Rechnungsnummer);
						if(i >= 0)
						{
							System.Data.DataRow row = da3table.DefaultView[i].Row;
							System.DateTime Beleg_Datum = Convert.ToDateTime(row["Beleg_Datum"]);

							if(Beleg_Datum.CompareTo(view.Rechnungsdatum) != 0)
							{
								Beleg_Datum = view.Rechnungsdatum;
								changed = true;
							}
							if(changed)
							{
								da3.UpdateCommand.Parameters.Clear();
								da3.UpdateCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Beleg_Datum",Beleg_Datum));
								da3.UpdateCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@ID",Convert.ToString(row["ID"])));
								da3.UpdateCommand.ExecuteNonQuery();
							}
						}
					}
					#endregion
				}
				// Repaints the status label once per order; the loop keeps the UI thread busy, and
				// without this the label would not redraw during long runs.
				lblProgrammState.Refresh();
			}
		}

		/// <summary>
		/// Loads all open items, using true and all addresses, and copies each item's payment
		/// amount and paid date into the invoice-journal rows whose Rechnungsnummer equals the
		/// item's Beleg_Nummer. It creates a new adapter and command for every item and runs one
		/// UPDATE each.
		/// </summary>
		public void KorrekturRechnungsJournal_OP()
		{
			DAL.Rechnungsjournal.OffenePostenViewList offenePosten = _FirmenDaten.OffenePostenViewList(true,KontaktItemView.AlleAdressen);
			foreach(DAL.Rechnungsjournal.OffenePostenItemView opo in offenePosten)
			{
				string SQLString = "UPDATE $RECHNUNGSJOURNAL$ SET Zahlung=@Zahlung, BezahltAm=@BezahltAm WHERE Rechnungsnummer=@Rechnungsnummer";
				SQLString = _FirmenDaten.Tabellennamen.ReplaceTablenames(SQLString);
				DataAdapterBase da = new DataAdapterBase(_FirmenDaten.Database.ServerConnection);
				da.UpdateCommand.CommandText = SQLString;
				da.UpdateCommand.Parameters.Clear();
				da.UpdateCommand.Parameters.Add(new SqlParameter("@Zahlung",opo.Zahlung));
				da.UpdateCommand.Parameters.Add(new SqlParameter("@BezahltAm",opo.Bezahlt));
				da.UpdateCommand.Parameters.Add(new SqlParameter("@Rechnungsnummer",opo.Beleg_Nummer));
				da.UpdateCommand.ExecuteNonQuery();
			}
		}


		/// <summary>
		/// Writes each order's type ID, as a string, into the customer-info rows that share its
		/// invoice number. The WHERE clause has no customer filter, so every row with that number
		/// receives the value.
		/// </summary>
		public void KorrekturBelegArt_Kundeninfo(ArrayList Aufträge)
		{
			// KundenInfo
			DataAdapterBase da = new DataAdapterBase(_FirmenDaten.Database.ServerConnection);
			DAL.Auftrag.AuftragKopfzeile auftrag = new DAL.Auftrag.AuftragKopfzeile(_FirmenDaten,false);
			string SQLString;
			SQLString = "UPDATE $KUNDENINFO$ SET Auftragsart=@Auftragsart WHERE Rechnungsnummer=@RENR";
			SQLString = _FirmenDaten.Tabellennamen.ReplaceTablenames(SQLString);
			da.UpdateCommand.CommandText = SQLString;
			
			foreach(DAL.Auftrag.KopfzeileItemView view in Aufträge)
			{
				auftrag.Refresh(view,_FirmenDaten.Konstanten);
				KopfzeileItem ki = auftrag;
				// Orders whose header yields no item are skipped and leave customer info
				// unchanged.
				if(ki != null)
				{
					da.UpdateCommand.Parameters.Clear();
					da.UpdateCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@Auftragsart",Convert.ToString(ki.Auftragsart.ID)));
					da.UpdateCommand.Parameters.Add(new DBAL.SQL.Client.SqlParameter("@RENR",ki.Rechnungsnummer));
					da.UpdateCommand.ExecuteNonQuery();
				}
			}
		}


		/// <summary>
		/// Changes the address table's eMail column to nvarchar(50) NOT NULL. SQL Server rejects
		/// this statement if existing rows hold NULL in that column or values that no longer fit.
		/// </summary>
		public void AlterEMailColumn()
		{
			string str = "ALTER TABLE $ADRESSEN$ ALTER COLUMN eMail nvarchar(50) not null";
			str = _FirmenDaten.Tabellennamen.ReplaceTablenames(str);
			_FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(str);
		}

		/// <summary>
		/// Copies the ordered quantity into the delivered quantity for every row of the order,
		/// quote and purchase position tables. None of the three statements has a WHERE clause.
		/// </summary>
		public void SetLiefermengeToBestellmenge()
		{
			string str;
			
			//Auftragspositionen
			str = "UPDATE $AUFTRAGSPOSITIONEN$ SET Liefermenge = Bestellmenge";
			str = _FirmenDaten.Tabellennamen.ReplaceTablenames(str);
			_FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(str);
			
			//Angebotspositionen
			str = "UPDATE $ANGEBOTSPOSITIONEN$ SET Liefermenge = Bestellmenge";
			str = _FirmenDaten.Tabellennamen.ReplaceTablenames(str);
			_FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(str);
			
			//Bestellpositionen
			str = "UPDATE $BESTELLPOSITIONEN$ SET Liefermenge = Bestellmenge";
			str = _FirmenDaten.Tabellennamen.ReplaceTablenames(str);
			_FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(str);
		}

		/// <summary>
		/// Adds two project-switch constants, numbers 101 and 102, each only when no row with that
		/// Kennung and Nummer exists, so repeated runs do not add duplicates. The first gets an ID
		/// from NEWID(); the second uses a fixed ID from the literal.
		/// </summary>
		public void PRJSCHALTERanlegen()
		{
			string str;
			
			str = "IF (select count(*) from $KONSTANTEN$ where Kennung = 'PRJSCHALTER' AND Nummer = 101) = 0";
			str = str + "BEGIN ";
			str = str + "INSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) ";
			str = str + "VALUES(NEWID(), 'PRJSCHALTER', 'Liefermenge anzeigen J/N', 'J', 101, 0) ";
			str = str + "END ";
			str = _FirmenDaten.Tabellennamen.ReplaceTablenames(str);
			_FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(str);
			
			str = "IF (select count(*) from $KONSTANTEN$ where Kennung = 'PRJSCHALTER' AND Nummer = 102) = 0";
			str = str + "BEGIN ";
			str = str + "INSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) ";
			str = str + "VALUES('{00000000-0000-0000-0000-000000000502}', 'PRJSCHALTER', 'Auftragsbezeichnung anzeigen J/N', 'N', 102, 0) ";
			str = str + "END ";
			str = _FirmenDaten.Tabellennamen.ReplaceTablenames(str);
			_FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(str);
			
		}

		/// <summary>
		/// Creates the batch-number table only when sysobjects has no user table with that name, so
		/// the statement can run more than once. The foreign key requires every ArtikelID to exist
		/// in the article table. Afterwards, two PFADNAMEN constants, numbers 1 and 2, are
		/// inserted, each only when missing.
		/// </summary>
		public void ArtikelbatchnummerTabelleAnlegen()
		{
			string str;
			str = "/****** Objekt:  Table [$ARTIKELBATCHNUMMER$]    Skriptdatum: 05/29/2008 17:00:40 ******/ ";
			str = str + "if not exists (select * from dbo.sysobjects where id = object_id(N'[$ARTIKELBATCHNUMMER$]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)  ";
			str = str + "BEGIN ";
			str = str + "CREATE TABLE [$ARTIKELBATCHNUMMER$]( ";
			str = str + "	[ID] [uniqueidentifier] NOT NULL, ";
			str = str + "	[ArtikelID] [uniqueidentifier] NOT NULL, ";
			str = str + "	[Batchnummer] [int] NOT NULL, ";
			str = str + "	[Artikelnummer] [nvarchar](20) COLLATE Latin1_General_CI_AS NOT NULL, ";
			str = str + "	[MatchCode] [nvarchar](45) COLLATE Latin1_General_CI_AS NOT NULL, ";
			str = str + " [Bezeichnung] [nvarchar](1000) COLLATE Latin1_General_CI_AS NOT NULL, ";
			str = str + "	[ErstelltAm] [datetime] NOT NULL, ";
			str = str + "	CONSTRAINT [PK_$ARTIKELBATCHNUMMER$] PRIMARY KEY  CLUSTERED ";
			str = str + "	( ";
			str = str + "		[ID] ";
			str = str + "	)  ON [PRIMARY] , ";
			str = str + "	CONSTRAINT [FK_$ARTIKELBATCHNUMMER$_ArtikelID_TO_$ARTIKEL$_ID] FOREIGN KEY  ";
			str = str + "	( ";
			str = str + "		[ArtikelID] ";
			str = str + "	) REFERENCES [$ARTIKEL$] ( ";
			str = str + "		[ID] ";
			str = str + "	)  ";
			str = str + ") ON [PRIMARY] ";
			str = str + " END";

			// Placeholders in the table, key and constraint names are all replaced here, so the
			// constraint names follow the real table names.
			str = _FirmenDaten.Tabellennamen.ReplaceTablenames(str);
			_FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(str);

			str = "IF (select count(*) from $KONSTANTEN$ where Kennung = 'PFADNAMEN' AND Nummer = 1) = 0 ";
			str += "	BEGIN ";
			str += "		INSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) ";
			str += "		VALUES(NEWID(), 'PFADNAMEN', 'Pfad für Artikelexport Scanner', 'C:\\BHT\\ARTSTAMM.DAT', 1, 0) ";
			str += "	END";
			str = _FirmenDaten.Tabellennamen.ReplaceTablenames(str);
			_FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(str);

			str = "IF (select count(*) from $KONSTANTEN$ where Kennung = 'PFADNAMEN' AND Nummer = 2) = 0 ";
			str += "	BEGIN ";
			str += "		INSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) ";
			str += "		VALUES(NEWID(), 'PFADNAMEN', 'Pfad für Artikelliste.csv', 'C:\\GALLELIN Daten\\ARTIKELLISTE.CSV', 2, 0) ";
			str += "	END";
			str = _FirmenDaten.Tabellennamen.ReplaceTablenames(str);
			_FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(str);
		}

		/// <summary>
		/// Creates the tiered-price table if it is absent, with ten quantity/price pairs per
		/// article. Every pair is NOT NULL, so inserts must supply all ten tiers. Rows must
		/// reference an existing article through ArtikelID.
		/// </summary>
		public void ArtikelstaffelpreisTabelleAnlegen()
		{
			string str;
			str = "/****** Objekt:  Table [$ARTIKELSTAFFELPREIS$]    Skriptdatum: 05/29/2008 17:00:40 ******/ ";
			str += "if not exists (select * from dbo.sysobjects where id = object_id(N'[$ARTIKELSTAFFELPREIS$]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) ";
			str += "BEGIN ";
			str += "CREATE TABLE [$ARTIKELSTAFFELPREIS$]( ";
			str += "[ID] [uniqueidentifier] NOT NULL, ";
			str += "[ArtikelID] [uniqueidentifier] NOT NULL, ";
			str += "[Ab_Menge1] [float] NOT NULL , ";
			str += "[Preis1] [float] NOT NULL , ";
			str += "[Ab_Menge2] [float] NOT NULL , ";
			str += "[Preis2] [float] NOT NULL , ";
			str += "[Ab_Menge3] [float] NOT NULL , ";
			str += "[Preis3] [float] NOT NULL , ";
			str += "[Ab_Menge4] [float] NOT NULL , ";
			str += "[Preis4] [float] NOT NULL , ";
			str += "[Ab_Menge5] [float] NOT NULL , ";
			str += "[Preis5] [float] NOT NULL , ";
			str += "[Ab_Menge6] [float] NOT NULL , ";
			str += "[Preis6] [float] NOT NULL , ";
			str += "[Ab_Menge7] [float] NOT NULL , ";
			str += "[Preis7] [float] NOT NULL , ";
			str += "[Ab_Menge8] [float] NOT NULL , ";
			str += "[Preis8] [float] NOT NULL , ";
			str += "[Ab_Menge9] [float] NOT NULL , ";
			str += "[Preis9] [float] NOT NULL , ";
			str += "[Ab_Menge10] [float] NOT NULL , ";
			str += "[Preis10] [float] NOT NULL , ";
			str += "CONSTRAINT [PK_$ARTIKELSTAFFELPREIS$] PRIMARY KEY  CLUSTERED ";
			str += "( ";
			str += "[ID] ";
			str += ")  ON [PRIMARY] , ";
			str += "CONSTRAINT [FK_$ARTIKELSTAFFELPREIS$_ArtikelID_TO_$ARTIKEL$_ID] FOREIGN KEY ";
			str += "( ";
			str += "[ArtikelID] ";
			str += ") REFERENCES [$ARTIKEL$] ( ";
			str += "[ID] ";
			str += ") ";
			str += ") ON [PRIMARY] ";
			str += "END ";
			str = _FirmenDaten.Tabellennamen.ReplaceTablenames(str);
			_FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(str);

		}

		/// <summary>
		/// Creates the foreign-language article table if it is absent. Each row links an article
		/// (foreign key) to a language stored as a uniqueidentifier, with a description and two
		/// unit texts limited to four characters.
		/// </summary>
		public void ArtikelfremdspracheTabelleAnlegen()
		{
			string str;
			str = "/****** Objekt:  Table [$ARTIKELFREMDSPRACHE$]    Skriptdatum: 05/29/2008 17:00:40 ******/ ";
			str += "if not exists (select * from dbo.sysobjects where id = object_id(N'[$ARTIKELFREMDSPRACHE$]') and OBJECTPROPERTY(id, N'IsUserTable') = 1) ";
			str += "BEGIN ";
			str += "CREATE TABLE [$ARTIKELFREMDSPRACHE$]( ";
			str += "[ID] [uniqueidentifier] NOT NULL, ";
			str += "[ArtikelID] [uniqueidentifier] NOT NULL, ";
			str += "[Sprache] [uniqueidentifier] NOT NULL , ";
			str += "[Bezeichnung] [nvarchar](1000) COLLATE Latin1_General_CI_AS NOT NULL, ";
			str += "[VerpackungsmengeEinheit] [nvarchar](4) COLLATE Latin1_General_CI_AS NOT NULL, ";
			str += "[VerrechnungsmengeEinheit] [nvarchar](4) COLLATE Latin1_General_CI_AS NOT NULL, ";
			str += "CONSTRAINT [PK_$ARTIKELFREMDSPRACHE$] PRIMARY KEY  CLUSTERED ";
			str += "( ";
			str += "[ID] ";
			str += ")  ON [PRIMARY] , ";
			str += "CONSTRAINT [FK_$ARTIKELFREMDSPRACHE$_ArtikelID_TO_$ARTIKEL$_ID] FOREIGN KEY ";
			str += "( ";
			str += "[ArtikelID] ";
			str += ") REFERENCES [$ARTIKEL$] ( ";
			str += "[ID] ";
			str += ") ";
			str += ") ON [PRIMARY] ";
			str += "END";
			str = _FirmenDaten.Tabellennamen.ReplaceTablenames(str);
			_FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(str);

		}

		#region Event Handlers
		/// <summary>
		/// Runs the maintenance steps in a fixed order on the UI thread. It first saves the current
		/// cursor so it can restore it, and it disables the button so the checks cannot be started
		/// again while they run. The success message is shown whatever the set of steps that
		/// actually ran.
		/// </summary>
		private void btnTest_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.Cursor cursor = this.Cursor;
			btnCheckDatabase.Enabled = false;
			lblProgrammState.Visible = true; 
			lblProgrammState.Blinken = true; 
			lblProgrammState.Refresh(); 
			Cursor = System.Windows.Forms.Cursors.WaitCursor; 

			// Prüfe EMail Spalte
			if(System.DateTime.Today < new System.DateTime(2007,9,1))
			{
				AlterEMailColumn();
			}

			// Prüfe Projektschalter
			if(System.DateTime.Today < new System.DateTime(2008,2,1))
			{
				PRJSCHALTERanlegen();
			}

			// Prüfe OP-Fälligkeitsdatum
			if(System.DateTime.Today < new System.DateTime(2007,6,1))
			{
				OP_Faelligkeit_neuberechnen();
			}

			// Artikelbatchnummertabelle anlegen
			if(System.DateTime.Today < new System.DateTime(2008,8,31))
			{
				ArtikelbatchnummerTabelleAnlegen();
			}

			//Artikelstaffelpreistabelle anlegen
			//Artikelfremdspracheneabelle anlegen
			if(System.DateTime.Today < new System.DateTime(2008,12,31))
			{
				ArtikelstaffelpreisTabelleAnlegen();
				ArtikelfremdspracheTabelleAnlegen();
			}

			// Enabled only when the text of project switch B contains the marker checked here;
			// this step has no date limit.
			bool INT = _FirmenDaten.Projektschalter(ProjektschalterID.ProjektschalterB).IndexOf("SELSATRO") != -1;
			if(INT)
			{
				SetLiefermengeToBestellmenge();
			}

			// Order totals are recalculated only before this cutoff, and this runs as the last
			// step.
			if(System.DateTime.Today < new System.DateTime(2008,5,1))
				AuftragswerteÜberprüfen();

			// Restores the label, the saved cursor and the button only after every step has
			// returned.
			lblProgrammState.Blinken = false;
			lblProgrammState.Visible = false;
			Cursor = cursor;
			System.Windows.Forms.MessageBox.Show("Datenbank erfolgreich überprüft!"
				,"Datenbankprüfung"
				,System.Windows.Forms.MessageBoxButtons.OK
				,System.Windows.Forms.MessageBoxIcon.Exclamation);
			btnCheckDatabase.Enabled = true;
		}

		/// <summary>
		/// Loads every order header from both order lists, with flags false and true, into memory
		/// first, then recalculates each order's due date. The due date is the base date
		/// (Valutadatum when ValutadatumJN is set, else Rechnungsdatum) plus Tage3 of the payment
		/// terms alone. Example: base D with Tage3 = 30 gives D+30. The open item is updated only
		/// when one exists and its stored date differs.
		/// </summary>
		private void OP_Faelligkeit_neuberechnen()
		{
			System.Collections.ArrayList list = new System.Collections.ArrayList();

			foreach(DAL.Auftrag.KopfzeileItemView view in _FirmenDaten.AuftragViewList(false))
			{
				DAL.Auftrag.AuftragKopfzeile auftrag = new DAL.Auftrag.AuftragKopfzeile(_FirmenDaten,false);
				auftrag.Refresh(view,_FirmenDaten.Konstanten);
				list.Add(auftrag);
			}
			foreach(DAL.Auftrag.KopfzeileItemView view in _FirmenDaten.AuftragViewList(true))
			{
				DAL.Auftrag.AuftragKopfzeile auftrag = new DAL.Auftrag.AuftragKopfzeile(_FirmenDaten,true);
				auftrag.Refresh(view,_FirmenDaten.Konstanten);
				list.Add(auftrag);
			}

			foreach(DAL.Auftrag.AuftragKopfzeile auftrag in list)
			{
				DAL.Auftrag.KopfzeileItem ax = auftrag;
				ZahlungsbedingungItemView zb_view = new ZahlungsbedingungItemView(ax.Zahlungsbedingung);
				System.DateTime Fällig;
				Fällig =  ax.ValutadatumJN?ax.Valutadatum:ax.Rechnungsdatum;
				Fällig = Fällig.AddDays( new ZahlungsbedingungItemView(ax.Zahlungsbedingung).Tage3);
				DAL.Rechnungsjournal.OffenePosten op = new DAL.Rechnungsjournal.OffenePosten(_FirmenDaten);
				// The open item is looked up by the order's invoice number; when none is found,
				// Empty is true and the order is skipped.
				op.Refresh(ax.Rechnungsnummer);
				if(!op.Empty) 
				{
					DAL.Rechnungsjournal.OffenePostenItem opo = op;
					if(opo.Fällig.CompareTo(Fällig) != 0)
					{
						opo.Fällig = Fällig;
						op.Update();
					}
				}
			}
		}

		/// <summary>
		/// Adds missing stock movements for the positions of the given orders, then rebuilds the
		/// stock quantities. A movement counts as present when an existing one has the same article
		/// number and the same order administration number. All new rows are collected before any
		/// insert is run. Finally, the quantity table is emptied and refilled from the movement
		/// sums.
		/// </summary>
		private void Bewegungsätze_erstellen(System.Collections.ArrayList Aufträge)
		{
			System.Guid Satzart = System.Guid.Empty;
			// Searches the Satzart constants for Nummer 41; the loop does not stop early, so if
			// several entries match, the last one wins.
			for(int i = 0;i < _FirmenDaten.Konstanten[KonstanteKennung.Satzart].Count;i++)
			{
				if(_FirmenDaten.Konstanten[KonstanteKennung.Satzart][i].Nummer == 41)
					Satzart = _FirmenDaten.Konstanten[KonstanteKennung.Satzart][i].ID;
			}

			DataAdapterBase da = new DataAdapterBase(_FirmenDaten.Database.ServerConnection);
			DAL.Auftrag.AuftragKopfzeile K;
			K = new AuftragKopfzeile(_FirmenDaten,true);

			string SQLString;
			SQLString = "INSERT INTO $LAGERBEWEGUNGEN$ (";
			SQLString = SQLString + "ID,";
			SQLString = SQLString + "Satzart,";
			SQLString = SQLString + "Datum,";
			SQLString = SQLString + "Lager,";
			SQLString = SQLString + "ZusatzID,";
			SQLString = SQLString + "Lagerplatz,";
			SQLString = SQLString + "LieferantID,";
			SQLString = SQLString + "Auftragsnummer,";
			SQLString = SQLString + "Warengruppe,";
			SQLString = SQLString + "ArtikelBezeichnung,";
			SQLString = SQLString + "Teilenummer,";
			SQLString = SQLString + "Menge,";
			SQLString = SQLString + "EK_Preis,";
			SQLString = SQLString + "Währungskurs,";
			SQLString = SQLString + "VerrechnungsmengeEinheit,";
			SQLString = SQLString + "Verrechnungsmenge,";
			SQLString = SQLString + "EK_Faktor,";
			SQLString = SQLString + "Nachschlag,";
			SQLString = SQLString + "Zuschlag,";
			SQLString = SQLString + "VK_Preis,";
			SQLString = SQLString + "Konditionenrabatt,";
			SQLString = SQLString + "Sonderrabatt,";
			SQLString = SQLString + "Wareneinkaufskonto,";
			SQLString = SQLString + "Kundenauftrag,";
			SQLString = SQLString + "ArtikelID";
			SQLString = SQLString + ") VALUES (";
			SQLString = SQLString + "@ID,";
			SQLString = SQLString + "@Satzart,";
			SQLString = SQLString + "@Datum,";
			SQLString = SQLString + "@Lager,";
			SQLString = SQLString + "@ZusatzID,";
			SQLString = SQLString + "@Lagerplatz,";
			SQLString = SQLString + "@LieferantID,";
			SQLString = SQLString + "@Auftragsnummer,";
			SQLString = SQLString + "@Warengruppe,";
			SQLString = SQLString + "@ArtikelBezeichnung,";
			SQLString = SQLString + "@Teilenummer,";
			SQLString = SQLString + "@Menge,";
			SQLString = SQLString + "@EK_Preis,";
			SQLString = SQLString + "@Währungskurs,";
			SQLString = SQLString + "@VerrechnungsmengeEinheit,";
			SQLString = SQLString + "@Verrechnungsmenge,";
			SQLString = SQLString + "@EK_Faktor,";
			SQLString = SQLString + "@Nachschlag,";
			SQLString = SQLString + "@Zuschlag,";
			SQLString = SQLString + "@VK_Preis,";
			SQLString = SQLString + "@Konditionenrabatt,";
			SQLString = SQLString + "@Sonderrabatt,";
			SQLString = SQLString + "@Wareneinkaufskonto,";
			SQLString = SQLString + "@Kundenauftrag,";
			SQLString = SQLString + "@ArtikelID";
			SQLString = SQLString + ")";
			SQLString = _FirmenDaten.Tabellennamen.ReplaceTablenames(SQLString);
			da.InsertCommand.CommandText = SQLString;

			ArrayList Lagerbewegungen = new ArrayList();

			// Testen, ob Lagerbewegung schon vorhanden (19.09.06)
			foreach(DAL.Auftrag.KopfzeileItemView view in Aufträge)
			{
				K.Refresh(view,_FirmenDaten.Konstanten);
				bool RowPresent = false;
				// For each position, the entire movement list is scanned; one match on article
				// number and order number marks the position as present.
				foreach(DAL.Auftrag.PositionszeileItem pi in K.PositionszeileList)
				{
					RowPresent = false;
					foreach(LagerbewegungItemView lbview in _FirmenDaten.LagerbewegungViewList)
					{
						if(pi.Artikel.ArtikelnummerView == lbview.Artikelnummer && view.Verwaltungsnummer == lbview.Auftragsnummer)
						{
							RowPresent = true;
						}
					}
					if(!RowPresent)
					{
						// The article is reloaded by its database article number to get stock,
						// supplier, price and account data; if it cannot be read, no movement is
						// created.
						Artikel.Artikel ART = new Artikel.Artikel(_FirmenDaten);
						ART.Refresh(pi.Artikel.ArtikelnummerDB,DAL.Common.DBAL.FetchDirection.Next);

						Artikel.ArtikelItem i = ART;
						if(i != null)
						{
							lagerbewegung lb = new lagerbewegung();
							lb.ID = Guid.NewGuid();
							lb.Satzart = Satzart;
							lb.Datum = pi.Datum;
							lb.Lager = i.Lager.ID;
							lb.ZusatzID = "";
							lb.Lagerplatz = i.Lagerplatz;
							lb.LieferantID = pi.Lieferant.ID;
							lb.Auftragsnummer = ((DAL.Auftrag.KopfzeileItem)K).Auftragsart.Nummer;
							lb.Warengruppe = i.Warengruppe.ID;
							lb.ArtikelBezeichnung = i.Bezeichnung;
							lb.Teilenummer = i.Teilenummer;
							// The delivered quantity is negated so that it lowers stock when
							// summed. Example: 5 delivered becomes -5.
							lb.Menge = pi.Liefermenge * -1;
							lb.EK_Preis = i.Einkaufspreis;
							lb.Währungskurs = view.Waehrungskurs.ToString();
							lb.VerrechnungsmengeEinheit = pi.VerrechnungsmengeEinheit.ID;
							lb.Verrechnungsmenge = pi.Verrechnungsmenge;
							lb.EK_Faktor = i.EK_Faktor;
							lb.Nachschlag = 0;
							lb.Zuschlag = 0;
							lb.VK_Preis = i.Verkaufspreis;
							lb.Konditionenrabatt = pi.Konditionenrabatt;
							lb.Sonderrabatt = pi.Sonderrabatt;
							lb.Wareneinkaufskonto = i.Wareneinkaufskonto.Nummer;
							lb.Kundenauftrag = 0;
							lb.ArtikelID = pi.Artikel.ID;
							// this is last operation
							Lagerbewegungen.Add(lb);
						}
					}
				}
			}

			// Inserts run only after every order has been scanned, so two positions of one order
			// with the same article both pass the presence check above.
			foreach(lagerbewegung lb in Lagerbewegungen)
			{
				da.InsertCommand.Parameters.Clear();
				da.InsertCommand.Parameters.Add(new SqlParameter("@ID", lb.ID));
				da.InsertCommand.Parameters.Add(new SqlParameter("@Satzart", lb.Satzart));
				da.InsertCommand.Parameters.Add(new SqlParameter("@Datum", lb.Datum));
				da.InsertCommand.Parameters.Add(new SqlParameter("@Lager", lb.Lager));
				da.InsertCommand.Parameters.Add(new SqlParameter("@ZusatzID", lb.ZusatzID));
				da.InsertCommand.Parameters.Add(new SqlParameter("@Lagerplatz", lb.Lagerplatz));
				da.InsertCommand.Parameters.Add(new SqlParameter("@LieferantID", lb.LieferantID));
				da.InsertCommand.Parameters.Add(new SqlParameter("@Auftragsnummer", lb.Auftragsnummer));
				da.InsertCommand.Parameters.Add(new SqlParameter("@Warengruppe", lb.Warengruppe));
				da.InsertCommand.Parameters.Add(new SqlParameter("@ArtikelBezeichnung", lb.ArtikelBezeichnung));
				da.InsertCommand.Parameters.Add(new SqlParameter("@Teilenummer", lb.Teilenummer));
				da.InsertCommand.Parameters.Add(new SqlParameter("@Menge", lb.Menge));
				da.InsertCommand.Parameters.Add(new SqlParameter("@EK_Preis", lb.EK_Preis));
				da.InsertCommand.Parameters.Add(new SqlParameter("@Währungskurs", lb.Währungskurs));
				da.InsertCommand.Parameters.Add(new SqlParameter("@VerrechnungsmengeEinheit", lb.VerrechnungsmengeEinheit));
				da.InsertCommand.Parameters.Add(new SqlParameter("@Verrechnungsmenge", lb.Verrechnungsmenge));
				da.InsertCommand.Parameters.Add(new SqlParameter("@EK_Faktor", lb.EK_Faktor));
				da.InsertCommand.Parameters.Add(new SqlParameter("@Nachschlag", lb.Nachschlag));
				da.InsertCommand.Parameters.Add(new SqlParameter("@Zuschlag", lb.Zuschlag));
				da.InsertCommand.Parameters.Add(new SqlParameter("@VK_Preis", lb.VK_Preis));
				da.InsertCommand.Parameters.Add(new SqlParameter("@Konditionenrabatt", lb.Konditionenrabatt));
				da.InsertCommand.Parameters.Add(new SqlParameter("@Sonderrabatt", lb.Sonderrabatt));
				da.InsertCommand.Parameters.Add(new SqlParameter("@Wareneinkaufskonto", lb.Wareneinkaufskonto));
				da.InsertCommand.Parameters.Add(new SqlParameter("@Kundenauftrag", lb.Kundenauftrag));
				da.InsertCommand.Parameters.Add(new SqlParameter("@ArtikelID", lb.ArtikelID));
				int i = da.InsertCommand.ExecuteNonQuery();
			}

			// Deletes all stock quantities and refills them with one row per article and stock,
			// holding the sum of Menge. Example: movements of +10 and -3 give a Bestand of 7.
			_FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(_FirmenDaten.Tabellennamen.ReplaceTablenames("DELETE FROM $LAGERMENGEN$"));
			SqlCommand cmd = new SqlCommand();
			string str2;
			str2 = "INSERT INTO $LAGERMENGEN$ (ID, ArtikelID, LagerID, Bestand) ";
			str2 += "SELECT NEWID() AS ID, ArtikelID, Lager AS LagerID, SUM(Menge) AS Bestand ";
			str2 += "FROM $LAGERBEWEGUNGEN$ ";
			str2 += "GROUP BY ArtikelID, Lager ";
			str2 = _FirmenDaten.Tabellennamen.ReplaceTablenames(str2);
			cmd.CommandText = str2;
			cmd.Connection = _FirmenDaten.Database.ServerConnection;
			cmd.ExecuteNonQuery();
		}

		/// <summary>
		/// Holds one pending movement row; its fields match the INSERT columns one-to-one and are
		/// bound by name in the insert loop.
		/// </summary>
		private struct lagerbewegung
		{
			public System.Guid ID;
			public System.Guid Satzart;
			public System.DateTime Datum;
			public System.Guid Lager;
			public string ZusatzID;
			public string Lagerplatz;
			public System.Guid LieferantID;
			public int Auftragsnummer;
			public System.Guid Warengruppe;
			public string ArtikelBezeichnung;
			public string Teilenummer;
			public double Menge;
			public double EK_Preis;
			public string Währungskurs;
			public System.Guid VerrechnungsmengeEinheit;
			public double Verrechnungsmenge;
			public double EK_Faktor;
			public double Nachschlag;
			public double Zuschlag;
			public double VK_Preis;
			public double Konditionenrabatt;
			public double Sonderrabatt;
			public int Wareneinkaufskonto;
			public int Kundenauftrag;
			public System.Guid ArtikelID;
		}

		#endregion Event Handlers
		/// <summary>
		/// When project switch B contains the marker checked here, flags every article in the table
		/// as a stock article.
		/// </summary>
		private void LagerArtikelJ()
		{
			bool tr = (_FirmenDaten.Projektschalter(ProjektschalterID.ProjektschalterB).IndexOf("SCS") != -1);
			if(tr)
			{
				string strSQL = "UPDATE $ARTIKEL$ SET Lagerartikel=1";
				strSQL = _FirmenDaten.Tabellennamen.ReplaceTablenames(strSQL);
				_FirmenDaten.Database.ServerConnection.ExecuteSQLQuery(strSQL);
			}
		}
		/// <summary>
		/// For quotes, orders and supplier orders, reloads each header with the matching header
		/// class and recomputes its net value on a purchase-price basis. The stored value is
		/// overwritten and saved only when it differs from the result, compared by exact double
		/// equality. Unknown kinds are skipped through the default branch.
		/// </summary>
		private void AuftragswerteÜberprüfen()
		{
			DAL.Common.Kopfzeilenart[] arten = new DAL.Common.Kopfzeilenart[3] 
			{ 
				DAL.Common.Kopfzeilenart.Angebot 
				,DAL.Common.Kopfzeilenart.Auftrag 
				,DAL.Common.Kopfzeilenart.Lieferantenauftrag
			};

			foreach(DAL.Common.Kopfzeilenart art in arten)
			{
				foreach(DAL.Auftrag.KopfzeileItemView view in _FirmenDaten.KopfzeileViewList(art))
				{
					DAL.Auftrag.Kopfzeile kopfzeile;
					switch(art)
					{
						case DAL.Common.Kopfzeilenart.Auftrag:
							kopfzeile = new DAL.Auftrag.AuftragKopfzeile(_FirmenDaten,false);
							break;
						case DAL.Common.Kopfzeilenart.Angebot:
							kopfzeile = new DAL.Auftrag.AngebotKopfzeile(_FirmenDaten,false);
							break;
						case DAL.Common.Kopfzeilenart.Lieferantenauftrag:
							kopfzeile = new DAL.Auftrag.BestellKopfzeile(_FirmenDaten);
							break;
						default:
							continue;
					}
					kopfzeile.Refresh(view,_FirmenDaten.Konstanten);
					DAL.Auftrag.KopfzeileItem ki = kopfzeile;
					double _summe = kopfzeile.NettoAuftragswert(DAL.Auftrag.Berechnungsgrundlage.Einkaufspreis);
					if(ki.Auftragswert == _summe)continue;
					// The net value is computed again here rather than reusing _summe; it is then
					// written back and saved with Update.
					ki.Auftragswert = kopfzeile.NettoAuftragswert(DAL.Auftrag.Berechnungsgrundlage.Einkaufspreis);
					kopfzeile.Update();
				}
			}
		}


	}
}
