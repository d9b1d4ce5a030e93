-- Export der fremdsprachigen Bezeichnungen (ImportExportItemTyp.Artikelfremdsprache) der Artikel mit der Artikelnummer
-- von @Von bis @Bis (ExportCommand): erste Spalte der Typ, dann die Spalten, die Export.Export_Artikelfremdsprache
-- schreibt, in der Folge, in der Import.Import_Artikelfremdsprache sie liest; @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Artikelfremdsprache', ar.[Artikelnummer], f.[Sprache], f.[Bezeichnung], f.[VerpackungsmengeEinheit],
	f.[VerrechnungsmengeEinheit]
FROM $ARTIKELFREMDSPRACHE$ f
	JOIN $ARTIKEL$ ar ON ar.[ID] = f.[ArtikelID]
WHERE CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis
ORDER BY ar.[Artikelnummer];

SET @RowCount = (SELECT COUNT(*) FROM $ARTIKELFREMDSPRACHE$ f JOIN $ARTIKEL$ ar ON ar.[ID] = f.[ArtikelID]
	WHERE CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis);
