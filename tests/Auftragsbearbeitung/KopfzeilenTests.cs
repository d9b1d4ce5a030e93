/*
 * Tests that order, offer, purchase and material headers (Kopfzeile subclasses) are saved,
 * reloaded, changed and deleted together with their position lines in a test database. xUnit
 * builds a new class instance for every test, so each test gets a fresh TestFirma, seeded by
 * Auftragsdaten.Anlegen in the constructor and released in Dispose. NeuerAuftrag and the direct
 * MitZweiPositionen calls create the same two positions, so the expected total is always 130: 3 ×
 * 10 for article 4711 plus 2 × 50 for the text line. Reading back goes through a second, fresh
 * header object and Refresh, so the assertions check stored data rather than the instance that was
 * saved.
 */
using System;
using System.Collections;
using DAL.Auftrag;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Firmendaten;
using DAL.Kontakt;
using Xunit;

namespace GalleLin.Tests.Auftragsbearbeitung
{
	public class KopfzeilenTests : IDisposable
	{
		/// <summary>
		/// Created anew with each class instance, and so once per test; the constructor takes
		/// FirmenDaten from it and Dispose releases it.
		/// </summary>
		private readonly TestFirma _Firma = new TestFirma("gallelin_test_auftrag");
		private readonly FirmenDaten _fd;

		public KopfzeilenTests()
		{
			_fd = _Firma.FirmenDaten;
			// Seeds the customers, supplier and articles the assertions name (Müller, Maier, Holz
			// AG, 4711), so it must run before any header is created.
			Auftragsdaten.Anlegen(_Firma);
		}

		public void Dispose()
		{
			_Firma.Dispose();
		}

		private AuftragKopfzeile NeuerAuftrag(int Kundennummer)
		{
			// MitZweiPositionen fills and stores the header and returns it typed as the base
			// class, hence the cast; the Verwaltungsnummer is readable on the returned object.
			return (AuftragKopfzeile)Auftragsdaten.MitZweiPositionen(new AuftragKopfzeile(_fd, false), _fd, Kundennummer);
		}

		private static PositionszeileItem Position(Kopfzeile kz, int i)
		{
			// PositionszeileList is untyped, so each access casts; the index is zero-based in
			// insertion order, 0 being the article line and 1 the text line.
			return (PositionszeileItem)kz.PositionszeileList[i];
		}

		[Fact]
		public void KopfzeilenAllerArtenWerdenMitIhrenPositionenGespeichertUndGelesen()
		{
			Kopfzeile[] Neu = { new AuftragKopfzeile(_fd, false), new AngebotKopfzeile(_fd, false), new BestellKopfzeile(_fd), new MaterialerfassungKopfzeile(_fd) };
			Kopfzeile[] Gelesen = { new AuftragKopfzeile(_fd, false), new AngebotKopfzeile(_fd, false), new BestellKopfzeile(_fd), new MaterialerfassungKopfzeile(_fd) };
			// Each kind counts its own Verwaltungsnummer, so all four get number 1; the purchase
			// order goes to the supplier, which is why its Zuname is Holz AG rather than Müller.
			for(int i = 0; i < Neu.Length; i++)
			{
				bool Bestellung = Neu[i] is BestellKopfzeile;
				Auftragsdaten.MitZweiPositionen(Neu[i], _fd, Bestellung ? Auftragsdaten.Lieferant : Auftragsdaten.Müller);
				// Loads by number into the matching empty object of the second array, so the
				// checks below see what the database returned, including the '&' in the remark.
				Gelesen[i].Refresh(((KopfzeileItem)Neu[i]).Verwaltungsnummer, _fd.Konstanten);

				KopfzeileItem k = Gelesen[i];
				Assert.Equal(1, k.Verwaltungsnummer);
				Assert.Equal(Bestellung ? "Holz AG" : "Müller", k.Zuname);
				// 130 = 3 × 10 + 2 × 50 from the two positions.
				Assert.Equal(130, k.Auftragswert);
				Assert.Equal(2, Gelesen[i].PositionszeileList.Count);
				Assert.Equal("4711", Position(Gelesen[i], 0).Artikel.ArtikelnummerView);
				Assert.Equal(3, Position(Gelesen[i], 0).Bestellmenge);
				Assert.Equal(10, Position(Gelesen[i], 0).Preis);
				Assert.Equal("Bitte & danke", Position(Gelesen[i], 0).Bemerkung);
				Assert.Equal("Montage vor Ort", Position(Gelesen[i], 1).Text);
				Assert.Equal(2, Position(Gelesen[i], 1).Bestellmenge);
				Assert.Equal(50, Position(Gelesen[i], 1).Preis);
			}
			// One row in each list shows that the four kinds were stored in four separate lists.
			Assert.Equal(1, _fd.AuftragViewList(false).Count);
			Assert.Equal(1, _fd.AngebotViewList(KontaktItemView.KeineAdresse, false).Count);
			Assert.Equal(1, _fd.BestellViewList(KontaktItemView.KeineAdresse).Count);
			Assert.Equal(1, _fd.MaterialViewList(KontaktItemView.KeineAdresse).Count);
		}

