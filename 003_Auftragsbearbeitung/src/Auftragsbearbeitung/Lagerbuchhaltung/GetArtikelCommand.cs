/*
 * Builds a query that returns the ID of one article whose Artikelnummer matches a stock movement
 * with the given ZusatzID. The $…$ table placeholders are replaced with the company's table names,
 * and a null ZusatzID is sent as an empty string.
 */
using DAL.Common;
using System.Data;
using DBAL.SQL.Client;

namespace DAL.Lagerbuchhaltung.DBAL
{
   public class GetArtikelCommand:SqlCommand
   {
      public GetArtikelCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, string ZusatzID)
      {
         this.Connection=DbConnection;
         this.CommandText = "select Top 1 a.ID from $ARTIKEL$ as a, $LAGERBEWEGUNGEN$ as lb where lb.ZusatzID = @ZusatzID AND a.Artikelnummer = lb.Artikelnummer";
         this.CommandText = Tabellennamen.ReplaceTablenames(this.CommandText);
         this.Parameters.Add(new global::DBAL.SQL.Client.SqlParameter("@ZusatzID", ZusatzID ?? ""));
      }

   }
}
