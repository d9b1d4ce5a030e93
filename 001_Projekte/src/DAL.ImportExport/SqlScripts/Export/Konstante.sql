-- Export der Konstanten (ImportExportItemTyp.Konstante) mit der Nummer von @Von bis @Bis (ExportCommand):
-- erste Spalte der Typ, dann die Spalten, die Export.Export_Konstante schreibt;
-- @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Konstante', [Kennung], [Nummer], [Bezeichnung], [Wert]
FROM $KONSTANTEN$
WHERE [Nummer] BETWEEN @Von AND @Bis
ORDER BY [Kennung], [Nummer];

SET @RowCount = (SELECT COUNT(*) FROM $KONSTANTEN$ WHERE [Nummer] BETWEEN @Von AND @Bis);
