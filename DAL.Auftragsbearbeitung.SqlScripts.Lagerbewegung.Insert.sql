-- Speichert eine Lagerbewegung, schreibt den Bestand des Artikels am Lager (mit Produktions-ID) in $LAGERMENGEN$
-- fort und setzt den Einstandspreis des Artikels auf @NeuerEinstandspreis.
INSERT INTO $LAGERBEWEGUNGEN$ (ID, Satzart, Datum, Lager, ZusatzID, Lagerplatz, LieferantID, Auftragsnummer, Warengruppe,
	ArtikelID, ArtikelBezeichnung, Teilenummer, Menge, EK_Preis, Währungskurs, VerrechnungsmengeEinheit, Verrechnungsmenge,
	EK_Faktor, Nachschlag, Zuschlag, VK_Preis, Konditionenrabatt, Sonderrabatt, Wareneinkaufskonto, Kundenauftrag,
	Belegnummer, ProduktionsID, Auftragsart, VerwaltungsID, ES_Preis, DKZ)
VALUES (@ID, @Satzart, @Datum, @Lager, @ZusatzID, @Lagerplatz, @LieferantID, @Auftragsnummer, @Warengruppe,
	@ArtikelID, @ArtikelBezeichnung, @Teilenummer, @Menge, @EK_Preis, @Währungskurs, @VerrechnungsmengeEinheit, @Verrechnungsmenge,
	@EK_Faktor, @Nachschlag, @Zuschlag, @VK_Preis, @Konditionenrabatt, @Sonderrabatt, @Wareneinkaufskonto, @Kundenauftrag,
	@Belegnummer, @ProduktionsID, @Auftragsart, @VerwaltungsID, @ES_Preis, @DKZ);

INSERT INTO $LAGERMENGEN$ (ID, ArtikelID, LagerID, ProduktionsID, Bestand)
SELECT NEWID(), a.ID, @Lager, @ProduktionsID, 0
FROM $ARTIKEL$ AS a
WHERE a.ID = @ArtikelID
	AND NOT EXISTS (SELECT * FROM $LAGERMENGEN$ AS lm WHERE lm.ArtikelID = @ArtikelID AND lm.LagerID = @Lager AND lm.ProduktionsID = @ProduktionsID);

UPDATE $LAGERMENGEN$ SET Bestand = Bestand + @Menge
WHERE ArtikelID = @ArtikelID AND LagerID = @Lager AND ProduktionsID = @ProduktionsID;

UPDATE $ARTIKEL$ SET Einstandspreis = @NeuerEinstandspreis
WHERE ID = @ArtikelID
