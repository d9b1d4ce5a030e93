-- Import eines Preislisteneintrags (Import.Import_ArtikelPreisliste): Preisliste und Einheit als Nummer.
-- Ergebnis: 0 angelegt, -1 bis -3 ein Verweis ist ungültig (Artikel, Preisliste, Einheit), -5 den Eintrag gibt es schon
-- (gleicher Artikel, gleiche Preisliste, gleiches Datum).
SET @iArtikel = (SELECT [ID] FROM $ARTIKEL$ WHERE [Artikelnummer] = @Artikelnummer);
SET @iPreisliste = CASE WHEN @Preisliste = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'PREISLISTE' AND [Nummer] = @Preisliste) END;
SET @iVerrechnungsmengeEinheit = CASE WHEN @VerrechnungsmengeEinheit = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'MENGENEINHEIT' AND [Nummer] = @VerrechnungsmengeEinheit) END;
SET @iErgebnis = CASE
	WHEN @iArtikel IS NULL THEN -1
	WHEN @iPreisliste IS NULL THEN -2
	WHEN @iVerrechnungsmengeEinheit IS NULL THEN -3
	WHEN EXISTS (SELECT * FROM $PREISLISTEN$ WHERE [ArtikelID] = @iArtikel AND [Preisliste] = @iPreisliste AND [GültikkeitAb] = @GültikkeitAb) THEN -5
	ELSE 0 END;

INSERT INTO $PREISLISTEN$ (
	[ID], [ArtikelID], [Preisliste], [GültikkeitAb], [Verrechnungsmenge], [VerrechnungsmengeEinheit],
	[Verkaufspreis])
SELECT
	NEWID(), @iArtikel, @iPreisliste, @GültikkeitAb, @Verrechnungsmenge, @iVerrechnungsmengeEinheit, @Verkaufspreis
FROM DUAL WHERE @iErgebnis = 0;

SELECT @iErgebnis;
