/*
 * Drives the stock screens through named fields and shortcuts against a test firm filled by
 * Auftragsdaten, then reads the result back through FirmenDaten lists or a reloaded header. Each
 * test keeps its shown form in _Fenster, which Dispose closes before the firm; a test that moves
 * to a second screen disposes the first.
 */
using System;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Common;
using DAL.Firmendaten;
using DAL.Lagerbuchhaltung;
using DAL.Lagerbuchhaltung.Forms;
using GalleLin.Tests.Auftragsbearbeitung;
using Xunit;

namespace GalleLin.Tests.Hauptprogramm
{
	/// <summary>
	/// Das Lager (Menü "Lager" von GalleLin): Lagerbewegung mit ihrer Übersicht, Stücklängen und Materialpreise
	/// aktualisieren, jeder Bildschirm wie das Hauptfenster ihn anlegt, bedient über seine Felder und Menüpunkte.
	/// </summary>
	public class LagerBildschirmeTests : IDisposable
	{
		/// <summary>
		/// xUnit creates one instance per fact, so each fact gets its own firm, and _fd holds its
		/// FirmenDaten.
		/// </summary>
		private readonly TestFirma _Firma = new TestFirma("gallelin_test_lagerbildschirme");
		private readonly FirmenDaten _fd;
		private Form _Fenster = null;

		public LagerBildschirmeTests()
		{
			_fd = _Firma.FirmenDaten;
			Auftragsdaten.Anlegen(_Firma);
		}

		public void Dispose()
		{
			if(_Fenster != null)
				_Fenster.Dispose();
			_Firma.Dispose();
		}

		// Ein Warenzugang von 5 Stück 4711 ins Lager 1; die Übersicht zeigt ihn
		[Fact]
		public void LagerbewegungErfassen()
		{
			LagerbewegungsControl c = new LagerbewegungsControl(_fd);
			_Fenster = Bedienung.Zeigen(c);
			Bedienung.Wählen(c, "ComboBoxSatzart", "Warenzugang");
			Bedienung.Eingeben(c, "TextBoxArtikelnummer", "4711");
			Bedienung.Wählen(c, "ComboBoxVerrechnungsmengeEinheit", "Stk");
			Bedienung.Eingeben(c, "TextBoxMenge", "5");
			// F6 saves the movement and must open no dialog.
			Assert.Empty(Bedienung.MenüMitDialogen(c, Shortcut.F6));

			LagerbewegungViewList Bewegungen = _fd.LagerbewegungViewList;
			Assert.Equal(1, Bewegungen.Count);
			LagerbewegungItemView b = (LagerbewegungItemView)Bewegungen[0];
			// Compared after Trim, so padding in the stored article number does not matter.
			Assert.Equal("4711", b.Artikelnummer.Trim());
			Assert.Equal(5, b.Menge);

			LagerbewegungenÜbersichtControl Übersicht = new LagerbewegungenÜbersichtControl(_fd);
			// The entry screen is disposed before the overview is shown.
			_Fenster.Dispose();
			_Fenster = Bedienung.Zeigen(Übersicht);
			Assert.Contains("Schraube M6", Bedienung.Zeile(Übersicht, "LagerbewegungItemListView", 0));
		}

		// Neue Stücklängen für den im Dialog gewählten Artikel (mit Einzelstückverwaltung): 3 Stück zu 2,5 und 2 Stück zu 1
		[Fact]
		public void StücklängenErfassen()
		{
			// Turns on single-piece handling for the article; the Enabled check below expects the
			// edit control to be usable for it.
			_Firma.Ausführen("UPDATE $ARTIKEL$ SET EinzelstueckVerwaltung = 1 WHERE ID = '" + Auftragsdaten.Schraube + "'");
			StücklängenControl c = new StücklängenControl(_fd);
			_Fenster = Bedienung.Zeigen(c);
			// F2 opens the article selection, and the Return passed along confirms it; that is the
			// only dialog reported.
			Assert.StartsWith("ArtikelSelectDialog", (string)Assert.Single(Bedienung.MenüMitDialogen(c, Shortcut.F2, Keys.Return)));
			Control Edit = Bedienung.Feld(c, "StücklängenEditControl");
			Assert.True(Edit.Enabled);
			Bedienung.Eingeben(Edit, "TextBoxStück1", "3");
			Bedienung.Eingeben(Edit, "TextBoxMenge1", "2,5");
			Bedienung.Eingeben(Edit, "TextBoxStück2", "2");
			Bedienung.Eingeben(Edit, "TextBoxMenge2", "1");
			Bedienung.Menü(c, Shortcut.F6);

			StücklängenViewList Liste = _fd.StücklängenViewList();
			Assert.Equal(1, Liste.Count);
			StücklängenItemView s = (StücklängenItemView)Liste[0];
			Assert.Equal(1, s.Nummer);
			// Pieces times length, summed: 3 × 2.5 + 2 × 1 = 9.5.
			Assert.Equal(9.5, s.GesamtMenge);
			Assert.Contains(s.Bezeichnung, Bedienung.Zeile(c, "ListViewStücklängene", 0));
		}

		// Der Nettopreis der letzten Position eines Artikels im Materialschein gilt für seine früheren Positionen
		[Fact]
		public void MaterialpreiseAktualisierenÜbernimmtDenLetztenPreis()
		{
			MaterialerfassungKopfzeile m = (MaterialerfassungKopfzeile)Auftragsdaten.MitZweiPositionen(new MaterialerfassungKopfzeile(_fd), _fd, Auftragsdaten.Müller);
			// Position 30 repeats article 4711 with net price 12, so it is that article's last
			// position on the slip.
			PositionszeileItem p30 = m.NewPosition(30, Auftragsdaten.Adresse(_fd, Auftragsdaten.Müller), Auftragsdaten.Artikel(_fd, "4711"), _fd, DateTime.Today, ((KopfzeileItem)m).Preisliste);
			p30.Bestellmenge = 1;
			p30.Nettopreis = 12;
			m.PositionszeileList.Add(p30);
			m.Update();
			// Position 20 is another article; its net price is kept to show it stays unchanged.
			double Text20 = ((PositionszeileItem)m.PositionszeileList[1]).Nettopreis;

			MaterialPreiseAktualisierenControl c = new MaterialPreiseAktualisierenControl(_fd);
			_Fenster = Bedienung.Zeigen(c);
			Assert.Empty(Bedienung.MenüMitDialogen(c, Shortcut.F6));

			MaterialerfassungKopfzeile Neu = new MaterialerfassungKopfzeile(_fd);
			Neu.Refresh(((KopfzeileItem)m).Verwaltungsnummer, DAL.Common.DBAL.FetchDirection.Equal, _fd.Konstanten);
			Assert.Equal(3, Neu.PositionszeileList.Count);
			// Position 10, also 4711, takes the 12 of position 30.
			Assert.Equal(12, ((PositionszeileItem)Neu.PositionszeileList[0]).Nettopreis);
			Assert.Equal(Text20, ((PositionszeileItem)Neu.PositionszeileList[1]).Nettopreis);
			Assert.Equal(12, ((PositionszeileItem)Neu.PositionszeileList[2]).Nettopreis);
		}
	}
}
