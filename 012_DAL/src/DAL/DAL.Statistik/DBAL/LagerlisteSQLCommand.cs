/*
 * Builds the stock-list query as a ready SqlCommand. The constructor sets the connection, resolves
 * the $…$ table placeholders of the SQL text through Tabellennamen.ReplaceTablenames, and adds one
 * parameter per @ name, each taken from the restrictions object. Every range is inclusive at both
 * ends, so a range whose lower bound exceeds its upper bound yields no rows.
 */
using System;
using System.Text;
using DBAL.SQL.Client;
using System.Data;
using DAL.Common;

namespace DAL.Statistik.DBAL
{
    /// <summary>
    /// Der Lagerbestand der Lagerartikel in den Grenzen von Lager, Lagerplatz, Warengruppe und Artikelnummer
    /// (Datenbankwerte), je Artikel die Summe seiner Lagermengen an den Lagern der Grenzen (ohne Lagermenge sein Lager
    /// mit 0), sortiert nach Warengruppe und Artikelnummer (Liste: DAL.Statistik.Reports.Lagerliste).
    /// Preis ist der Einstandspreis, MEH die Verrechnungs-, VPMEH die Verpackungsmengeneinheit.
    /// </summary>
    public class LagerlisteSQLCommand : SqlCommand
    {
        public LagerlisteSQLCommand(IDbConnection DBConnection, Common.Tabellennamen Tabellennamen, Reports.LagerlisteRestrictions restrictions)
        {
            Connection = DBConnection;
            // The LEFT JOIN keeps articles that have no stock rows. For such an article,
            // ISNULL(lm.LagerID, a.Lager) ties the row to the article's own store, and
            // ISNULL(lm.Bestand, 0) adds 0 to its sum. Example: stock 5 in store 1 and 3 in store
            // 2, with a store range of 1 to 1, gives Menge 5. The inner JOIN on wg drops articles
            // whose Warengruppe has no constant row. Grouping by a.ID keeps different articles
            // apart even when all other listed columns match.
            CommandText = Tabellennamen.ReplaceTablenames(
                "SELECT a.Artikelnummer, a.Bezeichnung AS Artikelbezeichnung, wg.Nummer, wg.Bezeichnung AS WGBezeichnung," +
                " SUM(ISNULL(lm.Bestand, 0)) AS Menge, ISNULL(me.Bezeichnung, '') AS MEH, a.Einstandspreis AS Preis," +
                " a.Verpackungsmenge, ISNULL(vpme.Bezeichnung, '') AS VPMEH" +
                " FROM $ARTIKEL$ a" +
                " JOIN $KONSTANTEN$ wg ON wg.ID = a.Warengruppe" +
                " LEFT JOIN $LAGERMENGEN$ lm ON lm.ArtikelID = a.ID" +
                " JOIN $KONSTANTEN$ l ON l.ID = ISNULL(lm.LagerID, a.Lager)" +
                " LEFT JOIN $KONSTANTEN$ me ON me.ID = a.VerrechnungsmengeEinheit" +
                " LEFT JOIN $KONSTANTEN$ vpme ON vpme.ID = a.VerpackungsmengeEinheit" +
                " WHERE a.Gelöscht = 0 AND a.Lagerartikel = 1" +
                " AND l.Nummer >= @LagerVon AND l.Nummer <= @LagerBis" +
                " AND a.Lagerplatz >= @LagerplatzVon AND a.Lagerplatz <= @LagerplatzBis" +
                " AND wg.Nummer >= @WarengruppeVon AND wg.Nummer <= @WarengruppeBis" +
                " AND a.Artikelnummer >= @ArtikelVon AND a.Artikelnummer <= @ArtikelBis" +
                " GROUP BY a.ID, a.Artikelnummer, a.Bezeichnung, wg.Nummer, wg.Bezeichnung, me.Bezeichnung, a.Einstandspreis," +
                " a.Verpackungsmenge, vpme.Bezeichnung" +
                " ORDER BY wg.Nummer, a.Artikelnummer");

            // The parameter names must match the @ names in the text, and the values are passed
            // unchanged from restrictions.
            Parameters.Add(new SqlParameter("@LagerVon", restrictions.LagerVon));
            Parameters.Add(new SqlParameter("@LagerBis", restrictions.LagerBis));
            Parameters.Add(new SqlParameter("@LagerplatzVon", restrictions.LagerplatzVon));
            Parameters.Add(new SqlParameter("@LagerplatzBis", restrictions.LagerplatzBis));
            Parameters.Add(new SqlParameter("@WarengruppeVon", restrictions.WarengruppeVon));
            Parameters.Add(new SqlParameter("@WarengruppeBis", restrictions.WarengruppeBis));
            Parameters.Add(new SqlParameter("@ArtikelVon", restrictions.ArtikelVon));
            Parameters.Add(new SqlParameter("@ArtikelBis", restrictions.ArtikelBis));
        }
    }
}
