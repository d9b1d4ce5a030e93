-- Export der Rechnungsanschriften (ImportExportItemTyp.Rechnungsanschrift) der Kunden mit der Nummer von @Von bis @Bis
-- (ExportCommand): erste Spalte der Typ, dann die Spalten, die Export.Export_Rechnungsanschrift schreibt, in der
-- Folge, in der Import.Import_Rechnungsanschrift sie liest; @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Rechnungsanschrift', k.[Nummer], an.[Nummer], r.[Anrede], r.[Zuname], r.[Vorname], r.[Name2], r.[Name3],
	r.[Strasse], r.[Land], r.[PLZ], r.[Ort], r.[UID_Nr]
FROM $RECHNUNGSANSCHRIFTEN$ r
	JOIN $ADRESSEN$ k ON k.[ID] = r.[KundenID]
	LEFT JOIN $ADRESSEN$ an ON an.[ID] = r.[AnschriftID]
WHERE k.[Nummer] BETWEEN @Von AND @Bis
ORDER BY k.[Nummer];

SET @RowCount = (SELECT COUNT(*) FROM $RECHNUNGSANSCHRIFTEN$ r JOIN $ADRESSEN$ k ON k.[ID] = r.[KundenID]
	WHERE k.[Nummer] BETWEEN @Von AND @Bis);
