-- GalleLin: die Auftragsbearbeitung einer Firma (DAL.Auftrag, DAL.Lagerbuchhaltung, DAL.Rechnungsjournal), hier für
-- die Musterfirma (Präfix F1): Kopfzeilen und Positionen der Aufträge, Angebote, Materialerfassungen und Bestellungen
-- (jeweils auch im Archiv), die gedruckten Belege, die Lagerbewegungen, die Stücklängen, das Rechnungsjournal mit
-- Kundenkonten, offenen Posten und Provisionen und die Speditionsdaten. MariaDB mit sql_mode=MSSQL.
--
-- Spalten mit der ID einer Konstante, einer Adresse oder eines Artikels sind CHAR(36); Guid.Empty heißt: keine.
-- Die Kopfzeilen und Positionen werden über FillSchema gelesen und neu angelegt: sie haben genau die Spalten, die
-- KopfzeileItem und PositionszeileItem setzen (DataTable-Spalten NOT NULL verlangen beim Anlegen einen Wert).

-- Kopfzeilen: alle sechs Tabellen gleich gebaut (KopfzeileDataAdapter schreibt jede Art mit demselben Befehl,
-- das Archivieren kopiert die Zeilen mit SELECT *)
CREATE TABLE [F1_Aufträge] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[Auftragsart] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Status] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[KundenID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Verwaltungsnummer] INT NOT NULL DEFAULT 0,
	[Anrede] NVARCHAR(35) NOT NULL DEFAULT '',
	[Zuname] NVARCHAR(35) NOT NULL DEFAULT '',
	[Vorname] NVARCHAR(35) NOT NULL DEFAULT '',
	[Strasse] NVARCHAR(35) NOT NULL DEFAULT '',
	[Land] NVARCHAR(3) NOT NULL DEFAULT '',
	[PLZ] NVARCHAR(8) NOT NULL DEFAULT '',
	[Ort] NVARCHAR(30) NOT NULL DEFAULT '',
	[Name2] NVARCHAR(35) NOT NULL DEFAULT '',
	[Name3] NVARCHAR(35) NOT NULL DEFAULT '',
	[Preisliste] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Erlöskontogruppe] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Umsatzsteuergruppe] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Umsatzsteuerbefreiungstext] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Versandart] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Lieferbedingung] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Zahlungsbedingung] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Rechnungsempfänger] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Auftragsrabatt] DOUBLE NOT NULL DEFAULT 0,
	[Auftragsdatum] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Lieferscheinnummer2] INT NOT NULL DEFAULT 0,
	[Lieferdatum] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Valutadatum] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Anzahl_Rechnungen] INT NOT NULL DEFAULT 1,
	[Anzahl_Auftragsbest] INT NOT NULL DEFAULT 1,
	[Anzahl_Lieferscheine] INT NOT NULL DEFAULT 1,
	[Anzahl_Angebote] INT NOT NULL DEFAULT 1,
	[Auftragsbestätigungsnummer] INT NOT NULL DEFAULT 0,
	[Rechnungsnummer] INT NOT NULL DEFAULT 0,
	[Rechnungsdatum] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Lieferscheinnummer] INT NOT NULL DEFAULT 0,
	[Angebotsnummer] INT NOT NULL DEFAULT 0,
	[Angebotsdatum] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Währungskurs] NVARCHAR(100) NOT NULL DEFAULT '',
	[Auftragswert] DOUBLE NOT NULL DEFAULT 0,
	[Kundengruppe] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Rechnungsart] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Verrechnungskonto] INT NOT NULL DEFAULT 0,
	[Verkaufsgebiet] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Sprache] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Bearbeiter] NVARCHAR(20) NOT NULL DEFAULT '',
	[Skonto] DOUBLE NOT NULL DEFAULT 0,
	[Barrabatt] DOUBLE NOT NULL DEFAULT 0,
	[Abholrabatt] DOUBLE NOT NULL DEFAULT 0,
	[Zahlungsbetrag_Bar] DOUBLE NOT NULL DEFAULT 0,
	[Zahlungsbetrag_Scheck] DOUBLE NOT NULL DEFAULT 0,
	[Retourgeld] DOUBLE NOT NULL DEFAULT 0,
	[Bankeinzug] DOUBLE NOT NULL DEFAULT 0,
	[Nachname] DOUBLE NOT NULL DEFAULT 0,
	[LetztesSpeicherdatum] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Belege] NVARCHAR(15) NOT NULL DEFAULT '',
	[UID_NR] NVARCHAR(15) NOT NULL DEFAULT '',
	[ValutadatumJN] TINYINT(1) NOT NULL DEFAULT 0,
	[Sofortdruck] TINYINT(1) NOT NULL DEFAULT 0,
	[VKPreisVorschlagen] TINYINT(1) NOT NULL DEFAULT 1,
	[Bezeichnung] NVARCHAR(50) NOT NULL DEFAULT '',
	[LSPreisJN] TINYINT(1) NOT NULL DEFAULT 0,
	[ABPreisJN] TINYINT(1) NOT NULL DEFAULT 0,
	[Einleitungstext] LONGTEXT NOT NULL DEFAULT '',
	[FibuJN] TINYINT(1) NOT NULL DEFAULT 0,
	[FibuWert] DOUBLE NOT NULL DEFAULT 0,
	[FibuReNr] INT NOT NULL DEFAULT 0,
	[FibuReDatum] DATETIME NOT NULL DEFAULT '1901-01-01',
	[VerwaltungsID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Bankverbindungstext] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[HogastJN] TINYINT(1) NOT NULL DEFAULT 0,
	[BN_Preis] TINYINT(1) NOT NULL DEFAULT 0,
	[VertreterAndruckenJN] TINYINT(1) NOT NULL DEFAULT 0,
	[ANPreisJN] TINYINT(1) NOT NULL DEFAULT 0,
	[ANSummeJN] TINYINT(1) NOT NULL DEFAULT 0,
	[RechnungsempfaengerID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000'
);
CREATE INDEX [IX_F1_Aufträge_Verwaltungsnummer] ON [F1_Aufträge] ([Verwaltungsnummer]);
CREATE INDEX [IX_F1_Aufträge_Rechnungsnummer] ON [F1_Aufträge] ([Rechnungsnummer]);

