-- Übernimmt eine Rechnung (@Rechnungsnummer des Auftrags @AuftragsID) ins Rechnungsjournal, die Kundenkonten, die
-- offenen Posten, die Kundeninformation (je Position) und die Provisionen (je Position mit Vertreter). Einträge
-- derselben Rechnungsnummer werden ersetzt. Die Beträge rechnet das Programm: @USTBetrag, @Bruttowert, @Zahlung und
-- je Position Preis und Lieferwert in @Lieferwerte (<Root><Pos ID=.. Preis=.. Lieferwert=../></Root>, Zahlen mit Punkt).
-- Die Währung ist die Währungskonstante mit dem Währungskurs des Auftrags.
DELETE FROM $RECHNUNGSJOURNAL$ WHERE Rechnungsnummer = @Rechnungsnummer;
DELETE FROM $KUNDENKONTEN$ WHERE Beleg_Nummer = @Rechnungsnummer;
DELETE FROM $OFFENEPOSTEN$ WHERE Beleg_Nummer = @Rechnungsnummer;
DELETE FROM $KUNDENINFO$ WHERE Rechnungsnummer = @Rechnungsnummer;
DELETE FROM $PROVISIONEN$ WHERE Rechnungsnummer = @Rechnungsnummer;

-- Rechnungsjournal: Rechnungsart ist hier die Auftragsart der Rechnung
INSERT INTO $RECHNUNGSJOURNAL$ (ID, Status, Rechnungsnummer, Rechnungsdatum, KundenID, USTBetrag, Bruttowert, Währung,
	Rechnungsart, BezahltAm, Zahlung, Skonto, BarRabatt, Abholrabatt, Zahlungsbetrag_Bar, Zahlungsbetrag_Scheck, Kredit,
	Bankeinzug, Bearbeiter, Nachname, Retourgeld, Zahlungsbedingung, Fällig, LKWCode, Gewicht, LKWWert)
SELECT NEWID(), ' ', @Rechnungsnummer, a.Rechnungsdatum, a.KundenID, @USTBetrag, @Bruttowert,
	ISNULL((SELECT MIN(w.ID) FROM $KONSTANTEN$ AS w WHERE w.Kennung = 'WAEHRUNG' AND w.Wert = a.Währungskurs), '00000000-0000-0000-0000-000000000000'),
	a.Auftragsart, @BezahltAm, @Zahlung, a.Skonto, a.Barrabatt, a.Abholrabatt, a.Zahlungsbetrag_Bar, a.Zahlungsbetrag_Scheck, 0,
	a.Bankeinzug, a.Bearbeiter, a.Nachname, a.Retourgeld, a.Zahlungsbedingung, @Fällig, '0', 0, 0
FROM $AUFTRÄGE$ AS a
WHERE a.ID = @AuftragsID;

-- Kundenkonto: Konto ist die Kundennummer, Text Auftragsart;Name
INSERT INTO $KUNDENKONTEN$ (ID, Konto, Beleg_Datum, Beleg_Nummer, AuftragsartID, Text, WährungID, Auftragswert, Kurs, Soll, Haben)
SELECT NEWID(), k.Nummer, a.Rechnungsdatum, @Rechnungsnummer, a.Auftragsart,
	LEFT(CONCAT(ISNULL(aa.Bezeichnung, ''), ';', LTRIM(RTRIM(CONCAT(a.Zuname, ' ', a.Vorname)))), 50),
	ISNULL((SELECT MIN(w.ID) FROM $KONSTANTEN$ AS w WHERE w.Kennung = 'WAEHRUNG' AND w.Wert = a.Währungskurs), '00000000-0000-0000-0000-000000000000'),
	@Bruttowert, a.Währungskurs, @Bruttowert, @Zahlung
FROM $AUFTRÄGE$ AS a
JOIN $ADRESSEN$ AS k ON k.ID = a.KundenID
LEFT JOIN $KONSTANTEN$ AS aa ON aa.ID = a.Auftragsart
WHERE a.ID = @AuftragsID;

-- Offener Posten
INSERT INTO $OFFENEPOSTEN$ (ID, Konto, Beleg_Datum, Beleg_Nummer, AuftragsartID, Text, WährungID, Auftragswert, Kurs, Soll, Haben,
	Bezahlt, Zahlung, Mahnzahl, Fällig)
