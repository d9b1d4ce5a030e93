/*
 * Builds a reader command for the offer list. The constructor loads an SQL script embedded in this
 * assembly and runs its text through Tabellennamen.ReplaceTablenames. It then binds six range
 * parameters, a Von and a Bis each for Verwaltungsnummer, Kontaktnummer and Angebotsdatum. Nothing
 * is executed here; the caller runs the command on the given connection.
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
    public class AngebotslisteSQLCommand : SqlCommand
    {
        public AngebotslisteSQLCommand(IDbConnection DBConnection, Common.Tabellennamen Tabellennamen,
            int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis, DateTime AngebotsDatumVon, DateTime AngebotsDatumBis)
        {
            Connection = DBConnection;
            // The resource name must match the embedded script's manifest name exactly. For an
            // unknown name GetManifestResourceStream returns null, and the StreamReader
            // constructor then throws.
            CommandText = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Reports.SqlScripts.Angebotsliste.Reader.sql"), Encoding.Default).ReadToEnd();
            CommandText = Tabellennamen.ReplaceTablenames(CommandText);

            Parameters.Add(new SqlParameter("@VerwaltungsnummerVon", VerwaltungsnummerVon));
            Parameters.Add(new SqlParameter("@VerwaltungsnummerBis", VerwaltungsnummerBis));
            Parameters.Add(new SqlParameter("@KontaktnummerVon", KontaktnummerVon));
            Parameters.Add(new SqlParameter("@KontaktnummerBis", KontaktnummerBis));
            Parameters.Add(new SqlParameter("@AngebotsdatumVon", AngebotsDatumVon));
            Parameters.Add(new SqlParameter("@AngebotsdatumBis", AngebotsDatumBis));
        }
    }
}
