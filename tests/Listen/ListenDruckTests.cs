using System;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Auftragsbearbeitung;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Common.Reports;
using DAL.Firmendaten;
using GalleLin.Tests.Auftragsbearbeitung;
using GalleLin.Tests.Berichte;
using GalleLin.Tests.Hauptprogramm;
using Xunit;

namespace GalleLin.Tests.Listen
{
	/// <summary>
	/// Die Listen und Drucke (Menü "Listen und Drucke" von GalleLin): jeder Bildschirm, wie das Hauptfenster ihn
	/// anlegt, bedient über seine Felder und Menüpunkte; sein Report öffnet sich in der Druckvorschau.
	/// </summary>
	public class ListenDruckTests : IDisposable
	{
		private readonly TestFirma _Firma = new TestFirma("gallelin_test_listen");
		private readonly FirmenDaten _fd;
		private readonly Bedienung _Bedienung = new Bedienung();

		public ListenDruckTests()
		{
			_fd = _Firma.FirmenDaten;
			Auftragsdaten.Anlegen(_Firma);
		}

		public void Dispose()
		{
			_Bedienung.Dispose();
			_Firma.Dispose();
		}

		private AuftragKopfzeile Auftrag(int Kundennummer)
		{
			return (AuftragKopfzeile)Auftragsdaten.MitZweiPositionen(new AuftragKopfzeile(_fd, false), _fd, Kundennummer);
		}

		// Ein Auftrag für Müller, als Rechnung Nr. 1 ins Journal gebucht
		private AuftragKopfzeile Rechnung()
		{
			AuftragKopfzeile a = Auftrag(Auftragsdaten.Müller);
			string MatchCode;
			int Nummer;
			a.EinzelRechnungErstellen(DateTime.Today, out MatchCode, out Nummer);
			return a;
		}

		// Die Druckvorschau zeigte genau einen Report dieses Typs; sein gedruckter Text enthält die Werte
		private MLReport Vorschau(Type Typ, params string[] Werte)
		{
			Assert.Equal(1, _Bedienung.Berichte.Count);
			MLReport r = (MLReport)_Bedienung.Berichte[0];
			Assert.True(Typ.IsInstanceOfType(r), r.GetType().FullName);
			Assert.Equal("MLReportPreview: " + r.Überschrift, (string)Assert.Single(_Bedienung.Dialoge));
			string Text = Berichtsdruck.Text(r);
			foreach(string Wert in Werte)
				Assert.Contains(Wert, Text);
			return r;
		}

		[Fact]
		public void Auftragsliste()
		{
			Auftrag(Auftragsdaten.Müller);
			AuftragsListenControl c = new AuftragsListenControl(_fd);
			_Bedienung.Zeigen(c);
			_Bedienung.MenüMitDialogen(c, Shortcut.F9);
			MLReport r = Vorschau(typeof(DAL.Auftrag.Reports.AuftragslisteOhneArchivGesamt), "Müller", "130");
			Assert.StartsWith("Auftragsliste gesamt", r.Überschrift);
		}

		[Fact]
		public void Angebotsliste()
		{
			Auftragsdaten.MitZweiPositionen(new AngebotKopfzeile(_fd, false), _fd, Auftragsdaten.Maier);
			AngebotsListenControl c = new AngebotsListenControl(_fd);
			_Bedienung.Zeigen(c);
			_Bedienung.MenüMitDialogen(c, Shortcut.F9);
			MLReport r = Vorschau(typeof(DAL.Auftrag.Reports.AngebotslisteGesamt), "Maier", "130");
			Assert.StartsWith("Angebotsliste gesamt", r.Überschrift);
		}

		[Fact]
		public void Materialliste()
		{
			Auftragsdaten.MitZweiPositionen(new MaterialerfassungKopfzeile(_fd), _fd, Auftragsdaten.Müller);
			MaterialListenControl c = new MaterialListenControl(_fd);
			_Bedienung.Zeigen(c);
			// die Vorschau des ControlPrint (das Menü des Bildschirms hat nur "Drucken")
			_Bedienung.MitDialogen(new EventHandler(((ControlPrint)c).PrintPreview));
			Vorschau(typeof(DAL.Auftrag.Reports.Materialliste), "Müller", "Schraube M6");
		}

		[Fact]
		public void Wiederholungsdruck()
		{
			Rechnung();
			WiederholungsdruckControl c = new WiederholungsdruckControl(_fd);
			_Bedienung.Zeigen(c);
			// wie das Hauptfenster ihn aus dem Menü aufruft: mit der Belegart
			c.HandleMenuItemClick(new WiederholungsdruckEventArg(DAL.Konfiguration.Belegart.Rechnung));
			_Bedienung.MenüMitDialogen(c, Shortcut.F9);
			Vorschau(typeof(DAL.Auftrag.Reports.Standard_IXDANIA), "Rechnung", "Müller", "156");
		}

		[Fact]
		public void ZusammenfassendeRechnung()
		{
			Rechnung();
			ZusammenfassendeRechnungDruckControl c = new ZusammenfassendeRechnungDruckControl(_fd);
			_Bedienung.Zeigen(c);
			Bedienung.Eingeben(c, "TextBoxKontaktNummerVon", Auftragsdaten.Müller.ToString());
			_Bedienung.MenüMitDialogen(c, Shortcut.F9);
			Vorschau(typeof(DAL.Auftragsbearbeitung.Reports.ZusammenfassendeRechnung), "Müller", "156");
		}

		// Gemahnt wird, was vor dem Mahndatum fällig wurde (die Rechnung ist am Rechnungstag fällig);
		// der Mahnzähler zählt die Mahnung am Posten
		[Fact]
		public void MahnungFürFälligeRechnungZähltDenPosten()
		{
			Rechnung();
			MahnungDruckControl c = new MahnungDruckControl(_fd);
			_Bedienung.Zeigen(c);
			DateTimePicker Mahndatum = (DateTimePicker)Bedienung.Feld(c, "DTPMahndatum");
			DateTime Jetzt = Mahndatum.Value;
			Mahndatum.Value = DateTime.Today.AddDays(-1);
			_Bedienung.MenüMitDialogen(c, Shortcut.F9);
			Assert.Empty(_Bedienung.Berichte);

			Mahndatum.Value = Jetzt;
			((CheckBox)Bedienung.Feld(c, "CheckBoxMahnzaehler")).Checked = true;
			_Bedienung.MenüMitDialogen(c, Shortcut.F9);
			Vorschau(typeof(DAL.Auftragsbearbeitung.Reports.Mahnung), "Müller", "156");
			DAL.Rechnungsjournal.OffenePostenItemView op = (DAL.Rechnungsjournal.OffenePostenItemView)_fd.OffenePostenViewList(true, DAL.Kontakt.KontaktItemView.AlleAdressen)[0];
			Assert.Equal(1, op.Mahnzahl);
		}
	}
}
