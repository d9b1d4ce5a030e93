/*
 * Tests the statistics, stock and inventory reports on the sample company. The constructor sets
 * German culture, creates the order data and books 100 units of article 4711 at 4 into stock, so
 * later orders have a landed cost of 4. Helpers create and invoice orders, or deliver Müller's
 * order so that 3 units leave stock; each test then sets report restrictions and checks the
 * printed text, page count or rendered page pixels.
 */
using System;
using System.Globalization;
using System.Threading;
using DAL.Artikel;
using DAL.Auftrag;
using DAL.Common;
using DAL.Firmendaten;
using DAL.Inventur;
using DAL.Inventur.Reports;
using DAL.Konstante;
using DAL.Kontakt;
using DAL.Lagerbuchhaltung;
using DAL.Statistik.Reports;
using GalleLin.Tests.Auftragsbearbeitung;
using Xunit;

namespace GalleLin.Tests.Berichte
{
	/// <summary>
	/// Die Statistik-, Lager- und Inventurreports (012_DAL) über Aufträgen und Lagerbewegungen der Musterfirma:
	/// vorab gehen 100 Schrauben (4711) zu 4,- zu, die Aufträge danach haben den Einstandspreis 4,-.
	/// </summary>
	public class StatistikberichteTests : IDisposable
	{
		/// <summary>
		/// Each test gets its own company instance, which Dispose releases.
		/// </summary>
		private readonly TestFirma _Firma = new TestFirma("gallelin_test_berichte_statistik");
		private readonly FirmenDaten _fd;
		/// <summary>
		/// Database-form bounds that cover every article number, for reports whose article range is
		/// given in the stored format.
		/// </summary>
		private readonly string _ArtikelVon = ArtikelnummerConverter.ToDBValue("0");
		private readonly string _ArtikelBis = ArtikelnummerConverter.ToDBValue("999999999");
		/// <summary>
		/// The representative's Guid, used both in the commission table insert and in
		/// RefreshVerkauf, so the sales line carries the commission.
		/// </summary>
		private const string Vertreter = "11111111-0000-0000-0000-000000000003";

		public StatistikberichteTests()
		{
			// The expected strings use a comma decimal separator, such as "130,00", so the culture
			// must be German before any report is built.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			_fd = _Firma.FirmenDaten;
			Auftragsdaten.Anlegen(_Firma);
			// The stock receipt is booked before every test, so the 100 units and the cost price
			// of 4 are present in each report.
			Lagerbewegung lb = new Lagerbewegung(_fd);
			lb.New();
			LagerbewegungItem lbi = lb;
			lbi.Satzart = _fd.Programmsteuerkonstanten.Warenzugang;
			lb.Artikel = Auftragsdaten.Artikel(_fd, "4711");
			lbi.Menge = 100;
			lbi.Einkaufspreis = 4;
			lb.Update();
		}

		public void Dispose()
		{
			_Firma.Dispose();
		}

		private AuftragKopfzeile NeuerAuftrag(int Kundennummer)
		{
			// Each order gets two positions through the shared order data helper for the given
			// customer number.
			return (AuftragKopfzeile)Auftragsdaten.MitZweiPositionen(new AuftragKopfzeile(_fd, false), _fd, Kundennummer);
		}

		// Die Statistiken zählen berechnete Aufträge: je ein Auftrag für Müller und Maier mit Rechnung von heute
		private void ZweiRechnungen()
		{
			NeuerAuftrag(Auftragsdaten.Müller).EinzelRechnungErstellen(DateTime.Today);
			NeuerAuftrag(Auftragsdaten.Maier).EinzelRechnungErstellen(DateTime.Today);
		}

		// Archiviert den Auftrag des Kunden, wie das Archivieren der Auftragsmaske
		private static DateTime Jahresanfang
		{
			// Jan 1 of the current year, the start of the default reporting period.
			get { return new DateTime(DateTime.Today.Year, 1, 1); }
		}

		private static DateTime Tagesende
		{
			// One second before midnight of today, so today's invoices fall inside the period.
			get { return DateTime.Today.AddDays(1).AddSeconds(-1); }
		}

