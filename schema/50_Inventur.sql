-- GalleLin: die Inventurtabelle einer Firma (DAL.Inventur), hier für die Musterfirma (Präfix F1).
-- Eine Zeile ist ein Inventursatz: ein Artikel an einem Lager (mit Produktions-ID) zu einem Inventurstichtag,
-- mit dem Buchbestand beim Abspeichern (Bestand) und der gezählten Menge (Inventurbestand).
-- MariaDB mit sql_mode=MSSQL.
CREATE TABLE [F1_Inventur] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[ArtikelID] CHAR(36) NOT NULL,
	[LagerID] CHAR(36) NOT NULL,
	[Warengruppe] INT NOT NULL DEFAULT 0,
	[Artikelnummer] NVARCHAR(20) NOT NULL DEFAULT '',
	[MatchCode] NVARCHAR(45) NOT NULL DEFAULT '',
	[Teilenummer] NVARCHAR(15) NOT NULL DEFAULT '',
	[Bezeichnung] NVARCHAR(1000) NOT NULL DEFAULT '',
	[Lagerplatz] NVARCHAR(6) NOT NULL DEFAULT '',
	[Stichtag] DATETIME NOT NULL,
	[Datum] DATETIME NOT NULL,
	[Bestand] DOUBLE NOT NULL DEFAULT 0,
	[Einstandspreis] DOUBLE NOT NULL DEFAULT 0,
	[Inventurbestand] DOUBLE NOT NULL DEFAULT 0,
	[InventurPreis] DOUBLE NOT NULL DEFAULT 0,
	[Abwertung] DOUBLE NOT NULL DEFAULT 0,
	[Bemerkung] NVARCHAR(20) NOT NULL DEFAULT '',
	[ProduktionsID] NVARCHAR(30) NOT NULL DEFAULT ''
);
CREATE INDEX [IX_F1_Inventur_Stichtag] ON [F1_Inventur] ([Stichtag]);
