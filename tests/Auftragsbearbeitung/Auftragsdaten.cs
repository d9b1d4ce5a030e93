/*
 * Seeds a test company's database with the master data the order tests need, then builds orders
 * from that data through the data-access classes. Anlegen must run first. It writes constants,
 * addresses, customer and supplier extra data, articles and a text block with raw SQL, and the
 * later inserts refer to the constants by the fixed IDs from K. MitZweiPositionen creates and
 * saves a header with two positions, and Auftrag, Rechnung and the tests build on it. Adresse and
 * Artikel read single records back by number, and InsArchivVerschieben moves a customer's orders
 * into the archive.
 */
using System;
using DAL.Auftrag;
using DAL.Common.DBAL;
using DAL.Firmendaten;
using DAL.Kontakt;

namespace GalleLin.Tests.Auftragsbearbeitung
{
	/// <summary>
	/// Die Stammdaten, die die Auftragsbearbeitung der Musterfirma braucht: Konstanten (Auftragsart 1 'Rechnung',
	/// Umsatzsteuer 20 %, Erlöskonto 4000, ...), die Kunden 10001 Müller und 10002 Maier, der Lieferant 70001, der
	/// Vertreter 50001, die Lagerartikel 4711 (10,-) und 815 und der Textbaustein 'Montage vor Ort';
	/// dazu Kopfzeilen mit zwei Positionen, angelegt wie die Auftragsmaske sie anlegt.
	/// </summary>
	public static class Auftragsdaten
	{
		/// <summary>
		/// Customer and supplier numbers, matching the Nummer column of the address rows that
		/// Anlegen inserts; Adresse looks records up by this number.
		/// </summary>
		public const int Müller = 10001;
		public const int Maier = 10002;
		public const int Lieferant = 70001;
		public const string MüllerID = "11111111-0000-0000-0000-000000000001";
		public const string MaierID = "11111111-0000-0000-0000-000000000004";
		public const string Schraube = "22222222-0000-0000-0000-000000000001";
		public const string Mutter = "22222222-0000-0000-0000-000000000002";
		private const string Montage = "33333333-0000-0000-0000-000000000001";

		/// <summary>
		/// Builds a quoted GUID literal with the number zero-padded to twelve digits in the last
		/// group, e.g. K(4) gives '00000000-0000-0000-00aa-000000000004'; the same number always
		/// yields the same ID, so later inserts can reference a constant inserted earlier.
		/// </summary>
		private static string K(int Nummer)
		{
			return "'00000000-0000-0000-00aa-" + Nummer.ToString("000000000000") + "'";
		}

