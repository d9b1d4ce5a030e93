/*
 * Reads fixed-width text records for one item type at a time and sends each one to the database
 * through a command, on a worker thread. A public ImportItems overload picks the source, which is
 * either a string or the file registered for the type. It estimates the record count for progress,
 * stores the reader and the type in fields, and starts ImportThread. ImportThread builds one
 * ImportCommand per run, then for each record creates an ImportLine, clears the parameters and
 * calls the method that ImportMethods holds for the type. Each such method reads the fields in
 * layout order, filters by the number ranges inherited from the base class, fills the parameters
 * and turns the command's integer result into an ImportException. Rejected lines are logged and
 * counted, and the loop goes on with the next record.
 */
using System;
using System.Text;
using DAL.Konstante;
using System.IO;
using System.Collections;
using System.Data;
using DBAL;
using System.Threading;
using DAL.Firmendaten;

namespace DAL.ImportExport
{
	/// <summary>
	/// Keeps one parsing method per item type and drives the line loop. Path, FirmenDaten, the
	/// range bounds, Paths, ResourceNames and the log helpers come from the base class
	/// ImportExport.
	/// </summary>
	public class Import : ImportExport
	{
		/// <summary>
		/// The item type of the running import. ImportItems sets it and ImportThread reads it,
		/// because ImportThread takes no arguments and gets its input only through this field and
		/// sr.
		/// </summary>
		private ImportExportItemTyp	ItemTyp;
		/// <summary>
		/// The record source for ImportThread. ImportThread reads it until Peek reports the end,
		/// then closes it.
		/// </summary>
		private	TextReader			sr = null;

		/// <summary>
		/// Keyed by item type. ImportThread puts a fresh ArrayList under its type at the start of
		/// every run.
		/// </summary>
		public SortedList ImportExceptions = new SortedList();
		/// <summary>
		/// Maps each item type to the method that turns one ImportLine into command parameters.
		/// ImportThread looks the method up once per run.
		/// </summary>
		private SortedList ImportMethods = new SortedList();

		public Import(string Path, FirmenDaten fd) : base(Path, fd)
		{
			// An item type missing from this table has no method, and invoking the null delegate
			// in ImportThread would throw. Artikel and Internetartikel share one parsing method;
			// only the command differs, because ImportThread builds it from ResourceNames for the
			// type.
			ImportMethods[ImportExportItemTyp.Artikel] = new ImportMethod(Import_Artikel); 
			ImportMethods[ImportExportItemTyp.Internetartikel] = new ImportMethod(Import_Artikel); 
			ImportMethods[ImportExportItemTyp.Artikelzusatzdaten] = new ImportMethod(Import_ArtikelZusatzdaten); 
			ImportMethods[ImportExportItemTyp.Einkaufskondition] = new ImportMethod(Import_Einkaufskondition); 
			ImportMethods[ImportExportItemTyp.Einkaufspreis] = new ImportMethod(Import_ArtikelEinkaufspreis); 
			ImportMethods[ImportExportItemTyp.Konstante] = new ImportMethod(Import_Konstante); 
			ImportMethods[ImportExportItemTyp.Kontakt] = new ImportMethod(Import_Kontakt); 
			ImportMethods[ImportExportItemTyp.Kundendaten] = new ImportMethod(Import_Kundenzusatzdaten); 
			ImportMethods[ImportExportItemTyp.Lieferantendaten] = new ImportMethod(Import_Lieferantenzusatzdaten); 
			ImportMethods[ImportExportItemTyp.Preisliste] = new ImportMethod(Import_ArtikelPreisliste); 
			ImportMethods[ImportExportItemTyp.Verkaufskondition] = new ImportMethod(Import_Verkaufskondition); 
			ImportMethods[ImportExportItemTyp.Vertreterprovision] = new ImportMethod(Import_Vertreterprovision); 
			ImportMethods[ImportExportItemTyp.Rechnungsanschrift] = new ImportMethod(Import_Rechnungsanschrift); 
			ImportMethods[ImportExportItemTyp.Kundeninfo] = new ImportMethod(Import_Kundeninfo); 
			ImportMethods[ImportExportItemTyp.Textbaustein] = new ImportMethod(Import_Textbaustein); 
			ImportMethods[ImportExportItemTyp.Aktivität] = new ImportMethod(Import_Aktivität); 
			ImportMethods[ImportExportItemTyp.Artikelbatchnummer] = new ImportMethod(Import_ArtikelBatchnummer); 
			ImportMethods[ImportExportItemTyp.Artikelstaffelpreise] = new ImportMethod(Import_Artikelstaffelpreise); 
			ImportMethods[ImportExportItemTyp.Artikelfremdsprache] = new ImportMethod(Import_Artikelfremdsprache); 
		}
		
		// eine Artikelnummer, die keine Zahl ist, weist die Zeile ab
		private static int ArtikelnummerLesen(string Artikelnummer, ImportLine CurrentImportLine)
		{
			int Nummer;
			// TryParse also rejects values outside the Int32 range, so a number longer than ten
			// digits is refused even though the field is twenty characters wide.
			if (!Int32.TryParse(Artikelnummer, out Nummer))
				throw new ImportException(CurrentImportLine, "Ungültige Artikelnummer");
			return Nummer;
		}

		private int ExecuteImportCommand(IDbCommand cmd, ImportLine CurrentImportLine)
		{
			try
			{
				// The scalar result is the status code that every caller switches on: 0 means
				// success and negative values name a specific rejection. A null or non-integer
				// result fails the unboxing cast and ends up in the catch below.
				return (int)cmd.ExecuteScalar();
			}
			catch(Exception)
			{
				// Every database or cast failure becomes an ImportException with a generic text.
				// ImportThread therefore logs the line and continues instead of leaving its loop.
				// The detail of the original exception is not kept.
				throw new ImportException(CurrentImportLine, "Allgemeiner Fehler beim Import der Zeile.");
			}
		}

		#region Import Konstante
		private void Import_Konstante(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			// Constants pass no range filter: every line of this type is sent to the command.
			cmd["@Kennung"] = CurrentImportLine.ReadString(15);
			cmd["@Nummer"] = CurrentImportLine.ReadInteger(4);
			cmd["@Bezeichnung"] = CurrentImportLine.ReadString(50);
			cmd["@Wert"] = CurrentImportLine.ReadString(200);
			// Not part of the record layout; imported constants are always stored with this flag
			// off.
			cmd["@Steuerkonstante"] = false;

			// Codes other than the ones listed fall through the switch, and the line then counts
			// as imported. The same holds for every switch in this class.
			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Die Konstante existiert bereits");
			}
		}
		#endregion

