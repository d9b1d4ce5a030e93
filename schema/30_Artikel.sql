-- GalleLin: die Artikel einer Firma mit ihren Untertabellen, die Einkaufs- und Verkaufskonditionen,
-- die Vertreterprovisionen und die Lagermengen (DAL.Artikel, DAL.Einkaufskondition, DAL.Verkaufskondition,
-- DAL.Vertreterprovision), hier für die Musterfirma (Artikeltabelle F1_Artikel, Präfix F1).
-- Zum Start braucht das Programm keine Zeilen darin. MariaDB mit sql_mode=MSSQL.
--
-- Spalten mit der ID einer Konstante (Warengruppe, Lager, Mengeneinheiten, Währung, ...) und die
-- Verweise auf Artikel und Adressen sind CHAR(36); Guid.Empty ('00000000-0000-0000-0000-000000000000')
-- heißt: keine. Artikelnummern stehen links mit Nullen auf 20 Zeichen aufgefüllt darin
-- (DAL.Artikel.ArtikelnummerConverter).

-- Die Artikel. Text ist die ID des Textbausteins des Artikels; Preiscode die ID einer Konstante 'PREISCODE',
-- deren Wert die Menge ist, für die der Preis gilt (leer: 1), oder mit 'F' ein Fixpreis.
CREATE TABLE [F1_Artikel] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[Artikelnummer] NVARCHAR(20) NOT NULL DEFAULT '',
	[MatchCode] NVARCHAR(45) NOT NULL DEFAULT '',
	[Gelöscht] TINYINT(1) NOT NULL DEFAULT 0,
	[Aktiv] TINYINT(1) NOT NULL DEFAULT 1,
	[Teilenummer] NVARCHAR(15) NOT NULL DEFAULT '',
	[Bezeichnung] NVARCHAR(1000) NOT NULL DEFAULT '',
	[Artikelcode] NVARCHAR(20) NOT NULL DEFAULT '',
	[Warengruppe] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Text] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Lager] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Lagerplatz] NVARCHAR(6) NOT NULL DEFAULT '',
	[Lagerartikel] TINYINT(1) NOT NULL DEFAULT 1,
	[EinzelstueckVerwaltung] TINYINT(1) NOT NULL DEFAULT 0,
	[Verpackungsmenge] DOUBLE NOT NULL DEFAULT 1,
	[VerpackungsmengeEinheit] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Verrechnungsmenge] DOUBLE NOT NULL DEFAULT 1,
	[VerrechnungsmengeEinheit] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Nachkommastellen] INT NOT NULL DEFAULT 0,
	[Verkaufspreis] DOUBLE NOT NULL DEFAULT 0,
	[Verkaufspreisdatum] DATETIME NOT NULL DEFAULT '1900-01-01',
	[BN_Verkaufspreis] TINYINT(1) NOT NULL DEFAULT 0,
	[Einkaufspreis] DOUBLE NOT NULL DEFAULT 0,
	[BN_Einkaufspreis] TINYINT(1) NOT NULL DEFAULT 0,
	[EK_Faktor] DOUBLE NOT NULL DEFAULT 1,
	[Einstandspreis] DOUBLE NOT NULL DEFAULT 0,
	[Währung] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Rabatt] TINYINT(1) NOT NULL DEFAULT 1,
	[Biersteuer] DOUBLE NOT NULL DEFAULT 0,
	[Preiscode] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Umsatzsteuerschlüssel] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Erlöskonto] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Wareneinkaufskonto] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Bemerkung] LONGTEXT NOT NULL DEFAULT '',
	[WichtigeBemerkung] TINYINT(1) NOT NULL DEFAULT 0,
	-- die Angaben, die nur Import und Export der Stammdaten lesen und schreiben (DAL.ImportExport);
	-- Etikettenformular ist die ID einer Konstante 'ETIKETT'
	[Siehenummer] NVARCHAR(15) NOT NULL DEFAULT '',
	[Kassabezeichnung] NVARCHAR(20) NOT NULL DEFAULT '',
	[Hersteller] TINYINT(1) NOT NULL DEFAULT 0,
	[Teillieferung] TINYINT(1) NOT NULL DEFAULT 0,
	[Rückstand] TINYINT(1) NOT NULL DEFAULT 0,
	[Seriennummer] TINYINT(1) NOT NULL DEFAULT 0,
	[Etikettendruck] TINYINT(1) NOT NULL DEFAULT 0,
	[Etikettenformular] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Garantierpreis] DOUBLE NOT NULL DEFAULT 0,
	[Batchnummer] INT NOT NULL DEFAULT 0,
	[ESTVERW] TINYINT(1) NOT NULL DEFAULT 0,
	[CENR] TINYINT(1) NOT NULL DEFAULT 0,
	[Katalog] NVARCHAR(20) NOT NULL DEFAULT '',
	[Internetartikel] TINYINT(1) NOT NULL DEFAULT 0
);
CREATE INDEX [IX_F1_Artikel_Artikelnummer] ON [F1_Artikel] ([Artikelnummer]);