CREATE TABLE [F1_ArchivAufträge] LIKE [F1_Aufträge];
CREATE TABLE [F1_Angebote] LIKE [F1_Aufträge];
CREATE TABLE [F1_ArchivAngebote] LIKE [F1_Aufträge];
CREATE TABLE [F1_Materialerfassung] LIKE [F1_Aufträge];
CREATE TABLE [F1_Bestellungen] LIKE [F1_Aufträge];

-- Positionen einer Kopfzeile (Auftrag: ID der Kopfzeile); Erlöskonto ist die Kontonummer
CREATE TABLE [F1_Auftragspositionen] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[LKZ] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Auftrag] CHAR(36) NOT NULL,
	[Positionsnummer] INT NOT NULL DEFAULT 0,
	[Textbaustein] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[ArtikelID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Lagerartikel] TINYINT(1) NOT NULL DEFAULT 0,
	[Bestellmenge] DOUBLE NOT NULL DEFAULT 0,
	[Liefermenge] DOUBLE NOT NULL DEFAULT 0,
	[Rückstandsmenge] DOUBLE NOT NULL DEFAULT 0,
	[Preis] DOUBLE NOT NULL DEFAULT 0,
	[Verrechnungsmenge] DOUBLE NOT NULL DEFAULT 1,
	[VerrechnungsmengeEinheit] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Konditionenrabatt] DOUBLE NOT NULL DEFAULT 0,
	[Sonderrabatt] DOUBLE NOT NULL DEFAULT 0,
	[Biersteuer] DOUBLE NOT NULL DEFAULT 0,
	[Vertreter1] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Vertreter2] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[LieferantID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Provision] DOUBLE NOT NULL DEFAULT 0,
	[Umsatzsteuer] DOUBLE NOT NULL DEFAULT 0,
	[Erlöskonto] INT NOT NULL DEFAULT 0,
	[Warengruppe] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[MWST_BETR] DOUBLE NOT NULL DEFAULT 0,
	[Rabattfähig] TINYINT(1) NOT NULL DEFAULT 1,
	[Nachkommastellen] INT NOT NULL DEFAULT 0,
	[Text] LONGTEXT NOT NULL DEFAULT '',
	[RÜCK_ST] TINYINT(1) NOT NULL DEFAULT 0,
	[Erfassungsdatum] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Lagerplatz] NVARCHAR(6) NOT NULL DEFAULT '',
	[Rechnungsnummer] INT NOT NULL DEFAULT 0,
	[Preiscode] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Batchnummer] INT NOT NULL DEFAULT 0,
	[Stücklängen] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Datum] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Teilprojekt] NVARCHAR(50) NOT NULL DEFAULT '',
	[Bemerkung] NVARCHAR(50) NOT NULL DEFAULT '',
	[Regieleistung] TINYINT(1) NOT NULL DEFAULT 0,
	[Einstandspreis] DOUBLE NOT NULL DEFAULT 0,
	[Nettopreis] DOUBLE NOT NULL DEFAULT 0,
	[Lager] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[ProduktionsID] NVARCHAR(30) NOT NULL DEFAULT '',
	[Verrechnungsamenge] DOUBLE NOT NULL DEFAULT 1,
	[FibuJN] TINYINT(1) NOT NULL DEFAULT 0
);
CREATE INDEX [IX_F1_Auftragspositionen_Auftrag] ON [F1_Auftragspositionen] ([Auftrag]);

