using System;
using System.IO;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Auftragsbearbeitung;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Kontakt;
using DAL.Rechnungsjournal;
using DAL.Rechnungsjournal.Forms;
using GalleLin.Tests.Auftragsbearbeitung;
using GalleLin.Tests.Berichte;
using Xunit;

namespace GalleLin.Tests.Hauptprogramm
{
	/// <summary>
	/// Die Buchhaltung (Menü "Buchhaltung" von GalleLin): Rechnungsjournal, Offene Posten, Fibu-Übergabe, Tagesabschluss,
	/// Fakturierungsfreigabe, Stapeldruck und die Übersichten, jeder Bildschirm wie das Hauptfenster ihn anlegt,
	/// bedient über seine Felder und Menüpunkte.
	/// </summary>
	public class BuchhaltungTests : IDisposable
	{
		private readonly TestFirma _Firma = new TestFirma("gallelin_test_buchhaltung");
		private readonly FirmenDaten _fd;
		private Form _Fenster = null;

		public BuchhaltungTests()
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

		private void Zeigen(Control Bildschirm)
		{
			if(_Fenster != null)
				_Fenster.Dispose();
			_Fenster = Bedienung.Zeigen(Bildschirm);
		}

		private KopfzeileItem Neu(AuftragKopfzeile a)
		{
			AuftragKopfzeile kz = new AuftragKopfzeile(_fd, false);
			kz.Refresh(((KopfzeileItem)a).Verwaltungsnummer, DAL.Common.DBAL.FetchDirection.Equal, _fd.Konstanten);
			return (KopfzeileItem)kz;
		}

		[Fact]
		public void Rechnungsjournal()
		{
			Auftragsdaten.Rechnung(_fd);
			RechnungsjournalControl c = new RechnungsjournalControl(_fd);
			Zeigen(c);
			// die Suche des Feldes Rechnungsnummer zeigt das Journal zur Auswahl
			Assert.StartsWith("KopfzeileRechnungsJournalSelectDialog", (string)Assert.Single(Bedienung.MenüMitDialogen(Bedienung.Feld(c, "TextBoxVonRechnungsnummer"), Shortcut.F10)));

			MLReport r = Bedienung.Vorschau(Bedienung.MenüMitDialogen(c, Shortcut.F9));
			Assert.IsType<DAL.Rechnungsjournal.Reports.Rechnungsjournal>(r);
			Assert.StartsWith("Rechnungsjournal vom", r.Überschrift);
			string Text = Berichtsdruck.Text(r);
			Assert.Contains("Müller", Text);
			Assert.Contains("156", Text);
		}

		// Eine Zahlung auf die offene Rechnung: Teilzahlung am Posten und im Journal, der Rest bleibt offen
		[Fact]
		public void OffenePostenZahlungBuchen()
		{
			Auftragsdaten.Rechnung(_fd);
			OffenePostenControl c = new OffenePostenControl(_fd);
			Zeigen(c);
			Bedienung.Eingeben(c, "TextBoxKontaktNummer", Auftragsdaten.Müller.ToString());
			ListView Posten = (ListView)Bedienung.Feld(c, "ListViewOP");
			Assert.Equal(1, Posten.Items.Count);
			Posten.Items[0].Selected = true;
			Application.DoEvents();
			Assert.Equal("156,00", Bedienung.Feld(c, "lblOffenerRestbetragAnzeige").Text);
			Bedienung.Feld(c, "txtZahlungsbetrag").Text = "100";
			Bedienung.Menü(c, Shortcut.F6);

			OffenePostenItemView op = (OffenePostenItemView)_fd.OffenePostenViewList(true, KontaktItemView.AlleAdressen)[0];
			Assert.Equal(100, op.Zahlung);
			Assert.Equal(56, op.Offen);
			Assert.Equal(100, ((RechnungsjournalItemView)_fd.RechnungsjournalViewList()[0]).Zahlung);
		}

		// Mandant 7, das Buchungsjahr und der Pfad der Orlando-Dateien (ein Ordner in Temp); gibt den Pfad zurück
		private string FibuKonstanten(string Ordner)
		{
			string Pfad = Path.Combine(Path.GetTempPath(), Ordner);
			Directory.CreateDirectory(Pfad);
			string Konstante = "INSERT INTO $KONSTANTEN$ (ID, Kennung, Nummer, Bezeichnung, Wert) VALUES ";
			_Firma.Ausführen(Konstante + "(UUID(), 'FIBU', 1, 'Mandant', '7')");
			_Firma.Ausführen(Konstante + "(UUID(), 'BUCHUNGSJAHR', 1, 'Buchungsjahr', '" + DateTime.Today.Year + "')");
			_Firma.Ausführen(Konstante + "(UUID(), 'FIBUPFADE', 1, 'Orlando', '" + Pfad + "')");
			return Pfad;
		}

