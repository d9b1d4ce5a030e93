/*
 * Builds the scalar query that fetches the Bezeichnung of the Stücklängen row with the highest
 * Nummer for one ArtikelID.
 */
using System;
using System.Data;
using DBAL.SQL.Client;
using DAL.Common;

namespace DAL.Lagerbuchhaltung.DBAL
{
	public class GetLastStücklängenBezeichnungCommand : SqlCommand
	{
        public GetLastStücklängenBezeichnungCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, Guid ArtikelID)
		{
            Connection = DbConnection;
            // Top 1 with descending Nummer picks the article's newest entry; ArtikelID is bound as
            // a parameter.
            CommandText = "select top 1 bezeichnung from $STÜCKLÄNGEN$ where ArtikelID = @ArtikelID order by Nummer desc";
            CommandText = Tabellennamen.ReplaceTablenames(CommandText);
            Parameters.Add(new SqlParameter("@ArtikelID", ArtikelID));
        }
	}
}
