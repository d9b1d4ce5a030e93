-- Eine Kopfzeile mit allem, was KopfzeileDataAdapter als Tabellen liest (Table..Table7: Kopfzeile, Kunde,
-- Rechnungsempfänger, Positionszeilen, Vertreter1, Vertreter2, Lieferant, Stücklängen).
-- Gesucht wird nach @KopfzeileID oder, wenn @FetchDirection gesetzt ist, nach @Verwaltungsnummer (next: die nächste,
-- prev: die vorige, sonst genau diese), bei @KundenID nur unter den Kopfzeilen des Kunden.
-- Die Tabellen je Position stehen Zeile für Zeile in der Reihenfolge der Positionen.

-- Die gesuchte Verwaltungsnummer (NULL: nach @KopfzeileID)
SET @iVerwaltungsnummer = CASE
	WHEN @FetchDirection = '' THEN NULL
	WHEN @FetchDirection IN ('next', 'Forward') THEN (SELECT MIN(n.Verwaltungsnummer) FROM $AUFTRÄGE$ AS n
		WHERE n.Verwaltungsnummer > @Verwaltungsnummer AND (@KundenID = '00000000-0000-0000-0000-000000000000' OR n.KundenID = @KundenID))
	WHEN @FetchDirection IN ('prev', 'Previous', 'prior', 'Backward') THEN (SELECT MAX(n.Verwaltungsnummer) FROM $AUFTRÄGE$ AS n
		WHERE n.Verwaltungsnummer < @Verwaltungsnummer AND (@KundenID = '00000000-0000-0000-0000-000000000000' OR n.KundenID = @KundenID))
	ELSE @Verwaltungsnummer END;

-- Kopfzeile
SELECT a.*
FROM $AUFTRÄGE$ AS a
WHERE a.ID = @KopfzeileID
	OR a.Verwaltungsnummer = @iVerwaltungsnummer AND (@KundenID = '00000000-0000-0000-0000-000000000000' OR a.KundenID = @KundenID);

-- Kunde
SELECT a.KundenID AS ID, ISNULL(k.Nummer, 0) AS Nummer, ISNULL(k.MatchCode, '') AS MatchCode, ISNULL(k.Art, '') AS Art,
	ISNULL(k.Titel, '') AS Titel, ISNULL(k.Anrede, '') AS Anrede, ISNULL(k.Zuname, '') AS Zuname, ISNULL(k.Vorname, '') AS Vorname,
	ISNULL(k.Name2, '') AS Name2, ISNULL(k.Name3, '') AS Name3, ISNULL(k.Strasse, '') AS Strasse, ISNULL(k.Land, '') AS Land,
	ISNULL(k.PLZ, '') AS PLZ, ISNULL(k.Ort, '') AS Ort, ISNULL(k.Telefon, '') AS Telefon, ISNULL(k.Mobiltelefon, '') AS Mobiltelefon,
	ISNULL(k.Fax, '') AS Fax
FROM $AUFTRÄGE$ AS a
LEFT JOIN $ADRESSEN$ AS k ON k.ID = a.KundenID
WHERE a.ID = @KopfzeileID
	OR a.Verwaltungsnummer = @iVerwaltungsnummer AND (@KundenID = '00000000-0000-0000-0000-000000000000' OR a.KundenID = @KundenID);

-- Rechnungsempfänger (keine Zeile: der Kunde selbst)
SELECT r.*
FROM $AUFTRÄGE$ AS a
JOIN $RECHNUNGSANSCHRIFTEN$ AS r ON r.ID = a.Rechnungsempfänger
WHERE a.ID = @KopfzeileID
	OR a.Verwaltungsnummer = @iVerwaltungsnummer AND (@KundenID = '00000000-0000-0000-0000-000000000000' OR a.KundenID = @KundenID);

-- Positionszeilen
SELECT p.*
FROM $AUFTRÄGE$ AS a
JOIN $AUFTRAGSPOSITIONEN$ AS p ON p.Auftrag = a.ID
WHERE a.ID = @KopfzeileID
	OR a.Verwaltungsnummer = @iVerwaltungsnummer AND (@KundenID = '00000000-0000-0000-0000-000000000000' OR a.KundenID = @KundenID)
ORDER BY p.Positionsnummer, p.ID;

-- Vertreter1: die Adresse in Vertreter1 jeder Position, in der Reihenfolge der Positionen
SELECT p.Vertreter1 AS ID, ISNULL(k.Nummer, 0) AS Nummer, ISNULL(k.MatchCode, '') AS MatchCode, ISNULL(k.Art, '') AS Art,
	ISNULL(k.Titel, '') AS Titel, ISNULL(k.Anrede, '') AS Anrede, ISNULL(k.Zuname, '') AS Zuname, ISNULL(k.Vorname, '') AS Vorname,
	ISNULL(k.Name2, '') AS Name2, ISNULL(k.Name3, '') AS Name3, ISNULL(k.Strasse, '') AS Strasse, ISNULL(k.Land, '') AS Land,
	ISNULL(k.PLZ, '') AS PLZ, ISNULL(k.Ort, '') AS Ort, ISNULL(k.Telefon, '') AS Telefon, ISNULL(k.Mobiltelefon, '') AS Mobiltelefon,
	ISNULL(k.Fax, '') AS Fax
