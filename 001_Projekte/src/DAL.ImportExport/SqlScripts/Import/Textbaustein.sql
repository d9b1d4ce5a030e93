-- Import eines Textbausteins (Import.Import_Textbaustein): die Konstanten als Nummer (0: keine).
-- Ergebnis: 0 angelegt, -1 bis -4 eine Konstante ist unbekannt (Warengruppe, Umsatzsteuerschlüssel, Erlöskonto,
-- Mengeneinheit), -5 den Textbaustein (Kennung und Nummer) gibt es schon.
SET @iWarengruppe = CASE WHEN @Warengruppe = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'WARENGRP' AND [Nummer] = @Warengruppe) END;
SET @iUmsatzsteuerschluessel = CASE WHEN @Umsatzsteuerschlüssel = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'UMSATZSTEUER' AND [Nummer] = @Umsatzsteuerschlüssel) END;
SET @iErloeskonto = CASE WHEN @Erlöskonto = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'ERLOESKONTO' AND [Nummer] = @Erlöskonto) END;
SET @iMengeneinheit = CASE WHEN @Mengeneinheit = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'MENGENEINHEIT' AND [Nummer] = @Mengeneinheit) END;
SET @iErgebnis = CASE
	WHEN @iWarengruppe IS NULL THEN -1
	WHEN @iUmsatzsteuerschluessel IS NULL THEN -2
	WHEN @iErloeskonto IS NULL THEN -3
	WHEN @iMengeneinheit IS NULL THEN -4
	WHEN EXISTS (SELECT * FROM $TEXTBAUSTEINE$ WHERE [Kennung] = @Kennung AND [Nummer] = @Nummer) THEN -5
	ELSE 0 END;

INSERT INTO $TEXTBAUSTEINE$ (
	[ID], [Kennung], [Nummer], [Bezeichnung], [Text], [Mengeneinheit], [Warengruppe], [Umsatzsteuerschlüssel],
	[Erlöskonto])
SELECT
	NEWID(), @Kennung, @Nummer, @Bezeichnung, @Text, @iMengeneinheit, @iWarengruppe, @iUmsatzsteuerschluessel,
	@iErloeskonto
FROM DUAL WHERE @iErgebnis = 0;

SELECT @iErgebnis;
