-- Export der Artikelzusatzdaten (ImportExportItemTyp.Artikelzusatzdaten) der Artikel mit der Artikelnummer von @Von
-- bis @Bis (ExportCommand): erste Spalte der Typ, dann die Spalten, die Export.Export_ArtikelZusatzdaten schreibt,
-- in der Folge, in der Import.Import_ArtikelZusatzdaten sie liest; @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Artikelzusatzdaten', ar.[Artikelnummer], z.[Gewicht], z.[Mindestbestand], z.[Höchstbestand], z.[Bestellrhytmus],
	z.[EAN_Nummer], z.[Tarifnummer], z.[Kalkulatinszeit], z.[VAR_Kosten], z.[Vollkosten],
	z.[Materialzusammensetzung1], z.[Materialzusammensetzung2], z.[Gewichteinheit], z.[Gewichtmengeneinheit],
	z.[Breite], z.[Ursprung], z.[TextcaAndrucken]
FROM $ARTIKELZUSATZDATEN$ z
	JOIN $ARTIKEL$ ar ON ar.[ID] = z.[ArtikelID]
WHERE CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis
ORDER BY ar.[Artikelnummer];

SET @RowCount = (SELECT COUNT(*) FROM $ARTIKELZUSATZDATEN$ z JOIN $ARTIKEL$ ar ON ar.[ID] = z.[ArtikelID]
	WHERE CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis);
