-- Import einer Batchnummer eines Artikels (Import.Import_ArtikelBatchnummer).
-- Ergebnis: 0 angelegt, -1 unbekannter Artikel, -2 die Batchnummer des Artikels gibt es schon.
SET @iArtikel = (SELECT [ID] FROM $ARTIKEL$ WHERE [Artikelnummer] = @Artikelnummer);
SET @iErgebnis = CASE
	WHEN @iArtikel IS NULL THEN -1
	WHEN EXISTS (SELECT * FROM $ARTIKELBATCHNUMMER$ WHERE [ArtikelID] = @iArtikel AND [Batchnummer] = @Batchnummer) THEN -2
	ELSE 0 END;

INSERT INTO $ARTIKELBATCHNUMMER$ (
	[ID], [ArtikelID], [Batchnummer], [Artikelnummer], [MatchCode], [Bezeichnung], [ErstelltAm])
SELECT
	NEWID(), @iArtikel, @Batchnummer, @Artikelnummer, @MatchCode, RTRIM(@Bezeichnung), @ErstelltAm
FROM DUAL WHERE @iErgebnis = 0;

SELECT @iErgebnis;
