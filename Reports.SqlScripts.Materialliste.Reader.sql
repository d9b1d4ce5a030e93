-- Die Materialerfassungen ($MATERIAL$) in den Grenzen von Verwaltungsnummer und Kundennummer, in dieser Reihenfolge gelesen
-- (DAL.Auftrag.Reports.MateriallistenKopfZeile): ID, Verwaltungsnummer, Vorname, Zuname, Ort, Auftragswert, Nummer der
-- Leitkennziffer (über 20: gedruckt) und Bezeichnung.
SELECT ak.ID, ak.Verwaltungsnummer, ak.Vorname, ak.Zuname, ak.Ort, ak.Auftragswert, ISNULL(st.Nummer, 0) AS Status, ak.Bezeichnung
FROM $MATERIAL$ AS ak
JOIN $ADRESSEN$ AS kd ON kd.ID = ak.KundenID
LEFT JOIN $KONSTANTEN$ AS st ON st.ID = ak.Status
WHERE ak.Verwaltungsnummer >= @VerwaltungsnummerVon AND ak.Verwaltungsnummer <= @VerwaltungsnummerBis
	AND kd.Nummer >= @KontaktnummerVon AND kd.Nummer <= @KontaktnummerBis
ORDER BY ak.Verwaltungsnummer
