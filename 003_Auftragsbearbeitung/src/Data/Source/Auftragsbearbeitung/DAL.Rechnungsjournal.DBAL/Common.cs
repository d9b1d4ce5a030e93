/*
 * Builds the SQL commands and data adapters for the invoice journal, customer account, open item
 * and commission tables. Every SQL text is written with $NAME$ table placeholders and passed
 * through Tabellennamen.ReplaceTablenames before use. Placeholders must therefore already be in
 * the text at that call, and text appended afterwards must not need any. The three command classes
 * batch one statement per ID into a single command text. The two item adapters keep two select
 * texts, switch between them through SetupFetch and pair them with a fixed update command. The
 * view adapters hand a static sort table to their base and set a select that their extra
 * constructors extend with filters.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections;

using DAL.Common;
using DAL.Common.DBAL;

using DBAL.SQL.Client;

using DAL.Rechnungsjournal;
using DAL.Stammdaten;

namespace DAL.Rechnungsjournal.DBAL
{
	/// <summary>
	/// Removes every journal row with Status 'A' in one statement. Rows with any other status are
	/// kept, including the blank status that the Täglich view selects.
	/// </summary>
	internal class DeletePrintedCommand : SqlCommand
	{
		public DeletePrintedCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen)
		{
			Connection = DbConnection;
			
			CommandText =
				Tabellennamen.ReplaceTablenames(
				$@"DELETE FROM $RECHNUNGSJOURNAL$ WHERE (Status = 'A')");
		}
	}

	/// <summary>
	/// Writes one status character to each listed journal row. The character is placed between
	/// quotes in the SQL text.
	/// </summary>
	internal class SetJournalEintragStatusCommand : SqlCommand
	{
		public SetJournalEintragStatusCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, Guid[] JournalIDs, char Status)
		{
			Connection = DbConnection;
			
			// Appends one UPDATE line per ID to CommandText, so the whole array is sent as one
			// batch. The triple braces in the interpolated string emit literal braces around the
			// GUID. Two IDs give two UPDATE lines with the same status, and an empty array appends
			// nothing.
			foreach (Guid guid in JournalIDs)
				CommandText +=
					$@"UPDATE $RECHNUNGSJOURNAL$ SET Status = '{Status}' WHERE (ID = '{{{guid}}}')
";

			// Placeholder replacement runs once over the finished batch, after every line has been
			// appended.
			CommandText = Tabellennamen.ReplaceTablenames(CommandText);
		}
	}

	/// <summary>
	/// Uses the same batching as SetJournalEintragStatusCommand, with one DELETE line per ID
	/// instead of an UPDATE.
	/// </summary>
	internal class DeleteJournalEintragCommand : SqlCommand
	{
		public DeleteJournalEintragCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, Guid[] JournalIDs)
		{
			Connection = DbConnection;
			
			foreach (Guid guid in JournalIDs)
				CommandText +=
					$@"DELETE FROM $RECHNUNGSJOURNAL$ WHERE (ID = '{{{guid}}}')
";

			CommandText = Tabellennamen.ReplaceTablenames(CommandText);
		}
	}

	/// <summary>
	/// Loads and updates single customer account rows. The select text is switched by the
	/// SetupFetch overloads, while the update command and its parameters are fixed once in the
	/// constructor.
	/// </summary>
	public class KundenKontoDataAdapter : DataAdapterBase
	{
		/// <summary>
		/// The select texts are kept as fields, so the placeholder replacement done once in the
		/// constructor is reused by every later SetupFetch call.
		/// </summary>
		private string SetupFetchID =
			@"SELECT * FROM $KUNDENKONTEN$ WHERE ID = @ID";

		private string SetupFetchKtNrBelegNr =
			@"SELECT * FROM $KUNDENKONTEN$ WHERE Konto = @Konto AND Beleg_Nummer = @Beleg_Nummer";

		public KundenKontoDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen) : base(DbConnection)
		{
			SetupFetchID			= Tabellennamen.ReplaceTablenames(SetupFetchID);
			SetupFetchKtNrBelegNr	= Tabellennamen.ReplaceTablenames(SetupFetchKtNrBelegNr);

			// Gives the select command a complete text and an @ID parameter from the start.
			// Callers point it at the wanted row with a SetupFetch overload before filling.
			SetupFetch(Guid.Empty);

			// Every column except ID is written back, and the row is matched by its ID.
			base.UpdateCommand.CommandText =
				@"UPDATE $KUNDENKONTEN$ SET Konto = @Konto, Beleg_Datum = @Beleg_Datum, Beleg_Nummer = @Beleg_Nummer, AuftragsartID = @AuftragsartID, Text = @Text, WährungID = @WährungID, Auftragswert = @Auftragswert, Kurs = @Kurs, Soll = @Soll, Haben = @Haben WHERE (ID = @ID)";

			// Each parameter names its data column as the last argument. The sizes follow the SQL
			// types, for example 16 bytes for a GUID, 8 for a float or date and 4 for an int.
			base.UpdateCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Konto", SqlDbType.Int, 4, "Konto"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Beleg_Datum", SqlDbType.DateTime, 8, "Beleg_Datum"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Beleg_Nummer", SqlDbType.Int, 4, "Beleg_Nummer"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@AuftragsartID", SqlDbType.UniqueIdentifier, 16, "AuftragsartID"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Text", SqlDbType.NVarChar, 50, "Text"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@WährungID", SqlDbType.UniqueIdentifier, 16, "WährungID"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Auftragswert", SqlDbType.Float, 8, "Auftragswert"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Kurs", SqlDbType.NVarChar, 100, "Kurs"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Soll", SqlDbType.Float, 8, "Soll"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Haben", SqlDbType.Float, 8, "Haben"));

			// Replacement must follow the assignment of the text above, otherwise it would act on
			// an empty or earlier text.
			base.UpdateCommand.CommandText = Tabellennamen.ReplaceTablenames(base.UpdateCommand.CommandText);

			// Maps the adapter's default source table name "Table" to KundenKonto, so filled data
			// lands in a DataTable of that name.
			_DbDataAdapter.TableMappings.Add(new DataTableMapping("Table", "KundenKonto"));
		}

		/// <summary>
		/// Selects by account and document number together. Both must match, and more than one row
		/// can come back.
		/// </summary>
		public void SetupFetch(int KontoNummer, int BelegNummer)
		{
			base.SelectCommand.CommandText = SetupFetchKtNrBelegNr;
			// Clearing is needed because the two queries use different parameters. Without it, @ID
			// from the other overload would stay in the list beside @Konto and @Beleg_Nummer.
			base.SelectCommand.Parameters.Clear();
			base.SelectCommand.Parameters.Add(new SqlParameter("@Konto",			KontoNummer));
			base.SelectCommand.Parameters.Add(new SqlParameter("@Beleg_Nummer",	BelegNummer));
		}

		public void SetupFetch(Guid KundenKontoID)
		{
			base.SelectCommand.CommandText = SetupFetchID;
			base.SelectCommand.Parameters.Clear();
			base.SelectCommand.Parameters.Add(new SqlParameter("@ID", KundenKontoID));
		}
	}

	/// <summary>
	/// Follows the same pattern as KundenKontoDataAdapter for open items. The update also writes
	/// the payment columns Bezahlt, Zahlung, Mahnzahl and Fällig.
	/// </summary>
	public class OffenePostenDataAdapter : DataAdapterBase
	{
		private string SetupFetchID =
			@"SELECT * FROM $OFFENEPOSTEN$ WHERE ID = @ID";

		/// <summary>
		/// Filters on Beleg_Nummer only. TOP 1 limits the result to a single row even when several
		/// rows share the number.
		/// </summary>
		private string SetupFetchKtNrBelegNr =
			@"SELECT TOP 1 * FROM $OFFENEPOSTEN$ WHERE Beleg_Nummer = @Beleg_Nummer";

		public OffenePostenDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen) : base(DbConnection)
		{
			SetupFetchID			= Tabellennamen.ReplaceTablenames(SetupFetchID);
			SetupFetchKtNrBelegNr	= Tabellennamen.ReplaceTablenames(SetupFetchKtNrBelegNr);

			// Primes the select with the ID query, as in KundenKontoDataAdapter, so the adapter
			// has a complete select before any explicit SetupFetch call.
			SetupFetch(Guid.Empty);

			base.UpdateCommand.CommandText =
				@"UPDATE $OFFENEPOSTEN$ SET Konto = @Konto, Beleg_Datum = @Beleg_Datum, Beleg_Nummer = @Beleg_Nummer, AuftragsartID = @AuftragsartID, Text = @Text, WährungID = @WährungID, Auftragswert = @Auftragswert, Kurs = @Kurs, Soll = @Soll, Haben = @Haben, Bezahlt = @Bezahlt, Zahlung = @Zahlung, Mahnzahl = @Mahnzahl, Fällig = @Fällig WHERE (ID = @ID)";

			base.UpdateCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Konto", SqlDbType.Int, 4, "Konto"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Beleg_Datum", SqlDbType.DateTime, 8, "Beleg_Datum"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Beleg_Nummer", SqlDbType.Int, 4, "Beleg_Nummer"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@AuftragsartID", SqlDbType.UniqueIdentifier, 16, "AuftragsartID"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Text", SqlDbType.NVarChar, 50, "Text"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@WährungID", SqlDbType.UniqueIdentifier, 16, "WährungID"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Auftragswert", SqlDbType.Float, 8, "Auftragswert"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Kurs", SqlDbType.NVarChar, 100, "Kurs"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Soll", SqlDbType.Float, 8, "Soll"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Haben", SqlDbType.Float, 8, "Haben"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Bezahlt", SqlDbType.DateTime, 8, "Bezahlt"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Zahlung", SqlDbType.Float, 8, "Zahlung"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Mahnzahl", SqlDbType.Int, 4, "Mahnzahl"));
			base.UpdateCommand.Parameters.Add(new SqlParameter("@Fällig", SqlDbType.DateTime, 8, "Fällig"));

			base.UpdateCommand.CommandText = Tabellennamen.ReplaceTablenames(base.UpdateCommand.CommandText);

			_DbDataAdapter.TableMappings.Add(new DataTableMapping("Table", "OffenePosten"));
		}

		/// <summary>
		/// Only the document number is used here; the account plays no part in this lookup.
		/// </summary>
		public void SetupFetch(int BelegNummer)
		{
			base.SelectCommand.CommandText = SetupFetchKtNrBelegNr;
			// Clearing keeps @ID from the other overload out of this parameter list.
			base.SelectCommand.Parameters.Clear();
			base.SelectCommand.Parameters.Add(new SqlParameter("@Beleg_Nummer",	BelegNummer));
		}

		public void SetupFetch(Guid OffenePostenID)
		{
			base.SelectCommand.CommandText = SetupFetchID;
			base.SelectCommand.Parameters.Clear();
			base.SelectCommand.Parameters.Add(new SqlParameter("@ID", OffenePostenID));
		}
	}

	/// <summary>
	/// Lists invoice journal rows for display. ColumnNames maps each sort enum value to one column
	/// name. SortColumns maps it to an ORDER BY list with tie breakers, and that list is what the
	/// base constructor receives.
	/// </summary>
	public class RechnungsjournalViewDataAdapter : DALItemViewDataAdapter
	{
		public static readonly SortedList	ColumnNames;
		public static readonly SortedList	SortColumns;

		static RechnungsjournalViewDataAdapter()
		{
			ColumnNames		= new SortedList();	
			SortColumns		= new SortedList();	

			ColumnNames.Add		(RechnungsjournalViewListSortColumns.Rechnungsnummer,  "Rechnungsnummer");
			ColumnNames.Add		(RechnungsjournalViewListSortColumns.Kundennummer,		"Kundennummer");
			ColumnNames.Add		(RechnungsjournalViewListSortColumns.Rechnungsdatum,	"Rechnungsdatum");

			SortColumns.Add		(RechnungsjournalViewListSortColumns.Rechnungsnummer,	"Rechnungsnummer");
			// Sorting by customer breaks ties by date and then by invoice number, so one
			// customer's invoices appear in date order.
			SortColumns.Add		(RechnungsjournalViewListSortColumns.Kundennummer,		"Kundennummer, Rechnungsdatum, Rechnungsnummer");
			SortColumns.Add		(RechnungsjournalViewListSortColumns.Rechnungsdatum,	"Rechnungsdatum, Rechnungsnummer");
		}

		public RechnungsjournalViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.Rechnungsjournal, SortColumns)
		{
			// DISTINCT collapses duplicate rows from the joins. Surname and first name come from
			// the archived orders if any of them carries this invoice number. Otherwise they come
			// from the current orders, and only when neither has such an order from the customer's
			// address record.
			da.SelectCommand.CommandText =
				@"SELECT distinct rj.ID, rj.Status, rj.Rechnungsnummer, a.Nummer as Kundennummer, rj.Rechnungsdatum, case when (select count(*) from $ARCHIVAUFTRÄGE$ where $ARCHIVAUFTRÄGE$.Rechnungsnummer = rj.rechnungsnummer) = 0 then case when (select count(*) from $AUFTRÄGE$ where Rechnungsnummer = rj.rechnungsnummer) = 0 then a.zuname else (select top 1 zuname from $AUFTRÄGE$ where Rechnungsnummer = rj.rechnungsnummer) end else (select top 1 zuname from $ARCHIVAUFTRÄGE$ where Rechnungsnummer = rj.rechnungsnummer) end as Zuname, case when (select count(*) from $ARCHIVAUFTRÄGE$ where Rechnungsnummer = rj.rechnungsnummer) = 0 then case when (select count(*) from $AUFTRÄGE$ where Rechnungsnummer = rj.rechnungsnummer) = 0 then a.vorname else (select top 1 vorname from $AUFTRÄGE$ where Rechnungsnummer = rj.rechnungsnummer) end else (select top 1 vorname from $ARCHIVAUFTRÄGE$ where Rechnungsnummer = rj.rechnungsnummer) end as Vorname, k1.Bezeichnung as Währung, rj.Bruttowert, rj.USTBetrag, k2.Wert as Rechnungsart, rj.BezahltAm, rj.Zahlung, rj.Rechnungsart as RechnungsartID
FROM $RECHNUNGSJOURNAL$ as rj
JOIN $ADRESSEN$ as a ON rj.KundenID = a.ID
JOIN $KONSTANTEN$ as k1 ON rj.Währung = k1.ID
JOIN $KONSTANTEN$ as k2 ON rj.Rechnungsart = k2.ID";

			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(da.SelectCommand.CommandText);
		}

		public RechnungsjournalViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, int RechnungsnummerVon, int RechnungsnummerBis, RechnungsjournalVariante Variante)
			: this(DbConnection, Tabellennamen)
		{
			// The base query has no WHERE clause, so these conditions, starting with AND, extend
			// the ON clause of the last inner JOIN, which filters the rows the same way. The range
			// is inclusive: Von 100 and Bis 120 keep invoice numbers 100 through 120.
			string s = " AND rj.Rechnungsnummer >= " + RechnungsnummerVon + " AND rj.Rechnungsnummer <= " + RechnungsnummerBis;

			// Any Variante value other than these three adds no status test and leaves only the
			// number range.
			if      (Variante == RechnungsjournalVariante.Täglich) s += " AND rj.Status = ' '";
			else if (Variante == RechnungsjournalVariante.Alle)    s += " AND rj.Status <> ' '";
			else if (Variante == RechnungsjournalVariante.Löschen) s += " AND rj.Status = 'A'";

			// This text is appended after the other constructor has already replaced the
			// placeholders, which works because it contains none.
			da.SelectCommand.CommandText += s;
		}
	}

	/// <summary>
	/// Lists customer account entries. The two aliases of $KONSTANTEN$ resolve the order type and
	/// the currency to their display values.
	/// </summary>
	public class KundenKontoViewDataAdapter : DALItemViewDataAdapter
	{
		public static readonly SortedList	ColumnNames;
		public static readonly SortedList	SortColumns;

		static KundenKontoViewDataAdapter()
		{
			ColumnNames		= new SortedList();	
			SortColumns		= new SortedList();	

			ColumnNames.Add		(KundenKontoViewListSortColumns.Konto,  "Konto");

			SortColumns.Add		(KundenKontoViewListSortColumns.Konto,	"Konto");
		}

		public KundenKontoViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.Kundenkonten, SortColumns)
		{
			da.SelectCommand.CommandText =
				@"SELECT kk.ID, kk.Konto, kk.Beleg_Nummer, kk.Beleg_Datum, aa.Wert as Auftragsart, kk.Text, w.Bezeichnung as Währung, kk.Auftragswert, kk.Kurs, kk.Soll, kk.Haben FROM $KUNDENKONTEN$ as kk, $KONSTANTEN$ as aa, $KONSTANTEN$ as w WHERE kk.AuftragsartID = aa.ID and w.ID = kk.WährungID";

			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(da.SelectCommand.CommandText);
		}
	}

	/// <summary>
	/// Lists open items with a computed Offen column, ordered by document date and then document
	/// number.
	/// </summary>
	public class OffenePostenViewDataAdapter : DALItemViewDataAdapter
	{
		public static readonly SortedList	ColumnNames;
		public static readonly SortedList	SortColumns;

		static OffenePostenViewDataAdapter()
		{
			ColumnNames		= new SortedList();	
			SortColumns		= new SortedList();	

			ColumnNames.Add		(OffenePostenViewListSortColumns.Konto,  "Konto");

			SortColumns.Add		(OffenePostenViewListSortColumns.Konto,	"Konto");
		}

		/// <summary>
		/// The defaults give open items only, across all accounts.
		/// </summary>
		public OffenePostenViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen) : this(DbConnection, Tabellennamen, false, 0)
		{
		}
		public OffenePostenViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, bool AlleRechnungen, int Konto)
			: base(DbConnection, Tabellennamen.OffenePosten, SortColumns)
		{
			da.SelectCommand.CommandText =
				@"SELECT op.ID, op.Konto, op.Beleg_Nummer, op.Beleg_Datum, aa.Wert as Auftragsart, op.Text, w.Bezeichnung as Währung, op.Auftragswert, op.Kurs, op.Soll, op.Haben, op.Bezahlt, op.Zahlung, op.Mahnzahl, op.Fällig, (op.Auftragswert - op.Zahlung) as Offen FROM $OFFENEPOSTEN$ as op, $KONSTANTEN$ as aa, $KONSTANTEN$ as w WHERE op.AuftragsartID = aa.ID and w.ID = op.WährungID";

			// Keeps only rows whose unpaid difference, rounded to two decimals, is not zero. For
			// example, Auftragswert 100 with Zahlung 99.996 gives 0.004, rounds to 0.00 and is
			// dropped. Zahlung 99.99 gives 0.01 and is kept.
			if (AlleRechnungen == false)
				da.SelectCommand.CommandText += " AND ROUND(ABS(op.Zahlung - op.Auftragswert),2) > 0.001";

			// Konto 0 means no account filter is added.
			if (Konto != 0)
				da.SelectCommand.CommandText += " AND Konto = " + Konto.ToString();

			// ORDER BY must come last, so every filter has to be appended before this line.
			da.SelectCommand.CommandText += " ORDER BY op.Beleg_Datum, op.Beleg_Nummer";

			// Replacement runs after all appends here, so the fragments added above may also use
			// placeholders.
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(da.SelectCommand.CommandText);

		}
	}

	/// <summary>
	/// Lists commissions. It joins $ADRESSEN$ twice, so both the representative and the customer
	/// show as their address numbers.
	/// </summary>
	public class ProvisionViewDataAdapter : DALItemViewDataAdapter
	{
		public static readonly SortedList	ColumnNames;
		public static readonly SortedList	SortColumns;

		static ProvisionViewDataAdapter()
		{
			ColumnNames		= new SortedList();	
			SortColumns		= new SortedList();	

			ColumnNames.Add		(ProvisionViewListSortColumns.Vertreter,  "Vertreter");

			SortColumns.Add		(ProvisionViewListSortColumns.Vertreter,	"Vertreter");
		}

		public ProvisionViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.Provisionen, SortColumns)
		{
			da.SelectCommand.CommandText =
				@"SELECT p.ID, v.Nummer as Vertreter, k.Nummer as Kunde, p.Rechnungsnummer, p.Rechnungsdatum, p.Provision, p.Positionswert, w.Bezeichnung as Währung FROM $PROVISIONEN$ as p, $ADRESSEN$ as v, $ADRESSEN$ as k, $KONSTANTEN$ as w WHERE p.VertreterID = v.ID and p.KundenID = k.ID and p.WährungID = w.ID";

			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(da.SelectCommand.CommandText);
		}
	}

}
