/*
 * Tests the order-processing reports by building each one the way its screen does and passing it
 * to Berichtsdruck.Prüfen with the expected page count and texts that must appear; Prüfen returns
 * the printed text for further checks. The data comes from the seeded TestFirma, the NeuerAuftrag
 * and MitZweiPositionen helpers, and some direct SQL inserts. Amounts appear in German format
 * because the constructor sets de-DE. With 20 % tax, one standard order of 130 net prints as 156
 * gross, and two orders print as 260 net, 52 tax and 312 gross.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Threading;
using DAL.Auftrag;
using DAL.Auftrag.Reports;
using DAL.Auftragsbearbeitung.Reports;
using DAL.Common;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Konfiguration;
using DAL.Konstante;
using DAL.Kontakt;
using DAL.Rechnungsjournal;
using GalleLin.Tests.Auftragsbearbeitung;
using Xunit;

namespace GalleLin.Tests.Berichte
{
	/// <summary>
	/// Die Reports der Auftragsbearbeitung (012_DAL), erzeugt wie ihre Masken sie erzeugen, gedruckt und zurückgelesen.
	/// </summary>
	public class AuftragsberichteTests : IDisposable
	{
		/// <summary>
		/// Recreated for every test along with the class instance and released in Dispose.
		/// </summary>
		private readonly TestFirma _Firma = new TestFirma("gallelin_test_berichte");
		private readonly FirmenDaten _fd;
		/// <summary>
		/// The date window runs from 30 days back to tomorrow, so records created today fall inside
		/// it.
		/// </summary>
		private readonly DateTime _Von = DateTime.Today.AddDays(-30);
		private readonly DateTime _Bis = DateTime.Today.AddDays(1);

		public AuftragsberichteTests()
		{
			// German culture formats the sums as 260,00 and so on, matching the expected texts.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			_fd = _Firma.FirmenDaten;
			Auftragsdaten.Anlegen(_Firma);
		}

		public void Dispose()
		{
			_Firma.Dispose();
		}

		private AuftragKopfzeile NeuerAuftrag(int Kundennummer)
		{
			return (AuftragKopfzeile)Auftragsdaten.MitZweiPositionen(new AuftragKopfzeile(_fd, false), _fd, Kundennummer);
		}

		private DataSet Beleg(Guid BelegID, Belegart Art)
		{
			// Loads the stored document's DataSet by the ID that an Erstellen call returned,
			// together with its Belegart.
			return Kopfzeile.Beleg(_Firma.Server, _fd.Tabellennamen, BelegID, Art);
		}

		private KontaktItemView Kunde(int Nummer)
		{
			// Wraps the seeded address in a view, the form the dunning and summary reports take.
			return new KontaktItemView((KontaktItem)Auftragsdaten.Adresse(_fd, Nummer));
		}

		[Fact]
		public void AuftragsUndAngebotslistenMitUndOhneArchiv()
		{
			// Two orders of 130 each and one offer; after archiving, Müller's order appears only
			// in the lists that include the archive.
			NeuerAuftrag(Auftragsdaten.Müller);
			NeuerAuftrag(Auftragsdaten.Maier);
			Auftragsdaten.MitZweiPositionen(new AngebotKopfzeile(_fd, false), _fd, Auftragsdaten.Maier);
			// Müllers Auftrag geht ins Archiv: nur die Listen inkl. Archiv führen ihn noch
			Auftragsdaten.InsArchivVerschieben(_Firma, Auftragsdaten.Müller);

			// The number ranges 0 to 99999999 and 0 to 99999 cover every number, so only the dates
			// limit the selection; 260,00 is both orders together.
			Berichtsdruck.Prüfen(new AuftragslisteGesamt(_fd, 0, 99999999, 0, 99999999, 0, 99999, _Von, _Bis, false, false), 1, "Müller Hans", "Maier Eva", "260,00");
			Berichtsdruck.Prüfen(new AuftragslisteGesamtTagessummen(_fd, 0, 99999999, 0, 99999999, 0, 99999, _Von, _Bis, false, false), 1, "Müller Hans", "260,00");
			Berichtsdruck.Prüfen(new AuftragslisteGesamtPLZ(_fd, 0, 99999999, 0, 99999999, 0, 99999, _Von, _Bis, false, true), 1, "80331", "80333", "260,00");
			Berichtsdruck.Prüfen(new AuftragslisteEinzelposition(_fd, 0, 99999999, 0, 99999999, 0, 99999, _Von, _Bis, false, false, false), 1, "Schraube M6", "Montage vor Ort", "Bitte & danke");
			// Einzelblätter: eine Seite je Auftrag
			Berichtsdruck.Prüfen(new AuftragslisteEinzelposition(_fd, 0, 99999999, 0, 99999999, 0, 99999, _Von, _Bis, false, false, true), 2, "Müller Hans", "Maier Eva");

			// Without the archive only Maier's 130,00 remains, and the returned text is checked to
			// contain no Müller.
			string Text = Berichtsdruck.Prüfen(new AuftragslisteOhneArchivGesamt(_fd, 0, 99999999, 0, 99999999, 0, 99999, _Von, _Bis, false, false), 1, "Maier Eva", "130,00");
			Assert.DoesNotContain("Müller", Text);
			Berichtsdruck.Prüfen(new AuftragslisteOhneArchivGesamtTagessummen(_fd, 0, 99999999, 0, 99999999, 0, 99999, _Von, _Bis, false, false), 1, "Maier Eva", "130,00");
			Berichtsdruck.Prüfen(new AuftragslisteOhneArchivGesamtPLZ(_fd, 0, 99999999, 0, 99999999, 0, 99999, _Von, _Bis, false, false), 1, "nach PLZ sortiert", "80333", "130,00");
			Text = Berichtsdruck.Prüfen(new AuftragslisteOhneArchivEinzelposition(_fd, 0, 99999999, 0, 99999999, 0, 99999, _Von, _Bis, false, false, false), 1, "Schraube M6", "Montage vor Ort");
			Assert.DoesNotContain("Müller", Text);

			// The offer lists see the single offer of 130,00 net.
			Berichtsdruck.Prüfen(new AngebotslisteGesamt(_fd, 0, 99999999, 0, 99999999, _Von, _Bis), 1, "Maier Eva", "130,00");
			Berichtsdruck.Prüfen(new AngebotslisteGesamtTagessummen(_fd, 0, 99999999, 0, 99999999, _Von, _Bis), 1, "Maier Eva", "130,00");
			Berichtsdruck.Prüfen(new AngebotslisteEinzelposition(_fd, 0, 99999999, 0, 99999999, _Von, _Bis, false), 1, "Schraube M6", "Montage vor Ort");
		}

		[Fact]
		public void BelegeInAllenLayouts()
		{
			AuftragKopfzeile a = NeuerAuftrag(Auftragsdaten.Müller);
			// Each Erstellen call stores a document and returns its ID, which Beleg reads back as
			// the DataSet the layouts print.
			DataSet ab = Beleg(a.AuftragsbestätigungErstellen(true, true), Belegart.Auftragsbestätigung);
			DataSet ls = Beleg(a.LieferscheinErstellen(true, true), Belegart.Lieferschein);
			// The invoice belongs to Maier's order and the purchase order goes to the supplier;
			// the other documents are for Müller.
			DataSet re = Beleg(NeuerAuftrag(Auftragsdaten.Maier).EinzelRechnungErstellen(DateTime.Today), Belegart.Rechnung);
			AngebotKopfzeile Angebot = (AngebotKopfzeile)Auftragsdaten.MitZweiPositionen(new AngebotKopfzeile(_fd, false), _fd, Auftragsdaten.Müller);
			DataSet an = Beleg(Angebot.AngebotErstellen(true, true), Belegart.Angebot);
			BestellKopfzeile Bestellung = (BestellKopfzeile)Auftragsdaten.MitZweiPositionen(new BestellKopfzeile(_fd), _fd, Auftragsdaten.Lieferant);
			DataSet be = Beleg(Bestellung.BestellungErstellen(), Belegart.Bestellung);
			// The project switch names the standard layout; the loop below prints the same
			// documents again in each named layout.
			string Standard = _fd.Projektschalter(ProjektschalterID.ProKunde);

			// 156,00 = 130 net + 26 tax.
			Berichtsdruck.Prüfen(IXDANIA.Create(_fd, ab, Belegart.Auftragsbestätigung, Drucker.Auftragsbestätigungdrucker, Standard, false), 1, "Auftragsbestätigung", "Hans Müller", "Hauptstr. 1", "Schraube M6", "156,00");
			Berichtsdruck.Prüfen(IXDANIA.Create(_fd, ls, Belegart.Lieferschein, Drucker.Lieferscheindrucker, Standard, false), 1, "Lieferschein", "Montage vor Ort", "Bitte & danke");
			Berichtsdruck.Prüfen(IXDANIA.Create(_fd, re, Belegart.Rechnung, Drucker.Rechnungdrucker, Standard), 1, "Rechnung", "Eva Maier", "80333 München", "26,00", "156,00");
			Berichtsdruck.Prüfen(IXDANIA.Create(_fd, an, Belegart.Angebot, Drucker.Angebotdrucker, Standard, false), 1, "Angebot", "Schraube M6", "156,00");
			Berichtsdruck.Prüfen(IXDANIA.Create(_fd, be, Belegart.Bestellung, Drucker.Bestellungdrucker, Standard, false), 1, "Bestellung", "Holz AG", "10115 Berlin");
			foreach(string Projekt in new string[] { "FLIESEN", "SELLERO", "SELSATRO", "TELRIREX", "VALDAREL", "VELNOLOR" })
			{
				Berichtsdruck.Prüfen(IXDANIA.Create(_fd, re, Belegart.Rechnung, Drucker.Rechnungdrucker, Projekt, false), 1, "Eva Maier", "Schraube M6", "156,00");
				Berichtsdruck.Prüfen(IXDANIA.Create(_fd, ab, Belegart.Auftragsbestätigung, Drucker.Auftragsbestätigungdrucker, Projekt, false), 1, "Hans Müller", "Montage vor Ort");
			}
		}

		[Fact]
		public void BelegOhnePreiseMitTitelUndZwischensummeInAllenLayouts()
		{
			// ein Titel (Textbaustein 'POS') vor und eine Zwischensumme ('ZWISU') nach den Positionen, der Lieferschein ohne Preise und Summen;
			// die Summe des Titels kommt auf die zweite Seite (Zusammenfassung)
			_Firma.Ausführen("INSERT INTO $TEXTBAUSTEINE$ (ID, Kennung, Nummer, Bezeichnung, Text) VALUES ('33333333-0000-0000-0000-000000000002', 'POS', 1, 'Titel', 'Bad Erdgeschoss'), ('33333333-0000-0000-0000-000000000003', 'ZWISU', 1, 'Zwischensumme', 'Zwischensumme')");
			AuftragKopfzeile a = NeuerAuftrag(Auftragsdaten.Müller);
			Kontakt Müller = Auftragsdaten.Adresse(_fd, Auftragsdaten.Müller);
			DAL.Textbaustein.Textbaustein Text = new DAL.Textbaustein.Textbaustein(_fd);
			// NewPosition uses the text module loaded by the Refresh just before it, so each
			// Refresh must come directly before its NewPosition.
			Text.Refresh(new Guid("33333333-0000-0000-0000-000000000002"));
			a.PositionszeileList.Add(a.NewPosition(5, Müller, Text, _fd, DateTime.Today));
			Text.Refresh(new Guid("33333333-0000-0000-0000-000000000003"));
			a.PositionszeileList.Add(a.NewPosition(30, Müller, Text, _fd, DateTime.Today));
			a.Update();
			// Delivery note created with both flags false; every layout must print it on two
			// pages, the second holding the summary.
			DataSet ls = Beleg(a.LieferscheinErstellen(false, false), Belegart.Lieferschein);

			foreach(string Projekt in new string[] { _fd.Projektschalter(ProjektschalterID.ProKunde), "FLIESEN", "SELLERO", "SELSATRO", "TELRIREX", "VALDAREL", "VELNOLOR" })
				Berichtsdruck.Prüfen(IXDANIA.Create(_fd, ls, Belegart.Lieferschein, Drucker.Lieferscheindrucker, Projekt, false), 2, "Hans Müller", "Bad Erdgeschoss", "Schraube M6", "Zwischensumme", "Zusammenfassung");
		}

		[Fact]
		public void Materialliste()
		{
			// Inserts a material header directly: number 700 for Müller with a stored Auftragswert
			// of 55.
			_Firma.Ausführen("INSERT INTO $MATERIAL$ (ID, KundenID, Verwaltungsnummer, Zuname, Vorname, Ort, Auftragswert, Status, Bezeichnung) VALUES ('44444444-0000-0000-0000-000000000001', '" + Auftragsdaten.MüllerID + "', 700, 'Müller', 'Hans', 'München', 55, '00000000-0000-0000-0001-000000000010', 'Bad Erdgeschoss')");
			// Shared start of each position insert; each call appends position number, article,
			// quantity, price, cost price, text and product group.
			string Position = "INSERT INTO $MATERIALPOSITIONEN$ (ID, Auftrag, Positionsnummer, ArtikelID, Bestellmenge, Preis, Einstandspreis, Text, Warengruppe) VALUES (UUID(), '44444444-0000-0000-0000-000000000001', ";
			_Firma.Ausführen(Position + "10, '" + Auftragsdaten.Schraube + "', 5, 10, 4, 'Schraube M6', '00000000-0000-0000-00aa-000000000007')");
			_Firma.Ausführen(Position + "20, '00000000-0000-0000-0000-000000000000', 1, 5, 2, 'Silikon weiß', '00000000-0000-0000-0000-000000000000')");

			Berichtsdruck.Prüfen(new MateriallisteGesamt(_fd, 0, 99999999, 0, 99999999), 1, "700", "Müller Hans", "55,00");
			// Reads the header rows with the report's own query; r.Read() has to run before
			// MateriallistenKopfZeile is built from the first row.
			DAL.Auftrag.Reports.DBAL.MateriallisteSQLCommand Kopfzeilen = new DAL.Auftrag.Reports.DBAL.MateriallisteSQLCommand(_Firma.Server, _fd.Tabellennamen, 0, 99999999, 0, 99999999);
			MateriallistenKopfZeile Kopf;
			using(IDataReader r = Kopfzeilen.ExecuteReader())
			{
				r.Read();
				Kopf = new MateriallistenKopfZeile(r);
			}
			// Sale prices: screws 5 × 10 = 50, plus silicone 1 × 5, give 55.
			Berichtsdruck.Prüfen(new DAL.Auftrag.Reports.Materialliste(_fd, Kopf, false, false, false, MateriallistenPreisgrundlage.Verkaufspreis), 1, "Bad Erdgeschoss", "Schraube M6", "Silikon weiß", "50,00", "55,00");
			// Cost prices grouped by product group: screws 5 × 4 = 20 under 'Schrauben & Muttern'.
			Berichtsdruck.Prüfen(new DAL.Auftrag.Reports.Materialliste(_fd, Kopf, true, false, false, MateriallistenPreisgrundlage.Einstandspreis), 1, "Schrauben & Muttern", "20,00");

			// noch 3 Schrauben: nach Artikel und Warengruppe zusammengefasst einmal 8 * 4,- in der Warengruppe, gesamt mit dem Silikon 34,-
			_Firma.Ausführen(Position + "30, '" + Auftragsdaten.Schraube + "', 3, 10, 4, 'Schraube M6', '00000000-0000-0000-00aa-000000000007')");
			Berichtsdruck.Prüfen(new DAL.Auftrag.Reports.Materialliste(_fd, Kopf, true, true, false, MateriallistenPreisgrundlage.Einstandspreis), 1, "Schrauben & Muttern", "32,00", "34,00");
		}

		[Fact]
		public void Mahnung()
		{
			NeuerAuftrag(Auftragsdaten.Maier).EinzelRechnungErstellen(DateTime.Today);
			NeuerAuftrag(Auftragsdaten.Müller).EinzelRechnungErstellen(DateTime.Today);
			// wie die Mahnmaske: die offenen Posten des Kunden
			ArrayList Posten = new ArrayList();
			string Währung = "";
			// AlleAdressen lists the open items of every customer; only Maier's are kept, each
			// loaded into an OffenePosten, and the currency is taken from the item.
			foreach(OffenePostenItemView oiv in _fd.OffenePostenViewList(false, KontaktItemView.AlleAdressen))
				if(oiv.Konto == Auftragsdaten.Maier)
				{
					OffenePosten op = new OffenePosten(_fd);
					op.Refresh(oiv);
					Posten.Add(op);
					Währung = oiv.Währung;
				}

			// 156 is the gross of Maier's one invoice; Müller's invoice must not appear.
			string Text = Berichtsdruck.Prüfen(new DAL.Auftragsbearbeitung.Reports.Mahnung(Kunde(Auftragsdaten.Maier), DateTime.Today, Posten, 156, _fd, false, Währung, false), 1, "Eva Maier", "Ring 2", "156,00");
			Assert.DoesNotContain("Müller", Text);
		}

		[Fact]
		public void ZusammenfassendeRechnung()
		{
			NeuerAuftrag(Auftragsdaten.Maier).EinzelRechnungErstellen(DateTime.Today);
			NeuerAuftrag(Auftragsdaten.Maier).EinzelRechnungErstellen(DateTime.Today);
			// wie die Druckmaske: die Rechnungen des Kunden aus den Kundenkonten
			DBAL.SQL.Client.SqlCommand cmd = new DBAL.SQL.Client.SqlCommand();
			cmd.Connection = _Firma.Server;
			cmd.CommandText = _fd.Tabellennamen.ReplaceTablenames("SELECT kk.Beleg_nummer, kk.Beleg_datum, kk.Auftragswert, be.USTPositionen, be.Währung FROM $KUNDENKONTEN$ AS kk"
				+ " LEFT OUTER JOIN $BELEGE_RE$ AS be ON be.Belegnummer = kk.Beleg_nummer"
				+ " WHERE kk.Beleg_nummer IN (SELECT Rechnungsnummer FROM $AUFTRÄGE$ WHERE KundenID = '" + Auftragsdaten.MaierID + "') ORDER BY kk.Beleg_nummer");
			ArrayList Rechnungen = new ArrayList();
			using(IDataReader r = cmd.ExecuteReader())
				while(r.Read())
				{
					ZMRPosition p = new ZMRPosition();
					p.Belegnummer = Convert.ToInt32(r["Beleg_nummer"]);
					p.Belegdatum = Convert.ToDateTime(r["Beleg_datum"]);
					p.SetUSTPositionen(Convert.ToDouble(r["Auftragswert"]), Convert.ToString(r["USTPositionen"]));
					p.Waehrung = Convert.ToString(r["Währung"]);
					Rechnungen.Add(p);
				}

			// Both of Maier's invoices must be found before the report is built.
			Assert.Equal(2, Rechnungen.Count);
			// Two invoices of 130 net give 260 net, 52 tax and 312 gross; the currency comes from
			// the first invoice.
			Berichtsdruck.Prüfen(new DAL.Auftragsbearbeitung.Reports.ZusammenfassendeRechnung(Kunde(Auftragsdaten.Maier), DateTime.Today, Rechnungen, _fd, ((ZMRPosition)Rechnungen[0]).Waehrung, _Von, DateTime.Today, false),
				1, "Zusammenfassende Rechnung", "Eva Maier", "260,00", "52,00", "312,00");
		}

		[Fact]
		public void Rechnungsjournal()
		{
			NeuerAuftrag(Auftragsdaten.Maier).EinzelRechnungErstellen(DateTime.Today);
			NeuerAuftrag(Auftragsdaten.Müller).EinzelRechnungErstellen(DateTime.Today);

			// Daily variant over all numbers; one invoice per customer gives 52 tax and 312 gross.
			RechnungsjournalViewList Rechnungen = _fd.RechnungsjournalViewList(0, 99999999, RechnungsjournalVariante.Täglich);
			Berichtsdruck.Prüfen(new DAL.Rechnungsjournal.Reports.Rechnungsjournal(_fd, Rechnungen), 1, "Maier Eva", "Müller Hans", "52,00", "312,00");
		}
	}
}
