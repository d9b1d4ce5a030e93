/*
 * Reads and writes the purchase prices per supplier of one article in the table "Einkaufspreise".
 * The select filters by article, and Schreibbefehle generates INSERT and UPDATE from the eleven
 * columns listed in the constructor.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Artikel.DBAL
{
	/// <summary>
	/// Liest und schreibt die Einkaufspreise eines Artikels je Lieferant ($EINKAUFSPREISE$, Tabelle "Einkaufspreise").
	/// </summary>
	public class EinkaufspreisDataAdapter : DataAdapterBase
	{
		public EinkaufspreisDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection)
		{
			SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT * FROM $EINKAUFSPREISE$ WHERE ArtikelID = @ArtikelID");
			SetupFetch(Guid.Empty);

			// The two arrays are matched by position, so a new column needs its type at the same
			// index; Währung and VerrechnungsmengeEinheit are stored as uniqueidentifier, not
			// text.
			Schreibbefehle.Einrichten(this, Tabellennamen.Einkaufspreise,
				new string[] { "ID", "ArtikelID", "LieferantID", "Lieferant_Artikelnummer", "Lieferant_Bezeichnung", "Einkaufspreis", "Währung", "Verrechnungsmenge", "VerrechnungsmengeEinheit", "Einkaufsfaktor", "Datum" },
				new SqlDbType[] { SqlDbType.UniqueIdentifier, SqlDbType.UniqueIdentifier, SqlDbType.UniqueIdentifier, SqlDbType.NVarChar, SqlDbType.NVarChar, SqlDbType.Float, SqlDbType.UniqueIdentifier, SqlDbType.Float, SqlDbType.UniqueIdentifier, SqlDbType.Float, SqlDbType.DateTime });

			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table", "Einkaufspreise"));
		}

		public void SetupFetch(Guid ArtikelID)
		{
			// Clearing before adding keeps a single @ArtikelID however often the article changes.
			SelectCommand.Parameters.Clear();
			SelectCommand.Parameters.Add(new SqlParameter("@ArtikelID", ArtikelID));
		}
	}
}
