/*
 * Checks the document side of order processing against the database. It covers document numbering,
 * printed documents with header and position tables, single and collective invoices with their
 * journal, account, open item and commission entries, the daily journal, the accounting export and
 * shipping data. xUnit builds a new instance for each test, so every test creates a TestFirma for
 * gallelin_test_beleg, seeds it with Auftragsdaten.Anlegen and disposes it afterwards. The tests
 * expect every document counter to start at 1. Most orders carry the two standard positions, 3 ×
 * 10 plus 2 × 50, i.e. 130 net and 156 gross.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Auftrag;
using DAL.Auftrag.DBAL;
using DAL.Common;
using DAL.Firmendaten;
using DAL.Konfiguration;
using DAL.Kontakt;
using DAL.Rechnungsjournal;
using Xunit;

namespace GalleLin.Tests.Auftragsbearbeitung
{
	public class BelegTests : IDisposable
	{
		private readonly TestFirma _Firma = new TestFirma("gallelin_test_beleg");
		private readonly FirmenDaten _fd;

		public BelegTests()
		{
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
			return Kopfzeile.Beleg(_Firma.Server, _fd.Tabellennamen, BelegID, Art);
		}

		/// <summary>
		/// First row of the Kopfzeile table; a document without a header row makes the indexer
		/// throw.
		/// </summary>
		private static DataRow Kopf(DataSet Beleg)
		{
			return Beleg.Tables["Kopfzeile"].Rows[0];
		}

		// Die Zeilen eines Exports, je Zeile die genannten Spalten mit ';' getrennt
		private static ArrayList Zeilen(IDbCommand Export, params string[] Spalten)
		{
			// Each value goes through Convert.ToString, so a database NULL becomes an empty
			// string; e.g. two columns holding 1 and x give "1;x".
			ArrayList ret = new ArrayList();
			using(IDataReader r = Export.ExecuteReader())
				while(r.Read())
				{
					string Zeile = "";
					foreach(string Spalte in Spalten)
						Zeile += (Zeile == "" ? "" : ";") + Convert.ToString(r[Spalte]);
					ret.Add(Zeile);
				}
			return ret;
		}

		[Fact]
		public void BelegnummernWerdenFortlaufendVergeben()
		{
			// Each Belegart counts on its own: invoice numbers 1 and 2 do not move the delivery
			// note counter, which still starts at 1.
			Assert.Equal(1, Kopfzeile.GetBelegnummer(_fd, Belegart.Rechnung));
			Assert.Equal(2, Kopfzeile.GetBelegnummer(_fd, Belegart.Rechnung));
			Assert.Equal(1, Kopfzeile.GetBelegnummer(_fd, Belegart.Lieferschein));
			// Called directly with 7 as its last argument, the command is expected to return 8.
			GetBelegNummerCommand cmd = new GetBelegNummerCommand(_Firma.Server, _fd.Tabellennamen, Belegart.Angebot, 7);
			Assert.Equal(8, cmd.ExecuteScalar());
		}

		[Fact]
		public void NächsteBelegnummerFolgtAuchDerGrößtenImArchiv()
		{
			NeuerAuftrag(Auftragsdaten.Müller);
			// Sets the invoice number of every order (here the only one) to 500 before archiving
			// it, so the archive holds the largest number and the next is 500 + 1 = 501.
			_Firma.Ausführen("UPDATE $AUFTRÄGE$ SET Rechnungsnummer = 500");
			Kopfzeile.Archivieren(_Firma.Server, _fd.Tabellennamen, (KopfzeileItemView)_fd.AuftragViewList(false)[0], Kopfzeilenart.Auftrag);
			Assert.Equal(501, Kopfzeile.GetBelegnummer(_fd, Belegart.Rechnung));
		}

		[Fact]
		public void BelegeWerdenMitKopfUndZeilenErstellt()
		{
			AuftragKopfzeile a = NeuerAuftrag(Auftragsdaten.Müller);
			DataSet ab = Beleg(a.AuftragsbestätigungErstellen(true, true), Belegart.Auftragsbestätigung);
			DataSet ls = Beleg(a.LieferscheinErstellen(true, true), Belegart.Lieferschein);
			AngebotKopfzeile Angebot = (AngebotKopfzeile)Auftragsdaten.MitZweiPositionen(new AngebotKopfzeile(_fd, false), _fd, Auftragsdaten.Müller);
			DataSet an = Beleg(Angebot.AngebotErstellen(true, true), Belegart.Angebot);
			BestellKopfzeile Bestellung = (BestellKopfzeile)Auftragsdaten.MitZweiPositionen(new BestellKopfzeile(_fd), _fd, Auftragsdaten.Lieferant);
			DataSet be = Beleg(Bestellung.BestellungErstellen(), Belegart.Bestellung);

			// Confirmation, delivery note, quote and purchase order each have their own counter,
			// so every heading ends in Nr. 1.
			Assert.Equal("Auftragsbestätigung Nr. 1", Kopf(ab)["Überschrift"]);
			Assert.Equal("Lieferschein Nr. 1", Kopf(ls)["Überschrift"]);
			Assert.Equal("Angebot Nr. 1", Kopf(an)["Überschrift"]);
			Assert.Equal("Bestellung Nr. 1", Kopf(be)["Überschrift"]);
			// The address is printed as name, street, and postcode with town, joined by \n; the
			// order uses the customer's address, the purchase order the supplier's.
			Assert.Equal("Hans Müller\nHauptstr. 1\n80331 München", Kopf(ls)["Anschrift"]);
			Assert.Equal("Holz AG\nWeg 3\n10115 Berlin", Kopf(be)["Anschrift"]);
			foreach(DataSet Gedruckt in new DataSet[] { ab, ls, an, be })
			{
				// All four documents show the same two positions, 3 × 10 = 30 and 2 × 50 = 100,
				// and the group name and remark keep their '&' unchanged.
				DataRowCollection z = Gedruckt.Tables["Positionszeilen"].Rows;
				Assert.Equal(2, z.Count);
				Assert.Equal("Schraube M6", z[0]["Text"]);
				Assert.Equal(3.0, z[0]["Menge"]);
				Assert.Equal(30.0, z[0]["Positionspreis"]);
				Assert.Equal("Schrauben & Muttern", z[0]["Warengruppe"]);
				Assert.Equal("Bitte & danke", z[0]["Zusatztext"]);
				Assert.Equal("Montage vor Ort", z[1]["Text"]);
				Assert.Equal(100.0, z[1]["Positionspreis"]);
			}
			// The delivery note was printed last, so its status is the one the order shows.
			Assert.Equal("Lieferschein gedruckt", ((KopfzeileItem)a).Status.Bezeichnung);
			BelegItemView v = (BelegItemView)_fd.BelegViewList(Belegart.Lieferschein)[0];
			Assert.Equal(1, v.Belegnummer);
			Assert.Equal(((KopfzeileItem)a).Verwaltungsnummer, v.Verwaltungsnummer);
		}

		[Fact]
		public void BestellungDrucktDenLiefertermin31Dezember2015AlsKW53Von2015()
		{
			// Stelle 12 'N': Liefertermin der Bestellung als Kalenderwoche
			_Firma.Ausführen("UPDATE $PROGRAMMEINSTELLUNGEN$ SET Wert = '0JJJNNJJJJJJNJJJJNJNNJJN' WHERE Kennung = 'BELEG_BESTELLUNG'");
			BestellKopfzeile Bestellung = (BestellKopfzeile)Auftragsdaten.MitZweiPositionen(new BestellKopfzeile(_fd), _fd, Auftragsdaten.Lieferant);
			((KopfzeileItem)Bestellung).Lieferdatum = new DateTime(2015, 12, 31);
			DataSet be = Beleg(Bestellung.BestellungErstellen(), Belegart.Bestellung);

			// In ISO 8601 weeks, 2015 began on a Thursday and so has 53 weeks, which puts 31
			// December 2015 in week 53 of 2015, not week 1 of 2016.
			Assert.Contains("Lieferdatum\nKW 53/2015\n", (string)Kopf(be)["Zusatzinformation"]);
		}

		[Fact]
		public void NeuerDruckNachÄnderungErsetztDenBelegDerselbenNummer()
		{
			AuftragKopfzeile a = NeuerAuftrag(Auftragsdaten.Müller);
			a.AuftragsbestätigungErstellen(true, true);
			// Printing again without a change makes no new document and returns Guid.Empty.
			Assert.Equal(Guid.Empty, a.AuftragsbestätigungErstellen(true, true));

			((PositionszeileItem)a.PositionszeileList[0]).Bestellmenge = 5;
			// After the quantity change, ResetState precedes the reprint; the test expects a new
			// document ID that keeps number 1 and replaces the old one, so the list still holds
			// one confirmation, now with 5.
			a.ResetState();
			Guid BelegID = a.AuftragsbestätigungErstellen(true, true);
			Assert.Equal(1, ((KopfzeileItem)a).Auftragsbestätigungsnummer);
			Assert.Equal(1, _fd.BelegViewList(Belegart.Auftragsbestätigung).Count);
			Assert.Equal(5.0, Beleg(BelegID, Belegart.Auftragsbestätigung).Tables["Positionszeilen"].Rows[0]["Menge"]);
		}

		[Fact]
		public void EinzelrechnungKommtInsJournalUndAufDieKonten()
		{
			AuftragKopfzeile a = NeuerAuftrag(Auftragsdaten.Müller);
			string MatchCode;
			int Nummer;
			DataSet re = Beleg(a.EinzelRechnungErstellen(DateTime.Today, out MatchCode, out Nummer), Belegart.Rechnung);
			Assert.Equal(1, Nummer);
			Assert.Equal("Rechnung Nr. 1", Kopf(re)["Überschrift"]);
			Assert.Equal(2, re.Tables["Positionszeilen"].Rows.Count);
			Assert.Equal("Rechnungsjournalsatz erstellt", ((KopfzeileItem)a).Status.Bezeichnung);

			RechnungsjournalViewList Journal = _fd.RechnungsjournalViewList();
			Assert.Equal(1, Journal.Count);
			RechnungsjournalItemView j = (RechnungsjournalItemView)Journal[0];
			Assert.Equal(1, j.Rechnungsnummer);
			Assert.Equal(Auftragsdaten.Müller, j.Kundennummer);
			Assert.Equal("Müller", j.Zuname);
			Assert.Equal("EUR", j.Währung);
			// 3 × 10 + 2 × 50 = 130 net, and 20 % tax is 26, giving 156 gross, which is also the
			// debit on account 10001 and the open amount.
			Assert.Equal(156, j.Bruttowert);
			Assert.Equal(26, j.USTBetrag);
			Assert.Equal(2, _fd.Kundeninformationen(((KopfzeileItem)a).Kunde).Count);
			KundenKontoItemView Konto = (KundenKontoItemView)_fd.KundenKontoViewList[0];
			Assert.Equal(Auftragsdaten.Müller, Konto.Konto);
			Assert.Equal(156, Konto.Soll);
			Assert.Equal(156, ((OffenePostenItemView)_fd.OffenePostenViewList(true, KontaktItemView.AlleAdressen)[0]).Offen);
			ProvisionViewList Provisionen = _fd.ProvisionViewList;
			// One commission entry per position, for the Vertreter1 that Anlegen gave customer
			// 10001; together they carry the 130 net, not the gross.
			Assert.Equal(2, Provisionen.Count);
			Assert.Equal(50001, ((ProvisionItemView)Provisionen[0]).Vertreter);
			Assert.Equal(130, ((ProvisionItemView)Provisionen[0]).Positionswert + ((ProvisionItemView)Provisionen[1]).Positionswert);
		}

		[Fact]
		public void SammelrechnungFasstDieLieferscheineZusammen()
		{
			ArrayList Aufträge = new ArrayList();
			// Two orders get delivery note numbers 900 and 901; with variant 1 the test expects
			// their positions order by order, rows 0 and 1 from 900 and rows 2 and 3 from 901.
			for(int i = 0; i < 2; i++)
			{
				AuftragKopfzeile a = NeuerAuftrag(Auftragsdaten.Müller);
				((KopfzeileItem)a).Lieferscheinnummer = 900 + i;
				a.Update();
				Aufträge.Add(a);
			}
			string MatchCode;
			int Nummer;
			Guid BelegID = AuftragKopfzeile.SammelrechnungErstellen(_fd, DateTime.Today, Aufträge, 1, out MatchCode, out Nummer);

			DataRowCollection z = Kopfzeile.SammelBeleg(_Firma.Server, _fd.Tabellennamen, BelegID, Belegart.Sammelrechnung).Tables["Positionszeilen"].Rows;
			Assert.Equal(4, z.Count);
			Assert.Equal(900, z[0]["Lieferscheinnummer"]);
			Assert.Equal("Montage vor Ort", z[1]["Text"]);
			Assert.Equal(901, z[3]["Lieferscheinnummer"]);
			RechnungsjournalViewList Journal = _fd.RechnungsjournalViewList();
			Assert.Equal(1, Journal.Count);
			Assert.Equal(Nummer, ((RechnungsjournalItemView)Journal[0]).Rechnungsnummer);
			// One journal entry covers both orders: 2 × 156 = 312.
			Assert.Equal(312, ((RechnungsjournalItemView)Journal[0]).Bruttowert);
			foreach(AuftragKopfzeile a in Aufträge)
			{
				a.Refresh(((KopfzeileItem)a).Verwaltungsnummer, _fd.Konstanten);
				Assert.Equal(Nummer, ((KopfzeileItem)a).Rechnungsnummer);
				Assert.Equal("Rechnungsjournalsatz erstellt", ((KopfzeileItem)a).Status.Bezeichnung);
			}
			// Two customer-information entries per order, as after a single invoice, give 4.
			Assert.Equal(4, _fd.Kundeninformationen(((KopfzeileItem)(AuftragKopfzeile)Aufträge[0]).Kunde).Count);
			// With no Bestand set in Anlegen, the test expects 2 × 3 screws to bring the stock to
			// −6.
			Assert.Equal(-6, Auftragsdaten.Artikel(_fd, "4711").Bestand);
		}

		[Fact]
		public void DetaillierteSammelrechnungFasstGleichePositionenZusammen()
		{
			ArrayList Aufträge = new ArrayList();
			Aufträge.Add(NeuerAuftrag(Auftragsdaten.Müller));
			Aufträge.Add(NeuerAuftrag(Auftragsdaten.Müller));
			string MatchCode;
			int Nummer;
			// Variant 2 merges equal positions across the orders: 3 + 3 = 6 screws at 60, and 2 +
			// 2 = 4 for the text block.
			Guid BelegID = AuftragKopfzeile.SammelrechnungErstellen(_fd, DateTime.Today, Aufträge, 2, out MatchCode, out Nummer);

			DataSet Rechnung = Kopfzeile.SammelBeleg(_Firma.Server, _fd.Tabellennamen, BelegID, Belegart.Rechnung);
			DataRowCollection z = Rechnung.Tables["Positionszeilen"].Rows;
			Assert.Equal(2, z.Count);
			Assert.Equal(6.0, z[0]["Menge"]);
			Assert.Equal(60.0, z[0]["Positionspreis"]);
			Assert.Equal(4.0, z[1]["Menge"]);
			// These orders have no delivery note number set, and the Lieferscheine field is
			// expected to hold today's date as dd.MM.yy.
			Assert.Equal(DateTime.Today.ToString("dd.MM.yy"), Kopf(Rechnung)["Lieferscheine"]);
		}

		[Fact]
		public void TagesjournalZeigtNurNochNichtAusgedruckteRechnungen()
		{
			// Invoice 1 goes to customer 10001 and invoice 2 to customer 10002, in this order.
			NeuerAuftrag(Auftragsdaten.Müller).EinzelRechnungErstellen(DateTime.Today);
			NeuerAuftrag(Auftragsdaten.Maier).EinzelRechnungErstellen(DateTime.Today);
			RechnungsjournalViewList Täglich = _fd.RechnungsjournalViewList(0, 999999, RechnungsjournalVariante.Täglich);
			Assert.Equal(2, Täglich.Count);

			// Marking both entries with status 'A' removes them from the daily variant; the Alle
			// variant still finds them, here limited to invoice numbers 2 to 2.
			Rechnungsjournal.SetJournalEintragStatus(_Firma.Server, _fd.Tabellennamen, Täglich, 'A');
			Assert.Equal(0, _fd.RechnungsjournalViewList(0, 999999, RechnungsjournalVariante.Täglich).Count);
			RechnungsjournalViewList Alle = _fd.RechnungsjournalViewList(2, 2, RechnungsjournalVariante.Alle);
			Assert.Equal(1, Alle.Count);
			Assert.Equal("Maier", ((RechnungsjournalItemView)Alle[0]).Zuname);
			Assert.Equal("A", ((RechnungsjournalItemView)Alle[0]).Status);
		}

		[Fact]
		public void ExportFürOrlandoListetKontenUndBuchungenDerRechnungen()
		{
			NeuerAuftrag(Auftragsdaten.Müller).EinzelRechnungErstellen(DateTime.Today);
			// auch archivierte Rechnungen gehen in die Buchhaltung
			Kopfzeile.Archivieren(_Firma.Server, _fd.Tabellennamen, (KopfzeileItemView)_fd.AuftragViewList(false)[0], Kopfzeilenart.Auftrag);

			// Only customer 10001 has an invoice, and its account is the VerrechnungskontoFIBU
			// 200001 from Anlegen, not the customer number.
			ArrayList Konten = Zeilen(new ExportAdressen_OrlandoCommand(_Firma.Server, _fd.Tabellennamen, DateTime.Today),
				"Personenkontonummer", "Name1", "Postleitzahl", "Ort", "Nationenkennzeichen", "Zahlungskonditionen");
			Assert.Equal(new object[] { "200001;Müller Hans;80331;München;A;1" }, Konten.ToArray());
			ArrayList Buchungen = Zeilen(new ExportBuchungssätze_OrlandoCommand(_Firma.Server, _fd.Tabellennamen, DateTime.Today),
				"Sollkonto", "Habenkonto", "Belegnummer", "Belegart", "Buchungstext", "Bruttobetrag", "Mwstbetrag", "Mwstprozent");
			// 36 gross with 6 tax matches 30 net at 20 %, booked from 200001 to revenue account
			// 4000.
			Assert.Equal(new object[] { "200001;4000;1;1;AR: Müller Hans;36;6;20" }, Buchungen.ToArray());
			// With yesterday's date nothing is exported, since the invoice is dated today.
			Assert.Empty(Zeilen(new ExportBuchungssätze_OrlandoCommand(_Firma.Server, _fd.Tabellennamen, DateTime.Today.AddDays(-1)), "Sollkonto"));
		}

		[Fact]
		public void SpeditionsdatenWerdenMitDemAuftragGespeichertUndZumLieferscheinGelesen()
		{
			// The switch is set before the order is built; the shipping data entered on the order
			// are then saved when the delivery note is created.
			_Firma.Ausführen("UPDATE $KONSTANTEN$ SET Wert = 'SPEDITION' WHERE Kennung = 'PRJSCHALTER' AND Nummer = 2");
			AuftragKopfzeile a = NeuerAuftrag(Auftragsdaten.Müller);
			SpeditionKopfDatenItem Eingabe = a.SpeditionKopfDaten;
			Eingabe.Zeichen1 = "Z1";
			Eingabe.Anzahl1 = "3";
			a.LieferscheinErstellen(true, true);

			SpeditionKopfDaten s = new SpeditionKopfDaten(_fd);
			// RefreshLieferschein takes a delivery note number: 1 finds the saved data with the
			// customer's address, while 2 does not exist and is expected to leave
			// VerwaltungsNummer at 0.
			s.RefreshLieferschein(1);
			SpeditionKopfDatenItem Gelesen = s;
			Assert.Equal(1, Gelesen.VerwaltungsNummer);
			Assert.Equal("Hans Müller\nHauptstr. 1\n80331 München", Gelesen.Empfaenger);
			Assert.Equal("Z1", Gelesen.Zeichen1);
			Assert.Equal("3", Gelesen.Anzahl1);
			s.RefreshLieferschein(2);
			Assert.Equal(0, ((SpeditionKopfDatenItem)s).VerwaltungsNummer);
		}
	}
}
