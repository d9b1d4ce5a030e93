-- Die laufenden (nicht archivierten) Aufträge mit ihren Positionen in den Grenzen (Auftragsliste ohne Archiv).
-- Je Position eine Zeile (ein Auftrag ohne Positionen mit leeren Positionsspalten), in dieser Reihenfolge gelesen:
-- die Spalten 0-12 des Auftrags (DAL.Auftrag.Reports.AuftraglistenZeile), 13-27 der Position (AuftraglisteEinzelpositionZeile).
-- Auftragsnummer ist die Verwaltungsnummer, Status die Bezeichnung der Leitkennziffer, Auftragsart ihre Nummer, Währung die
-- Bezeichnung der Währungskonstante mit dem Währungskurs des Auftrags. Sortiert nach $SORTIERDATUM$ (Auftragsdatum oder
-- Lieferdatum) und $SORTIERSPALTE2$ (PLZ oder Verwaltungsnummer).
SELECT ak.Verwaltungsnummer, ak.Angebotsdatum, ak.Lieferdatum, ak.Auftragsdatum,
	ISNULL(st.Bezeichnung, '') AS Status, kd.Nummer AS Adressnummer, ak.Vorname, ak.Zuname, ak.PLZ, ak.Ort,
	ISNULL(aart.Nummer, 0) AS Auftragsart, ak.Auftragswert,
	ISNULL((SELECT MIN(w.Bezeichnung) FROM $KONSTANTEN$ AS w WHERE w.Kennung = 'WAEHRUNG' AND w.Wert = ak.Währungskurs), LEFT(ak.Währungskurs, 3)) AS Währung,
	ap.Bestellmenge, ap.Nachkommastellen, ISNULL(me.Bezeichnung, '') AS Mengeneinheit, ap.Text AS Bezeichnung, ap.Preis,
	ap.Verrechnungsmenge, ap.Konditionenrabatt, ap.Sonderrabatt, ap.Bemerkung AS Zusatztext, ISNULL(art.Artikelnummer, '') AS Artikelnummer,
	ap.Textbaustein, ap.Positionsnummer, ap.Biersteuer, ap.ArtikelID, ap.Einstandspreis
FROM $AUFTRÄGE$ AS ak
JOIN $ADRESSEN$ AS kd ON kd.ID = ak.KundenID
LEFT JOIN $KONSTANTEN$ AS st ON st.ID = ak.Status
LEFT JOIN $KONSTANTEN$ AS aart ON aart.ID = ak.Auftragsart
LEFT JOIN $AUFTRAGSPOSITIONEN$ AS ap ON ap.Auftrag = ak.ID
LEFT JOIN $KONSTANTEN$ AS me ON me.ID = ap.VerrechnungsmengeEinheit
LEFT JOIN $ARTIKEL$ AS art ON art.ID = ap.ArtikelID
WHERE ak.Verwaltungsnummer >= @VerwaltungsnummerVon AND ak.Verwaltungsnummer <= @VerwaltungsnummerBis
	AND kd.Nummer >= @KontaktnummerVon AND kd.Nummer <= @KontaktnummerBis
	AND ak.PLZ >= @PLZVon AND ak.PLZ <= @PLZBis
	AND ak.Auftragsdatum >= @AuftragsdatumVon AND ak.Auftragsdatum <= @AuftragsdatumBis
	AND ak.Lieferdatum >= @LieferdatumVon AND ak.Lieferdatum <= @LieferdatumBis
ORDER BY $SORTIERDATUM$, $SORTIERSPALTE2$, Verwaltungsnummer, Positionsnummer