CREATE TABLE [F1_ArchivAuftragspositionen] LIKE [F1_Auftragspositionen];
CREATE TABLE [F1_Angebotspositionen] LIKE [F1_Auftragspositionen];
CREATE TABLE [F1_ArchivAngebotspositionen] LIKE [F1_Auftragspositionen];
CREATE TABLE [F1_Materialerfassungpositionen] LIKE [F1_Auftragspositionen];
CREATE TABLE [F1_Bestellungspositionen] LIKE [F1_Auftragspositionen];

-- Bestellvorschläge: je Artikel und Lieferant die vorgeschlagene Bestellmenge mit den Mengen, aus denen sie
-- berechnet wurde (Liste: DAL.Bestellwesen.Reports.Bestellvorschlagsliste)
CREATE TABLE [F1_Bestellvorschlag] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[Nummer] INT NOT NULL DEFAULT 0,
	[ArtikelID] CHAR(36) NOT NULL,
	[LieferantID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Vorschlagsmenge] DOUBLE NOT NULL DEFAULT 0,
	[Höchstbestand] DOUBLE NOT NULL DEFAULT 0,
	[Bestand] DOUBLE NOT NULL DEFAULT 0,
	[Auf_Menge] DOUBLE NOT NULL DEFAULT 0,
	[InBeMenge] DOUBLE NOT NULL DEFAULT 0,
	[Einkaufspreis] DOUBLE NOT NULL DEFAULT 0,
	[Währung] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[VerrechnungsmengeEinheit] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000'
);

