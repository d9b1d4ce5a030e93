-- GalleLin: die Adressen einer Firma mit ihren Kunden-, Lieferanten- und Mitarbeiterdaten, Ansprechpartnern,
-- Aktivitäten, Rechnungsanschriften und Rechnungspositionen (DAL.Kontakt, DAL.Rechnungsanschrift, DAL.Aktivität),
-- hier für die Musterfirma (Adresstabelle F1_Adressen). MariaDB mit sql_mode=MSSQL.
--
-- Spalten, die auf eine Adresse oder Konstante zeigen, halten deren ID; Guid.Empty heißt "keine".

-- Adressen: Art 'K' Kunde, 'L' Lieferant, 'V' Vertreter (Adresslisten der Firma)
CREATE TABLE [F1_Adressen] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[Nummer] INT NOT NULL DEFAULT 0,
	[MatchCode] NVARCHAR(45) NOT NULL DEFAULT '',
	[Gelöscht] TINYINT(1) NOT NULL DEFAULT 0,
	[Art] NVARCHAR(20) NOT NULL DEFAULT '',
	[Gruppe] NVARCHAR(20) NOT NULL DEFAULT '',
	[Titel] NVARCHAR(35) NOT NULL DEFAULT '',
	[Anrede] NVARCHAR(35) NOT NULL DEFAULT '',
	[Zuname] NVARCHAR(35) NOT NULL DEFAULT '',
	[Vorname] NVARCHAR(35) NOT NULL DEFAULT '',
	[Name2] NVARCHAR(35) NOT NULL DEFAULT '',
	[Name3] NVARCHAR(35) NOT NULL DEFAULT '',
	[Strasse] NVARCHAR(35) NOT NULL DEFAULT '',
	[Land] NVARCHAR(3) NOT NULL DEFAULT '',
	[PLZ] NVARCHAR(8) NOT NULL DEFAULT '',
	[Ort] NVARCHAR(30) NOT NULL DEFAULT '',
	[Telefon] NVARCHAR(35) NOT NULL DEFAULT '',
	[Telefon2] NVARCHAR(35) NOT NULL DEFAULT '',
	[Mobiltelefon] NVARCHAR(35) NOT NULL DEFAULT '',
	[Fax] NVARCHAR(35) NOT NULL DEFAULT '',
	[eMail] NVARCHAR(50) NOT NULL DEFAULT '',
	[Homepage] NVARCHAR(50) NOT NULL DEFAULT '',
	[PersönlicheAnrede] NVARCHAR(40) NOT NULL DEFAULT '',
	[WerbeCodes] NVARCHAR(30) NOT NULL DEFAULT '',
	[Bemerkung] LONGTEXT NOT NULL DEFAULT '',
	[WichtigeBemerkung] TINYINT(1) NOT NULL DEFAULT 0,
	[FibuKZ] TINYINT(1) NOT NULL DEFAULT 0
);

-- Keine Adresse (KontaktItemView.KeineAdresse): die Zeile, auf die Spalten ohne Adresse zeigen
-- (Lagerbewegungen ohne Lieferant, Positionen ohne Vertreter), damit Abfragen sie verbinden.
-- Die Adresslisten zeigen sie nicht.
INSERT INTO [F1_Adressen] ([ID], [Nummer]) VALUES ('00000000-0000-0000-0000-000000000000', 0);

-- Ansprechpartner einer Adresse (AdressID): selbst Adressen (AnsprechpartnerID)
CREATE TABLE [F1_Adressen_Ansprechpartner] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[AdressID] CHAR(36) NOT NULL,
	[AnsprechpartnerID] CHAR(36) NOT NULL
);

-- Aktivitäten: Erfasser, Verantwortlicher und Kontakt sind Adressen, Status eine Konstante
CREATE TABLE [F1_Adressen_Aktivitäten] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[ErfassungsDatum] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Erfasser] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Beschreibung] NVARCHAR(35) NOT NULL DEFAULT '',
	[Termin] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Verantwortlicher] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Kontakt] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Status] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Bemerkung] LONGTEXT NOT NULL DEFAULT ''
);

-- Rechnungsanschriften eines Kunden (KundenID); AnschriftID ist die Adresse, zu der die Anschrift gehört
CREATE TABLE [F1_Rechnungsanschriften] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[KundenID] CHAR(36) NOT NULL,
	[AnschriftID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Anrede] NVARCHAR(35) NOT NULL DEFAULT '',
	[Zuname] NVARCHAR(35) NOT NULL DEFAULT '',
	[Vorname] NVARCHAR(35) NOT NULL DEFAULT '',
	[Name2] NVARCHAR(35) NOT NULL DEFAULT '',
	[Name3] NVARCHAR(35) NOT NULL DEFAULT '',
	[Strasse] NVARCHAR(35) NOT NULL DEFAULT '',
	[Land] NVARCHAR(3) NOT NULL DEFAULT '',
	[PLZ] NVARCHAR(8) NOT NULL DEFAULT '',
	[Ort] NVARCHAR(30) NOT NULL DEFAULT '',
	[UID_Nr] NVARCHAR(15) NOT NULL DEFAULT ''
);