		[Fact]
		public void GeänderteKopfzeileWirdSoGespeichertUndMitPositionenGelöscht()
		{
			int Nummer = ((KopfzeileItem)NeuerAuftrag(Auftragsdaten.Müller)).Verwaltungsnummer;
			AuftragKopfzeile a = new AuftragKopfzeile(_fd, false);
			a.Refresh(Nummer, _fd.Konstanten);
			// Changes the article line's quantity and drops the text line before Update, which has
			// to write both the change and the removal.
			Position(a, 0).Bestellmenge = 4;
			a.PositionszeileList.RemoveAt(1);
			a.Update();

			AuftragKopfzeile b = new AuftragKopfzeile(_fd, false);
			b.Refresh(Nummer, _fd.Konstanten);
			Assert.Single(b.PositionszeileList);
			Assert.Equal(4, Position(b, 0).Bestellmenge);
			// The new total of 40 = 4 × 10 comes from the one remaining line.
			Assert.Equal(40, ((KopfzeileItem)b).Auftragswert);

			b.Delete();
			Assert.Equal(0, _fd.AuftragViewList(false).Count);
			// Counting position rows directly in the table shows that Delete removed the positions
			// as well as the header; ReplaceTablenames resolves the $…$ name.
			Assert.Equal(0, Convert.ToInt32(_Firma.Server.ExecuteScalar(_fd.Tabellennamen.ReplaceTablenames("SELECT COUNT(*) FROM $AUFTRAGSPOSITIONEN$"))));
		}

		[Fact]
		public void KundeMitBruttopreisenBekommtDenNettoVerkaufspreisZuzüglichSteuer()
		{
			// Artikel 4711: Verkaufspreis 10,- netto, 20 % Umsatzsteuer
			_Firma.Ausführen("UPDATE $KUNDENZUSATZDATEN$ SET BN_Preis = 1 WHERE KundenID = '" + Auftragsdaten.MüllerID + "'");
			// The customer's BN_Preis = 1 makes new positions gross: PreisNetto keeps 10 while
			// Preis becomes 10 × 1.2 = 12, both compared to six decimals.
			AuftragKopfzeile a = NeuerAuftrag(Auftragsdaten.Müller);

			Assert.True(Position(a, 0).BruttoNetto);
			Assert.Equal(10, Position(a, 0).PreisNetto, 6);
			Assert.Equal(12, Position(a, 0).Preis, 6);
		}