-- Die gedruckten Belege (CreateBelegCommand, CreateSammelBelegCommand) je Belegart: BE Bestellung, AN Angebot,
-- AB Auftragsbestätigung, LI Lieferschein, RE Rechnung (auch Sammelrechnung). Ein Beleg hält alles, was der Druck
-- (DAL.Auftrag.Reports.IXDANIA) braucht; Zusatzinformation, USTPositionen und BruttoAuftragswerte sind Listen
-- aus Bezeichnung/Wert-Paaren, je Eintrag eine Zeile.
CREATE TABLE [F1_Belege_RE] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[Auftragsnummer] INT NOT NULL DEFAULT 0,
	[Belegnummer] INT NOT NULL DEFAULT 0,
	[Belegdatum] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Adresse] LONGTEXT NOT NULL DEFAULT '',
	[Anschrift] LONGTEXT NOT NULL DEFAULT '',
	[Zusatztext] LONGTEXT NOT NULL DEFAULT '',
	[Zusatzinformation] LONGTEXT NOT NULL DEFAULT '',
	[Überschrift] NVARCHAR(200) NOT NULL DEFAULT '',
	[LeerzeilenZwischenPositionen] INT NOT NULL DEFAULT 0,
	[FensterkuvertPosX] DOUBLE NOT NULL DEFAULT 0,
	[FensterkuvertPosY] DOUBLE NOT NULL DEFAULT 0,
	[AbstandVorÜberschrift] DOUBLE NOT NULL DEFAULT 0,
	[MitPreis] TINYINT(1) NOT NULL DEFAULT 1,
	[MitSumme] TINYINT(1) NOT NULL DEFAULT 1,
	[Werbetext] LONGTEXT NOT NULL DEFAULT '',
	[Auftragsrabatt] DOUBLE NOT NULL DEFAULT 0,
	[USTBetrag] DOUBLE NOT NULL DEFAULT 0,
	[Währung] NVARCHAR(20) NOT NULL DEFAULT '',
	[USTBefreiungstext] NVARCHAR(200) NOT NULL DEFAULT '',
	[USTPositionen] LONGTEXT NOT NULL DEFAULT '',
	[BruttoAuftragswerte] LONGTEXT NOT NULL DEFAULT '',
	[Adressbezeichnung] NVARCHAR(200) NOT NULL DEFAULT '',
	[Betragbezeichnung] NVARCHAR(200) NOT NULL DEFAULT '',
	[Rabattbezeichnung] NVARCHAR(200) NOT NULL DEFAULT '',
	[UID_NR] NVARCHAR(20) NOT NULL DEFAULT '',
	[Einleitungstext] LONGTEXT NOT NULL DEFAULT '',
	[BN_Preis] TINYINT(1) NOT NULL DEFAULT 0,
	[Auftragsart] INT NOT NULL DEFAULT 0,
	[Rechnungsart] INT NOT NULL DEFAULT 0,
	[Sprache] INT NOT NULL DEFAULT 0,
	[Lieferscheine] LONGTEXT NOT NULL DEFAULT ''
);
CREATE INDEX [IX_F1_Belege_RE_Belegnummer] ON [F1_Belege_RE] ([Belegnummer]);

CREATE TABLE [F1_Belege_BE] LIKE [F1_Belege_RE];
CREATE TABLE [F1_Belege_AN] LIKE [F1_Belege_RE];
CREATE TABLE [F1_Belege_AB] LIKE [F1_Belege_RE];
CREATE TABLE [F1_Belege_LI] LIKE [F1_Belege_RE];

-- Die Zeilen eines Belegs (BelegID) aus den Positionen des Auftrags (Positionsnummer, Auftragsnummer);
-- Artikelnummer wie in der Datenbank oder eine Marke (__POS__, __ZWISU__, __PAGE__BREAK__), Biersteuer der Betrag,
-- Stücklängen der Text der Stückliste, Warengruppe die Bezeichnung. Lieferscheinnummer und -datum trennen bei der
-- Sammelrechnung die Lieferscheine; sonst ist die Nummer 0 und das Datum der Liefertermin der Position.
CREATE TABLE [F1_Belege_Positionen_RE] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[BelegID] CHAR(36) NOT NULL,
	[Auftragsnummer] INT NOT NULL DEFAULT 0,
	[Positionsnummer] INT NOT NULL DEFAULT 0,
	[Artikelnummer] NVARCHAR(20) NOT NULL DEFAULT '',
	[Text] LONGTEXT NOT NULL DEFAULT '',
	[Menge] DOUBLE NOT NULL DEFAULT 0,
	[Nachkommastellen] INT NOT NULL DEFAULT 0,
	[Mengeneinheit] NVARCHAR(50) NOT NULL DEFAULT '',
	[Preis] DOUBLE NOT NULL DEFAULT 0,
	[Positionspreis] DOUBLE NOT NULL DEFAULT 0,
	[Verrechnungsmenge] DOUBLE NOT NULL DEFAULT 1,
	[Zusatztext] NVARCHAR(50) NOT NULL DEFAULT '',
	[Sonderrabatt] DOUBLE NOT NULL DEFAULT 0,
	[SonderrabattWert] DOUBLE NOT NULL DEFAULT 0,
	[Konditionenrabatt] DOUBLE NOT NULL DEFAULT 0,
	[KonditionenrabattWert] DOUBLE NOT NULL DEFAULT 0,
	[Stücklängen] LONGTEXT NOT NULL DEFAULT '',
	[Biersteuer] DOUBLE NOT NULL DEFAULT 0,
	[Warengruppe] NVARCHAR(50) NOT NULL DEFAULT '',
	[Lieferscheinnummer] INT NOT NULL DEFAULT 0,
	[Lieferscheindatum] DATETIME NOT NULL DEFAULT '1901-01-01'
);
CREATE INDEX [IX_F1_Belege_Positionen_RE_BelegID] ON [F1_Belege_Positionen_RE] ([BelegID]);

