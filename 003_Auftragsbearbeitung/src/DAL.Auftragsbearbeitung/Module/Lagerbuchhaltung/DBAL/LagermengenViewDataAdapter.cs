/*
 * Supplies a list view of an article's stock per store and production ID, with stock rounded to
 * two decimals in SQL. The static constructor fills the sort-key tables passed to the base
 * adapter. The constructor builds the SELECT with placeholders, which ReplaceTablenames then
 * resolves.
 */
using System;
using System.Collections;
using System.Data;
using DBAL;
using DBAL.SQL;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Lagerbuchhaltung.DBAL
{
	public class LagermengenViewDataAdapter : DALItemViewDataAdapter
	{
		public static readonly SortedList ColumnNames;
		public static readonly SortedList SortColumns;

		static LagermengenViewDataAdapter()
		{
			ColumnNames = new SortedList();
			SortColumns = new SortedList();
			ColumnNames.Add(LagermengenViewListSortColumns.Lager, "Lagernummer");
			ColumnNames.Add(LagermengenViewListSortColumns.ProduktionsID, "ProduktionsID");
			ColumnNames.Add(LagermengenViewListSortColumns.Bestand, "Bestand");
			SortColumns.Add(LagermengenViewListSortColumns.Lager, "Lagernummer, ProduktionsID");
			SortColumns.Add(LagermengenViewListSortColumns.ProduktionsID, "ProduktionsID, Lagernummer");
			SortColumns.Add(LagermengenViewListSortColumns.Bestand, "Bestand, ProduktionsID, Lagernummer");
		}
		
		#region constructors
		public LagermengenViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, string ArtikelID, bool MitBestand0) :
			base(DbConnection, Tabellennamen.Lagerbewegungen, SortColumns)
		{
			// A null ArtikelID becomes an empty string, and single quotes are doubled because the
			// value is pasted into a quoted SQL literal.
			string theArtikelID = (ArtikelID ?? "").Replace("'", "''");
			if (MitBestand0)
			{
				this.da.SelectCommand.CommandText = "SELECT lm.ID as ID, l.Nummer as Lagernummer, ProduktionsID, ROUND(Bestand,2) as Bestand FROM $LAGERMENGEN$ as lm, $KONSTANTEN$ as l WHERE lm.ArtikelID = '" + theArtikelID + "' AND l.ID = lm.LagerID";
			}
			else
			{
				// Without MitBestand0, rows whose stock rounds to zero are dropped, so a residue
				// such as 0.004 is hidden as well.
				this.da.SelectCommand.CommandText = "SELECT lm.ID as ID, l.Nummer as Lagernummer, ProduktionsID, ROUND(Bestand,2) as Bestand FROM $LAGERMENGEN$ as lm, $KONSTANTEN$ as l WHERE lm.ArtikelID = '" + theArtikelID + "' AND l.ID = lm.LagerID AND ROUND(Bestand,2) <> 0";
			}
			this.da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(this.da.SelectCommand.CommandText);
		}

		#endregion
	}
}
