/*
 * Loads the foreign-language rows of one article into the table "Fremdsprachen". The select text
 * is fixed once in the constructor, and SetupFetch only replaces the article ID parameter.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Artikel.DBAL
{
	/// <summary>
	/// Liest die fremdsprachigen Bezeichnungen eines Artikels ($ARTIKELFREMDSPRACHE$) in die Tabelle "Fremdsprachen".
	/// </summary>
	public class ArtikelfremdspracheDataAdapter : DataAdapterBase
	{
		public ArtikelfremdspracheDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection)
		{
			SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT * FROM $ARTIKELFREMDSPRACHE$ WHERE ArtikelID = @ArtikelID");
			// Runs after the command text is set; Guid.Empty supplies the parameter until a caller
			// names the real article.
			SetupFetch(Guid.Empty);
			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table", "Fremdsprachen"));
		}

		public void SetupFetch(Guid ArtikelID)
		{
			// Clearing first keeps exactly one @ArtikelID when this is called repeatedly.
			SelectCommand.Parameters.Clear();
			SelectCommand.Parameters.Add(new SqlParameter("@ArtikelID", ArtikelID));
		}
	}
}