CREATE TABLE [F1_Belege_Positionen_BE] LIKE [F1_Belege_Positionen_RE];
CREATE TABLE [F1_Belege_Positionen_AN] LIKE [F1_Belege_Positionen_RE];
CREATE TABLE [F1_Belege_Positionen_AB] LIKE [F1_Belege_Positionen_RE];
CREATE TABLE [F1_Belege_Positionen_LI] LIKE [F1_Belege_Positionen_RE];

-- Lagerbewegungen: Zu- und Abgänge eines Artikels an einem Lager; aus der Auftragsbearbeitung mit der
-- VerwaltungsID des Auftrags (Guid.Empty: von Hand erfasst). Das Speichern schreibt auch F1_Lagermengen fort.
CREATE TABLE [F1_Lagerbewegungen] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[Satzart] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Datum] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Lager] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[ZusatzID] NVARCHAR(20) NOT NULL DEFAULT '',
	[Lagerplatz] NVARCHAR(6) NOT NULL DEFAULT '',
	[LieferantID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Auftragsnummer] INT NOT NULL DEFAULT 0,
	[Warengruppe] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[ArtikelID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[ArtikelBezeichnung] NVARCHAR(1000) NOT NULL DEFAULT '',
	[Teilenummer] NVARCHAR(15) NOT NULL DEFAULT '',
	[Menge] DOUBLE NOT NULL DEFAULT 0,
	[EK_Preis] DOUBLE NOT NULL DEFAULT 0,
	[Währungskurs] NVARCHAR(100) NOT NULL DEFAULT '',
	[VerrechnungsmengeEinheit] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Verrechnungsmenge] DOUBLE NOT NULL DEFAULT 1,
	[EK_Faktor] DOUBLE NOT NULL DEFAULT 1,
	[Nachschlag] DOUBLE NOT NULL DEFAULT 0,
	[Zuschlag] DOUBLE NOT NULL DEFAULT 0,
	[VK_Preis] DOUBLE NOT NULL DEFAULT 0,
	[Konditionenrabatt] DOUBLE NOT NULL DEFAULT 0,
	[Sonderrabatt] DOUBLE NOT NULL DEFAULT 0,
	[Wareneinkaufskonto] INT NOT NULL DEFAULT 0,
	[Kundenauftrag] INT NOT NULL DEFAULT 0,
	[Belegnummer] INT NOT NULL DEFAULT 0,
	[ProduktionsID] NVARCHAR(30) NOT NULL DEFAULT '',
	[Auftragsart] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[VerwaltungsID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[ES_Preis] DOUBLE NOT NULL DEFAULT 0,
	[DKZ] INT NOT NULL DEFAULT 0
);
CREATE INDEX [IX_F1_Lagerbewegungen_ArtikelID] ON [F1_Lagerbewegungen] ([ArtikelID]);
CREATE INDEX [IX_F1_Lagerbewegungen_VerwaltungsID] ON [F1_Lagerbewegungen] ([VerwaltungsID]);