		// Die Übergabe an die Fibu (Orlando) schreibt die Buchungen der gedruckten Rechnungen des Buchungsjahres:
		// Verrechnungskonto des Kunden an Erlöskonto, brutto und Umsatzsteuer der Artikelpositionen (ohne Textbausteine)
		[Fact]
		public void FibuÜbergabe()
		{
			string Pfad = FibuKonstanten("gallelin_fibu");
			Auftragsdaten.Rechnung(_fd);
			// ein Auftrag ohne Rechnung, dessen Positionen nicht übergeben werden
			Auftragsdaten.Auftrag(_fd, Auftragsdaten.Maier);
			string Datei = Path.Combine(Pfad, "FK7-" + DateTime.Today.ToString("yy") + ".DAT");
			File.Delete(Datei);

			FibuControl c = new FibuControl(_fd);
			Zeigen(c);
			Assert.Equal("ORLANDO", Bedienung.Feld(c, "lblVersion").Text);
			string Meldung = (string)Assert.Single(Bedienung.KlickenMitDialogen(c, "btnStarten"));
			Assert.Contains("Buchungen erstellt", Meldung);
			string Buchungen = File.ReadAllText(Datei);
			Assert.StartsWith("200001   4000     1 ", Buchungen);
			Assert.Contains("+0000000000036.00+0000000000006.0020.00", Buchungen);
			// die Rechnung und ihre Positionen sind als übergeben markiert, die des Auftrags ohne Rechnung nicht
			Assert.Equal(2, Convert.ToInt32(_Firma.Server.ExecuteScalar(_fd.Tabellennamen.ReplaceTablenames("SELECT COUNT(*) FROM $AUFTRAGSPOSITIONEN$ WHERE FIBUJN = 1"))));
			Directory.Delete(Pfad, true);
		}

		// Für RZL wird die Orlando-Datei umgesetzt: bei einem Barverkauf (Auftragsart 4) geht die Kassenbuchung
		// (Sollkonto 999999999) an das Konto 299999
		[Fact]
		public void FibuÜbergabeNachRZL()
		{
			string Pfad = FibuKonstanten("gallelin_fibu_rzl");
			string Konstante = "INSERT INTO $KONSTANTEN$ (ID, Kennung, Nummer, Bezeichnung, Wert) VALUES ";
			_Firma.Ausführen(Konstante + "(UUID(), 'FIBUPFADE', 2, 'RZL', '" + Pfad + "')");
			_Firma.Ausführen(Konstante + "(UUID(), 'FIBUVERSION', 1, 'Version', 'RZL')");
			_Firma.Ausführen("UPDATE $KONSTANTEN$ SET Nummer = 4 WHERE Kennung = 'AUFTRAGSART'");
			Auftragsdaten.Rechnung(_fd);

			FibuControl c = new FibuControl(_fd);
			Zeigen(c);
			Assert.Equal("RZL", Bedienung.Feld(c, "lblVersion").Text);
			Assert.Contains("Buchungen erstellt", (string)Assert.Single(Bedienung.KlickenMitDialogen(c, "btnStarten")));
			Assert.Contains("299999", File.ReadAllText(Path.Combine(Pfad, "RZLKONT.DAT")));
			Directory.Delete(Pfad, true);
		}

		// Freigegeben wird ein erfasster Auftrag der gewählten Rechnungsart
		[Fact]
		public void FakturierungsfreigabeGibtAuftragFrei()
		{
			AuftragKopfzeile a = Auftragsdaten.Auftrag(_fd, Auftragsdaten.Müller);
			FakturierungsfreigabeControl c = new FakturierungsfreigabeControl(_fd);
			Zeigen(c);
			Bedienung.Eingeben(c, "TextBoxKopfzeile", ((KopfzeileItem)a).Verwaltungsnummer.ToString());
			Assert.Empty(Bedienung.MenüMitDialogen(c, Shortcut.F6));
			Assert.Equal(_fd.Programmsteuerkonstanten.Auftrag_für_Fakturierung_frei.ID, Neu(a).Status.ID);
		}

