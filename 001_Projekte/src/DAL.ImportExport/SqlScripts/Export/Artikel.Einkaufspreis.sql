-- Export der Einkaufspreise (ImportExportItemTyp.Einkaufspreis) der Artikel mit der Artikelnummer von @Von bis @Bis
-- (ExportCommand): erste Spalte der Typ, dann die Spalten, die Export.Export_ArtikelEinkaufspreis schreibt, in der
-- Folge, in der Import.Import_ArtikelEinkaufspreis sie liest; @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Einkaufspreis', ar.[Artikelnummer], l.[Nummer], e.[Lieferant_Artikelnummer], e.[Lieferant_Bezeichnung],
	e.[Produzent], e.[Einkaufspreis], e.[Währung], e.[Verrechnungsmenge], e.[VerrechnungsmengeEinheit],
	e.[VerrechnungsAMenge], e.[Einkaufsfaktor], e.[Verkaufsfaktor], e.[Einkaufspreisteile], e.[Einstandspreisteile]
FROM $EINKAUFSPREISE$ e
	JOIN $ARTIKEL$ ar ON ar.[ID] = e.[ArtikelID]
	LEFT JOIN $ADRESSEN$ l ON l.[ID] = e.[LieferantID]
WHERE CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis
ORDER BY ar.[Artikelnummer], l.[Nummer];

SET @RowCount = (SELECT COUNT(*) FROM $EINKAUFSPREISE$ e JOIN $ARTIKEL$ ar ON ar.[ID] = e.[ArtikelID]
	WHERE CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis);
