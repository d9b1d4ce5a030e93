-- Übernimmt eine Monatsrechnung (@Rechnungsnummer, alle Aufträge mit dieser Rechnungsnummer) ins Rechnungsjournal,
-- die Kundenkonten, die offenen Posten, die Kundeninformation (je Position) und die Provisionen (je Position mit
-- Vertreter). Einträge derselben Rechnungsnummer werden ersetzt. Kunde (@Kundennummer), Währung (@WährungID),
-- Auftragsart (@AuftragsartID), Zahlungsbedingung, Bearbeiter und Text (@Beschreibung) nennt das Programm, ebenso die
-- Beträge: @USTBetrag, @Bruttowert, @Zahlung und je Position Preis und Lieferwert in @Lieferwerte
-- (<Root><Pos ID=.. Preis=.. Lieferwert=../></Root>, Zahlen mit Punkt).
DELETE FROM $RECHNUNGSJOURNAL$ WHERE Rechnungsnummer = @Rechnungsnummer;
DELETE FROM $KUNDENKONTEN$ WHERE Beleg_Nummer = @Rechnungsnummer;
DELETE FROM $OFFENEPOSTEN$ WHERE Beleg_Nummer = @Rechnungsnummer;
DELETE FROM $KUNDENINFO$ WHERE Rechnungsnummer = @Rechnungsnummer;
DELETE FROM $PROVISIONEN$ WHERE Rechnungsnummer = @Rechnungsnummer;

-- Rechnungsjournal: eine Zeile für alle Aufträge der Rechnung
INSERT INTO $RECHNUNGSJOURNAL$ (ID, Status, Rechnungsnummer, Rechnungsdatum, KundenID, USTBetrag, Bruttowert, Währung,
	Rechnungsart, BezahltAm, Zahlung, Skonto, BarRabatt, Abholrabatt, Zahlungsbetrag_Bar, Zahlungsbetrag_Scheck, Kredit,
	Bankeinzug, Bearbeiter, Nachname, Retourgeld, Zahlungsbedingung, Fällig, LKWCode, Gewicht, LKWWert)
SELECT NEWID(), ' ', @Rechnungsnummer, MAX(a.Rechnungsdatum),
	ISNULL((SELECT MIN(k.ID) FROM $ADRESSEN$ AS k WHERE k.Nummer = @Kundennummer), '00000000-0000-0000-0000-000000000000'),
	@USTBetrag, @Bruttowert, @WährungID, @AuftragsartID, @BezahltAm, @Zahlung, SUM(a.Skonto), SUM(a.Barrabatt), SUM(a.Abholrabatt),
	SUM(a.Zahlungsbetrag_Bar), SUM(a.Zahlungsbetrag_Scheck), 0, SUM(a.Bankeinzug), @Bearbeiter, MAX(a.Nachname), SUM(a.Retourgeld),
	@Zahlungsbedingung, @Fällig, '0', 0, 0
FROM $AUFTRÄGE$ AS a
WHERE a.Rechnungsnummer = @Rechnungsnummer
HAVING COUNT(*) > 0;

-- Kundenkonto und offener Posten
INSERT INTO $KUNDENKONTEN$ (ID, Konto, Beleg_Datum, Beleg_Nummer, AuftragsartID, Text, WährungID, Auftragswert, Kurs, Soll, Haben)
SELECT NEWID(), @Kundennummer, MAX(a.Rechnungsdatum), @Rechnungsnummer, @AuftragsartID, LEFT(@Beschreibung, 50), @WährungID,
	@Bruttowert, MAX(a.Währungskurs), @Bruttowert, @Zahlung
FROM $AUFTRÄGE$ AS a
WHERE a.Rechnungsnummer = @Rechnungsnummer
HAVING COUNT(*) > 0;

INSERT INTO $OFFENEPOSTEN$ (ID, Konto, Beleg_Datum, Beleg_Nummer, AuftragsartID, Text, WährungID, Auftragswert, Kurs, Soll, Haben,
	Bezahlt, Zahlung, Mahnzahl, Fällig)
