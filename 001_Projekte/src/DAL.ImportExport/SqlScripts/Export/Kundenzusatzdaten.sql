-- Export der Kundendaten (ImportExportItemTyp.Kundendaten) der Kunden mit der Nummer von @Von bis @Bis (ExportCommand):
-- erste Spalte der Typ, dann die Spalten, die Export.Export_Kundenzusatzdaten schreibt, in der Folge,
-- in der Import.Import_Kundenzusatzdaten sie liest (Konstanten als ID, Adressen als Nummer);
-- @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Kundendaten', a.[Nummer], kd.[Preisliste], kd.[Branche], kd.[Kundengruppe], kd.[Verkaufsgebiet],
	kd.[Versandart], kd.[Lieferbedingung], kd.[Zahlungsbedingung], kd.[Währung],
	kd.[Anzahl_Rechnungen], kd.[Anzahl_Auftragsbest], kd.[Anzahl_Lieferscheine], kd.[Anzahl_Angebote],
	v1.[Nummer], v2.[Nummer], kd.[VerrechnungskontoFIBU], kd.[Sprache], kd.[UID_NR], kd.[Bankverbindungstext],
	kd.[BLZ], kd.[Konto], kd.[Kreditlimit], kd.[Rechnungsart], kd.[Erlöskontogruppe], kd.[Umsatzsteuergruppe],
	kd.[Umsatzsteuerbefreiungstext], kd.[Pfandberechnen], kd.[FASteuernummer], kd.[Abgabenkonto], kd.[Vollmacht]
FROM $KUNDENZUSATZDATEN$ kd
	JOIN $ADRESSEN$ a ON a.[ID] = kd.[KundenID]
	LEFT JOIN $ADRESSEN$ v1 ON v1.[ID] = kd.[Vertreter1]
	LEFT JOIN $ADRESSEN$ v2 ON v2.[ID] = kd.[Vertreter2]
WHERE a.[Nummer] BETWEEN @Von AND @Bis
ORDER BY a.[Nummer];

SET @RowCount = (SELECT COUNT(*) FROM $KUNDENZUSATZDATEN$ kd JOIN $ADRESSEN$ a ON a.[ID] = kd.[KundenID]
	WHERE a.[Nummer] BETWEEN @Von AND @Bis);
