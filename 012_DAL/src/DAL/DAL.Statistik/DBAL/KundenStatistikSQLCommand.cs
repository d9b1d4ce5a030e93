/*
 * Builds the customer statistics reader command by editing an embedded SQL script as text before
 * binding parameters. Depending on the restrictions, it cuts the script at its first UNION ALL,
 * swaps one join for a join on ak.KundenID, and appends an ORDER BY clause. Only then are table
 * names applied and the twelve parameters bound. The date range sent to the query starts at 1
 * January of the year before DatumVon.
 */
using System;
using System.Text;
using DBAL.SQL.Client;
using System.Data;
using System.IO;
using System.Reflection;
using DAL.Common;

namespace DAL.Statistik.DBAL
{
    public class KundenStatistikSQLCommand : SqlCommand
    {
        public KundenStatistikSQLCommand(IDbConnection DBConnection, Common.Tabellennamen Tabellennamen, Reports.KundenReportRestrictions restrictions)
        {
            // @DATUMVON gets this value instead of DatumVon: a DatumVon in any month of year Y
            // gives 1 January of year Y-1, so the previous year is fetched too. DatumBis is passed
            // unchanged.
            DateTime VorVorjahr = new DateTime(restrictions.DatumVon.AddYears(-1).Year, 1, 1);
            DateTime DatumBis = restrictions.DatumBis;

            Connection = DBConnection;

            CommandText = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Reports.SqlScripts.KundenStatistik.Reader.sql"), Encoding.Default).ReadToEnd();

            if (!restrictions.InklAktuelleAuftraege)
            {
                // Only the text before the first UNION ALL is kept. The script must contain UNION
                // ALL, because otherwise IndexOf returns -1 and Substring throws. The ORDER BY
                // appended later then applies to the remaining query alone.
                CommandText = CommandText.Substring(0, CommandText.IndexOf("UNION ALL"));
            }

            if (restrictions.WarenEmpfaenger)
            {
                // String.Replace needs the whole join text, $ADRESSEN$ token included, to match
                // the script character for character. On any difference it returns the text
                // unchanged, and the join on ak.KundenID is silently not applied.
                CommandText = CommandText.Replace("JOIN $ADRESSEN$ kd ON (case when ak.Rechnungsempfänger = '00000000-0000-0000-0000-000000000000' then ak.KundenID else ra.AnschriftID end) = kd.ID",
                    "JOIN $ADRESSEN$ kd ON ak.KundenID = kd.ID");
            }

            // ArtikelnummerVerdichten takes precedence over RechnungVerdichten. Within each
            // branch, Sortierkriterium picks the first sort key by exact, case-sensitive
            // comparison, and an unknown or null value falls back to the Kunde order. Example:
            // RechnungVerdichten with "Branche" sorts by branche.Nummer, then kd.Nummer,
            // Rechnungsnummer and Rechnungsdatum.
            if (restrictions.ArtikelnummerVerdichten)
            {
                if (restrictions.Sortierkriterium == "Kunde")
                    CommandText += " ORDER BY kd.Nummer, art.Artikelnummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
                else if (restrictions.Sortierkriterium == "Vertreter")
                    CommandText += " ORDER BY vert1.Nummer, kd.Nummer, art.Artikelnummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
                else if (restrictions.Sortierkriterium == "Branche")
                    CommandText += " ORDER BY branche.Nummer, kd.Nummer, art.Artikelnummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
                else if (restrictions.Sortierkriterium == "Kundengruppe")
                    CommandText += " ORDER BY kgrp.Nummer, kd.Nummer, art.Artikelnummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
                else if (restrictions.Sortierkriterium == "Verkaufsgebiet")
                    CommandText += " ORDER BY verkgeb.Nummer, kd.Nummer, art.Artikelnummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
                else
                    CommandText += " ORDER BY kd.Nummer, art.Artikelnummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
            }
            else if (restrictions.RechnungVerdichten)
            {
                if (restrictions.Sortierkriterium == "Kunde")
                    CommandText += " ORDER BY kd.Nummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
                else if (restrictions.Sortierkriterium == "Vertreter")
                    CommandText += " ORDER BY vert1.Nummer, kd.Nummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
                else if (restrictions.Sortierkriterium == "Branche")
                    CommandText += " ORDER BY branche.Nummer, kd.Nummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
                else if (restrictions.Sortierkriterium == "Kundengruppe")
                    CommandText += " ORDER BY kgrp.Nummer, kd.Nummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
                else if (restrictions.Sortierkriterium == "Verkaufsgebiet")
                    CommandText += " ORDER BY verkgeb.Nummer, kd.Nummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
                else
                    CommandText += " ORDER BY kd.Nummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
            }
            else
            {
                // Without either compaction flag, rows are also ordered by wgrp.Nummer after the
                // customer.
                if (restrictions.Sortierkriterium == "Kunde")
                    CommandText += " ORDER BY kd.Nummer, wgrp.Nummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
                else if (restrictions.Sortierkriterium == "Vertreter")
                    CommandText += " ORDER BY vert1.Nummer, kd.Nummer, wgrp.Nummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
                else if (restrictions.Sortierkriterium == "Branche")
                    CommandText += " ORDER BY branche.Nummer, kd.Nummer, wgrp.Nummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
                else if (restrictions.Sortierkriterium == "Kundengruppe")
                    CommandText += " ORDER BY kgrp.Nummer, kd.Nummer, wgrp.Nummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
                else if (restrictions.Sortierkriterium == "Verkaufsgebiet")
                    CommandText += " ORDER BY verkgeb.Nummer, kd.Nummer, wgrp.Nummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
                else
                    CommandText += " ORDER BY kd.Nummer, wgrp.Nummer, ak.Rechnungsnummer, ak.Rechnungsdatum";
            }

            

            // This runs after all text edits, so the appended ORDER BY clause and the swapped join
            // are also passed through ReplaceTablenames.
            CommandText = Tabellennamen.ReplaceTablenames(CommandText);

            // The collection is cleared so that exactly the twelve parameters below are bound.
            Parameters.Clear();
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
            Parameters.Add(new SqlParameter("@DATUMVON", VorVorjahr));
            Parameters.Add(new SqlParameter("@DATUMBIS", DatumBis));
        }
    }
}
