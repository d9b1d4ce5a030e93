/*
 * Loads a single invoice address by ID together with the address it belongs to, and hands the
 * result out as a RechnungsanschriftItem.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Kontakt;
using DBAL.SQL.Client;

namespace DAL.Rechnungsanschrift
{
	/// <summary>
	/// Eine Rechnungsanschrift, gelesen mit ihrer Adresse.
	/// </summary>
	public class Rechnungsanschrift : DALItem
	{
		public Rechnungsanschrift(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(new DataAdapterBase(DbConnection))
		{
			// The two statements in one command fill two tables, and the mappings rename Table and
			// Table1 to Rechnungsanschrift and Anschrift.
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT ID, KundenID, AnschriftID, Anrede, Zuname, Vorname, Name2, Name3, Strasse, Land, PLZ, Ort, UID_Nr " +
				"FROM $RECHNUNGSANSCHRIFTEN$ WHERE ID = @ID; " +
				"SELECT a.* FROM $ADRESSEN$ AS a, $RECHNUNGSANSCHRIFTEN$ AS r WHERE a.ID = r.AnschriftID AND r.ID = @ID");
			da.TableMappings.Add("Table", "Rechnungsanschrift");
			da.TableMappings.Add("Table1", "Anschrift");
		}

		public void Refresh(Guid ID)
		{
			Clear();
			// The parameters are cleared first so that repeated Refresh calls do not pile up a
			// second @ID.
			da.SelectCommand.Parameters.Clear();
			da.SelectCommand.Parameters.Add(new SqlParameter("@ID", ID));
			if(!Fill())
				return;
			// When no matching address row exists, the item gets KontaktItemView.KeineAdresse
			// instead of null.
			KontaktItemView Anschrift = KontaktItemView.KeineAdresse;
			DataTable t = ds.Tables["Anschrift"];
			if(t != null && t.Rows.Count > 0)
				Anschrift = new KontaktItemView(t.Rows[0]);
			Attach(new RechnungsanschriftItem(DefaultTable.Rows[0], Anschrift));
		}

		public static implicit operator RechnungsanschriftItem(Rechnungsanschrift obj)
		{
			return obj == null ? null : (RechnungsanschriftItem)obj._DALItem;
		}
	}
}
