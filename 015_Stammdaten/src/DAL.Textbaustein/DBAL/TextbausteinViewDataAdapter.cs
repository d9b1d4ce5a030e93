/*
 * Builds the reader for text-module lists. The base receives the table and the map from sort keys
 * to ORDER BY column lists, and the select reads the list columns.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Textbaustein.DBAL
{
	/// <summary>
	/// Liest die Textbausteintabelle der Firma ($TEXTBAUSTEINE$) für die Textbausteinlisten.
	/// </summary>
	public class TextbausteinViewDataAdapter : DALItemViewDataAdapter
	{
		public TextbausteinViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.Textbausteine, Sortierung())
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT ID, Kennung, Nummer, Bezeichnung, Text FROM $TEXTBAUSTEINE$");
		}

		/// <summary>
		/// Each column list ends in Kennung, Nummer, so rows with equal descriptions still come out
		/// in a fixed order.
		/// </summary>
		private static SortedList Sortierung()
		{
			SortedList SortColumns = new SortedList();
			SortColumns.Add(TextbausteinViewListSortColumns.Kennung, "Kennung, Nummer");
			SortColumns.Add(TextbausteinViewListSortColumns.Bezeichnung, "Bezeichnung, Kennung, Nummer");
			return SortColumns;
		}
	}
}
