/*
 * Builds a data adapter that lists header rows of orders and related documents, joined with the
 * contact number and two lookup values from the constants table, for the document kind given by
 * Kopfzeilenart. Each constructor picks one of two SELECT templates, lets Tabellennamen replace
 * the $...$ table placeholders for that kind, sets Tabellenname, then fills $FILTEREXPRESSION$
 * with optional customer, Rechnungsart and, in the second constructor, status range conditions.
 * The shared SortColumns list is handed to the base class. Rows are limited to Auftragsdatum after
 * the @AbDatum parameter.
 */
#region Using Directives

using DAL.Common;
using DAL.Common.DBAL;
using DAL.Common;

using System.Data;
using System.Collections;

#endregion

namespace DAL.Auftrag.DBAL
{
	public class KopfzeileViewDataAdapter : DALItemViewDataAdapter
	{
		/// <summary>
		/// Maps each sort choice to a comma-separated column list; filled once by the static
		/// constructor and shared by every instance.
		/// </summary>
		protected static readonly SortedList SortColumns;

		static KopfzeileViewDataAdapter()
		{
			SortColumns = new SortedList();
			// Entries name output aliases of the SELECT, for example Kontaktnummer is k.Nummer, so
			// renaming an alias there means changing it here too; most lists end in
			// Verwaltungsnummer to order equal values.
			SortColumns.Add(KopfzeileViewListSortColumns.Kundennummer, "Kontaktnummer, Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Verwaltungsnummer, "Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Auftragsart, "Auftragsart, Kontaktnummer, Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Zuname, "Zuname, Vorname, Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Vorname, "Vorname, Zuname,  Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Auftragsdatum, "Auftragsdatum, Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Status, "Status, Kontaktnummer, Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Lieferdatum, "Lieferdatum, Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Auftragswert, "Auftragswert, Kontaktnummer, Verwaltungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Rechnungsnummer, "Rechnungsnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Lieferscheinnummer, "Lieferscheinnummer");
			SortColumns.Add(KopfzeileViewListSortColumns.Auftragsbestätigungsnummer, "Auftragsbestätigungsnummer");
		}

