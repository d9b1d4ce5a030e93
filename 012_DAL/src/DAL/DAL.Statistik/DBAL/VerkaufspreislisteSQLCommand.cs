/*
 * Builds two read queries for the sales price list. VerkaufspreislisteSQLCommand assembles its SQL
 * in steps: first a fixed Warengruppe range, then optional bounds that Grenze appends along with
 * their parameter only when a value is given, then an ORDER BY chosen from Sortierkriterium. It
 * resolves the table placeholders on the finished text.
 * VerkaufspreislistePreislisteLesenSQLCommand fetches, for one article and one price list, the
 * single entry in effect today.
 */
using System;
using System.Text;
using DBAL.SQL.Client;
using System.Data;
using DAL.Common;

namespace DAL.Statistik.DBAL
{
    /// <summary>
    /// Die Artikel der Verkaufspreisliste (DAL.Statistik.Reports.Verkaufspreisliste) mit ihrem Verkaufspreis je
    /// Verrechnungsmenge, der Verpackungsmenge und der Biersteuer, in den Grenzen der Warengruppe und (leer: ohne Grenze)
    /// von Artikelnummer (Datenbankwerte), Artikelcode, Bezeichnung und Matchcode, sortiert nach dem Sortierkriterium
    /// (Warengruppe, Matchcode, Bezeichnung, Artikelcode, sonst Artikelnummer).
    /// </summary>
    public class VerkaufspreislisteSQLCommand : SqlCommand
    {
        public VerkaufspreislisteSQLCommand(IDbConnection DBConnection, Common.Tabellennamen Tabellennamen, Reports.VerkaufspreislisteReportRestrictions restrictions)
        {
            Connection = DBConnection;
            string Sql =
                "SELECT wg.Nummer AS Warengruppenummer, wg.Bezeichnung AS Warengruppebezeichnung, a.Artikelnummer," +
                " a.Bezeichnung AS Artikelbezeichnung, a.MatchCode AS Matchcode, a.Verkaufspreis, a.Verrechnungsmenge AS Menge," +
                " ISNULL(me.Bezeichnung, '') AS VRMengeeinheit, a.Verpackungsmenge AS VPMenge, ISNULL(vpme.Bezeichnung, '') AS VPMengeeinheit," +
                " a.Biersteuer, a.ID AS ArtikelID, a.Artikelcode" +
                " FROM $ARTIKEL$ a" +
                " JOIN $KONSTANTEN$ wg ON wg.ID = a.Warengruppe" +
                " LEFT JOIN $KONSTANTEN$ me ON me.ID = a.VerrechnungsmengeEinheit" +
                " LEFT JOIN $KONSTANTEN$ vpme ON vpme.ID = a.VerpackungsmengeEinheit" +
                " WHERE a.Gelöscht = 0 AND wg.Nummer >= @WarengruppeVon AND wg.Nummer <= @WarengruppeBis";
            Parameters.Add(new SqlParameter("@WarengruppeVon", restrictions.WarengruppeVon));
            Parameters.Add(new SqlParameter("@WarengruppeBis", restrictions.WarengruppeBis));

            // Each bound is independent. ArtikelVon "100" with an empty ArtikelBis appends only "
            // AND a.Artikelnummer >= @ArtikelVon" and adds only that parameter, leaving the upper
            // end open.
            Sql += Grenze("a.Artikelnummer", ">=", "@ArtikelVon", restrictions.ArtikelVon);
            Sql += Grenze("a.Artikelnummer", "<=", "@ArtikelBis", restrictions.ArtikelBis);
            Sql += Grenze("a.Artikelcode", ">=", "@ArtikelcodeVon", restrictions.ArtikelcodeVon);
            Sql += Grenze("a.Artikelcode", "<=", "@ArtikelcodeBis", restrictions.ArtikelcodeBis);
            Sql += Grenze("a.Bezeichnung", ">=", "@ArtikelbezeichnungVon", restrictions.ArtikelbezeichnungVon);
            Sql += Grenze("a.Bezeichnung", "<=", "@ArtikelbezeichnungBis", restrictions.ArtikelbezeichnungBis);
            Sql += Grenze("a.MatchCode", ">=", "@MatchcodeVon", restrictions.MatchcodeVon);
            Sql += Grenze("a.MatchCode", "<=", "@MatchcodeBis", restrictions.MatchcodeBis);

            // Any other value, null included, falls to the default case. In every ordering, ties
            // are broken by a.Artikelnummer.
            switch (restrictions.Sortierkriterium)
            {
                case "Warengruppe": Sql += " ORDER BY wg.Nummer, a.Artikelnummer"; break;
                case "Matchcode": Sql += " ORDER BY a.MatchCode, a.Artikelnummer"; break;
                case "Bezeichnung": Sql += " ORDER BY a.Bezeichnung, a.Artikelnummer"; break;
                case "Artikelcode": Sql += " ORDER BY a.Artikelcode, a.Artikelnummer"; break;
                default: Sql += " ORDER BY a.Artikelnummer"; break;
            }
            // Placeholders are replaced once, after all pieces have been appended.
            CommandText = Tabellennamen.ReplaceTablenames(Sql);
        }

        // Bedingung mit Parameter, leerer Wert: ohne Grenze
        private string Grenze(string Spalte, string Vergleich, string Parameter, string Wert)
        {
            // Null and the empty string both mean no bound. A string of spaces is not empty, so it
            // becomes a real bound.
            if (Wert == null || Wert == "")
                return "";
            // The parameter is added only when its condition is returned, so Parameters never
            // holds a name that the text lacks.
            Parameters.Add(new SqlParameter(Parameter, Wert));
            // The leading space lets the piece be appended directly to the previous text.
            return " AND " + Spalte + " " + Vergleich + " " + Parameter;
        }
    }

    /// <summary>
    /// Der Preislisteneintrag eines Artikels (ID) in einer Preisliste (ID der Konstante), der heute gilt: Verkaufspreis,
    /// Verrechnungsmenge (Menge) und die Bezeichnung ihrer Einheit (VRMengeeinheit).
    /// </summary>
    public class VerkaufspreislistePreislisteLesenSQLCommand : SqlCommand
    {
        public VerkaufspreislistePreislisteLesenSQLCommand(IDbConnection DBConnection, Common.Tabellennamen Tabellennamen, string ArtikelID, string Preisliste)
        {
            Connection = DBConnection;
            // Only entries whose GültikkeitAb is not after @Datum qualify. Sorting them newest
            // first and taking TOP 1 picks the latest one. Example: with entries valid from day 10
            // and day 40 and today being day 25, the day-10 entry is returned. If every entry
            // starts later than today, the result is empty.
            CommandText = Tabellennamen.ReplaceTablenames(
                "SELECT TOP 1 pl.Verkaufspreis, pl.Verrechnungsmenge AS Menge, ISNULL(me.Bezeichnung, '') AS VRMengeeinheit" +
                " FROM $PREISLISTEN$ pl" +
                " LEFT JOIN $KONSTANTEN$ me ON me.ID = pl.VerrechnungsmengeEinheit" +
                " WHERE pl.ArtikelID = @ArtikelID AND pl.Preisliste = @Preisliste AND pl.GültikkeitAb <= @Datum" +
                " ORDER BY pl.GültikkeitAb DESC");
            Parameters.Add(new SqlParameter("@ArtikelID", ArtikelID));
            Parameters.Add(new SqlParameter("@Preisliste", Preisliste));
            // DateTime.Today is the current local date at midnight, so an entry that starts today
            // at midnight already counts.
            Parameters.Add(new SqlParameter("@Datum", DateTime.Today));
        }
    }
}
