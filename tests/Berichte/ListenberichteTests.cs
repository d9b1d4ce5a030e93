/*
 * Prints list reports of constants, activities and purchasing for a test company and checks the
 * text read back from them. Each test instance builds its own TestFirma, loads the order data from
 * Auftragsdaten.Anlegen and disposes the company afterwards, so rows one test inserts are not seen
 * by another. Some tests add rows by SQL, and one builds a DataTable by hand in the shape the
 * report reads. The German culture is set first because the expected amounts, such as 1,25, use a
 * decimal comma.
 */
using System;
using System.Data;
using System.Globalization;
using System.Threading;
using DAL.Aktivität;
using DAL.Artikel;
using DAL.Auftrag;
using DAL.Bestellwesen;
using DAL.Firmendaten;
using DAL.Kontakt;
using GalleLin.Tests.Auftragsbearbeitung;
using Xunit;

namespace GalleLin.Tests.Berichte
{
	/// <summary>
	/// Die Listen der Stammdaten, Aktivitäten und des Bestellwesens (012_DAL), gedruckt und zurückgelesen.
	/// </summary>
	public class ListenberichteTests : IDisposable
	{
		private readonly TestFirma _Firma = new TestFirma("gallelin_test_berichte_listen");
		private readonly FirmenDaten _fd;

		public ListenberichteTests()
		{
			// Without de-DE the reports format amounts in the machine's culture, and strings such
			// as 40,00 in the assertions would not match.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			_fd = _Firma.FirmenDaten;
			Auftragsdaten.Anlegen(_Firma);
		}

		public void Dispose()
		{
			_Firma.Dispose();
		}

		[Fact]
		public void Konstantenliste()
		{
			Berichtsdruck.Prüfen(new DAL.Konstante.Reports.Konstantenliste(_fd.Konstanten.Warengruppen), 1, "WARENGRP", "Schrauben & Muttern", "1 Sätze gelistet");
			// von Nummer bis Nummer: die Satzarten der Lagerbewegungen 11 bis 41
			string Text = Berichtsdruck.Prüfen(new DAL.Konstante.Reports.Konstantenliste(_fd.Konstanten.Lagerbewegung, 11, 41), 1, "Warenzugang", "Warenabgang");
			// Numbers 11 to 41 cover only movement types, so the goods group entry from the first
			// list must not appear in this one.
			Assert.DoesNotContain("Schrauben", Text);
		}

		[Fact]
		public void Aktivitätenreport()
		{
			// The activity is dated now, so the adapter's window from yesterday to tomorrow below
			// includes it.
			_Firma.Ausführen("INSERT INTO $AKTIVITÄTEN$ (ID, Termin, Verantwortlicher, Kontakt, Bemerkung, Beschreibung) VALUES (UUID(), CURRENT_TIMESTAMP, '11111111-0000-0000-0000-000000000003', '" + Auftragsdaten.MüllerID + "', 'Rückruf wegen Angebot', 'Anruf')");
			AktivitätViewList Aktivitäten = new AktivitätViewList(new DAL.Aktivität.DBAL.AktivitätViewDataAdapter(_Firma.Server, _fd.Tabellennamen, Guid.Empty,
				DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1), null, null, null, null, 0, 999));
			KontaktItemView Vogel = new KontaktItemView((KontaktItem)Auftragsdaten.Adresse(_fd, 50001));

			Berichtsdruck.Prüfen(new DAL.Aktivität.Reports.AktivitätenReport(Aktivitäten, Vogel), 1, "Rückruf wegen Angebot", "Müller Hans", "Vogel Otto");
		}

		[Fact]
		public void Bestellvorschlagsliste()
		{
			// The suggested quantity of 40 is the maximum stock 50 minus the stock 10, and the
			// purchase price 1.25 is expected as 1,25 EUR.
			_Firma.Ausführen("INSERT INTO $BESTELLVORSCHLAG$ (ID, Nummer, ArtikelID, LieferantID, Vorschlagsmenge, Höchstbestand, Bestand, Einkaufspreis, Währung, VerrechnungsmengeEinheit) VALUES (UUID(), 1, '"
				+ Auftragsdaten.Mutter + "', '11111111-0000-0000-0000-000000000002', 40, 50, 10, 1.25, '00000000-0000-0000-0006-000000000001', '00000000-0000-0000-00aa-000000000006')");
			BestellvorschlagViewList Vorschläge = new BestellvorschlagViewList(new DAL.Bestellwesen.DBAL.BestellvorschlagViewDataAdapter(_Firma.Server, _fd.Tabellennamen));

			Berichtsdruck.Prüfen(new DAL.Bestellwesen.Reports.Bestellvorschlagsliste(_fd, Vorschläge), 1, "Holz AG", "70001", "815", "Mutter M6", "1,25 EUR");
		}

		[Fact]
		public void ErzeugteBestellungen()
		{
			BestellKopfzeile Bestellung = (BestellKopfzeile)Auftragsdaten.MitZweiPositionen(new BestellKopfzeile(_fd), _fd, Auftragsdaten.Lieferant);

			Berichtsdruck.Prüfen(new DAL.Bestellwesen.Reports.ErzeugteBestellungen(_fd, new BestellKopfzeile[] { Bestellung }), 1, "Holz AG", "10115", "Berlin");
		}

		[Fact]
		public void OffeneLieferungenReport()
		{
			// eine offene Lieferung, wie die Auswahl der offenen Lieferungen sie liest
			DataTable t = new DataTable();
			t.Columns.Add("ID", typeof(Guid));
			t.Columns.Add("Lieferdatum", typeof(DateTime));
			t.Columns.Add("Lieferantennummer", typeof(int));
			foreach(string Spalte in new string[] { "Zuname", "Vorname", "Artikelnummer", "Bezeichnung", "Mengeneinheit" })
				t.Columns.Add(Spalte, typeof(string));
			foreach(string Spalte in new string[] { "OffeneMenge", "Höchstbestand", "Auftragsmenge", "Einkaufspreis", "Bestand", "InBeMenge" })
				t.Columns.Add(Spalte, typeof(double));
			// Values follow the order in which the columns were added: three typed columns, five
			// strings and six doubles, 14 in all. The article number is given in its database
			// form.
			t.Rows.Add(new object[] { Guid.NewGuid(), DateTime.Today, Auftragsdaten.Lieferant, "Holz AG", "", ArtikelnummerConverter.ToDBValue("815"), "Mutter M6", "Stk", 40.0, 50.0, 0.0, 1.25, 10.0, 40.0 });
			OffeneLieferungRestrictions o = new OffeneLieferungRestrictions();
			// Seven days either side of today take in the delivery dated today.
			o.DatumVon = DateTime.Today.AddDays(-7);
			o.DatumBis = DateTime.Today.AddDays(7);
			o.Sortierkriterium = "Lieferdatum";

			// 40,00 is the open quantity of the single row.
			Berichtsdruck.Prüfen(new DAL.Bestellwesen.Reports.OffeneLieferungenReport(_fd, new OffeneLieferungItemView[] { new OffeneLieferungItemView(t.Rows[0]) }, o),
				1, "Holz AG", "70001", "815", "Mutter M6", "40,00");
		}
	}
}
