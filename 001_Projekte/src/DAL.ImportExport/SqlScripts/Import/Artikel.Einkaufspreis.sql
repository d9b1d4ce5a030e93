-- Import eines Einkaufspreises (Import.Import_ArtikelEinkaufspreis): der Lieferant als Adressnummer, Währung
-- und Einheit als Nummer (0: keine). Ergebnis: 0 angelegt, -1 bis -4 ein Verweis ist ungültig (Artikel, Lieferant,
-- Währung, Einheit), -5 der Artikel hat schon einen Einkaufspreis des Lieferanten.
SET @iArtikel = (SELECT [ID] FROM $ARTIKEL$ WHERE [Artikelnummer] = @Artikelnummer);
SET @iLieferant = (SELECT [ID] FROM $ADRESSEN$ WHERE [Nummer] = @Lieferantnummer);
SET @iWaehrung = CASE WHEN @Währung = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'WAEHRUNG' AND [Nummer] = @Währung) END;
SET @iVerrechnungsmengeEinheit = CASE WHEN @VerrechnungsmengeEinheit = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'MENGENEINHEIT' AND [Nummer] = @VerrechnungsmengeEinheit) END;
SET @iErgebnis = CASE
	WHEN @iArtikel IS NULL THEN -1
	WHEN @iLieferant IS NULL THEN -2
	WHEN @iWaehrung IS NULL THEN -3
	WHEN @iVerrechnungsmengeEinheit IS NULL THEN -4
	WHEN EXISTS (SELECT * FROM $EINKAUFSPREISE$ WHERE [ArtikelID] = @iArtikel AND [LieferantID] = @iLieferant) THEN -5
	ELSE 0 END;

INSERT INTO $EINKAUFSPREISE$ (
	[ID], [ArtikelID], [LieferantID], [Lieferant_Artikelnummer], [Lieferant_Bezeichnung], [Produzent],
	[Einkaufspreis], [Währung], [Verrechnungsmenge], [VerrechnungsmengeEinheit], [VerrechnungsAMenge],
	[Einkaufsfaktor], [Verkaufsfaktor], [Einkaufspreisteile], [Einstandspreisteile], [Datum])
SELECT
	NEWID(), @iArtikel, @iLieferant, @Lieferant_Artikelnummer, RTRIM(@Lieferant_Bezeichnung), @Produzent,
	@Einkaufspreis, @iWaehrung, @Verrechnungsmenge, @iVerrechnungsmengeEinheit, @VerrechnungsAMenge,
	@Einkaufsfaktor, @Verkaufsfaktor, @Einkaufspreisteile, @Einstandspreisteile, GETDATE()
FROM DUAL WHERE @iErgebnis = 0;

SELECT @iErgebnis;
