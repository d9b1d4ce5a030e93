-- Die Angebote mit ihren Positionen in den Grenzen (Angebotsliste), je Position eine Zeile (ein Angebot ohne Positionen
-- mit leeren Positionsspalten), gelesen wie die Auftragsliste (AuftraglistenZeile, AuftraglisteEinzelpositionZeile).
SELECT ak.Verwaltungsnummer, ak.Angebotsdatum, ak.Lieferdatum, ak.Auftragsdatum,
	ISNULL(st.Bezeichnung, '') AS Status, kd.Nummer AS Adressnummer, ak.Vorname, ak.Zuname, ak.PLZ, ak.Ort,
	ISNULL(aart.Nummer, 0) AS Auftragsart, ak.Auftragswert,
	ISNULL((SELECT MIN(w.Bezeichnung) FROM $KONSTANTEN$ AS w WHERE w.Kennung = 'WAEHRUNG' AND w.Wert = ak.Währungskurs), LEFT(ak.Währungskurs, 3)) AS Währung,
	ap.Bestellmenge, ap.Nachkommastellen, ISNULL(me.Bezeichnung, '') AS Mengeneinheit, ap.Text AS Bezeichnung, ap.Preis,
	ap.Verrechnungsmenge, ap.Konditionenrabatt, ap.Sonderrabatt, ap.Bemerkung AS Zusatztext, ISNULL(art.Artikelnummer, '') AS Artikelnummer,
	ap.Textbaustein, ap.Positionsnummer, ap.Biersteuer, ap.ArtikelID, ap.Einstandspreis
FROM $ANGEBOTE$ AS ak
JOIN $ADRESSEN$ AS kd ON kd.ID = ak.KundenID
LEFT JOIN $KONSTANTEN$ AS st ON st.ID = ak.Status
LEFT JOIN $KONSTANTEN$ AS aart ON aart.ID = ak.Auftragsart
LEFT JOIN $ANGEBOTSPOSITIONEN$ AS ap ON ap.Auftrag = ak.ID
LEFT JOIN $KONSTANTEN$ AS me ON me.ID = ap.VerrechnungsmengeEinheit
LEFT JOIN $ARTIKEL$ AS art ON art.ID = ap.ArtikelID
WHERE ak.Verwaltungsnummer >= @VerwaltungsnummerVon AND ak.Verwaltungsnummer <= @VerwaltungsnummerBis
	AND kd.Nummer >= @KontaktnummerVon AND kd.Nummer <= @KontaktnummerBis
	AND ak.Angebotsdatum >= @AngebotsdatumVon AND ak.Angebotsdatum <= @AngebotsdatumBis
ORDER BY ak.Angebotsdatum, ak.Verwaltungsnummer, ap.Positionsnummer
