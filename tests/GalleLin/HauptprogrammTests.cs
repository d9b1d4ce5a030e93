/*
 * Drives the order-processing screens through their controls and context menus the way a user
 * would, then reads the stored headers and positions back through the data layer to check what was
 * saved. The constructor seeds a fresh test company, and Dispose closes the shown window before
 * dropping that company. The private helpers in the Bedienung region enter a two-position order
 * (article 4711, 3 pieces and article 815, 4 pieces) either on the order mask or by typing into a
 * quick-entry screen. They then check those positions and the header value. Each test builds its
 * screen, runs it through the helpers or direct menu calls, and asserts on the reloaded data or on
 * the dialogs that opened.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using DAL.Auftrag;
using DAL.Auftrag.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Rechnungsjournal;
using GalleLin.Tests.Auftragsbearbeitung;
using Xunit;
using static GalleLin.Tests.Bedienung;

namespace GalleLin.Tests.Hauptprogramm
{
	/// <summary>
	/// Die Aufgaben der Auftragsbearbeitung, wie das Hauptfenster von GalleLin ihre Bildschirme zeigt
	/// (GalleLinMainWindow.InitializeCommonApplicationControls), bedient wie ein Benutzer:
	/// Eingaben in die Felder, Return, die Menüpunkte der Kontextmenüs (F2 Neu, F6 Speichern, F11 Weiter).
	/// </summary>
	public class HauptprogrammTests : IDisposable
	{
		/// <summary>
		/// Each test instance gets its own company; the string names it, and Dispose releases it
		/// after the window.
		/// </summary>
		private readonly TestFirma _Firma = new TestFirma("gallelin_test_hauptprogramm");
		/// <summary>
		/// Holds the one form currently shown so Dispose can close it; helpers that replace the
		/// window must dispose the old one first or reset this to null.
		/// </summary>
		private Form _Fenster = null;

		public HauptprogrammTests()
		{
			// Base data comes first: the constants and supplier rows below refer to entries that
			// Anlegen creates.
			Auftragsdaten.Anlegen(_Firma);
			// eine Bankverbindung, die Zahlungsbedingung und Wareneinkaufskontogruppe des Lieferanten;
			// Versandart, Lieferbedingung und Umsatzsteuerbefreiungstext hat die Firma keine (die Auswahllisten bleiben leer)
			string Konstante = "INSERT INTO $KONSTANTEN$ (ID, Kennung, Nummer, Bezeichnung, Wert) VALUES ";
			// The bank connection text is what MitPositionenErfassen later picks as "Sparkasse" in
			// the second header mask.
			_Firma.Ausführen(Konstante + "('00000000-0000-0000-00bb-000000000004', 'BANKVERBINDUNG', 1, 'Sparkasse', 'IBAN AT00 0000')");
			_Firma.Ausführen(Konstante + "('00000000-0000-0000-00bb-000000000005', 'WARENEINKKTOGRP', 1, 'Inland', '1')");
			// The UPDATE has no WHERE, so it sets the payment term and purchase account group on
			// every supplier row.
			_Firma.Ausführen("UPDATE $LIEFERANTENZUSATZDATEN$ SET Zahlungsbedingung = '00000000-0000-0000-00aa-000000000010', Wareneinkaufskontogruppe = '00000000-0000-0000-00bb-000000000005'");
		}

		public void Dispose()
		{
			// The window goes before the company, since its controls were built on that company's
			// data.
			if(_Fenster != null)
				_Fenster.Dispose();
			_Firma.Dispose();
		}

		#region Bedienung
		// Im Kopf der Auftragsmaske die Adresse wählen, neu anlegen (F2) und speichern (F6),
		// dann die Positionen 10: 4711 3 Stück und 20: 815 4 Stück erfassen, jede mit F6 gespeichert;
		// weiter (F11) zum zweiten Kopf und speichern (F6) ohne Sofortdruck
		private void MitPositionenErfassen(AuftragControl ac, int Adresse)
		{
			// The shown window is kept in _Fenster so Dispose or the caller can close it.
			_Fenster = Zeigen(ac);
			// CurrentMaskeControl changes as F6 and F11 move between masks, so each mask is read
			// right after the step that opened it.
			Control Kopf = ac.CurrentMaskeControl;
			Eingeben(Kopf, "TextBoxKundennummer", Adresse.ToString());
			Menü(Kopf, Shortcut.F2);
			Menü(Kopf, Shortcut.F6);

			Control Positionen = ac.CurrentMaskeControl;
			// Saving the header with F6 must switch to the position mask; if it stayed on the
			// header, the article entries below would land in the wrong fields.
			Assert.NotSame(Kopf, Positionen);
			Eingeben(Positionen, "TextBoxArtikelnummer", "4711");
			Eingeben(Positionen, "TextBoxBestellmenge", "3");
			Menü(Positionen, Shortcut.F6);
			Eingeben(Positionen, "TextBoxArtikelnummer", "815");
			Eingeben(Positionen, "TextBoxBestellmenge", "4");
			Menü(Positionen, Shortcut.F6);

			// F11 leaves the positions and opens the second header mask.
			Menü(Positionen, Shortcut.F11);

			// Immediate printing is switched off so the final F6 opens no print dialog that would
			// block the test.
			Control Kopf2 = ac.CurrentMaskeControl;
			((Teslab.AuswahlControl.AuswahlControl)Feld(Kopf2, "YesNoSofortdruck")).Value = false;
			Wählen(Kopf2, "ComboBoxBankverbindungstext", "Sparkasse");
			Menü(Kopf2, Shortcut.F6);
		}

		// In der Schnellerfassung die Adresse wählen, neu anlegen (F2) und die Positionen tippen, wie der Benutzer sie tippt:
		// Art.Nr., Return, Menge, Return (speichert die Zeile und öffnet die nächste)
		private void PositionenTippen(Control Schnellerfassung, int Adresse)
		{
			_Fenster = Zeigen(Schnellerfassung);
			Eingeben(Schnellerfassung, "TextBoxKundennummer", Adresse.ToString());
			Menü(Schnellerfassung, Shortcut.F2);
			Tippen(Schnellerfassung, "4711");
			Tippen(Schnellerfassung, "3");
			Tippen(Schnellerfassung, "815");
			Tippen(Schnellerfassung, "4");
		}

		// Die zwei Positionen mit den Preisen der Artikel 4711 und 815
		private void PrüfenPositionen(Kopfzeile kz, int Adresse, double Preis4711, double Preis815)
		{
			// The cast gives access to the customer and the order value, which the base Kopfzeile
			// type does not expose here.
			KopfzeileItem Kopf = (KopfzeileItem)kz;
			Assert.Equal(Adresse, Kopf.Kunde.Nummer);
			// Exactly two positions, numbered 10 and 20 in entry order.
			Assert.Equal(2, kz.PositionszeileList.Count);
			PositionszeileItem p10 = (PositionszeileItem)kz.PositionszeileList[0];
			Assert.Equal(10, p10.Positionsnummer);
			Assert.Equal("4711", p10.Artikel.ArtikelnummerView);
			Assert.Equal(3, p10.Bestellmenge);
			Assert.Equal(Preis4711, p10.Preis);
			PositionszeileItem p20 = (PositionszeileItem)kz.PositionszeileList[1];
			Assert.Equal(20, p20.Positionsnummer);
			Assert.Equal("815", p20.Artikel.ArtikelnummerView);
			Assert.Equal(4, p20.Bestellmenge);
			Assert.Equal(Preis815, p20.Preis);
			// Example with sales prices 10 and 2.5: 3 * 10 + 4 * 2.5 = 40.
			Assert.Equal(3 * Preis4711 + 4 * Preis815, Kopf.Auftragswert);
		}

		// Ein Auftrag für Müller mit den Positionen 4711 und 815, erfasst in der Auftragsmaske
		private KopfzeileItemView AuftragErfassen()
		{
			// Puts one stored order on file, so tests that copy, archive or bill an order have one
			// to work on.
			AuftragControl ac = new AuftragControl(_Firma.FirmenDaten, Kopfzeilenart.Auftrag);
			MitPositionenErfassen(ac, Auftragsdaten.Müller);
			// The window is closed and the field cleared so the calling test can show its own
			// screen and Dispose does not close this one twice.
			_Fenster.Dispose();
			_Fenster = null;
			// The false argument selects the live orders, not the archive (AuftragArchivieren
			// passes true for that).
			KopfzeileViewList Aufträge = _Firma.FirmenDaten.AuftragViewList(false);
			Assert.Equal(1, Aufträge.Count);
			return (KopfzeileItemView)Aufträge[0];
		}
		#endregion

		[Fact]
		public void AuftragMitPositionenSpeichern()
		{
			AuftragControl ac = new AuftragControl(_Firma.FirmenDaten, Kopfzeilenart.Auftrag);
			MitPositionenErfassen(ac, Auftragsdaten.Müller);

			AuftragKopfzeile kz = new AuftragKopfzeile(_Firma.FirmenDaten, false);
			// Reading backward from int.MaxValue reaches the header with the highest number, which
			// is the one just entered.
			kz.Refresh(int.MaxValue, DAL.Common.DBAL.FetchDirection.Backward, _Firma.FirmenDaten.Konstanten);
			PrüfenPositionen(kz, Auftragsdaten.Müller, 10, 2.5);
		}

		[Fact]
		public void AngebotMitPositionenSpeichern()
		{
			AuftragControl ac = new AuftragControl(_Firma.FirmenDaten, Kopfzeilenart.Angebot);
			MitPositionenErfassen(ac, Auftragsdaten.Müller);

			// ein Angebot nennt die Verkaufspreise
			AngebotKopfzeile kz = new AngebotKopfzeile(_Firma.FirmenDaten, false);
			// The quote uses the sales prices 10 and 2.5, the same as an order.
			kz.Refresh(int.MaxValue, DAL.Common.DBAL.FetchDirection.Backward, _Firma.FirmenDaten.Konstanten);
			PrüfenPositionen(kz, Auftragsdaten.Müller, 10, 2.5);
		}

		[Fact]
		public void BestellungMitPositionenSpeichern()
		{
			AuftragControl ac = new AuftragControl(_Firma.FirmenDaten, Kopfzeilenart.Bestellung);
			MitPositionenErfassen(ac, Auftragsdaten.Lieferant);

			BestellKopfzeile kz = new BestellKopfzeile(_Firma.FirmenDaten);
			kz.Refresh(int.MaxValue, DAL.Common.DBAL.FetchDirection.Backward, _Firma.FirmenDaten.Konstanten);
			// A purchase order carries purchase prices: 3 * 4 + 4 * 1 = 16.
			PrüfenPositionen(kz, Auftragsdaten.Lieferant, 4, 1);
		}

		// Ein Materialschein speichert jede Position gleich; die zweite bekommt die nächste Nummer
		[Fact]
		public void MaterialscheinMitPositionenSpeichern()
		{
			// The material slip repeats the mask steps by hand, because each F6 on the positions
			// must also show that no dialog opens.
			AuftragControl ac = new AuftragControl(_Firma.FirmenDaten, Kopfzeilenart.Material);
			_Fenster = Zeigen(ac);
			Control Kopf = ac.CurrentMaskeControl;
			Eingeben(Kopf, "TextBoxKundennummer", Auftragsdaten.Müller.ToString());
			Menü(Kopf, Shortcut.F2);
			Menü(Kopf, Shortcut.F6);
			Control Positionen = ac.CurrentMaskeControl;
			Eingeben(Positionen, "TextBoxArtikelnummer", "4711");
			Eingeben(Positionen, "TextBoxBestellmenge", "3");
			// MenüMitDialogen returns the dialogs opened by the menu item; an empty result means
			// the position was saved without a prompt.
			Assert.Empty(MenüMitDialogen(Positionen, Shortcut.F6));
			Eingeben(Positionen, "TextBoxArtikelnummer", "815");
			Eingeben(Positionen, "TextBoxBestellmenge", "4");
			Assert.Empty(MenüMitDialogen(Positionen, Shortcut.F6));

			MaterialerfassungKopfzeile kz = new MaterialerfassungKopfzeile(_Firma.FirmenDaten);
			kz.Refresh(int.MaxValue, DAL.Common.DBAL.FetchDirection.Backward, _Firma.FirmenDaten.Konstanten);
			// die Spalte der Maske heißt Verkaufspreis: 10,- und 2,50 (Einkauf 4,- und 1,-), auch nach einer neuen Menge
			PrüfenPositionen(kz, Auftragsdaten.Müller, 10, 2.5);
			// Changing the quantity from 3 to 5 must leave the sales price of 10 in place.
			PositionszeileItem p10 = (PositionszeileItem)kz.PositionszeileList[0];
			p10.Bestellmenge = 5;
			Assert.Equal(10, p10.Preis);

			// Auftrag aus Materialschein (F2) übernimmt die Verkaufspreise
			MaterialscheinAuftragserstellungControl ma = new MaterialscheinAuftragserstellungControl(_Firma.FirmenDaten);
			// The old window is closed before the next screen replaces it in _Fenster.
			_Fenster.Dispose();
			_Fenster = Zeigen(ma);
			// From and to hold the same number, so exactly this one material slip is turned into
			// an order.
			Eingeben(ma, "TextBoxVonVerwaltungsnummer", ((KopfzeileItem)kz).Verwaltungsnummer.ToString());
			Eingeben(ma, "TextBoxBisVerwaltungsnummer", ((KopfzeileItem)kz).Verwaltungsnummer.ToString());
			// Exactly one dialog opens, and its text reports the created orders with zero errors.
			Assert.StartsWith("KopfzeileSelectDialog: Erzeugte Aufträge (0 Fehler)", (string)Assert.Single(MenüMitDialogen(ma, Shortcut.F2)));
			AuftragKopfzeile a = new AuftragKopfzeile(_Firma.FirmenDaten, false);
			a.Refresh(int.MaxValue, DAL.Common.DBAL.FetchDirection.Backward, _Firma.FirmenDaten.Konstanten);
			// The new order keeps the sales prices: 3 * 10 + 4 * 2.5 = 40.
			Assert.Equal(3 * 10 + 4 * 2.5, ((KopfzeileItem)a).Auftragswert);
		}

		// F3/F4 blättern durch die Aufträge, eine eingegebene Nummer zeigt ihren Auftrag;
		// F7 heißt auf einem gespeicherten Auftrag "Löschen", auf einem eben angelegten (F2) "Abbrechen"
		[Fact]
		public void AufträgeBlätternUndLöschen()
		{
			// Three orders for the same customer give the numbers 1, 2 and 3 to page through.
			for(int i = 0; i < 3; i++)
				Auftragsdaten.Auftrag(_Firma.FirmenDaten, Auftragsdaten.Müller);
			AuftragControl ac = new AuftragControl(_Firma.FirmenDaten, Kopfzeilenart.Auftrag);
			_Fenster = Zeigen(ac);
			Control Kopf = ac.CurrentMaskeControl;
			string Nummern = "";
			// The number after each key press is appended, so the sequence is checked in order.
			foreach(Shortcut Taste in new Shortcut[] { Shortcut.F3, Shortcut.F3, Shortcut.F4 })
			{
				Menü(Kopf, Taste);
				Nummern += ((KopfzeileItem)ac._AktuelleKopfzeile).Verwaltungsnummer;
			}
			// "212" is the numbers 2, 1, 2: F3 steps to the lower number and F4 back to the higher
			// one.
			Assert.Equal("212", Nummern);
			// Typing a number into the order field loads that order directly.
			Eingeben(Kopf, "TextBoxAuftragsnummer", "3");
			Assert.Equal(3, ((KopfzeileItem)ac._AktuelleKopfzeile).Verwaltungsnummer);
			// The F7 item text depends on the state of the header: "Löschen" on a stored order,
			// "Abbrechen" after F2 starts a new one.
			Assert.Equal("Löschen", Menüpunkt(Kopf, Shortcut.F7).Text);
			Menü(Kopf, Shortcut.F2);
			Assert.Equal("Abbrechen", Menüpunkt(Kopf, Shortcut.F7).Text);
		}

		// F7 "Abbrechen" auf der zweiten Kopfmaske, die Sicherheitsabfrage mit Nein beantwortet: weitere Eingaben kommen in den Auftrag
		[Fact]
		public void AbbrechenVerneintBearbeitetWeiter()
		{
			// The stored order is loaded again by its number in a fresh mask.
			KopfzeileItemView Auftrag = AuftragErfassen();
			AuftragControl ac = new AuftragControl(_Firma.FirmenDaten, Kopfzeilenart.Auftrag);
			_Fenster = Zeigen(ac);
			Eingeben(ac.CurrentMaskeControl, "TextBoxAuftragsnummer", Auftrag.Verwaltungsnummer.ToString());
			Menü(ac.CurrentMaskeControl, Shortcut.F6);
			// F6 saves the header and opens the positions; F11 then moves on to the second header
			// mask.
			Menü(ac.CurrentMaskeControl, Shortcut.F11);
			Control Kopf2 = ac.CurrentMaskeControl;
			// The confirmation is answered No, and it must be the only dialog that opens.
			Assert.StartsWith("MessageBoxForm", (string)Assert.Single(MenüMitDialogen(Kopf2, Shortcut.F7, DialogResult.No)));
			Eingeben(Kopf2, "TextBoxLieferscheinnummer", "4712");
			Menü(Kopf2, Shortcut.F6);
			AuftragKopfzeile kz = new AuftragKopfzeile(_Firma.FirmenDaten, false);
			kz.Refresh(Auftrag, _Firma.FirmenDaten.Konstanten);
			// After the No answer the second delivery note number is still saved into the same
			// order.
			Assert.Equal(4712, ((KopfzeileItem)kz).Lieferscheinnummer2);
		}

		[Fact]
		public void AuftragKopieren()
		{
			KopfzeileItemView Auftrag = AuftragErfassen();

			// Source and target customer are the same, so the copy stays with that customer.
			KopfzeileKopierenControl kk = new KopfzeileKopierenControl(_Firma.FirmenDaten, Kopfzeilenart.Auftrag);
			_Fenster = Zeigen(kk);
			Eingeben(kk, "TextBoxKundennummerVon", Auftragsdaten.Müller.ToString());
			Eingeben(kk, "TextBoxKopfzeile", Auftrag.Verwaltungsnummer.ToString());
			Eingeben(kk, "TextBoxKundennummerNach", Auftragsdaten.Müller.ToString());
			// Alt+F2 starts the copy, and it must finish without any dialog.
			Assert.Empty(MenüMitDialogen(kk, Shortcut.AltF2));

			KopfzeileViewList Aufträge = _Firma.FirmenDaten.AuftragViewList(false);
			Assert.Equal(2, Aufträge.Count);
			// The screen shows the new header number; it must differ from the source, and the copy
			// is then loaded by that number.
			int Neu = int.Parse(Feld(kk, "LabelNeueNummer").Text);
			Assert.NotEqual(Auftrag.Verwaltungsnummer, Neu);
			AuftragKopfzeile Kopie = new AuftragKopfzeile(_Firma.FirmenDaten, false);
			// FetchDirection.Equal loads exactly this number rather than stepping to a neighbour.
			Kopie.Refresh(Neu, DAL.Common.DBAL.FetchDirection.Equal, _Firma.FirmenDaten.Konstanten);
			Assert.Equal(Neu, ((KopfzeileItem)Kopie).Verwaltungsnummer);
			// The copy holds the same two positions and prices as the source.
			PrüfenPositionen(Kopie, Auftragsdaten.Müller, 10, 2.5);
		}

		[Fact]
		public void AuftragArchivieren()
		{
			KopfzeileItemView Auftrag = AuftragErfassen();

			// No range is entered before Alt+F2, and the single stored order ends up in the
			// archive.
			KopfzeileArchivierenControl ka = new KopfzeileArchivierenControl(_Firma.FirmenDaten, Kopfzeilenart.Auftrag);
			_Fenster = Zeigen(ka);
			// Archiving asks one message box and nothing else.
			Assert.StartsWith("MessageBoxForm", (string)Assert.Single(MenüMitDialogen(ka, Shortcut.AltF2)));

			// unverändert in das Archiv kopiert: der Auftrag bleibt
			Assert.Equal(1, _Firma.FirmenDaten.AuftragViewList(false).Count);
			// The true argument reads the archive list; the order appears there under its
			// unchanged number.
			KopfzeileViewList Archiv = _Firma.FirmenDaten.AuftragViewList(true);
			Assert.Equal(1, Archiv.Count);
			Assert.Equal(Auftrag.Verwaltungsnummer, ((KopfzeileItemView)Archiv[0]).Verwaltungsnummer);
			// The archive header is read with the archive flag and must still hold both positions.
			AuftragKopfzeile kz = new AuftragKopfzeile(_Firma.FirmenDaten, true);
			kz.Refresh(Auftrag, _Firma.FirmenDaten.Konstanten);
			PrüfenPositionen(kz, Auftragsdaten.Müller, 10, 2.5);
		}

		[Fact]
		public void AuftragSchnellAlsRechnungErfassen()
		{
			KopfzeileItemView Auftrag = AuftragErfassen();

			// die Schnellerfassung zeigt den letzten Auftrag; Sofortdruck, nur am Bildschirm, speichern (F6)
			RESchnellerfassungControl re = new RESchnellerfassungControl(_Firma.FirmenDaten);
			// On opening, the quick-entry screen fills in the customer of the last order.
			_Fenster = Zeigen(re);
			Assert.Equal(Auftragsdaten.Müller.ToString(), Feld(re, "TextBoxKundennummer").Text);
			((Teslab.YesNoControl.YesNoControl)Feld(re, "YesNoSofortdruck")).Value = true;
			// Immediate printing is on, with screen display as the printer, so saving opens only
			// the report preview.
			Wählen(re, "ComboBoxDrucker", "Nur am Bildschirm anzeigen");
			// The first F6 creates the invoice and opens exactly one report preview.
			Assert.StartsWith("MLReportPreview", (string)Assert.Single(MenüMitDialogen(re, Shortcut.F6)));
			// nochmals speichern: die gedruckte Rechnung wird nicht noch einmal erstellt und gedruckt
			Assert.Empty(MenüMitDialogen(re, Shortcut.F6));

			// The order gets invoice number 1, and the invoice journal holds one entry for that
			// number and customer.
			AuftragKopfzeile kz = new AuftragKopfzeile(_Firma.FirmenDaten, false);
			kz.Refresh(Auftrag, _Firma.FirmenDaten.Konstanten);
			Assert.Equal(1, ((KopfzeileItem)kz).Rechnungsnummer);
			RechnungsjournalViewList Journal = _Firma.FirmenDaten.RechnungsjournalViewList();
			Assert.Equal(1, Journal.Count);
			RechnungsjournalItemView j = (RechnungsjournalItemView)Journal[0];
			Assert.Equal(1, j.Rechnungsnummer);
			Assert.Equal(Auftragsdaten.Müller, j.Kundennummer);
		}

		[Fact]
		public void RechnungSchnellerfassungMitGetipptenMengen()
		{
			// With no stored order, quick entry builds the whole order from the typed lines.
			RESchnellerfassungControl re = new RESchnellerfassungControl(_Firma.FirmenDaten);
			PositionenTippen(re, Auftragsdaten.Müller);
			((Teslab.YesNoControl.YesNoControl)Feld(re, "YesNoSofortdruck")).Value = true;
			Wählen(re, "ComboBoxDrucker", "Nur am Bildschirm anzeigen");
			// Saving with printing on opens a single report preview, as in
			// AuftragSchnellAlsRechnungErfassen.
			Assert.StartsWith("MLReportPreview", (string)Assert.Single(MenüMitDialogen(re, Shortcut.F6)));

			AuftragKopfzeile kz = new AuftragKopfzeile(_Firma.FirmenDaten, false);
			kz.Refresh(int.MaxValue, DAL.Common.DBAL.FetchDirection.Backward, _Firma.FirmenDaten.Konstanten);
			// The typed lines give the same positions as the order mask, and the order is billed
			// as invoice 1.
			PrüfenPositionen(kz, Auftragsdaten.Müller, 10, 2.5);
			Assert.Equal(1, ((KopfzeileItem)kz).Rechnungsnummer);
		}

		// Ein unbekannter Artikel öffnet die Artikelauswahl; eine Zeile mit der vorgeschlagenen Menge 1 wird gespeichert
		[Fact]
		public void AngebotSchnellerfassungMitGetipptenMengen()
		{
			// Quick entry for a quote, for a different customer than the order tests.
			AngebotSchnellerfassungControl an = new AngebotSchnellerfassungControl(_Firma.FirmenDaten);
			PositionenTippen(an, Auftragsdaten.Maier);
			// A third line: 815 again, with quantity 1.
			Tippen(an, "815");
			Tippen(an, "1");
			// Article 999 is unknown and opens the article selection as the only dialog.
			Assert.StartsWith("ArtikelSelectDialog", (string)Assert.Single(MitDialogen(delegate { Tippen(an, "999"); })));

			AngebotKopfzeile kz = new AngebotKopfzeile(_Firma.FirmenDaten, false);
			kz.Refresh(int.MaxValue, DAL.Common.DBAL.FetchDirection.Backward, _Firma.FirmenDaten.Konstanten);
			// Three positions are stored, so the line for article 999 adds no further one.
			Assert.Equal(3, kz.PositionszeileList.Count);
			// The two 815 lines add up to 4 + 1 = 5 pieces: 3 * 10 + 5 * 2.5 = 42.5.
			Assert.Equal(3 * 10 + 5 * 2.5, ((KopfzeileItem)kz).Auftragswert);
		}

		// Im Preisfeld der Position (F10) die aus Aufträgen gebuchten Lagerbewegungen des Artikels:
		// der Warenabgang von 3 Stück 4711 eines verbuchten Auftrags
		[Fact]
		public void LagerbewegungenDesArtikelsZurPosition()
		{
			// An order with two positions for another customer is booked to stock, so article 4711
			// has one outgoing movement.
			AuftragKopfzeile Verbucht = (AuftragKopfzeile)Auftragsdaten.MitZweiPositionen(new AuftragKopfzeile(_Firma.FirmenDaten, false), _Firma.FirmenDaten, Auftragsdaten.Maier);
			new DAL.Lagerbuchhaltung.LagerbewegungVerbuchen(_Firma.FirmenDaten).AuftragVerbuchen(Verbucht, false);

			// A new order is opened on the mask only far enough to enter article 4711 on a
			// position.
			AuftragControl ac = new AuftragControl(_Firma.FirmenDaten, Kopfzeilenart.Auftrag);
			_Fenster = Zeigen(ac);
			Control Kopf = ac.CurrentMaskeControl;
			Eingeben(Kopf, "TextBoxKundennummer", Auftragsdaten.Müller.ToString());
			Menü(Kopf, Shortcut.F2);
			Menü(Kopf, Shortcut.F6);
			Control Positionen = ac.CurrentMaskeControl;
			Eingeben(Positionen, "TextBoxArtikelnummer", "4711");
			// F10 is sent to the price field, and Dialog picks the single form it opened.
			Form Info = Dialog(MenüMitDialogen(Feld(Positionen, "TextBoxPreisPro1"), Shortcut.F10));
			Assert.IsType<DAL.Artikel.Forms.ArtikelLagerbewegungInfo>(Info);
			// The list shows the one movement from the booked order, and the label shows the
			// article description.
			Assert.Equal(1, ((Teslab.OwnerDataListView.OwnerDataListView)Feld(Info, "LagerbewegungListe")).ItemCount);
			Assert.Equal("Schraube M6", Feld(Info, "LabelBezeichnung").Text);
		}
	}
}
