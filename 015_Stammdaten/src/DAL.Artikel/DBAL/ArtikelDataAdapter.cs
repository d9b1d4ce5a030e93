/*
 * Loads one article row into the table "Artikel" and writes back only its two price columns. The
 * row is chosen by ID, or by article number with an optional step to the next or previous number.
 * The constructor sets up a select for Guid.Empty and a fixed UPDATE. Before filling, callers pick
 * the row with one of the SetupFetch overloads, and each overload replaces both the select text
 * and its parameters.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Artikel.DBAL
{
	/// <summary>
	/// Liest einen Artikel ($ARTIKEL$) nach ID oder Artikelnummer und schreibt die Preise zurück,
	/// die das Programm am Artikel ändert (Verkaufspreis, Einstandspreis).
	/// </summary>
	public class ArtikelDataAdapter : DataAdapterBase
	{
		/// <summary>
		/// Kept because SetupFetch runs again after construction and must resolve $ARTIKEL$ each
		/// time it rewrites the select.
		/// </summary>
		private readonly Tabellennamen _Tabellennamen;

		public ArtikelDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection)
		{
			_Tabellennamen = Tabellennamen;
			// Must come after the assignment above, since SetupFetch reads _Tabellennamen;
			// Guid.Empty leaves a valid select in place until a caller picks a row.
			SetupFetch(Guid.Empty);

			UpdateCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"UPDATE $ARTIKEL$ SET Verkaufspreis = @Verkaufspreis, Einstandspreis = @Einstandspreis WHERE ID = @ID");
			// Each parameter's source column binds it to the DataRow column of the same name when
			// changed rows are written; no other column of the article is updated.
			UpdateCommand.Parameters.Add(new SqlParameter("@Verkaufspreis", SqlDbType.Float, 8, "Verkaufspreis"));
			UpdateCommand.Parameters.Add(new SqlParameter("@Einstandspreis", SqlDbType.Float, 8, "Einstandspreis"));
			UpdateCommand.Parameters.Add(new SqlParameter("@ID", SqlDbType.UniqueIdentifier, 16, "ID"));

			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table", "Artikel"));
		}

		public void SetupFetch(Guid ID)
		{
			SelectCommand.CommandText = _Tabellennamen.ReplaceTablenames("SELECT * FROM $ARTIKEL$ WHERE ID = @ID");
			SelectCommand.Parameters.Clear();
			SelectCommand.Parameters.Add(new SqlParameter("@ID", ID));
		}

		// Der Artikel mit der Nummer (wie in der Datenbank); next: sonst der nächste danach, prev: der davor
		public void SetupFetch(string Artikelnummer, FetchDirection FetchDir)
		{
			string Sql;
			switch(FetchDir)
			{
				case FetchDirection.next:
					// Comparison is by string order. With numbers A1, A3, A5 and "A2", next
					// returns A3 and prev returns A1; an exact match returns itself in both
					// directions.
					Sql = "SELECT TOP 1 * FROM $ARTIKEL$ WHERE Artikelnummer >= @Artikelnummer ORDER BY Artikelnummer";
					break;
				case FetchDirection.prev:
					Sql = "SELECT TOP 1 * FROM $ARTIKEL$ WHERE Artikelnummer <= @Artikelnummer ORDER BY Artikelnummer DESC";
					break;
				default:
					Sql = "SELECT * FROM $ARTIKEL$ WHERE Artikelnummer = @Artikelnummer";
					break;
			}
			SelectCommand.CommandText = _Tabellennamen.ReplaceTablenames(Sql);
			SelectCommand.Parameters.Clear();
			SelectCommand.Parameters.Add(new SqlParameter("@Artikelnummer", Artikelnummer));
		}
	}
}
