/*
 * Reads the additional data rows of one article into the table "Zusatzdaten". Only a select is set
 * up, and SetupFetch replaces its single parameter for each article.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Artikel.DBAL
{
	/// <summary>
	/// Liest die Zusatzdaten eines Artikels ($ARTIKELZUSATZDATEN$) in die Tabelle "Zusatzdaten".
	/// </summary>
	public class ArtikelzusatzdatenDataAdapter : DataAdapterBase
	{
		public ArtikelzusatzdatenDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection)
		{
			SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT * FROM $ARTIKELZUSATZDATEN$ WHERE ArtikelID = @ArtikelID");
			SetupFetch(Guid.Empty);
			// Maps the default result name "Table", so filling a DataSet yields a table called
			// "Zusatzdaten".
			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table", "Zusatzdaten"));
		}

		public void SetupFetch(Guid ArtikelID)
		{
			SelectCommand.Parameters.Clear();
			SelectCommand.Parameters.Add(new SqlParameter("@ArtikelID", ArtikelID));
		}
	}
}
