-- Import einer Kundeninformation, einer Rechnungsposition (Import.Import_Kundeninfo): der Kunde als Adressnummer,
-- die Währung als Nummer (gespeichert wird ihre Bezeichnung, 0: keine). Ergebnis: 0 angelegt, -1 unbekannter Kunde,
-- -2 unbekannte Währung, -3 die Position (Kunde, Rechnung, Lieferschein, Positionsnummer) gibt es schon.
SET @iKunde = (SELECT [ID] FROM $ADRESSEN$ WHERE [Nummer] = @Kundennummer);
SET @iWaehrung = CASE WHEN @Währung = 0 THEN ''
	ELSE (SELECT [Bezeichnung] FROM $KONSTANTEN$ WHERE [Kennung] = 'WAEHRUNG' AND [Nummer] = @Währung) END;
SET @iErgebnis = CASE
	WHEN @iKunde IS NULL THEN -1
	WHEN @iWaehrung IS NULL THEN -2
	WHEN EXISTS (SELECT * FROM $KUNDENINFO$ WHERE [KundenID] = @iKunde AND [Rechnungsnummer] = @Rechnungsnummer
		AND [Lieferscheinnummer] = @Lieferscheinnummer AND [Positionsnummer] = @Positionsnummer) THEN -3
	ELSE 0 END;

INSERT INTO $KUNDENINFO$ (
	[ID], [KundenID], [Rechnungsnummer], [Rechnungsdatum], [Bezeichnung], [Menge], [Währung], [Einzelpreis],
	[Positionswert], [Lieferscheinnummer], [Positionsnummer], [Artikelnummer], [Garantie], [Konditionenrabatt],
	[Sonderrabatt])
SELECT
	NEWID(), @iKunde, @Rechnungsnummer, @Rechnungsdatum, @Bezeichnung, @Menge, @iWaehrung, @Einzelpreis,
	@Positionswert, @Lieferscheinnummer, @Positionsnummer, @Artikelnummer, @Garantie, @Konditionenrabatt,
	@Sonderrabatt
FROM DUAL WHERE @iErgebnis = 0;

SELECT @iErgebnis;
