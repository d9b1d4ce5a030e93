-- Export der Internetartikel (ImportExportItemTyp.Internetartikel): die Artikel mit Internetartikel = 1
-- und der Artikelnummer von @Von bis @Bis (ExportCommand):
-- erste Spalte der Typ, dann die Spalten, die Export.Export_Artikel schreibt, in der Folge, in der
-- Import.Import_Artikel sie liest (Konstanten als ID, der Textbaustein als Kennung und Nummer);
-- @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Internetartikel', ar.[Artikelnummer], ar.[MatchCode], ar.[Gelöscht], ar.[Teilenummer], ar.[Siehenummer],
	ar.[Bezeichnung], ar.[Kassabezeichnung], ar.[Warengruppe], ar.[Lager], ar.[Lagerplatz],
	ar.[Verpackungsmenge], ar.[VerpackungsmengeEinheit], ar.[Nachkommastellen], ar.[Rabatt],
	ar.[Verkaufspreis], ar.[Verkaufspreisdatum], ar.[Verrechnungsmenge], ar.[VerrechnungsmengeEinheit],
	ar.[Umsatzsteuerschlüssel], ar.[Erlöskonto], ar.[Hersteller], ar.[Lagerartikel], ar.[Teillieferung],
	ar.[Rückstand], ar.[Seriennummer], ar.[Etikettendruck], ar.[Etikettenformular], ar.[BN_Verkaufspreis],
	ar.[BN_Einkaufspreis], ar.[Einkaufspreis], ar.[Währung], ar.[EK_Faktor], ar.[Aktiv], ar.[Wareneinkaufskonto],
	ar.[Garantierpreis], ar.[Preiscode], ar.[Batchnummer], ar.[ESTVERW], ar.[CENR], ar.[Katalog],
	t.[Kennung], t.[Nummer], ar.[Internetartikel], ar.[Biersteuer], ar.[Artikelcode]
FROM $ARTIKEL$ ar
	LEFT JOIN $TEXTBAUSTEINE$ t ON t.[ID] = ar.[Text]
WHERE ar.[Internetartikel] = 1 AND CAST(ar.[Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis
ORDER BY ar.[Artikelnummer];

SET @RowCount = (SELECT COUNT(*) FROM $ARTIKEL$ WHERE [Internetartikel] = 1 AND CAST([Artikelnummer] AS SIGNED) BETWEEN @Von AND @Bis);
