-- Import einer Adresse (Import.Import_Kontakt): legt sie an, wenn es die Nummer noch nicht gibt.
-- Ergebnis: 0 angelegt, -1 die Adresse existiert bereits.
INSERT INTO $ADRESSEN$ ([ID], [Nummer], [MatchCode], [Gelöscht], [Titel], [Anrede], [Zuname], [Vorname], [Strasse],
	[Land], [PLZ], [Ort], [Name2], [Name3], [Telefon], [Telefon2], [Mobiltelefon], [Fax],
	[eMail], [Homepage], [PersönlicheAnrede], [Gruppe], [Art], [Bemerkung], [WerbeCodes])
SELECT NEWID(), @Nummer, @MatchCode, @Gelöscht, @Titel, @Anrede, @Zuname, @Vorname, @Strasse,
	@Land, @PLZ, @Ort, @Name2, @Name3, @Telefon, @Telefon2, @Mobiltelefon, @Fax,
	@eMail, @Homepage, @PersönlicheAnrede, @Gruppe, @Art, @Bemerkung, @WerbeCodes FROM DUAL
WHERE NOT EXISTS (SELECT * FROM $ADRESSEN$ WHERE [Nummer] = @Nummer);

SELECT CASE WHEN ROW_COUNT() = 1 THEN 0 ELSE -1 END;
