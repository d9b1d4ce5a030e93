-- GalleLin: die Datenbank des Programms mit ihren Stammtabellen (Version, Firmen, Benutzer)
-- und den Zeilen, die das Programm zum Start braucht. MariaDB mit sql_mode=MSSQL.
CREATE TABLE [Version] (
	[Major] INT NOT NULL,
	[Minor] INT NOT NULL,
	[Build] INT NOT NULL
);
INSERT INTO [Version] VALUES (1, 0, 0);

CREATE TABLE [Firmen] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[Bezeichnung] NVARCHAR(50) NOT NULL,
	[TabellenPräfix] NVARCHAR(20) NOT NULL,
	[Adresstabelle] NVARCHAR(50) NOT NULL,
	[Artikeltabelle] NVARCHAR(50) NOT NULL,
	[Konstantentabelle] NVARCHAR(50) NOT NULL,
	[Textbausteintabelle] NVARCHAR(50) NOT NULL
);
INSERT INTO [Firmen] VALUES ('00000000-0000-0000-0000-000000000001', 'Musterfirma', 'F1', 'F1_Adressen', 'F1_Artikel', 'F1_Konstanten', 'F1_Textbausteine');

CREATE TABLE [Benutzer] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[Benutzername] NVARCHAR(50) NOT NULL UNIQUE,
	[Passwort] NVARCHAR(50) NOT NULL DEFAULT ''
);
INSERT INTO [Benutzer] VALUES ('00000000-0000-0000-0000-000000000001', 'Administrator', '');
