using System;
using System.Data;
using DBAL.SQL.Client;
using DAL.Common;

namespace DAL.Inventur.DBAL
{
	/// <summary>
	/// Liest die Inventurstichtage, zu denen es Inventursätze gibt, der neueste zuerst.
	/// </summary>
	public class InventurStichtageCommand : SqlCommand
	{
		public InventurStichtageCommand(IDbConnection DBConnection, Tabellennamen Tabellennamen)
		{
			Connection = DBConnection;
			CommandText = Tabellennamen.ReplaceTablenames("SELECT DISTINCT Stichtag FROM $INVENTUR$ ORDER BY Stichtag DESC");
		}
	}
}