SELECT NEWID(), k.Nummer, a.Rechnungsdatum, @Rechnungsnummer, a.Auftragsart,
	LEFT(CONCAT(ISNULL(aa.Bezeichnung, ''), ';', LTRIM(RTRIM(CONCAT(a.Zuname, ' ', a.Vorname)))), 50),
	ISNULL((SELECT MIN(w.ID) FROM $KONSTANTEN$ AS w WHERE w.Kennung = 'WAEHRUNG' AND w.Wert = a.Währungskurs), '00000000-0000-0000-0000-000000000000'),
	@Bruttowert, a.Währungskurs, @Bruttowert, @Zahlung, @BezahltAm, @Zahlung, 0, @Fällig
FROM $AUFTRÄGE$ AS a
JOIN $ADRESSEN$ AS k ON k.ID = a.KundenID
LEFT JOIN $KONSTANTEN$ AS aa ON aa.ID = a.Auftragsart
WHERE a.ID = @AuftragsID;

-- Kundeninformation: je Position Menge, Preis und Wert der Lieferung
INSERT INTO $KUNDENINFO$ (ID, KundenID, Rechnungsnummer, Rechnungsdatum, Bezeichnung, Menge, Währung, Einzelpreis, Positionswert,
	Lieferscheinnummer, Positionsnummer, Artikelnummer, Garantie, Konditionenrabatt, Sonderrabatt, Auftragsart, Rechnungsart)
SELECT NEWID(), x.KundenID, @Rechnungsnummer, x.Rechnungsdatum, x.Text, x.Liefermenge, LEFT(x.Währungskurs, 3),
	ExtractValue(x.Pos, '/Pos/@Preis'), ExtractValue(x.Pos, '/Pos/@Lieferwert'),
	x.Lieferscheinnummer, x.Positionsnummer, ISNULL(art.Artikelnummer, ''), 0, x.Konditionenrabatt, x.Sonderrabatt,
	x.Auftragsart, @RechnungsartID
FROM (SELECT a.KundenID, a.Rechnungsdatum, a.Währungskurs, a.Lieferscheinnummer, a.Auftragsart,
	p.Positionsnummer, p.Text, p.Liefermenge, p.Konditionenrabatt, p.Sonderrabatt, p.ArtikelID,
	CONCAT('<Pos ', SUBSTRING_INDEX(SUBSTRING_INDEX(@Lieferwerte, CONCAT('ID="', p.ID, '"'), 1), '<Pos ', -1),
		'ID="', p.ID, '"', SUBSTRING_INDEX(SUBSTRING_INDEX(@Lieferwerte, CONCAT('ID="', p.ID, '"'), -1), '/>', 1), '/>') AS Pos
	FROM $AUFTRÄGE$ AS a
	JOIN $AUFTRAGSPOSITIONEN$ AS p ON p.Auftrag = a.ID
	WHERE a.ID = @AuftragsID AND @Lieferwerte LIKE CONCAT('%ID="', p.ID, '"%')) AS x
LEFT JOIN $ARTIKEL$ AS art ON art.ID = x.ArtikelID;

-- Provisionen: je Position mit Vertreter ihr Provisionssatz und ihr Lieferwert
INSERT INTO $PROVISIONEN$ (ID, VertreterID, KundenID, Rechnungsnummer, Rechnungsdatum, Provision, Positionswert, WährungID)
SELECT NEWID(), x.Vertreter1, x.KundenID, @Rechnungsnummer, x.Rechnungsdatum, x.Provision,
	ExtractValue(x.Pos, '/Pos/@Lieferwert'), x.WährungID
FROM (SELECT a.KundenID, a.Rechnungsdatum, p.Vertreter1, p.Provision,
	ISNULL((SELECT MIN(w.ID) FROM $KONSTANTEN$ AS w WHERE w.Kennung = 'WAEHRUNG' AND w.Wert = a.Währungskurs), '00000000-0000-0000-0000-000000000000') AS WährungID,
	CONCAT('<Pos ', SUBSTRING_INDEX(SUBSTRING_INDEX(@Lieferwerte, CONCAT('ID="', p.ID, '"'), 1), '<Pos ', -1),
		'ID="', p.ID, '"', SUBSTRING_INDEX(SUBSTRING_INDEX(@Lieferwerte, CONCAT('ID="', p.ID, '"'), -1), '/>', 1), '/>') AS Pos
	FROM $AUFTRÄGE$ AS a
	JOIN $AUFTRAGSPOSITIONEN$ AS p ON p.Auftrag = a.ID
	WHERE a.ID = @AuftragsID AND p.Vertreter1 <> '00000000-0000-0000-0000-000000000000'
		AND @Lieferwerte LIKE CONCAT('%ID="', p.ID, '"%')) AS x