-- Kundendaten einer Adresse (KundenID): die Vorgaben ihrer Aufträge; Vertreter1/2 sind Adressen,
-- die übrigen IDs Konstanten
CREATE TABLE [F1_Kundendaten] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[KundenID] CHAR(36) NOT NULL UNIQUE,
	[Preisliste] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Branche] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Kundengruppe] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Verkaufsgebiet] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Versandart] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Lieferbedingung] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Zahlungsbedingung] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Währung] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Anzahl_Rechnungen] INT NOT NULL DEFAULT 1,
	[Anzahl_Auftragsbest] INT NOT NULL DEFAULT 1,
	[Anzahl_Lieferscheine] INT NOT NULL DEFAULT 1,
	[Anzahl_Angebote] INT NOT NULL DEFAULT 1,
	[Vertreter1] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Vertreter2] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[VerrechnungskontoFIBU] INT NOT NULL DEFAULT 0,
	[Sprache] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[UID_NR] NVARCHAR(15) NOT NULL DEFAULT '',
	[Bankverbindungstext] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[BLZ] INT NOT NULL DEFAULT 0,
	[Konto] NVARCHAR(12) NOT NULL DEFAULT '',
	[Kreditlimit] INT NOT NULL DEFAULT 0,
	[Rechnungsart] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Erlöskontogruppe] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Umsatzsteuergruppe] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Umsatzsteuerbefreiungstext] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Pfandberechnen] TINYINT(1) NOT NULL DEFAULT 0,
	[FASteuernummer] NVARCHAR(30) NOT NULL DEFAULT '',
	[Abgabenkonto] NVARCHAR(30) NOT NULL DEFAULT '',
	[Vollmacht] NVARCHAR(30) NOT NULL DEFAULT '',
	[BN_Preis] TINYINT(1) NOT NULL DEFAULT 0
);

-- Lieferantendaten einer Adresse (LieferantenID): die Vorgaben ihrer Bestellungen; die IDs sind Konstanten
CREATE TABLE [F1_Lieferantendaten] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[LieferantenID] CHAR(36) NOT NULL UNIQUE,
	[Preisliste] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Branche] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Lieferantengruppe] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Versandart] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Lieferbedingung] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Zahlungsbedingung] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Währung] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[VerrechnungskontoFIBU] INT NOT NULL DEFAULT 0,
	[Sprache] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[AnzahlBestellformulare] INT NOT NULL DEFAULT 1,
	[Umsatzsteuergruppe] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Kundennummer] NVARCHAR(10) NOT NULL DEFAULT '',
	[Wareneinkaufskontogruppe] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000'
);

-- Mitarbeiterdaten einer Adresse (MitarbeiterID): ihr Benutzer des Programms (FirmenStammdaten.Benutzerfilter)
CREATE TABLE [F1_Mitarbeiterdaten] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[MitarbeiterID] CHAR(36) NOT NULL UNIQUE,
	[Benutzername] NVARCHAR(50) NOT NULL DEFAULT ''
);

-- Rechnungspositionen der Kunden; die Spalten in dieser Reihenfolge (INSERT ... SELECT der Verbuchung)
CREATE TABLE [F1_Kundeninfo] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[KundenID] CHAR(36) NOT NULL,
	[Rechnungsnummer] INT NOT NULL DEFAULT 0,
	[Rechnungsdatum] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Bezeichnung] LONGTEXT NOT NULL DEFAULT '',
	[Menge] DOUBLE NOT NULL DEFAULT 0,
	[Währung] NVARCHAR(50) NOT NULL DEFAULT '',
	[Einzelpreis] DOUBLE NOT NULL DEFAULT 0,
	[Positionswert] DOUBLE NOT NULL DEFAULT 0,
	[Lieferscheinnummer] INT NOT NULL DEFAULT 0,
	[Positionsnummer] INT NOT NULL DEFAULT 0,
	[Artikelnummer] NVARCHAR(20) NOT NULL DEFAULT '',
	[Garantie] TINYINT(1) NOT NULL DEFAULT 0,
	[Konditionenrabatt] DOUBLE NOT NULL DEFAULT 0,
	[Sonderrabatt] DOUBLE NOT NULL DEFAULT 0,
	[Auftragsart] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Rechnungsart] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000'
);
