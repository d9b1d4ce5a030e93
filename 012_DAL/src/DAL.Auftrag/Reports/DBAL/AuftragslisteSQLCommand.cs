/*
 * Builds the order list reader command from an embedded SQL script. After ReplaceTablenames it
 * binds ranges for Verwaltungsnummer, Kontaktnummer and PLZ plus two date ranges, then fills the
 * $SORTIERDATUM$ and $SORTIERSPALTE2$ placeholders. bSortiertNachLieferdatum selects both the
 * filtered date and the sort date; bSortiertNachPLZ picks the second sort column.
 */
using System;
using System.Text;
using DBAL.SQL.Client;
using System.Data;
using System.IO;
using System.Reflection;
using DAL.Common;

namespace DAL.Auftrag.Reports.DBAL
{
    public class AuftragslisteSQLCommand : SqlCommand
    {
        public AuftragslisteSQLCommand(IDbConnection DBConnection, Common.Tabellennamen Tabellennamen, int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon,
            int KontaktnummerBis, int PLZVon, int PLZBis, DateTime DatumVon, DateTime DatumBis, bool bSortiertNachLieferdatum, bool bSortiertNachPLZ)
        {
            Connection = DBConnection;
            CommandText = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Reports.SqlScripts.Auftragsliste.Reader.sql"), Encoding.Default).ReadToEnd();
            CommandText = Tabellennamen.ReplaceTablenames(CommandText);

            Parameters.Add(new SqlParameter("@VerwaltungsnummerVon", VerwaltungsnummerVon));
            Parameters.Add(new SqlParameter("@VerwaltungsnummerBis", VerwaltungsnummerBis));
            Parameters.Add(new SqlParameter("@KontaktnummerVon", KontaktnummerVon));
            Parameters.Add(new SqlParameter("@KontaktnummerBis", KontaktnummerBis));
            // ToString gives no leading zeros, so a PLZVon of 1067 is bound as the string "1067".
            Parameters.Add(new SqlParameter("@PLZVon", PLZVon.ToString()));
            Parameters.Add(new SqlParameter("@PLZBis", PLZBis.ToString()));
            // When sorting by Lieferdatum, the caller's range goes to the Lieferdatum parameters;
            // otherwise it goes to Auftragsdatum. The unused range is set to the fixed 1900 to
            // 2999 bounds.
            DateTime a = bSortiertNachLieferdatum ? new DateTime(1900, 1, 1) : DatumVon;
            DateTime b = bSortiertNachLieferdatum ? new DateTime(2999, 1, 1) : DatumBis;
            DateTime c = bSortiertNachLieferdatum ? DatumVon : new DateTime(1900, 1, 1);
            DateTime d = bSortiertNachLieferdatum ? DatumBis : new DateTime(2999, 1, 1);
            Parameters.Add(new SqlParameter("@AuftragsdatumVon", a));
            Parameters.Add(new SqlParameter("@AuftragsdatumBis", b));
            Parameters.Add(new SqlParameter("@LieferdatumVon", c));
            Parameters.Add(new SqlParameter("@LieferdatumBis", d));

            // Column names go in as plain text, limited to these fixed literals, after the table
            // names were applied.
            CommandText = CommandText.Replace("$SORTIERDATUM$", bSortiertNachLieferdatum ? "Lieferdatum" : "Auftragsdatum");
            CommandText = CommandText.Replace("$SORTIERSPALTE2$", bSortiertNachPLZ ? "PLZ" : "Verwaltungsnummer");
        }
    }
}
