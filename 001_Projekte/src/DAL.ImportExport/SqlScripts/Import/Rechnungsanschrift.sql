-- Import einer Rechnungsanschrift (Import.Import_Rechnungsanschrift): Kunde und Anschrift als Adressnummer
-- (0: keine Anschrift). Ergebnis: 0 angelegt, -1 unbekannter Kunde, -2 unbekannte Anschrift, -3 die Rechnungsanschrift
-- gibt es schon (gleicher Kunde, gleiche Anschrift, gleicher Name und Ort).
SET @iKunde = (SELECT [ID] FROM $ADRESSEN$ WHERE [Nummer] = @Kundennummer);
SET @iAnschrift = (SELECT [ID] FROM $ADRESSEN$ WHERE [Nummer] = @Anschriftnummer);
SET @iErgebnis = CASE
	WHEN @iKunde IS NULL THEN -1
	WHEN @iAnschrift IS NULL THEN -2
	WHEN EXISTS (SELECT * FROM $RECHNUNGSANSCHRIFTEN$ WHERE [KundenID] = @iKunde AND [AnschriftID] = @iAnschrift AND [Zuname] = @Zuname
		AND [Vorname] = @Vorname AND [Strasse] = @Strasse AND [Ort] = @Ort) THEN -3
	ELSE 0 END;

INSERT INTO $RECHNUNGSANSCHRIFTEN$ (
	[ID], [KundenID], [AnschriftID], [Anrede], [Zuname], [Vorname], [Name2], [Name3], [Strasse], [Land], [PLZ],
	[Ort], [UID_Nr])
SELECT
	NEWID(), @iKunde, @iAnschrift, @Anrede, @Zuname, @Vorname, @Name2, @Name3, @Strasse, @Land, @PLZ, @Ort, @UID_Nr
FROM DUAL WHERE @iErgebnis = 0;

SELECT @iErgebnis;
