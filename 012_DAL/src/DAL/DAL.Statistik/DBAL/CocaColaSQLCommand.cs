/*
 * Builds the same kind of parameterised query as ArtikelStatistikSQLCommand: shared conditions, a
 * chosen customer join, an archive part, an optional UNION ALL with current orders, then sorting
 * and table placeholder replacement. It selects address, EAN, packaging and unit columns instead
 * of prices and invoice data. The date range is passed unchanged. Every parameter is added
 * whatever conditions the text contains.
 */
using System;
using DBAL.SQL.Client;
using System.Data;
using DAL.Common;

namespace DAL.Statistik.DBAL
{
    /// <summary>
    /// Die berechneten Artikelpositionen der Rechnungen vom DatumVon bis DatumBis für den Export der Artikelstatistik
    /// (Reports.CocaCola): je Position eine Zeile mit dem Kunden (Rechnungsempfänger oder, mit WarenEmpfaenger, der Kunde
    /// des Auftrags) mit Anschrift und Branche, dem Artikel mit EAN (Artikelzusatzdaten), Verpackungsmenge und deren
    /// Einheit, der Verrechnungsmengeneinheit, und der Liefermenge; aus dem Archiv und mit InklAktuelleAuftraege auch aus
    /// den laufenden Aufträgen. Die Einschränkungen sind die der Artikelstatistik (ArtikelStatistikSQLCommand).
    /// Sortiert wird nach dem Sortierkriterium, dem Kunden und dem Artikel.
    /// </summary>
    public class CocaColaSQLCommand : SqlCommand
    {
        /// <summary>
        /// wgrp is joined only for the group filter and is not selected. Kundengruppenummer and
        /// Verkaufsgebietnummer are selected so that ORDER BY can use them. Missing EAN and units
        /// come back as ''. The Packungsart column comes from the accounting-quantity unit
        /// (VerrechnungsmengeEinheit), and Einheit comes from the packaging unit.
        /// </summary>
        private const string Auswahl =
            "SELECT ISNULL(aart.Nummer, 0) AS Auftragsart," +
            " kd.Nummer AS Kundennummer, kd.Zuname, kd.Vorname, kd.PLZ, kd.Ort, kd.Strasse, vert1.Nummer AS Vertreter1," +
            " ISNULL(branche.Nummer, 0) AS Branchennummer, ISNULL(branche.Bezeichnung, '') AS Branchenbezeichnung," +
            " ISNULL(kgrp.Nummer, 0) AS Kundengruppenummer, ISNULL(verkgeb.Nummer, 0) AS Verkaufsgebietnummer," +
            " art.Artikelnummer, art.Bezeichnung AS Artikelbezeichnung, ISNULL(az.EAN_Nummer, '') AS EAN, art.Verpackungsmenge," +
            " ISNULL(vpeinh.Bezeichnung, '') AS Einheit, ISNULL(vreinh.Bezeichnung, '') AS Packungsart, ap.Liefermenge" +
            " FROM $KOPF$ AS ak" +
            " JOIN $POS$ AS ap ON ap.Auftrag = ak.ID" +
            " JOIN $ARTIKEL$ art ON art.ID = ap.ArtikelID" +
            " LEFT JOIN $ARTIKELZUSATZDATEN$ az ON az.ArtikelID = art.ID" +
            " LEFT JOIN $RECHNUNGSANSCHRIFTEN$ ra ON ra.ID = ak.Rechnungsempfänger" +
            " $KUNDE$" +
            " LEFT JOIN $KUNDENZUSATZDATEN$ kz ON kz.KundenID = kd.ID" +
            " JOIN $ADRESSEN$ vert1 ON vert1.ID = ap.Vertreter1" +
            " LEFT JOIN $KONSTANTEN$ aart ON aart.ID = ak.Auftragsart" +
            " LEFT JOIN $KONSTANTEN$ wgrp ON wgrp.ID = ap.Warengruppe" +
            " LEFT JOIN $KONSTANTEN$ branche ON branche.ID = kz.Branche" +
            " LEFT JOIN $KONSTANTEN$ kgrp ON kgrp.ID = ak.Kundengruppe" +
            " LEFT JOIN $KONSTANTEN$ verkgeb ON verkgeb.ID = ak.Verkaufsgebiet" +
            " LEFT JOIN $KONSTANTEN$ vpeinh ON vpeinh.ID = art.VerpackungsmengeEinheit" +
            " LEFT JOIN $KONSTANTEN$ vreinh ON vreinh.ID = art.VerrechnungsmengeEinheit" +
            " WHERE ak.Rechnungsnummer > 0 AND ak.Rechnungsdatum >= @DATUMVON AND ak.Rechnungsdatum <= @DATUMBIS" +
            " AND kd.Nummer >= @KDVON AND kd.Nummer <= @KDBIS" +
            " AND vert1.Nummer >= @VERTVON AND vert1.Nummer <= @VERTBIS" +
            " AND ISNULL(kgrp.Nummer, 0) >= @KGRPVON AND ISNULL(kgrp.Nummer, 0) <= @KGRPBIS" +
            " AND ISNULL(branche.Nummer, 0) >= @BRANCHEVON AND ISNULL(branche.Nummer, 0) <= @BRANCHEBIS" +
            " AND ISNULL(verkgeb.Nummer, 0) >= @VERKGEBVON AND ISNULL(verkgeb.Nummer, 0) <= @VERKGEBBIS" +
            " AND ISNULL(wgrp.Nummer, 0) >= @WGRPVON AND ISNULL(wgrp.Nummer, 0) <= @WGRPBIS";

