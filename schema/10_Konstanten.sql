-- GalleLin: die Konstanten und Textbausteine einer Firma (DAL.Konstante, DAL.Textbaustein),
-- hier für die Musterfirma (Konstantentabelle F1_Konstanten, Textbausteintabelle F1_Textbausteine).
-- MariaDB mit sql_mode=MSSQL.
--
-- Eine Konstante ist ein Eintrag einer Art (Kennung, z.B. 'WARENGRP', 'PRJSCHALTER') mit Nummer,
-- Bezeichnung und Wert. Steuerkonstanten (Steuerkonstante = 1) sind die, nach denen das Programm
-- arbeitet (DAL.Stammdaten.Programmsteuerkonstanten); es erkennt sie an Kennung und Nummer.
CREATE TABLE [F1_Konstanten] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[Kennung] NVARCHAR(15) NOT NULL,
	[Nummer] INT NOT NULL DEFAULT 0,
	[Bezeichnung] NVARCHAR(50) NOT NULL DEFAULT '',
	[Wert] NVARCHAR(200) NOT NULL DEFAULT '',
	[Steuerkonstante] TINYINT(1) NOT NULL DEFAULT 0,
	UNIQUE ([Kennung], [Nummer])
);

-- Projektschalter (FirmenStammdaten.Projektschalter(ProjektschalterID)): der Wert ist der Schalter.
-- 0 liest das Programm beim Start (ApplicationBase: 'N' = kein Datenbank-Update), 99 ebenso (Projekt der Firma).
INSERT INTO [F1_Konstanten] ([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) VALUES
	('00000000-0000-0000-0000-000000000505', 'PRJSCHALTER', 'ProgrammUpdate durchführen J/N', 'N', 0, 0),
	('00000000-0000-0000-0000-000000000501', 'PRJSCHALTER', 'Sonderfunktionen', '', 2, 0),
	('00000000-0000-0000-0000-000000000599', 'PRJSCHALTER', 'Projekt', '', 99, 0),
	('00000000-0000-0000-0000-000000000503', 'PRJSCHALTER', 'Liefermenge anzeigen J/N', 'J', 101, 0),
	('00000000-0000-0000-0000-000000000502', 'PRJSCHALTER', 'Auftragsbezeichnung anzeigen J/N', 'N', 102, 0),
	('00000000-0000-0000-0000-000000000504', 'PRJSCHALTER', 'Inventur: Menge mit 0 vorbelegen J/N', 'N', 103, 0),
	('00000000-0000-0000-0000-000000000506', 'PRJSCHALTER', 'Auftragsrabatt als Betrag 0 / Prozent 1', '0', 104, 0);

-- Leitkennziffern: die Stände eines Belegs, mit steigender Nummer (Programmsteuerkonstanten).
-- Bei Leitkennziffern, Satzarten und Rechnungsarten ist der Wert die Bezeichnung (Listen zeigen den Wert).
INSERT INTO [F1_Konstanten] ([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) VALUES
	('00000000-0000-0000-0001-000000000001', 'LEITKENNZIFFER', 'Angebot erfasst', 'Angebot erfasst', 1, 1),
	('00000000-0000-0000-0001-000000000002', 'LEITKENNZIFFER', 'Angebot gedruckt', 'Angebot gedruckt', 2, 1),
	('00000000-0000-0000-0001-000000000005', 'LEITKENNZIFFER', 'Bestellung erfasst', 'Bestellung erfasst', 5, 1),
	('00000000-0000-0000-0001-000000000006', 'LEITKENNZIFFER', 'Bestellung gedruckt', 'Bestellung gedruckt', 6, 1),
	('00000000-0000-0000-0001-000000000010', 'LEITKENNZIFFER', 'Auftrag erfasst', 'Auftrag erfasst', 10, 1),
	('00000000-0000-0000-0001-000000000012', 'LEITKENNZIFFER', 'Auftragsbestätigung gedruckt', 'Auftragsbestätigung gedruckt', 12, 1),
	('00000000-0000-0000-0001-000000000014', 'LEITKENNZIFFER', 'Lieferschein gedruckt', 'Lieferschein gedruckt', 14, 1),
	('00000000-0000-0000-0001-000000000016', 'LEITKENNZIFFER', 'Auftrag für Fakturierung frei', 'Auftrag für Fakturierung frei', 16, 1),
	('00000000-0000-0000-0001-000000000020', 'LEITKENNZIFFER', 'Rechnung gedruckt', 'Rechnung gedruckt', 20, 1),
	('00000000-0000-0000-0001-000000000030', 'LEITKENNZIFFER', 'Rechnungsjournalsatz erstellt', 'Rechnungsjournalsatz erstellt', 30, 1);

-- Satzarten der Lagerbewegungen (Programmsteuerkonstanten)
INSERT INTO [F1_Konstanten] ([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) VALUES
	('00000000-0000-0000-0002-000000000011', 'SATZART', 'Warenzugang', 'Warenzugang', 11, 1),
	('00000000-0000-0000-0002-000000000021', 'SATZART', 'Inventurdifferenz', 'Inventurdifferenz', 21, 1),
	('00000000-0000-0000-0002-000000000031', 'SATZART', 'Wareneinsatz', 'Wareneinsatz', 31, 1),
	('00000000-0000-0000-0002-000000000041', 'SATZART', 'Warenabgang', 'Warenabgang', 41, 1),
	('00000000-0000-0000-0002-000000000051', 'SATZART', 'Fremdarbeiten', 'Fremdarbeiten', 51, 1);

-- Rechnungsarten: 2 ist die Sammelrechnung (Programmsteuerkonstanten)
INSERT INTO [F1_Konstanten] ([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) VALUES
	('00000000-0000-0000-0003-000000000001', 'RECHNUNGSART', 'Einzelrechnung', 'Einzelrechnung', 1, 0),
	('00000000-0000-0000-0003-000000000002', 'RECHNUNGSART', 'Sammelrechnung', 'Sammelrechnung', 2, 1);

-- Überschrift des Gegenscheins (Konstanten.BELEG_PDF_GEGENSCHEIN)
INSERT INTO [F1_Konstanten] ([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) VALUES
	('00000000-0000-0000-0004-000000000001', 'BELEG_PDF', 'Gegenschein', 'Gegenschein', 1, 1);

-- Ein Lager (die Auftragsmasken nehmen beim Öffnen das erste Lager) und die Hauswährung (Wert: Währungskurs)
INSERT INTO [F1_Konstanten] ([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) VALUES
	('00000000-0000-0000-0005-000000000001', 'LAGERBEW', 'Lager 1', '', 1, 0),
	('00000000-0000-0000-0006-000000000001', 'WAEHRUNG', 'EUR', 'EUR 1', 1, 0);

-- Je eine Auftragsart, Bestellart und Preisliste: die Auftragsmasken wählen beim Öffnen die erste
INSERT INTO [F1_Konstanten] ([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) VALUES
	('00000000-0000-0000-0007-000000000001', 'AUFTRAGSART', 'Rechnung', 'Rechnung', 1, 0),
	('00000000-0000-0000-0007-000000000002', 'BESTELLART', 'Bestellung', 'Bestellung', 1, 0),
	('00000000-0000-0000-0007-000000000003', 'PREISLISTE', 'Standard', 'EUR', 1, 0);

-- Je eine Warengruppe, Branche, Kundengruppe und ein Verkaufsgebiet: die Statistik-, Inventur- und
-- Verwaltungsmasken wählen beim Öffnen die erste
INSERT INTO [F1_Konstanten] ([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) VALUES
	('00000000-0000-0000-0008-000000000001', 'WARENGRP', 'Allgemein', '', 1, 0),
	('00000000-0000-0000-0008-000000000002', 'BRANCHE', 'Allgemein', '', 1, 0),
	('00000000-0000-0000-0008-000000000003', 'KUNDENGRUPPE', 'Allgemein', '', 1, 0),
	('00000000-0000-0000-0008-000000000004', 'VERKAUFSGEBIET', 'Allgemein', '', 1, 0);

-- Textbausteine: Kennung (z.B. 'POS', 'ANGE', 'MAHN'), Nummer, Bezeichnung, Text und die Konstanten,
-- die eine Position aus dem Textbaustein übernimmt (IDs aus F1_Konstanten, Guid.Empty: keine).
CREATE TABLE [F1_Textbausteine] (
	[ID] CHAR(36) NOT NULL PRIMARY KEY,
	[Kennung] NVARCHAR(15) NOT NULL,
	[Nummer] INT NOT NULL DEFAULT 0,
	[Bezeichnung] NVARCHAR(50) NOT NULL DEFAULT '',
	[Text] LONGTEXT NOT NULL DEFAULT '',
	[Mengeneinheit] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Warengruppe] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Umsatzsteuerschlüssel] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	[Erlöskonto] CHAR(36) NOT NULL DEFAULT '00000000-0000-0000-0000-000000000000',
	UNIQUE ([Kennung], [Nummer])
);