-- Stücklängen eines Artikels: bis zu 15 Stückzahlen mit ihrer Länge (Menge), durchnummeriert
CREATE TABLE [F1_Stücklängen] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[ArtikelID] CHAR(36) NOT NULL,
	[Bezeichnung] NVARCHAR(30) NOT NULL DEFAULT '',
	[Nummer] INT NOT NULL DEFAULT 0,
	[Stueck1] INT NOT NULL DEFAULT 0,
	[Menge1] DOUBLE NOT NULL DEFAULT 0,
	[Stueck2] INT NOT NULL DEFAULT 0,
	[Menge2] DOUBLE NOT NULL DEFAULT 0,
	[Stueck3] INT NOT NULL DEFAULT 0,
	[Menge3] DOUBLE NOT NULL DEFAULT 0,
	[Stueck4] INT NOT NULL DEFAULT 0,
	[Menge4] DOUBLE NOT NULL DEFAULT 0,
	[Stueck5] INT NOT NULL DEFAULT 0,
	[Menge5] DOUBLE NOT NULL DEFAULT 0,
	[Stueck6] INT NOT NULL DEFAULT 0,
	[Menge6] DOUBLE NOT NULL DEFAULT 0,
	[Stueck7] INT NOT NULL DEFAULT 0,
	[Menge7] DOUBLE NOT NULL DEFAULT 0,
	[Stueck8] INT NOT NULL DEFAULT 0,
	[Menge8] DOUBLE NOT NULL DEFAULT 0,
	[Stueck9] INT NOT NULL DEFAULT 0,
	[Menge9] DOUBLE NOT NULL DEFAULT 0,
	[Stueck10] INT NOT NULL DEFAULT 0,
	[Menge10] DOUBLE NOT NULL DEFAULT 0,
	[Stueck11] INT NOT NULL DEFAULT 0,
	[Menge11] DOUBLE NOT NULL DEFAULT 0,
	[Stueck12] INT NOT NULL DEFAULT 0,
	[Menge12] DOUBLE NOT NULL DEFAULT 0,
	[Stueck13] INT NOT NULL DEFAULT 0,
	[Menge13] DOUBLE NOT NULL DEFAULT 0,
	[Stueck14] INT NOT NULL DEFAULT 0,
	[Menge14] DOUBLE NOT NULL DEFAULT 0,
	[Stueck15] INT NOT NULL DEFAULT 0,
	[Menge15] DOUBLE NOT NULL DEFAULT 0,
	[Gewicht] DOUBLE NOT NULL DEFAULT 0
);

-- Rechnungsjournal: eine Zeile je Rechnungsnummer. Währung ist die Währungskonstante, Rechnungsart die
-- Auftragsart der Rechnung (Journal-Listen), Status ' ' neu, 'A' ausgedruckt.
CREATE TABLE [F1_Rechnungsjournal] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[Status] NVARCHAR(1) NOT NULL DEFAULT ' ',
	[Rechnungsnummer] INT NOT NULL DEFAULT 0,
	[Rechnungsdatum] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[KundenID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[USTBetrag] DOUBLE NOT NULL DEFAULT 0,
	[Bruttowert] DOUBLE NOT NULL DEFAULT 0,
	[Währung] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Rechnungsart] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[BezahltAm] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Zahlung] DOUBLE NOT NULL DEFAULT 0,
	[Skonto] DOUBLE NOT NULL DEFAULT 0,
	[BarRabatt] DOUBLE NOT NULL DEFAULT 0,
	[Abholrabatt] DOUBLE NOT NULL DEFAULT 0,
	[Zahlungsbetrag_Bar] DOUBLE NOT NULL DEFAULT 0,
	[Zahlungsbetrag_Scheck] DOUBLE NOT NULL DEFAULT 0,
	[Kredit] DOUBLE NOT NULL DEFAULT 0,
	[Bankeinzug] DOUBLE NOT NULL DEFAULT 0,
	[Bearbeiter] NVARCHAR(20) NOT NULL DEFAULT '',
	[Nachname] DOUBLE NOT NULL DEFAULT 0,
	[Retourgeld] DOUBLE NOT NULL DEFAULT 0,
	[Zahlungsbedingung] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Fällig] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[LKWCode] NVARCHAR(10) NOT NULL DEFAULT '',
	[Gewicht] DOUBLE NOT NULL DEFAULT 0,
	[LKWWert] DOUBLE NOT NULL DEFAULT 0
);
CREATE INDEX [IX_F1_Rechnungsjournal_Rechnungsnummer] ON [F1_Rechnungsjournal] ([Rechnungsnummer]);

