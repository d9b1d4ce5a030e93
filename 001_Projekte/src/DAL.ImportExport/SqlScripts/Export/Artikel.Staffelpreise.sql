-- Export der Staffelpreise (ImportExportItemTyp.Artikelstaffelpreise) der Artikel mit der Artikelnummer von @Von
-- bis @Bis (ExportCommand): erste Spalte der Typ, dann die Spalten, die Export.Export_Artikelstaffelpreise schreibt,
-- in der Folge, in der Import.Import_Artikelstaffelpreise sie liest; @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Artikelstaffelpreise', ar.[Artikelnummer], s.[Ab_Menge1], s.[Preis1], s.[Ab_Menge2], s.[Preis2],
	s.[Ab_Menge3], s.[Preis3], s.[Ab_Menge4], s.[Preis4], s.[Ab_Menge5], s.[Preis5], s.[Ab_Menge6], s.[Preis6],
	s.[Ab_Menge7], s.[Preis7], s.[Ab_Menge8], s.[Preis8], s.[Ab_Menge9], s.[Preis9], s.[Ab_Menge10], s.[Preis10]
FROM $ARTIKELSTAFFELPREIS$ s
	JOIN $ARTIKEL$ ar ON ar.[ID] = s.[ArtikelID]
WHERE CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis
ORDER BY ar.[Artikelnummer];

SET @RowCount = (SELECT COUNT(*) FROM $ARTIKELSTAFFELPREIS$ s JOIN $ARTIKEL$ ar ON ar.[ID] = s.[ArtikelID]
	WHERE CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis);