		[Fact]
		public void Provisionsabrechnung()
		{
			// 5 % Provision für den Vertreter 50001 (Vogel), der Müller betreut
			_Firma.Ausführen("INSERT INTO $VERTRETERPROVISIONEN$ (ID, VertreterID, GültigVon, GültigBis, Provision_1) VALUES (UUID(), '" + Vertreter + "', '2000-01-01', '2099-12-31', 5)");
			// Müllers Auftrag über 3 Schrauben, der Artikel gelesen wie die Positionsmaske ihn liest: mit der Provision
			AuftragKopfzeile a = new AuftragKopfzeile(_fd, false);
			Kontakt Müller = Auftragsdaten.Adresse(_fd, Auftragsdaten.Müller);
			a.New(_fd.Konstanten.Auftragsart[0], Müller, DAL.Stammdaten.Standardwerte.KeineRechnungsanschrift, _fd);
			DAL.Artikel.Artikel Schraube = new DAL.Artikel.Artikel(_fd);
			Schraube.RefreshVerkauf(new Guid(Auftragsdaten.Schraube), new Guid(Auftragsdaten.MüllerID), new Guid(Vertreter), ((KopfzeileItem)a).Preisliste.ID, DateTime.Today);
			PositionszeileItem Position = a.NewPosition(10, Müller, Schraube, _fd, DateTime.Today, ((KopfzeileItem)a).Preisliste);
			Position.Bestellmenge = 3;
			a.PositionszeileList.Add(Position);
			a.Update();
			a.EinzelRechnungErstellen(DateTime.Today);
			NeuerAuftrag(Auftragsdaten.Maier).EinzelRechnungErstellen(DateTime.Today);

			KontaktItemView Vogel = new KontaktItemView((KontaktItem)Auftragsdaten.Adresse(_fd, 50001));
			// Only Müller's 3 units at 10 count, giving 30,00 revenue, and 5 % of that is 1,50.
			// Maier's order has no commission and must not appear.
			string Text = Berichtsdruck.Prüfen(new DAL.Statistik.Reports.Provisionsabrechnung(_fd, Vogel, DateTime.Today, DateTime.Today.AddDays(-30), DateTime.Today.AddDays(1)),
				1, "Vogel Otto", "Müller Hans", "30,00", "1,50");
			Assert.DoesNotContain("Maier", Text);
		}

		[Fact]
		public void KundenStatistik()
		{
			ZweiRechnungen();
			KundenReportRestrictions k = new KundenReportRestrictions();
			k.KundeBis = 999999;
			k.VertreterBis = 999999;
			k.BrancheBis = 999;
			k.KundengruppeBis = 999;
			k.VerkaufsgebietBis = 998;
			k.DatumVon = Jahresanfang;
			k.DatumBis = Tagesende;
			k.Rohaufschlag = true;
			k.InklAktuelleAuftraege = true;
			k.KundennummerVerdichten = true;
			k.Sortierkriterium = "Kunde";
			// je Auftrag 130,- Umsatz, Rohaufschlag 130,- - 3 * 4,-
			Berichtsdruck.Prüfen(new DAL.Statistik.Reports.KundenStatistik(_fd, k), 1, "Hans Müller", "Eva Maier", "130,00", "118,00", "260,00", "236,00");

			k.KundennummerVerdichten = false;
			k.WarengruppeVerdichten = true;
			k.Sortierkriterium = "Vertreter";
			k.KopfblattDrucken = true;
			// With KopfblattDrucken on and sorting by representative, the report spans 3 pages,
			// including the header sheet.
			string Vertreterliste = Berichtsdruck.Prüfen(new DAL.Statistik.Reports.KundenStatistik(_fd, k), 3, "Otto Vogel", "Schrauben & Mutt", "30,00");
			// je Kunde eine Kundensumme, auch wenn mit dem Vertreter die Seite wechselt
			Assert.Equal(3, Vertreterliste.Split(new string[] { "Summe Kunde " }, StringSplitOptions.None).Length);
			// das Kopfblatt nennt die Grenzen des Verkaufsgebiets
			Assert.Contains("998", Vertreterliste);

			// ohne aktuelle Aufträge: nur die archivierten
			Auftragsdaten.InsArchivVerschieben(_Firma, Auftragsdaten.Maier);
			// After Maier's order is archived, leaving out current orders should show only Maier's
			// archived invoice.
			k.WarengruppeVerdichten = false;
			k.KundennummerVerdichten = true;
			k.Sortierkriterium = "Kunde";
			k.KopfblattDrucken = false;
			k.InklAktuelleAuftraege = false;
			string Text = Berichtsdruck.Prüfen(new DAL.Statistik.Reports.KundenStatistik(_fd, k), 1, "Eva Maier", "130,00");
			Assert.DoesNotContain("Müller", Text);

			// ein Zeitraum über den Jahreswechsel zählt die Rechnung vom 1. Januar zum laufenden Zeitraum
			_Firma.Ausführen("UPDATE $ARCHIVAUFTRÄGE$ SET Rechnungsdatum = '" + Jahresanfang.ToString("yyyy-MM-dd") + "'");
			// Moving DatumVon one day back makes the period cross the year boundary, and the Jan 1
			// invoice still counts as 130,00.
			k.DatumVon = Jahresanfang.AddDays(-1);
			Berichtsdruck.Prüfen(new DAL.Statistik.Reports.KundenStatistik(_fd, k), 1, "Eva Maier", "130,00");
			// ... und die Rechnung vom Dezember des Jahres davor mit 10,- Auftragsrabatt zum Vergleichszeitraum
			_Firma.Ausführen("UPDATE $ARCHIVAUFTRÄGE$ SET Auftragsrabatt = 10, Rechnungsdatum = '" + Jahresanfang.AddYears(-1).AddDays(-1).ToString("yyyy-MM-dd") + "'");
			// With the invoice dated the last day of the year before the previous one and a
			// discount of 10 applied, the report shows 130,00 minus 10,00, that is 120,00.
			Berichtsdruck.Prüfen(new DAL.Statistik.Reports.KundenStatistik(_fd, k), 1, "Eva Maier", "120,00");
		}