		[Fact]
		public void BlätternFindetDieNächsteUndVorigeKopfzeileDesKunden()
		{
			// Orders 1 (Müller), 2 (Maier) and 3 (Müller) are created in this order, so their
			// numbers are known below.
			NeuerAuftrag(Auftragsdaten.Müller);
			KontaktItemView Maier = ((KopfzeileItem)NeuerAuftrag(Auftragsdaten.Maier)).Kunde;
			KontaktItemView Müller = ((KopfzeileItem)NeuerAuftrag(Auftragsdaten.Müller)).Kunde;
			AuftragKopfzeile a = new AuftragKopfzeile(_fd, false);

			// Browsing with a customer skips the other customers' headers: next after 1 for Müller
			// jumps over Maier's 2 to 3, and prev from 3 goes back to 1.
			a.Refresh(Müller, 1, FetchDirection.next, _fd.Konstanten);
			Assert.Equal(3, ((KopfzeileItem)a).Verwaltungsnummer);
			a.Refresh(Müller, 3, FetchDirection.prev, _fd.Konstanten);
			Assert.Equal(1, ((KopfzeileItem)a).Verwaltungsnummer);
			// Without a customer, prev from 3 lands on 2, Maier's order.
			a.Refresh(3, FetchDirection.prev, _fd.Konstanten);
			Assert.Equal("Maier", ((KopfzeileItem)a).Zuname);
			// Maier has no header after 3, so the object is left Empty.
			a.Refresh(Maier, 3, FetchDirection.next, _fd.Konstanten);
			Assert.True(a.Empty);
		}

		[Fact]
		public void AngebotWirdAlsAuftragKopiert()
		{
			AngebotKopfzeile Angebot = (AngebotKopfzeile)Auftragsdaten.MitZweiPositionen(new AngebotKopfzeile(_fd, false), _fd, Auftragsdaten.Müller);
			// Copy creates a new order for the offer's customer and returns its view; the offer
			// itself stays, as the final count shows.
			KopfzeileItemView Kopie = Angebot.Copy(((KopfzeileItem)Angebot).Kunde, Kopfzeilenart.Auftrag, false, _fd);

			AuftragKopfzeile a = new AuftragKopfzeile(_fd, false);
			a.Refresh(Kopie, _fd.Konstanten);
			Assert.Equal(Auftragsdaten.Müller, ((KopfzeileItem)a).Kunde.Nummer);
			Assert.Equal(2, a.PositionszeileList.Count);
			Assert.Equal("4711", Position(a, 0).Artikel.ArtikelnummerView);
			Assert.Equal(130, ((KopfzeileItem)a).Auftragswert);
			Assert.Equal(1, _fd.AngebotViewList(KontaktItemView.KeineAdresse, false).Count);
		}

		[Fact]
		public void ArchivierenKopiertKopfzeileMitPositionenUndHoltSieZurück()
		{
			NeuerAuftrag(Auftragsdaten.Müller);
			Auftragsdaten.MitZweiPositionen(new AngebotKopfzeile(_fd, false), _fd, Auftragsdaten.Müller);
			// Index 0 works because each list holds exactly one header at this point.
			KopfzeileItemView Auftrag = (KopfzeileItemView)_fd.AuftragViewList(false)[0];
			KopfzeileItemView Angebot = (KopfzeileItemView)_fd.AngebotViewList(KontaktItemView.KeineAdresse, false)[0];

			// kopiert, unverändert; ein zweites Archivieren ersetzt die Kopie
			Assert.Equal(1, Kopfzeile.Archivieren(_Firma.Server, _fd.Tabellennamen, Auftrag, Kopfzeilenart.Auftrag));
			// Archiving the same order a second time still reports one row and leaves one archived
			// order, so the copy is replaced rather than added.
			Assert.Equal(1, Kopfzeile.Archivieren(_Firma.Server, _fd.Tabellennamen, Auftrag, Kopfzeilenart.Auftrag));
			Assert.Equal(1, Kopfzeile.Archivieren(_Firma.Server, _fd.Tabellennamen, Angebot, Kopfzeilenart.Angebot));
			// Archiving copies: the live list (false) keeps its order while the archive list
			// (true) now has one as well.
			Assert.Equal(1, _fd.AuftragViewList(false).Count);
			Assert.Equal(1, _fd.AuftragViewList(true).Count);
			Assert.Equal(1, _fd.AngebotViewList(KontaktItemView.KeineAdresse, false).Count);
			// Archive headers, constructed with true, read the copied positions through the same
			// view.
			AuftragKopfzeile ArchivAuftrag = new AuftragKopfzeile(_fd, true);
			ArchivAuftrag.Refresh(Auftrag, _fd.Konstanten);
			Assert.Equal(2, ArchivAuftrag.PositionszeileList.Count);
			AngebotKopfzeile ArchivAngebot = new AngebotKopfzeile(_fd, true);
			ArchivAngebot.Refresh(Angebot, _fd.Konstanten);
			Assert.Equal(2, ArchivAngebot.PositionszeileList.Count);

			// der gelöschte Auftrag kommt aus dem Archiv zurück
			AuftragKopfzeile a = new AuftragKopfzeile(_fd, false);
			a.Refresh(Auftrag, _fd.Konstanten);
			a.Delete();
			Assert.Equal(0, _fd.AuftragViewList(false).Count);
			// Kopfzeilenart.Archivauftrag copies in the other direction, from the archive back
			// into the live tables, so the deleted order returns with both positions.
			Assert.Equal(1, Kopfzeile.Archivieren(_Firma.Server, _fd.Tabellennamen, Auftrag, Kopfzeilenart.Archivauftrag));
			a = new AuftragKopfzeile(_fd, false);
			a.Refresh(Auftrag, _fd.Konstanten);
			Assert.Equal(2, a.PositionszeileList.Count);
		}

