-- Die Provisionen des Vertreters (@VertreterID) für die Rechnungen vom @DatumVon bis @DatumBis, in dieser Reihenfolge
-- gelesen (DAL.Statistik.Reports.Prosvisionszeile): Rechnungsnummer, Rechnungsdatum, Nummer, Zuname und Vorname des
-- Kunden, Provisionsbasis (Positionswert), Provision in Prozent und die Bezeichnung der Währung.
SELECT p.Rechnungsnummer, p.Rechnungsdatum, kd.Nummer, kd.Zuname, kd.Vorname, p.Positionswert, p.Provision,
	ISNULL(w.Bezeichnung, '') AS Währung
FROM $PROVISIONEN$ AS p
JOIN $ADRESSEN$ AS kd ON kd.ID = p.KundenID
LEFT JOIN $KONSTANTEN$ AS w ON w.ID = p.WährungID
WHERE p.VertreterID = @VertreterID AND p.Rechnungsdatum >= @DatumVon AND p.Rechnungsdatum <= @DatumBis
ORDER BY p.Rechnungsnummer, p.Rechnungsdatum