-- Zusatzdaten eines Artikels (höchstens eine Zeile je Artikel); EAN_Nummer liest der Export der Artikelstatistik (Reports.CocaCola)
CREATE TABLE [F1_Artikel_Zusatzdaten] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[ArtikelID] CHAR(36) NOT NULL,
	[Nettopreis] DOUBLE NOT NULL DEFAULT 0,
	[Gewicht] DOUBLE NOT NULL DEFAULT 0,
	[Gewichteinheit] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	-- die weiteren Angaben, die Import und Export der Stammdaten lesen und schreiben (DAL.ImportExport)
	[Mindestbestand] DOUBLE NOT NULL DEFAULT 0,
	[Höchstbestand] DOUBLE NOT NULL DEFAULT 0,
	[Bestellrhytmus] INT NOT NULL DEFAULT 0,
	[EAN_Nummer] NVARCHAR(15) NOT NULL DEFAULT '',
	[Tarifnummer] NVARCHAR(15) NOT NULL DEFAULT '',
	[Kalkulatinszeit] DOUBLE NOT NULL DEFAULT 0,
	[VAR_Kosten] DOUBLE NOT NULL DEFAULT 0,
	[Vollkosten] DOUBLE NOT NULL DEFAULT 0,
	[Materialzusammensetzung1] NVARCHAR(29) NOT NULL DEFAULT '',
	[Materialzusammensetzung2] NVARCHAR(29) NOT NULL DEFAULT '',
	[Gewichtmengeneinheit] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Breite] DOUBLE NOT NULL DEFAULT 0,
	[Ursprung] NVARCHAR(20) NOT NULL DEFAULT '',
	[TextcaAndrucken] TINYINT(1) NOT NULL DEFAULT 0
);
CREATE INDEX [IX_F1_Artikel_Zusatzdaten_ArtikelID] ON [F1_Artikel_Zusatzdaten] ([ArtikelID]);

-- Batchnummern eines Artikels (wie Verwaltung/CheckDatabaseControl sie anlegt)
CREATE TABLE [F1_Artikel_Batchnummer] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[ArtikelID] CHAR(36) NOT NULL,
	[Batchnummer] INT NOT NULL DEFAULT 0,
	[Artikelnummer] NVARCHAR(20) NOT NULL DEFAULT '',
	[MatchCode] NVARCHAR(45) NOT NULL DEFAULT '',
	[Bezeichnung] NVARCHAR(1000) NOT NULL DEFAULT '',
	[ErstelltAm] DATETIME NOT NULL
);

-- Staffelpreise eines Artikels: bis zu zehn Verkaufspreise ab einer Menge (höchstens eine Zeile je Artikel)
CREATE TABLE [F1_Artikel_Staffelpreise] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[ArtikelID] CHAR(36) NOT NULL,
	[Ab_Menge1] DOUBLE NOT NULL DEFAULT 0,
	[Preis1] DOUBLE NOT NULL DEFAULT 0,
	[Ab_Menge2] DOUBLE NOT NULL DEFAULT 0,
	[Preis2] DOUBLE NOT NULL DEFAULT 0,
	[Ab_Menge3] DOUBLE NOT NULL DEFAULT 0,
	[Preis3] DOUBLE NOT NULL DEFAULT 0,
	[Ab_Menge4] DOUBLE NOT NULL DEFAULT 0,
	[Preis4] DOUBLE NOT NULL DEFAULT 0,
	[Ab_Menge5] DOUBLE NOT NULL DEFAULT 0,
	[Preis5] DOUBLE NOT NULL DEFAULT 0,
	[Ab_Menge6] DOUBLE NOT NULL DEFAULT 0,
	[Preis6] DOUBLE NOT NULL DEFAULT 0,
	[Ab_Menge7] DOUBLE NOT NULL DEFAULT 0,
	[Preis7] DOUBLE NOT NULL DEFAULT 0,
	[Ab_Menge8] DOUBLE NOT NULL DEFAULT 0,
	[Preis8] DOUBLE NOT NULL DEFAULT 0,
	[Ab_Menge9] DOUBLE NOT NULL DEFAULT 0,
	[Preis9] DOUBLE NOT NULL DEFAULT 0,
	[Ab_Menge10] DOUBLE NOT NULL DEFAULT 0,
	[Preis10] DOUBLE NOT NULL DEFAULT 0
);
CREATE INDEX [IX_F1_Artikel_Staffelpreise_ArtikelID] ON [F1_Artikel_Staffelpreise] ([ArtikelID]);

