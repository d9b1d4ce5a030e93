-- Export der Vertreterprovisionen (ImportExportItemTyp.Vertreterprovision) der Vertreter mit der Nummer von @Von
-- bis @Bis (ExportCommand): erste Spalte der Typ, dann die Spalten, die Export.Export_Vertreterprovision schreibt,
-- in der Folge, in der Import.Import_Vertreterprovision sie liest (ohne Artikel: leere Artikelnummer);
-- @RowCount (Ausgabe) ist die Zahl der Zeilen.
SELECT 'Vertreterprovision', v.[Nummer], k.[Nummer], vp.[Preisliste], vp.[Warengruppe], ISNULL(ar.[Artikelnummer], ''),
	vp.[GültigVon], vp.[GültigBis], vp.[Bis_Menge_1], vp.[Bis_Menge_2], vp.[Bis_Menge_3], vp.[Bis_Menge_4], vp.[Bis_Menge_5],
	vp.[Provision_1], vp.[Provision_2], vp.[Provision_3], vp.[Provision_4], vp.[Provision_5]
FROM $VERTRETERPROVISIONEN$ vp
	JOIN $ADRESSEN$ v ON v.[ID] = vp.[VertreterID]
	LEFT JOIN $ADRESSEN$ k ON k.[ID] = vp.[KundenID]
	LEFT JOIN $ARTIKEL$ ar ON ar.[ID] = vp.[ArtikelID]
WHERE v.[Nummer] BETWEEN @Von AND @Bis
ORDER BY v.[Nummer], vp.[GültigVon];

SET @RowCount = (SELECT COUNT(*) FROM $VERTRETERPROVISIONEN$ vp JOIN $ADRESSEN$ v ON v.[ID] = vp.[VertreterID]
	WHERE v.[Nummer] BETWEEN @Von AND @Bis);
