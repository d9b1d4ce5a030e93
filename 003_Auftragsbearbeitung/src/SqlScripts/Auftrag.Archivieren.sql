-- Verschiebt eine Kopfzeile (@AuftragsID) mit ihren Positionen von $AUFTRÄGE$ nach $ARCHIVAUFTRÄGE$
-- (ArchiviereAuftragCommand setzt die Tabellen je Art ein, beim Zurückholen vertauscht).
-- Ergebnis: 1, wenn die Kopfzeile jetzt im Ziel steht, sonst 0.
INSERT INTO $ARCHIVAUFTRÄGE$ SELECT * FROM $AUFTRÄGE$ WHERE ID = @AuftragsID;

INSERT INTO $ARCHIVAUFTRAGSPOSITIONEN$ SELECT * FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @AuftragsID;

DELETE FROM $AUFTRAGSPOSITIONEN$ WHERE Auftrag = @AuftragsID;

DELETE FROM $AUFTRÄGE$ WHERE ID = @AuftragsID;

SELECT CAST(CAST(COUNT(*) AS CHAR(9)) AS INT) FROM $ARCHIVAUFTRÄGE$ WHERE ID = @AuftragsID
