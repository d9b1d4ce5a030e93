/*
 * Drives the inventory screens through Bedienung as a user would and checks what they write to
 * $INVENTUR$ and $LAGERMENGEN$. The constructor switches the thread to German culture, fills the
 * fixture via Auftragsdaten.Anlegen and adds the stock and dowel described above; Dispose restores
 * the saved culture. Most tests first store today's stock with BestandAbspeichern, open a screen
 * with Zeigen, press a menu key, then compare the dialogs Bedienung caught and the stored
 * quantities.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DAL.Inventur.DBAL;
using DAL.Inventur.Forms;
using DAL.Stammdaten;
using GalleLin.Tests.Auftragsbearbeitung;
using Xunit;

namespace GalleLin.Tests.Inventur
{
	/// <summary>
	/// Die Aufgaben der Inventur (009), wie das Hauptfenster von GalleLin ihre Bildschirme zeigt, bedient wie
	/// ein Benutzer. Lagerbestand der Musterfirma: 4711 (Einstandspreis 4,-) 50 Stück, 815 (1,-) -5 Stück,
	/// der Dübel 999 (Warengruppe 2, 0,20) nie bewegt; alle an Lager 1. Das Programm läuft mit deutschen
	/// Ländereinstellungen (Datumstexte in den Befehlen der Inventurerfassung).
	/// </summary>
	public class InventurTests : IDisposable
	{
		private readonly TestFirma _Firma = new TestFirma("gallelin_test_inventur");
		/// <summary>
		/// The field initializer runs before the constructor body switches to de-DE, so this holds
		/// the culture Dispose restores.
		/// </summary>
		private readonly CultureInfo _Kultur = Thread.CurrentThread.CurrentCulture;
		private Form _Fenster = null;

		public InventurTests()
		{
			// Set before any data is written, since the inventory commands build German date texts
			// and the file test below uses decimal commas.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			Auftragsdaten.Anlegen(_Firma);
			// Warengruppe 2 exists only for the dowel, so the devaluation test hits exactly one
			// article.
			_Firma.Ausführen("INSERT INTO $KONSTANTEN$ (ID, Kennung, Nummer, Bezeichnung, Wert) VALUES ('00000000-0000-0000-00cc-000000000001', 'WARENGRP', 2, 'Dübel', '')");
			// The dowel gets no $LAGERMENGEN$ row, which makes it the never-moved article.
			_Firma.Ausführen("INSERT INTO $ARTIKEL$ (ID, Artikelnummer, MatchCode, Bezeichnung, Warengruppe, Lager, Lagerplatz, Einstandspreis) VALUES ('22222222-0000-0000-0000-000000000003', '" + DAL.Artikel.ArtikelnummerConverter.ToDBValue("999") + "', 'DUEBEL', 'Dübel 8mm', '00000000-0000-0000-00cc-000000000001', '00000000-0000-0000-0005-000000000001', 'B1', 0.2)");
			_Firma.Ausführen("UPDATE $ARTIKEL$ SET Einstandspreis = 4, Lagerplatz = 'A1' WHERE ID = '" + Auftragsdaten.Schraube + "'");
			_Firma.Ausführen("UPDATE $ARTIKEL$ SET Einstandspreis = 1, Lagerplatz = 'A2' WHERE ID = '" + Auftragsdaten.Mutter + "'");
			// Empty ProduktionsID, matching the filter in Inventurbestand.
			_Firma.Ausführen("INSERT INTO $LAGERMENGEN$ (ID, ArtikelID, LagerID, ProduktionsID, Bestand) VALUES (UUID(), '" + Auftragsdaten.Schraube + "', '00000000-0000-0000-0005-000000000001', '', 50)");
			_Firma.Ausführen("INSERT INTO $LAGERMENGEN$ (ID, ArtikelID, LagerID, ProduktionsID, Bestand) VALUES (UUID(), '" + Auftragsdaten.Mutter + "', '00000000-0000-0000-0005-000000000001', '', -5)");
		}

		public void Dispose()
		{
			if(_Fenster != null)
				_Fenster.Dispose();
			_Firma.Dispose();
			Thread.CurrentThread.CurrentCulture = _Kultur;
		}

		#region Hilfen
		private FirmenStammdaten Firma
		{
			get { return (FirmenStammdaten)_Firma.FirmenDaten; }
		}

		private void Zeigen(Control Bildschirm)
		{
			// Disposes a window from an earlier Zeigen in the same test before showing the next.
			if(_Fenster != null)
				_Fenster.Dispose();
			_Fenster = Bedienung.Zeigen(Bildschirm);
		}

		// Der Artikelbestand aller Artikel zum Inventurstichtag heute, abgespeichert wie die Maske es tut
		private void BestandAbspeichern()
		{
			// Save must return 0; the wide article number, text and number ranges take in all
			// three fixture articles.
			Assert.Equal(0, new ArtikelbestandCommand(Firma.Database.ServerConnection, Firma.Tabellennamen)
				.Save("0", "99999999999999999999", DateTime.Today, 0, 99, "", "zzzzzz", 0, 99, false));
		}

		private object Wert(string Sql)
		{
			// Runs on the company's open connection after ReplaceTablenames resolves the $NAME$
			// placeholders.
			IDbCommand cmd = Firma.Database.ServerConnection.CreateCommand();
			cmd.CommandText = Firma.Tabellennamen.ReplaceTablenames(Sql);
			return cmd.ExecuteScalar();
		}

		private double Inventurbestand(string Artikelnummer)
		{
			// Reads the row with empty production ID; the article number is converted to its
			// stored form first.
			return Convert.ToDouble(Wert("SELECT Inventurbestand FROM $INVENTUR$ WHERE ProduktionsID = '' AND Artikelnummer = '" + DAL.Artikel.ArtikelnummerConverter.ToDBValue(Artikelnummer) + "'"));
		}

		private int Anzahl(string Tabelle)
		{
			return Convert.ToInt32(Wert("SELECT COUNT(*) FROM " + Tabelle));
		}

		private static string Text(Control Bildschirm, string Name)
		{
			return Bedienung.Feld(Bildschirm, Name).Text;
		}
		#endregion

		#region Artikelbestand abspeichern
		[Fact]
		public void ArtikelbestandAbspeichern()
		{
			ArtikelbestandControl ab = new ArtikelbestandControl(_Firma.FirmenDaten);
			Zeigen(ab);
			((Teslab.YesNoControl.YesNoControl)Bedienung.Feld(ab, "YesNoControlSofortdruck")).Value = false;
			// With Sofortdruck off, F6 is expected to show exactly one dialog.
			Assert.Equal("MessageBoxForm: Artikelbestand abspeichern", (string)Assert.Single(Bedienung.MenüMitDialogen(ab, Shortcut.F6)));

			// Three rows: the dowel counts too, with stock 0.
			Assert.Equal(3, Anzahl("$INVENTUR$"));
			Assert.Equal(50.0, Inventurbestand("4711"));
			Assert.Equal(-5.0, Inventurbestand("815"));
			Assert.Equal(0.0, Inventurbestand("999"));
			// The inventory price comes from Einstandspreis, 4 for 4711.
			Assert.Equal(4.0, Convert.ToDouble(Wert("SELECT InventurPreis FROM $INVENTUR$ WHERE ArtikelID = '" + Auftragsdaten.Schraube + "'")));
			Assert.Equal(DateTime.Today, Convert.ToDateTime(Wert("SELECT DISTINCT Stichtag FROM $INVENTUR$")));
		}

		// Nur bewegte Artikel: der nie bewegte Dübel bleibt draußen; ein zweites Abspeichern in denselben
		// Grenzen lehnt die Maske ab, solange es dort Inventursätze gibt
		[Fact]
		public void NurBewegteUndKeinZweitesMal()
		{
			ArtikelbestandControl ab = new ArtikelbestandControl(_Firma.FirmenDaten);
			Zeigen(ab);
			((Teslab.YesNoControl.YesNoControl)Bedienung.Feld(ab, "YesNoControlSofortdruck")).Value = false;
			((Teslab.AuswahlControl.AuswahlControl)Bedienung.Feld(ab, "AuswahlNurBewegteArtikel")).Value = false;
			// With AuswahlNurBewegteArtikel set to false only 4711 and 815 are stored.
			Bedienung.MenüMitDialogen(ab, Shortcut.F6);
			Assert.Equal(2, Anzahl("$INVENTUR$"));

			// The second F6 with the same settings is refused while rows exist, and the count
			// stays 2.
			Assert.Equal("MessageBoxForm: Fehler beim Beschreiben der Inventurdatei.", (string)Assert.Single(Bedienung.MenüMitDialogen(ab, Shortcut.F6)));
			Assert.Equal(2, Anzahl("$INVENTUR$"));
		}
		#endregion

		#region Inventurmengen erfassen
		[Fact]
		public void InventurmengeErfassen()
		{
			BestandAbspeichern();
			InventurControl ic = new InventurControl(_Firma.FirmenDaten);
			Zeigen(ic);
			InventurItemListView Liste = (InventurItemListView)Bedienung.Feld(ic, "InventurItemListView");
			// One list entry per stored row.
			Assert.Equal(3, Liste.InventurViewList.Count);
			// Sortierung Warengruppe, Artikelnummer: 815, 4711, 999
			Liste.SelectedItem = 1;
			// Index 1 is 4711 in the order 815, 4711, 999; DoEvents lets the selection fill the
			// detail fields.
			Application.DoEvents();
			Assert.Equal("4711", Text(ic, "TextBoxArtikelnummer"));
			Bedienung.Eingeben(ic, "TextBoxMenge", "48");
			// F6 saves the entered quantity.
			Bedienung.Menü(ic, Shortcut.F6);

			Assert.Equal(48.0, Inventurbestand("4711"));
			// Only Inventurbestand changes; Bestand keeps the stored stock of 50.
			Assert.Equal(50.0, Convert.ToDouble(Wert("SELECT Bestand FROM $INVENTUR$ WHERE ArtikelID = '" + Auftragsdaten.Schraube + "'")));
		}

		// Datei verarbeiten: die Mengen der Datei (Konstante PC-Kasse 2) werden die Inventurmengen; ein Artikel
		// ohne Inventursatz am Lager bekommt einen neuen zum gewählten Stichtag (Datum als deutscher Text im Befehl)
		[Fact]
		public void DateiVerarbeitenLegtFehlendeSätzeAn()
		{
			string Datei = Path.Combine(Path.GetTempPath(), "gallelin_inventur.txt");
			// "2,5" reads as 2.5 under de-DE.
			File.WriteAllText(Datei, "4711;47\n999;2,5\n");
			_Firma.Ausführen("INSERT INTO $KONSTANTEN$ (ID, Kennung, Nummer, Bezeichnung, Wert) VALUES (UUID(), 'PCKASSE', 2, 'Inventurdatei', '" + Datei + "')");
			// Removes all inventory rows so that only 4711 gets one, with the chosen Stichtag, and
			// 999 has none.
			_Firma.Ausführen("DELETE FROM $INVENTUR$");
			new ArtikelbestandCommand(Firma.Database.ServerConnection, Firma.Tabellennamen)
				.Save(DAL.Artikel.ArtikelnummerConverter.ToDBValue("4711"), DAL.Artikel.ArtikelnummerConverter.ToDBValue("4711"), new DateTime(2026, 12, 31), 0, 99, "", "zzzzzz", 0, 99, false);

			InventurControl ic = new InventurControl(_Firma.FirmenDaten);
			Zeigen(ic);
			// Alt+F6 processes the file named in the PCKASSE constant.
			ArrayList Dialoge = Bedienung.MenüMitDialogen(ic, Shortcut.AltF6);
			// The file and its log are deleted before the asserts, so a failing assert leaves
			// nothing behind.
			File.Delete(Datei);
			File.Delete(Datei + ".Inventur.log");

			Assert.Equal("MessageBoxForm: Datei einlesen", (string)Assert.Single(Dialoge));
			Assert.Equal(47.0, Inventurbestand("4711"));
			Assert.Equal(2.5, Inventurbestand("999"));
			// The row created for the dowel takes the Stichtag of the existing row.
			Assert.Equal(new DateTime(2026, 12, 31), Convert.ToDateTime(Wert("SELECT Stichtag FROM $INVENTUR$ WHERE ArtikelID = '22222222-0000-0000-0000-000000000003'")));
		}
		#endregion

		[Fact]
		public void MinusbeständeAufNullStellen()
		{
			BestandAbspeichern();
			NegativBestandNullControl nb = new NegativBestandNullControl(_Firma.FirmenDaten);
			Zeigen(nb);
			Assert.Equal("MessageBoxForm: Minusbestände auf NULL stellen", (string)Assert.Single(Bedienung.MenüMitDialogen(nb, Shortcut.F6)));

			// 815 goes from -5 to 0, while 4711 with positive stock stays 50.
			Assert.Equal(0.0, Inventurbestand("815"));
			Assert.Equal(50.0, Inventurbestand("4711"));
		}

		// Abwertung der Warengruppe 2 (nur der Dübel)
		[Fact]
		public void Abwertung()
		{
			BestandAbspeichern();
			InventurAbwertungControl ia = new InventurAbwertungControl(_Firma.FirmenDaten);
			Zeigen(ia);
			// The group is chosen by its name, Dübel, which is number 2.
			Bedienung.Wählen(ia, "ComboBoxVonWarengruppe", "Dübel");
			Bedienung.Eingeben(ia, "TextBoxAbwertung", "25");
			Bedienung.Eingeben(ia, "TextBoxBemerkung", "Altbestand");
			Bedienung.Menü(ia, Shortcut.F6);

			Assert.Equal("Es wurden 1 Einträge verarbeitet.", Text(ia, "LabelQueryResult"));
			// Devaluation and remark go only to the dowel; no other row gets a devaluation.
			Assert.Equal(1, Anzahl("$INVENTUR$ WHERE Abwertung = 25 AND Bemerkung = 'Altbestand' AND ArtikelID = '22222222-0000-0000-0000-000000000003'"));
			Assert.Equal(0, Anzahl("$INVENTUR$ WHERE Abwertung <> 0 AND ArtikelID <> '22222222-0000-0000-0000-000000000003'"));
		}

		// Die Sicherheitsabfrage: Nein löscht nichts, Ja die Sätze des Stichtages
		[Fact]
		public void InventurLöschen()
		{
			BestandAbspeichern();
			InventurLöschenControl il = new InventurLöschenControl(_Firma.FirmenDaten);
			Zeigen(il);
			// F7 answered with No: all three rows stay.
			Bedienung.MenüMitDialogen(il, Shortcut.F7, DialogResult.No);
			Assert.Equal(3, Anzahl("$INVENTUR$"));

			Assert.StartsWith("MessageBoxForm: Sicherheitsabfrage", (string)Assert.Single(Bedienung.MenüMitDialogen(il, Shortcut.F7, DialogResult.Yes)));
			// Yes removes the three rows of today's Stichtag.
			Assert.Equal("Es wurden 3 Einträge gelöscht.", Text(il, "LabelQueryResult"));
			Assert.Equal(0, Anzahl("$INVENTUR$"));
		}

		#region Drucke
		// Endgültige Inventurliste in der Vorschau: die gezählten Mengen werden der Lagerbestand
		[Fact]
		public void EndgültigeInventurliste()
		{
			BestandAbspeichern();
			// Counted quantity 48 against a stored stock of 50.
			_Firma.Ausführen("UPDATE $INVENTUR$ SET Inventurbestand = 48 WHERE ArtikelID = '" + Auftragsdaten.Schraube + "'");
			InventurlisteControl il = new InventurlisteControl(_Firma.FirmenDaten);
			Zeigen(il);
			((Teslab.AuswahlControl.AuswahlControl)Bedienung.Feld(il, "AuswahlVorlaeufigEndgueltig")).Value = false;
			// With AuswahlVorlaeufigEndgueltig false the list is final; F9 opens a single preview.
			Assert.StartsWith("MLReportPreview", (string)Assert.Single(Bedienung.MenüMitDialogen(il, Shortcut.F9)));

			// The final list writes the counted 48 into $LAGERMENGEN$.
			Assert.Equal(48.0, Convert.ToDouble(Wert("SELECT Bestand FROM $LAGERMENGEN$ WHERE ArtikelID = '" + Auftragsdaten.Schraube + "'")));
			Assert.Equal(0.0, Convert.ToDouble(Wert("SELECT Bestand FROM $LAGERMENGEN$ WHERE ArtikelID = '22222222-0000-0000-0000-000000000003'")));
		}

		// Der Differenzwert: nur Sätze, deren Differenz (Menge mal Inventurpreis) mindestens so groß ist,
		// werden Lagerbestand; die vorläufige Liste ändert keinen
		[Fact]
		public void DifferenzwertUndVorläufig()
		{
			BestandAbspeichern();
			_Firma.Ausführen("UPDATE $INVENTUR$ SET Inventurbestand = 48 WHERE ArtikelID = '" + Auftragsdaten.Schraube + "'");
			_Firma.Ausführen("UPDATE $INVENTUR$ SET Inventurbestand = -4 WHERE ArtikelID = '" + Auftragsdaten.Mutter + "'");
			InventurlisteControl il = new InventurlisteControl(_Firma.FirmenDaten);
			Zeigen(il);
			// The default setting is the preliminary list, which changes no stock.
			Bedienung.MenüMitDialogen(il, Shortcut.F9);
			Assert.Equal(2, Anzahl("$LAGERMENGEN$"));
			Assert.Equal(50.0, Convert.ToDouble(Wert("SELECT Bestand FROM $LAGERMENGEN$ WHERE ArtikelID = '" + Auftragsdaten.Schraube + "'")));

			((Teslab.AuswahlControl.AuswahlControl)Bedienung.Feld(il, "AuswahlVorlaeufigEndgueltig")).Value = false;
			// Differenzwert 5 applies to the final run that follows.
			Bedienung.Feld(il, "TextBoxDifferenzwert").Text = "5";
			Bedienung.MenüMitDialogen(il, Shortcut.F9);
			// 4711: 2 Stück zu 4,- = 8,- Differenz; 815: 1 Stück zu 1,-
			Assert.Equal(48.0, Convert.ToDouble(Wert("SELECT Bestand FROM $LAGERMENGEN$ WHERE ArtikelID = '" + Auftragsdaten.Schraube + "'")));
			// 815's difference of 1 × 1 = 1 is below 5, so -5 stays, while 4711 with 8 passed.
			Assert.Equal(-5.0, Convert.ToDouble(Wert("SELECT Bestand FROM $LAGERMENGEN$ WHERE ArtikelID = '" + Auftragsdaten.Mutter + "'")));
			// Still two rows: the dowel, with no difference, gets none.
			Assert.Equal(2, Anzahl("$LAGERMENGEN$"));
		}

		[Fact]
		public void ArtikelbestandslisteInDerVorschau()
		{
			BestandAbspeichern();
			ArtikelbestandlisteControl al = new ArtikelbestandlisteControl(_Firma.FirmenDaten);
			Zeigen(al);
			Assert.StartsWith("MLReportPreview", (string)Assert.Single(Bedienung.MenüMitDialogen(al, Shortcut.F9)));
		}
		#endregion

		[Fact]
		public void InventurÜbersicht()
		{
			BestandAbspeichern();
			InventurÜbersichtControl iü = new InventurÜbersichtControl(_Firma.FirmenDaten);
			Zeigen(iü);
			InventurItemListView Liste = (InventurItemListView)Bedienung.Feld(iü, "InventurItemListView");
			// Three rows, one per article.
			Assert.Equal(3, Liste.ItemCount);
			Liste.SelectedItem = 0;
			// Index 0 is 815, first in the sort order, with its stored stock of -5.
			Assert.Equal("815", Liste.SelectedInventurItem.Artikelnummer);
			Assert.Equal(-5.0, Liste.SelectedInventurItem.Inventurbestand);
		}
	}
}
