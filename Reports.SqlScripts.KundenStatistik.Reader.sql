-- Die berechneten Positionen der Rechnungen vom @DATUMVON bis @DATUMBIS für die Kundenstatistik (DAL.Statistik.Reports.
-- KundenStatistik), je Position eine Zeile mit dem Kunden (Rechnungsempfänger: die Adresse der Rechnungsanschrift, sonst der
-- Kunde des Auftrags), dem Vertreter der Position, Warengruppe, Branche, Kundengruppe und Verkaufsgebiet (ohne: 0 und leer).
-- Erst die archivierten Aufträge, dann (angehängt) die laufenden: KundenStatistikSQLCommand schneidet diese ohne "aktuelle
-- Aufträge" ab, verbindet für den Warenempfänger den Kunden des Auftrags und hängt die Sortierung an.
SELECT ak.Rechnungsnummer, ak.Rechnungsdatum, YEAR(ak.Rechnungsdatum) AS Jahr, MONTH(ak.Rechnungsdatum) AS Monat,
	ak.Auftragsrabatt, ak.Auftragswert, ISNULL(aart.Nummer, 0) AS Auftragsart,
	kd.Nummer AS Kundennummer, kd.Zuname, kd.Vorname, kd.PLZ,
	vert1.Nummer AS Vertreter1, vert1.Zuname AS Vertreter1Zuname, vert1.Vorname AS Vertreter1Vorname,
	ISNULL(wgrp.Nummer, 0) AS Warengruppenummer, ISNULL(wgrp.Bezeichnung, '') AS Warengruppebezeichnung,
	ISNULL(branche.Nummer, 0) AS Branchennummer, ISNULL(branche.Bezeichnung, '') AS Branchenbezeichnung,
	ISNULL(kgrp.Nummer, 0) AS Kundengruppenummer, ISNULL(kgrp.Bezeichnung, '') AS Kundengruppebezeichnung,
	ISNULL(verkgeb.Nummer, 0) AS Verkaufsgebietnummer, ISNULL(verkgeb.Bezeichnung, '') AS Verkaufsgebietbezeichnung,
	ISNULL(art.Artikelnummer, '0') AS Artikelnummer, ap.Text AS Artikelbezeichnung,
	ap.Liefermenge, ap.Verrechnungsmenge, ap.Preis, ap.Konditionenrabatt, ap.Sonderrabatt, ap.Biersteuer, ap.Einstandspreis
FROM $ARCHIVAUFTRÄGE$ AS ak
JOIN $ARCHIVAUFTRAGSPOSITIONEN$ AS ap ON ap.Auftrag = ak.ID
LEFT JOIN $RECHNUNGSANSCHRIFTEN$ ra ON ra.ID = ak.Rechnungsempfänger
JOIN $ADRESSEN$ kd ON (case when ak.Rechnungsempfänger = '00000000-0000-0000-0000-000000000000' then ak.KundenID else ra.AnschriftID end) = kd.ID
LEFT JOIN $KUNDENZUSATZDATEN$ kz ON kz.KundenID = kd.ID
JOIN $ADRESSEN$ vert1 ON vert1.ID = ap.Vertreter1
LEFT JOIN $KONSTANTEN$ aart ON aart.ID = ak.Auftragsart
LEFT JOIN $KONSTANTEN$ wgrp ON wgrp.ID = ap.Warengruppe
LEFT JOIN $KONSTANTEN$ branche ON branche.ID = kz.Branche
LEFT JOIN $KONSTANTEN$ kgrp ON kgrp.ID = ak.Kundengruppe
LEFT JOIN $KONSTANTEN$ verkgeb ON verkgeb.ID = ak.Verkaufsgebiet
LEFT JOIN $ARTIKEL$ art ON art.ID = ap.ArtikelID
WHERE ak.Rechnungsnummer > 0 AND ak.Rechnungsdatum >= @DATUMVON AND ak.Rechnungsdatum <= @DATUMBIS
	AND kd.Nummer >= @KDVON AND kd.Nummer <= @KDBIS
	AND vert1.Nummer >= @VERTVON AND vert1.Nummer <= @VERTBIS
	AND ISNULL(kgrp.Nummer, 0) >= @KGRPVON AND ISNULL(kgrp.Nummer, 0) <= @KGRPBIS
	AND ISNULL(branche.Nummer, 0) >= @BRANCHEVON AND ISNULL(branche.Nummer, 0) <= @BRANCHEBIS
	AND ISNULL(verkgeb.Nummer, 0) >= @VERKGEBVON AND ISNULL(verkgeb.Nummer, 0) <= @VERKGEBBIS
	-- die Kopie eines Auftrags, der noch in $AUFTRÄGE$ steht, zählt dort (wie Fibu.BuchungenErstellen)
	AND ak.ID NOT IN (SELECT ID FROM $AUFTRÄGE$)