FROM $AUFTRÄGE$ AS a
JOIN $AUFTRAGSPOSITIONEN$ AS p ON p.Auftrag = a.ID
LEFT JOIN $ADRESSEN$ AS k ON k.ID = p.Vertreter1
WHERE a.ID = @KopfzeileID
	OR a.Verwaltungsnummer = @iVerwaltungsnummer AND (@KundenID = '00000000-0000-0000-0000-000000000000' OR a.KundenID = @KundenID)
ORDER BY p.Positionsnummer, p.ID;

-- Vertreter2: die Adresse in Vertreter2 jeder Position, in der Reihenfolge der Positionen
SELECT p.Vertreter2 AS ID, ISNULL(k.Nummer, 0) AS Nummer, ISNULL(k.MatchCode, '') AS MatchCode, ISNULL(k.Art, '') AS Art,
	ISNULL(k.Titel, '') AS Titel, ISNULL(k.Anrede, '') AS Anrede, ISNULL(k.Zuname, '') AS Zuname, ISNULL(k.Vorname, '') AS Vorname,
	ISNULL(k.Name2, '') AS Name2, ISNULL(k.Name3, '') AS Name3, ISNULL(k.Strasse, '') AS Strasse, ISNULL(k.Land, '') AS Land,
	ISNULL(k.PLZ, '') AS PLZ, ISNULL(k.Ort, '') AS Ort, ISNULL(k.Telefon, '') AS Telefon, ISNULL(k.Mobiltelefon, '') AS Mobiltelefon,
	ISNULL(k.Fax, '') AS Fax
FROM $AUFTRÄGE$ AS a
JOIN $AUFTRAGSPOSITIONEN$ AS p ON p.Auftrag = a.ID
LEFT JOIN $ADRESSEN$ AS k ON k.ID = p.Vertreter2
WHERE a.ID = @KopfzeileID
	OR a.Verwaltungsnummer = @iVerwaltungsnummer AND (@KundenID = '00000000-0000-0000-0000-000000000000' OR a.KundenID = @KundenID)
ORDER BY p.Positionsnummer, p.ID;

-- Lieferant: die Adresse in LieferantID jeder Position, in der Reihenfolge der Positionen
SELECT p.LieferantID AS ID, ISNULL(k.Nummer, 0) AS Nummer, ISNULL(k.MatchCode, '') AS MatchCode, ISNULL(k.Art, '') AS Art,
	ISNULL(k.Titel, '') AS Titel, ISNULL(k.Anrede, '') AS Anrede, ISNULL(k.Zuname, '') AS Zuname, ISNULL(k.Vorname, '') AS Vorname,
	ISNULL(k.Name2, '') AS Name2, ISNULL(k.Name3, '') AS Name3, ISNULL(k.Strasse, '') AS Strasse, ISNULL(k.Land, '') AS Land,
	ISNULL(k.PLZ, '') AS PLZ, ISNULL(k.Ort, '') AS Ort, ISNULL(k.Telefon, '') AS Telefon, ISNULL(k.Mobiltelefon, '') AS Mobiltelefon,
	ISNULL(k.Fax, '') AS Fax
FROM $AUFTRÄGE$ AS a
JOIN $AUFTRAGSPOSITIONEN$ AS p ON p.Auftrag = a.ID
LEFT JOIN $ADRESSEN$ AS k ON k.ID = p.LieferantID
WHERE a.ID = @KopfzeileID
	OR a.Verwaltungsnummer = @iVerwaltungsnummer AND (@KundenID = '00000000-0000-0000-0000-000000000000' OR a.KundenID = @KundenID)
ORDER BY p.Positionsnummer, p.ID;

-- Stücklängen: die Stückliste jeder Position (ohne Stückliste: ID Guid.Empty, Gesamtmenge 0)
SELECT p.Stücklängen AS ID, ISNULL(art.Artikelnummer, '') AS Artikelnummer, ISNULL(art.Bezeichnung, '') AS Artikelbezeichnung,
	ISNULL(s.Nummer, 0) AS Nummer, ISNULL(s.Bezeichnung, '') AS Bezeichnung,
	ISNULL(s.Stueck1 * s.Menge1 + s.Stueck2 * s.Menge2 + s.Stueck3 * s.Menge3 + s.Stueck4 * s.Menge4 + s.Stueck5 * s.Menge5
		+ s.Stueck6 * s.Menge6 + s.Stueck7 * s.Menge7 + s.Stueck8 * s.Menge8 + s.Stueck9 * s.Menge9 + s.Stueck10 * s.Menge10
		+ s.Stueck11 * s.Menge11 + s.Stueck12 * s.Menge12 + s.Stueck13 * s.Menge13 + s.Stueck14 * s.Menge14 + s.Stueck15 * s.Menge15, 0) AS Gesamtmenge,
	ISNULL(s.Gewicht, 0) AS Gewicht
FROM $AUFTRÄGE$ AS a
JOIN $AUFTRAGSPOSITIONEN$ AS p ON p.Auftrag = a.ID
LEFT JOIN $STÜCKLÄNGEN$ AS s ON s.ID = p.Stücklängen
LEFT JOIN $ARTIKEL$ AS art ON art.ID = s.ArtikelID
WHERE a.ID = @KopfzeileID
	OR a.Verwaltungsnummer = @iVerwaltungsnummer AND (@KundenID = '00000000-0000-0000-0000-000000000000' OR a.KundenID = @KundenID)
ORDER BY p.Positionsnummer, p.ID
