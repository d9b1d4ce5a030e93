-- Export der Einkaufskonditionen (ImportExportItemTyp.Einkaufskondition) für Artikel mit der Artikelnummer
-- von @Von bis @Bis und ohne Artikel (ExportCommand): erste Spalte der Typ, dann die Spalten, die
-- Export.Export_Einkaufskondition schreibt, in der Folge, in der Import.Import_Einkaufskondition sie liest
-- (ohne Artikel: Artikelnummer 0); @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Einkaufskondition', a.[Nummer], k.[Preisliste], k.[Warengruppe], ISNULL(ar.[Artikelnummer], '0'),
	k.[GültigVon], k.[GültigBis],
	k.[Bis_Menge_1], k.[Bis_Menge_2], k.[Bis_Menge_3], k.[Bis_Menge_4], k.[Bis_Menge_5],
	k.[Rabatt_1], k.[Rabatt_2], k.[Rabatt_3], k.[Rabatt_4], k.[Rabatt_5],
	k.[Einkaufspreis_1], k.[Einkaufspreis_2], k.[Einkaufspreis_3], k.[Einkaufspreis_4], k.[Einkaufspreis_5]
FROM $EINKAUFSKONDITIONEN$ k
	LEFT JOIN $ADRESSEN$ a ON a.[ID] = k.[LieferantID]
	LEFT JOIN $ARTIKEL$ ar ON ar.[ID] = k.[ArtikelID]
WHERE ar.[ID] IS NULL OR CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis
ORDER BY a.[Nummer], k.[GültigVon];

SET @RowCount = (SELECT COUNT(*) FROM $EINKAUFSKONDITIONEN$ k LEFT JOIN $ARTIKEL$ ar ON ar.[ID] = k.[ArtikelID]
	WHERE ar.[ID] IS NULL OR CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis);
