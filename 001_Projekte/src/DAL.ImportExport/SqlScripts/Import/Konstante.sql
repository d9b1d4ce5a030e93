-- Import einer Konstante (Import.Import_Konstante): legt sie an, wenn es Kennung und Nummer noch nicht gibt.
-- Ergebnis: 0 angelegt, -1 die Konstante existiert bereits.
INSERT INTO $KONSTANTEN$ ([ID], [Kennung], [Nummer], [Bezeichnung], [Wert], [Steuerkonstante])
SELECT NEWID(), @Kennung, @Nummer, @Bezeichnung, @Wert, @Steuerkonstante FROM DUAL
WHERE NOT EXISTS (SELECT * FROM $KONSTANTEN$ WHERE [Kennung] = @Kennung AND [Nummer] = @Nummer);

SELECT CASE WHEN ROW_COUNT() = 1 THEN 0 ELSE -1 END;
