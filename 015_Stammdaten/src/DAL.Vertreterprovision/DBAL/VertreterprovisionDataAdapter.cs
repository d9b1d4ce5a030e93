using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DBAL.SQL.Client;

namespace DAL.Vertreterprovision.DBAL
{
	/// <summary>
	/// Liest die Provision eines Vertreters, die am Datum für einen Artikel gilt: die für einen Kunden
	/// vor der allgemeinen, die eines Artikels vor der seiner Warengruppe, die einer Preisliste vor der
	/// ohne Preisliste, sonst die zuletzt begonnene. Guid.Empty in einer Spalte heißt: für alle.
	/// </summary>
	public class VertreterprovisionDataAdapter : DataAdapterBase
	{
		public VertreterprovisionDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection)
		{
			SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT TOP 1 * FROM $VERTRETERPROVISIONEN$ " +
				"WHERE VertreterID = @VertreterID " +
				"AND (KundenID = @KundenID OR KundenID = @Leer) " +
				"AND (Preisliste = @Preisliste OR Preisliste = @Leer) " +
				"AND (ArtikelID = @ArtikelID OR (ArtikelID = @Leer AND (Warengruppe = @Leer OR Warengruppe = (SELECT Warengruppe FROM $ARTIKEL$ WHERE ID = @ArtikelID)))) " +
				"AND GültigVon <= @Datum AND GültigBis >= @Datum " +
				"ORDER BY CASE WHEN KundenID = @Leer THEN 1 ELSE 0 END, CASE WHEN ArtikelID = @Leer THEN 1 ELSE 0 END, " +
				"CASE WHEN Warengruppe = @Leer THEN 1 ELSE 0 END, CASE WHEN Preisliste = @Leer THEN 1 ELSE 0 END, GültigVon DESC");
			SetupFetch(Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, DateTime.Today);
			_DbDataAdapter.TableMappings.Add(new System.Data.Common.DataTableMapping("Table", "Vertreterprovisionen"));
		}

		public void SetupFetch(Guid VertreterID, Guid KundenID, Guid PreislisteID, Guid ArtikelID, DateTime Datum)
		{
			SelectCommand.Parameters.Clear();
			SelectCommand.Parameters.Add(new SqlParameter("@VertreterID", VertreterID));
			SelectCommand.Parameters.Add(new SqlParameter("@KundenID", KundenID));
			SelectCommand.Parameters.Add(new SqlParameter("@Preisliste", PreislisteID));
			SelectCommand.Parameters.Add(new SqlParameter("@ArtikelID", ArtikelID));
			SelectCommand.Parameters.Add(new SqlParameter("@Datum", Datum.Date));
			SelectCommand.Parameters.Add(new SqlParameter("@Leer", Guid.Empty));
		}
	}
}
