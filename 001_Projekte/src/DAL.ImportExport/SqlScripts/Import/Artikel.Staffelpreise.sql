-- Import der Staffelpreise eines Artikels (Import.Import_Artikelstaffelpreise).
-- Ergebnis: 0 angelegt, -1 unbekannter Artikel, -2 der Artikel hat schon Staffelpreise.
SET @iArtikel = (SELECT [ID] FROM $ARTIKEL$ WHERE [Artikelnummer] = @Artikelnummer);
SET @iErgebnis = CASE
	WHEN @iArtikel IS NULL THEN -1
	WHEN EXISTS (SELECT * FROM $ARTIKELSTAFFELPREIS$ WHERE [ArtikelID] = @iArtikel) THEN -2
	ELSE 0 END;

INSERT INTO $ARTIKELSTAFFELPREIS$ (
	[ID], [ArtikelID], [Ab_Menge1], [Preis1], [Ab_Menge2], [Preis2], [Ab_Menge3], [Preis3], [Ab_Menge4], [Preis4],
	[Ab_Menge5], [Preis5], [Ab_Menge6], [Preis6], [Ab_Menge7], [Preis7], [Ab_Menge8], [Preis8], [Ab_Menge9],
	[Preis9], [Ab_Menge10], [Preis10])
SELECT
	NEWID(), @iArtikel, @Ab_Menge1, @Preis1, @Ab_Menge2, @Preis2, @Ab_Menge3, @Preis3, @Ab_Menge4, @Preis4,
	@Ab_Menge5, @Preis5, @Ab_Menge6, @Preis6, @Ab_Menge7, @Preis7, @Ab_Menge8, @Preis8, @Ab_Menge9, @Preis9,
	@Ab_Menge10, @Preis10
FROM DUAL WHERE @iErgebnis = 0;

SELECT @iErgebnis;
