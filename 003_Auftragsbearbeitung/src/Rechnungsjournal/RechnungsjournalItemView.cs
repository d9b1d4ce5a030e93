/*
 * Reads invoice journal and customer account rows from data rows into read-only view objects, and
 * changes journal entries in the database. RechnungsjournalViewList fills itself with
 * RechnungsjournalItemView objects, either through a reader over a RechnungsjournalViewDataAdapter
 * or from a given DataTable. The static methods of Rechnungsjournal take such a list and gather
 * the ID of each entry in list order. They hand those IDs to one command that either sets a status
 * or deletes the entries. A third method deletes printed invoices without needing any list, and
 * KundenKontoItemView does the same row mapping for a customer account line.
 */
using System;
using System.Data;

using DAL.Common;
using DAL.Common.DBAL;
using DAL.Common.Reports;
using DAL.Common.CsvExport;
using DBAL.SQL.Client;
using DBAL.SQL.Common;
using Symetix.Common.DirMan;
using DAL.Rechnungsjournal.DBAL;
using DAL.Rechnungsjournal.Berichte;


namespace DAL.Rechnungsjournal {
	/// <summary>
	/// Datenstruktur fuer die Darstellung des Rechnungsjournals
	/// </summary>
	public class RechnungsjournalItemView : DALItemView {

		public readonly int Kundennummer;
		public readonly string Status;
		public readonly int Rechnungsnummer;
		public readonly string Rechnungsart;
		public readonly string Zuname;
		public readonly string Vorname;
		public readonly DateTime Rechnungsdatum;
		public readonly string Währung;
		public readonly double Bruttowert;
		public readonly double USTBetrag;
		public readonly double Zahlung;
		public readonly Guid RechnungsartID;

		/// <summary>
		/// Held in a private field and exposed only through the read-only BezahltAm property.
		/// </summary>
		DateTime bezahltAm;

		public DateTime BezahltAm {
			get { return bezahltAm; }
		}

		/// <summary>
		/// Each column is read with a direct cast, so the row must hold every named column with a
		/// non-null value of exactly the cast type. A DBNull, or a different numeric type, throws
		/// InvalidCastException while the view is built.
		/// </summary>
		public RechnungsjournalItemView(System.Data.DataRow drRechnungsjournalItem) : base(drRechnungsjournalItem) {
			Kundennummer = (int)drRechnungsjournalItem["Kundennummer"];
			Rechnungsnummer = (int)drRechnungsjournalItem["Rechnungsnummer"];
			Rechnungsart = (string)drRechnungsjournalItem["Rechnungsart"];
			Zuname = (string)drRechnungsjournalItem["Zuname"];
			Vorname = (string)drRechnungsjournalItem["Vorname"];
			Rechnungsdatum = (DateTime)drRechnungsjournalItem["Rechnungsdatum"];
			Währung = (string)drRechnungsjournalItem["Währung"];
			Bruttowert = (double)drRechnungsjournalItem["Bruttowert"];
			USTBetrag = (double)drRechnungsjournalItem["USTBetrag"];
			bezahltAm = (DateTime)drRechnungsjournalItem["BezahltAm"];
			Status = (string)drRechnungsjournalItem["Status"];
			Zahlung = (double)drRechnungsjournalItem["Zahlung"];
			RechnungsartID = (Guid)drRechnungsjournalItem["RechnungsartID"];
		}
	}

	
	/// <summary>
	/// View-Liste der RechnungsjournalItemViews.
	/// </summary>
	public class RechnungsjournalViewList : DALItemViewList {
		
		/// <summary>
		/// Initialisiert ein RechnungsjournalItemViewList-Objekt
		/// </summary>
		/// <param name="da">Referenz auf die RechnungsjournalViewDataAdapter-Instanz</param>
		public RechnungsjournalViewList( RechnungsjournalViewDataAdapter da) :
			base (new DALItemViewReader(da), typeof(RechnungsjournalItemView)) {	
			// Marks the list as holding all journal entries; the DataTable constructor sets no
			// description itself.
			Description = "Rechnungsjournal - Alle Einträge";
		}

		/// <summary>
		/// Initialisiert ein RechnungsjournalItemViewList-Objekt
		/// </summary>
		/// <param name="dt">Referenz auf ein DataTable-Objekt</param>
		public RechnungsjournalViewList(DataTable dt) : base (dt, typeof(RechnungsjournalItemView)) {}

