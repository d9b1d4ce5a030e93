-- Import einer Verkaufskondition (Import.Import_Verkaufskondition): der Kunde als Adressnummer, Preisliste und Warengruppe
-- als Nummer (0: alle), der Artikel als Artikelnummer (nur Nullen: alle). Ergebnis: 0 angelegt, -1 bis -4 ein Verweis
-- ist ungültig (Artikel, Kunde, Preisliste, Warengruppe), -5 die Kondition gibt es schon (gleiche Verweise und GültigVon).
SET @iArtikel = CASE WHEN @Artikelnummer = '00000000000000000000' THEN '00000000-0000-0000-0000-000000000000' ELSE (SELECT [ID] FROM $ARTIKEL$ WHERE [Artikelnummer] = @Artikelnummer) END;
SET @iAdresse = (SELECT [ID] FROM $ADRESSEN$ WHERE [Nummer] = @Kundenummer);
SET @iPreisliste = CASE WHEN @Preisliste = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'PREISLISTE' AND [Nummer] = @Preisliste) END;
SET @iWarengruppe = CASE WHEN @Warengruppe = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'WARENGRP' AND [Nummer] = @Warengruppe) END;
SET @iErgebnis = CASE
	WHEN @iArtikel IS NULL THEN -1
	WHEN @iAdresse IS NULL THEN -2
	WHEN @iPreisliste IS NULL THEN -3
	WHEN @iWarengruppe IS NULL THEN -4
	WHEN EXISTS (SELECT * FROM $VERKAUFSKONDITIONEN$ WHERE [KundenID] = @iAdresse AND [Preisliste] = @iPreisliste AND [Warengruppe] = @iWarengruppe
		AND [ArtikelID] = @iArtikel AND [GültigVon] = @GültigVon) THEN -5
	ELSE 0 END;

INSERT INTO $VERKAUFSKONDITIONEN$ (
	[ID], [KundenID], [Preisliste], [Warengruppe], [ArtikelID], [GültigVon], [GültigBis], [Bis_Menge_1],
	[Bis_Menge_2], [Bis_Menge_3], [Bis_Menge_4], [Bis_Menge_5], [Rabatt_1], [Rabatt_2], [Rabatt_3], [Rabatt_4],
	[Rabatt_5], [Verkaufspreis_1], [Verkaufspreis_2], [Verkaufspreis_3], [Verkaufspreis_4], [Verkaufspreis_5])
SELECT
	NEWID(), @iAdresse, @iPreisliste, @iWarengruppe, @iArtikel, @GültigVon, @GültigBis, @Bis_Menge_1,
	@Bis_Menge_2, @Bis_Menge_3, @Bis_Menge_4, @Bis_Menge_5, @Rabatt_1, @Rabatt_2, @Rabatt_3, @Rabatt_4, @Rabatt_5,
	@Verkaufspreis_1, @Verkaufspreis_2, @Verkaufspreis_3, @Verkaufspreis_4, @Verkaufspreis_5
FROM DUAL WHERE @iErgebnis = 0;

SELECT @iErgebnis;
