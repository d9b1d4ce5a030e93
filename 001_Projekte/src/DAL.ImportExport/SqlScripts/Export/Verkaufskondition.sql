-- Export der Verkaufskonditionen (ImportExportItemTyp.Verkaufskondition) für Artikel mit der Artikelnummer
-- von @Von bis @Bis und ohne Artikel (ExportCommand): erste Spalte der Typ, dann die Spalten, die
-- Export.Export_Verkaufskondition schreibt, in der Folge, in der Import.Import_Verkaufskondition sie liest
-- (ohne Artikel: Artikelnummer 0); @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Verkaufskondition', a.[Nummer], k.[Preisliste], k.[Warengruppe], ISNULL(ar.[Artikelnummer], '0'),
	k.[GültigVon], k.[GültigBis],
	k.[Bis_Menge_1], k.[Bis_Menge_2], k.[Bis_Menge_3], k.[Bis_Menge_4], k.[Bis_Menge_5],
	k.[Rabatt_1], k.[Rabatt_2], k.[Rabatt_3], k.[Rabatt_4], k.[Rabatt_5],
	k.[Verkaufspreis_1], k.[Verkaufspreis_2], k.[Verkaufspreis_3], k.[Verkaufspreis_4], k.[Verkaufspreis_5]
FROM $VERKAUFSKONDITIONEN$ k
	LEFT JOIN $ADRESSEN$ a ON a.[ID] = k.[KundenID]
	LEFT JOIN $ARTIKEL$ ar ON ar.[ID] = k.[ArtikelID]
WHERE ar.[ID] IS NULL OR CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis
ORDER BY a.[Nummer], k.[GültigVon];

SET @RowCount = (SELECT COUNT(*) FROM $VERKAUFSKONDITIONEN$ k LEFT JOIN $ARTIKEL$ ar ON ar.[ID] = k.[ArtikelID]
	WHERE ar.[ID] IS NULL OR CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis);
