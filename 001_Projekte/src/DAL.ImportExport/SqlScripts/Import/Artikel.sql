-- Import eines Artikels oder Internetartikels (Import.Import_Artikel): die Konstanten als Nummer (0: keine), der Textbaustein als Kennung
-- und Nummer (leere Kennung: keiner); die Bezeichnung kommt mit einem Leerzeichen am Ende (ImportLine.ReadString).
-- Ergebnis: 0 angelegt, -1 bis -11 ein Verweis ist ungültig (in der Folge der Meldungen), -12 den Artikel gibt es schon.
SET @iWarengruppe = CASE WHEN @Warengruppe = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'WARENGRP' AND [Nummer] = @Warengruppe) END;
SET @iLager = CASE WHEN @Lager = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'LAGERBEW' AND [Nummer] = @Lager) END;
SET @iVerpackungsmengeEinheit = CASE WHEN @VerpackungsmengeEinheit = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'MENGENEINHEIT' AND [Nummer] = @VerpackungsmengeEinheit) END;
SET @iVerrechnungsmengeEinheit = CASE WHEN @VerrechnungsmengeEinheit = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'MENGENEINHEIT' AND [Nummer] = @VerrechnungsmengeEinheit) END;
SET @iUmsatzsteuerschluessel = CASE WHEN @Umsatzsteuerschlüssel = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'UMSATZSTEUER' AND [Nummer] = @Umsatzsteuerschlüssel) END;
SET @iErloeskonto = CASE WHEN @Erlöskonto = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'ERLOESKONTO' AND [Nummer] = @Erlöskonto) END;
SET @iEtikettenformular = CASE WHEN @Etikettenformular = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'ETIKETT' AND [Nummer] = @Etikettenformular) END;
SET @iWaehrung = CASE WHEN @Währung = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'WAEHRUNG' AND [Nummer] = @Währung) END;
SET @iWareneinkaufskonto = CASE WHEN @WareneinkaufskontoFIBU = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'WARENEINKKTOGRP' AND [Nummer] = @WareneinkaufskontoFIBU) END;
SET @iPreiscode = CASE WHEN @Preiscode = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'PREISCODE' AND [Nummer] = @Preiscode) END;
SET @iText = CASE WHEN @TextKennung = '' THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $TEXTBAUSTEINE$ WHERE [Kennung] = @TextKennung AND [Nummer] = @TextNummer) END;
SET @iErgebnis = CASE
	WHEN @iWarengruppe IS NULL THEN -1
	WHEN @iLager IS NULL THEN -2
	WHEN @iVerpackungsmengeEinheit IS NULL THEN -3
	WHEN @iVerrechnungsmengeEinheit IS NULL THEN -4
	WHEN @iUmsatzsteuerschluessel IS NULL THEN -5
	WHEN @iErloeskonto IS NULL THEN -6
	WHEN @iEtikettenformular IS NULL THEN -7
	WHEN @iWaehrung IS NULL THEN -8
	WHEN @iWareneinkaufskonto IS NULL THEN -9
	WHEN @iPreiscode IS NULL THEN -10
	WHEN @iText IS NULL THEN -11
	WHEN EXISTS (SELECT * FROM $ARTIKEL$ WHERE [Artikelnummer] = @Artikelnummer) THEN -12
	ELSE 0 END;

INSERT INTO $ARTIKEL$ (
	[ID], [Artikelnummer], [MatchCode], [Gelöscht], [Teilenummer], [Siehenummer], [Bezeichnung],
	[Kassabezeichnung], [Warengruppe], [Lager], [Lagerplatz], [Verpackungsmenge], [VerpackungsmengeEinheit],
	[Nachkommastellen], [Rabatt], [Verkaufspreis], [Verkaufspreisdatum], [Verrechnungsmenge],
	[VerrechnungsmengeEinheit], [Umsatzsteuerschlüssel], [Erlöskonto], [Hersteller], [Lagerartikel],
	[Teillieferung], [Rückstand], [Seriennummer], [Etikettendruck], [Etikettenformular], [BN_Verkaufspreis],
	[BN_Einkaufspreis], [Einkaufspreis], [Währung], [EK_Faktor], [Aktiv], [Wareneinkaufskonto], [Garantierpreis],
	[Preiscode], [Batchnummer], [ESTVERW], [CENR], [Katalog], [Text], [Bemerkung], [Internetartikel],
	[Biersteuer], [EinzelstueckVerwaltung], [Artikelcode])
SELECT
	NEWID(), @Artikelnummer, @MatchCode, @Gelöscht, @Teilenummer, @Siehenummer, RTRIM(@Bezeichnung),
	@Kassabezeichnung, @iWarengruppe, @iLager, @Lagerplatz, @Verpackungsmenge, @iVerpackungsmengeEinheit,
	@Nachkommastellen, @Rabatt, @Verkaufspreis, @Verkaufspreisdatum, @Verrechnungsmenge,
	@iVerrechnungsmengeEinheit, @iUmsatzsteuerschluessel, @iErloeskonto, @Hersteller, @Lagerartikel,
	@Teillieferung, @Rückstand, @Seriennummer, @Etikettendruck, @iEtikettenformular, @BN_Verkaufspreis,
	@BN_Einkaufspreis, @Einkaufspreis, @iWaehrung, @EK_Faktor, @Aktiv, @iWareneinkaufskonto, @Garantierpreis,
	@iPreiscode, @Batchnummer, @ESTVERW, @CENR, @Katalog, @iText, @Bemerkung, @Internetartikel, @Biersteuer,
	@EinzelstueckVerwaltung, @Artikelcode
FROM DUAL WHERE @iErgebnis = 0;

SELECT @iErgebnis;
