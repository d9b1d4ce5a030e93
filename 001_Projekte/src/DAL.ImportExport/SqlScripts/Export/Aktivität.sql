-- Export der Aktivitäten (ImportExportItemTyp.Aktivität), alle (ExportCommand): erste Spalte der Typ, dann die
-- Spalten, die Export.Export_Aktivität schreibt, in der Folge, in der Import.Import_Aktivität sie liest
-- (Erfasser, Verantwortlicher und Kontakt als Adressnummer, der Status als Nummer seiner Konstante);
-- @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Aktivität', akt.[ErfassungsDatum], e.[Nummer], akt.[Beschreibung], akt.[Termin], v.[Nummer], k.[Nummer],
	s.[Nummer], akt.[Bemerkung]
FROM $AKTIVITÄTEN$ akt
	LEFT JOIN $ADRESSEN$ e ON e.[ID] = akt.[Erfasser]
	LEFT JOIN $ADRESSEN$ v ON v.[ID] = akt.[Verantwortlicher]
	LEFT JOIN $ADRESSEN$ k ON k.[ID] = akt.[Kontakt]
	LEFT JOIN $KONSTANTEN$ s ON s.[ID] = akt.[Status]
ORDER BY akt.[ErfassungsDatum];

SET @RowCount = (SELECT COUNT(*) FROM $AKTIVITÄTEN$);
