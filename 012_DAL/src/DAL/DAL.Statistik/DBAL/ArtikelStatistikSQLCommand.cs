/*
 * Builds one parameterised SELECT over invoiced order positions from a restrictions object. The
 * optional article and postcode conditions are appended to a shared text. The customer join is
 * chosen by WarenEmpfaenger, and the finished query is instantiated once for the archive
 * placeholders. With InklAktuelleAuftraege, a second copy for the current-order placeholders is
 * added by UNION ALL. An ORDER BY follows, and the table placeholders are resolved last. Every
 * parameter is added whether or not its placeholder ended up in the text.
 */
using System;
using System.Text;
using DBAL.SQL.Client;
using System.Data;
using DAL.Common;

namespace DAL.Statistik.DBAL
{
    /// <summary>
    /// Die berechneten Artikelpositionen der Rechnungen für die Artikelstatistik (DAL.Statistik.Reports.ArtikelStatistik),
    /// vom Monatsersten des Vorjahresmonats von DatumVon bis DatumBis: je Position eine Zeile mit dem Kunden (Rechnungsempfänger
    /// oder, mit WarenEmpfaenger, der Kunde des Auftrags), dem Vertreter der Position, Warengruppe, Branche, Kundengruppe und
    /// Verkaufsgebiet (ohne: 0 und leer), aus dem Archiv und mit InklAktuelleAuftraege auch aus den laufenden Aufträgen.
    /// Artikelnummern (Grenzen und Liste) sind Datenbankwerte, leere PLZ-Grenzen gelten nicht. Sortiert wird nach dem
    /// Sortierkriterium (Artikelnummer, Postleitzahl, Vertreter, Branche, Kundengruppe, Verkaufsgebiet, sonst Kunde) und dem
    /// Artikel oder, mit WarengruppeVerdichten, der Warengruppe.
    /// </summary>
    public class ArtikelStatistikSQLCommand : SqlCommand
    {
        /// <summary>
        /// The $KOPF$, $POS$ and $KUNDE$ markers are swapped in the constructor, and the other $…$
        /// markers are left for Tabellennamen. The ISNULL wrappers turn a missing group, branch,
        /// customer group or sales area into 0 and '', so the range filters compare 0. With KGRPVON
        /// 0, rows without a customer group stay; with KGRPVON 1, they drop out. The inner joins on
        /// kd and vert1 drop positions with no matching customer or representative.
        /// </summary>
        private const string Auswahl =
            "SELECT ak.Rechnungsnummer, ak.Rechnungsdatum, YEAR(ak.Rechnungsdatum) AS Jahr, MONTH(ak.Rechnungsdatum) AS Monat," +
            " ak.Auftragsrabatt, ak.Auftragswert, ISNULL(aart.Nummer, 0) AS Auftragsart," +
            " kd.Nummer AS Kundennummer, kd.Zuname, kd.Vorname, kd.PLZ," +
            " vert1.Nummer AS Vertreter1, vert1.Zuname AS Vertreter1Zuname, vert1.Vorname AS Vertreter1Vorname," +
            " ISNULL(wgrp.Nummer, 0) AS Warengruppenummer, ISNULL(wgrp.Bezeichnung, '') AS Warengruppebezeichnung," +
            " ISNULL(branche.Nummer, 0) AS Branchennummer, ISNULL(branche.Bezeichnung, '') AS Branchenbezeichnung," +
            " ISNULL(kgrp.Nummer, 0) AS Kundengruppenummer, ISNULL(kgrp.Bezeichnung, '') AS Kundengruppebezeichnung," +
            " ISNULL(verkgeb.Nummer, 0) AS Verkaufsgebietnummer, ISNULL(verkgeb.Bezeichnung, '') AS Verkaufsgebietbezeichnung," +
            " art.Artikelnummer, art.Bezeichnung AS Artikelbezeichnung," +
            " ap.Liefermenge, ap.Verrechnungsmenge, ap.Preis, ap.Konditionenrabatt, ap.Sonderrabatt, ap.Biersteuer, ap.Einstandspreis" +
            " FROM $KOPF$ AS ak" +
            " JOIN $POS$ AS ap ON ap.Auftrag = ak.ID" +
            " JOIN $ARTIKEL$ art ON art.ID = ap.ArtikelID" +
            " LEFT JOIN $RECHNUNGSANSCHRIFTEN$ ra ON ra.ID = ak.Rechnungsempfänger" +
            " $KUNDE$" +
            " LEFT JOIN $KUNDENZUSATZDATEN$ kz ON kz.KundenID = kd.ID" +
            " JOIN $ADRESSEN$ vert1 ON vert1.ID = ap.Vertreter1" +
            " LEFT JOIN $KONSTANTEN$ aart ON aart.ID = ak.Auftragsart" +
            " LEFT JOIN $KONSTANTEN$ wgrp ON wgrp.ID = ap.Warengruppe" +
            " LEFT JOIN $KONSTANTEN$ branche ON branche.ID = kz.Branche" +
            " LEFT JOIN $KONSTANTEN$ kgrp ON kgrp.ID = ak.Kundengruppe" +
            " LEFT JOIN $KONSTANTEN$ verkgeb ON verkgeb.ID = ak.Verkaufsgebiet" +
            " WHERE ak.Rechnungsnummer > 0 AND ak.Rechnungsdatum >= @DATUMVON AND ak.Rechnungsdatum <= @DATUMBIS" +
            " AND kd.Nummer >= @KDVON AND kd.Nummer <= @KDBIS" +
            " AND vert1.Nummer >= @VERTVON AND vert1.Nummer <= @VERTBIS" +
            " AND ISNULL(kgrp.Nummer, 0) >= @KGRPVON AND ISNULL(kgrp.Nummer, 0) <= @KGRPBIS" +
            " AND ISNULL(branche.Nummer, 0) >= @BRANCHEVON AND ISNULL(branche.Nummer, 0) <= @BRANCHEBIS" +
            " AND ISNULL(verkgeb.Nummer, 0) >= @VERKGEBVON AND ISNULL(verkgeb.Nummer, 0) <= @VERKGEBBIS" +
            " AND ISNULL(wgrp.Nummer, 0) >= @WGRPVON AND ISNULL(wgrp.Nummer, 0) <= @WGRPBIS";