		[Fact]
		public void ArtikelStatistik()
		{
			ZweiRechnungen();
			ArtikelReportRestrictions a = new ArtikelReportRestrictions();
			a.ArtikelVon = _ArtikelVon;
			a.ArtikelBis = _ArtikelBis;
			a.Artikelnummerliste = "";
			a.ArtikelnummerlisteDB = "";
			a.WarengruppeBis = 999;
			a.KundeBis = 999999;
			a.VertreterBis = 999999;
			a.BrancheBis = 999;
			a.KundengruppeBis = 999;
			a.VerkaufsgebietBis = 999;
			a.PLZVon = "";
			a.PLZBis = "";
			a.DatumVon = Jahresanfang;
			a.DatumBis = Tagesende;
			a.Rohaufschlag = true;
			a.InklAktuelleAuftraege = true;
			a.ArtikelnummerVerdichten = true;
			a.Sortierkriterium = "Artikelnummer";
			// 6 Schrauben zu 10,-, Rohaufschlag 60,- - 6 * 4,-
			Berichtsdruck.Prüfen(new DAL.Statistik.Reports.ArtikelStatistik(_fd, a), 1, "4711", "Schraube M6", "6,00", "60,00", "36,00");

			a.ArtikelnummerVerdichten = false;
			a.WarengruppeVerdichten = true;
			a.Sortierkriterium = "Kunde";
			string Text = Berichtsdruck.Prüfen(new DAL.Statistik.Reports.ArtikelStatistik(_fd, a), 1, "Schrauben & Muttern", "60,00");
			// R-% 150,00 in beiden Zeilen, beiden Kundensummen und der Gesamtsumme
			Assert.Equal(6, Text.Split(new string[] { "150,00" }, StringSplitOptions.None).Length);

			a.WarengruppeVerdichten = false;
			a.ArtikelnummerVerdichten = true;
			a.Sortierkriterium = "Postleitzahl";
			a.Artikelnummerliste = "4711";
			a.ArtikelnummerlisteDB = "'" + ArtikelnummerConverter.ToDBValue("4711") + "'";
			// Restricting to the 4711 list and sorting by postcode shows both customers'
			// postcodes, each with 30,00.
			Berichtsdruck.Prüfen(new DAL.Statistik.Reports.ArtikelStatistik(_fd, a), 1, "80331", "80333", "30,00");

			// das Kopfblatt nennt die Grenzen des Verkaufsgebiets
			a.VerkaufsgebietBis = 998;
			a.KopfblattDrucken = true;
			Assert.Contains("998", Berichtsdruck.Text(new DAL.Statistik.Reports.ArtikelStatistik(_fd, a)));
		}

