-- Import der Zusatzdaten eines Artikels (Import.Import_ArtikelZusatzdaten): die Einheiten als Nummer der Mengeneinheit
-- (0: keine). Ergebnis: 0 angelegt, -1 unbekannter Artikel, -3 und -4 unbekannte Einheit, -2 der Artikel hat schon Zusatzdaten.
SET @iArtikel = (SELECT [ID] FROM $ARTIKEL$ WHERE [Artikelnummer] = @Artikelnummer);
SET @iGewichteinheit = CASE WHEN @Gewichteinheit = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'MENGENEINHEIT' AND [Nummer] = @Gewichteinheit) END;
SET @iGewichtmengeneinheit = CASE WHEN @Gewichtmengeneinheit = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'MENGENEINHEIT' AND [Nummer] = @Gewichtmengeneinheit) END;
SET @iErgebnis = CASE
	WHEN @iArtikel IS NULL THEN -1
	WHEN @iGewichteinheit IS NULL THEN -3
	WHEN @iGewichtmengeneinheit IS NULL THEN -4
	WHEN EXISTS (SELECT * FROM $ARTIKELZUSATZDATEN$ WHERE [ArtikelID] = @iArtikel) THEN -2
	ELSE 0 END;

INSERT INTO $ARTIKELZUSATZDATEN$ (
	[ID], [ArtikelID], [Gewicht], [Mindestbestand], [Höchstbestand], [Bestellrhytmus], [EAN_Nummer],
	[Tarifnummer], [Kalkulatinszeit], [VAR_Kosten], [Vollkosten], [Materialzusammensetzung1],
	[Materialzusammensetzung2], [Gewichteinheit], [Gewichtmengeneinheit], [Breite], [Ursprung], [TextcaAndrucken])
SELECT
	NEWID(), @iArtikel, @Gewicht, @Mindestbestand, @Höchstbestand, @Bestellrhytmus, @EAN_Nummer, @Tarifnummer,
	@Kalkulatinszeit, @VAR_Kosten, @Vollkosten, @Materialzusammensetzung1, @Materialzusammensetzung2,
	@iGewichteinheit, @iGewichtmengeneinheit, @Breite, @Ursprung, @TextcaAndrucken
FROM DUAL WHERE @iErgebnis = 0;

SELECT @iErgebnis;
