/*
 * Runs the master-data export and import screens end to end: it fills in the directory, ticks the
 * item rows and fires the start link. Then it checks the files written, the per-row success and
 * error counts the screen shows, and the rows in the database. Each test gets a fresh company
 * seeded with order-processing data and an emptied temporary folder. Several tests export from
 * that company and import into a second test company, checking that references arrive through
 * address and constant numbers. Other tests feed hand-made or altered lines to Import directly. A
 * status handler records each line's success in order, and the log files hold the rejected lines
 * and messages.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DAL.ImportExport;
using DAL.ImportExport.Forms;
using GalleLin.Tests.Auftragsbearbeitung;
using Xunit;

namespace GalleLin.Tests.ImportExport
{
	/// <summary>
	/// Export und Import der Stammdaten einer Firma (001 DAL.ImportExport) über die Bildschirme, wie das Hauptfenster
	/// von GalleLin sie zeigt (Menü Import/Export: ExportControl, ImportControl), und das Leeren der Datenbank
	/// (DeleteDatabase) vor einem Import.
	/// </summary>
	public class ImportExportTests : IDisposable
	{
		/// <summary>
		/// Source company for every test; import tests create a separate target company inside a
		/// using block.
		/// </summary>
		private readonly TestFirma _Firma = new TestFirma("gallelin_test_importexport");
		/// <summary>
		/// The temporary folder is shared by every run of these tests, so it is cleared in the
		/// constructor and deleted in Dispose.
		/// </summary>
		private readonly string _Ordner = Path.Combine(Path.GetTempPath(), "gallelin_test_importexport");
		private Form _Fenster = null;

		public ImportExportTests()
		{
			// The seeded base data are the master data that the export tests write out.
			Auftragsdaten.Anlegen(_Firma);
			// A folder left over from an earlier run is removed so no old export files are picked
			// up.
			if(Directory.Exists(_Ordner))
				Directory.Delete(_Ordner, true);
			Directory.CreateDirectory(_Ordner);
		}

		public void Dispose()
		{
			// The window is closed before the company and the folder are removed.
			if(_Fenster != null)
				_Fenster.Dispose();
			_Firma.Dispose();
			// Deletes the folder and all files the export or import wrote into it.
			Directory.Delete(_Ordner, true);
		}

		#region Bedienung
		// Das Verzeichnis, wie der Benutzer es eingibt (ImportExport setzt die Dateinamen mit '\' dahinter)
		private string Verzeichnis
		{
			// A subfolder of the test folder; the tests only hand it to Export, Import and the
			// path text box.
			get { return Path.Combine(_Ordner, "Daten"); }
		}

		private static ImportExportInfo Zeile(Control Bildschirm, ImportExportItemTyp Typ)
		{
			// The rows are ImportExportInfo controls inside the panel; the first one whose ItemTyp
			// matches is used.
			foreach(Control c in Bedienung.Feld(Bildschirm, "autoScalePanel1").Controls)
				if(c is ImportExportInfo && ((ImportExportInfo)c).ItemTyp == Typ)
					return (ImportExportInfo)c;
			// A type with no row on the screen fails the test at once instead of returning null.
			throw new Exception("Keine Zeile " + Typ);
		}

		// Verzeichnis eingeben, die Zeilen ankreuzen und auf den Link (Exportieren/Importieren) klicken
		private void Starten(ImportExportControl Bildschirm, params ImportExportItemTyp[] Typen)
		{
			// The shown window is kept in _Fenster so Dispose can close it.
			_Fenster = Bedienung.Zeigen(Bildschirm);
			// The path box is filled before any row is ticked, as a user would do.
			Bedienung.Feld(Bildschirm, "TextBoxPath").Text = Verzeichnis;
			foreach(ImportExportItemTyp Typ in Typen)
				Zeile(Bildschirm, Typ).Checked = true;
			Control Link = Bedienung.Feld(Bildschirm, "LinkLabel");
			// OnClick is protected on the link control, so it is invoked through reflection to
			// start the run as a click would.
			Link.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Link, new object[] { EventArgs.Empty });
			// Lets the form process pending messages so the labels hold the results before the
			// asserts read them.
			Application.DoEvents();
		}

		// Anzahl erfolgreicher und fehlerhafter Zeilen, wie die Zeile sie zeigt
		private static string Anzahl(Control Bildschirm, ImportExportItemTyp Typ)
		{
			// Gives for example "4/0" for four lines done and none rejected.
			ImportExportInfo ii = Zeile(Bildschirm, Typ);
			return Bedienung.Feld(ii, "LabelErfolgreich").Text + "/" + Bedienung.Feld(ii, "LabelFehler").Text;
		}

		private int Zahl(TestFirma Firma, string Sql)
		{
			// The $NAME$ placeholders are replaced with the company's real table names before the
			// scalar query runs.
			return Convert.ToInt32(Firma.Server.ExecuteScalar(Firma.FirmenDaten.Tabellennamen.ReplaceTablenames(Sql)));
		}
		#endregion

		[Fact]
		public void AdressenUndKonstantenExportieren()
		{
			ExportControl ec = new ExportControl(_Firma.FirmenDaten);
			Starten(ec, ImportExportItemTyp.Kontakt, ImportExportItemTyp.Konstante);

			Assert.Equal("Exportieren", Bedienung.Feld(ec, "LinkLabel").Text);
			string[] Adressen = File.ReadAllLines(Zeile(ec, ImportExportItemTyp.Kontakt).File);
			// Four addresses are written, one line each.
			Assert.Equal(4, Adressen.Length);
			Assert.Equal("4/0", Anzahl(ec, ImportExportItemTyp.Kontakt));
			// Nummer (8), Matchcode (45), gelöscht, Titel, Anrede, Zuname, Vorname, Straße (je 35), Land (3), PLZ (8), Ort (30)
			string Müller = Adressen[0];
			// A line is 680 characters long; Adresszeile builds lines of the same length.
			Assert.Equal(680, Müller.Length);
			// The number is right-aligned in 8 characters, then the match code padded to 45, then
			// the one-character deleted flag: 8 + 45 + 1 = 54.
			Assert.Equal("   10001" + "MUELLER".PadRight(45) + "N", Müller.Substring(0, 54));
			// The surname starts at 54 + 35 + 35 = 124, after title and salutation; the first name
			// follows at 124 + 35 = 159.
			Assert.Equal("Müller", Müller.Substring(124, 35).Trim());
			Assert.Equal("Hans", Müller.Substring(159, 35).Trim());
			// Postcode at 232 is 8 characters, so 15 characters take the whole postcode and the
			// first 7 of the town.
			Assert.Equal("80331   München", Müller.Substring(232, 15));
			// The last 20 characters are five number fields of 4 characters each, all zero.
			Assert.Equal("   0   0   0   0   0", Müller.Substring(660));

			// The count of constants in the source company must match both the exported lines and
			// the shown success count.
			int Konstanten = Zahl(_Firma, "SELECT COUNT(*) FROM $KONSTANTEN$");
			Assert.Equal(Konstanten, File.ReadAllLines(Zeile(ec, ImportExportItemTyp.Konstante).File).Length);
			Assert.Equal(Konstanten + "/0", Anzahl(ec, ImportExportItemTyp.Konstante));
		}

		[Fact]
		public void AdressenInAndereDatenbankImportieren()
		{
			// Export is used directly here, without a screen, so the import screen is the only one
			// under test.
			Export ex = new Export(Verzeichnis, _Firma.FirmenDaten);
			// The upper bound of the address number range is raised so every address is exported.
			ex.KontaktBis = 999999;
			ex.ExportItems(ImportExportItemTyp.Kontakt);
			ex.Close();

			// The target company is disposed when the block ends, after its import screen has been
			// read.
			using(TestFirma Ziel = new TestFirma("gallelin_test_importexport_ziel"))
			{
				ImportControl ic = new ImportControl(Ziel.FirmenDaten);
				Starten(ic, ImportExportItemTyp.Kontakt);

				// All four lines are imported with no errors.
				Assert.Equal("4/0", Anzahl(ic, ImportExportItemTyp.Kontakt));
				// Nummer <> 0 leaves out the row with number 0 ("keine Adresse"), which the target
				// already has.
				Assert.Equal(4, Zahl(Ziel, "SELECT COUNT(*) FROM $ADRESSEN$ WHERE Nummer <> 0"));
				Assert.Equal(1, Zahl(Ziel, "SELECT COUNT(*) FROM $ADRESSEN$ WHERE Nummer = 10001 AND MatchCode = 'MUELLER' AND Art = 'K'"
					+ " AND Zuname = 'Müller' AND Vorname = 'Hans' AND Strasse = 'Hauptstr. 1' AND PLZ = '80331' AND Ort = 'München'"));
			}
		}

		[Fact]
		public void DatenbankVorDemImportLeeren()
		{
			ImportControl ic = new ImportControl(_Firma.FirmenDaten);
			((CheckBox)Bedienung.Feld(ic, "chkbDelete")).Checked = true;
			// No row is ticked, so this import only empties the database.
			Starten(ic);

			// The delete box is cleared again after the run.
			Assert.False(((CheckBox)Bedienung.Feld(ic, "chkbDelete")).Checked);
			Assert.Equal(0, Zahl(_Firma, "SELECT COUNT(*) FROM $ADRESSEN$ WHERE Nummer <> 0"));
			Assert.Equal(0, Zahl(_Firma, "SELECT COUNT(*) FROM $ARTIKEL$"));
			Assert.Equal(0, Zahl(_Firma, "SELECT COUNT(*) FROM $KUNDENZUSATZDATEN$"));
			Assert.Equal(0, Zahl(_Firma, "SELECT COUNT(*) FROM $KONSTANTEN$ WHERE Steuerkonstante = 0"));
			// die Steuerkonstanten und die Zeile "keine Adresse" bleiben
			Assert.NotEqual(0, Zahl(_Firma, "SELECT COUNT(*) FROM $KONSTANTEN$ WHERE Steuerkonstante = 1"));
			// Exactly one address with number 0 is left.
			Assert.Equal(1, Zahl(_Firma, "SELECT COUNT(*) FROM $ADRESSEN$ WHERE Nummer = 0"));
		}

		#region Alle Arten
		// Zu den Stammdaten der Auftragsbearbeitung je eine Zeile der übrigen Arten; 4711 ist auch Internetartikel
		private void WeitereStammdaten()
		{
			// An all-zero id, used as the article of the purchase condition so that it applies to
			// the whole product group.
			string Leer = "'00000000-0000-0000-0000-000000000000'";
			string Schraube = "'" + Auftragsdaten.Schraube + "'", Müller = "'" + Auftragsdaten.MüllerID + "'";
			string Lieferant = "'11111111-0000-0000-0000-000000000002'", Vertreter = "'11111111-0000-0000-0000-000000000003'";
			string Stk = "'00000000-0000-0000-00aa-000000000006'", Warengruppe = "'00000000-0000-0000-00aa-000000000007'";
			string Preisliste = "'00000000-0000-0000-0007-000000000003'", Währung = "'00000000-0000-0000-0006-000000000001'";
			// Adds a language and an activity status, which the foreign-language text and the
			// activity below refer to.
			_Firma.Ausführen("INSERT INTO $KONSTANTEN$ (ID, Kennung, Nummer, Bezeichnung) VALUES ('00000000-0000-0000-00bb-000000000001', 'SPRACHE', 1, 'Englisch'),"
				+ " ('00000000-0000-0000-00bb-000000000002', 'AKTIVITAET', 1, 'Offen')");
			// Article 4711 becomes an internet article as well; on import its internet-article
			// line is the one rejected.
			_Firma.Ausführen("UPDATE $ARTIKEL$ SET Internetartikel = 1 WHERE ID = " + Schraube);
			// The invoice address belongs to one customer and points at a second address.
			_Firma.Ausführen("INSERT INTO $RECHNUNGSANSCHRIFTEN$ (ID, KundenID, AnschriftID, Zuname, Strasse, PLZ, Ort) VALUES (UUID(), " + Müller + ", '" + Auftragsdaten.MaierID + "', 'Müller GmbH', 'Postfach 9', '80001', 'München')");
			_Firma.Ausführen("INSERT INTO $KUNDENINFO$ (ID, KundenID, Rechnungsnummer, Rechnungsdatum, Bezeichnung, Menge, Währung, Einzelpreis, Positionswert, Positionsnummer) VALUES (UUID(), " + Müller + ", 1, '2026-11-02', 'Schraube M6', 3, 'EUR', 10, 30, 10)");
			_Firma.Ausführen("INSERT INTO $ARTIKELZUSATZDATEN$ (ID, ArtikelID, Gewicht, Gewichteinheit) VALUES (UUID(), " + Schraube + ", 0.5, " + Stk + ")");
			_Firma.Ausführen("INSERT INTO $EINKAUFSPREISE$ (ID, ArtikelID, LieferantID, Lieferant_Artikelnummer, Einkaufspreis, Währung, VerrechnungsmengeEinheit, Datum) VALUES (UUID(), " + Schraube + ", " + Lieferant + ", 'S-6', 4, " + Währung + ", " + Stk + ", NOW())");
			_Firma.Ausführen("INSERT INTO $PREISLISTEN$ (ID, ArtikelID, Preisliste, GültikkeitAb, VerrechnungsmengeEinheit, Verkaufspreis) VALUES (UUID(), " + Schraube + ", " + Preisliste + ", '2026-01-01', " + Stk + ", 9.5)");
			_Firma.Ausführen("INSERT INTO $EINKAUFSKONDITIONEN$ (ID, LieferantID, Warengruppe, ArtikelID, GültigVon, GültigBis, Rabatt_1) VALUES (UUID(), " + Lieferant + ", " + Warengruppe + ", " + Leer + ", '2026-01-01', '2099-12-31', 5)");
			_Firma.Ausführen("INSERT INTO $VERKAUFSKONDITIONEN$ (ID, KundenID, Preisliste, ArtikelID, GültigVon, GültigBis, Rabatt_1) VALUES (UUID(), " + Müller + ", " + Preisliste + ", '" + Auftragsdaten.Mutter + "', '2026-01-01', '2099-12-31', 10)");
			_Firma.Ausführen("INSERT INTO $VERTRETERPROVISIONEN$ (ID, VertreterID, KundenID, GültigVon, GültigBis, Provision_1) VALUES (UUID(), " + Vertreter + ", " + Müller + ", '2026-01-01', '2099-12-31', 3)");
			_Firma.Ausführen("INSERT INTO $AKTIVITÄTEN$ (ID, ErfassungsDatum, Erfasser, Beschreibung, Termin, Verantwortlicher, Kontakt, Status, Bemerkung) VALUES (UUID(), '2026-11-02', " + Vertreter + ", 'Anruf', '2026-11-09', " + Vertreter + ", " + Müller + ", '00000000-0000-0000-00bb-000000000002', 'Angebot nachfassen')");
			// The article number is stored in the form ArtikelnummerConverter gives for the
			// database.
			_Firma.Ausführen("INSERT INTO $ARTIKELBATCHNUMMER$ (ID, ArtikelID, Batchnummer, Artikelnummer, MatchCode, Bezeichnung, ErstelltAm) VALUES (UUID(), " + Schraube + ", 1, '" + DAL.Artikel.ArtikelnummerConverter.ToDBValue("4711") + "', 'SCHRAUBE', 'Charge 1', '2026-11-02')");
			_Firma.Ausführen("INSERT INTO $ARTIKELSTAFFELPREIS$ (ID, ArtikelID, Ab_Menge1, Preis1) VALUES (UUID(), " + Schraube + ", 100, 9)");
			_Firma.Ausführen("INSERT INTO $ARTIKELFREMDSPRACHE$ (ID, ArtikelID, Sprache, Bezeichnung, VerpackungsmengeEinheit) VALUES (UUID(), " + Schraube + ", '00000000-0000-0000-00bb-000000000001', 'Screw M6', 'pcs')");
		}

		[Fact]
		public void AlleArtenExportierenUndInAndereDatenbankImportieren()
		{
			// The extra rows make sure every type has at least one line to export.
			WeitereStammdaten();
			ArrayList Typen = new ArrayList();
			// Artikelpreisliste is left out, and Contains skips a type whose value Enum.GetValues
			// returns twice.
			foreach(ImportExportItemTyp Typ in Enum.GetValues(typeof(ImportExportItemTyp)))
				if(Typ != ImportExportItemTyp.Artikelpreisliste && !Typen.Contains(Typ))
					Typen.Add(Typ);
			// Every remaining type is exported, and the export window is closed before the import
			// screen takes its place.
			Starten(new ExportControl(_Firma.FirmenDaten), (ImportExportItemTyp[])Typen.ToArray(typeof(ImportExportItemTyp)));
			_Fenster.Dispose();

			using(TestFirma Ziel = new TestFirma("gallelin_test_importexport_ziel"))
			{
				// The target is emptied before the import, so only the exported rows and what
				// emptying keeps are in it.
				ImportControl ic = new ImportControl(Ziel.FirmenDaten);
				((CheckBox)Bedienung.Feld(ic, "chkbDelete")).Checked = true;
				Starten(ic, (ImportExportItemTyp[])Typen.ToArray(typeof(ImportExportItemTyp)));

				// Each listed table must hold the same row count in source and target.
				string[] Tabellen = { "$KONSTANTEN$", "$ADRESSEN$", "$KUNDENZUSATZDATEN$", "$LIEFERANTENZUSATZDATEN$", "$RECHNUNGSANSCHRIFTEN$",
					"$KUNDENINFO$", "$TEXTBAUSTEINE$", "$ARTIKEL$", "$ARTIKELZUSATZDATEN$", "$EINKAUFSPREISE$", "$PREISLISTEN$", "$EINKAUFSKONDITIONEN$",
					"$VERKAUFSKONDITIONEN$", "$VERTRETERPROVISIONEN$", "$AKTIVITÄTEN$", "$ARTIKELBATCHNUMMER$", "$ARTIKELSTAFFELPREIS$", "$ARTIKELFREMDSPRACHE$" };
				// The table name is part of both sides of the assert, so a failure names the
				// table.
				foreach(string Tabelle in Tabellen)
					Assert.Equal(Tabelle + " " + Zahl(_Firma, "SELECT COUNT(*) FROM " + Tabelle), Tabelle + " " + Zahl(Ziel, "SELECT COUNT(*) FROM " + Tabelle));
				// abgewiesen nur die Steuerkonstanten, die das Leeren der Datenbank lässt, und der Internetartikel 4711, den es als Artikel schon gibt
				foreach(ImportExportItemTyp Typ in Typen)
					Assert.EndsWith(Typ == ImportExportItemTyp.Konstante ? "/" + Zahl(_Firma, "SELECT COUNT(*) FROM $KONSTANTEN$ WHERE Steuerkonstante = 1")
						: Typ == ImportExportItemTyp.Internetartikel ? "/1" : "/0", Anzahl(ic, Typ));

				// die Verweise kommen über die Nummern der Adressen und Konstanten an
				string[] Prüfungen = {
					"SELECT COUNT(*) FROM $KUNDENZUSATZDATEN$ d JOIN $ADRESSEN$ a ON a.ID = d.KundenID AND a.Nummer = 10001 JOIN $ADRESSEN$ v ON v.ID = d.Vertreter1 AND v.Nummer = 50001"
						+ " JOIN $KONSTANTEN$ p ON p.ID = d.Preisliste AND p.Kennung = 'PREISLISTE' JOIN $KONSTANTEN$ z ON z.ID = d.Zahlungsbedingung AND z.Kennung = 'ZAHLUNGSBED'"
						+ " JOIN $KONSTANTEN$ u ON u.ID = d.Umsatzsteuergruppe AND u.Kennung = 'USTGRUPPE' JOIN $KONSTANTEN$ e ON e.ID = d.Erlöskontogruppe AND e.Kennung = 'ERLOESKTOGRP'"
						+ " JOIN $KONSTANTEN$ r ON r.ID = d.Rechnungsart AND r.Kennung = 'RECHNUNGSART' WHERE d.VerrechnungskontoFIBU = 200001",
					"SELECT COUNT(*) FROM $LIEFERANTENZUSATZDATEN$ d JOIN $KONSTANTEN$ u ON u.ID = d.Umsatzsteuergruppe AND u.Kennung = 'USTGRUPPE'",
					"SELECT COUNT(*) FROM $ARTIKEL$ ar JOIN $KONSTANTEN$ w ON w.ID = ar.Warengruppe AND w.Kennung = 'WARENGRP' JOIN $KONSTANTEN$ l ON l.ID = ar.Lager AND l.Kennung = 'LAGERBEW'"
						+ " JOIN $KONSTANTEN$ m ON m.ID = ar.VerrechnungsmengeEinheit AND m.Kennung = 'MENGENEINHEIT' JOIN $KONSTANTEN$ u ON u.ID = ar.Umsatzsteuerschlüssel AND u.Kennung = 'UMSATZSTEUER'"
						+ " JOIN $KONSTANTEN$ e ON e.ID = ar.Erlöskonto AND e.Kennung = 'ERLOESKONTO' JOIN $KONSTANTEN$ c ON c.ID = ar.Währung AND c.Kennung = 'WAEHRUNG'"
						+ " WHERE ar.Artikelnummer = '00000000000000004711' AND ar.Bezeichnung = 'Schraube M6' AND ar.Verkaufspreis = 10 AND ar.Internetartikel = 1",
					"SELECT COUNT(*) FROM $TEXTBAUSTEINE$ t JOIN $KONSTANTEN$ u ON u.ID = t.Umsatzsteuerschlüssel AND u.Kennung = 'UMSATZSTEUER' JOIN $KONSTANTEN$ e ON e.ID = t.Erlöskonto AND e.Kennung = 'ERLOESKONTO' WHERE t.Text = 'Montage vor Ort'",
					"SELECT COUNT(*) FROM $ARTIKELFREMDSPRACHE$ f JOIN $ARTIKEL$ ar ON ar.ID = f.ArtikelID JOIN $KONSTANTEN$ s ON s.ID = f.Sprache AND s.Kennung = 'SPRACHE' WHERE f.Bezeichnung = 'Screw M6'",
					"SELECT COUNT(*) FROM $EINKAUFSPREISE$ e JOIN $ADRESSEN$ l ON l.ID = e.LieferantID AND l.Nummer = 70001 JOIN $KONSTANTEN$ m ON m.ID = e.VerrechnungsmengeEinheit AND m.Kennung = 'MENGENEINHEIT'",
					"SELECT COUNT(*) FROM $VERKAUFSKONDITIONEN$ k JOIN $ARTIKEL$ ar ON ar.ID = k.ArtikelID AND ar.MatchCode = 'MUTTER' JOIN $KONSTANTEN$ p ON p.ID = k.Preisliste AND p.Kennung = 'PREISLISTE' WHERE k.Rabatt_1 = 10",
					"SELECT COUNT(*) FROM $EINKAUFSKONDITIONEN$ k JOIN $KONSTANTEN$ w ON w.ID = k.Warengruppe AND w.Kennung = 'WARENGRP' WHERE k.ArtikelID = '00000000-0000-0000-0000-000000000000'",
					"SELECT COUNT(*) FROM $RECHNUNGSANSCHRIFTEN$ r JOIN $ADRESSEN$ a ON a.ID = r.AnschriftID AND a.Nummer = 10002 WHERE r.Zuname = 'Müller GmbH'",
					"SELECT COUNT(*) FROM $AKTIVITÄTEN$ akt JOIN $ADRESSEN$ k ON k.ID = akt.Kontakt AND k.Nummer = 10001 JOIN $KONSTANTEN$ s ON s.ID = akt.Status AND s.Kennung = 'AKTIVITAET' WHERE akt.Bemerkung = 'Angebot nachfassen'",
					"SELECT COUNT(*) FROM $KUNDENINFO$ WHERE Währung = 'EUR' AND Bezeichnung = 'Schraube M6' AND Positionswert = 30" };
				// Each check must find exactly one row in the source and one in the target, so the
				// ids were remapped through numbers.
				foreach(string Prüfung in Prüfungen)
				{
					// The source check guards against a join that finds no row on either side.
					Assert.Equal(1, Zahl(_Firma, Prüfung));
					Assert.Equal(Prüfung + " 1", Prüfung + " " + Zahl(Ziel, Prüfung));
				}
			}
		}

		// Die Bezeichnung geht in vier Teilen zu 45 Zeichen hinaus, jeder an einem Leerzeichen getrennt; auch der letzte Teil kommt ganz an
		[Fact]
		public void LangeArtikelbezeichnungKommtMitAllenWörternAn()
		{
			// 17 words of 8 letters with 16 spaces between them give 152 characters, more than
			// three 45-character parts hold.
			string Bezeichnung = String.Join(" ", (string[])ArrayList.Repeat("Schraube", 17).ToArray(typeof(string)));
			// The description of article 4711 is overwritten before the export.
			_Firma.Ausführen("UPDATE $ARTIKEL$ SET Bezeichnung = '" + Bezeichnung + "' WHERE ID = '" + Auftragsdaten.Schraube + "'");
			// Constants are exported with the articles because article lines refer to them.
			Starten(new ExportControl(_Firma.FirmenDaten), ImportExportItemTyp.Konstante, ImportExportItemTyp.Artikel);
			_Fenster.Dispose();

			using(TestFirma Ziel = new TestFirma("gallelin_test_importexport_ziel"))
			{
				ImportControl ic = new ImportControl(Ziel.FirmenDaten);
				((CheckBox)Bedienung.Feld(ic, "chkbDelete")).Checked = true;
				Starten(ic, ImportExportItemTyp.Konstante, ImportExportItemTyp.Artikel);

				// Both articles, 815 and 4711, are imported without error.
				Assert.Equal("2/0", Anzahl(ic, ImportExportItemTyp.Artikel));
				// Trim removes padding, so the stored description must equal the original word for
				// word.
				Assert.Equal(Bezeichnung, Convert.ToString(Ziel.Server.ExecuteScalar(Ziel.FirmenDaten.Tabellennamen.ReplaceTablenames(
					"SELECT Bezeichnung FROM $ARTIKEL$ WHERE Artikelnummer = '00000000000000004711'"))).Trim());
			}
		}
		#endregion

		#region Abgewiesene Zeilen
		/// <summary>
		/// Collects the success flag of each line in the order Status is called.
		/// </summary>
		private readonly ArrayList _Status = new ArrayList();

		/// <summary>
		/// Has the signature of ImportExportStatusHandler; the type is ignored and only the flag is
		/// kept.
		/// </summary>
		private void Status(ImportExportItemTyp ItemTyp, bool Success)
		{
			_Status.Add(Success);
		}

		// Eine Adresszeile in der Form, die Import_Kontakt liest
		private static string Adresszeile(string Nummer, string Zuname)
		{
			// Same layout as the exported line: number 8, match code 45, flag 1, title and
			// salutation blank, then the surname at 124.
			string s = Nummer.PadLeft(8) + Zuname.ToUpper().PadRight(45) + "N" + "".PadRight(35) + "".PadRight(35) + Zuname.PadRight(35);
			// First name and street are blank, the country is "DE " in 3 characters, and postcode
			// and town are blank.
			s = s + "".PadRight(35) + "".PadRight(35) + "DE ".PadRight(3) + "".PadRight(8) + "".PadRight(30);
			// The type field holds "K" in 20 characters, and the line ends with the five zero
			// number fields; the total is 680 characters.
			s = s + "".PadRight(6 * 35) + "".PadRight(50 + 50 + 40 + 20) + "K".PadRight(20) + "   0   0   0   0   0";
			return s;
		}

		[Fact]
		public void ZeilenMitFalscherNummerOderVorhandenerAdresseWerdenAbgewiesen()
		{
			// A new number, a number that already exists, and a number made of letters.
			string Datei = Adresszeile("20001", "Neu") + "\r\n" + Adresszeile("10001", "Doppelt") + "\r\n" + Adresszeile("ABC", "Falsch") + "\r\n";

			Import im = new Import(Verzeichnis, _Firma.FirmenDaten);
			im.KontaktBis = 999999;
			// The handler is set before ImportItems starts, so every line reports to it.
			im.ImportExportStatus = new ImportExportStatusHandler(Status);
			// ImportItems returns a thread; Join waits until every line is done before the
			// asserts.
			im.ImportItems(ImportExportItemTyp.Kontakt, Datei).Join();
			im.Close();

			// Only the first line is accepted.
			Assert.Equal(new object[] { true, false, false }, _Status.ToArray());
			Assert.Equal(1, Zahl(_Firma, "SELECT COUNT(*) FROM $ADRESSEN$ WHERE Nummer = 20001 AND Zuname = 'Neu' AND Land = 'DE'"));
			// The existing address 10001 is not added a second time.
			Assert.Equal(1, Zahl(_Firma, "SELECT COUNT(*) FROM $ADRESSEN$ WHERE Nummer = 10001"));
			// das Protokoll hält die abgewiesenen Zeilen
			string[] Protokoll = File.ReadAllLines(im.LogPath);
			// The log at im.LogPath holds each rejected line unchanged.
			Assert.Contains(Adresszeile("10001", "Doppelt"), Protokoll);
			Assert.Contains(Adresszeile("ABC", "Falsch"), Protokoll);
		}

		// Verweise kommen als Nummern: eine, zu der die Firma keine Adresse oder Konstante hat, weist die Zeile ab
		[Fact]
		public void KundendatenMitUnbekanntemKundenOderUnbekannterPreislisteWerdenAbgewiesen()
		{
			Export ex = new Export(Verzeichnis, _Firma.FirmenDaten);
			ex.KontaktBis = 999999;
			ex.ExportItems(ImportExportItemTyp.Kundendaten);
			ex.Close();
			// Paths maps each exported type to its file; the first line belongs to customer 10001.
			string Müller = File.ReadAllLines((string)ex.Paths[ImportExportItemTyp.Kundendaten])[0];
			// After the 8-character customer number comes a 4-character price list number, here 1.
			Assert.Equal("   10001   1", Müller.Substring(0, 12));

			Import im = new Import(Verzeichnis, _Firma.FirmenDaten);
			im.KontaktBis = 999999;
			im.ImportExportStatus = new ImportExportStatusHandler(Status);
			// Line one names unknown customer 10009, line two unknown price list 9, and line three
			// repeats the existing data unchanged.
			im.ImportItems(ImportExportItemTyp.Kundendaten, "   10009" + Müller.Substring(8) + "\r\n" + "   10001   9" + Müller.Substring(12) + "\r\n" + Müller + "\r\n").Join();
			im.Close();

			// All three lines are rejected, each for a different reason.
			Assert.Equal(new object[] { false, false, false }, _Status.ToArray());
			// die Meldungen stehen im Importverzeichnis
			string Meldungen = File.ReadAllText(im.Path + "\\log.log");
			// Each reason has its own message in the log.
			Assert.Contains("Ungültiger Kunde", Meldungen);
			Assert.Contains("Ungültige Preisliste", Meldungen);
			Assert.Contains("Kundenzusatzdaten existieren bereits", Meldungen);
			// The number of customer data rows stays at the two that were there before.
			Assert.Equal(2, Zahl(_Firma, "SELECT COUNT(*) FROM $KUNDENZUSATZDATEN$"));
		}

		// Eine Artikelnummer aus Buchstaben weist die Zeile ab; der Import geht mit der nächsten Zeile weiter
		[Fact]
		public void ArtikelMitBuchstabenAlsArtikelnummerWirdAbgewiesen()
		{
			Export ex = new Export(Verzeichnis, _Firma.FirmenDaten);
			ex.ArtikelBis = 999999;
			ex.ExportItems(ImportExportItemTyp.Artikel);
			ex.Close();
			// The first exported article line is 815; its number fills the first 20 characters,
			// followed by the match code.
			string Mutter = File.ReadAllLines((string)ex.Paths[ImportExportItemTyp.Artikel])[0];
			// The article number is stored with leading zeros to 20 digits.
			Assert.Equal("00000000000000000815MUTTER", Mutter.Substring(0, 26));

			Import im = new Import(Verzeichnis, _Firma.FirmenDaten);
			im.ArtikelBis = 999999;
			im.ImportExportStatus = new ImportExportStatusHandler(Status);
			// Both lines keep the rest of the 815 line; only the first 20 characters hold the
			// article number.
			im.ImportItems(ImportExportItemTyp.Artikel, "ABC".PadRight(20) + Mutter.Substring(20) + "\r\n" + "00000000000000000816" + Mutter.Substring(20) + "\r\n").Join();
			im.Close();

			// The letters are rejected, and the line after them is still imported.
			Assert.Equal(new object[] { false, true }, _Status.ToArray());
			Assert.Equal(1, Zahl(_Firma, "SELECT COUNT(*) FROM $ARTIKEL$ WHERE Artikelnummer = '00000000000000000816' AND MatchCode = 'MUTTER'"));
			// ein zweiter Import hängt seine Meldungen an die des ersten an
			im = new Import(Verzeichnis, _Firma.FirmenDaten);
			// No status handler is set for the second run, so _Status keeps only the flags of the
			// first.
			im.ArtikelBis = 999999;
			im.ImportItems(ImportExportItemTyp.Artikel, "ABC".PadRight(20) + Mutter.Substring(20) + "\r\n").Join();
			im.Close();
			// Splitting on the message gives one piece more than it occurs, so minus one counts it
			// twice: once for each run.
			Assert.Equal(2, File.ReadAllText(im.Path + "\\log.log").Split(new string[] { "Ungültige Artikelnummer" }, StringSplitOptions.None).Length - 1);
		}
		#endregion
	}
}