		// Liefert Müllers Auftrag aus: 3 Schrauben gehen ab
		private void Ausliefern()
		{
			// The delivery note is created and its stock movements are booked, so stock drops by
			// 3.
			AuftragKopfzeile a = NeuerAuftrag(Auftragsdaten.Müller);
			a.LieferscheinErstellen(true, true);
			new LagerbewegungVerbuchen(_fd).AuftragVerbuchen(a, true);
		}

		// Lager 1, Warengruppe 1, alle Artikel und Lagerplätze
		private LagerlisteRestrictions LagerlisteMitPreis()
		{
			LagerlisteRestrictions l = new LagerlisteRestrictions();
			// The chained assignment sets all four bounds to 1.
			l.LagerVon = l.LagerBis = l.WarengruppeVon = l.WarengruppeBis = 1;
			l.LagerplatzVon = "";
			// An empty lower bound and "zzzzzz" as the upper bound cover all storage locations.
			l.LagerplatzBis = "zzzzzz";
			l.ArtikelVon = _ArtikelVon;
			l.ArtikelBis = _ArtikelBis;
			l.MitPreis = true;
			return l;
		}

		[Fact]
		public void Lagerliste()
		{
			Ausliefern();
			LagerlisteRestrictions l = LagerlisteMitPreis();
			// 100 units received minus 3 delivered leaves 97,00, and at 4,00 each this is worth
			// 388,00.
			Berichtsdruck.Prüfen(new DAL.Statistik.Reports.Lagerliste(_fd, l), 1, "Schraube M6", "Mutter M6", "97,00", "4,00", "388,00");

			l.MitPreis = false;
			l.Kopfblatt = true;
			// Without prices but with the header sheet, the list has 2 pages.
			Berichtsdruck.Prüfen(new DAL.Statistik.Reports.Lagerliste(_fd, l), 2, "Schraube M6", "97,00");
		}

		// Gedruckt gehen die Linien über und unter dem Spaltenkopf, über und unter der Warengruppensumme, die doppelte
		// über "Gesamt" und die darunter über die Seite (unter Mono lagen sie bei 25,4/72 ihres Platzes, links oben)
		[Fact]
		public void LagerlisteGedrucktMitLinienÜberDieSeite()
		{
			byte[,] Seite = Berichtsdruck.Seite(new Lagerliste(_fd, LagerlisteMitPreis()));
			// Counts dark stripes: a row is a line when every pixel from a quarter to three
			// quarters of the width is below 128.
			int Breite = Seite.GetLength(1), Linien = 0;
			bool Vorher = false;
			for(int y = 0; y < Seite.GetLength(0); y++)
			{
				// von einem Viertel bis drei Viertel der Seitenbreite durchgehend dunkel
				bool Linie = true;
				for(int x = Breite / 4; x < Breite * 3 / 4 && Linie; x++)
					Linie = Seite[y, x] < 128;
				// Only the first row of a run is counted, so a line several pixels thick counts
				// once.
				if(Linie && !Vorher)
					Linien++;
				Vorher = Linie;
			}
			Assert.Equal(7, Linien);
		}

		// Die Datenbank ist nicht lizensiert: jede Seite trägt mitten darauf das hellgraue, senkrechte "MUSTER"
		[Fact]
		public void LagerlisteGedrucktMitWasserzeichen()
		{
			byte[,] Seite = Berichtsdruck.Seite(new Lagerliste(_fd, LagerlisteMitPreis()));
			// Collects the bounding box of all pixels with exactly the gray value 211.
			int Links = int.MaxValue, Rechts = 0, Oben = int.MaxValue, Unten = 0;
			for(int y = 0; y < Seite.GetLength(0); y++)
				for(int x = 0; x < Seite.GetLength(1); x++)
					// Color.LightGray: 211
					if(Seite[y, x] == 211)
					{
						Links = Math.Min(Links, x);
						Rechts = Math.Max(Rechts, x);
						Oben = Math.Min(Oben, y);
						Unten = Math.Max(Unten, y);
					}
			// A box more than three times taller than wide shows the text runs vertically.
			Assert.True(Unten - Oben > 3 * (Rechts - Links), "eine hohe Spalte: " + Links + "," + Oben + " - " + Rechts + "," + Unten);
			// The box centre must lie in the middle third of the page, both horizontally and
			// vertically.
			Assert.InRange((Links + Rechts) / 2, Seite.GetLength(1) / 3, Seite.GetLength(1) * 2 / 3);
			Assert.InRange((Oben + Unten) / 2, Seite.GetLength(0) / 3, Seite.GetLength(0) * 2 / 3);
		}

