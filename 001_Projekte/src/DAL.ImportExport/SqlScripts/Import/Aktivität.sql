-- Import einer Aktivität (Import.Import_Aktivität): Erfasser, Verantwortlicher und Kontakt als Adressnummer (0: keine
-- Adresse), der Status als Nummer einer Konstante 'AKTIVITAET' (0: keiner). Ergebnis: 0 angelegt, -1 bis -4 ein Verweis
-- ist ungültig (Erfasser, Verantwortlicher, Kunde, Status), -5 die Aktivität gibt es schon (gleiche Zeiten und Beschreibung).
SET @iErfasser = (SELECT [ID] FROM $ADRESSEN$ WHERE [Nummer] = @Erfasser);
SET @iVerantwortlicher = (SELECT [ID] FROM $ADRESSEN$ WHERE [Nummer] = @Verantwortlicher);
SET @iKontakt = (SELECT [ID] FROM $ADRESSEN$ WHERE [Nummer] = @Kontakt);
SET @iStatus = CASE WHEN @Status = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'AKTIVITAET' AND [Nummer] = @Status) END;
SET @iErgebnis = CASE
	WHEN @iErfasser IS NULL THEN -1
	WHEN @iVerantwortlicher IS NULL THEN -2
	WHEN @iKontakt IS NULL THEN -3
	WHEN @iStatus IS NULL THEN -4
	WHEN EXISTS (SELECT * FROM $AKTIVITÄTEN$ WHERE [Kontakt] = @iKontakt AND [ErfassungsDatum] = @ErfassungsDatum AND [Termin] = @Termin
		AND [Beschreibung] = @Beschreibung) THEN -5
	ELSE 0 END;

INSERT INTO $AKTIVITÄTEN$ (
	[ID], [ErfassungsDatum], [Erfasser], [Beschreibung], [Termin], [Verantwortlicher], [Kontakt], [Status],
	[Bemerkung])
SELECT
	NEWID(), @ErfassungsDatum, @iErfasser, @Beschreibung, @Termin, @iVerantwortlicher, @iKontakt, @iStatus,
	@Bemerkung
FROM DUAL WHERE @iErgebnis = 0;

SELECT @iErgebnis;