		public static void Anlegen(TestFirma Firma)
		{
			string Konstante = "INSERT INTO $KONSTANTEN$ (ID, Kennung, Nummer, Bezeichnung, Wert) VALUES ";
			Firma.Ausführen(Konstante + "(" + K(4) + ", 'USTGRUPPE', 1, 'Inland', '1')");
			Firma.Ausführen(Konstante + "(" + K(5) + ", 'UMSATZSTEUER', 1, 'Normal', '20 0')");
			Firma.Ausführen(Konstante + "(" + K(6) + ", 'MENGENEINHEIT', 1, 'Stk', 'Stk')");
			// Updates rather than inserts the WARENGRP constant, so it relies on such a row
			// already existing; if none does, nothing changes and the articles' Warengruppe K(7)
			// refers to no constant.
			Firma.Ausführen("UPDATE $KONSTANTEN$ SET ID = " + K(7) + ", Bezeichnung = 'Schrauben & Muttern' WHERE Kennung = 'WARENGRP'");
			Firma.Ausführen(Konstante + "(" + K(8) + ", 'ERLOESKTOGRP', 1, 'Inland', '1')");
			Firma.Ausführen(Konstante + "(" + K(9) + ", 'ERLOESKONTO', 1, 'Erlöse', '4000 4100')");
			Firma.Ausführen(Konstante + "(" + K(10) + ", 'ZAHLUNGSBED', 1, '30 Tage netto', '3000000030')");

			string Adresse = "INSERT INTO $ADRESSEN$ (ID, Nummer, MatchCode, Art, Zuname, Vorname, Strasse, PLZ, Ort) VALUES ";
			Firma.Ausführen(Adresse + "('" + MüllerID + "', 10001, 'MUELLER', 'K', 'Müller', 'Hans', 'Hauptstr. 1', '80331', 'München')");
			Firma.Ausführen(Adresse + "('" + MaierID + "', 10002, 'MAIER', 'K', 'Maier', 'Eva', 'Ring 2', '80333', 'München')");
			Firma.Ausführen(Adresse + "('11111111-0000-0000-0000-000000000002', 70001, 'HOLZ', 'L', 'Holz AG', '', 'Weg 3', '10115', 'Berlin')");
			Firma.Ausführen(Adresse + "('11111111-0000-0000-0000-000000000003', 50001, 'VOGEL', 'V', 'Vogel', 'Otto', 'Weg 4', '10115', 'Berlin')");
			// Only customer 10001 gets a Vertreter1 (the ID of address 50001), a Zahlungsbedingung
			// and the FIBU account 200001; customer 10002 gets only price list, tax and revenue
			// groups and Rechnungsart.
			Firma.Ausführen("INSERT INTO $KUNDENZUSATZDATEN$ (ID, KundenID, Preisliste, Umsatzsteuergruppe, Erlöskontogruppe, Rechnungsart, Vertreter1, Zahlungsbedingung, VerrechnungskontoFIBU) VALUES (UUID(), '" + MüllerID + "', '00000000-0000-0000-0007-000000000003', " + K(4) + ", " + K(8) + ", '00000000-0000-0000-0003-000000000001', '11111111-0000-0000-0000-000000000003', " + K(10) + ", 200001)");
			Firma.Ausführen("INSERT INTO $KUNDENZUSATZDATEN$ (ID, KundenID, Preisliste, Umsatzsteuergruppe, Erlöskontogruppe, Rechnungsart) VALUES (UUID(), '" + MaierID + "', '00000000-0000-0000-0007-000000000003', " + K(4) + ", " + K(8) + ", '00000000-0000-0000-0003-000000000002')");
			Firma.Ausführen("INSERT INTO $LIEFERANTENZUSATZDATEN$ (ID, LieferantenID, Preisliste, Umsatzsteuergruppe) VALUES (UUID(), '11111111-0000-0000-0000-000000000002', '00000000-0000-0000-0007-000000000003', " + K(4) + ")");

			string Artikel = "INSERT INTO $ARTIKEL$ (ID, Artikelnummer, MatchCode, Bezeichnung, Warengruppe, Lager, Lagerartikel, VerrechnungsmengeEinheit, Verkaufspreis, Einkaufspreis, Umsatzsteuerschlüssel, Erlöskonto, Währung) VALUES ";
			// The article number is stored through ArtikelnummerConverter.ToDBValue, the same
			// conversion Artikel uses for its lookup, so both must stay in step or the lookup will
			// not match this row.
			Firma.Ausführen(Artikel + "('" + Schraube + "', '" + DAL.Artikel.ArtikelnummerConverter.ToDBValue("4711") + "', 'SCHRAUBE', 'Schraube M6', " + K(7) + ", '00000000-0000-0000-0005-000000000001', 1, " + K(6) + ", 10, 4, " + K(5) + ", " + K(9) + ", '00000000-0000-0000-0006-000000000001')");
			Firma.Ausführen(Artikel + "('" + Mutter + "', '" + DAL.Artikel.ArtikelnummerConverter.ToDBValue("815") + "', 'MUTTER', 'Mutter M6', " + K(7) + ", '00000000-0000-0000-0005-000000000001', 1, " + K(6) + ", 2.5, 1, " + K(5) + ", " + K(9) + ", '00000000-0000-0000-0006-000000000001')");
			Firma.Ausführen("INSERT INTO $TEXTBAUSTEINE$ (ID, Kennung, Nummer, Bezeichnung, Text, Umsatzsteuerschlüssel, Erlöskonto) VALUES ('" + Montage + "', 'POSTEXT', 1, 'Montage', 'Montage vor Ort', " + K(5) + ", " + K(9) + ")");
		}

		// Ein Auftrag mit den zwei Positionen für den Kunden
		public static AuftragKopfzeile Auftrag(FirmenDaten fd, int Kundennummer)
		{
			return (AuftragKopfzeile)MitZweiPositionen(new AuftragKopfzeile(fd, false), fd, Kundennummer);
		}

