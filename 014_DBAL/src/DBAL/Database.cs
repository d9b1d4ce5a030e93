/*
 * Names the program's database from the connection's current Info, read again on each call. It
 * forwards SQL to the ServerConnection, which reports failures to the error handler and rethrows
 * them.
 */
using System;
using System.Data;

namespace DBAL
{
	/// <summary>
	/// Die Datenbank des Programms auf dem Server.
	/// </summary>
	public class Database
	{
		public readonly ServerConnection ServerConnection;

		public Database(ServerConnection ServerConnection)
		{
			this.ServerConnection = ServerConnection;
		}

		public string Name
		{
			get { return ServerConnection.Info.Database; }
		}

		public int ExecuteSQLQuery(string Sql)
		{
			return ServerConnection.ExecuteSQLQuery(Sql);
		}

		public int ExecuteSQLQuery(string Sql, IDbTransaction Transaction)
		{
			return ServerConnection.ExecuteSQLQuery(Sql, Transaction);
		}
	}
}