-- Bezeichnung und Mengeneinheiten eines Artikels in einer Sprache (Konstante 'SPRACHE')
CREATE TABLE [F1_Artikel_Fremdsprache] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[ArtikelID] CHAR(36) NOT NULL,
	[Sprache] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Bezeichnung] NVARCHAR(1000) NOT NULL DEFAULT '',
	[VerpackungsmengeEinheit] NVARCHAR(4) NOT NULL DEFAULT '',
	[VerrechnungsmengeEinheit] NVARCHAR(4) NOT NULL DEFAULT ''
);
CREATE INDEX [IX_F1_Artikel_Fremdsprache_ArtikelID] ON [F1_Artikel_Fremdsprache] ([ArtikelID]);

-- Einkaufspreise eines Artikels je Lieferant (LieferantID: eine Adresse)
CREATE TABLE [F1_Artikel_Einkaufspreise] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[ArtikelID] CHAR(36) NOT NULL,
	[LieferantID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Lieferant_Artikelnummer] NVARCHAR(20) NOT NULL DEFAULT '',
	[Lieferant_Bezeichnung] NVARCHAR(1000) NOT NULL DEFAULT '',
	[Einkaufspreis] DOUBLE NOT NULL DEFAULT 0,
	[Währung] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Verrechnungsmenge] DOUBLE NOT NULL DEFAULT 1,
	[VerrechnungsmengeEinheit] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Einkaufsfaktor] DOUBLE NOT NULL DEFAULT 1,
	[Datum] DATETIME NOT NULL,
	-- die weiteren Angaben, die Import und Export der Stammdaten lesen und schreiben (DAL.ImportExport)
	[Produzent] NVARCHAR(30) NOT NULL DEFAULT '',
	[VerrechnungsAMenge] DOUBLE NOT NULL DEFAULT 0,
	[Verkaufsfaktor] DOUBLE NOT NULL DEFAULT 0,
	[Einkaufspreisteile] DOUBLE NOT NULL DEFAULT 0,
	[Einstandspreisteile] DOUBLE NOT NULL DEFAULT 0
);
CREATE INDEX [IX_F1_Artikel_Einkaufspreise_ArtikelID] ON [F1_Artikel_Einkaufspreise] ([ArtikelID]);

-- Preislisteneinträge: der Verkaufspreis eines Artikels in einer Preisliste (Konstante 'PREISLISTE')
-- ab einem Datum (die Spalte heißt GültikkeitAb)
CREATE TABLE [F1_Artikel_Preislisten] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[ArtikelID] CHAR(36) NOT NULL,
	[Preisliste] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[GültikkeitAb] DATETIME NOT NULL,
	[Verrechnungsmenge] DOUBLE NOT NULL DEFAULT 1,
	[VerrechnungsmengeEinheit] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Verkaufspreis] DOUBLE NOT NULL DEFAULT 0
);
CREATE INDEX [IX_F1_Artikel_Preislisten_ArtikelID] ON [F1_Artikel_Preislisten] ([ArtikelID]);