		[Fact]
		public void AuftragslisteZeigtDieKopfzeilenUndFindetSieNachNummer()
		{
			NeuerAuftrag(Auftragsdaten.Müller);
			KontaktItemView Maier = ((KopfzeileItem)NeuerAuftrag(Auftragsdaten.Maier)).Kunde;

			KopfzeileViewList Liste = _fd.AuftragViewList(false);
			Assert.Equal(2, Liste.Count);
			// IndexOf takes the Verwaltungsnummer, here 2 for Maier's order, the second one
			// created.
			KopfzeileItemView v = (KopfzeileItemView)Liste[Liste.IndexOf(2)];
			Assert.Equal(Auftragsdaten.Maier, v.Kundennummer);
			Assert.Equal("Auftrag erfasst", v.Status);
			Assert.Equal(130, v.NettoAuftragswert);
			// ToString starts with the document label and number, then the name, each on its own
			// line.
			Assert.StartsWith("Rechnung Nr. 2\nMaier Eva\n", v.ToString());
			// Passing a customer narrows the list to that customer's one order.
			Assert.Equal(1, _fd.AuftragViewList(Maier, false).Count);
		}

		[Fact]
		public void VergleicherOrdnenAufträgeNachKundeUndRechnungsempfänger()
		{
			AuftragKopfzeile Müller1 = NeuerAuftrag(Auftragsdaten.Müller);
			AuftragKopfzeile Maier = NeuerAuftrag(Auftragsdaten.Maier);
			AuftragKopfzeile Müller2 = NeuerAuftrag(Auftragsdaten.Müller);
			// The list starts out of order, so Sort has to move Maier.
			ArrayList Aufträge = new ArrayList(new object[] { Maier, Müller1, Müller2 });

			Aufträge.Sort(new KopfzeileKundennummerComparer());
			// Maier ends last, so Müller's customer number sorts before Maier's and both Müller
			// orders come first.
			Assert.Same(Maier, Aufträge[2]);

			// Müller2 geht an die Rechnungsanschrift Maier: nach Rechnungsempfänger steht Müller1 allein vorn
			((KopfzeileItem)Müller2).RechnungsanschriftID = new Guid(Auftragsdaten.MaierID);
			Aufträge = new ArrayList(new object[] { Müller2, Maier, Müller1 });
			Aufträge.Sort(new KopfzeileRechnungsempfaengernIDComparer());
			Assert.Same(Müller1, Aufträge[0]);
		}
	}
}
