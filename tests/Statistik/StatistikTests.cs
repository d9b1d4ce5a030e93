/*
 * Tests the statistics screens, their previews and exports, and the export data source, each
 * against its own test company. The constructor builds the shared data: German culture, the base
 * orders, fixed constant IDs, customer and article extras, and one invoice dated today each for
 * Müller and Maier. Each test that shows a screen stores the form in _Fenster. It then checks
 * either the preview text or the CSV written to _Datei. xUnit creates a new instance per test, so
 * this data is rebuilt every time, and Dispose removes the window, the file and the company.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DAL.Artikel;
using DAL.Auftrag;
using DAL.Firmendaten;
using DAL.Lagerbuchhaltung;
using DAL.Statistik.Forms;
using DAL.Statistik.Reports;
using GalleLin.Tests.Auftragsbearbeitung;
using GalleLin.Tests.Berichte;
using Reports;
using Xunit;

namespace GalleLin.Tests.Statistik
{
	/// <summary>
	/// Die Statistik-Bildschirme (010_DALStatistikForms), wie das Hauptfenster von GalleLin sie zeigt, über den
	/// Rechnungen der Musterfirma von heute: je ein Auftrag für Müller und Maier (Positionen 4711 3 Stück à 10,-
	/// und der Textbaustein 'Montage vor Ort' 2 à 50,-); Müller und Maier sind Kunden der Branche, Kundengruppe und
	/// des Verkaufsgebiets 1, die Währung hat die Nummer 978, die Schraube 4711 hat eine EAN und die Verpackung 'Kiste' zu 0,5 'Liter'.
	/// </summary>
	public class StatistikTests : IDisposable
	{
		/// <summary>
		/// The field initializer runs before the constructor body, so the company already exists
		/// when the constructor reads FirmenDaten.
		/// </summary>
		private readonly TestFirma _Firma = new TestFirma("gallelin_test_statistik");
		private readonly FirmenDaten _fd;
		/// <summary>
		/// Stays null in tests that never show a screen, which is why Dispose checks it.
		/// </summary>
		private Form _Fenster = null;
		/// <summary>
		/// A fixed path in the temp folder. It is deleted both at setup and in Dispose, so a file
		/// left by an earlier run cannot satisfy a File.Exists check.
		/// </summary>
		private readonly string _Datei = Path.Combine(Path.GetTempPath(), "gallelin_statistik.csv");

		public StatistikTests()
		{
			// Expected texts such as "130,00" and "1,5" use a decimal comma, so the German culture
			// is set before anything is formatted.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			_fd = _Firma.FirmenDaten;
			// The UPDATEs below only change rows that already exist, so the base data must be
			// created first.
			Auftragsdaten.Anlegen(_Firma);
			string Konstante = "INSERT INTO $KONSTANTEN$ (ID, Kennung, Nummer, Bezeichnung, Wert) VALUES ";
			// Fixed IDs are set so the customer extra data below can refer to them.
			_Firma.Ausführen("UPDATE $KONSTANTEN$ SET ID = '00000000-0000-0000-00cc-000000000001', Bezeichnung = 'Gastronomie' WHERE Kennung = 'BRANCHE'");
			_Firma.Ausführen("UPDATE $KONSTANTEN$ SET ID = '00000000-0000-0000-00cc-000000000002', Bezeichnung = 'Wirte' WHERE Kennung = 'KUNDENGRUPPE'");
			_Firma.Ausführen("UPDATE $KONSTANTEN$ SET ID = '00000000-0000-0000-00cc-000000000003', Bezeichnung = 'Süd' WHERE Kennung = 'VERKAUFSGEBIET'");
			_Firma.Ausführen("UPDATE $KONSTANTEN$ SET Nummer = 978 WHERE Kennung = 'WAEHRUNG'");
			// Liter and Kiste get fixed IDs so the screw can use them as packaging unit and
			// billing unit.
			_Firma.Ausführen(Konstante + "('00000000-0000-0000-00cc-000000000004', 'MENGENEINHEIT', 2, 'Liter', 'l')");
			_Firma.Ausführen(Konstante + "('00000000-0000-0000-00cc-000000000005', 'MENGENEINHEIT', 3, 'Kiste', 'Ki')");
			_Firma.Ausführen("UPDATE $KUNDENZUSATZDATEN$ SET Branche = '00000000-0000-0000-00cc-000000000001', Kundengruppe = '00000000-0000-0000-00cc-000000000002', Verkaufsgebiet = '00000000-0000-0000-00cc-000000000003'");
			// With a packaging quantity of 0.5, three screws become 1,5 Liter in the export row.
			_Firma.Ausführen("UPDATE $ARTIKEL$ SET Verpackungsmenge = 0.5, VerpackungsmengeEinheit = '00000000-0000-0000-00cc-000000000004', VerrechnungsmengeEinheit = '00000000-0000-0000-00cc-000000000005' WHERE ID = '" + Auftragsdaten.Schraube + "'");
			_Firma.Ausführen("INSERT INTO $ARTIKELZUSATZDATEN$ (ID, ArtikelID, EAN_Nummer) VALUES (UUID(), '" + Auftragsdaten.Schraube + "', '9001234567890')");
			// Both invoices are dated today, which the date ranges and month/year columns in the
			// tests depend on.
			Rechnung(Auftragsdaten.Müller);
			Rechnung(Auftragsdaten.Maier);
			File.Delete(_Datei);
		}

		public void Dispose()
		{
			if(_Fenster != null)
				_Fenster.Dispose();
			File.Delete(_Datei);
			_Firma.Dispose();
		}

		/// <summary>
		/// Each call creates a new two-position order for the customer and invoices it at once, so
		/// calling it twice gives that customer two invoices.
		/// </summary>
		private void Rechnung(int Kundennummer)
		{
			((AuftragKopfzeile)Auftragsdaten.MitZweiPositionen(new AuftragKopfzeile(_fd, false), _fd, Kundennummer)).EinzelRechnungErstellen(DateTime.Today);
		}

		// Die Statistiken nehmen ohne "inkl. aktuelle Auftragsdatei" nur archivierte Aufträge: ja wählen
		private static void MitAktuellenAufträgen(Control Bildschirm)
		{
			((Teslab.YesNoControl.YesNoControl)Bedienung.Feld(Bildschirm, "JaNeinAktuelleAuftraege")).Value = true;
		}

		// Die Zeilen der geschriebenen CSV-Datei
		private string[] Zeilen()
		{
			// Checking existence first gives a plain assertion failure instead of an exception
			// from ReadAllLines.
			Assert.True(File.Exists(_Datei));
			return File.ReadAllLines(_Datei);
		}

		[Fact]
		public void KundenstatistikInDerVorschau()
		{
			Kundenstatistik ks = new Kundenstatistik(_fd);
			// Keeping the form in _Fenster lets Dispose release it even when an assertion fails.
			_Fenster = Bedienung.Zeigen(ks);
			MitAktuellenAufträgen(ks);
			// je Kunde 130,- (30,- Schrauben und 100,- Montage), zusammen 260,-
			Berichtsdruck.Prüfen(Bedienung.Vorschau(Bedienung.MenüMitDialogen(ks, Shortcut.F9)), 1, "Hans Müller", "Eva Maier", "130,00", "260,00");
		}

		[Fact]
		public void ArtikelstatistikInDerVorschau()
		{
			Artikelstatistik ast = new Artikelstatistik(_fd);
			_Fenster = Bedienung.Zeigen(ast);
			// Without this the F9 preview would contain none of today's invoices.
			MitAktuellenAufträgen(ast);
			// nach Artikelnummer: 6 Schrauben zu 60,-
			Berichtsdruck.Prüfen(Bedienung.Vorschau(Bedienung.MenüMitDialogen(ast, Shortcut.F9)), 1, "4711", "Schraube M6", "6,00", "60,00");
		}

		[Fact]
		public void ArtikelstatistikExportieren()
		{
			CocaColaStatistik cc = new CocaColaStatistik(_fd);
			_Fenster = Bedienung.Zeigen(cc);
			MitAktuellenAufträgen(cc);
			// F6 starts the export, and _Datei is handed over as the target file.
			Bedienung.MenüMitDialogen(cc, Shortcut.F6, _Datei);

			string[] z = Zeilen();
			// One header line plus one line per customer.
			Assert.Equal(3, z.Length);
			Assert.StartsWith("Outletnummer;Outletname;PLZ;Ort;Adresse;Channel;Artikel Nummer;", z[0]);
			// Month and year are int values, so they are written without leading zeros.
			string MonatJahr = ";" + DateTime.Today.Month + ";" + DateTime.Today.Year;
			// Gastronomie comes from the branch constant; 3 pieces times 0,5 give 1,5; the EAN and
			// units come from the constructor.
			Assert.Equal("10001;Hans Müller;80331;München;Hauptstr. 1;Gastronomie;4711;Schraube M6;9001234567890;3;1,5;Liter;Kiste" + MonatJahr, z[1]);
			Assert.StartsWith("10002;Eva Maier;80333;", z[2]);
		}

		[Fact]
		public void LagerlisteInDerVorschau()
		{
			// 100 Schrauben gehen zu
			Lagerbewegung lb = new Lagerbewegung(_fd);
			lb.New();
			LagerbewegungItem lbi = lb;
			lbi.Satzart = _fd.Programmsteuerkonstanten.Warenzugang;
			lb.Artikel = Auftragsdaten.Artikel(_fd, "4711");
			lbi.Menge = 100;
			lbi.Einkaufspreis = 4;
			// The stock receipt must be saved before the list is built, or the 100 would not show.
			lb.Update();

			LagerlisteControl ll = new LagerlisteControl(_fd);
			_Fenster = Bedienung.Zeigen(ll);
			Berichtsdruck.Prüfen(Bedienung.Vorschau(Bedienung.MenüMitDialogen(ll, Shortcut.F9)), 1, "Schraube M6", "Mutter M6", "100,00");
		}

		[Fact]
		public void CSVExportDerAuftragspositionen()
		{
			CSVExportControl ce = new CSVExportControl(_fd);
			_Fenster = Bedienung.Zeigen(ce);
			// nur Müllers Auftrag
			Bedienung.Feld(ce, "TextBoxKontaktNummerBis").Text = Auftragsdaten.Müller.ToString();
			Bedienung.KlickenMitDialogen(ce, "btnExport", _Datei);

			string[] z = Zeilen();
			Assert.Equal(DAL.Statistik.Statistik.Kopf(), z[0]);
			Assert.Equal(3, z.Length);
			Assert.Contains(";4711;J;3;", z[1]);
			Assert.Contains(";Schraube M6;", z[1]);
			Assert.Contains(";Montage vor Ort;", z[2]);
			// The WKZ column is found by its header position, so the check does not depend on
			// column order; 978 is the currency number set in the constructor.
			Assert.Equal("978", z[1].Split(';')[Array.IndexOf(z[0].Split(';'), "WKZ")]);
			foreach(string Zeile in z)
				Assert.DoesNotContain("10002", Zeile);
		}

		[Fact]
		public void ExportOhneRechnungenMeldetKeineDaten()
		{
			// ohne die aktuellen Aufträge gibt es keine Rechnung: Meldung statt Dateiauswahl
			CocaColaStatistik cc = new CocaColaStatistik(_fd);
			_Fenster = Bedienung.Zeigen(cc);
			// Exactly one dialog may appear, and it must be the export message box; afterwards no
			// file may exist.
			Assert.StartsWith("MessageBoxForm: Export", (string)Assert.Single(Bedienung.MenüMitDialogen(cc, Shortcut.F6, _Datei)));
			Assert.False(File.Exists(_Datei));
		}

		[Fact]
		public void ExportZähltJeKundeUndArtikelGutschriftenNegativ()
		{
			// Müller hat zwei Rechnungen über 3 Schrauben, Maiers Rechnung wird zur Gutschrift (Auftragsart über 10)
			Rechnung(Auftragsdaten.Müller);
			_Firma.Ausführen("INSERT INTO $KONSTANTEN$ (ID, Kennung, Nummer, Bezeichnung, Wert) VALUES ('00000000-0000-0000-00cc-000000000011', 'AUFTRAGSART', 11, 'Gutschrift', '')");
			// This changes only the Maier order that already exists. The order created in the next
			// call keeps its own type, so Maier has +3 and -3.
			_Firma.Ausführen("UPDATE $AUFTRÄGE$ SET Auftragsart = '00000000-0000-0000-00cc-000000000011' WHERE KundenID = '" + Auftragsdaten.MaierID + "'");
			Rechnung(Auftragsdaten.Maier);

			// The restrictions are filled directly, without a screen. The wide ranges let every
			// customer and article through, and the upper bounds of 1 match the constants numbered
			// 1.
			CocaColaStatistikRestrictions r = new CocaColaStatistikRestrictions();
			r.ArtikelVon = ArtikelnummerConverter.ToDBValue("0");
			r.ArtikelBis = ArtikelnummerConverter.ToDBValue("999999999");
			r.KundeBis = 999999;
			r.VertreterBis = 999999;
			r.BrancheBis = 1;
			r.KundengruppeBis = 1;
			r.VerkaufsgebietBis = 1;
			r.WarengruppeBis = 1;
			r.PLZVon = " ";
			r.PLZBis = "zzzz";
			r.DatumVon = DateTime.Today;
			// Today up to tomorrow covers all invoices created during this test.
			r.DatumBis = DateTime.Today.AddDays(1);
			r.Sortierkriterium = "Kunde";
			r.InklAktuelleAuftraege = true;
			r.WarenEmpfaenger = true;
			ArrayList Daten = new CocaCola(_fd, r).Data;

			// Müller: eine Zeile mit 6 Schrauben; Maier: 3 - 3 = 0, die Zeile fällt weg
			CocaColaStatistikData Müller = (CocaColaStatistikData)Assert.Single(Daten);
			Assert.Equal(Auftragsdaten.Müller, Müller.Kundennummer);
			// Müller's two invoices with 3 screws each add up to 6.
			Assert.Equal(6, Müller.laufenderMonatMenge);
		}

		[Fact]
		public void EinschränkungenAusDerMaske()
		{
			Artikelstatistik ast = new Artikelstatistik(_fd);
			_Fenster = Bedienung.Zeigen(ast);
			// leere Kundennummern gelten als alle; in der Artikelnummernliste zählen nur Nummern über 0
			Bedienung.Feld(ast, "TextBoxKundennummerVon").Text = "";
			Bedienung.Feld(ast, "TextBoxKundennummerBis").Text = "";
			Bedienung.Feld(ast, "TextBoxArtikelnummerListe").Text = "4711, 0 abc,815";
			// The restrictions are read from the text boxes set above.
			ArtikelReportRestrictions r = ast.PrepareRestrictions();

			// Empty customer fields become the range 0 to 999999.
			Assert.Equal(0, r.KundeVon);
			Assert.Equal(999999, r.KundeBis);
			// "0" and "abc" are dropped, and the remaining numbers are joined with ", ".
			Assert.Equal("4711, 815", r.Artikelnummerliste);
			// The DB form quotes each converted number and joins them with commas.
			Assert.Equal("'" + ArtikelnummerConverter.ToDBValue("4711") + "','" + ArtikelnummerConverter.ToDBValue("815") + "'", r.ArtikelnummerlisteDB);
			// Preparing also writes the cleaned list back into the text box.
			Assert.Equal("4711, 815", Bedienung.Feld(ast, "TextBoxArtikelnummerListe").Text);
			// der Zeitraum umfasst die ganzen Tage
			Assert.Equal(TimeSpan.Zero, r.DatumVon.TimeOfDay);
			Assert.Equal(new TimeSpan(23, 59, 59), r.DatumBis.TimeOfDay);
		}
	}
}
