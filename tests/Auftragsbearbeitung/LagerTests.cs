/*
 * Tests stock bookings: manual movements as the Lagerbewegung screen writes them, booking and
 * reversing an order's delivered quantity, and piece lists (Stücklängen) that set a position's
 * quantity. As in the header tests, each test gets its own seeded TestFirma from the constructor
 * and releases it in Dispose. Buchen is the common write path; Bestand and ArtikelView reload the
 * article on every call, so the assertions see stored stock and prices.
 */
using System;
using DAL.Artikel;
using DAL.Auftrag;
using DAL.Firmendaten;
using DAL.Konstante;
using DAL.Lagerbuchhaltung;
using Xunit;

namespace GalleLin.Tests.Auftragsbearbeitung
{
	public class LagerTests : IDisposable
	{
		private readonly TestFirma _Firma = new TestFirma("gallelin_test_lager");
		private readonly FirmenDaten _fd;

		public LagerTests()
		{
			_fd = _Firma.FirmenDaten;
			Auftragsdaten.Anlegen(_Firma);
		}

		public void Dispose()
		{
			_Firma.Dispose();
		}

		// Eine von Hand erfasste Lagerbewegung, wie die Lagerbewegungsmaske sie speichert
		private void Buchen(KonstanteItemView Satzart, string Artikelnummer, double Menge, double Einkaufspreis)
		{
			// New starts an empty record; the same object is then filled through its
			// LagerbewegungItem view, and Update stores the movement and changes the article's
			// stock and cost price, as the tests below show.
			Lagerbewegung lb = new Lagerbewegung(_fd);
			lb.New();
			LagerbewegungItem lbi = lb;
			lbi.Satzart = Satzart;
			lb.Artikel = Auftragsdaten.Artikel(_fd, Artikelnummer);
			lbi.Menge = Menge;
			lbi.Einkaufspreis = Einkaufspreis;
			lb.Update();
		}

		private double Bestand(string Artikelnummer)
		{
			// Reads the article fresh each time, so the value reflects the last Update.
			return Auftragsdaten.Artikel(_fd, Artikelnummer).Bestand;
		}

		private ArtikelItemView ArtikelView(string Artikelnummer)
		{
			return new ArtikelItemView((ArtikelItem)Auftragsdaten.Artikel(_fd, Artikelnummer));
		}

		[Fact]
		public void WarenzugangSchreibtDieLagermengeFort()
		{
			Buchen(_fd.Programmsteuerkonstanten.Warenzugang, "815", 12, 1.5);

			// Stock 12 and Einstandspreis 1.5 come straight from the first receipt.
			Assert.Equal(12, Bestand("815"));
			Assert.Equal(1.5, ((ArtikelItem)Auftragsdaten.Artikel(_fd, "815")).Einstandspreis);
			LagermengenViewList Lagermengen = new LagermengenViewList(_fd, Auftragsdaten.Mutter);
			Assert.Equal(1, Lagermengen.Count);
			// The receipt was booked to warehouse 1, and the stock list for Auftragsdaten.Mutter
			// shows exactly that one entry.
			Assert.Equal(1, ((LagermengenItemView)Lagermengen[0]).Lagernummer);
			Assert.Equal(12, ((LagermengenItemView)Lagermengen[0]).Bestand);
			LagerbewegungViewList Bewegungen = _fd.LagerbewegungViewList;
			Assert.Equal(1, Bewegungen.Count);
			LagerbewegungItemView b = (LagerbewegungItemView)Bewegungen[0];
			Assert.Equal("815", b.Artikelnummer);
			Assert.Equal("Warenzugang", b.Satzart);
			Assert.Equal(12, b.Menge);
		}

		[Fact]
		public void VorzeichenDerMengeFolgtDerSatzart()
		{
			// The sign of the entered quantity is ignored: receipt −10 counts +10, issue 4 counts
			// −4, consumption 1 counts −1, leaving 10 − 4 − 1 = 5.
			Buchen(_fd.Programmsteuerkonstanten.Warenzugang, "815", -10, 1);
			Buchen(_fd.Programmsteuerkonstanten.Warenabgang, "815", 4, 1);
			Buchen(_fd.Programmsteuerkonstanten.Wareneinsatz, "815", 1, 1);
			Assert.Equal(5, Bestand("815"));
		}

		[Fact]
		public void WarenzugangMitteltDenEinstandspreis()
		{
			Buchen(_fd.Programmsteuerkonstanten.Warenzugang, "815", 12, 1.5);
			Buchen(_fd.Programmsteuerkonstanten.Warenzugang, "815", 12, 3.5);
			Assert.Equal(24, Bestand("815"));
			// Moving average: (12 × 1.5 + 12 × 3.5) / 24 = 60 / 24 = 2.5.
			Assert.Equal(2.5, ((ArtikelItem)Auftragsdaten.Artikel(_fd, "815")).Einstandspreis);
		}

