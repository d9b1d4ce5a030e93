using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Konstante.DBAL
{
	/// <summary>
	/// Liest die Konstantentabelle der Firma ($KONSTANTEN$) einmal für alle Konstantenlisten.
	/// </summary>
	public class KonstanteViewDataAdapter : DALItemViewDataAdapter
	{
		public KonstanteViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.Konstanten, Sortierung())
		{
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT ID, Kennung, Nummer, Bezeichnung, Wert FROM $KONSTANTEN$");
		}

		// Innerhalb einer Art nach Nummer
		private static SortedList Sortierung()
		{
			SortedList SortColumns = new SortedList();
			SortColumns.Add("Kennung", "Kennung, Nummer, Bezeichnung");
			return SortColumns;
		}
	}
}
