using System;
using System.Collections;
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
		private Form _Fenster = null;

		public ListenDruckTests()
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

		// Die Druckvorschau zeigte genau einen Report dieses Typs; sein gedruckter Text enthält die Werte
		private MLReport Vorschau(ArrayList Dialoge, Type Typ, params string[] Werte)
		{
			// Picks the report that the preview was opened with.
			MLReport r = Bedienung.Vorschau(Dialoge);
			Assert.True(Typ.IsInstanceOfType(r), r.GetType().FullName);
			// The preview must be the first dialog, titled with the report's Überschrift.
			Assert.Equal("MLReportPreview: " + r.Überschrift, (string)Dialoge[0]);
			string Text = Berichtsdruck.Text(r);
			// Each value must appear as a substring of the printed text.
			foreach(string Wert in Werte)
				Assert.Contains(Wert, Text);
			return r;
		}

		[Fact]
		public void Auftragsliste()
		{
			Auftragsdaten.Auftrag(_fd, Auftragsdaten.Müller);
			AuftragsListenControl c = new AuftragsListenControl(_fd);
			_Fenster = Bedienung.Zeigen(c);
			MLReport r = Vorschau(Bedienung.MenüMitDialogen(c, Shortcut.F9), typeof(DAL.Auftrag.Reports.AuftragslisteOhneArchivGesamt), "Müller", "130");
			Assert.StartsWith("Auftragsliste gesamt", r.Überschrift);
		}

		[Fact]
		public void Angebotsliste()
		{
			Auftragsdaten.MitZweiPositionen(new AngebotKopfzeile(_fd, false), _fd, Auftragsdaten.Maier);
			AngebotsListenControl c = new AngebotsListenControl(_fd);
			_Fenster = Bedienung.Zeigen(c);
			MLReport r = Vorschau(Bedienung.MenüMitDialogen(c, Shortcut.F9), typeof(DAL.Auftrag.Reports.AngebotslisteGesamt), "Maier", "130");
			Assert.StartsWith("Angebotsliste gesamt", r.Überschrift);
		}

		[Fact]
		public void Materialliste()
		{
			Auftragsdaten.MitZweiPositionen(new MaterialerfassungKopfzeile(_fd), _fd, Auftragsdaten.Müller);
			MaterialListenControl c = new MaterialListenControl(_fd);
			_Fenster = Bedienung.Zeigen(c);
			// die Vorschau des ControlPrint (das Menü des Bildschirms hat nur "Drucken")
			Vorschau(Bedienung.MitDialogen(new EventHandler(((ControlPrint)c).PrintPreview)), typeof(DAL.Auftrag.Reports.Materialliste), "Müller", "Schraube M6");
		}

		[Fact]
		public void Wiederholungsdruck()
		{
			Auftragsdaten.Rechnung(_fd);
			WiederholungsdruckControl c = new WiederholungsdruckControl(_fd);
			_Fenster = Bedienung.Zeigen(c);
			// wie das Hauptfenster ihn aus dem Menü aufruft: mit der Belegart
			c.HandleMenuItemClick(new WiederholungsdruckEventArg(DAL.Konfiguration.Belegart.Rechnung));
			Vorschau(Bedienung.MenüMitDialogen(c, Shortcut.F9), typeof(DAL.Auftrag.Reports.Standard_IXDANIA), "Rechnung", "Müller", "156");
		}

		[Fact]
		public void ZusammenfassendeRechnung()
		{
			Auftragsdaten.Rechnung(_fd);
			ZusammenfassendeRechnungDruckControl c = new ZusammenfassendeRechnungDruckControl(_fd);
			_Fenster = Bedienung.Zeigen(c);
			Bedienung.Eingeben(c, "TextBoxKontaktNummerVon", Auftragsdaten.Müller.ToString());
			Vorschau(Bedienung.MenüMitDialogen(c, Shortcut.F9), typeof(DAL.Auftragsbearbeitung.Reports.ZusammenfassendeRechnung), "Müller", "156");
		}

		// Gemahnt wird, was vor dem Mahndatum fällig wurde (die Rechnung ist am Rechnungstag fällig);
		// der Mahnzähler zählt die Mahnung am Posten
		[Fact]
		public void MahnungFürFälligeRechnungZähltDenPosten()
		{
			Auftragsdaten.Rechnung(_fd);
			MahnungDruckControl c = new MahnungDruckControl(_fd);
			_Fenster = Bedienung.Zeigen(c);
			DateTimePicker Mahndatum = (DateTimePicker)Bedienung.Feld(c, "DTPMahndatum");
			// The default date is kept so it can be restored for the second run.
			DateTime Jetzt = Mahndatum.Value;
			// The Rechnung falls due today, so a Mahndatum of yesterday finds nothing to remind
			// and opens no preview.
			Mahndatum.Value = DateTime.Today.AddDays(-1);
			foreach(string Dialog in Bedienung.MenüMitDialogen(c, Shortcut.F9))
				Assert.DoesNotContain("MLReportPreview", Dialog);

			Mahndatum.Value = Jetzt;
			((CheckBox)Bedienung.Feld(c, "CheckBoxMahnzaehler")).Checked = true;
			Vorschau(Bedienung.MenüMitDialogen(c, Shortcut.F9), typeof(DAL.Auftragsbearbeitung.Reports.Mahnung), "Müller", "156");
			// [0] is the single open posten left by the one Rechnung.
			DAL.Rechnungsjournal.OffenePostenItemView op = (DAL.Rechnungsjournal.OffenePostenItemView)_fd.OffenePostenViewList(true, DAL.Kontakt.KontaktItemView.AlleAdressen)[0];
			Assert.Equal(1, op.Mahnzahl);
		}
	}
}