		/// <summary>
		/// Finds the position of the entry whose Rechnungsnummer column equals the given number,
		/// through the base lookup by column name.
		/// </summary>
		public int IndexOf(int Rechnungsnummer){
			return base.IndexOf("Rechnungsnummer", Rechnungsnummer, true);
		}
	}

	/// <summary>
	/// Logik der Verwaltung der Rechnungsjournaleinträge.
	/// </summary>
	public class Rechnungsjournal {		
		/// <summary>
		/// Applies one status character to every entry in Journaleinträge through a single command
		/// built from their IDs. The ID comes from the DALItemView base of each entry, and every
		/// element must be a RechnungsjournalItemView or the cast throws.
		/// </summary>
		public static void SetJournalEintragStatus(IDbConnection DbConnection, Tabellennamen Tabellennamen, RechnungsjournalViewList Journaleinträge, char Status){
			Guid[] ArrJournaleinträgeIDs = new Guid[Journaleinträge.Count];
			for(int i=0; i<ArrJournaleinträgeIDs.Length; i++){
				ArrJournaleinträgeIDs[i] = ((RechnungsjournalItemView)Journaleinträge[i]).ID;
			}
			SetJournalEintragStatusCommand comSetStatusValue = new SetJournalEintragStatusCommand(DbConnection, Tabellennamen, ArrJournaleinträgeIDs, Status);
			// Execution is skipped when the command carries no SQL text, so nothing is sent to the
			// database in that case.
			if (comSetStatusValue.CommandText != "")
				comSetStatusValue.ExecuteNonQuery();
		}

		/// <summary>
		/// Deletes the listed entries the same way: IDs gathered in list order, one command, run
		/// only if its text is non-empty.
		/// </summary>
		public static void DeleteJournalEintrag(IDbConnection DbConnection, Tabellennamen Tabellennamen, RechnungsjournalViewList Journaleinträge){
			Guid[] ArrJournaleinträgeIDs = new Guid[Journaleinträge.Count];
			for(int i=0; i<ArrJournaleinträgeIDs.Length; i++){
				ArrJournaleinträgeIDs[i] = ((RechnungsjournalItemView)Journaleinträge[i]).ID;
			}
			DeleteJournalEintragCommand comDeleteStatusValue = new DeleteJournalEintragCommand(DbConnection, Tabellennamen, ArrJournaleinträgeIDs);
			if (comDeleteStatusValue.CommandText != "")
				comDeleteStatusValue.ExecuteNonQuery();
		}

		public static void DeletePrintedRechnungen(IDbConnection DbConnection, Tabellennamen Tabellennamen){
			// Unlike the two methods above, this command takes no entry list and runs without
			// checking its text.
			DeletePrintedCommand comDeletePrintedCommand = new DeletePrintedCommand(DbConnection, Tabellennamen);
			comDeletePrintedCommand.ExecuteNonQuery();
		}     
	}

	/// <summary>
	/// Datenstruktur fuer die Darstellung eines KundenKonto-Eintrags
	/// </summary>
	public class KundenKontoItemView : DALItemView{
		public readonly int Konto;
		public readonly DateTime Beleg_Datum;
		public readonly int Beleg_Nummer;
		public readonly string Auftragsart;
		public readonly string Text;
		public readonly string Währung;
		public readonly double Auftragswert;
		/// <summary>
		/// Kurs is read as a string, unlike the numeric amount columns around it.
		/// </summary>
		public readonly string Kurs;
		public readonly double Soll;
		public readonly double Haben;

		/// <summary>
		/// Uses the same direct-cast mapping as RechnungsjournalItemView, so every column must be
		/// present and non-null with the cast type.
		/// </summary>
		public KundenKontoItemView(System.Data.DataRow drKundenKontoItemView) : base(drKundenKontoItemView){
			Konto = (int)drKundenKontoItemView["Konto"];
			Beleg_Datum = (DateTime)drKundenKontoItemView["Beleg_Datum"];
			Beleg_Nummer = (int)drKundenKontoItemView["Beleg_Nummer"];
			Auftragsart = (string)drKundenKontoItemView["Auftragsart"];
			Text = (string)drKundenKontoItemView["Text"];
			Währung = (string)drKundenKontoItemView["Währung"];
			Auftragswert = (double)drKundenKontoItemView["Auftragswert"];
			Kurs = (string)drKundenKontoItemView["Kurs"];
			Soll = (double)drKundenKontoItemView["Soll"];
			Haben = (double)drKundenKontoItemView["Haben"];
		}
	}
}
