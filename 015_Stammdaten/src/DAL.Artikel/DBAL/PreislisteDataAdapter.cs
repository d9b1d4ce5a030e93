using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Artikel.DBAL
{
	/// <summary>
	/// Liest und schreibt die Preislisteneinträge ($PREISLISTEN$, Tabelle "Preislisten"): der Verkaufspreis
	/// eines Artikels in einer Preisliste ab einem Datum (GültikkeitAb). Gelesen werden die Einträge
	/// eines Artikels; die Preislistenänderung setzt ihre eigene Abfrage.
	/// </summary>
	public class PreislisteDataAdapter : DataAdapterBase
	{
		public PreislisteDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection)
		{
			SelectCommand.CommandText = Tabellennamen.ReplaceTablenames("SELECT * FROM $PREISLISTEN$ WHERE ArtikelID = @ArtikelID");
			SetupFetch(Guid.Empty);

			Schreibbefehle.Einrichten(this, Tabellennamen.Preislisten,
				new string[] { "ID", "ArtikelID", "Preisliste", "GültikkeitAb", "Verrechnungsmenge", "VerrechnungsmengeEinheit", "Verkaufspreis" },
				new SqlDbType[] { SqlDbType.UniqueIdentifier, SqlDbType.UniqueIdentifier, SqlDbType.UniqueIdentifier, SqlDbType.DateTime, SqlDbType.Float, SqlDbType.UniqueIdentifier, SqlDbType.Float });

			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table", "Preislisten"));
		}

		public void SetupFetch(Guid ArtikelID)
		{
			SelectCommand.Parameters.Clear();
			SelectCommand.Parameters.Add(new SqlParameter("@ArtikelID", ArtikelID));
		}
	}
}
