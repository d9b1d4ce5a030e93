-- Import der Lieferantendaten eines Lieferanten (Import.Import_Lieferantenzusatzdaten): der Lieferant als
-- Adressnummer, die Konstanten als Nummer (0: keine; eine unbekannte Sprache wird keine). Ergebnis: 0 angelegt,
-- -1 bis -10 ein Verweis ist ungültig (in der Folge der Meldungen), -11 der Lieferant hat schon Lieferantendaten.
SET @iLieferant = (SELECT [ID] FROM $ADRESSEN$ WHERE [Nummer] = @Lieferantennummer);
SET @iPreisliste = CASE WHEN @Preisliste = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'PREISLISTE' AND [Nummer] = @Preisliste) END;
SET @iBranche = CASE WHEN @Branche = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'BRANCHE' AND [Nummer] = @Branche) END;
SET @iLieferantengruppe = CASE WHEN @Lieferantengruppe = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'LIEFERANTENGRP' AND [Nummer] = @Lieferantengruppe) END;
SET @iVersandart = CASE WHEN @Versandart = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'VERSANDART' AND [Nummer] = @Versandart) END;
SET @iLieferbedingung = CASE WHEN @Lieferbedingung = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'LIEFERBEDINGUNG' AND [Nummer] = @Lieferbedingung) END;
SET @iZahlungsbedingung = CASE WHEN @Zahlungsbedingung = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'ZAHLUNGSBED' AND [Nummer] = @Zahlungsbedingung) END;
SET @iWaehrung = CASE WHEN @Währung = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'WAEHRUNG' AND [Nummer] = @Währung) END;
SET @iWareneinkaufskontogruppe = CASE WHEN @Wareneinkaufskontogruppe = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'WARENEINKKTOGRP' AND [Nummer] = @Wareneinkaufskontogruppe) END;
SET @iUmsatzsteuergruppe = CASE WHEN @Umsatzsteuergruppe = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'USTGRUPPE' AND [Nummer] = @Umsatzsteuergruppe) END;
SET @iSprache = CASE WHEN @Sprache = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'SPRACHE' AND [Nummer] = @Sprache) END;
SET @iErgebnis = CASE
	WHEN @iLieferant IS NULL THEN -1
	WHEN @iPreisliste IS NULL THEN -2
	WHEN @iBranche IS NULL THEN -3
	WHEN @iLieferantengruppe IS NULL THEN -4
	WHEN @iVersandart IS NULL THEN -5
	WHEN @iLieferbedingung IS NULL THEN -6
	WHEN @iZahlungsbedingung IS NULL THEN -7
	WHEN @iWaehrung IS NULL THEN -8
	WHEN @iWareneinkaufskontogruppe IS NULL THEN -9
	WHEN @iUmsatzsteuergruppe IS NULL THEN -10
	WHEN EXISTS (SELECT * FROM $LIEFERANTENZUSATZDATEN$ WHERE [LieferantenID] = @iLieferant) THEN -11
	ELSE 0 END;

INSERT INTO $LIEFERANTENZUSATZDATEN$ (
	[ID], [LieferantenID], [Preisliste], [Branche], [Lieferantengruppe], [Versandart], [Lieferbedingung],
	[Zahlungsbedingung], [Währung], [VerrechnungskontoFIBU], [Sprache], [AnzahlBestellformulare],
	[Umsatzsteuergruppe], [Kundennummer], [Wareneinkaufskontogruppe])
SELECT
	NEWID(), @iLieferant, @iPreisliste, @iBranche, @iLieferantengruppe, @iVersandart, @iLieferbedingung,
	@iZahlungsbedingung, @iWaehrung, @VerrechnungskontoFIBU, @iSprache, @AnzahlBestellformulare,
	@iUmsatzsteuergruppe, @Kundennummer, @iWareneinkaufskontogruppe
FROM DUAL WHERE @iErgebnis = 0;

SELECT @iErgebnis;