        /// <summary>
        /// Only Connection, CommandText and Parameters are set here; the command is executed
        /// elsewhere.
        /// </summary>
        public ArtikelStatistikSQLCommand(IDbConnection DBConnection, Common.Tabellennamen Tabellennamen, Reports.ArtikelReportRestrictions restrictions)
        {
            Connection = DBConnection;

            // The conditions reference the aliases art and kd and contain no placeholders. They
            // are appended after $KUNDE$ has been replaced, and they end up in both halves of the
            // UNION.
            string Bedingungen = "";
            // A non-empty article list replaces the @ARTVON/@ARTBIS range. The list text is
            // inserted as-is inside IN(...).
            if (restrictions.ArtikelnummerlisteDB != null && restrictions.ArtikelnummerlisteDB != "")
                Bedingungen += " AND art.Artikelnummer IN (" + restrictions.ArtikelnummerlisteDB + ")";
            else
                Bedingungen += " AND art.Artikelnummer >= @ARTVON AND art.Artikelnummer <= @ARTBIS";
            // A null or empty postcode bound adds no condition, so that side stays open. Each
            // bound is checked on its own.
            if (restrictions.PLZVon != null && restrictions.PLZVon != "")
                Bedingungen += " AND kd.PLZ >= @PLZVON";
            if (restrictions.PLZBis != null && restrictions.PLZBis != "")
                Bedingungen += " AND kd.PLZ <= @PLZBIS";

            // With WarenEmpfaenger, kd is the order's customer. Otherwise the CASE uses
            // ak.KundenID when Rechnungsempfänger equals the literal in the query, and the invoice
            // address's AnschriftID in every other case. This ON clause refers to ra, so the ra
            // join has to stay before $KUNDE$ in Auswahl.
            string Kunde = restrictions.WarenEmpfaenger ? "JOIN $ADRESSEN$ kd ON ak.KundenID = kd.ID"
                : "JOIN $ADRESSEN$ kd ON (CASE WHEN ak.Rechnungsempfänger = '00000000-0000-0000-0000-000000000000' THEN ak.KundenID ELSE ra.AnschriftID END) = kd.ID";
            // $KUNDE$ is replaced before the split into archive and current parts, so both parts
            // share the same customer join and conditions.
            string Abfrage = Auswahl.Replace("$KUNDE$", Kunde) + Bedingungen;

            string Sql = Abfrage.Replace("$KOPF$", "$ARCHIVAUFTRÄGE$").Replace("$POS$", "$ARCHIVAUFTRAGSPOSITIONEN$");
            // UNION ALL keeps duplicates, so an order present in both table sets would be counted
            // twice.
            if (restrictions.InklAktuelleAuftraege)
                Sql += " UNION ALL " + Abfrage.Replace("$KOPF$", "$AUFTRÄGE$").Replace("$POS$", "$AUFTRAGSPOSITIONEN$");

            // With WarengruppeVerdichten, rows sort by group number instead of article number, so
            // the positions of one group lie together.
            string Gruppe = restrictions.WarengruppeVerdichten ? "Warengruppenummer" : "Artikelnummer";
            // The ORDER BY follows the whole UNION and uses the SELECT aliases. For example,
            // "Vertreter" with WarengruppeVerdichten gives ORDER BY Vertreter1, Kundennummer,
            // Warengruppenummer, Rechnungsnummer. Any unknown criterion falls to the customer
            // order.
            switch (restrictions.Sortierkriterium)
            {
                case "Artikelnummer": Sql += " ORDER BY " + Gruppe + ", Rechnungsnummer"; break;
                case "Postleitzahl": Sql += " ORDER BY PLZ, " + Gruppe + ", Rechnungsnummer"; break;
                case "Vertreter": Sql += " ORDER BY Vertreter1, Kundennummer, " + Gruppe + ", Rechnungsnummer"; break;
                case "Branche": Sql += " ORDER BY Branchennummer, Kundennummer, " + Gruppe + ", Rechnungsnummer"; break;
                case "Kundengruppe": Sql += " ORDER BY Kundengruppenummer, Kundennummer, " + Gruppe + ", Rechnungsnummer"; break;
                case "Verkaufsgebiet": Sql += " ORDER BY Verkaufsgebietnummer, Kundennummer, " + Gruppe + ", Rechnungsnummer"; break;
                default: Sql += " ORDER BY Kundennummer, " + Gruppe + ", Rechnungsnummer"; break;
            }
            // ReplaceTablenames runs last, after $KOPF$ and $POS$ have been turned into the
            // archive and current placeholders.
            CommandText = Tabellennamen.ReplaceTablenames(Sql);

            // The parameters are added in a fixed list regardless of which conditions were
            // appended, so @ARTVON, @ARTBIS and the PLZ parameters exist even when the text does
            // not use them.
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
            // The lower date bound moves to the first of DatumVon's month, one year earlier. For
            // example, DatumVon in mid-May of year Y gives May 1 of year Y−1, so the result also
            // covers the same months of the previous year.
            Parameters.Add(new SqlParameter("@DATUMVON", new DateTime(restrictions.DatumVon.Year, restrictions.DatumVon.Month, 1).AddYears(-1)));
            // DatumBis is passed unchanged and compared with <=, so its time part limits the last
            // day.
            Parameters.Add(new SqlParameter("@DATUMBIS", restrictions.DatumBis));
        }
    }
}
