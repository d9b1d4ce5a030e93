-- Export der Kundeninformationen (ImportExportItemTyp.Kundeninfo: die Rechnungspositionen) der Kunden mit der Nummer
-- von @Von bis @Bis (ExportCommand): erste Spalte der Typ, dann die Spalten, die Export.Export_Kundeninfo schreibt,
-- in der Folge, in der Import.Import_Kundeninfo sie liest (die Währung als Bezeichnung, die Bezeichnung als
-- Positionstext); @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Kundeninfo', k.[Nummer], ki.[Rechnungsnummer], ki.[Rechnungsdatum], ki.[Lieferscheinnummer], ki.[Positionsnummer],
	ki.[Artikelnummer], ki.[Menge], ki.[Positionswert], ki.[Währung], ki.[Garantie], ki.[Bezeichnung],
	ki.[Konditionenrabatt], ki.[Sonderrabatt], ki.[Einzelpreis]
FROM $KUNDENINFO$ ki
	JOIN $ADRESSEN$ k ON k.[ID] = ki.[KundenID]
WHERE k.[Nummer] BETWEEN @Von AND @Bis
ORDER BY k.[Nummer], ki.[Rechnungsnummer], ki.[Positionsnummer];

SET @RowCount = (SELECT COUNT(*) FROM $KUNDENINFO$ ki JOIN $ADRESSEN$ k ON k.[ID] = ki.[KundenID]
	WHERE k.[Nummer] BETWEEN @Von AND @Bis);
