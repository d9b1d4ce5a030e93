/*
 * Inserts rows with raw SQL, in which TestFirma replaces the $...$ placeholders with the first
 * company's table names, and then checks that the FirmenDaten views and the article list control
 * read them. The data are a customer (Art 'K'), a supplier (Art 'L'), a billing address for the
 * customer, an active article and an inactive article. Dispose closes the connection.
 */
using System;
using System.Windows.Forms;
using DAL.Artikel;
using DAL.Artikel.Forms;
using DAL.Kontakt;
using DAL.Rechnungsanschrift;
using Xunit;

namespace GalleLin.Tests.Stammdaten
{
	public class FirmenDatenTests : IDisposable
	{
		private readonly TestFirma _Firma = new TestFirma("gallelin_test_firma");

		public FirmenDatenTests()
		{
			// The customer gets a fixed ID because the billing address row refers to it as
			// KundenID.
			_Firma.Ausführen("INSERT INTO $ADRESSEN$ (ID, Nummer, MatchCode, Art, Zuname, Vorname, PLZ, Ort) VALUES ('11111111-0000-0000-0000-000000000001', 10001, 'MUELLER', 'K', 'Müller', 'Hans', '80331', 'München')");
			_Firma.Ausführen("INSERT INTO $ADRESSEN$ (ID, Nummer, MatchCode, Art, Zuname, Vorname, PLZ, Ort) VALUES ('11111111-0000-0000-0000-000000000002', 70001, 'HOLZ', 'L', 'Holz AG', '', '10115', 'Berlin')");
			_Firma.Ausführen("INSERT INTO $RECHNUNGSANSCHRIFTEN$ (ID, KundenID, Zuname, PLZ, Ort) VALUES (UUID(), '11111111-0000-0000-0000-000000000001', 'Müller GmbH', '80333', 'München')");
			// Article numbers are stored in the converted database form that
			// ArtikelnummerConverter produces, as the program stores them.
			_Firma.Ausführen("INSERT INTO $ARTIKEL$ (ID, Artikelnummer, MatchCode, Bezeichnung, Aktiv) VALUES (UUID(), '" + ArtikelnummerConverter.ToDBValue("4711") + "', 'SCHRAUBE', 'Schraube M6', 1)");
			_Firma.Ausführen("INSERT INTO $ARTIKEL$ (ID, Artikelnummer, MatchCode, Bezeichnung, Aktiv) VALUES (UUID(), '" + ArtikelnummerConverter.ToDBValue("815") + "', 'MUTTER', 'Mutter M6', 0)");
		}

		public void Dispose()
		{
			_Firma.Dispose();
		}

		[Fact]
		public void SichtenDerFirmaLesenDieZeilenDerDatenbank()
		{
			KontaktViewList Kunden = _Firma.FirmenDaten.KundenViewList;
			// Only one of the two addresses counts as a customer; the row with Art 'L' is left
			// out.
			Assert.Equal(1, Kunden.Count);
			KontaktItemView Kunde = (KontaktItemView)Kunden[0];
			Assert.Equal("Müller", Kunde.Zuname);

			RechnungsanschriftViewList Anschriften = _Firma.FirmenDaten.RechnungsanschriftViewList(Kunde);
			Assert.Equal("Müller GmbH", ((RechnungsanschriftItemView)Anschriften[0]).Zuname);

			// This view returns both articles, the inactive one included; it lists 815 first even
			// though 4711 was inserted first.
			ArtikelViewList Artikel = _Firma.FirmenDaten.ArtikelViewList(false, false);
			Assert.Equal(2, Artikel.Count);
			Assert.Equal("815", ((ArtikelItemView)Artikel[0]).ArtikelnummerView);
			Assert.Equal("Musterfirma", _Firma.FirmenDaten.Bezeichnung);
		}

		[Fact]
		public void ArtikelListeZeigtDieSichtUndGrautInaktiveAus()
		{
			Form f = new Form();
			ArtikelListView Liste = new ArtikelListView();
			f.Controls.Add(Liste);
			// The form is shown, and pending messages are processed after the view is assigned, so
			// the list is queried as it would be on screen.
			f.Show();
			Liste.ArtikelViewList = _Firma.FirmenDaten.ArtikelViewList(false, false);
			Application.DoEvents();

			string[] Texte;
			int Bild;
			bool Aktiv;
			// Row 1 is the active screw and row 0 the inactive nut, in the order of the view;
			// Aktiv reports false for the greyed row.
			Liste.GetItemText(1, out Texte, out Bild, out Aktiv);
			Assert.Equal(2, Liste.ItemCount);
			Assert.Contains("Schraube M6", Texte);
			Assert.True(Aktiv);
			Liste.GetItemText(0, out Texte, out Bild, out Aktiv);
			Assert.False(Aktiv);
			f.Close();
		}
	}
}
