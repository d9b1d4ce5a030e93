-- Export der Batchnummern (ImportExportItemTyp.Artikelbatchnummer) der Artikel mit der Artikelnummer von @Von bis @Bis
-- (ExportCommand): erste Spalte der Typ, dann die Spalten, die Export.Export_ArtikelBatchnummer schreibt, in der
-- Folge, in der Import.Import_ArtikelBatchnummer sie liest; @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Artikelbatchnummer', ar.[Artikelnummer], b.[Batchnummer], b.[MatchCode], b.[Bezeichnung], b.[ErstelltAm]
FROM $ARTIKELBATCHNUMMER$ b
	JOIN $ARTIKEL$ ar ON ar.[ID] = b.[ArtikelID]
WHERE CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis
ORDER BY ar.[Artikelnummer], b.[Batchnummer];

SET @RowCount = (SELECT COUNT(*) FROM $ARTIKELBATCHNUMMER$ b JOIN $ARTIKEL$ ar ON ar.[ID] = b.[ArtikelID]
	WHERE CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis);