		// Ein Auftrag für Müller, als Rechnung Nr. 1 (156,- brutto) ins Journal gebucht
		public static AuftragKopfzeile Rechnung(FirmenDaten fd)
		{
			AuftragKopfzeile a = Auftrag(fd, Müller);
			string MatchCode;
			int Nummer;
			// The invoice ID and the MatchCode and number returned are discarded; callers only get
			// the invoiced order back.
			a.EinzelRechnungErstellen(DateTime.Today, out MatchCode, out Nummer);
			return a;
		}

		// Die Aufträge des Kunden ins Archiv verschieben: archivieren (kopieren) und löschen
		public static void InsArchivVerschieben(TestFirma Firma, int Kundennummer)
		{
			FirmenDaten fd = Firma.FirmenDaten;
			// For each order of the given customer, Archivieren first copies it; then a fresh
			// header is loaded from the same view item and deleted.
			foreach(KopfzeileItemView Auftrag in fd.AuftragViewList(false))
				if(Auftrag.Kundennummer == Kundennummer)
				{
					Kopfzeile.Archivieren(Firma.Server, fd.Tabellennamen, Auftrag, DAL.Common.Kopfzeilenart.Auftrag);
					AuftragKopfzeile a = new AuftragKopfzeile(fd, false);
					a.Refresh(Auftrag, fd.Konstanten);
					a.Delete();
				}
		}

		public static Kontakt Adresse(FirmenDaten fd, int Nummer)
		{
			Kontakt k = new Kontakt(fd);
			k.Refresh(Nummer, FetchDirection.Equal);
			return k;
		}

		public static DAL.Artikel.Artikel Artikel(FirmenDaten fd, string Artikelnummer)
		{
			DAL.Artikel.Artikel a = new DAL.Artikel.Artikel(fd);
			a.Refresh(DAL.Artikel.ArtikelnummerConverter.ToDBValue(Artikelnummer), FetchDirection.Equal);
			return a;
		}

		/// <summary>
		/// Legt die Kopfzeile für die Adresse an (Bestellung: beim Lieferanten) mit den Positionen 10: Artikel 4711,
		/// 3 Stück à 10,- (Bemerkung 'Bitte & danke') und 20: Textbaustein 'Montage vor Ort', 2 à 50,- und speichert sie.
		/// </summary>
		public static Kopfzeile MitZweiPositionen(Kopfzeile kz, FirmenDaten fd, int Adressnummer)
		{
			// The local named Adresse hides the method of that name, so the call is qualified with
			// the class.
			Kontakt Adresse = Auftragsdaten.Adresse(fd, Adressnummer);
			// A purchase order uses the first Bestellart and no billing-address argument; every
			// other header type uses the first Auftragsart and
			// Standardwerte.KeineRechnungsanschrift.
			if(kz.Kopfzeilenart == DAL.Common.Kopfzeilenart.Bestellung)
				kz.New(fd.Konstanten.Bestellart[0], Adresse, fd);
			else
				kz.New(fd.Konstanten.Auftragsart[0], Adresse, DAL.Stammdaten.Standardwerte.KeineRechnungsanschrift, fd);
			// No price is set on this position, so the 30 the tests expect (3 × 10) comes from
			// what NewPosition takes from the article and price list.
			PositionszeileItem Position10 = kz.NewPosition(10, Adresse, Artikel(fd, "4711"), fd, DateTime.Today, ((KopfzeileItem)kz).Preisliste);
			Position10.Bestellmenge = 3;
			Position10.Bemerkung = "Bitte & danke";
			kz.PositionszeileList.Add(Position10);
			DAL.Textbaustein.Textbaustein Text = new DAL.Textbaustein.Textbaustein(fd);
			Text.Refresh(new Guid(Montage));
			PositionszeileItem Position20 = kz.NewPosition(20, Adresse, Text, fd, DateTime.Today);
			Position20.Bestellmenge = 2;
			// Position 20 has its price set by hand: 2 × 50 = 100, so the header totals 130 net
			// and, at 20 %, 156 gross.
			Position20.Preis = 50;
			kz.PositionszeileList.Add(Position20);
			kz.Update();
			return kz;
		}
	}
}