		[Fact]
		public void AuftragVerbuchenBuchtDieLiefermengeAusUndLöschenZurück()
		{
			AuftragKopfzeile a = (AuftragKopfzeile)Auftragsdaten.MitZweiPositionen(new AuftragKopfzeile(_fd, false), _fd, Auftragsdaten.Müller);
			// The delivery note is created first; its number is what the movement later carries as
			// Belegnummer.
			a.LieferscheinErstellen(true, true);
			LagerbewegungVerbuchen Verbuchen = new LagerbewegungVerbuchen(_fd);
			Verbuchen.AuftragVerbuchen(a, true);
			// erneut verbucht ersetzt die Buchung des Auftrags
			Verbuchen.AuftragVerbuchen(a, true);

			// Three pieces of 4711 go out as −3; booking twice still gives −3 and a single
			// movement instead of −6 and two movements.
			Assert.Equal(-3, Bestand("4711"));
			LagerbewegungViewList Bewegungen = _fd.LagerbewegungViewList;
			Assert.Equal(1, Bewegungen.Count);
			LagerbewegungItemView b = (LagerbewegungItemView)Bewegungen[0];
			Assert.Equal("Warenabgang", b.Satzart);
			Assert.Equal(-3, b.Menge);
			Assert.Equal(((KopfzeileItem)a).Lieferscheinnummer, b.Belegnummer);
			Assert.Equal(((KopfzeileItem)a).Verwaltungsnummer, b.Auftragsnummer);

			// AuftragLoeschen reverses the order's booking and brings the stock back to 0.
			Verbuchen.AuftragLoeschen(a);
			Assert.Equal(0, Bestand("4711"));
		}

		[Fact]
		public void StücklisteWirdGespeichertUndVonDerPositionÜbernommen()
		{
			ArtikelItemView Schraube = ArtikelView("4711");
			Stücklängen s = new Stücklängen(_fd);
			s.New(Schraube, 0, "");
			StücklängenItem si = s;
			si.Stück1 = 2;
			si.Menge1 = 1.5;
			si.Stück2 = 1;
			si.Menge2 = 3;
			s.Update();

			StücklängenViewList Liste = _fd.StücklängenViewList(Schraube, true);
			Assert.Equal(1, Liste.Count);
			StücklängenItemView v = (StücklängenItemView)Liste[0];
			Assert.Equal("4711", v.Artikelnummer);
			Assert.Equal("keine 1", v.Bezeichnung);
			// GesamtMenge = 2 × 1.5 + 1 × 3 = 6; the default Bezeichnung is 'keine' followed by
			// the list number.
			Assert.Equal(6, v.GesamtMenge);

			Stücklängen Gelesen = new Stücklängen(_fd);
			Gelesen.Refresh(v);
			((StücklängenItem)Gelesen).Menge1 = 2;
			Gelesen.Update();
			Gelesen.Refresh(v);
			// After Menge1 = 2 the total is 2 × 2 + 1 × 3 = 7, which Text shows along with each
			// count and length.
			Assert.Equal("1 keine 1 (= 7)  2 2 1 3", ((StücklängenItem)Gelesen).Text);

			AuftragKopfzeile a = (AuftragKopfzeile)Auftragsdaten.MitZweiPositionen(new AuftragKopfzeile(_fd, false), _fd, Auftragsdaten.Müller);
			((PositionszeileItem)a.PositionszeileList[0]).Stücklängen = new StücklängenItemView((StücklängenItem)Gelesen);
			a.Update();
			a.Refresh(((KopfzeileItem)a).Verwaltungsnummer, _fd.Konstanten);
			PositionszeileItem p = (PositionszeileItem)a.PositionszeileList[0];
			Assert.Equal(v.ID, p.Stücklängen.ID);
			Assert.Equal(7, p.Bestellmenge);
			// benutzte Stücklisten bietet die Auswahl nicht mehr an
			Assert.Equal(0, _fd.StücklängenViewList(Schraube, true).Count);
		}

		[Fact]
		public void NeueStücklisteZähltNummerUndBezeichnungWeiter()
		{
			Stücklängen s = new Stücklängen(_fd);
			s.New(ArtikelView("4711"), 0, "");
			// The first list gets number 1 and the default name 'keine 1'.
			Assert.Equal(1, ((StücklängenItem)s).Nummer);
			Assert.Equal("keine 1", ((StücklängenItem)s).Bezeichnung);
			((StücklängenItem)s).Bezeichnung = "Stab 1";
			s.Update();

			s.New(ArtikelView("4711"), 0, "");
			// The next list for the same article keeps the stem of the last name and adds the new
			// number, so 'Stab 1' is followed by 'Stab 2'.
			Assert.Equal("Stab 2", ((StücklängenItem)s).Bezeichnung);
			s.Update();
			s.New(ArtikelView("815"), 0, "");
			// Numbers count across articles, so the first list for 815 is number 3 and gets the
			// default name again.
			Assert.Equal(3, ((StücklängenItem)s).Nummer);
			Assert.Equal("keine 3", ((StücklängenItem)s).Bezeichnung);
		}
	}
}