-- Kundenkonten und offene Posten: je Rechnung (Beleg_Nummer) eine Buchung auf das Konto (Kundennummer)
CREATE TABLE [F1_KundenKonten] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[Konto] INT NOT NULL DEFAULT 0,
	[Beleg_Datum] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Beleg_Nummer] INT NOT NULL DEFAULT 0,
	[AuftragsartID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Text] NVARCHAR(50) NOT NULL DEFAULT '',
	[WährungID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Auftragswert] DOUBLE NOT NULL DEFAULT 0,
	[Kurs] NVARCHAR(100) NOT NULL DEFAULT '',
	[Soll] DOUBLE NOT NULL DEFAULT 0,
	[Haben] DOUBLE NOT NULL DEFAULT 0
);

CREATE TABLE [F1_OffenePosten] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[Konto] INT NOT NULL DEFAULT 0,
	[Beleg_Datum] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Beleg_Nummer] INT NOT NULL DEFAULT 0,
	[AuftragsartID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Text] NVARCHAR(50) NOT NULL DEFAULT '',
	[WährungID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Auftragswert] DOUBLE NOT NULL DEFAULT 0,
	[Kurs] NVARCHAR(100) NOT NULL DEFAULT '',
	[Soll] DOUBLE NOT NULL DEFAULT 0,
	[Haben] DOUBLE NOT NULL DEFAULT 0,
	[Bezahlt] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Zahlung] DOUBLE NOT NULL DEFAULT 0,
	[Mahnzahl] INT NOT NULL DEFAULT 0,
	[Fällig] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP
);

-- Provisionen der Vertreter (Adressen) je Rechnung: Provision in Prozent, Positionswert die Bemessung
CREATE TABLE [F1_Provisionen] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[VertreterID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[KundenID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Rechnungsnummer] INT NOT NULL DEFAULT 0,
	[Rechnungsdatum] DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
	[Provision] DOUBLE NOT NULL DEFAULT 0,
	[Positionswert] DOUBLE NOT NULL DEFAULT 0,
	[WährungID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000'
);

-- Speditionsdaten eines Auftrags (Verwaltungsnummer) und seines Lieferscheins: Absender (KundenID und Anschrift),
-- Empfänger, Von/Nach und je Zeile Zeichen, Anzahl, Inhalt, Gewicht (Speditionsdaten). Die Lieferscheinnummer
-- kennt ein neuer Satz noch nicht (SpeditionKopfDaten.New setzt sie nicht): sie darf fehlen.
CREATE TABLE [F1_SpeditionKopfdaten] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[Verwaltungsnummer] INT NOT NULL DEFAULT 0,
	[Lieferscheinnummer] INT NULL,
	[KundenID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Anrede] NVARCHAR(35) NOT NULL DEFAULT '',
	[Zuname] NVARCHAR(35) NOT NULL DEFAULT '',
	[Vorname] NVARCHAR(35) NOT NULL DEFAULT '',
	[Strasse] NVARCHAR(35) NOT NULL DEFAULT '',
	[Land] NVARCHAR(3) NOT NULL DEFAULT '',
	[PLZ] NVARCHAR(8) NOT NULL DEFAULT '',
	[Ort] NVARCHAR(30) NOT NULL DEFAULT '',
	[Name2] NVARCHAR(35) NOT NULL DEFAULT '',
	[Name3] NVARCHAR(35) NOT NULL DEFAULT '',
	[Empfaenger] NVARCHAR(200) NOT NULL DEFAULT '',
	[Von] NVARCHAR(35) NOT NULL DEFAULT '',
	[Nach] NVARCHAR(35) NOT NULL DEFAULT '',
	[Beilagen] LONGTEXT NOT NULL DEFAULT '',
	[Speditionsdaten] LONGTEXT NOT NULL DEFAULT ''
);
CREATE INDEX [IX_F1_SpeditionKopfdaten_Verwaltungsnummer] ON [F1_SpeditionKopfdaten] ([Verwaltungsnummer]);
