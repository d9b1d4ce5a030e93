/*
 * Implements IDbConnection over a SqlConnection that is created on first use from Info's
 * connection string. Setting Info clears the cached connection and Database object, so the next
 * access builds them from the new settings. The Execute methods build a command with a 300-second
 * timeout and run it. Any exception goes to ServerErrorProcessingBase.ReportServerError before it
 * is rethrown.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using DBAL.SQL.Client;

namespace DBAL
{
	/// <summary>
	/// Die Verbindung des Programms zum Datenbankserver.
	/// </summary>
	public class ServerConnection : IDbConnection
	{
		private SqlConnection _Connection;
		private ServerConnectionInfo _Info;
		private Database _CurrentDatabase;

		public ServerConnection()
		{
		}

		public ServerConnection(SqlConnection Connection)
		{
			_Connection = Connection;
		}

		public ServerConnectionInfo Info
		{
			get { return _Info; }
			set
			{
				_Info = value;
				_Connection = null;
				_CurrentDatabase = null;
			}
		}

		public Database CurrentDatabase
		{
			get
			{
				if(_CurrentDatabase == null)
					_CurrentDatabase = new Database(this);
				return _CurrentDatabase;
			}
		}

		/// <summary>
		/// Info must be set before any member that reaches this; with a null _Info, reading
		/// ConnectionString throws.
		/// </summary>
		private SqlConnection Connection
		{
			get
			{
				if(_Connection == null)
					_Connection = new SqlConnection(_Info.ConnectionString);
				return _Connection;
			}
		}

		#region IDbConnection
		public string ConnectionString
		{
			get { return Connection.ConnectionString; }
			set { Connection.ConnectionString = value; }
		}

		public int ConnectionTimeout
		{
			get { return Connection.ConnectionTimeout; }
		}

		public string Database
		{
			get { return Connection.Database; }
		}

		public ConnectionState State
		{
			// Reports Closed without creating a connection when none exists yet.
			get { return _Connection == null ? ConnectionState.Closed : _Connection.State; }
		}

		public void Open()
		{
			Connection.Open();
		}

		public void Close()
		{
			if(_Connection != null)
				_Connection.Close();
		}

		public void ChangeDatabase(string databaseName)
		{
			Connection.ChangeDatabase(databaseName);
		}

		public IDbTransaction BeginTransaction()
		{
			return Connection.BeginTransaction();
		}

		public IDbTransaction BeginTransaction(IsolationLevel il)
		{
			return Connection.BeginTransaction(il);
		}

		public IDbCommand CreateCommand()
		{
			return Connection.CreateCommand();
		}

		public void Dispose()
		{
			Close();
		}
		#endregion

		#region SQL ausführen
		private IDbCommand Command(string Sql, IDbTransaction Transaction)
		{
			IDbCommand cmd = CreateCommand();
			cmd.CommandText = Sql;
			cmd.CommandTimeout = 300;
			cmd.Transaction = Transaction;
			return cmd;
		}

		public int ExecuteSQLQuery(string Sql)
		{
			return ExecuteSQLQuery(Sql, null);
		}

		public int ExecuteSQLQuery(string Sql, IDbTransaction Transaction)
		{
			try
			{
				return Command(Sql, Transaction).ExecuteNonQuery();
			}
			catch(Exception e)
			{
				ServerErrorProcessingBase.ReportServerError(e);
				// The bare throw passes the original exception on after the error handler has seen
				// it, so callers still get the failure.
				throw;
			}
		}

		public object ExecuteScalar(string Sql)
		{
			try
			{
				return Command(Sql, null).ExecuteScalar();
			}
			catch(Exception e)
			{
				ServerErrorProcessingBase.ReportServerError(e);
				throw;
			}
		}

		public IDataReader ExecuteSQLReaderQuery(string Sql)
		{
			try
			{
				return Command(Sql, null).ExecuteReader();
			}
			catch(Exception e)
			{
				ServerErrorProcessingBase.ReportServerError(e);
				throw;
			}
		}

		public void ExecuteSQLScript(string Script)
		{
			ExecuteSQLScript(Script, null);
		}

		// Ein Skript besteht aus Stapeln, getrennt durch das Wort GO (auf eigener Zeile oder am Ende eines Befehls)
		public void ExecuteSQLScript(string Script, IDbTransaction Transaction)
		{
			// GO splits only at a line start or after whitespace or a semicolon, and only before
			// whitespace or a line end. For example "INSERT …;GO\nSELECT 1" gives two batches,
			// while GOTO or GOAL stay intact. The match is case-sensitive, and blank batches are
			// skipped.
			foreach(string Stapel in Regex.Split(Script, @"(?<=^|[\s;])GO(?=\s|$)", RegexOptions.Multiline))
				if(Stapel.Trim().Length > 0)
					ExecuteSQLQuery(Stapel, Transaction);
		}
		#endregion
	}
}
