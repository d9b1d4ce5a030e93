-- Export der Lieferantendaten (ImportExportItemTyp.Lieferantendaten) der Lieferanten mit der Nummer von @Von bis @Bis
-- (ExportCommand): erste Spalte der Typ, dann die Spalten, die Export.Export_Lieferantenzusatzdaten schreibt, in der
-- Folge, in der Import.Import_Lieferantenzusatzdaten sie liest; @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Lieferantendaten', a.[Nummer], ld.[Preisliste], ld.[Branche], ld.[Lieferantengruppe], ld.[Versandart],
	ld.[Lieferbedingung], ld.[Zahlungsbedingung], ld.[Währung], ld.[VerrechnungskontoFIBU], ld.[Sprache],
	ld.[AnzahlBestellformulare], ld.[Umsatzsteuergruppe], ld.[Kundennummer], ld.[Wareneinkaufskontogruppe]
FROM $LIEFERANTENZUSATZDATEN$ ld
	JOIN $ADRESSEN$ a ON a.[ID] = ld.[LieferantenID]
WHERE a.[Nummer] BETWEEN @Von AND @Bis
ORDER BY a.[Nummer];

SET @RowCount = (SELECT COUNT(*) FROM $LIEFERANTENZUSATZDATEN$ ld JOIN $ADRESSEN$ a ON a.[ID] = ld.[LieferantenID]
	WHERE a.[Nummer] BETWEEN @Von AND @Bis);
