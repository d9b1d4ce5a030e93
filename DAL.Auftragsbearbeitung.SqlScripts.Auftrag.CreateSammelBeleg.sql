-- Legt eine Sammelrechnung an ($BELEG_KOPFZEILEN$ mit den Zeilen in $BELEG_POSITIONEN$) und gibt ihre ID zurück.
-- Eine Rechnung derselben Belegnummer wird ersetzt; @Lieferscheine nennt die Lieferdaten der Aufträge.
-- Die Zeilen sind die Positionen aus @Positionen (<Root><Pos m=.. an=.. ID=.. .../></Root>, je Position ein Element mit
-- den gedruckten Werten, Zahlen mit Punkt): das Element einer Position wird an ihrer ID gefunden und seine Attribute
-- mit ExtractValue gelesen (XML-Zeichen wie &amp; zurückgewandelt).
-- Jede Zeile hat Lieferscheinnummer und -datum (lsn, lsnd) und die Verwaltungsnummer ihres Auftrags.
DELETE FROM $BELEG_POSITIONEN$ WHERE BelegID IN (SELECT ID FROM $BELEG_KOPFZEILEN$ WHERE Belegnummer = @Belegnummer);

DELETE FROM $BELEG_KOPFZEILEN$ WHERE Belegnummer = @Belegnummer;

INSERT INTO $BELEG_KOPFZEILEN$ (ID, Auftragsnummer, Belegnummer, Belegdatum, Adresse, Anschrift, Zusatztext, Zusatzinformation, Überschrift,
	LeerzeilenZwischenPositionen, FensterkuvertPosX, FensterkuvertPosY, AbstandVorÜberschrift, MitPreis, MitSumme, Werbetext,
	Auftragsrabatt, USTBetrag, Währung, USTBefreiungstext, USTPositionen, BruttoAuftragswerte, Adressbezeichnung,
	Betragbezeichnung, Rabattbezeichnung, UID_NR, Einleitungstext, BN_Preis, Auftragsart, Rechnungsart, Sprache, Lieferscheine)
VALUES (NEWID(), @Auftragsnummer, @Belegnummer, @Belegdatum, @Adresse, @Anschrift, @Zusatztext, @Zusatzinformation, @Überschrift,
	@LeerzeilenZwischenPositionen, @FensterkuvertPosX, @FensterkuvertPosY, @AbstandVorÜberschrift, @MitPreis, @MitSumme, @Werbetext,
	@Auftragsrabatt, @USTBetrag, @Währung, @USTBefreiungstext, @USTPositionen, @BruttoAuftragswerte, @Adressbezeichnung,
	@Betragbezeichnung, @Rabattbezeichnung, @UID_NR, @Einleitungstext, @BN_Preis, @Auftragsart, @Rechnungsart, @Sprache, @Lieferscheine);

INSERT INTO $BELEG_POSITIONEN$ (ID, BelegID, Auftragsnummer, Positionsnummer, Artikelnummer, Text, Menge, Nachkommastellen, Mengeneinheit, Preis,
	Positionspreis, Verrechnungsmenge, Zusatztext, Sonderrabatt, SonderrabattWert, Konditionenrabatt, KonditionenrabattWert,
	Stücklängen, Biersteuer, Warengruppe, Lieferscheinnummer, Lieferscheindatum)
SELECT NEWID(), bk.ID, x.Verwaltungsnummer, x.Positionsnummer,
	REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(ExtractValue(x.Pos, '/Pos/@an'), '&lt;', '<'), '&gt;', '>'), '&quot;', '"'),
		'&#xA;', CHAR(10)), '&#xD;', CHAR(13)), '&#x9;', CHAR(9)), '&amp;', '&'),
	x.Text, ExtractValue(x.Pos, '/Pos/@m'), ExtractValue(x.Pos, '/Pos/@nks'),
	REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(ExtractValue(x.Pos, '/Pos/@me'), '&lt;', '<'), '&gt;', '>'), '&quot;', '"'),
		'&#xA;', CHAR(10)), '&#xD;', CHAR(13)), '&#x9;', CHAR(9)), '&amp;', '&'),
	ExtractValue(x.Pos, '/Pos/@p'), ExtractValue(x.Pos, '/Pos/@pp'), ExtractValue(x.Pos, '/Pos/@vm'), x.Bemerkung,
	ExtractValue(x.Pos, '/Pos/@sr'), ExtractValue(x.Pos, '/Pos/@srw'), ExtractValue(x.Pos, '/Pos/@kr'), ExtractValue(x.Pos, '/Pos/@krw'),
	REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(ExtractValue(x.Pos, '/Pos/@sl'), '&lt;', '<'), '&gt;', '>'), '&quot;', '"'),
		'&#xA;', CHAR(10)), '&#xD;', CHAR(13)), '&#x9;', CHAR(9)), '&amp;', '&'),
	ExtractValue(x.Pos, '/Pos/@bs'),
	REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(ExtractValue(x.Pos, '/Pos/@wg'), '&lt;', '<'), '&gt;', '>'), '&quot;', '"'),
		'&#xA;', CHAR(10)), '&#xD;', CHAR(13)), '&#x9;', CHAR(9)), '&amp;', '&'),
	ExtractValue(x.Pos, '/Pos/@lsn'), ExtractValue(x.Pos, '/Pos/@lsnd')
FROM (SELECT p.Positionsnummer, p.Text, p.Bemerkung, a.Verwaltungsnummer,
	CONCAT('<Pos ', SUBSTRING_INDEX(SUBSTRING_INDEX(@Positionen, CONCAT('ID="', p.ID, '"'), 1), '<Pos ', -1),
		'ID="', p.ID, '"', SUBSTRING_INDEX(SUBSTRING_INDEX(@Positionen, CONCAT('ID="', p.ID, '"'), -1), '/>', 1), '/>') AS Pos
	FROM $POSITIONEN$ AS p
	JOIN $AUFTRÄGE$ AS a ON a.ID = p.Auftrag
	WHERE @Positionen LIKE CONCAT('%ID="', p.ID, '"%')) AS x
JOIN $BELEG_KOPFZEILEN$ AS bk ON bk.Belegnummer = @Belegnummer;

SELECT ID FROM $BELEG_KOPFZEILEN$ WHERE Belegnummer = @Belegnummer
