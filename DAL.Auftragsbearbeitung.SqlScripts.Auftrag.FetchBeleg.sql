-- Ein Beleg (@BelegID) zum Drucken: Kopfzeile und Positionszeilen, diese mit den Verpackungs- und Gewichtsangaben
-- ihres Artikels (ohne Artikel leer).
SELECT bk.*
FROM $BELEG_KOPFZEILEN$ AS bk
WHERE bk.ID = @BelegID;

SELECT bp.*, a.Artikelcode, a.Verpackungsmenge, vme.Bezeichnung AS VerpackungsmengeEinheit,
	az.Gewicht, ge.Bezeichnung AS Gewichteinheit
FROM $BELEG_POSITIONEN$ AS bp
LEFT JOIN $ARTIKEL$ AS a ON a.Artikelnummer = bp.Artikelnummer AND a.Gelöscht = 0
LEFT JOIN $KONSTANTEN$ AS vme ON vme.ID = a.VerpackungsmengeEinheit
LEFT JOIN $ARTIKELZUSATZDATEN$ AS az ON az.ArtikelID = a.ID
LEFT JOIN $KONSTANTEN$ AS ge ON ge.ID = az.Gewichteinheit
WHERE bp.BelegID = @BelegID
ORDER BY bp.Positionsnummer, bp.ID
