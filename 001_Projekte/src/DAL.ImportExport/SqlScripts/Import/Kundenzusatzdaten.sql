-- Import der Kundendaten eines Kunden (Import.Import_Kundenzusatzdaten): Kunde und Vertreter als Adressnummer,
-- die Konstanten als Nummer (0: keine). Ergebnis: 0 angelegt, -1 bis -17 ein Verweis ist ungültig (in der Folge
-- der Meldungen von Import_Kundenzusatzdaten), -18 der Kunde hat schon Kundendaten.
SET @iKunde = (SELECT [ID] FROM $ADRESSEN$ WHERE [Nummer] = @Kundennummer);
SET @iPreisliste = CASE WHEN @Preisliste = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'PREISLISTE' AND [Nummer] = @Preisliste) END;
SET @iBranche = CASE WHEN @Branche = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'BRANCHE' AND [Nummer] = @Branche) END;
SET @iKundengruppe = CASE WHEN @Kundengruppe = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'KUNDENGRUPPE' AND [Nummer] = @Kundengruppe) END;
SET @iVerkaufsgebiet = CASE WHEN @Verkaufsgebiet = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'VERKAUFSGEBIET' AND [Nummer] = @Verkaufsgebiet) END;
SET @iVersandart = CASE WHEN @Versandart = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'VERSANDART' AND [Nummer] = @Versandart) END;
SET @iLieferbedingung = CASE WHEN @Lieferbedingung = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'LIEFERBEDINGUNG' AND [Nummer] = @Lieferbedingung) END;
SET @iZahlungsbedingung = CASE WHEN @Zahlungsbedingung = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'ZAHLUNGSBED' AND [Nummer] = @Zahlungsbedingung) END;
SET @iWaehrung = CASE WHEN @Währung = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'WAEHRUNG' AND [Nummer] = @Währung) END;
SET @iVertreter1 = (SELECT [ID] FROM $ADRESSEN$ WHERE [Nummer] = @Vertreter1);
SET @iVertreter2 = (SELECT [ID] FROM $ADRESSEN$ WHERE [Nummer] = @Vertreter2);
SET @iSprache = CASE WHEN @Sprache = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'SPRACHE' AND [Nummer] = @Sprache) END;
SET @iRechnungsart = CASE WHEN @Rechnungsart = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'RECHNUNGSART' AND [Nummer] = @Rechnungsart) END;
SET @iErloeskontogruppe = CASE WHEN @Erlöskontogruppe = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'ERLOESKTOGRP' AND [Nummer] = @Erlöskontogruppe) END;
SET @iUmsatzsteuergruppe = CASE WHEN @Umsatzsteuergruppe = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'USTGRUPPE' AND [Nummer] = @Umsatzsteuergruppe) END;
SET @iBankverbindungstext = CASE WHEN @Bankverbindungstext = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'BANKVERBINDUNG' AND [Nummer] = @Bankverbindungstext) END;
SET @iUmsatzsteuerbefreiungstext = CASE WHEN @Umsatzsteuerbefreiungstext = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'USTBEFREIUNG' AND [Nummer] = @Umsatzsteuerbefreiungstext) END;
SET @iErgebnis = CASE
	WHEN @iKunde IS NULL THEN -1
	WHEN @iPreisliste IS NULL THEN -2
	WHEN @iBranche IS NULL THEN -3
	WHEN @iKundengruppe IS NULL THEN -4
	WHEN @iVerkaufsgebiet IS NULL THEN -5
	WHEN @iVersandart IS NULL THEN -6
	WHEN @iLieferbedingung IS NULL THEN -7
	WHEN @iZahlungsbedingung IS NULL THEN -8
	WHEN @iWaehrung IS NULL THEN -9
	WHEN @iVertreter1 IS NULL THEN -10
	WHEN @iVertreter2 IS NULL THEN -11
	WHEN @iSprache IS NULL THEN -12
	WHEN @iRechnungsart IS NULL THEN -13
	WHEN @iErloeskontogruppe IS NULL THEN -14
	WHEN @iUmsatzsteuergruppe IS NULL THEN -15
	WHEN @iBankverbindungstext IS NULL THEN -16
	WHEN @iUmsatzsteuerbefreiungstext IS NULL THEN -17
	WHEN EXISTS (SELECT * FROM $KUNDENZUSATZDATEN$ WHERE [KundenID] = @iKunde) THEN -18
	ELSE 0 END;

INSERT INTO $KUNDENZUSATZDATEN$ (
	[ID], [KundenID], [Preisliste], [Branche], [Kundengruppe], [Verkaufsgebiet], [Versandart], [Lieferbedingung],
	[Zahlungsbedingung], [Währung], [Anzahl_Rechnungen], [Anzahl_Auftragsbest], [Anzahl_Lieferscheine],
	[Anzahl_Angebote], [Vertreter1], [Vertreter2], [VerrechnungskontoFIBU], [Sprache], [UID_NR],
	[Bankverbindungstext], [BLZ], [Konto], [Kreditlimit], [Rechnungsart], [Erlöskontogruppe],
	[Umsatzsteuergruppe], [Umsatzsteuerbefreiungstext], [Pfandberechnen], [FASteuernummer], [Abgabenkonto],
	[Vollmacht])
SELECT
	NEWID(), @iKunde, @iPreisliste, @iBranche, @iKundengruppe, @iVerkaufsgebiet, @iVersandart, @iLieferbedingung,
	@iZahlungsbedingung, @iWaehrung, @Anzahl_Rechnungen, @Anzahl_Auftragsbest, @Anzahl_Lieferscheine,
	@Anzahl_Angebote, @iVertreter1, @iVertreter2, @VerrechnungskontoFIBU, @iSprache, @UID_NR,
	@iBankverbindungstext, @BLZ, @Konto, @Kreditlimit, @iRechnungsart, @iErloeskontogruppe, @iUmsatzsteuergruppe,
	@iUmsatzsteuerbefreiungstext, @Pfandberechnen, @FASteuernummer, @Abgabenkonto, @Vollmacht
FROM DUAL WHERE @iErgebnis = 0;

SELECT @iErgebnis;
