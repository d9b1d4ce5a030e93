-- Die Positionen einer Materialerfassung (@AuftragID) mit einer Leitkennziffer unter @LKZ (ohne Leitkennziffer: 0), in dieser
-- Reihenfolge gelesen (DAL.Auftrag.Reports.MateriallistenPositionsZeile): Datum, Artikelnummer (ohne Artikel leer), Text,
-- Bestellmenge, Nummer und Bezeichnung der Warengruppe, Verkaufs-, Einstands- und Nettopreis und Konditionenrabatt.
SELECT mp.Datum, ISNULL(art.Artikelnummer, '') AS Artikelnummer, mp.Text, mp.Bestellmenge,
	ISNULL(wg.Nummer, 0) AS WarengruppeNr, ISNULL(wg.Bezeichnung, '') AS Warengruppe,
	mp.Preis, mp.Einstandspreis, mp.Nettopreis, mp.Konditionenrabatt
FROM $MATERIALPOSITIONEN$ AS mp
LEFT JOIN $ARTIKEL$ AS art ON art.ID = mp.ArtikelID
LEFT JOIN $KONSTANTEN$ AS wg ON wg.ID = mp.Warengruppe
LEFT JOIN $KONSTANTEN$ AS lkz ON lkz.ID = mp.LKZ
WHERE mp.Auftrag = @AuftragID AND ISNULL(lkz.Nummer, 0) < @LKZ
ORDER BY mp.Positionsnummer