        /// <summary>
        /// Only Connection, CommandText and Parameters are set; execution happens elsewhere.
        /// </summary>
        public CocaColaSQLCommand(IDbConnection DBConnection, Common.Tabellennamen Tabellennamen, global::Reports.CocaColaStatistikRestrictions restrictions)
        {
            Connection = DBConnection;

            string Bedingungen = "";
            // A non-empty article list is inserted as-is inside IN(...) and replaces the article
            // number range.
            if (restrictions.ArtikelnummerlisteDB != null && restrictions.ArtikelnummerlisteDB != "")
                Bedingungen += " AND art.Artikelnummer IN (" + restrictions.ArtikelnummerlisteDB + ")";
            else
                Bedingungen += " AND art.Artikelnummer >= @ARTVON AND art.Artikelnummer <= @ARTBIS";
            // Unlike the article statistics, the postcode bounds are trimmed for the test, so a
            // bound of only spaces adds no condition. The parameter itself still carries the
            // untrimmed value.
            if (restrictions.PLZVon != null && restrictions.PLZVon.Trim() != "")
                Bedingungen += " AND kd.PLZ >= @PLZVON";
            if (restrictions.PLZBis != null && restrictions.PLZBis.Trim() != "")
                Bedingungen += " AND kd.PLZ <= @PLZBIS";

            // The CASE picks ak.KundenID when Rechnungsempfänger equals the literal, and the
            // invoice address's AnschriftID otherwise. It refers to ra, which is joined before the
            // $KUNDE$ marker in Auswahl.
            string Kunde = restrictions.WarenEmpfaenger ? "JOIN $ADRESSEN$ kd ON ak.KundenID = kd.ID"
                : "JOIN $ADRESSEN$ kd ON (CASE WHEN ak.Rechnungsempfänger = '00000000-0000-0000-0000-000000000000' THEN ak.KundenID ELSE ra.AnschriftID END) = kd.ID";
            // The conditions are appended before the split, so both the archive and the current
            // part receive them.
            string Abfrage = Auswahl.Replace("$KUNDE$", Kunde) + Bedingungen;

            // $KOPF$ and $POS$ become archive placeholders here. The current-order copy is built
            // from the same Abfrage, not from Sql.
            string Sql = Abfrage.Replace("$KOPF$", "$ARCHIVAUFTRÄGE$").Replace("$POS$", "$ARCHIVAUFTRAGSPOSITIONEN$");
            if (restrictions.InklAktuelleAuftraege)
                Sql += " UNION ALL " + Abfrage.Replace("$KOPF$", "$AUFTRÄGE$").Replace("$POS$", "$AUFTRAGSPOSITIONEN$");

            // ORDER BY applies to the whole UNION and can only use selected aliases, since the
            // SELECT has no Rechnungsnummer. An unknown criterion sorts by customer and then
            // article.
            switch (restrictions.Sortierkriterium)
            {
                // Only this case puts the article ahead of the customer, so each article's
                // customers are listed together.
                case "Artikelnummer": Sql += " ORDER BY Artikelnummer, Kundennummer"; break;
                case "Postleitzahl": Sql += " ORDER BY PLZ, Kundennummer, Artikelnummer"; break;
                case "Vertreter": Sql += " ORDER BY Vertreter1, Kundennummer, Artikelnummer"; break;
                case "Branche": Sql += " ORDER BY Branchennummer, Kundennummer, Artikelnummer"; break;
                case "Kundengruppe": Sql += " ORDER BY Kundengruppenummer, Kundennummer, Artikelnummer"; break;
                case "Verkaufsgebiet": Sql += " ORDER BY Verkaufsgebietnummer, Kundennummer, Artikelnummer"; break;
                default: Sql += " ORDER BY Kundennummer, Artikelnummer"; break;
            }
            // Table placeholders are resolved last, once every $KOPF$, $POS$ and $KUNDE$ marker is
            // gone.
            CommandText = Tabellennamen.ReplaceTablenames(Sql);

            // All parameters are added unconditionally, including @ARTVON/@ARTBIS when a list is
            // used and the PLZ parameters when no postcode condition exists.
            Parameters.Add(new SqlParameter("@KDVON", restrictions.KundeVon));
            Parameters.Add(new SqlParameter("@KDBIS", restrictions.KundeBis));
            Parameters.Add(new SqlParameter("@VERTVON", restrictions.VertreterVon));
            Parameters.Add(new SqlParameter("@VERTBIS", restrictions.VertreterBis));
            Parameters.Add(new SqlParameter("@KGRPVON", restrictions.KundengruppeVon));
            Parameters.Add(new SqlParameter("@KGRPBIS", restrictions.KundengruppeBis));
            Parameters.Add(new SqlParameter("@BRANCHEVON", restrictions.BrancheVon));
            Parameters.Add(new SqlParameter("@BRANCHEBIS", restrictions.BrancheBis));
            Parameters.Add(new SqlParameter("@VERKGEBVON", restrictions.VerkaufsgebietVon));
            Parameters.Add(new SqlParameter("@VERKGEBBIS", restrictions.VerkaufsgebietBis));
            Parameters.Add(new SqlParameter("@WGRPVON", restrictions.WarengruppeVon));
            Parameters.Add(new SqlParameter("@WGRPBIS", restrictions.WarengruppeBis));
            Parameters.Add(new SqlParameter("@ARTVON", restrictions.ArtikelVon));
            Parameters.Add(new SqlParameter("@ARTBIS", restrictions.ArtikelBis));
            Parameters.Add(new SqlParameter("@PLZVON", restrictions.PLZVon));
            Parameters.Add(new SqlParameter("@PLZBIS", restrictions.PLZBis));
            // DatumVon is not moved back a year here, so the range is exactly DatumVon to
            // DatumBis.
            Parameters.Add(new SqlParameter("@DATUMVON", restrictions.DatumVon));
            Parameters.Add(new SqlParameter("@DATUMBIS", restrictions.DatumBis));
        }
    }
}
