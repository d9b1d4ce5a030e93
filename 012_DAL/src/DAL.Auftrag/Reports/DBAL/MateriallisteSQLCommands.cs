/*
 * Defines two reader commands for the material list. Each loads its own embedded SQL script,
 * applies Tabellennamen.ReplaceTablenames and binds parameters. MateriallisteSQLCommand selects by
 * Verwaltungsnummer and Kontaktnummer ranges. MateriallistePositionenSQLCommand selects by a
 * single order ID plus an @LKZ limit.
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
    public class MateriallisteSQLCommand : SqlCommand
    {
        public MateriallisteSQLCommand(IDbConnection DBConnection, Common.Tabellennamen Tabellennamen,
            int VerwaltungsnummerVon, int VerwaltungsnummerBis, int KontaktnummerVon, int KontaktnummerBis)
        {
            Connection = DBConnection;
            // If the resource name is unknown, GetManifestResourceStream returns null and the
            // StreamReader constructor throws.
            CommandText = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Reports.SqlScripts.Materialliste.Reader.sql"), Encoding.Default).ReadToEnd();
            CommandText = Tabellennamen.ReplaceTablenames(CommandText);

            Parameters.Add(new SqlParameter("@VerwaltungsnummerVon", VerwaltungsnummerVon));
            Parameters.Add(new SqlParameter("@VerwaltungsnummerBis", VerwaltungsnummerBis));
            Parameters.Add(new SqlParameter("@KontaktnummerVon", KontaktnummerVon));
            Parameters.Add(new SqlParameter("@KontaktnummerBis", KontaktnummerBis));
        }
    }

    public class MateriallistePositionenSQLCommand : SqlCommand
    {
        public MateriallistePositionenSQLCommand(IDbConnection DBConnection, Common.Tabellennamen Tabellennamen, Guid AuftragsID, bool NurÄnderungen)
        {
            Connection = DBConnection;
            CommandText = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Reports.SqlScripts.MateriallistePositionen.Reader.sql"), Encoding.Default).ReadToEnd();
            CommandText = Tabellennamen.ReplaceTablenames(CommandText);

            // @LKZ defaults to Int32.MaxValue, and NurÄnderungen lowers it to 20. Which rows
            // either value keeps is decided by the script.
            int LetzteÄnderung = Int32.MaxValue;
            if (NurÄnderungen)
                LetzteÄnderung = 20; // Produktionsbogen

            // The parameter is named @AuftragID, without the s of the argument name, so the script
            // must use that spelling.
            Parameters.Add(new SqlParameter("@AuftragID", AuftragsID));
            Parameters.Add(new SqlParameter("@LKZ", LetzteÄnderung));
        }
    }
}
