/*
 * Runs three administration screens on a company with order data, a second price list 'Export'
 * (number 2), and 'Standard' prices of 10 for the screw and 0 for the nut. Each test operates a
 * screen through the statically imported Bedienung helpers and then queries the database directly
 * through Wert to see the effect. Dispose closes the window, deletes the article list file and
 * closes the connection.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using DAL.Artikel;
using DAL.Auftrag;
using DAL.Verwaltung.Forms;
using GalleLin.Tests.Auftragsbearbeitung;
using Xunit;
using static GalleLin.Tests.Bedienung;

namespace GalleLin.Tests.Verwaltung
{
	/// <summary>
	/// Die Aufgaben der Verwaltung (002), wie das Hauptfenster von GalleLin ihre Bildschirme zeigt:
	/// Datenbank überprüfen, Preislistenänderung und Excel einlesen.
	/// </summary>
	public class VerwaltungTests : IDisposable
	{
		/// <summary>
		/// Each test instance creates its own database, so the price and order rows inserted here
		/// start from the schema state.
		/// </summary>
		private readonly TestFirma _Firma = new TestFirma("gallelin_test_verwaltung");
		private Form _Fenster = null;

		// Die Artikelliste, die "Excel einlesen" liest: unter Mono eine Datei dieses Namens im Arbeitsordner
		private const string Artikelliste = @"c:\GALLELIN Daten\Artikelliste.csv";

		// Eine zweite Preisliste neben 'Standard' (Nummer 1)
		private const string Export = "00000000-0000-0000-00cc-000000000001";

		public VerwaltungTests()
		{
			Auftragsdaten.Anlegen(_Firma);
			// The 'Export' price list is inserted with a fixed ID so the assertions can select its
			// rows.
			_Firma.Ausführen("INSERT INTO $KONSTANTEN$ (ID, Kennung, Nummer, Bezeichnung, Wert) VALUES ('" + Export + "', 'PREISLISTE', 2, 'Export', 'EUR')");
			// Preisliste 'Standard': Schraube 10,-, Mutter 0,-
			string Preis = "INSERT INTO $PREISLISTEN$ (ID, ArtikelID, Preisliste, GültikkeitAb, Verrechnungsmenge, VerrechnungsmengeEinheit, Verkaufspreis) VALUES (UUID(), '";
			// The price list ID used here is the one the last price assertion reads back from the
			// source list.
			_Firma.Ausführen(Preis + Auftragsdaten.Schraube + "', '00000000-0000-0000-0007-000000000003', '2020-01-01', 1, '00000000-0000-0000-00aa-000000000006', 10)");
			_Firma.Ausführen(Preis + Auftragsdaten.Mutter + "', '00000000-0000-0000-0007-000000000003', '2020-01-01', 1, '00000000-0000-0000-00aa-000000000006', 0)");
		}

		public void Dispose()
		{
			if(_Fenster != null)
				_Fenster.Dispose();
			// Deletes the file even when the test did not write it; File.Delete does not throw for
			// a missing file.
			File.Delete(Artikelliste);
			_Firma.Dispose();
		}

		private object Wert(string Sql)
		{
			// Table placeholders are replaced as in TestFirma.Ausführen; the result is the first
			// column of the first row, an empty result fails the assertion, and the reader is
			// closed in every case.
			System.Data.IDataReader r = _Firma.Server.ExecuteSQLReaderQuery(_Firma.FirmenDaten.Tabellennamen.ReplaceTablenames(Sql));
			try
			{
				Assert.True(r.Read());
				return r.GetValue(0);
			}
			finally
			{
				r.Close();
			}
		}

		[Fact]
		public void DatenbankÜberprüfen()
		{
			// Projekt SELSATRO: die Prüfung setzt die Liefermengen auf die Bestellmengen
			_Firma.Ausführen("UPDATE $KONSTANTEN$ SET Wert = 'SELSATRO' WHERE Kennung = 'PRJSCHALTER' AND Nummer = 99");
			Auftragsdaten.MitZweiPositionen(new AuftragKopfzeile(_Firma.FirmenDaten, false), _Firma.FirmenDaten, Auftragsdaten.Müller);
			// Every position's delivery quantity is set to 0, so it differs from the order
			// quantity before the check runs.
			_Firma.Ausführen("UPDATE $AUFTRAGSPOSITIONEN$ SET Liefermenge = 0");

			CheckDatabaseControl cd = new CheckDatabaseControl(_Firma.FirmenDaten);
			_Fenster = Zeigen(cd);
			ArrayList Dialoge = KlickenMitDialogen(cd, "btnCheckDatabase");

			// The check reports with one message box; afterwards no position has a delivery
			// quantity different from its order quantity, and both positions still exist.
			Assert.Equal("MessageBoxForm: Datenbankprüfung", Assert.Single(Dialoge));
			Assert.Equal(0L, Convert.ToInt64(Wert("SELECT COUNT(*) FROM $AUFTRAGSPOSITIONEN$ WHERE Liefermenge <> Bestellmenge")));
			Assert.Equal(2L, Convert.ToInt64(Wert("SELECT COUNT(*) FROM $AUFTRAGSPOSITIONEN$")));
		}

		// Die Preisliste 'Standard' zum Kurs 1 : 2 in die Preisliste 'Export' umrechnen, alle Artikel
		private PreisListenAenderung Preislistenänderung(string KursAlt, out ArrayList Dialoge)
		{
			// Chooses 'Export' as the target, turns off the conversion of zero prices, and
			// confirms the F8 run by answering Yes.
			PreisListenAenderung pa = new PreisListenAenderung(_Firma.FirmenDaten);
			_Fenster = Zeigen(pa);
			Wählen(pa, "ComboBoxPreislisteAuf", "Export");
			((Teslab.YesNoControl.YesNoControl)Feld(pa, "YesNoControlVKPreis0Umrechnen")).Value = false;
			Eingeben(pa, "TextBoxKursAlt", KursAlt);
			Eingeben(pa, "TextBoxKursNeu", "2");
			Dialoge = MenüMitDialogen(pa, Shortcut.F8, DialogResult.Yes);
			return pa;
		}

		[Fact]
		public void PreislisteÄndern()
		{
			ArrayList Dialoge;
			PreisListenAenderung pa = Preislistenänderung("1", out Dialoge);

			Assert.Equal("MessageBoxForm: Preislistenänderung", Assert.Single(Dialoge));
			// Two price rows were processed: the screw becomes 10 × 1 / 2 = 5 and the nut stays at
			// 0.
			Assert.Equal("2", Feld(pa, "LabelSaetze").Text);
			Assert.Equal(5.0, Convert.ToDouble(Wert("SELECT Verkaufspreis FROM $PREISLISTEN$ WHERE Preisliste = '" + Export + "' AND ArtikelID = '" + Auftragsdaten.Schraube + "'")));
			Assert.Equal(0.0, Convert.ToDouble(Wert("SELECT Verkaufspreis FROM $PREISLISTEN$ WHERE Preisliste = '" + Export + "' AND ArtikelID = '" + Auftragsdaten.Mutter + "'")));
			// The source list 'Standard' keeps its price of 10.
			Assert.Equal(10.0, Convert.ToDouble(Wert("SELECT Verkaufspreis FROM $PREISLISTEN$ WHERE Preisliste = '00000000-0000-0000-0007-000000000003' AND ArtikelID = '" + Auftragsdaten.Schraube + "'")));
		}

		[Fact]
		public void PreislisteOhneKursAltWirdNichtGeändert()
		{
			ArrayList Dialoge;
			// With an old rate of 0, only the message box appears and no row is written to
			// 'Export'.
			Preislistenänderung("0", out Dialoge);

			// nur die Meldung "Kurs alt muss > 0 sein!", keine Frage und kein Lauf
			Assert.Equal("MessageBoxForm: Preislistenänderung", Assert.Single(Dialoge));
			Assert.Equal(0L, Convert.ToInt64(Wert("SELECT COUNT(*) FROM $PREISLISTEN$ WHERE Preisliste = '" + Export + "'")));
		}

		[Fact]
		public void ExcelEinlesen()
		{
			// Gives the screw the article code that the file line refers to.
			_Firma.Ausführen("UPDATE $ARTIKEL$ SET Artikelcode = 'Num4711' WHERE ID = '" + Auftragsdaten.Schraube + "'");
			// eine Zeile ohne ';', eine ohne Artikelcode 'Num...', eine für die Schraube: Einstandspreis 6,
			// Verkaufspreis 12, Preis der Preisliste 1: 11, Staffeln ab 10: 9, ab 100: 8
			File.WriteAllLines(Artikelliste, new string[] {
				"Artikelliste",
				"a;b;c;d;ohne Code;1;2;3;4",
				"a;b;c;d;Num4711;6;0;0;12;0;11;10;9;100;8"
			});

			ValdarelExcelVerarbeitung ev = new ValdarelExcelVerarbeitung(_Firma.FirmenDaten);
			_Fenster = Zeigen(ev);
			ArrayList Dialoge = MenüMitDialogen(ev, Shortcut.F8);

			// The run ends with one message box; one article and one set of tiered prices are
			// updated.
			Assert.Equal("MessageBoxForm: Excel Verarbeitung", Assert.Single(Dialoge));
			Assert.Equal("2", Feld(ev, "LabelSaetze").Text);
			Assert.Equal("1", Feld(ev, "LabelAnzArtikel").Text);
			Assert.Equal("1", Feld(ev, "LabelArtikelTotal").Text);
			Assert.Equal("1", Feld(ev, "labelStaffelPreisTotal").Text);
			Artikel a = Auftragsdaten.Artikel(_Firma.FirmenDaten, "4711");
			ArtikelItem ai = a;
			// The screw takes its prices from the file line: purchase price 6, sale price 12, and
			// 11 in the first price list.
			Assert.Equal(12.0, ai.Verkaufspreis);
			Assert.Equal(6.0, ai.Einstandspreis);
			Assert.Equal(11.0, a.Preisliste(_Firma.FirmenDaten.Konstanten.Preisliste[0], false).Verkaufspreis);
			Assert.Equal(10.0, a.Artikelstaffelpreise.Ab_Menge1);
			Assert.Equal(9.0, a.Artikelstaffelpreise.Preis1);
			Assert.Equal(100.0, a.Artikelstaffelpreise.Ab_Menge2);
			Assert.Equal(8.0, a.Artikelstaffelpreise.Preis2);
		}

		[Fact]
		public void ExcelEinlesenOhneDatei()
		{
			ValdarelExcelVerarbeitung ev = new ValdarelExcelVerarbeitung(_Firma.FirmenDaten);
			_Fenster = Zeigen(ev);
			ArrayList Dialoge = MenüMitDialogen(ev, Shortcut.F8);

			// Without the file, only the file error message appears and the record counter stays
			// at 0.
			Assert.Equal("MessageBoxForm: Dateifehler", Assert.Single(Dialoge));
			Assert.Equal("0", Feld(ev, "LabelSaetze").Text);
		}
	}
}
