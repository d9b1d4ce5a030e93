/*
 * Builds the commission statement reader command. It loads the embedded Provisionsabrechnung
 * script, runs it through Tabellennamen.ReplaceTablenames, and binds one VertreterID with DatumVon
 * and DatumBis. Nothing is executed here.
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
    public class ProvisionsabrechnungSQLCommand : SqlCommand
    {


        public ProvisionsabrechnungSQLCommand(IDbConnection DBConnection, Common.Tabellennamen Tabellennamen,
            Guid VertreterID, DateTime DatumVon, DateTime DatumBis)
        {
            Connection = DBConnection;
            // GetManifestResourceStream returns null for an unknown name, and the StreamReader
            // constructor then throws.
            string ResourceName = "Reports.SqlScripts.Provisionsabrechnung.Reader.sql";
            CommandText = new StreamReader(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(ResourceName), Encoding.Default).ReadToEnd();
            CommandText = Tabellennamen.ReplaceTablenames(CommandText);

            Parameters.Add(new SqlParameter("@VertreterID", VertreterID));
            Parameters.Add(new SqlParameter("@DatumVon", DatumVon));
            Parameters.Add(new SqlParameter("@DatumBis", DatumBis));
        }
    }
}
