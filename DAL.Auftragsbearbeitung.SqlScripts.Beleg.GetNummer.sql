-- Die nächste Nummer einer Belegart: größer als die zuletzt vergebene (@LastIndex) und als jede Nummer
-- ($COL$) in den Kopfzeilen und im Archiv ($KOPFZEILE$, $ARCHIVKOPFZEILE$).
SELECT CAST(CAST(MAX(n.Nummer) + 1 AS CHAR(9)) AS INT) AS Nummer
FROM (
	SELECT @LastIndex AS Nummer
	UNION ALL
	SELECT ISNULL(MAX(k.$COL$), 0) FROM $KOPFZEILE$ AS k
	UNION ALL
	SELECT ISNULL(MAX(ak.$COL$), 0) FROM $ARCHIVKOPFZEILE$ AS ak
) AS n
