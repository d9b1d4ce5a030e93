/*
 * Sets up the data adapter that writes order position rows back to the database, with INSERT,
 * UPDATE and DELETE commands whose parameters are each bound to the DataRow column of the same
 * name. The constructor first builds all three command texts against the placeholder
 * $AUFTRAGSPOSITIONEN$ and attaches their parameters. It then maps the default source table
 * "Table" to "Positionszeilen". Last, it replaces the placeholder through Tabellennamen, using the
 * given Kopfzeilenart, so all three commands target the same physical table.
 */
using System;
using System.Data.SqlTypes;
using System.Data.Common;
using System.Data;

using DAL.Common;
using DAL.Common.DBAL;
using DAL.Stammdaten;
using DAL.Stammdaten.DBAL;

using DBAL.SQL.Client;
using DBAL.SQL.Common;

using Symetix.Common.DirMan;

namespace DAL.Auftrag.DBAL {
	/// <summary>
	/// Adapter for the position lines of an order; it adds no members of its own, so all of its
	/// behaviour is set up in the constructor and runs through DataAdapterBase.
	/// </summary>
	public class PositionszeilenDataAdapter : DataAdapterBase {
		/// <summary>
		/// DbConnection goes to the base class, which supplies the command objects and
		/// _DbDataAdapter used below; Tabellennamen and Art are only used at the end to resolve the
		/// table name.
		/// </summary>
		public PositionszeilenDataAdapter( IDbConnection DbConnection, Tabellennamen Tabellennamen, Kopfzeilenart Art) : base( DbConnection ) {
			// The column list and the VALUES list must match position by position, 44 entries
			// each; when a column is added, add it to both lists, to the parameters below and to
			// the UPDATE text as well.
			this.InsertCommand.CommandText = "INSERT INTO $AUFTRAGSPOSITIONEN$"				+ 
				"(ID, LKZ, Auftrag, Positionsnummer, Textbaustein, ArtikelID, "				+
				"Lagerartikel, Bestellmenge, Liefermenge, Rückstandsmenge, Preis, "			+
				"Verrechnungsmenge, VerrechnungsmengeEinheit, Konditionenrabatt, "			+
				"Sonderrabatt, Biersteuer, Vertreter1, Vertreter2, LieferantID, " 			+
				"Provision, Umsatzsteuer, Erlöskonto, Warengruppe, "						+
				"MWST_BETR, Rabattfähig, Nachkommastellen, Text, RÜCK_ST, "					+
				"Erfassungsdatum, Lagerplatz, Rechnungsnummer, Preiscode, "					+
				"Batchnummer, Stücklängen, Datum, Teilprojekt, Bemerkung, "  				+
				"Regieleistung, Einstandspreis, Nettopreis, Lager, ProduktionsID, "			+
				"Verrechnungsamenge, FibuJN) "                                              +
				"VALUES (@ID, @LKZ, @Auftrag, @Positionsnummer, @Textbaustein, @ArtikelID, "+
				"@Lagerartikel, @Bestellmenge, @Liefermenge, @Rückstandsmenge, @Preis, "	+
				"@Verrechnungsmenge, @VerrechnungsmengeEinheit, @Konditionenrabatt, " 		+
				"@Sonderrabatt, @Biersteuer, @Vertreter1, @Vertreter2, @LieferantID, " 		+
				"@Provision, @Umsatzsteuer, @Erlöskonto, @Warengruppe, "                    +
				"@MWST_BETR, @Rabattfähig, @Nachkommastellen, @Text, @RÜCK_ST, @Erfassungsdatum, @Lagerplatz, @Rechnungsnummer, @Preiscode, "					+
				"@Batchnummer, @Stücklängen, @Datum, @Teilprojekt, @Bemerkung, "			+
				"@Regieleistung, @Einstandspreis, @Nettopreis, @Lager, @ProduktionsID, " 	+
				"@Verrechnungsamenge, @FibuJN)";
			// Each parameter is built from its name, its database type, a size and the source
			// column in the DataRow; the sizes follow the type, e.g. 16 for UniqueIdentifier, 8
			// for Float and DateTime, 4 for Int, 1 for Bit.
			InsertCommand.Parameters.Add( new SqlParameter( "@ID",  SqlDbType.UniqueIdentifier, 16, "ID"));
			InsertCommand.Parameters.Add( new SqlParameter( "@LKZ",  SqlDbType.UniqueIdentifier, 16, "LKZ"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Auftrag",  SqlDbType.UniqueIdentifier, 16, "Auftrag"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Positionsnummer",  SqlDbType.Int, 4, "Positionsnummer"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Textbaustein",  SqlDbType.UniqueIdentifier, 16, "Textbaustein"));
			InsertCommand.Parameters.Add( new SqlParameter( "@ArtikelID",  SqlDbType.UniqueIdentifier, 16, "ArtikelID"));
			// Bit parameters such as Lagerartikel, Rabattfähig, RÜCK_ST, Regieleistung and FibuJN
			// carry the row's boolean column values.
			InsertCommand.Parameters.Add( new SqlParameter( "@Lagerartikel",  SqlDbType.Bit, 1, "Lagerartikel"));
			// Quantities, prices, discounts and tax values are all sent as Float, i.e. 8-byte
			// double values, not as decimal.
			InsertCommand.Parameters.Add( new SqlParameter( "@Bestellmenge",  SqlDbType.Float, 8, "Bestellmenge"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Liefermenge",  SqlDbType.Float, 8, "Liefermenge"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Rückstandsmenge",  SqlDbType.Float, 8, "Rückstandsmenge"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Preis",  SqlDbType.Float, 8, "Preis"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Verrechnungsmenge",  SqlDbType.Float, 8, "Verrechnungsmenge"));
			// VerrechnungsmengeEinheit, like Warengruppe, Preiscode, Stücklängen and Lager, is
			// stored as a Guid reference, not as a code or number.
			InsertCommand.Parameters.Add( new SqlParameter( "@VerrechnungsmengeEinheit",  SqlDbType.UniqueIdentifier, 16, "VerrechnungsmengeEinheit"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Konditionenrabatt",  SqlDbType.Float, 8, "Konditionenrabatt"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Sonderrabatt",  SqlDbType.Float, 8, "Sonderrabatt"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Biersteuer",  SqlDbType.Float, 8, "Biersteuer"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Vertreter1",  SqlDbType.UniqueIdentifier, 16, "Vertreter1"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Vertreter2",  SqlDbType.UniqueIdentifier, 16, "Vertreter2"));
			InsertCommand.Parameters.Add( new SqlParameter( "@LieferantID",  SqlDbType.UniqueIdentifier, 16, "LieferantID"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Provision",  SqlDbType.Float, 8, "Provision"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Umsatzsteuer",  SqlDbType.Float, 8, "Umsatzsteuer"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Erlöskonto",  SqlDbType.Int, 4, "Erlöskonto"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Warengruppe",  SqlDbType.UniqueIdentifier, 16, "Warengruppe"));
			InsertCommand.Parameters.Add( new SqlParameter( "@MWST_BETR",  SqlDbType.Float, 8, "MWST_BETR"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Rabattfähig",  SqlDbType.Bit, 1, "Rabattfähig"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Nachkommastellen",  SqlDbType.Int, 4, "Nachkommastellen"));
			// Text gets a size of 1073741823, i.e. 2^30 − 1 characters, so a position text is not
			// cut to a fixed short length as Teilprojekt and Bemerkung are at 50.
			InsertCommand.Parameters.Add( new SqlParameter( "@Text",  SqlDbType.NVarChar, 1073741823, "Text"));
			InsertCommand.Parameters.Add( new SqlParameter( "@RÜCK_ST",  SqlDbType.Bit, 1, "RÜCK_ST"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Erfassungsdatum",  SqlDbType.DateTime, 8, "Erfassungsdatum"));
			// Datum is added right after Erfassungsdatum, while in the command text it stands
			// after Stücklängen; the parameter carries the name @Datum that the text uses.
			InsertCommand.Parameters.Add( new SqlParameter( "@Datum",  SqlDbType.DateTime, 8, "Datum"));
			// Lagerplatz allows only 6 characters, the shortest text parameter here.
			InsertCommand.Parameters.Add( new SqlParameter( "@Lagerplatz",  SqlDbType.NVarChar, 6, "Lagerplatz"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Rechnungsnummer",  SqlDbType.Int, 4, "Rechnungsnummer"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Preiscode",  SqlDbType.UniqueIdentifier, 16, "Preiscode"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Batchnummer",  SqlDbType.Int, 4, "Batchnummer"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Stücklängen",  SqlDbType.UniqueIdentifier, 16, "Stücklängen"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Teilprojekt",  SqlDbType.NVarChar, 50, "Teilprojekt"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Bemerkung",  SqlDbType.NVarChar, 50, "Bemerkung"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Regieleistung",  SqlDbType.Bit, 1, "Regieleistung"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Einstandspreis",  SqlDbType.Float, 8, "Einstandspreis"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Nettopreis",  SqlDbType.Float, 8, "Nettopreis"));
			// ProduktionsID is text of up to 30 characters, unlike the other ID columns, which are
			// Guids.
			InsertCommand.Parameters.Add( new SqlParameter( "@ProduktionsID",  SqlDbType.NVarChar, 30, "ProduktionsID"));
			InsertCommand.Parameters.Add( new SqlParameter( "@Lager",  SqlDbType.UniqueIdentifier, 16, "Lager"));
			// Verrechnungsamenge is a column of its own next to Verrechnungsmenge, with its own
			// parameter in both INSERT and UPDATE; the two names must not be merged.
			InsertCommand.Parameters.Add( new SqlParameter( "@Verrechnungsamenge",  SqlDbType.Float, 8, "Verrechnungsamenge"));
			InsertCommand.Parameters.Add( new SqlParameter( "@FibuJN",  SqlDbType.Bit, 1, "FibuJN"));
			// The UPDATE writes all 44 columns, including ID itself, and finds the row only by ID;
			// because ID is set from the same @ID value it is matched on, the key keeps its value,
			// and the stored values of the other columns are not compared, so the row's current
			// values overwrite them.
			this.UpdateCommand.CommandText = "UPDATE $AUFTRAGSPOSITIONEN$ SET ID = @ID, LKZ = @LKZ, Auftrag = @Auftrag, Positionsnummer = @Positionsnummer, Textbaustein = @Textbaustein, "+
				"ArtikelID = @ArtikelID, Lagerartikel = @Lagerartikel, Bestellmenge = @Bestellmenge, Liefermenge = @Liefermenge, "+
				"Rückstandsmenge = @Rückstandsmenge, Preis = @Preis, Verrechnungsmenge = @Verrechnungsmenge, "+
				"VerrechnungsmengeEinheit = @VerrechnungsmengeEinheit, Konditionenrabatt = @Konditionenrabatt, Sonderrabatt = @Sonderrabatt, Biersteuer = @Biersteuer, "+
				"Vertreter1 = @Vertreter1, Vertreter2 = @Vertreter2, LieferantID = @LieferantID, Provision = @Provision, Umsatzsteuer = @Umsatzsteuer, Erlöskonto = @Erlöskonto, "+
				"Warengruppe = @Warengruppe, MWST_BETR = @MWST_BETR, Rabattfähig = @Rabattfähig, Nachkommastellen = @Nachkommastellen, Text = @Text, "+
				"RÜCK_ST = @RÜCK_ST, Erfassungsdatum = @Erfassungsdatum, Lagerplatz = @Lagerplatz, Rechnungsnummer = @Rechnungsnummer, Preiscode = @Preiscode, "+
				"Batchnummer = @Batchnummer, Stücklängen = @Stücklängen, Datum = @Datum, Teilprojekt = @Teilprojekt, Regieleistung = @Regieleistung, "+
				"Bemerkung = @Bemerkung, Einstandspreis = @Einstandspreis, Nettopreis = @Nettopreis, Lager = @Lager, ProduktionsID = @ProduktionsID, "+
				"Verrechnungsamenge = @Verrechnungsamenge, FibuJN = @FibuJN WHERE (ID = @ID)";
			// The UPDATE parameters repeat the INSERT parameters with the same names, types, sizes
			// and source columns; a change to one list has to be made in the other too.
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@ID",  SqlDbType.UniqueIdentifier, 16, "ID"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@LKZ",  SqlDbType.UniqueIdentifier, 16, "LKZ"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Auftrag",  SqlDbType.UniqueIdentifier, 16, "Auftrag"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Positionsnummer",  SqlDbType.Int, 4, "Positionsnummer"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Textbaustein",  SqlDbType.UniqueIdentifier, 16, "Textbaustein"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@ArtikelID",  SqlDbType.UniqueIdentifier, 16, "ArtikelID"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Lagerartikel",  SqlDbType.Bit, 1, "Lagerartikel"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Bestellmenge",  SqlDbType.Float, 8, "Bestellmenge"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Liefermenge",  SqlDbType.Float, 8, "Liefermenge"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Rückstandsmenge",  SqlDbType.Float, 8, "Rückstandsmenge"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Preis",  SqlDbType.Float, 8, "Preis"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Verrechnungsmenge",  SqlDbType.Float, 8, "Verrechnungsmenge"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@VerrechnungsmengeEinheit",  SqlDbType.UniqueIdentifier, 16, "VerrechnungsmengeEinheit"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Konditionenrabatt",  SqlDbType.Float, 8, "Konditionenrabatt"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Sonderrabatt",  SqlDbType.Float, 8, "Sonderrabatt"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Biersteuer",  SqlDbType.Float, 8, "Biersteuer"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Vertreter1",  SqlDbType.UniqueIdentifier, 16, "Vertreter1"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Vertreter2",  SqlDbType.UniqueIdentifier, 16, "Vertreter2"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@LieferantID",  SqlDbType.UniqueIdentifier, 16, "LieferantID"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Provision",  SqlDbType.Float, 8, "Provision"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Umsatzsteuer",  SqlDbType.Float, 8, "Umsatzsteuer"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Erlöskonto",  SqlDbType.Int, 4, "Erlöskonto"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Warengruppe",  SqlDbType.UniqueIdentifier, 16, "Warengruppe"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@MWST_BETR",  SqlDbType.Float, 8, "MWST_BETR"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Rabattfähig",  SqlDbType.Bit, 1, "Rabattfähig"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Nachkommastellen",  SqlDbType.Int, 4, "Nachkommastellen"));
			// As in the INSERT command, Text again takes the 2^30 − 1 size, so updated texts have
			// the same length limit as inserted ones.
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Text",  SqlDbType.NVarChar, 1073741823, "Text"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@RÜCK_ST",  SqlDbType.Bit, 1, "RÜCK_ST"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Erfassungsdatum",  SqlDbType.DateTime, 8, "Erfassungsdatum"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Datum",  SqlDbType.DateTime, 8, "Datum"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Lagerplatz",  SqlDbType.NVarChar, 6, "Lagerplatz"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Rechnungsnummer",  SqlDbType.Int, 4, "Rechnungsnummer"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Preiscode",  SqlDbType.UniqueIdentifier, 16, "Preiscode"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Batchnummer",  SqlDbType.Int, 4, "Batchnummer"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Stücklängen",  SqlDbType.UniqueIdentifier, 16, "Stücklängen"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Teilprojekt",  SqlDbType.NVarChar, 50, "Teilprojekt"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Bemerkung",  SqlDbType.NVarChar, 50, "Bemerkung"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Regieleistung",  SqlDbType.Bit, 1, "Regieleistung"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Einstandspreis",  SqlDbType.Float, 8, "Einstandspreis"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Nettopreis",  SqlDbType.Float, 8, "Nettopreis"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@ProduktionsID",  SqlDbType.NVarChar, 30, "ProduktionsID"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Lager",  SqlDbType.UniqueIdentifier, 16, "Lager"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@Verrechnungsamenge",  SqlDbType.Float, 8, "Verrechnungsamenge"));
			this.UpdateCommand.Parameters.Add( new SqlParameter( "@FibuJN",  SqlDbType.Bit, 1, "FibuJN"));
			// Deleting needs only the key, so the DELETE text and its single parameter use ID
			// alone.
			this.DeleteCommand.CommandText = "DELETE FROM $AUFTRAGSPOSITIONEN$ WHERE (ID = @ID)";
			// The source column "ID" supplies the key of the row being deleted.
			this.DeleteCommand.Parameters.Add( new SqlParameter( "@ID",  SqlDbType.UniqueIdentifier, 16, "ID"));
			// In der von DbDataAdpater abgeleiteten Klasse wird die TableMappings-Collection
			// angelegt, die Tabellenzuordnungen können erst nach dem erzeugen der Kommandos
			// vorgenommen werden
			this._DbDataAdapter.TableMappings.Add( new System.Data.Common.DataTableMapping("Table","Positionszeilen") );
			// Tabellenname muss NACH! Attribuierungsvorgang der Kommandos gesetzt werden
			this.InsertCommand.CommandText = Tabellennamen.ReplaceTablenames( this.InsertCommand.CommandText, Art );
			// The UPDATE and DELETE texts go through the same replacement with the same Art as the
			// INSERT, so all three commands point at the same table; any command text that keeps
			// the placeholder would not name a real table.
			this.UpdateCommand.CommandText = Tabellennamen.ReplaceTablenames( this.UpdateCommand.CommandText, Art );
			this.DeleteCommand.CommandText = Tabellennamen.ReplaceTablenames( this.DeleteCommand.CommandText, Art );
		}
	}
}
