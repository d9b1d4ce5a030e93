/*
 * Builds the data adapter for order header rows. It loads a fetch script that returns several
 * result sets from an embedded resource, defines parameterised INSERT, UPDATE and DELETE
 * statements for the header table, and maps each fetched result set to a named DataTable. All four
 * command texts start with placeholder table names such as $AUFTRÄGE$, and the constructor
 * replaces them through Tabellennamen.ReplaceTablenames for the given Kopfzeilenart. The
 * SetupFetch overloads change only the select command's parameter values, never its text, so
 * callers may call them any number of times after construction. Callers use them to switch between
 * fetching one header by its ID and selecting by Verwaltungsnummer with a FetchDirection,
 * optionally for one customer.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using DBAL.SQL;
using DBAL.SQL.Client;
using System.Data.Common;

namespace DAL.Auftrag.DBAL
{
	/// <summary>
	/// Relies on the base class for SelectCommand, InsertCommand, UpdateCommand, DeleteCommand and
	/// the wrapped _DbDataAdapter. This class only fills in their texts, parameters and table
	/// mappings, and it does all of that in the constructor.
	/// </summary>
	public class KopfzeileDataAdapter : DAL.Common.DBAL.DataAdapterBase
	{
		/// <summary>
		/// The connection goes to the base constructor. Tabellennamen and Art are used only at the
		/// end to resolve placeholder table names, so a different Art needs a new adapter instance.
		/// Once the placeholders have been replaced, this instance has no way to re-target its
		/// commands.
		/// </summary>
		public KopfzeileDataAdapter(IDbConnection DbConnection, DAL.Common.Tabellennamen Tabellennamen, DAL.Common.Kopfzeilenart Art)
			: base (DbConnection)
		{

			// The select text is read in full from the embedded resource, so the resource name
			// must match exactly, namespace included. If it does not, GetManifestResourceStream
			// yields null and the StreamReader constructor throws, so construction fails. The
			// reader decodes with Encoding.Default, so the script file's encoding must match what
			// that gives at run time. This matters for non-ASCII names such as AUFTRÄGE.
			SelectCommand.CommandText = new System.IO.StreamReader(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("DAL.Auftragsbearbeitung.SqlScripts.Auftrag.Fetch.sql"), System.Text.Encoding.Default).ReadToEnd();;
			// Gives the select command its full set of four parameters straight away, so the
			// adapter can fill before any caller picks a fetch mode. It touches parameters only,
			// so running it before the table name replacement below does not matter.
			SetupFetch(Guid.Empty);

			// Every column in the list has a @ parameter of the same name in VALUES, in the same
			// order. Adding a column means extending both lists here and adding a matching
			// parameter below.
			InsertCommand.CommandText = "INSERT INTO $AUFTRÄGE$(ID, Auftragsart, Status, KundenID, Verwaltungsnummer, Anrede, Zuname, Vorname, Strasse, Land, PLZ, Ort, Name2, Name3, Preisliste, Erlöskontogruppe, Umsatzsteuergruppe, Umsatzsteuerbefreiungstext, Versandart, Lieferbedingung, Zahlungsbedingung, Rechnungsempfänger, Auftragsrabatt, Auftragsdatum, Lieferscheinnummer2, Lieferdatum, Valutadatum, Anzahl_Rechnungen, Anzahl_Auftragsbest, Anzahl_Lieferscheine, Anzahl_Angebote, Auftragsbestätigungsnummer, Rechnungsnummer, Rechnungsdatum, Lieferscheinnummer, Angebotsnummer, Angebotsdatum, Währungskurs, Auftragswert, Kundengruppe, Rechnungsart, Verrechnungskonto, Verkaufsgebiet, Sprache, Bearbeiter, Skonto, Barrabatt, Abholrabatt, Zahlungsbetrag_Bar, Zahlungsbetrag_Scheck, Retourgeld, Bankeinzug, Nachname, LetztesSpeicherdatum, Belege, UID_NR, ValutadatumJN, Sofortdruck, VKPreisVorschlagen, Bezeichnung, LSPreisJN, ABPreisJN, Einleitungstext, FibuJN, FibuWert, FibuReNr,FibuReDatum, VerwaltungsID, Bankverbindungstext, HogastJN, BN_Preis, VertreterAndruckenJN, ANPreisJN, ANSummeJN, RechnungsempfaengerID) VALUES (@ID, @Auftragsart, @Status, @KundenID, @Verwaltungsnummer, @Anrede, @Zuname, @Vorname, @Strasse, @Land, @PLZ, @Ort, @Name2, @Name3, @Preisliste, @Erlöskontogruppe, @Umsatzsteuergruppe, @Umsatzsteuerbefreiungstext, @Versandart, @Lieferbedingung, @Zahlungsbedingung, @Rechnungsempfänger, @Auftragsrabatt, @Auftragsdatum, @Lieferscheinnummer2, @Lieferdatum, @Valutadatum, @Anzahl_Rechnungen, @Anzahl_Auftragsbest, @Anzahl_Lieferscheine, @Anzahl_Angebote, @Auftragsbestätigungsnummer, @Rechnungsnummer, @Rechnungsdatum, @Lieferscheinnummer, @Angebotsnummer, @Angebotsdatum, @Währungskurs, @Auftragswert, @Kundengruppe, @Rechnungsart, @Verrechnungskonto, @Verkaufsgebiet, @Sprache, @Bearbeiter, @Skonto, @Barrabatt, @Abholrabatt, @Zahlungsbetrag_Bar, @Zahlungsbetrag_Scheck, @Retourgeld, @Bankeinzug, @Nachname, @LetztesSpeicherdatum, @Belege, @UID_NR, @ValutadatumJN, @Sofortdruck, @VKPreisVorschlagen, @Bezeichnung, @LSPreisJN, @ABPreisJN, @Einleitungstext, @FibuJN, @FibuWert, @FibuReNr,@FibuReDatum, @VerwaltungsID, @Bankverbindungstext, @HogastJN, @BN_Preis, @VertreterAndruckenJN, @ANPreisJN, @ANSummeJN, @RechnungsempfaengerID)";
            // The fourth argument names the source column, so on update each value is read from
            // that column of the row being saved. ID is taken from the row as well and not
            // generated here, so a new row must already hold its Guid before it is inserted.
            InsertCommand.Parameters.Add(new SqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, 16, "ID"));
            // Status and Auftragsart are added in the reverse of their order in the column list.
            // Each parameter name must stay identical to its placeholder in the text when this
            // block is edited.
            InsertCommand.Parameters.Add(new SqlParameter("@Status", System.Data.SqlDbType.UniqueIdentifier, 16, "Status"));
            InsertCommand.Parameters.Add(new SqlParameter("@Auftragsart", System.Data.SqlDbType.UniqueIdentifier, 16, "Auftragsart"));
            InsertCommand.Parameters.Add(new SqlParameter("@KundenID", System.Data.SqlDbType.UniqueIdentifier, 16, "KundenID"));
            // Fixed-size types carry their byte width as the size: 16 for UniqueIdentifier, 4 for
            // Int, 8 for Float and DateTime, and 1 for Bit.
            InsertCommand.Parameters.Add(new SqlParameter("@Verwaltungsnummer", System.Data.SqlDbType.Int, 4, "Verwaltungsnummer"));
            // For NVarChar the size is the maximum length in characters declared for the value.
            // Anrede and the name fields allow 35, while Land allows 3, PLZ 8 and Ort 30.
            InsertCommand.Parameters.Add(new SqlParameter("@Anrede", System.Data.SqlDbType.NVarChar, 35, "Anrede"));
            InsertCommand.Parameters.Add(new SqlParameter("@Zuname", System.Data.SqlDbType.NVarChar, 35, "Zuname"));
            InsertCommand.Parameters.Add(new SqlParameter("@Vorname", System.Data.SqlDbType.NVarChar, 35, "Vorname"));
            InsertCommand.Parameters.Add(new SqlParameter("@Strasse", System.Data.SqlDbType.NVarChar, 35, "Strasse"));
            InsertCommand.Parameters.Add(new SqlParameter("@Land", System.Data.SqlDbType.NVarChar, 3, "Land"));
            InsertCommand.Parameters.Add(new SqlParameter("@PLZ", System.Data.SqlDbType.NVarChar, 8, "PLZ"));
            InsertCommand.Parameters.Add(new SqlParameter("@Ort", System.Data.SqlDbType.NVarChar, 30, "Ort"));
            InsertCommand.Parameters.Add(new SqlParameter("@Name2", System.Data.SqlDbType.NVarChar, 35, "Name2"));
            InsertCommand.Parameters.Add(new SqlParameter("@Name3", System.Data.SqlDbType.NVarChar, 35, "Name3"));
            // Preisliste through Rechnungsempfänger are all declared as UniqueIdentifier, so the
            // row must hold Guid values or DBNull in these columns. Note that
            // Umsatzsteuerbefreiungstext is included, despite its name.
            InsertCommand.Parameters.Add(new SqlParameter("@Preisliste", System.Data.SqlDbType.UniqueIdentifier, 16, "Preisliste"));
            InsertCommand.Parameters.Add(new SqlParameter("@Erlöskontogruppe", System.Data.SqlDbType.UniqueIdentifier, 16, "Erlöskontogruppe"));
            InsertCommand.Parameters.Add(new SqlParameter("@Umsatzsteuergruppe", System.Data.SqlDbType.UniqueIdentifier, 16, "Umsatzsteuergruppe"));
            InsertCommand.Parameters.Add(new SqlParameter("@Umsatzsteuerbefreiungstext", System.Data.SqlDbType.UniqueIdentifier, 16, "Umsatzsteuerbefreiungstext"));
            InsertCommand.Parameters.Add(new SqlParameter("@Versandart", System.Data.SqlDbType.UniqueIdentifier, 16, "Versandart"));
            InsertCommand.Parameters.Add(new SqlParameter("@Lieferbedingung", System.Data.SqlDbType.UniqueIdentifier, 16, "Lieferbedingung"));
            InsertCommand.Parameters.Add(new SqlParameter("@Zahlungsbedingung", System.Data.SqlDbType.UniqueIdentifier, 16, "Zahlungsbedingung"));
            InsertCommand.Parameters.Add(new SqlParameter("@Rechnungsempfänger", System.Data.SqlDbType.UniqueIdentifier, 16, "Rechnungsempfänger"));
            // Discounts, order value and payment amounts travel as Float, an 8-byte binary double,
            // not as a decimal type. Values such as 0.1 are therefore stored as the nearest
            // double.
            InsertCommand.Parameters.Add(new SqlParameter("@Auftragsrabatt", System.Data.SqlDbType.Float, 8, "Auftragsrabatt"));
            InsertCommand.Parameters.Add(new SqlParameter("@Auftragsdatum", System.Data.SqlDbType.DateTime, 8, "Auftragsdatum"));
            InsertCommand.Parameters.Add(new SqlParameter("@Lieferscheinnummer2", System.Data.SqlDbType.Int, 4, "Lieferscheinnummer2"));
            InsertCommand.Parameters.Add(new SqlParameter("@Lieferdatum", System.Data.SqlDbType.DateTime, 8, "Lieferdatum"));
            InsertCommand.Parameters.Add(new SqlParameter("@Valutadatum", System.Data.SqlDbType.DateTime, 8, "Valutadatum"));
            InsertCommand.Parameters.Add(new SqlParameter("@Anzahl_Rechnungen", System.Data.SqlDbType.Int, 4, "Anzahl_Rechnungen"));
            InsertCommand.Parameters.Add(new SqlParameter("@Anzahl_Auftragsbest", System.Data.SqlDbType.Int, 4, "Anzahl_Auftragsbest"));
            InsertCommand.Parameters.Add(new SqlParameter("@Anzahl_Lieferscheine", System.Data.SqlDbType.Int, 4, "Anzahl_Lieferscheine"));
            InsertCommand.Parameters.Add(new SqlParameter("@Anzahl_Angebote", System.Data.SqlDbType.Int, 4, "Anzahl_Angebote"));
            InsertCommand.Parameters.Add(new SqlParameter("@Auftragsbestätigungsnummer", System.Data.SqlDbType.Int, 4, "Auftragsbestätigungsnummer"));
            InsertCommand.Parameters.Add(new SqlParameter("@Rechnungsnummer", System.Data.SqlDbType.Int, 4, "Rechnungsnummer"));
            InsertCommand.Parameters.Add(new SqlParameter("@Rechnungsdatum", System.Data.SqlDbType.DateTime, 8, "Rechnungsdatum"));
            InsertCommand.Parameters.Add(new SqlParameter("@Lieferscheinnummer", System.Data.SqlDbType.Int, 4, "Lieferscheinnummer"));
            InsertCommand.Parameters.Add(new SqlParameter("@Angebotsnummer", System.Data.SqlDbType.Int, 4, "Angebotsnummer"));
            InsertCommand.Parameters.Add(new SqlParameter("@Angebotsdatum", System.Data.SqlDbType.DateTime, 8, "Angebotsdatum"));
            // Währungskurs is sent as text of up to 100 characters, not as a number. Whatever
            // string the row holds is written unchanged.
            InsertCommand.Parameters.Add(new SqlParameter("@Währungskurs", System.Data.SqlDbType.NVarChar, 100, "Währungskurs"));
            InsertCommand.Parameters.Add(new SqlParameter("@Auftragswert", System.Data.SqlDbType.Float, 8, "Auftragswert"));
            InsertCommand.Parameters.Add(new SqlParameter("@Kundengruppe", System.Data.SqlDbType.UniqueIdentifier, 16, "Kundengruppe"));
            InsertCommand.Parameters.Add(new SqlParameter("@Rechnungsart", System.Data.SqlDbType.UniqueIdentifier, 16, "Rechnungsart"));
            InsertCommand.Parameters.Add(new SqlParameter("@Verrechnungskonto", System.Data.SqlDbType.Int, 4, "Verrechnungskonto"));
            InsertCommand.Parameters.Add(new SqlParameter("@Verkaufsgebiet", System.Data.SqlDbType.UniqueIdentifier, 16, "Verkaufsgebiet"));
            InsertCommand.Parameters.Add(new SqlParameter("@Sprache", System.Data.SqlDbType.UniqueIdentifier, 16, "Sprache"));
            InsertCommand.Parameters.Add(new SqlParameter("@Bearbeiter", System.Data.SqlDbType.NVarChar, 20, "Bearbeiter"));
            InsertCommand.Parameters.Add(new SqlParameter("@Skonto", System.Data.SqlDbType.Float, 8, "Skonto"));
            InsertCommand.Parameters.Add(new SqlParameter("@Barrabatt", System.Data.SqlDbType.Float, 8, "Barrabatt"));
            InsertCommand.Parameters.Add(new SqlParameter("@Abholrabatt", System.Data.SqlDbType.Float, 8, "Abholrabatt"));
            InsertCommand.Parameters.Add(new SqlParameter("@Zahlungsbetrag_Bar", System.Data.SqlDbType.Float, 8, "Zahlungsbetrag_Bar"));
            InsertCommand.Parameters.Add(new SqlParameter("@Zahlungsbetrag_Scheck", System.Data.SqlDbType.Float, 8, "Zahlungsbetrag_Scheck"));
            InsertCommand.Parameters.Add(new SqlParameter("@Retourgeld", System.Data.SqlDbType.Float, 8, "Retourgeld"));
            InsertCommand.Parameters.Add(new SqlParameter("@Bankeinzug", System.Data.SqlDbType.Float, 8, "Bankeinzug"));
            InsertCommand.Parameters.Add(new SqlParameter("@Nachname", System.Data.SqlDbType.Float, 8, "Nachname"));
            InsertCommand.Parameters.Add(new SqlParameter("@LetztesSpeicherdatum", System.Data.SqlDbType.DateTime, 8, "LetztesSpeicherdatum"));
            InsertCommand.Parameters.Add(new SqlParameter("@Belege", System.Data.SqlDbType.NVarChar, 15, "Belege"));
            InsertCommand.Parameters.Add(new SqlParameter("@UID_NR", System.Data.SqlDbType.NVarChar, 15, "UID_NR"));
            // Flags such as ValutadatumJN and Sofortdruck are Bit, so the row columns hold
            // booleans.
            InsertCommand.Parameters.Add(new SqlParameter("@ValutadatumJN", System.Data.SqlDbType.Bit, 1, "ValutadatumJN"));
            InsertCommand.Parameters.Add(new SqlParameter("@Sofortdruck", System.Data.SqlDbType.Bit, 1, "Sofortdruck"));
            InsertCommand.Parameters.Add(new SqlParameter("@VKPreisVorschlagen", System.Data.SqlDbType.Bit, 1, "VKPreisVorschlagen"));
            InsertCommand.Parameters.Add(new SqlParameter("@Bezeichnung", System.Data.SqlDbType.NVarChar, 50, "Bezeichnung"));
            InsertCommand.Parameters.Add(new SqlParameter("@LSPreisJN", System.Data.SqlDbType.Bit, 1, "LSPreisJN"));
            InsertCommand.Parameters.Add(new SqlParameter("@ABPreisJN", System.Data.SqlDbType.Bit, 1, "ABPreisJN"));
            // Einleitungstext gets a size of 1073741823 characters, far above every other string
            // parameter here, so long introductory texts are not limited by this declaration.
            InsertCommand.Parameters.Add(new SqlParameter("@Einleitungstext", System.Data.SqlDbType.NVarChar, 1073741823, "Einleitungstext"));
            // FibuJN, FibuWert, FibuReNr and FibuReDatum appear only in the INSERT. The UPDATE
            // neither sets them nor declares parameters for them, so later saves of the same
            // header leave their stored values as first written.
            InsertCommand.Parameters.Add(new SqlParameter("@FibuJN", System.Data.SqlDbType.Bit, 1, "FibuJN"));
            InsertCommand.Parameters.Add(new SqlParameter("@FibuWert", System.Data.SqlDbType.Float, 8, "FibuWert"));
            InsertCommand.Parameters.Add(new SqlParameter("@FibuReNr", System.Data.SqlDbType.Float, 8, "FibuReNr"));
            InsertCommand.Parameters.Add(new SqlParameter("@FibuReDatum", System.Data.SqlDbType.DateTime, 8, "FibuReDatum"));
            InsertCommand.Parameters.Add(new SqlParameter("@VerwaltungsID", System.Data.SqlDbType.UniqueIdentifier, 16, "VerwaltungsID"));
            // Bankverbindungstext is declared as a UniqueIdentifier, so the row holds a Guid here,
            // not text.
            InsertCommand.Parameters.Add(new SqlParameter("@Bankverbindungstext", System.Data.SqlDbType.UniqueIdentifier, 16, "Bankverbindungstext"));
            InsertCommand.Parameters.Add(new SqlParameter("@HogastJN", System.Data.SqlDbType.Bit, 1, "HogastJN"));
            InsertCommand.Parameters.Add(new SqlParameter("@BN_Preis", System.Data.SqlDbType.Bit, 1, "BN_Preis"));
            InsertCommand.Parameters.Add(new SqlParameter("@VertreterAndruckenJN", System.Data.SqlDbType.Bit, 1, "VertreterAndruckenJN"));
            InsertCommand.Parameters.Add(new SqlParameter("@ANPreisJN", System.Data.SqlDbType.Bit, 1, "ANPreisJN"));
            InsertCommand.Parameters.Add(new SqlParameter("@ANSummeJN", System.Data.SqlDbType.Bit, 1, "ANSummeJN"));
            InsertCommand.Parameters.Add(new SqlParameter("@RechnungsempfaengerID", System.Data.SqlDbType.UniqueIdentifier, 16, "RechnungsempfaengerID"));

			// Sets every column, ID included, from @ID and finds the row by the same @ID, so this
			// command cannot change a header's key. No original values are compared in the WHERE
			// clause, so whichever save runs last overwrites earlier changes to the same header.
			UpdateCommand.CommandText = "UPDATE $AUFTRÄGE$ SET ID = @ID, Auftragsart = @Auftragsart, Status = @Status, KundenID = @KundenID, Verwaltungsnummer = @Verwaltungsnummer, Anrede = @Anrede, Zuname = @Zuname, Vorname = @Vorname, Strasse = @Strasse, Land = @Land, PLZ = @PLZ, Ort = @Ort, Name2 = @Name2, Name3 = @Name3, Preisliste = @Preisliste, Erlöskontogruppe = @Erlöskontogruppe, Umsatzsteuergruppe = @Umsatzsteuergruppe, Umsatzsteuerbefreiungstext = @Umsatzsteuerbefreiungstext, Versandart = @Versandart, Lieferbedingung = @Lieferbedingung, Zahlungsbedingung = @Zahlungsbedingung, Rechnungsempfänger = @Rechnungsempfänger, Auftragsrabatt = @Auftragsrabatt, Auftragsdatum = @Auftragsdatum, Lieferscheinnummer2 = @Lieferscheinnummer2, Lieferdatum = @Lieferdatum, Valutadatum = @Valutadatum, Anzahl_Rechnungen = @Anzahl_Rechnungen, Anzahl_Auftragsbest = @Anzahl_Auftragsbest, Anzahl_Lieferscheine = @Anzahl_Lieferscheine, Anzahl_Angebote = @Anzahl_Angebote, Auftragsbestätigungsnummer = @Auftragsbestätigungsnummer, Rechnungsnummer = @Rechnungsnummer, Rechnungsdatum = @Rechnungsdatum, Lieferscheinnummer = @Lieferscheinnummer, Angebotsnummer = @Angebotsnummer, Angebotsdatum = @Angebotsdatum, Währungskurs = @Währungskurs, Auftragswert = @Auftragswert, Kundengruppe = @Kundengruppe, Rechnungsart = @Rechnungsart, Verrechnungskonto = @Verrechnungskonto, Verkaufsgebiet = @Verkaufsgebiet, Sprache = @Sprache, Bearbeiter = @Bearbeiter, Skonto = @Skonto, Barrabatt = @Barrabatt, Abholrabatt = @Abholrabatt, Zahlungsbetrag_Bar = @Zahlungsbetrag_Bar, Zahlungsbetrag_Scheck = @Zahlungsbetrag_Scheck, Retourgeld = @Retourgeld, Bankeinzug = @Bankeinzug, Nachname = @Nachname, LetztesSpeicherdatum = @LetztesSpeicherdatum, Belege = @Belege, UID_NR = @UID_NR, ValutadatumJN = @ValutadatumJN, Sofortdruck = @Sofortdruck, VKPreisVorschlagen = @VKPreisVorschlagen, Bezeichnung = @Bezeichnung, LSPreisJN = @LSPreisJN, ABPreisJN = @ABPreisJN, Einleitungstext = @Einleitungstext, VerwaltungsID = @VerwaltungsID, Bankverbindungstext = @Bankverbindungstext, HogastJN = @HogastJN, BN_Preis = @BN_Preis, VertreterAndruckenJN = @VertreterAndruckenJN, ANPreisJN = @ANPreisJN, ANSummeJN = @ANSummeJN, RechnungsempfaengerID = @RechnungsempfaengerID WHERE (ID = @ID)";
            // Uses the same names, types and sizes as the insert list, minus the four Fibu
            // parameters. Any change to a column's type or width has to be made in both lists to
            // keep inserts and updates consistent.
            UpdateCommand.Parameters.Add(new SqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, 16, "ID"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Status", System.Data.SqlDbType.UniqueIdentifier, 16, "Status"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Auftragsart", System.Data.SqlDbType.UniqueIdentifier, 16, "Auftragsart"));
            UpdateCommand.Parameters.Add(new SqlParameter("@KundenID", System.Data.SqlDbType.UniqueIdentifier, 16, "KundenID"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Verwaltungsnummer", System.Data.SqlDbType.Int, 4, "Verwaltungsnummer"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Anrede", System.Data.SqlDbType.NVarChar, 35, "Anrede"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Zuname", System.Data.SqlDbType.NVarChar, 35, "Zuname"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Vorname", System.Data.SqlDbType.NVarChar, 35, "Vorname"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Strasse", System.Data.SqlDbType.NVarChar, 35, "Strasse"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Land", System.Data.SqlDbType.NVarChar, 3, "Land"));
            UpdateCommand.Parameters.Add(new SqlParameter("@PLZ", System.Data.SqlDbType.NVarChar, 8, "PLZ"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Ort", System.Data.SqlDbType.NVarChar, 30, "Ort"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Name2", System.Data.SqlDbType.NVarChar, 35, "Name2"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Name3", System.Data.SqlDbType.NVarChar, 35, "Name3"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Preisliste", System.Data.SqlDbType.UniqueIdentifier, 16, "Preisliste"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Erlöskontogruppe", System.Data.SqlDbType.UniqueIdentifier, 16, "Erlöskontogruppe"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Umsatzsteuergruppe", System.Data.SqlDbType.UniqueIdentifier, 16, "Umsatzsteuergruppe"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Umsatzsteuerbefreiungstext", System.Data.SqlDbType.UniqueIdentifier, 16, "Umsatzsteuerbefreiungstext"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Versandart", System.Data.SqlDbType.UniqueIdentifier, 16, "Versandart"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Lieferbedingung", System.Data.SqlDbType.UniqueIdentifier, 16, "Lieferbedingung"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Zahlungsbedingung", System.Data.SqlDbType.UniqueIdentifier, 16, "Zahlungsbedingung"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Rechnungsempfänger", System.Data.SqlDbType.UniqueIdentifier, 16, "Rechnungsempfänger"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Auftragsrabatt", System.Data.SqlDbType.Float, 8, "Auftragsrabatt"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Auftragsdatum", System.Data.SqlDbType.DateTime, 8, "Auftragsdatum"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Lieferscheinnummer2", System.Data.SqlDbType.Int, 4, "Lieferscheinnummer2"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Lieferdatum", System.Data.SqlDbType.DateTime, 8, "Lieferdatum"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Valutadatum", System.Data.SqlDbType.DateTime, 8, "Valutadatum"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Anzahl_Rechnungen", System.Data.SqlDbType.Int, 4, "Anzahl_Rechnungen"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Anzahl_Auftragsbest", System.Data.SqlDbType.Int, 4, "Anzahl_Auftragsbest"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Anzahl_Lieferscheine", System.Data.SqlDbType.Int, 4, "Anzahl_Lieferscheine"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Anzahl_Angebote", System.Data.SqlDbType.Int, 4, "Anzahl_Angebote"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Auftragsbestätigungsnummer", System.Data.SqlDbType.Int, 4, "Auftragsbestätigungsnummer"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Rechnungsnummer", System.Data.SqlDbType.Int, 4, "Rechnungsnummer"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Rechnungsdatum", System.Data.SqlDbType.DateTime, 8, "Rechnungsdatum"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Lieferscheinnummer", System.Data.SqlDbType.Int, 4, "Lieferscheinnummer"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Angebotsnummer", System.Data.SqlDbType.Int, 4, "Angebotsnummer"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Angebotsdatum", System.Data.SqlDbType.DateTime, 8, "Angebotsdatum"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Währungskurs", System.Data.SqlDbType.NVarChar, 100, "Währungskurs"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Auftragswert", System.Data.SqlDbType.Float, 8, "Auftragswert"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Kundengruppe", System.Data.SqlDbType.UniqueIdentifier, 16, "Kundengruppe"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Rechnungsart", System.Data.SqlDbType.UniqueIdentifier, 16, "Rechnungsart"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Verrechnungskonto", System.Data.SqlDbType.Int, 4, "Verrechnungskonto"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Verkaufsgebiet", System.Data.SqlDbType.UniqueIdentifier, 16, "Verkaufsgebiet"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Sprache", System.Data.SqlDbType.UniqueIdentifier, 16, "Sprache"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Bearbeiter", System.Data.SqlDbType.NVarChar, 20, "Bearbeiter"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Skonto", System.Data.SqlDbType.Float, 8, "Skonto"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Barrabatt", System.Data.SqlDbType.Float, 8, "Barrabatt"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Abholrabatt", System.Data.SqlDbType.Float, 8, "Abholrabatt"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Zahlungsbetrag_Bar", System.Data.SqlDbType.Float, 8, "Zahlungsbetrag_Bar"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Zahlungsbetrag_Scheck", System.Data.SqlDbType.Float, 8, "Zahlungsbetrag_Scheck"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Retourgeld", System.Data.SqlDbType.Float, 8, "Retourgeld"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Bankeinzug", System.Data.SqlDbType.Float, 8, "Bankeinzug"));
            // Nachname is declared as Float here as well, the same as in the insert list.
            UpdateCommand.Parameters.Add(new SqlParameter("@Nachname", System.Data.SqlDbType.Float, 8, "Nachname"));
            UpdateCommand.Parameters.Add(new SqlParameter("@LetztesSpeicherdatum", System.Data.SqlDbType.DateTime, 8, "LetztesSpeicherdatum"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Belege", System.Data.SqlDbType.NVarChar, 15, "Belege"));
            UpdateCommand.Parameters.Add(new SqlParameter("@UID_NR", System.Data.SqlDbType.NVarChar, 15, "UID_NR"));
            UpdateCommand.Parameters.Add(new SqlParameter("@ValutadatumJN", System.Data.SqlDbType.Bit, 1, "ValutadatumJN"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Sofortdruck", System.Data.SqlDbType.Bit, 1, "Sofortdruck"));
            UpdateCommand.Parameters.Add(new SqlParameter("@VKPreisVorschlagen", System.Data.SqlDbType.Bit, 1, "VKPreisVorschlagen"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Bezeichnung", System.Data.SqlDbType.NVarChar, 50, "Bezeichnung"));
            UpdateCommand.Parameters.Add(new SqlParameter("@LSPreisJN", System.Data.SqlDbType.Bit, 1, "LSPreisJN"));
            UpdateCommand.Parameters.Add(new SqlParameter("@ABPreisJN", System.Data.SqlDbType.Bit, 1, "ABPreisJN"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Einleitungstext", System.Data.SqlDbType.NVarChar, 1073741823, "Einleitungstext"));
            // VerwaltungsID follows Einleitungstext directly because the Fibu parameters are left
            // out of this command.
            UpdateCommand.Parameters.Add(new SqlParameter("@VerwaltungsID", System.Data.SqlDbType.UniqueIdentifier, 16, "VerwaltungsID"));
            UpdateCommand.Parameters.Add(new SqlParameter("@Bankverbindungstext", System.Data.SqlDbType.UniqueIdentifier, 16, "Bankverbindungstext"));
            UpdateCommand.Parameters.Add(new SqlParameter("@HogastJN", System.Data.SqlDbType.Bit, 1, "HogastJN"));
            UpdateCommand.Parameters.Add(new SqlParameter("@BN_Preis", System.Data.SqlDbType.Bit, 1, "BN_Preis"));
            UpdateCommand.Parameters.Add(new SqlParameter("@VertreterAndruckenJN", System.Data.SqlDbType.Bit, 1, "VertreterAndruckenJN"));
            UpdateCommand.Parameters.Add(new SqlParameter("@ANPreisJN", System.Data.SqlDbType.Bit, 1, "ANPreisJN"));
            UpdateCommand.Parameters.Add(new SqlParameter("@ANSummeJN", System.Data.SqlDbType.Bit, 1, "ANSummeJN"));
            UpdateCommand.Parameters.Add(new SqlParameter("@RechnungsempfaengerID", System.Data.SqlDbType.UniqueIdentifier, 16, "RechnungsempfaengerID"));

            // Two statements run in one batch. The position rows of the order are removed first,
            // then the header itself, so no row in $AUFTRAGSPOSITIONEN$ is left pointing at the
            // removed header ID. Both placeholders are replaced at the end of the constructor.
            DeleteCommand.CommandText = "DELETE FROM $AUFTRAGSPOSITIONEN$ WHERE (Auftrag = @ID); DELETE FROM $AUFTRÄGE$ WHERE (ID = @ID)";
            // This single parameter serves both statements, so both deletes target the same order
            // ID taken from the row's ID column.
            DeleteCommand.Parameters.Add(new SqlParameter("@ID", System.Data.SqlDbType.UniqueIdentifier, 16, "ID"));

			
			// On a fill, the result sets arrive named Table, Table1, Table2 and so on in the order
			// the fetch script returns them. These mappings turn them into named DataTables: the
			// first result set becomes Kopfzeile, the second Kunde, and so on. Reordering or
			// adding SELECTs in the script without adjusting this list puts data into the wrong
			// tables.
			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table", "Kopfzeile"));
			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table1", "Kunde"));
			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table2", "Rechnungsempfänger"));
			// The fourth result set holds the order's position lines. The DELETE above removes the
			// matching database rows together with the header.
			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table3", "Positionszeilen"));
			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table4", "Vertreter1"));
			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table5", "Vertreter2"));
			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table6", "Lieferant"));
			// Stücklängen is the eighth and last mapped result set. Any further result set from
			// the script would keep its default name.
			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table7", "Stücklängen"));

			// aktuelle Konfiguration anwenden

			SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(SelectCommand.CommandText, Art);
			// The fetch script loaded above goes through the same replacement in the preceding
			// statement, so it may use placeholders too. The replacement runs only here, and
			// SetupFetch never rewrites command texts, so the resolved names stay fixed for the
			// adapter's lifetime.
			InsertCommand.CommandText = Tabellennamen.ReplaceTablenames(InsertCommand.CommandText, Art);
			UpdateCommand.CommandText = Tabellennamen.ReplaceTablenames(UpdateCommand.CommandText, Art);
			DeleteCommand.CommandText = Tabellennamen.ReplaceTablenames(DeleteCommand.CommandText, Art);
		}

		public void SetupFetch(Guid AuftragsID)
		{
			// The collection is cleared first, so repeated calls replace the four parameters
			// instead of adding duplicates with the same names.
			SelectCommand.Parameters.Clear();
			// An empty string is sent as the direction here. The other overload sends the name of
			// a FetchDirection member instead.
			SelectCommand.Parameters.Add(new global::DBAL.SQL.Client.SqlParameter("@FetchDirection", ""));
			// The local int makes @Verwaltungsnummer an integer value of 0, the same type the
			// other overload passes.
			int Verwaltungsnummer = 0;
			SelectCommand.Parameters.Add(new global::DBAL.SQL.Client.SqlParameter("@Verwaltungsnummer", Verwaltungsnummer));
			SelectCommand.Parameters.Add(new global::DBAL.SQL.Client.SqlParameter("@KundenID", Guid.Empty));
			SelectCommand.Parameters.Add(new global::DBAL.SQL.Client.SqlParameter("@KopfzeileID", AuftragsID));
		}

		/// <summary>
		/// Shortcut for selecting by Verwaltungsnummer and direction without restricting to a
		/// customer. It passes Guid.Empty as the customer ID to the full overload below.
		/// </summary>
		public void SetupFetch(int Verwaltungsnummer, DAL.Common.DBAL.FetchDirection FetchDirection)
		{
			SetupFetch(Guid.Empty, Verwaltungsnummer, FetchDirection);
		}

		/// <summary>
		/// Prepares a fetch driven by Verwaltungsnummer and FetchDirection, optionally for one
		/// customer. Like the ID overload, it always supplies the same four parameter names, so the
		/// script always receives a complete parameter set whichever overload ran last.
		/// </summary>
		public void SetupFetch(Guid KundeID, int Verwaltungsnummer, DAL.Common.DBAL.FetchDirection FetchDirection)
		{
			// Clearing first discards the values from any earlier SetupFetch call, including the
			// one made in the constructor.
			SelectCommand.Parameters.Clear();
			// ToString sends the enum member's name as text. Renaming a FetchDirection member
			// therefore changes the string the script receives.
			SelectCommand.Parameters.Add(new global::DBAL.SQL.Client.SqlParameter("@FetchDirection", FetchDirection.ToString()));
			SelectCommand.Parameters.Add(new global::DBAL.SQL.Client.SqlParameter("@Verwaltungsnummer", Verwaltungsnummer));
			SelectCommand.Parameters.Add(new global::DBAL.SQL.Client.SqlParameter("@KundenID", KundeID));
			// @KopfzeileID is still supplied so that the parameter set keeps all four names, the
			// same as after the ID overload.
			SelectCommand.Parameters.Add(new global::DBAL.SQL.Client.SqlParameter("@KopfzeileID", Guid.Empty));
		}
	}
}
