-- Import der Bezeichnung eines Artikels in einer Sprache (Import.Import_Artikelfremdsprache): die Sprache als
-- Nummer. Ergebnis: 0 angelegt, -1 unbekannter Artikel, -3 unbekannte Sprache, -2 die Sprache des Artikels gibt es schon.
SET @iArtikel = (SELECT [ID] FROM $ARTIKEL$ WHERE [Artikelnummer] = @Artikelnummer);
SET @iSprache = CASE WHEN @Sprache = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'SPRACHE' AND [Nummer] = @Sprache) END;
SET @iErgebnis = CASE
	WHEN @iArtikel IS NULL THEN -1
	WHEN @iSprache IS NULL THEN -3
	WHEN EXISTS (SELECT * FROM $ARTIKELFREMDSPRACHE$ WHERE [ArtikelID] = @iArtikel AND [Sprache] = @iSprache) THEN -2
	ELSE 0 END;

INSERT INTO $ARTIKELFREMDSPRACHE$ (
	[ID], [ArtikelID], [Sprache], [Bezeichnung], [VerpackungsmengeEinheit], [VerrechnungsmengeEinheit])
SELECT
	NEWID(), @iArtikel, @iSprache, RTRIM(@Bezeichnung), @Verpackungsmengeeinheit, @Verrechnungsmengeeinheit
FROM DUAL WHERE @iErgebnis = 0;

SELECT @iErgebnis;
