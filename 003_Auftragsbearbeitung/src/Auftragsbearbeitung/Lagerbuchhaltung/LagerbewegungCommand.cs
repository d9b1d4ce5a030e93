/*
 * Prepares the command that deletes an order's stock movements. The SQL text is read from an
 * embedded resource script, its table placeholders are replaced with the company's table names,
 * and the order ID is bound as @VerwaltungsID. The caller executes it.
 */
using System;
using System.Data;
using DAL.Common;
using System.IO;
using System.Reflection;
using DBAL.SQL.Client;

namespace DAL.Lagerbuchhaltung.DBAL
{
    public class LagerbewegungDeleteAuftrag:SqlCommand
    {
        public LagerbewegungDeleteAuftrag(IDbConnection DbConnection, Tabellennamen Tabellennamen, Guid AuftragsID)
        {
            this.Connection = DbConnection;
            this.CommandText=new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("DAL.Auftragsbearbeitung.SqlScripts.Lagerbewegung.DeleteAuftrag.sql"), System.Text.Encoding.Default).ReadToEnd();
            this.CommandText = Tabellennamen.ReplaceTablenames(this.CommandText);
            this.Parameters.Add(new global::DBAL.SQL.Client.SqlParameter("@VerwaltungsID", AuftragsID));
        }


    }
    
}