		#region Import Kontakt
		private void Import_Kontakt(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			int Nummer;
			Nummer = CurrentImportLine.ReadInteger(8);
			// Addresses outside KontaktVon..KontaktBis are skipped without an error. The method
			// returns normally, so ImportThread still reports the line as a success. With a range
			// of 1000 to 1999, number 2500 is skipped, while 1000 and 1999 are imported.
			if ((Nummer < KontaktVon) || (Nummer > KontaktBis))
				return;
			cmd["@Nummer"] = Nummer;
			cmd["@MatchCode"] = CurrentImportLine.ReadString(45);
            // A set deleted flag ends the method before the command runs, so deleted addresses are
            // dropped rather than stored. The flag parameter below is therefore always false.
            if (CurrentImportLine.ReadBool())
                return;
			cmd["@Gelöscht"] = false;
			cmd["@Titel"] = CurrentImportLine.ReadString(35);
			cmd["@Anrede"] = CurrentImportLine.ReadString(35);
			cmd["@Zuname"] = CurrentImportLine.ReadString(35);
			cmd["@Vorname"] = CurrentImportLine.ReadString(35);
			cmd["@Strasse"] = CurrentImportLine.ReadString(35);
			cmd["@Land"] = CurrentImportLine.ReadString(3);
			cmd["@PLZ"] = CurrentImportLine.ReadString(8);
			cmd["@Ort"] = CurrentImportLine.ReadString(30);
			cmd["@Name2"] = CurrentImportLine.ReadString(35);
			cmd["@Name3"] = CurrentImportLine.ReadString(35);
			cmd["@Telefon"] = CurrentImportLine.ReadString(35);
			cmd["@Telefon2"] = CurrentImportLine.ReadString(35);
			cmd["@Mobiltelefon"] = CurrentImportLine.ReadString(35);
			cmd["@Fax"] = CurrentImportLine.ReadString(35);
			cmd["@eMail"] = CurrentImportLine.ReadString(50);
			cmd["@Homepage"] = CurrentImportLine.ReadString(50);
			cmd["@PersönlicheAnrede"] = CurrentImportLine.ReadString(40);
			cmd["@Gruppe"] = CurrentImportLine.ReadString(20);
			cmd["@Art"] = CurrentImportLine.ReadString(20);
			// Remarks are not in the record layout and start out empty.
			cmd["@Bemerkung"] = "";
			// Five four-digit codes are joined by single spaces into one string: 3, 0, 12, 0 and 7
			// become "3 0 12 0 7". Adding the first int to a string already turns the whole
			// expression into string concatenation.
			cmd["@WerbeCodes"] = CurrentImportLine.ReadInteger(4) + " " + CurrentImportLine.ReadInteger(4) + " " + CurrentImportLine.ReadInteger(4) + " " + CurrentImportLine.ReadInteger(4) + " " + CurrentImportLine.ReadInteger(4);

			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Die Adresse existiert bereits");
			}
		}
		#endregion

		#region Import Kundenzusatzdaten
		private void Import_Kundenzusatzdaten(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			int Nummer;

			// Fields must be read in the order of the record layout. Each Read call moves past the
			// width it consumed, as the ColNumber check below relies on, so inserting or
			// reordering a read shifts every later field.
			Nummer = CurrentImportLine.ReadInteger(8);
			if ((Nummer < KontaktVon) || (Nummer > KontaktBis))
				return;
			cmd["@Kundennummer"] = Nummer;
			cmd["@Preisliste"] = CurrentImportLine.ReadInteger(4);
			cmd["@Branche"] = CurrentImportLine.ReadInteger(4);
			cmd["@Kundengruppe"] = CurrentImportLine.ReadInteger(4);
			cmd["@Verkaufsgebiet"] = CurrentImportLine.ReadInteger(4);
			cmd["@Versandart"] = CurrentImportLine.ReadInteger(4);
			cmd["@Lieferbedingung"] = CurrentImportLine.ReadInteger(4);
			cmd["@Zahlungsbedingung"] = CurrentImportLine.ReadInteger(4);
			cmd["@Währung"] = CurrentImportLine.ReadInteger(4);
			cmd["@Anzahl_Rechnungen"] = CurrentImportLine.ReadInteger(2);
			cmd["@Anzahl_Auftragsbest"] = CurrentImportLine.ReadInteger(2);
			cmd["@Anzahl_Lieferscheine"] = CurrentImportLine.ReadInteger(2);
			cmd["@Anzahl_Angebote"] = CurrentImportLine.ReadInteger(2);
			cmd["@Vertreter1"] = CurrentImportLine.ReadInteger(8);
			cmd["@Vertreter2"] = CurrentImportLine.ReadInteger(8);
			cmd["@VerrechnungskontoFIBU"] = CurrentImportLine.ReadInteger(6);
			cmd["@Sprache"] = CurrentImportLine.ReadInteger(4);
			cmd["@UID_NR"] = CurrentImportLine.ReadString(15);
			cmd["@Bankverbindungstext"] = CurrentImportLine.ReadInteger(4);
			cmd["@BLZ"] = CurrentImportLine.ReadInteger(5);
			cmd["@Konto"] = CurrentImportLine.ReadString(12);
			cmd["@Kreditlimit"] = CurrentImportLine.ReadInteger(8);
			cmd["@Rechnungsart"] = CurrentImportLine.ReadInteger(4);
			cmd["@Erlöskontogruppe"] = CurrentImportLine.ReadInteger(4);
			cmd["@Umsatzsteuergruppe"] = CurrentImportLine.ReadInteger(4);
			cmd["@Umsatzsteuerbefreiungstext"] = CurrentImportLine.ReadInteger(4);
			cmd["@Pfandberechnen"] = CurrentImportLine.ReadBool();
			// The last three 30-character fields are optional. They are read only when more than
			// 30 characters remain after the current column; otherwise empty strings are passed.
			// With a 500-character line and ColNumber 420, 450 < 500, so they are read; with
			// ColNumber 480 the sum is 510 and they are not.
			if ((CurrentImportLine.ColNumber + 30) < CurrentImportLine.Line.Length)
			{
				cmd["@FASteuernummer"] = CurrentImportLine.ReadString(30);
				cmd["@Abgabenkonto"] = CurrentImportLine.ReadString(30);
				cmd["@Vollmacht"] = CurrentImportLine.ReadString(30);
			}
			else
			{
				cmd["@FASteuernummer"] = "";
				cmd["@Abgabenkonto"] = "";
				cmd["@Vollmacht"] = "";
			}

			// -18 reports an existing record; -1 to -17 each name the reference that failed,
			// starting with the customer itself.
			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Ungültiger Kunde");

				case -2:
					throw new ImportException(CurrentImportLine, "Ungültige Preisliste");

				case -3:
					throw new ImportException(CurrentImportLine, "Ungültige Branche");

				case -4:
					throw new ImportException(CurrentImportLine, "Ungültige Kundengruppe");

				case -5:
					throw new ImportException(CurrentImportLine, "Ungültiges Verkaufsgebiet");

				case -6:
					throw new ImportException(CurrentImportLine, "Ungültige Versandart");

				case -7:
					throw new ImportException(CurrentImportLine, "Ungültige Lieferbedingung");

				case -8:
					throw new ImportException(CurrentImportLine, "Ungültige Zahlungsbedingung");

				case -9:
					throw new ImportException(CurrentImportLine, "Ungültige Währung");

				case -10:
					throw new ImportException(CurrentImportLine, "Ungültiger Vertreter1");

				case -11:
					throw new ImportException(CurrentImportLine, "Ungültiger Vertreter2");

				case -12:
					throw new ImportException(CurrentImportLine, "Ungültige Sprache");

				case -13:
					throw new ImportException(CurrentImportLine, "Ungültige Rechnungsart");

				case -14:
					throw new ImportException(CurrentImportLine, "Ungültige Erlöskontogruppe");

				case -15:
					throw new ImportException(CurrentImportLine, "Ungültige Umsatzsteuergruppe");

				case -16:
					throw new ImportException(CurrentImportLine, "Ungültiger Bankverbindungstext");

				case -17:
					throw new ImportException(CurrentImportLine, "Ungültiger Umsatzsteuerbefreiungstext");

				case -18:
					throw new ImportException(CurrentImportLine, "Kundenzusatzdaten existieren bereits");
			}
		}
		#endregion

		#region Import Lieferantenzusatzdaten
		private void Import_Lieferantenzusatzdaten(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			int Nummer;

			Nummer = CurrentImportLine.ReadInteger(8);
			// Supplier numbers are filtered against the same KontaktVon..KontaktBis bounds as
			// contacts and customers.
			if ((Nummer < KontaktVon) || (Nummer > KontaktBis))
				return;
			cmd["@Lieferantennummer"] = Nummer;
			cmd["@Preisliste"] = CurrentImportLine.ReadInteger(4);
			cmd["@Branche"] = CurrentImportLine.ReadInteger(4);
			cmd["@Lieferantengruppe"] = CurrentImportLine.ReadInteger(4);
			cmd["@Versandart"] = CurrentImportLine.ReadInteger(4);
			cmd["@Lieferbedingung"] = CurrentImportLine.ReadInteger(4);
			cmd["@Zahlungsbedingung"] = CurrentImportLine.ReadInteger(4);
			cmd["@Währung"] = CurrentImportLine.ReadInteger(4);
			cmd["@VerrechnungskontoFIBU"] = CurrentImportLine.ReadInteger(6);
			cmd["@Sprache"] = CurrentImportLine.ReadInteger(4);
			cmd["@AnzahlBestellformulare"] = CurrentImportLine.ReadInteger(2);
			cmd["@Umsatzsteuergruppe"] = CurrentImportLine.ReadInteger(4);
			// The customer number held at the supplier is a 10-character string, unlike the
			// integer numbers around it.
			cmd["@Kundennummer"] = CurrentImportLine.ReadString(10);
			cmd["@Wareneinkaufskontogruppe"] = CurrentImportLine.ReadInteger(4);

			// -11 reports existing supplier data; the lower codes name the reference that failed.
			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Ungültiger Lieferant");

				case -2:
					throw new ImportException(CurrentImportLine, "Ungültige Preisliste");

				case -3:
					throw new ImportException(CurrentImportLine, "Ungültige Branche");

				case -4:
					throw new ImportException(CurrentImportLine, "Ungültige Lieferantengruppe");

				case -5:
					throw new ImportException(CurrentImportLine, "Ungültige Versandart");

				case -6:
					throw new ImportException(CurrentImportLine, "Ungültige Lieferbedingung");

				case -7:
					throw new ImportException(CurrentImportLine, "Ungültige Zahlungsbedingung");

				case -8:
					throw new ImportException(CurrentImportLine, "Ungültige Währung");

				case -9:
					throw new ImportException(CurrentImportLine, "Ungültige Wareneinkaufskontogruppe");

				case -10:
					throw new ImportException(CurrentImportLine, "Ungültige Umsatzsteuergruppe");

				case -11:
					throw new ImportException(CurrentImportLine, "Lieferantenzusatzdaten existieren bereits");
			}
		}
		#endregion

		#region Import Vertreterprovision
		private void Import_Vertreterprovision(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			int Nummer;

			Nummer = CurrentImportLine.ReadInteger(8);
			// The filter applies to the representative's number, not to the customer number read
			// next.
			if ((Nummer < KontaktVon) || (Nummer > KontaktBis))
				return;
			cmd["@Vertreternummer"] = Nummer;
			cmd["@Kundennummer"] = CurrentImportLine.ReadInteger(8);
			cmd["@Preisliste"] = CurrentImportLine.ReadInteger(4);
			cmd["@Warengruppe"] = CurrentImportLine.ReadInteger(4);
			// Here the article number is taken as text: it is neither parsed by ArtikelnummerLesen
			// nor filtered by the article range, and only the zero padding to 20 characters is
			// applied.
			cmd["@Artikelnummer"] = CurrentImportLine.ReadString(20).PadLeft(20, Convert.ToChar("0"));
			cmd["@GültigVon"] = CurrentImportLine.ReadDate();
			cmd["@GültigBis"] = CurrentImportLine.ReadDate();
			// Five quantity values (11 wide, 3 decimals) come first, then five commission values
			// (5 wide, 2 decimals). The layout keeps them as two blocks, not interleaved.
			cmd["@Bis_Menge_1"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Bis_Menge_2"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Bis_Menge_3"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Bis_Menge_4"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Bis_Menge_5"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Provision_1"] = CurrentImportLine.ReadDouble(5, 2);
			cmd["@Provision_2"] = CurrentImportLine.ReadDouble(5, 2);
			cmd["@Provision_3"] = CurrentImportLine.ReadDouble(5, 2);
			cmd["@Provision_4"] = CurrentImportLine.ReadDouble(5, 2);
			cmd["@Provision_5"] = CurrentImportLine.ReadDouble(5, 2);

			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Ungültiger Kunde");

				case -2:
					throw new ImportException(CurrentImportLine, "Ungültiger Vertreter");

				case -3:
					throw new ImportException(CurrentImportLine, "Ungültige Preisliste");

				case -4:
					throw new ImportException(CurrentImportLine, "Ungültige Warengruppe");

				case -5:
					throw new ImportException(CurrentImportLine, "Ungültiger Artikel");

				case -6:
					throw new ImportException(CurrentImportLine, "Vertreterprovision existieren bereits");
			}
		}
		#endregion

		#region Import Artikel
		private void Import_Artikel(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			// The number is read as text and checked by ArtikelnummerLesen, so a non-numeric value
			// rejects the line before the range filter runs.
			string Artikelnummer = CurrentImportLine.ReadString(20);
			int Artikelnummer2 = ArtikelnummerLesen(Artikelnummer, CurrentImportLine);
			// Articles outside ArtikelVon..ArtikelBis are skipped without an error and count as
			// successes in ImportThread.
			if ((Artikelnummer2 < ArtikelVon) || (Artikelnummer2 > ArtikelBis))
				return;
			// Stored left-padded with zeros to 20 characters: "4711" becomes sixteen zeros
			// followed by 4711. The range check above used the parsed value, so the padding does
			// not affect filtering.
			cmd["@Artikelnummer"] = Artikelnummer.PadLeft(20, Convert.ToChar("0"));
			cmd["@MatchCode"] = CurrentImportLine.ReadString(45);
            // Deleted articles are dropped before any further field is read, just like deleted
            // contacts.
            if (CurrentImportLine.ReadBool())
                return;
            cmd["@Gelöscht"] = false;

			cmd["@Teilenummer"] = CurrentImportLine.ReadString(15);
			cmd["@Siehenummer"] = CurrentImportLine.ReadString(15);
            // The description is four lines of 45 characters. Which reader parses them depends on
            // whether the WINMARK_VERSION project switch contains the marker string tested here.
            if (FirmenDaten.Projektschalter(DAL.Konstante.ProjektschalterID.WINMARK_VERSION).IndexOf("VELNOLOR") != -1)
            {
                cmd["@Bezeichnung"] = CurrentImportLine.ReadStringCRLF(4, 45);
            }
            else
            {
                cmd["@Bezeichnung"] = CurrentImportLine.ReadString(4, 45);
            }
			cmd["@Kassabezeichnung"] = CurrentImportLine.ReadString(20);
			cmd["@Warengruppe"] = CurrentImportLine.ReadInteger(4);
			cmd["@Lager"] = CurrentImportLine.ReadInteger(4);
			cmd["@Lagerplatz"] = CurrentImportLine.ReadString(6);
			cmd["@Verpackungsmenge"] = CurrentImportLine.ReadDouble(8, 3);
			cmd["@VerpackungsmengeEinheit"] = CurrentImportLine.ReadInteger(4);
			cmd["@Nachkommastellen"] = CurrentImportLine.ReadInteger(2);
			cmd["@Rabatt"] = CurrentImportLine.ReadBool();
			cmd["@Verkaufspreis"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Verkaufspreisdatum"] = CurrentImportLine.ReadDate();
			cmd["@Verrechnungsmenge"] = CurrentImportLine.ReadDouble(8, 3);
			cmd["@VerrechnungsmengeEinheit"] = CurrentImportLine.ReadInteger(4);
			cmd["@Umsatzsteuerschlüssel"] = CurrentImportLine.ReadInteger(4);
			cmd["@Erlöskonto"] = CurrentImportLine.ReadInteger(4);
			cmd["@Hersteller"] = CurrentImportLine.ReadBool();
			cmd["@Lagerartikel"] = CurrentImportLine.ReadBool();
			cmd["@Teillieferung"] = CurrentImportLine.ReadBool();
			cmd["@Rückstand"] = CurrentImportLine.ReadBool();
			cmd["@Seriennummer"] = CurrentImportLine.ReadBool();
			cmd["@Etikettendruck"] = CurrentImportLine.ReadBool();
			cmd["@Etikettenformular"] = CurrentImportLine.ReadInteger(4);
			cmd["@BN_Verkaufspreis"] = CurrentImportLine.ReadBool();
			cmd["@BN_Einkaufspreis"] = CurrentImportLine.ReadBool();
			cmd["@Einkaufspreis"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Währung"] = CurrentImportLine.ReadInteger(4);
			cmd["@EK_Faktor"] = CurrentImportLine.ReadDouble(7, 3);
			cmd["@Aktiv"] = CurrentImportLine.ReadBool();
			cmd["@WareneinkaufskontoFIBU"] = CurrentImportLine.ReadInteger(4);
			cmd["@Garantierpreis"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Preiscode"] = CurrentImportLine.ReadInteger(4);
			cmd["@Batchnummer"] = CurrentImportLine.ReadInteger(4);
			cmd["@ESTVERW"] = CurrentImportLine.ReadBool();
			cmd["@CENR"] = CurrentImportLine.ReadBool();
			cmd["@Katalog"] = CurrentImportLine.ReadString(20);
			cmd["@TextKennung"] = CurrentImportLine.ReadString(15);
			cmd["@TextNummer"] = CurrentImportLine.ReadInteger(4);
			// Bemerkung, Einstandspreis and EinzelstueckVerwaltung are not in the record and
			// always get these fixed values.
			cmd["@Bemerkung"] = "";
			cmd["@Einstandspreis"] = "";
			cmd["@Internetartikel"] = CurrentImportLine.ReadBool();
			cmd["@Biersteuer"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@EinzelstueckVerwaltung"] = false;
			// The article code is read through ReadStringOhneTrim instead of ReadString, unlike
			// the other text fields.
			cmd["@Artikelcode"] = CurrentImportLine.ReadStringOhneTrim(20);

			// -12 reports an existing article; the other negative codes name the reference that
			// was rejected.
			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Ungültige Warengruppe");

				case -2:
					throw new ImportException(CurrentImportLine, "Ungültiges Lager");

				case -3:
					throw new ImportException(CurrentImportLine, "Ungültige Verpackungsmengeeinheit");

				case -4:
					throw new ImportException(CurrentImportLine, "Ungültige Verrechnungsmengeeinheit");

				case -5:
					throw new ImportException(CurrentImportLine, "Ungültiger Umsatzsteuerschlüssel");

				case -6:
					throw new ImportException(CurrentImportLine, "Ungültiges Erlöskonto");

				case -7:
					throw new ImportException(CurrentImportLine, "Ungültiges Etikettenformular");

				case -8:
					throw new ImportException(CurrentImportLine, "Ungültige Währung");

				case -9:
					throw new ImportException(CurrentImportLine, "Ungültige Wareneinkaufskontogruppe");

				case -10:
					throw new ImportException(CurrentImportLine, "Ungültiger Preiscode");

				case -11:
					throw new ImportException(CurrentImportLine, "Ungültiger Textbaustein");

				case -12:
					throw new ImportException(CurrentImportLine, "Artikel existiert bereits");
			}
		}
		#endregion

		#region Import ArtikelZusatzdaten
		private void Import_ArtikelZusatzdaten(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			// Same number handling as Import_Artikel: parsed for the range check, then stored
			// zero-padded. This layout has no deleted flag.
			string Artikelnummer = CurrentImportLine.ReadString(20);
			int Artikelnummer2 = ArtikelnummerLesen(Artikelnummer, CurrentImportLine);
			if ((Artikelnummer2 < ArtikelVon) || (Artikelnummer2 > ArtikelBis))
				return;
			cmd["@Artikelnummer"] = Artikelnummer.PadLeft(20, Convert.ToChar("0"));
			cmd["@Gewicht"] = CurrentImportLine.ReadDouble(7, 2);
			cmd["@Mindestbestand"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Höchstbestand"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Bestellrhytmus"] = CurrentImportLine.ReadInteger(2);
			cmd["@EAN_Nummer"] = CurrentImportLine.ReadString(15);
			cmd["@Tarifnummer"] = CurrentImportLine.ReadString(15);
			cmd["@Kalkulatinszeit"] = CurrentImportLine.ReadDouble(6, 2);
			cmd["@VAR_Kosten"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Vollkosten"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Materialzusammensetzung1"] = CurrentImportLine.ReadString(29);
			cmd["@Materialzusammensetzung2"] = CurrentImportLine.ReadString(29);
			cmd["@Gewichteinheit"] = CurrentImportLine.ReadInteger(4);
			cmd["@Gewichtmengeneinheit"] = CurrentImportLine.ReadInteger(4);
			cmd["@Breite"] = CurrentImportLine.ReadDouble(7, 2);
			cmd["@Ursprung"] = CurrentImportLine.ReadString(20);
			cmd["@TextcaAndrucken"] = CurrentImportLine.ReadBool();

			// -1 is reported as an invalid article, -2 as existing data, and -3 and -4 as unknown
			// weight units.
			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Ungültiger Artikel");
				case -2:
					throw new ImportException(CurrentImportLine, "Artikelzusatzdaten exisiteren bereits.");
				case -3:
					throw new ImportException(CurrentImportLine, "Artikelzusatzdaten Gewichteinheit unbekannt.");
				case -4:
					throw new ImportException(CurrentImportLine, "Artikelzusatzdaten Gewichtmengeneinheit unbekannt.");
			}
		}
		#endregion

		#region Import Artikelbatchnummer
		private void Import_ArtikelBatchnummer(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			string Artikelnummer = CurrentImportLine.ReadString(20);
			int Artikelnummer2 = ArtikelnummerLesen(Artikelnummer, CurrentImportLine);
			if ((Artikelnummer2 < ArtikelVon) || (Artikelnummer2 > ArtikelBis))
				return;
			cmd["@Artikelnummer"] = Artikelnummer.PadLeft(20, Convert.ToChar("0"));
			// Batch numbers are read ten digits wide here, while the article record carries a
			// four-digit batch field.
			cmd["@Batchnummer"] = CurrentImportLine.ReadInteger(10);
			cmd["@MatchCode"] = CurrentImportLine.ReadString(45);
			cmd["@Bezeichnung"] = CurrentImportLine.ReadString(4, 45);
			cmd["@ErstelltAm"] = CurrentImportLine.ReadDate();

			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Ungültiger Artikel");
				case -2:
					throw new ImportException(CurrentImportLine, "Artikelbatchnummern exisiteren bereits.");
			}
		}
		#endregion

		#region Import Artikelstaffelpreise
		private void Import_Artikelstaffelpreise(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			string Artikelnummer = CurrentImportLine.ReadString(20);
			int Artikelnummer2 = ArtikelnummerLesen(Artikelnummer, CurrentImportLine);
			if ((Artikelnummer2 < ArtikelVon) || (Artikelnummer2 > ArtikelBis))
				return;
            cmd["@Artikelnummer"] = Artikelnummer.PadLeft(20, Convert.ToChar("0"));
			// Ten pairs follow, read alternately: a quantity 11 wide with three decimals, then a
			// price 11 wide with two.
			cmd["@Ab_Menge1"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Preis1"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Ab_Menge2"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Preis2"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Ab_Menge3"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Preis3"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Ab_Menge4"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Preis4"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Ab_Menge5"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Preis5"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Ab_Menge6"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Preis6"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Ab_Menge7"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Preis7"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Ab_Menge8"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Preis8"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Ab_Menge9"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Preis9"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Ab_Menge10"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Preis10"] = CurrentImportLine.ReadDouble(11, 2);

			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Ungültiger Artikel");
				case -2:
					throw new ImportException(CurrentImportLine, "Artikelstaffelpreise exisiteren bereits.");
			}
		}
		#endregion

		#region Import Artikelfremdsprache
		private void Import_Artikelfremdsprache(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			string Artikelnummer = CurrentImportLine.ReadString(20);
			int Artikelnummer2 = ArtikelnummerLesen(Artikelnummer, CurrentImportLine);
			if ((Artikelnummer2 < ArtikelVon) || (Artikelnummer2 > ArtikelBis))
				return;
            cmd["@Artikelnummer"] = Artikelnummer.PadLeft(20, Convert.ToChar("0"));
			// A language reference is checked by the command and reported as -3 when unknown.
			cmd["@Sprache"] = CurrentImportLine.ReadInteger(4);
			cmd["@Bezeichnung"] = CurrentImportLine.ReadString(4, 45);
			// Unit fields are read here as four-character strings, whereas Import_Artikel reads
			// its units as four-digit integers.
			cmd["@Verpackungsmengeeinheit"] = CurrentImportLine.ReadString(4);
			cmd["@Verrechnungsmengeeinheit"] = CurrentImportLine.ReadString(4);

			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Ungültiger Artikel");
				case -2:
					throw new ImportException(CurrentImportLine, "Artikelfremdsprache exisiteren bereits.");
				case -3:
					throw new ImportException(CurrentImportLine, "Ungültige Sprache");
			}
		}
		#endregion

		#region Import Einkaufspreis
		private void Import_ArtikelEinkaufspreis(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			string Artikelnummer = CurrentImportLine.ReadString(20);
			int Artikelnummer2 = ArtikelnummerLesen(Artikelnummer, CurrentImportLine);
			if ((Artikelnummer2 < ArtikelVon) || (Artikelnummer2 > ArtikelBis))
				return;

			cmd["@Artikelnummer"] = Artikelnummer.PadLeft(20, Convert.ToChar("0"));
			cmd["@Lieferantnummer"] = CurrentImportLine.ReadInteger(8);
			// The supplier match code is not in the record and is sent empty.
			cmd["@Lieferant_Matchcode"] = "";
			cmd["@Lieferant_Artikelnummer"] = CurrentImportLine.ReadString(20);
			cmd["@Lieferant_Bezeichnung"] = CurrentImportLine.ReadString(4, 45);
			cmd["@Produzent"] = CurrentImportLine.ReadString(30);
			cmd["@Einkaufspreis"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Währung"] = CurrentImportLine.ReadInteger(4);
			cmd["@Verrechnungsmenge"] = CurrentImportLine.ReadDouble(7, 2);
			cmd["@VerrechnungsmengeEinheit"] = CurrentImportLine.ReadInteger(4);
			cmd["@VerrechnungsAMenge"] = CurrentImportLine.ReadDouble(7, 2);
			cmd["@Einkaufsfaktor"] = CurrentImportLine.ReadDouble(7, 3);
			cmd["@Verkaufsfaktor"] = CurrentImportLine.ReadDouble(7, 3);
			// Part prices carry three decimals in a 12-character field, wider than the
			// 11-character prices elsewhere.
			cmd["@Einkaufspreisteile"] = CurrentImportLine.ReadDouble(12, 3);
			cmd["@Einstandspreisteile"] = CurrentImportLine.ReadDouble(12, 3);

			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Ungültiger Artikel");
				case -2:
					throw new ImportException(CurrentImportLine, "Ungültiger Lieferant");
				case -3:
					throw new ImportException(CurrentImportLine, "Ungültige Währung");
				case -4:
					throw new ImportException(CurrentImportLine, "Ungültige Verrechnungsmengeeinheit");
				case -5:
					throw new ImportException(CurrentImportLine, "Einkaufspreis exisiteren bereits.");
			}
		}
		#endregion

		#region Import Artikelpreisliste
		private void Import_ArtikelPreisliste(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			string Artikelnummer = CurrentImportLine.ReadString(20);
			int Artikelnummer2 = ArtikelnummerLesen(Artikelnummer, CurrentImportLine);
			if ((Artikelnummer2 < ArtikelVon) || (Artikelnummer2 > ArtikelBis))
				return;
			cmd["@Artikelnummer"] = Artikelnummer.PadLeft(20, Convert.ToChar("0"));
			cmd["@Preisliste"] = CurrentImportLine.ReadInteger(4);
			cmd["@GültikkeitAb"] = CurrentImportLine.ReadDate();
			cmd["@Verrechnungsmenge"] = CurrentImportLine.ReadDouble(8, 3);
			cmd["@VerrechnungsmengeEinheit"] = CurrentImportLine.ReadInteger(4);
			cmd["@Verkaufspreis"] = CurrentImportLine.ReadDouble(11, 2);

			// Codes not in this switch, including any value between -3 and -5, fall through and
			// count as success.
			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Ungültiger Artikel");
				case -2:
					throw new ImportException(CurrentImportLine, "Ungültige Preisliste");
				case -3:
					throw new ImportException(CurrentImportLine, "Ungültige Verrechnungsmengeeinheit");
				case -5:
					throw new ImportException(CurrentImportLine, "Preislisteneintrag exisiteren bereits.");
			}
		}
		#endregion

		#region Import Einkaufskondition
		private void Import_Einkaufskondition(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			// Supplier, price list and commodity group come first in the layout, so they are read
			// before the article number that decides whether the line is skipped.
			cmd["@Lieferantnummer"] = CurrentImportLine.ReadInteger(8);
			cmd["@Preisliste"] = CurrentImportLine.ReadInteger(4);
			cmd["@Warengruppe"] = CurrentImportLine.ReadInteger(4);
			string Artikelnummer = CurrentImportLine.ReadString(20);
			int Artikelnummer2 = ArtikelnummerLesen(Artikelnummer, CurrentImportLine);
			// Article number 0 passes the filter even when ArtikelVon is larger, so conditions
			// without a specific article are imported. Any other number must lie in the range.
			// With a range of 100 to 999, 0 and 500 are imported, while 50 and 1000 are skipped.
			if (((Artikelnummer2 != 0) && (Artikelnummer2 < ArtikelVon)) || (Artikelnummer2 > ArtikelBis))
				return;
			cmd["@Artikelnummer"] = Artikelnummer.PadLeft(20, Convert.ToChar("0"));
			cmd["@GültigVon"] = CurrentImportLine.ReadDate();
			cmd["@GültigBis"] = CurrentImportLine.ReadDate();
			cmd["@Bis_Menge_1"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Bis_Menge_2"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Bis_Menge_3"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Bis_Menge_4"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Bis_Menge_5"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Rabatt_1"] = CurrentImportLine.ReadDouble(5, 2);
			cmd["@Rabatt_2"] = CurrentImportLine.ReadDouble(5, 2);
			cmd["@Rabatt_3"] = CurrentImportLine.ReadDouble(5, 2);
			cmd["@Rabatt_4"] = CurrentImportLine.ReadDouble(5, 2);
			cmd["@Rabatt_5"] = CurrentImportLine.ReadDouble(5, 2);
			cmd["@Einkaufspreis_1"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Einkaufspreis_2"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Einkaufspreis_3"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Einkaufspreis_4"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Einkaufspreis_5"] = CurrentImportLine.ReadDouble(11, 2);

			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Ungültiger Artikel");

				case -2:
					throw new ImportException(CurrentImportLine, "Ungültiger Lieferant");

				case -3:
					throw new ImportException(CurrentImportLine, "Ungültige Preisliste");

				case -4:
					throw new ImportException(CurrentImportLine, "Ungültige Warengruppe");

				case -5:
					throw new ImportException(CurrentImportLine, "Einkaufskonditionseintrag exisitert bereits.");
			}
		}
		#endregion

		#region Import Verkaufskondition
		private void Import_Verkaufskondition(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			// Customer, price list and commodity group are read before the article filter because
			// the layout starts with them.
			cmd["@Kundenummer"] = CurrentImportLine.ReadInteger(8);
			cmd["@Preisliste"] = CurrentImportLine.ReadInteger(4);
			cmd["@Warengruppe"] = CurrentImportLine.ReadInteger(4);
			string Artikelnummer = CurrentImportLine.ReadString(20);
			int Artikelnummer2 = ArtikelnummerLesen(Artikelnummer, CurrentImportLine);
			// Same filter as for purchase conditions: 0 is accepted regardless of ArtikelVon.
			if (((Artikelnummer2 != 0) && (Artikelnummer2 < ArtikelVon)) || (Artikelnummer2 > ArtikelBis))
				return;
			cmd["@Artikelnummer"] = Artikelnummer.PadLeft(20, Convert.ToChar("0"));
			cmd["@GültigVon"] = CurrentImportLine.ReadDate();
			DateTime GültigBis = CurrentImportLine.ReadDate();
			// Conditions whose end date already lies before the current time are skipped without
			// an error. DateTime.Now includes the time of day, so an end date of today at 00:00
			// already counts as past.
			if (GültigBis < DateTime.Now)
				return;
			cmd["@GültigBis"] = GültigBis;
			cmd["@Bis_Menge_1"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Bis_Menge_2"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Bis_Menge_3"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Bis_Menge_4"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Bis_Menge_5"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Rabatt_1"] = CurrentImportLine.ReadDouble(5, 2);
			cmd["@Rabatt_2"] = CurrentImportLine.ReadDouble(5, 2);
			cmd["@Rabatt_3"] = CurrentImportLine.ReadDouble(5, 2);
			cmd["@Rabatt_4"] = CurrentImportLine.ReadDouble(5, 2);
			cmd["@Rabatt_5"] = CurrentImportLine.ReadDouble(5, 2);
			cmd["@Verkaufspreis_1"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Verkaufspreis_2"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Verkaufspreis_3"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Verkaufspreis_4"] = CurrentImportLine.ReadDouble(11, 2);
			cmd["@Verkaufspreis_5"] = CurrentImportLine.ReadDouble(11, 2);

			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Ungültiger Artikel");

				case -2:
					throw new ImportException(CurrentImportLine, "Ungültiger Kunde");

				case -3:
					throw new ImportException(CurrentImportLine, "Ungültige Preisliste");

				case -4:
					throw new ImportException(CurrentImportLine, "Ungültige Warengruppe");

				case -5:
					throw new ImportException(CurrentImportLine, "Verkaufskonditionseintrag exisitert bereits.");
			}
		}
		#endregion

		#region Import Textbaustein
		private void Import_Textbaustein(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			// Text blocks pass no range filter: every line is sent to the command.
			cmd["@Kennung"] = CurrentImportLine.ReadString(15);
			cmd["@Nummer"] = CurrentImportLine.ReadInteger(4);
			cmd["@Warengruppe"] = CurrentImportLine.ReadInteger(4);
			cmd["@Umsatzsteuerschlüssel"] = CurrentImportLine.ReadInteger(4);
			cmd["@Erlöskonto"] = CurrentImportLine.ReadInteger(4);
			cmd["@Mengeneinheit"] = CurrentImportLine.ReadInteger(4);
			cmd["@Bezeichnung"] = CurrentImportLine.ReadString(50);
			cmd["@Text"] = CurrentImportLine.ReadString(3000);

			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Ungültige Warengruppe");

				case -2:
					throw new ImportException(CurrentImportLine, "Ungültiger Umsatzsteuerschlüssel");

				case -3:
					throw new ImportException(CurrentImportLine, "Ungültiges Erlöskonto");

				case -4:
					throw new ImportException(CurrentImportLine, "Ungültige Mengeneinheit");

				case -5:
					// -5 reports an existing text block; -1 to -4 name the rejected reference.
					throw new ImportException(CurrentImportLine, "Texbaustein existiert bereits");
			}
		}
		#endregion

		#region Import Rechnungsanschrift
		private void Import_Rechnungsanschrift(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			int Nummer;

			Nummer = CurrentImportLine.ReadInteger(8);
			// The customer number is filtered; the address number read next is not range-checked.
			if ((Nummer < KontaktVon) || (Nummer > KontaktBis))
				return;
			cmd["@Kundennummer"] = Nummer;
			cmd["@Anschriftnummer"] = CurrentImportLine.ReadInteger(8);
			cmd["@Anrede"] = CurrentImportLine.ReadString(35);
			cmd["@Zuname"] = CurrentImportLine.ReadString(35);
			cmd["@Vorname"] = CurrentImportLine.ReadString(35);
			cmd["@Name2"] = CurrentImportLine.ReadString(35);
			cmd["@Name3"] = CurrentImportLine.ReadString(35);
			cmd["@Strasse"] = CurrentImportLine.ReadString(35);
			cmd["@Land"] = CurrentImportLine.ReadString(3);
			cmd["@PLZ"] = CurrentImportLine.ReadString(8);
			cmd["@Ort"] = CurrentImportLine.ReadString(30);
			cmd["@UID_Nr"] = CurrentImportLine.ReadString(15);

			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Ungültiger Kunde");

				case -2:
					throw new ImportException(CurrentImportLine, "Ungültiger Verweis auf Anschrift");

				// -3 reports an existing billing address, and -2 an address reference the command
				// rejected.
				case -3:
					throw new ImportException(CurrentImportLine, "Rechnungsanschrift existiert bereits");
			}
		}
		#endregion

		#region Import Kundeninfo
		private void Import_Kundeninfo(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			int Nummer;

			Nummer = CurrentImportLine.ReadInteger(8);
			if ((Nummer < KontaktVon) || (Nummer > KontaktBis))
				return;
			cmd["@Kundennummer"] = Nummer;
			cmd["@Rechnungsnummer"] = CurrentImportLine.ReadInteger(8);
			cmd["@Rechnungsdatum"] = CurrentImportLine.ReadDate();
			cmd["@Lieferscheinnummer"] = CurrentImportLine.ReadInteger(8);
			cmd["@Positionsnummer"] = CurrentImportLine.ReadInteger(4);
			// The article number is padded but not parsed, so non-numeric values pass and no
			// article range applies to customer information.
			cmd["@Artikelnummer"] = CurrentImportLine.ReadString(20).PadLeft(20, Convert.ToChar("0"));
			// The article description and the position text are both read to keep the layout
			// order, even though only one of them is stored.
			string Artikelbezeichnung = CurrentImportLine.ReadString(200);
			cmd["@Menge"] = CurrentImportLine.ReadDouble(11, 3);
			cmd["@Positionswert"] = CurrentImportLine.ReadDouble(11, 2);
			// Kept in a local as well, so that the error text for -2 can name the currency.
			int Währung = CurrentImportLine.ReadInteger(4);
			cmd["@Währung"] = Währung;
			cmd["@Garantie"] = CurrentImportLine.ReadBool();
			string Positionstext = CurrentImportLine.ReadString(3000);
			cmd["@Konditionenrabatt"] = CurrentImportLine.ReadDouble(5, 2);
			cmd["@Sonderrabatt"] = CurrentImportLine.ReadDouble(5, 2);
			cmd["@Einzelpreis"] = CurrentImportLine.ReadDouble(11, 2);
			// A non-empty position text wins. With an empty position text and the article
			// description "Bolt", "Bolt" is stored; with any non-empty text, that text is stored.
			cmd["@Bezeichnung"] = (Positionstext != "") ? Positionstext : Artikelbezeichnung;

			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					// The messages for -1 and -2 include the number that was read, so the log
					// shows which reference failed.
					throw new ImportException(CurrentImportLine, "Ungültiger Verweis auf die Adresse " + Nummer.ToString());

				case -2:
					throw new ImportException(CurrentImportLine, "Ungültiger Verweis auf die Währung " + Währung);

				case -3:
					throw new ImportException(CurrentImportLine, "Die Kundeninformation besteht bereits");
			}
		}
		#endregion

		#region Import Aktivität
		private void Import_Aktivität(ImportCommand cmd, ImportLine CurrentImportLine)
		{
			cmd["@ErfassungsDatum"] = CurrentImportLine.ReadDate();
			// Erfasser, Verantwortlicher, Kunde and Status go into locals first, because the range
			// decision needs all three address numbers. The status is set only after that
			// decision.
			int Erfasser = CurrentImportLine.ReadInteger(8);
			cmd["@Beschreibung"] = CurrentImportLine.ReadString(35);
			cmd["@Termin"] = CurrentImportLine.ReadDate();
			int Verantwortlicher = CurrentImportLine.ReadInteger(8);
			int Kunde = CurrentImportLine.ReadInteger(8);
			int Status = CurrentImportLine.ReadInteger(4);
			cmd["@Bemerkung"] = CurrentImportLine.ReadString(3000);
			// The activity is skipped only when all three numbers lie outside
			// KontaktVon..KontaktBis, so one number in range is enough. With a range of 1000 to
			// 1999, Erfasser 5, Verantwortlicher 1500 and Kunde 3000 is imported; 5, 2500 and 3000
			// is skipped.
			if (((Erfasser < KontaktVon) || (Erfasser > KontaktBis)) && ((Verantwortlicher < KontaktVon) || (Verantwortlicher > KontaktBis)) && ((Kunde < KontaktVon) || (Kunde > KontaktBis)))
				return;
			cmd["@Status"] = Status;
			cmd["@Erfasser"] = Erfasser;
			cmd["@Verantwortlicher"] = Verantwortlicher;
			cmd["@Kontakt"] = Kunde;

			// -1 to -3 name the address reference that failed, with its number; -4 names the
			// status and -5 reports an existing activity.
			switch (ExecuteImportCommand(cmd, CurrentImportLine))
			{
				case 0:
					break;

				case -1:
					throw new ImportException(CurrentImportLine, "Ungültiger Verweis auf die Adresse des Erfassers " + Erfasser.ToString());

				case -2:
					throw new ImportException(CurrentImportLine, "Ungültiger Verweis auf die Adresse des Verantwortlichen " + Verantwortlicher.ToString());

				case -3:
					throw new ImportException(CurrentImportLine, "Ungültiger Verweis auf die Adresse des Kunden " + Kunde.ToString());

				case -4:
					throw new ImportException(CurrentImportLine, "Ungültiger Verweis auf den Aktivitätsstatus mit der Nummer " + Status);

				case -5:
					throw new ImportException(CurrentImportLine, "Die Aktivität existiert bereits.");
			}
		}
		#endregion

		private Thread ImportItems(TextReader sr, ImportExportItemTyp ItemTyp, int Length)
		{
			// These fields hand the reader and the type to ImportThread, which takes no arguments.
			// Starting a second import on the same instance while a thread is still running would
			// replace them under it.
			this.sr = sr;
			this.ItemTyp = ItemTyp;
			int LineLength = 0;
			// The record width is the sum of the field widths registered for the type in
			// ImportLine.Lengths; the cast expects an int array there.
			foreach (int i in (int[])ImportLine.Lengths[ItemTyp])
				LineLength += i;
			// The count sent for progress is the total length divided by the record width,
			// truncated: 3000 characters at 300 per record give 10, and 3050 still give 10.
			FireImportExportItemCount(ItemTyp, Length / LineLength);
			// The import runs on a new thread and the caller gets that thread back. Progress and
			// status events are therefore raised from the worker thread, not the caller's.
			Thread ImporterThread = new Thread(new ThreadStart(ImportThread));
			ImporterThread.Start();
			return ImporterThread;
		}

		public Thread ImportItems(ImportExportItemTyp ItemTyp, string s)
		{
			// For a string source, the length used in the count is the number of characters.
			return ImportItems(new StringReader(s), ItemTyp, s.Length);
		}

		public Thread ImportItems(ImportExportItemTyp ItemTyp)
		{
			// Opens the file registered in Paths for this type with Encoding.Default; ImportThread
			// closes the reader when it is done.
			StreamReader sr = new StreamReader((string)Paths[ItemTyp], Encoding.Default);
			// For a file source, the byte length of the underlying stream is used in the count.
			return ImportItems(sr, ItemTyp, (int)sr.BaseStream.Length);
		}

		public void ImportThread()
		{
			// OpenLogFile runs before swLog is written to, and CloseLogFile after the loop; swLog
			// receives the raw text of each rejected line.
			OpenLogFile();
			// A second log file in the import folder, opened for appending, gets one error
			// description per rejected line, in the same order as the raw lines in swLog.
			StreamWriter swImportException = new System.IO.StreamWriter(Path + "\\log.log", true);
			WriteLogMessage("Import von " + ItemTyp.ToString());

			int LineCounter = 0;
			ImportExceptions[ItemTyp] = new ArrayList();
			int ErrorCount = 0;
			// One command is built per run from the connection, the table names and the resource
			// name for the type, and is reused for every line.
			ImportCommand cmd = new ImportCommand(ImportExportServerConnection, FirmenDaten.Tabellennamen, (string)ResourceNames[ItemTyp]);
			// Looked up once per run; every line of the run goes through this same method.
			ImportMethod im = (ImportMethod)ImportMethods[ItemTyp];
			// Peek returns -1 once the reader has no characters left. Each ImportLine is handed
			// the reader to take its record from it, which is how the loop advances.
			while (sr.Peek() != -1)
			{
				try
				{
					// LineCounter++ passes the value before incrementing, so the first record gets
					// number 0.
					ImportLine CurrentImportLine = new ImportLine(sr, ItemTyp, FirmenDaten, LineCounter++);
					// Clearing drops the previous line's parameters, so its values never reach the
					// next execution of the reused command.
					cmd.Parameters.Clear();
					im(cmd, CurrentImportLine);
					// Also reached when the method skipped the line because of a range or a
					// deleted flag, so skipped lines are reported as successes.
					FireImportExportStatus(ItemTyp, true);
				}
				catch (ImportException ie)
				{
					// Only ImportException is caught. ArtikelnummerLesen and ExecuteImportCommand
					// convert their failures into it, so a bad line is logged and counted and the
					// loop goes on.
					swLog.WriteLine(ie.ImportLine.Line);
					swImportException.WriteLine(ie.Description);
					FireImportExportStatus(ItemTyp, false);
					ErrorCount++;
				}
			}
			// The summary counts only rejected lines; lines skipped by a filter are not included.
			WriteLogMessage(ErrorCount.ToString() + " Fehler beim Importieren von " + ItemTyp.ToString() + " Zeilen.");
			// Closes the reader handed in by ImportItems, whether it is a StringReader or the file
			// opened for the type.
			sr.Close();
			swImportException.Close();
			CloseLogFile();
		}
	}
}
