-- Export der Preislisteneinträge (ImportExportItemTyp.Preisliste) der Artikel mit der Artikelnummer von @Von bis @Bis
-- (ExportCommand): erste Spalte der Typ, dann die Spalten, die Export.Export_ArtikelPreisliste schreibt, in der
-- Folge, in der Import.Import_ArtikelPreisliste sie liest; @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Preisliste', ar.[Artikelnummer], p.[Preisliste], p.[GültikkeitAb], p.[Verrechnungsmenge],
	p.[VerrechnungsmengeEinheit], p.[Verkaufspreis]
FROM $PREISLISTEN$ p
	JOIN $ARTIKEL$ ar ON ar.[ID] = p.[ArtikelID]
WHERE CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis
ORDER BY ar.[Artikelnummer], p.[GültikkeitAb];

SET @RowCount = (SELECT COUNT(*) FROM $PREISLISTEN$ p JOIN $ARTIKEL$ ar ON ar.[ID] = p.[ArtikelID]
	WHERE CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis);