UNION ALL
SELECT ak.Rechnungsnummer, ak.Rechnungsdatum, YEAR(ak.Rechnungsdatum) AS Jahr, MONTH(ak.Rechnungsdatum) AS Monat,
	ak.Auftragsrabatt, ak.Auftragswert, ISNULL(aart.Nummer, 0) AS Auftragsart,
	kd.Nummer AS Kundennummer, kd.Zuname, kd.Vorname, kd.PLZ,
	vert1.Nummer AS Vertreter1, vert1.Zuname AS Vertreter1Zuname, vert1.Vorname AS Vertreter1Vorname,
	ISNULL(wgrp.Nummer, 0) AS Warengruppenummer, ISNULL(wgrp.Bezeichnung, '') AS Warengruppebezeichnung,
	ISNULL(branche.Nummer, 0) AS Branchennummer, ISNULL(branche.Bezeichnung, '') AS Branchenbezeichnung,
	ISNULL(kgrp.Nummer, 0) AS Kundengruppenummer, ISNULL(kgrp.Bezeichnung, '') AS Kundengruppebezeichnung,
	ISNULL(verkgeb.Nummer, 0) AS Verkaufsgebietnummer, ISNULL(verkgeb.Bezeichnung, '') AS Verkaufsgebietbezeichnung,
	ISNULL(art.Artikelnummer, '0') AS Artikelnummer, ap.Text AS Artikelbezeichnung,
	ap.Liefermenge, ap.Verrechnungsmenge, ap.Preis, ap.Konditionenrabatt, ap.Sonderrabatt, ap.Biersteuer, ap.Einstandspreis
FROM $AUFTRÄGE$ AS ak
JOIN $AUFTRAGSPOSITIONEN$ AS ap ON ap.Auftrag = ak.ID
LEFT JOIN $RECHNUNGSANSCHRIFTEN$ ra ON ra.ID = ak.Rechnungsempfänger
JOIN $ADRESSEN$ kd ON (case when ak.Rechnungsempfänger = '00000000-0000-0000-0000-000000000000' then ak.KundenID else ra.AnschriftID end) = kd.ID
LEFT JOIN $KUNDENZUSATZDATEN$ kz ON kz.KundenID = kd.ID
JOIN $ADRESSEN$ vert1 ON vert1.ID = ap.Vertreter1
LEFT JOIN $KONSTANTEN$ aart ON aart.ID = ak.Auftragsart
LEFT JOIN $KONSTANTEN$ wgrp ON wgrp.ID = ap.Warengruppe
LEFT JOIN $KONSTANTEN$ branche ON branche.ID = kz.Branche
LEFT JOIN $KONSTANTEN$ kgrp ON kgrp.ID = ak.Kundengruppe
LEFT JOIN $KONSTANTEN$ verkgeb ON verkgeb.ID = ak.Verkaufsgebiet
LEFT JOIN $ARTIKEL$ art ON art.ID = ap.ArtikelID
WHERE ak.Rechnungsnummer > 0 AND ak.Rechnungsdatum >= @DATUMVON AND ak.Rechnungsdatum <= @DATUMBIS
	AND kd.Nummer >= @KDVON AND kd.Nummer <= @KDBIS
	AND vert1.Nummer >= @VERTVON AND vert1.Nummer <= @VERTBIS
	AND ISNULL(kgrp.Nummer, 0) >= @KGRPVON AND ISNULL(kgrp.Nummer, 0) <= @KGRPBIS
	AND ISNULL(branche.Nummer, 0) >= @BRANCHEVON AND ISNULL(branche.Nummer, 0) <= @BRANCHEBIS
	AND ISNULL(verkgeb.Nummer, 0) >= @VERKGEBVON AND ISNULL(verkgeb.Nummer, 0) <= @VERKGEBBIS
