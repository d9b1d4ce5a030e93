-- Eine Sammelrechnung (@BelegID, immer eine Rechnung: auch für Belegart.Sammelrechnung) zum Drucken: Kopfzeile und
-- Positionszeilen nach Lieferschein und Auftrag, diese mit den Verpackungs- und Gewichtsangaben ihres Artikels.
SELECT bk.*
FROM $BELEGE_RE$ AS bk
WHERE bk.ID = @BelegID;

SELECT bp.*, a.Artikelcode, a.Verpackungsmenge, vme.Bezeichnung AS VerpackungsmengeEinheit,
	az.Gewicht, ge.Bezeichnung AS Gewichteinheit
FROM $BELEGE_RE_POSITIONEN$ AS bp
LEFT JOIN $ARTIKEL$ AS a ON a.Artikelnummer = bp.Artikelnummer AND a.Gelöscht = 0
LEFT JOIN $KONSTANTEN$ AS vme ON vme.ID = a.VerpackungsmengeEinheit
LEFT JOIN $ARTIKELZUSATZDATEN$ AS az ON az.ArtikelID = a.ID
LEFT JOIN $KONSTANTEN$ AS ge ON ge.ID = az.Gewichteinheit
WHERE bp.BelegID = @BelegID
ORDER BY bp.Lieferscheinnummer, bp.Auftragsnummer, bp.Positionsnummer, bp.ID
