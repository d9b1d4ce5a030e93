/*
 * Builds a scalar query for the largest Nummer across the whole Stücklängen table, not per
 * article; the caller turns an empty-table DBNull into zero.
 */
using System.Data;
using DBAL.SQL.Client;
using DAL.Common;

namespace DAL.Lagerbuchhaltung.DBAL
{
	public class GetMaxStücklängenNummerCommand : SqlCommand
	{
        public GetMaxStücklängenNummerCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen)
		{
            Connection = DbConnection;
            CommandText = "select max(Nummer) from $STÜCKLÄNGEN$";
            CommandText = Tabellennamen.ReplaceTablenames(CommandText);
        }
	}
}