		// Der Stapeldruck macht aus den freigegebenen Aufträgen Rechnungen und druckt sie
		[Fact]
		public void StapeldruckRechnetFreigegebeneAufträgeAb()
		{
			AuftragKopfzeile a = Auftragsdaten.Auftrag(_fd, Auftragsdaten.Müller);
			int Nummer = ((KopfzeileItem)a).Verwaltungsnummer;
			// ein zweiter Auftrag hinter der Bis-Nummer
			Auftragsdaten.Auftrag(_fd, Auftragsdaten.Müller);
			_Firma.Ausführen("UPDATE $AUFTRÄGE$ SET Status = '" + _fd.Programmsteuerkonstanten.Auftrag_für_Fakturierung_frei.ID + "'");
			StapeldruckControl c = new StapeldruckControl(_fd);
			Zeigen(c);
			Bedienung.Feld(c, "TextBoxBisVerwaltungsnummer").Text = Nummer.ToString();
			// die Vorschau des ControlPrint (das Menü des Bildschirms hat nur "Drucken")
			MLReport r = Bedienung.Vorschau(Bedienung.MitDialogen(new EventHandler(((ControlPrint)c).PrintPreview)));
			Assert.IsAssignableFrom<DAL.Auftrag.Reports.Standard_IXDANIA>(r);
			string Text = Berichtsdruck.Text(r);
			Assert.Contains("Rechnung", Text);
			Assert.Contains("156", Text);
			Assert.Equal(1, Neu(a).Rechnungsnummer);
			Assert.Equal(1, _fd.RechnungsjournalViewList().Count);
			// die Liste, die der Stapeldruck für von–bis liest, hält nur die Aufträge von–bis
			Assert.Equal(1, _fd.KopfzeileViewList(Kopfzeilenart.Einnahmekopfzeile, Nummer, Nummer).Count);
		}

		// Der Tagesabschluss kopiert die berechneten Aufträge unverändert ins Archiv, bucht ihre Lagerbewegungen und
		// stellt die Aufträge mit offenen Positionen als erfasst zurück
		[Fact]
		public void TagesabschlussArchiviertUndStelltZurück()
		{
			AuftragKopfzeile a = Auftragsdaten.Rechnung(_fd);
			TagesabschlussControl c = new TagesabschlussControl(_fd);
			Zeigen(c);
			Assert.Empty(Bedienung.MenüMitDialogen(c, Shortcut.F6));
			Assert.Equal("1 verarbeitet (1 zurückgestellt)", Bedienung.Feld(c, "LabelVerarbeiteteAufträge").Text);

			AuftragKopfzeile Archiv = new AuftragKopfzeile(_fd, true);
			Archiv.Refresh(((KopfzeileItem)a).Verwaltungsnummer, DAL.Common.DBAL.FetchDirection.Equal, _fd.Konstanten);
			Assert.Equal(1, ((KopfzeileItem)Archiv).Rechnungsnummer);
			KopfzeileItem Zurück = Neu(a);
			Assert.Equal(0, Zurück.Rechnungsnummer);
			Assert.Equal(_fd.Programmsteuerkonstanten.Auftrag_erfasst.ID, Zurück.Status.ID);
			Assert.NotEqual(0, _fd.LagerbewegungViewList.Count);
		}

		// Die Übersichten zeigen die gebuchte Rechnung: Kundenkonto, Provision, Journal, offener Posten
		[Fact]
		public void ÜbersichtenZeigenDieRechnung()
		{
			Auftragsdaten.Rechnung(_fd);
			KundenkontenÜbersichtControl Konten = new KundenkontenÜbersichtControl(_fd);
			Zeigen(Konten);
			Assert.Contains("156", Bedienung.Zeile(Konten, "KundenKontoItemListView", 0));
			ProvisionenÜbersichtControl Provisionen = new ProvisionenÜbersichtControl(_fd);
			Zeigen(Provisionen);
			Assert.Contains("50001", Bedienung.Zeile(Provisionen, "ProvisionenItemListView", 0));
			RechnungsjournalÜbersichtControl Journal = new RechnungsjournalÜbersichtControl(_fd);
			Zeigen(Journal);
			Assert.Contains("Müller", Bedienung.Zeile(Journal, "RechnungsjournalItemListView", 0));
			OffenePostenÜbersichtControl Posten = new OffenePostenÜbersichtControl(_fd);
			Zeigen(Posten);
			Assert.Contains("156", Bedienung.Zeile(Posten, "KundenKontoItemListView", 0));
		}
	}
}