		/// <summary>
		///		Konstruktor
		/// </summary>
		/// <param name="Tabellennamen">Stammdatum in der Firmeneigenschaft - Tabellennamen</param>
		public KopfzeileViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, Kopfzeilenart _Kopfzeilenart, System.Guid KundeID, System.Guid RechnungsartID)
			:base(DbConnection, Tabellennamen.Aufträge, SortColumns)
		{
			// Only Aufträge and ArchivAufträge get the template that also selects a.FibuJN; every
			// other kind gets the same query without that column. The single | evaluates both
			// comparisons but yields the same result as ||.
			if(_Kopfzeilenart==Kopfzeilenart.Aufträge|_Kopfzeilenart==Kopfzeilenart.ArchivAufträge){
				this.da.SelectCommand.CommandText = "SELECT a.ID, a.Verwaltungsnummer, a.Rechnungsnummer, a.Lieferscheinnummer, a.Auftragsbestätigungsnummer, " +
					"k.Nummer as Kontaktnummer, aa.Wert as Auftragsart, a.Zuname, a.Vorname, a.Auftragsdatum, s.Wert as Status, " +
					"a.Preisliste, a.Lieferdatum, a.PLZ, a.Auftragswert, a.Rechnungsdatum, a.Valutadatum, a.FibuJN, a.Bezeichnung as Bezeichnung, a.HogastJN, a.BN_Preis " +
					"FROM $AUFTRÄGE$ as a, $ADRESSEN$ as k, $KONSTANTEN$ as aa, $KONSTANTEN$ as s " +
					"WHERE a.KundenID = k.ID AND a.Auftragsart = aa.ID AND a.Status = s.ID " +
					"AND a.Auftragsdatum > @AbDatum $FILTEREXPRESSION$";
			}
			else{
				this.da.SelectCommand.CommandText = "SELECT a.ID, a.Verwaltungsnummer, a.Rechnungsnummer, a.Lieferscheinnummer, a.Auftragsbestätigungsnummer, " +
					"k.Nummer as Kontaktnummer, aa.Wert as Auftragsart, a.Zuname, a.Vorname, a.Auftragsdatum, s.Wert as Status, a.Preisliste, a.Lieferdatum, a.PLZ, " +
					"a.Auftragswert, a.Rechnungsdatum, a.Valutadatum, a.Bezeichnung as Bezeichnung, a.HogastJN, a.BN_Preis " +
					"FROM $AUFTRÄGE$ as a, $ADRESSEN$ as k, $KONSTANTEN$ as aa, $KONSTANTEN$ as s " +
					"WHERE a.KundenID = k.ID AND a.Auftragsart = aa.ID AND a.Status = s.ID " +
					"AND a.Auftragsdatum > @AbDatum $FILTEREXPRESSION$";
			}
			// The kind is passed along, so the same $AUFTRÄGE$ placeholder can resolve to a
			// different table per kind.
			this.da.SelectCommand.CommandText=Tabellennamen.ReplaceTablenames(this.da.SelectCommand.CommandText, _Kopfzeilenart);
			// The base constructor received Tabellennamen.Aufträge; this switch sets Tabellenname
			// for the listed kinds, and any other kind keeps whatever the base set.
			switch(_Kopfzeilenart){
				case Kopfzeilenart.Bestellungen:
					this.Tabellenname=Tabellennamen.Bestellungen;
					break;
				case Kopfzeilenart.Angebote:
					this.Tabellenname=Tabellennamen.Angebote;
					break;
				case Kopfzeilenart.ArchivAngebote:
					this.Tabellenname=Tabellennamen.ArchivAngebote;
					break;
				case Kopfzeilenart.Aufträge:
					this.Tabellenname=Tabellennamen.Aufträge;
					break;
				case Kopfzeilenart.ArchivAufträge:
					this.Tabellenname=Tabellennamen.ArchivAufträge;
					break;
				case Kopfzeilenart.Material:
					this.Tabellenname=Tabellennamen.Material;
					break;
			}

			// An empty Guid means no customer filter; the text starts with AND because it is
			// appended after the @AbDatum condition.
			string SQLExpr="";
			if(KundeID!=System.Guid.Empty)
				SQLExpr="AND a.KundenID = '"+KundeID.ToString()+"'";

			if(RechnungsartID!=System.Guid.Empty)
				SQLExpr+=" AND a.Rechnungsart = '{"+RechnungsartID.ToString()+"}'";

			// With both Guids empty the placeholder becomes an empty string and the query ends
			// with the date condition.
			da.SelectCommand.CommandText=da.SelectCommand.CommandText.Replace("$FILTEREXPRESSION$", SQLExpr);
			// The cut-off date is read once here, so a later change to Datenbegrenzung.Datum.Ab
			// does not affect an existing adapter.
			da.SelectCommand.Parameters.Add(new global::DBAL.SQL.Client.SqlParameter("@AbDatum",DAL.Stammdaten.Datenbegrenzung.Datum.Ab));
		}
		/// <summary>
		/// Same query and filters as the first constructor, plus an optional range on the status
		/// constant's Nummer.
		/// </summary>
		public KopfzeileViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, 
			Kopfzeilenart _Kopfzeilenart, System.Guid KundeID, System.Guid RechnungsartID, 
			int VonStatus, int BisStatus)
			:base(DbConnection, Tabellennamen.Aufträge, SortColumns)
		{
			if(_Kopfzeilenart==Kopfzeilenart.Aufträge|_Kopfzeilenart==Kopfzeilenart.ArchivAufträge){
				this.da.SelectCommand.CommandText = "SELECT a.ID, a.Verwaltungsnummer, a.Rechnungsnummer, a.Lieferscheinnummer, a.Auftragsbestätigungsnummer, " +
					"k.Nummer as Kontaktnummer, aa.Wert as Auftragsart, a.Zuname, a.Vorname, a.Auftragsdatum, s.Wert as Status, " +
					"a.Preisliste, a.Lieferdatum, a.PLZ, a.Auftragswert, a.Rechnungsdatum, a.Valutadatum, a.FibuJN, a.Bezeichnung as Bezeichnung, a.HogastJN, a.BN_Preis " +
					"FROM $AUFTRÄGE$ as a, $ADRESSEN$ as k, $KONSTANTEN$ as aa, $KONSTANTEN$ as s " +
					"WHERE a.KundenID = k.ID AND a.Auftragsart = aa.ID AND a.Status = s.ID " +
					"AND a.Auftragsdatum > @AbDatum $FILTEREXPRESSION$";
			}
			else{
				this.da.SelectCommand.CommandText = "SELECT a.ID, a.Verwaltungsnummer, a.Rechnungsnummer, a.Lieferscheinnummer, a.Auftragsbestätigungsnummer, " +
					"k.Nummer as Kontaktnummer, aa.Wert as Auftragsart, a.Zuname, a.Vorname, a.Auftragsdatum, s.Wert as Status, a.Preisliste, a.Lieferdatum, a.PLZ, " +
					"a.Auftragswert, a.Rechnungsdatum, a.Valutadatum, a.Bezeichnung as Bezeichnung, a.HogastJN, a.BN_Preis " +
					"FROM $AUFTRÄGE$ as a, $ADRESSEN$ as k, $KONSTANTEN$ as aa, $KONSTANTEN$ as s " +
					"WHERE a.KundenID = k.ID AND a.Auftragsart = aa.ID AND a.Status = s.ID " +
					"AND a.Auftragsdatum > @AbDatum $FILTEREXPRESSION$";
			}
			this.da.SelectCommand.CommandText=Tabellennamen.ReplaceTablenames(this.da.SelectCommand.CommandText, _Kopfzeilenart);
			switch(_Kopfzeilenart){
				case Kopfzeilenart.Bestellungen:
					this.Tabellenname=Tabellennamen.Bestellungen;
					break;
				case Kopfzeilenart.Angebote:
					this.Tabellenname=Tabellennamen.Angebote;
					break;
				case Kopfzeilenart.ArchivAngebote:
					this.Tabellenname=Tabellennamen.ArchivAngebote;
					break;
				case Kopfzeilenart.Aufträge:
					this.Tabellenname=Tabellennamen.Aufträge;
					break;
				case Kopfzeilenart.ArchivAufträge:
					this.Tabellenname=Tabellennamen.ArchivAufträge;
					break;
				case Kopfzeilenart.Material:
					this.Tabellenname=Tabellennamen.Material;
					break;
			}

			string SQLExpr="";
			if(KundeID!=System.Guid.Empty)
				SQLExpr="AND a.KundenID = '"+KundeID.ToString()+"'";

			if(RechnungsartID!=System.Guid.Empty)
				SQLExpr+=" AND a.Rechnungsart = '{"+RechnungsartID.ToString()+"}'";

			// A VonStatus of zero or less disables the range and BisStatus is ignored; for
			// VonStatus 2 and BisStatus 5 this appends " AND (s.Nummer >= 2 AND s.Nummer <= 5)",
			// and a BisStatus below VonStatus matches no rows.
			if (VonStatus > 0)
			{
				SQLExpr += " AND (s.Nummer >= " + System.Convert.ToString(VonStatus) + " AND s.Nummer <= " + System.Convert.ToString(BisStatus) + ")";
			}

			// Same as the first constructor: replacing the placeholder must follow all filter
			// building, since later additions to SQLExpr would not reach the command.
			da.SelectCommand.CommandText=da.SelectCommand.CommandText.Replace("$FILTEREXPRESSION$", SQLExpr);
			da.SelectCommand.Parameters.Add(new global::DBAL.SQL.Client.SqlParameter("@AbDatum",DAL.Stammdaten.Datenbegrenzung.Datum.Ab));
		}
	}
}
