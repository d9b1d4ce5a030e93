-- Löscht die Lagerbewegungen eines Auftrags (@VerwaltungsID) und nimmt ihre Mengen aus $LAGERMENGEN$ zurück.
UPDATE $LAGERMENGEN$ SET Bestand = Bestand - (SELECT SUM(lb.Menge) FROM $LAGERBEWEGUNGEN$ AS lb
	WHERE lb.VerwaltungsID = @VerwaltungsID AND lb.ArtikelID = $LAGERMENGEN$.ArtikelID
	AND lb.Lager = $LAGERMENGEN$.LagerID AND lb.ProduktionsID = $LAGERMENGEN$.ProduktionsID)
WHERE EXISTS (SELECT * FROM $LAGERBEWEGUNGEN$ AS lb
	WHERE lb.VerwaltungsID = @VerwaltungsID AND lb.ArtikelID = $LAGERMENGEN$.ArtikelID
	AND lb.Lager = $LAGERMENGEN$.LagerID AND lb.ProduktionsID = $LAGERMENGEN$.ProduktionsID);

DELETE FROM $LAGERBEWEGUNGEN$ WHERE VerwaltungsID = @VerwaltungsID
