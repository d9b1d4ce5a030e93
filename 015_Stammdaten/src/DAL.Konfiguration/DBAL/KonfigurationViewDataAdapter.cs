/*
 * Reads every row of the settings table, across all Kennungen, Nummern and Sprachen, in one query
 * with no WHERE clause.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Konfiguration.DBAL
{
	/// <summary>
	/// Liest die Programmeinstellungen der Firma ($PROGRAMMEINSTELLUNGEN$) einmal für alle Einstellungen (Konfigurationen).
	/// </summary>
	public class KonfigurationViewDataAdapter : DALItemViewDataAdapter
	{
		public KonfigurationViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.Programmeinstellungen, Sortierung())
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT ID, Kennung, Nummer, Sprache, Wert FROM $PROGRAMMEINSTELLUNGEN$");
		}

		private static SortedList Sortierung()
		{
			SortedList SortColumns = new SortedList();
			// The single sort, "Kennung", orders by Kennung, then Nummer, then Sprache.
			SortColumns.Add("Kennung", "Kennung, Nummer, Sprache");
			return SortColumns;
		}
	}
}
