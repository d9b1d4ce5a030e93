-- Die Buchungssätze für die Buchhaltung (Orlando): je Rechnung bis @DatumBis, die noch nicht in der Buchhaltung ist
-- (FibuJN = 0), aus den Aufträgen und dem Archiv eine Buchung je Erlöskonto und Umsatzsteuersatz ihrer Artikelpositionen.
-- Soll ist das Verrechnungskonto der Rechnungsanschrift (ohne: 999999998), Haben das Erlöskonto; der Nettobetrag ist
-- die Summe der Positionswerte (Preis mal Liefermenge je Verrechnungsmenge, abzüglich Konditionen- und Sonderrabatt,
-- zuzüglich Biersteuer), bei Retouren und Gutschriften (Auftragsart 11, 12, 16, 21, 22) negativ. Belegart 6 ist eine
-- Gutschrift, sonst 1; der Buchungstext beginnt mit GU:, KA: (Barverkauf, Auftragsart 4) oder AR:.
SELECT CASE WHEN ISNULL(kd.VerrechnungskontoFIBU, 0) <> 0 THEN kd.VerrechnungskontoFIBU ELSE 999999998 END AS Sollkonto,
	b.Erlöskonto AS Habenkonto, b.Rechnungsnummer, b.Rechnungsnummer AS Belegnummer,
	CASE WHEN aa.Nummer IN (21, 22) THEN '6' ELSE '1' END AS Belegart,
	b.Rechnungsdatum, b.Rechnungsdatum AS Belegdatum, b.Rechnungsdatum AS Valutadatum,
	CONCAT(CASE WHEN aa.Nummer IN (21, 22) THEN 'GU: ' WHEN aa.Nummer = 4 THEN 'KA: ' ELSE 'AR: ' END,
		LTRIM(RTRIM(CONCAT(b.Zuname, ' ', b.Vorname)))) AS Buchungstext,
	b.Nettobetrag + ROUND(b.Nettobetrag * b.Umsatzsteuer / 100, 2) AS Bruttobetrag,
	ROUND(b.Nettobetrag * b.Umsatzsteuer / 100, 2) AS Mwstbetrag, b.Umsatzsteuer AS Mwstprozent,
	ISNULL(zb.Wert, '') AS Zahlungsbedingung
FROM (
	SELECT w.AuftragsID, w.Rechnungsnummer, w.Rechnungsdatum, w.Zuname, w.Vorname, w.KundenID, w.Rechnungsempfänger,
		w.RechnungsempfaengerID, w.Auftragsart, w.Zahlungsbedingung, w.Erlöskonto, w.Umsatzsteuer,
		SUM(CASE WHEN aa.Nummer IN (11, 12, 16, 21, 22) THEN -ABS(w.Positionswert) ELSE w.Positionswert END) AS Nettobetrag
	FROM (
		SELECT v.*, v.Positionspreis - v.KonditionenrabattWert
			- ROUND((v.Positionspreis - v.KonditionenrabattWert) * v.Sonderrabatt / 100, 2)
			+ CASE WHEN v.Positionspreis <> 0 THEN v.Liefermenge * v.Biersteuer ELSE 0 END AS Positionswert
		FROM (
			SELECT u.*, ROUND(u.Positionspreis * u.Konditionenrabatt / 100, 2) AS KonditionenrabattWert
			FROM (
	SELECT a.ID AS AuftragsID, a.Rechnungsnummer, a.Rechnungsdatum, a.Zuname, a.Vorname, a.KundenID, a.Rechnungsempfänger,
		a.RechnungsempfaengerID, a.Auftragsart, a.Zahlungsbedingung, p.Erlöskonto, p.Umsatzsteuer, p.Liefermenge, p.Konditionenrabatt,
		p.Sonderrabatt, p.Biersteuer,
		ROUND(p.Preis * p.Liefermenge / CASE WHEN p.Verrechnungsmenge = 0 THEN 1 ELSE p.Verrechnungsmenge END, 2) AS Positionspreis
	FROM $AUFTRÄGE$ AS a
	JOIN $AUFTRAGSPOSITIONEN$ AS p ON p.Auftrag = a.ID
	WHERE a.Rechnungsnummer <> 0 AND a.FibuJN = 0 AND a.Rechnungsdatum <= @DatumBis AND p.ArtikelID <> '00000000-0000-0000-0000-000000000000'
	UNION ALL
	SELECT a.ID AS AuftragsID, a.Rechnungsnummer, a.Rechnungsdatum, a.Zuname, a.Vorname, a.KundenID, a.Rechnungsempfänger,
		a.RechnungsempfaengerID, a.Auftragsart, a.Zahlungsbedingung, p.Erlöskonto, p.Umsatzsteuer, p.Liefermenge, p.Konditionenrabatt,
		p.Sonderrabatt, p.Biersteuer,
		ROUND(p.Preis * p.Liefermenge / CASE WHEN p.Verrechnungsmenge = 0 THEN 1 ELSE p.Verrechnungsmenge END, 2) AS Positionspreis
	FROM $ARCHIVAUFTRÄGE$ AS a
	JOIN $ARCHIVAUFTRAGSPOSITIONEN$ AS p ON p.Auftrag = a.ID
	WHERE a.Rechnungsnummer <> 0 AND a.FibuJN = 0 AND a.Rechnungsdatum <= @DatumBis AND p.ArtikelID <> '00000000-0000-0000-0000-000000000000'
		AND a.ID NOT IN (SELECT ID FROM $AUFTRÄGE$)
			) AS u
		) AS v
	) AS w
	LEFT JOIN $KONSTANTEN$ AS aa ON aa.ID = w.Auftragsart
	GROUP BY w.AuftragsID, w.Rechnungsnummer, w.Rechnungsdatum, w.Zuname, w.Vorname, w.KundenID, w.Rechnungsempfänger,
		w.RechnungsempfaengerID, w.Auftragsart, w.Zahlungsbedingung, w.Erlöskonto, w.Umsatzsteuer
) AS b
LEFT JOIN $KONSTANTEN$ AS aa ON aa.ID = b.Auftragsart
LEFT JOIN $KONSTANTEN$ AS zb ON zb.ID = b.Zahlungsbedingung
LEFT JOIN $RECHNUNGSANSCHRIFTEN$ AS ra ON ra.ID = b.Rechnungsempfänger
LEFT JOIN $KUNDENZUSATZDATEN$ AS kd ON kd.KundenID = CASE WHEN b.RechnungsempfaengerID <> '00000000-0000-0000-0000-000000000000' THEN b.RechnungsempfaengerID
	WHEN ra.AnschriftID IS NOT NULL AND ra.AnschriftID <> '00000000-0000-0000-0000-000000000000' THEN ra.AnschriftID ELSE b.KundenID END
ORDER BY b.Rechnungsnummer, b.Erlöskonto, b.Umsatzsteuer
