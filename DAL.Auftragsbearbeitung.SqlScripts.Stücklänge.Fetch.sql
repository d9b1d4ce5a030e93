-- Eine Stückliste (@ID) und ihr Artikel (Tabellen Stücklängen und Artikel)
SELECT s.*
FROM $STÜCKLÄNGEN$ AS s
WHERE s.ID = @ID;

SELECT a.ID, a.Artikelnummer, a.MatchCode, a.Bezeichnung, LTRIM(RTRIM(a.Artikelcode)) AS Artikelcode, a.Aktiv,
	ISNULL(wg.Bezeichnung, '') AS Warengruppe
FROM $STÜCKLÄNGEN$ AS s
JOIN $ARTIKEL$ AS a ON a.ID = s.ArtikelID
LEFT JOIN $KONSTANTEN$ AS wg ON wg.ID = a.Warengruppe
WHERE s.ID = @ID
