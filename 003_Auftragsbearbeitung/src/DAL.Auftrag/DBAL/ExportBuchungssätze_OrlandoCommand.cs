/*
 * Builds a command like the address export but from a different embedded script, rewritten by
 * Tabellennamen.ReplaceTablenames before the date is bound.
 */
using System;
using System.Text;
using DBAL.SQL.Client;
using DAL.Common;
using System.IO;
using System.Reflection;
using System.Data;

namespace DAL.Auftrag.DBAL
{
    public class ExportBuchungssätze_OrlandoCommand : SqlCommand
    {
        public ExportBuchungssätze_OrlandoCommand(IDbConnection DbConnection
            , Tabellennamen Tabellennamen,
            DateTime DatumBis)
        {
            Connection = DbConnection;
            CommandText = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("DAL.Auftragsbearbeitung.SqlScripts.ExportBuchungssätze_Orlando.sql"),
      System.Text.Encoding.Default).ReadToEnd();
            CommandText = Tabellennamen.ReplaceTablenames(CommandText);
            // The rewritten text must still contain the @DatumBis placeholder for this value to be
            // used.
            Parameters.Add(new SqlParameter("@DatumBis", DatumBis));

        }
    }

}
