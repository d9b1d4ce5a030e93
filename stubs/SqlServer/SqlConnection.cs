// Stand-in for the SQL Server client's connection (DBAL.SQL.Client.SqlConnection):
// takes an SQL Server connection string and opens MariaDB through MySqlConnector,
// each session in sql_mode=MSSQL.
using System;
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace DBAL.SQL.Client
{
	public class SqlConnection : IDbConnection
	{
		private string _ConnectionString = "";
		internal readonly MySqlConnection Inner = new MySqlConnection();

		public SqlConnection(string connectionString)
		{
			ConnectionString = connectionString;
		}

		// "Data Source=host,port;Initial Catalog=db;User ID=u;Password=p" -> MySqlConnector's form
		public string ConnectionString
		{
			get { return _ConnectionString; }
			set
			{
				_ConnectionString = value == null ? "" : value;
				// Any key other than those read below is dropped silently in this stub, whereas
				// the SQL Server client rejects an unknown keyword with an ArgumentException.
				DbConnectionStringBuilder sql = new DbConnectionStringBuilder();
				sql.ConnectionString = _ConnectionString;
				MySqlConnectionStringBuilder my = new MySqlConnectionStringBuilder();
				string server = Get(sql, "data source", "server", "address", "addr");
				if (server != null)
				{
					string[] hostPort = server.Split(',');
					my.Server = hostPort[0].Trim();
					if (hostPort.Length > 1)
						my.Port = uint.Parse(hostPort[1].Trim());
				}
				string database = Get(sql, "initial catalog", "database");
				if (database != null) my.Database = database;
				string user = Get(sql, "user id", "uid", "user");
				if (user != null) my.UserID = user;
				string password = Get(sql, "password", "pwd");
				if (password != null) my.Password = password;
				string timeout = Get(sql, "connect timeout", "connection timeout", "timeout");
				if (timeout != null) my.ConnectionTimeout = uint.Parse(timeout);
				my.CharacterSet = "utf8mb4";
				my.GuidFormat = MySqlGuidFormat.Char36;
				my.AllowUserVariables = true;
				my.UseAffectedRows = false;
				Inner.ConnectionString = my.ConnectionString;
			}
		}

		private static string Get(DbConnectionStringBuilder b, params string[] keys)
		{
			foreach (string key in keys)
			{
				object value;
				if (b.TryGetValue(key, out value) && value != null)
					return value.ToString();
			}
			return null;
		}

		public int ConnectionTimeout
		{
			get { return Inner.ConnectionTimeout; }
		}

		public string Database
		{
			get { return Inner.Database; }
		}

		public ConnectionState State
		{
			get { return Inner.State; }
		}

		public void Open()
		{
			Inner.Open();
			// Unlike the SQL Server client, whose Open only opens the connection, Open here also
			// runs one statement on the new session, and a failure there throws after the
			// connection is already open.
			using (MySqlCommand mode = new MySqlCommand("SET SESSION sql_mode='MSSQL'", Inner))
				mode.ExecuteNonQuery();
		}

		public void Close()
		{
			Inner.Close();
		}

		public void ChangeDatabase(string databaseName)
		{
			Inner.ChangeDatabase(databaseName);
		}

		public IDbTransaction BeginTransaction()
		{
			return new SqlTransaction(this, Inner.BeginTransaction());
		}

		public IDbTransaction BeginTransaction(IsolationLevel il)
		{
			return new SqlTransaction(this, Inner.BeginTransaction(il));
		}

		public IDbCommand CreateCommand()
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = this;
			return cmd;
		}

		public void Dispose()
		{
			Inner.Dispose();
		}
	}

	public class SqlTransaction : IDbTransaction
	{
		private readonly SqlConnection _Connection;
		internal readonly MySqlTransaction Inner;

		internal SqlTransaction(SqlConnection connection, MySqlTransaction inner)
		{
			_Connection = connection;
			Inner = inner;
		}

		public IDbConnection Connection
		{
			get { return _Connection; }
		}

		public IsolationLevel IsolationLevel
		{
			get { return Inner.IsolationLevel; }
		}

		public void Commit()
		{
			Inner.Commit();
		}

		public void Rollback()
		{
			Inner.Rollback();
		}

		public void Dispose()
		{
			Inner.Dispose();
		}
	}
}