		[Fact]
		public void Lagerbewegungsliste()
		{
			Ausliefern();
			LagerbewegungslisteRestrictions b = new LagerbewegungslisteRestrictions();
			KonstanteViewList Satzarten = _fd.Konstanten.Lagerbewegung;
			b.SatzartVon = (KonstanteItemView)Satzarten[0];
			// The range covers every movement type, from the first constant to the last.
			b.SatzartBis = (KonstanteItemView)Satzarten[Satzarten.Count - 1];
			b.LagerVon = (KonstanteItemView)_fd.Konstanten.Lagernummer[0];
			b.LagerBis = b.LagerVon;
			b.ArtikelVon = "0";
			b.ArtikelBis = "";
			b.LagerplatzVon = "";
			b.LagerplatzBis = "zzzzzz";
			b.Sortierkriterium = "Artikelnummer";
			b.DatumVon = DateTime.Today;
			b.DatumBis = DateTime.Today.AddDays(1);
			// The receipt of 100,00 at 4,00 and the delivery of -3,00 to Müller both appear.
			Berichtsdruck.Prüfen(new DAL.Statistik.Reports.Lagerbewegungsliste(_fd, b), 1, "4711", "Schraube M6", "Warenzugang", "100,00", "4,00", "-3,00", "MUELLER");
		}

		[Fact]
		public void ArtikelbestandUndInventurliste()
		{
			Ausliefern();
			KonstanteItemView Lager = (KonstanteItemView)_fd.Konstanten.Lagernummer[0];
			KonstanteItemView Wg = (KonstanteItemView)_fd.Konstanten.Warengruppen[0];
			// wie 'Abspeichern des Artikelbestandes': der Bestand zum Stichtag geht in die Inventurdatei
			new DAL.Inventur.DBAL.ArtikelbestandCommand(_Firma.Server, _fd.Tabellennamen).Save(_ArtikelVon, _ArtikelBis, DateTime.Today, Lager.Nummer, Lager.Nummer, "", "zzzzzz", Wg.Nummer, Wg.Nummer, false);

			Berichtsdruck.Prüfen(new Artikelbestand(_fd, Lager, Lager, Wg, Wg, "", "zzzzzz", _ArtikelVon, _ArtikelBis, DateTime.Today, InventurViewListSortColumns.Artikelnummer, false), 1, "Schraube M6", "97,00");
			// Sorted by goods group with the last flag set, both articles appear.
			Berichtsdruck.Prüfen(new Artikelbestand(_fd, Lager, Lager, Wg, Wg, "", "zzzzzz", _ArtikelVon, _ArtikelBis, DateTime.Today, InventurViewListSortColumns.Warengruppe, true), 1, "Mutter M6", "Schraube M6");
			Berichtsdruck.Prüfen(new Inventurliste(_fd, Lager, Lager, Wg, Wg, "", "zzzzzz", _ArtikelVon, _ArtikelBis, DateTime.Today, 0, InventurViewListSortColumns.Artikelnummer), 1, "Schraube M6", "97,00", "4,00", "388,00");
		}

		[Fact]
		public void Verkaufspreisliste()
		{
			VerkaufspreislisteReportRestrictions v = new VerkaufspreislisteReportRestrictions();
			v.Sortierkriterium = "Artikelnummer";
			v.WarengruppeBis = 999;
			v.ArtikelVon = "";
			v.ArtikelBis = "";
			v.ArtikelcodeVon = "";
			v.ArtikelcodeBis = "";
			v.ArtikelbezeichnungVon = "";
			v.ArtikelbezeichnungBis = "";
			v.MatchcodeVon = "";
			v.MatchcodeBis = "";
			KonstanteItemView Preisliste = (KonstanteItemView)_fd.Konstanten.Preisliste[0];
			v.Preisliste = Preisliste.ID;
			v.PreislisteNummer = Preisliste.Nummer;
			v.Preislistebezeichung = Preisliste.Bezeichnung;
			// Prices come from the first price list: 10,00 for the screw and 2,50 for the nut, and
			// the footer counts 2 records.
			Berichtsdruck.Prüfen(new DAL.Statistik.Reports.Verkaufspreisliste(_fd, v, false), 1, "Schraube M6", "10,00", "Mutter M6", "2,50", "2 Sätze gelistet");
		}
	}
}
