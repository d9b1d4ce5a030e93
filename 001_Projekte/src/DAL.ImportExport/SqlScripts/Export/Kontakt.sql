-- Export der Adressen (ImportExportItemTyp.Kontakt) mit der Nummer von @Von bis @Bis (ExportCommand):
-- erste Spalte der Typ, dann die Spalten, die Export.Export_Kontakt schreibt, in der Folge,
-- in der Import.Import_Kontakt sie liest; @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Kontakt', [Nummer], [MatchCode], [Gelöscht], [Titel], [Anrede], [Zuname], [Vorname], [Strasse],
	[Land], [PLZ], [Ort], [Name2], [Name3], [Telefon], [Telefon2], [Mobiltelefon], [Fax],
	[eMail], [Homepage], [PersönlicheAnrede], [Gruppe], [Art], [WerbeCodes]
FROM $ADRESSEN$
WHERE [Nummer] BETWEEN @Von AND @Bis
ORDER BY [Nummer];

SET @RowCount = (SELECT COUNT(*) FROM $ADRESSEN$ WHERE [Nummer] BETWEEN @Von AND @Bis);
