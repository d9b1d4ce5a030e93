/*
 * Loads and saves the tier prices of one article in the table "Staffelpreise". INSERT and UPDATE
 * are generated by Schreibbefehle from a built list of 22 columns with their SQL types.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Artikel.DBAL
{
	/// <summary>
	/// Liest und schreibt die Staffelpreise eines Artikels ($ARTIKELSTAFFELPREIS$, Tabelle "Staffelpreise"):
	/// bis zu zehn Preise ab einer Menge.
	/// </summary>
	public class ArtikelstaffelpreiseDataAdapter : DataAdapterBase
	{
		public ArtikelstaffelpreiseDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection)
		{
			SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT * FROM $ARTIKELSTAFFELPREIS$ WHERE ArtikelID = @ArtikelID");
			SetupFetch(Guid.Empty);

			string[] Spalten = new string[22];
			SqlDbType[] Typen = new SqlDbType[22];
			Spalten[0] = "ID";
			Typen[0] = SqlDbType.UniqueIdentifier;
			Spalten[1] = "ArtikelID";
			Typen[1] = SqlDbType.UniqueIdentifier;
			// Fills indexes 2 to 21 in pairs: i = 1 gives Ab_Menge1 at 2 and Preis1 at 3, and i =
			// 10 gives Ab_Menge10 at 20 and Preis10 at 21, right after ID and ArtikelID.
			for(int i = 1; i <= 10; i++)
			{
				Spalten[i * 2] = "Ab_Menge" + i.ToString();
				Typen[i * 2] = SqlDbType.Float;
				Spalten[i * 2 + 1] = "Preis" + i.ToString();
				Typen[i * 2 + 1] = SqlDbType.Float;
			}
			// Schreibbefehle puts this name in brackets as it stands, so the resolved table name
			// is passed rather than a $ placeholder.
			Schreibbefehle.Einrichten(this, Tabellennamen.Artikelstaffelpreise, Spalten, Typen);

			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table", "Staffelpreise"));
		}

		public void SetupFetch(Guid ArtikelID)
		{
			SelectCommand.Parameters.Clear();
			SelectCommand.Parameters.Add(new SqlParameter("@ArtikelID", ArtikelID));
		}
	}
}
