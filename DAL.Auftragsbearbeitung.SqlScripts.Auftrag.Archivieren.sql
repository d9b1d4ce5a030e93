-- Kopiert eine Kopfzeile (@AuftragsID) mit ihren Positionen unverändert von $AUFTRÄGE$ nach $ARCHIVAUFTRÄGE$
-- (ArchiviereAuftragCommand setzt die Tabellen je Art ein, beim Zurückholen vertauscht); eine frühere Kopie
-- im Ziel ersetzt sie. Verschieben ist Archivieren und Löschen (KopfzeileArchivierenControl), der Tagesabschluss
-- bearbeitet den Auftrag nach dem Archivieren weiter.
-- Ergebnis: 1, wenn die Kopfzeile jetzt im Ziel steht, sonst 0.
DELETE FROM $ARCHIVAUFTRAGSPOSITIONEN$ WHERE Auftrag = @AuftragsID;

DELETE FROM $ARCHIVAUFTRÄGE$ WHERE ID = @AuftragsID;

INSERT INTO $ARCHIVAUFTRÄGE$ SELECT * FROM $AUFTRÄGE$ WHERE ID = @AuftragsID;

INSERT INTO $ARCHIVAUFTRAGSPOSITIONEN$ SELECT * FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @AuftragsID;

SELECT CAST(CAST(COUNT(*) AS CHAR(9)) AS INT) FROM $ARCHIVAUFTRÄGE$ WHERE ID = @AuftragsID