-- Konditionen und Provisionen: für einen Lieferanten/Kunden/Vertreter, eine Preisliste, einen Artikel
-- oder eine Warengruppe (Guid.Empty: für alle) von GültigVon bis GültigBis, mit bis zu fünf Mengenstaffeln
-- (bis zur Menge Bis_Menge_n gilt Staffel n, darüber die letzte)
CREATE TABLE [F1_Einkaufskonditionen] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[LieferantID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Preisliste] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Warengruppe] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[ArtikelID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[GültigVon] DATETIME NOT NULL,
	[GültigBis] DATETIME NOT NULL,
	[Bis_Menge_1] DOUBLE NOT NULL DEFAULT 0,
	[Bis_Menge_2] DOUBLE NOT NULL DEFAULT 0,
	[Bis_Menge_3] DOUBLE NOT NULL DEFAULT 0,
	[Bis_Menge_4] DOUBLE NOT NULL DEFAULT 0,
	[Bis_Menge_5] DOUBLE NOT NULL DEFAULT 0,
	[Rabatt_1] DOUBLE NOT NULL DEFAULT 0,
	[Rabatt_2] DOUBLE NOT NULL DEFAULT 0,
	[Rabatt_3] DOUBLE NOT NULL DEFAULT 0,
	[Rabatt_4] DOUBLE NOT NULL DEFAULT 0,
	[Rabatt_5] DOUBLE NOT NULL DEFAULT 0,
	[Einkaufspreis_1] DOUBLE NOT NULL DEFAULT 0,
	[Einkaufspreis_2] DOUBLE NOT NULL DEFAULT 0,
	[Einkaufspreis_3] DOUBLE NOT NULL DEFAULT 0,
	[Einkaufspreis_4] DOUBLE NOT NULL DEFAULT 0,
	[Einkaufspreis_5] DOUBLE NOT NULL DEFAULT 0
);

CREATE TABLE [F1_Verkaufskonditionen] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[KundenID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Preisliste] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Warengruppe] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[ArtikelID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[GültigVon] DATETIME NOT NULL,
	[GültigBis] DATETIME NOT NULL,
	[Bis_Menge_1] DOUBLE NOT NULL DEFAULT 0,
	[Bis_Menge_2] DOUBLE NOT NULL DEFAULT 0,
	[Bis_Menge_3] DOUBLE NOT NULL DEFAULT 0,
	[Bis_Menge_4] DOUBLE NOT NULL DEFAULT 0,
	[Bis_Menge_5] DOUBLE NOT NULL DEFAULT 0,
	[Rabatt_1] DOUBLE NOT NULL DEFAULT 0,
	[Rabatt_2] DOUBLE NOT NULL DEFAULT 0,
	[Rabatt_3] DOUBLE NOT NULL DEFAULT 0,
	[Rabatt_4] DOUBLE NOT NULL DEFAULT 0,
	[Rabatt_5] DOUBLE NOT NULL DEFAULT 0,
	[Verkaufspreis_1] DOUBLE NOT NULL DEFAULT 0,
	[Verkaufspreis_2] DOUBLE NOT NULL DEFAULT 0,
	[Verkaufspreis_3] DOUBLE NOT NULL DEFAULT 0,
	[Verkaufspreis_4] DOUBLE NOT NULL DEFAULT 0,
	[Verkaufspreis_5] DOUBLE NOT NULL DEFAULT 0
);

CREATE TABLE [F1_Vertreterprovisionen] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[VertreterID] CHAR(36) NOT NULL,
	[KundenID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Preisliste] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Warengruppe] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[ArtikelID] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[GültigVon] DATETIME NOT NULL,
	[GültigBis] DATETIME NOT NULL,
	[Bis_Menge_1] DOUBLE NOT NULL DEFAULT 0,
	[Bis_Menge_2] DOUBLE NOT NULL DEFAULT 0,
	[Bis_Menge_3] DOUBLE NOT NULL DEFAULT 0,
	[Bis_Menge_4] DOUBLE NOT NULL DEFAULT 0,
	[Bis_Menge_5] DOUBLE NOT NULL DEFAULT 0,
	[Provision_1] DOUBLE NOT NULL DEFAULT 0,
	[Provision_2] DOUBLE NOT NULL DEFAULT 0,
	[Provision_3] DOUBLE NOT NULL DEFAULT 0,
	[Provision_4] DOUBLE NOT NULL DEFAULT 0,
	[Provision_5] DOUBLE NOT NULL DEFAULT 0
);

-- Der Bestand eines Artikels an einem Lager (LagerID: Konstante 'LAGERBEW') je Produktions-ID;
-- die Lagerbuchhaltung (Lagerbewegungen, Inventur) schreibt ihn
CREATE TABLE [F1_Lagermengen] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[ArtikelID] CHAR(36) NOT NULL,
	[LagerID] CHAR(36) NOT NULL,
	[ProduktionsID] NVARCHAR(30) NOT NULL DEFAULT '',
	[Bestand] DOUBLE NOT NULL DEFAULT 0
);
CREATE INDEX [IX_F1_Lagermengen_ArtikelID] ON [F1_Lagermengen] ([ArtikelID]);
