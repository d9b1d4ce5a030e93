-- Export der Textbausteine (ImportExportItemTyp.Textbaustein), alle (ExportCommand): erste Spalte der Typ, dann die
-- Spalten, die Export.Export_Textbaustein schreibt, in der Folge, in der Import.Import_Textbaustein sie liest;
-- @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Textbaustein', [Kennung], [Nummer], [Warengruppe], [Umsatzsteuerschlüssel], [Erlöskonto], [Mengeneinheit],
	[Bezeichnung], [Text]
FROM $TEXTBAUSTEINE$
ORDER BY [Kennung], [Nummer];

SET @RowCount = (SELECT COUNT(*) FROM $TEXTBAUSTEINE$);
