-- Import einer Vertreterprovision (Import.Import_Vertreterprovision): Vertreter und Kunde als Adressnummer
-- (0: keine Adresse), Preisliste und Warengruppe als Nummer (0: alle), der Artikel als Artikelnummer (nur Nullen: alle).
-- Ergebnis: 0 angelegt, -1 bis -5 ein Verweis ist ungültig, -6 die Provision gibt es schon (gleiche Verweise und GültigVon).
SET @iKunde = (SELECT [ID] FROM $ADRESSEN$ WHERE [Nummer] = @Kundennummer);
SET @iVertreter = (SELECT [ID] FROM $ADRESSEN$ WHERE [Nummer] = @Vertreternummer);
SET @iPreisliste = CASE WHEN @Preisliste = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'PREISLISTE' AND [Nummer] = @Preisliste) END;
SET @iWarengruppe = CASE WHEN @Warengruppe = 0 THEN '00000000-0000-0000-0000-000000000000'
	ELSE (SELECT [ID] FROM $KONSTANTEN$ WHERE [Kennung] = 'WARENGRP' AND [Nummer] = @Warengruppe) END;
SET @iArtikel = CASE WHEN @Artikelnummer = '00000000000000000000' THEN '00000000-0000-0000-0000-000000000000' ELSE (SELECT [ID] FROM $ARTIKEL$ WHERE [Artikelnummer] = @Artikelnummer) END;
SET @iErgebnis = CASE
	WHEN @iKunde IS NULL THEN -1
	WHEN @iVertreter IS NULL THEN -2
	WHEN @iPreisliste IS NULL THEN -3
	WHEN @iWarengruppe IS NULL THEN -4
	WHEN @iArtikel IS NULL THEN -5
	WHEN EXISTS (SELECT * FROM $VERTRETERPROVISIONEN$ WHERE [VertreterID] = @iVertreter AND [KundenID] = @iKunde AND [Preisliste] = @iPreisliste AND [Warengruppe] = @iWarengruppe
		AND [ArtikelID] = @iArtikel AND [GültigVon] = @GültigVon) THEN -6
	ELSE 0 END;

INSERT INTO $VERTRETERPROVISIONEN$ (
	[ID], [VertreterID], [KundenID], [Preisliste], [Warengruppe], [ArtikelID], [GültigVon], [GültigBis],
	[Bis_Menge_1], [Bis_Menge_2], [Bis_Menge_3], [Bis_Menge_4], [Bis_Menge_5], [Provision_1], [Provision_2],
	[Provision_3], [Provision_4], [Provision_5])
SELECT
	NEWID(), @iVertreter, @iKunde, @iPreisliste, @iWarengruppe, @iArtikel, @GültigVon, @GültigBis, @Bis_Menge_1,
	@Bis_Menge_2, @Bis_Menge_3, @Bis_Menge_4, @Bis_Menge_5, @Provision_1, @Provision_2, @Provision_3,
	@Provision_4, @Provision_5
FROM DUAL WHERE @iErgebnis = 0;

SELECT @iErgebnis;
