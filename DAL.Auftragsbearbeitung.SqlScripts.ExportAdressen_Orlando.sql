-- Die Personenkonten für die Buchhaltung (Orlando): die Kunden der Rechnungen bis @DatumBis, die noch nicht in der
-- Buchhaltung sind (FibuJN = 0), aus den Aufträgen und dem Archiv. Das Konto ist die Rechnungsanschrift des Auftrags
-- (RechnungsempfaengerID, sonst die Anschrift des Rechnungsempfängers, sonst der Kunde).
-- Je Adresse eine Zeile mit den Feldern des Personenkontos; Nummern der Konstanten (Währung, Zahlungsbedingung,
-- Verkaufsgebiet, Branche) 0, wenn keine gesetzt ist.
SELECT adr.ID, CASE WHEN adr.Art = 'L' THEN '3' ELSE '2' END AS Satzart, adr.Nummer,
	ISNULL(kd.VerrechnungskontoFIBU, 0) AS Personenkontonummer, adr.MatchCode,
	LTRIM(RTRIM(CONCAT(adr.Zuname, ' ', adr.Vorname))) AS Name1, adr.Name2, adr.Name3, adr.Strasse,
	CASE WHEN REPLACE(adr.Land, '-', '') = '' THEN 'A' ELSE REPLACE(adr.Land, '-', '') END AS Nationenkennzeichen,
	adr.PLZ AS Postleitzahl, adr.Ort, adr.Telefon AS Telefonnummer, adr.Fax AS Telefaxnummer,
	ISNULL(ekg.Wert, '') AS Sammelkennzeichen, ISNULL(wae.Nummer, 0) AS Fremdwährungscode,
	ISNULL(zb.Nummer, 0) AS Zahlungskonditionen, ISNULL(kd.BLZ, 0) AS Bankleitzahl, ISNULL(kd.Konto, '') AS Bankkontonummer,
	ISNULL(bv.Wert, '') AS Bankbezeichnung, ISNULL(vg.Nummer, 0) AS Gebietskennzeichen, ISNULL(br.Nummer, 0) AS Branche,
	ISNULL(kd.UID_NR, '') AS UIDNr, ISNULL(sp.Wert, '') AS Sprache
FROM $ADRESSEN$ AS adr
LEFT JOIN $KUNDENZUSATZDATEN$ AS kd ON kd.KundenID = adr.ID
LEFT JOIN $KONSTANTEN$ AS ekg ON ekg.ID = kd.Erlöskontogruppe
LEFT JOIN $KONSTANTEN$ AS wae ON wae.ID = kd.Währung
LEFT JOIN $KONSTANTEN$ AS zb ON zb.ID = kd.Zahlungsbedingung
LEFT JOIN $KONSTANTEN$ AS bv ON bv.ID = kd.Bankverbindungstext
LEFT JOIN $KONSTANTEN$ AS vg ON vg.ID = kd.Verkaufsgebiet
LEFT JOIN $KONSTANTEN$ AS br ON br.ID = kd.Branche
LEFT JOIN $KONSTANTEN$ AS sp ON sp.ID = kd.Sprache
WHERE adr.ID IN (
	SELECT CASE WHEN a.RechnungsempfaengerID <> '00000000-0000-0000-0000-000000000000' THEN a.RechnungsempfaengerID
		WHEN ra.AnschriftID IS NOT NULL AND ra.AnschriftID <> '00000000-0000-0000-0000-000000000000' THEN ra.AnschriftID
		ELSE a.KundenID END
	FROM $AUFTRÄGE$ AS a
	LEFT JOIN $RECHNUNGSANSCHRIFTEN$ AS ra ON ra.ID = a.Rechnungsempfänger
	WHERE a.Rechnungsnummer <> 0 AND a.FibuJN = 0 AND a.Rechnungsdatum <= @DatumBis
	UNION
	SELECT CASE WHEN a.RechnungsempfaengerID <> '00000000-0000-0000-0000-000000000000' THEN a.RechnungsempfaengerID
		WHEN ra.AnschriftID IS NOT NULL AND ra.AnschriftID <> '00000000-0000-0000-0000-000000000000' THEN ra.AnschriftID
		ELSE a.KundenID END
	FROM $ARCHIVAUFTRÄGE$ AS a
	LEFT JOIN $RECHNUNGSANSCHRIFTEN$ AS ra ON ra.ID = a.Rechnungsempfänger
	WHERE a.Rechnungsnummer <> 0 AND a.FibuJN = 0 AND a.Rechnungsdatum <= @DatumBis)
ORDER BY adr.Nummer