SELECT NEWID(), @Kundennummer, MAX(a.Rechnungsdatum), @Rechnungsnummer, @AuftragsartID, LEFT(@Beschreibung, 50), @WährungID,
	@Bruttowert, MAX(a.Währungskurs), @Bruttowert, @Zahlung, @BezahltAm, @Zahlung, 0, @Fällig
FROM $AUFTRÄGE$ AS a
WHERE a.Rechnungsnummer = @Rechnungsnummer
HAVING COUNT(*) > 0;

-- Kundeninformation: je Position der Aufträge Menge, Preis und Wert der Lieferung
INSERT INTO $KUNDENINFO$ (ID, KundenID, Rechnungsnummer, Rechnungsdatum, Bezeichnung, Menge, Währung, Einzelpreis, Positionswert,
	Lieferscheinnummer, Positionsnummer, Artikelnummer, Garantie, Konditionenrabatt, Sonderrabatt, Auftragsart, Rechnungsart)
SELECT NEWID(), x.KundenID, @Rechnungsnummer, x.Rechnungsdatum, x.Text, x.Liefermenge, LEFT(x.Währungskurs, 3),
	ExtractValue(x.Pos, '/Pos/@Preis'), ExtractValue(x.Pos, '/Pos/@Lieferwert'),
	x.Lieferscheinnummer, x.Positionsnummer, ISNULL(art.Artikelnummer, ''), 0, x.Konditionenrabatt, x.Sonderrabatt,
	@AuftragsartID, x.Rechnungsart
FROM (SELECT a.KundenID, a.Rechnungsdatum, a.Währungskurs, a.Lieferscheinnummer, a.Rechnungsart,
	p.Positionsnummer, p.Text, p.Liefermenge, p.Konditionenrabatt, p.Sonderrabatt, p.ArtikelID,
	CONCAT('<Pos ', SUBSTRING_INDEX(SUBSTRING_INDEX(@Lieferwerte, CONCAT('ID="', p.ID, '"'), 1), '<Pos ', -1),
		'ID="', p.ID, '"', SUBSTRING_INDEX(SUBSTRING_INDEX(@Lieferwerte, CONCAT('ID="', p.ID, '"'), -1), '/>', 1), '/>') AS Pos
	FROM $AUFTRÄGE$ AS a
	JOIN $AUFTRAGSPOSITIONEN$ AS p ON p.Auftrag = a.ID
	WHERE a.Rechnungsnummer = @Rechnungsnummer AND @Lieferwerte LIKE CONCAT('%ID="', p.ID, '"%')) AS x
LEFT JOIN $ARTIKEL$ AS art ON art.ID = x.ArtikelID;

-- Provisionen: je Position mit Vertreter ihr Provisionssatz und ihr Lieferwert
INSERT INTO $PROVISIONEN$ (ID, VertreterID, KundenID, Rechnungsnummer, Rechnungsdatum, Provision, Positionswert, WährungID)
SELECT NEWID(), x.Vertreter1, x.KundenID, @Rechnungsnummer, x.Rechnungsdatum, x.Provision,
	ExtractValue(x.Pos, '/Pos/@Lieferwert'), @WährungID
FROM (SELECT a.KundenID, a.Rechnungsdatum, p.Vertreter1, p.Provision,
	CONCAT('<Pos ', SUBSTRING_INDEX(SUBSTRING_INDEX(@Lieferwerte, CONCAT('ID="', p.ID, '"'), 1), '<Pos ', -1),
		'ID="', p.ID, '"', SUBSTRING_INDEX(SUBSTRING_INDEX(@Lieferwerte, CONCAT('ID="', p.ID, '"'), -1), '/>', 1), '/>') AS Pos
	FROM $AUFTRÄGE$ AS a
	JOIN $AUFTRAGSPOSITIONEN$ AS p ON p.Auftrag = a.ID
	WHERE a.Rechnungsnummer = @Rechnungsnummer AND p.Vertreter1 <> '00000000-0000-0000-0000-000000000000'
		AND @Lieferwerte LIKE CONCAT('%ID="', p.ID, '"%')) AS x
