// Stand-in for the SQL Server client's command and parameters (DBAL.SQL.Client.SqlCommand,
// SqlParameter): runs the T-SQL text, rewritten by TSql, on MariaDB through MySqlConnector.
using System;
using System.Collections;
using System.Data;
using MySqlConnector;

namespace DBAL.SQL.Client
{
	public class SqlCommand : IDbCommand
	{
		private readonly SqlParameterCollection _Parameters = new SqlParameterCollection();
		private MySqlCommand _Running;

		public string CommandText { get; set; }
		public int CommandTimeout { get; set; }
		public CommandType CommandType { get; set; }
		public IDbConnection Connection { get; set; }
		public IDbTransaction Transaction { get; set; }
		public UpdateRowSource UpdatedRowSource { get; set; }

		public SqlCommand()
		{
			CommandText = "";
			CommandTimeout = 30;
			CommandType = CommandType.Text;
			UpdatedRowSource = UpdateRowSource.None;
		}

		public SqlParameterCollection Parameters
		{
			get { return _Parameters; }
		}

		IDataParameterCollection IDbCommand.Parameters
		{
			get { return _Parameters; }
		}

		public IDbDataParameter CreateParameter()
		{
			return new SqlParameter();
		}

		// The physical connection: a SqlConnection, or the one behind another IDbConnection
		private SqlConnection SqlConnection
		{
			get
			{
				SqlConnection c = Connection as SqlConnection;
				if (c == null && Connection != null)
				{
					SqlCommand probe = Connection.CreateCommand() as SqlCommand;
					if (probe != null)
						c = probe.Connection as SqlConnection;
				}
				if (c == null)
					throw new InvalidOperationException("SqlCommand: Connection ist nicht gesetzt.");
				return c;
			}
		}

		private MySqlCommand Prepare(out MySqlCommand cmd)
		{
			SqlConnection c = SqlConnection;
			// CommandType is not passed on here, so a StoredProcedure command runs as plain text,
			// unlike SqlClient, which calls the named procedure.
			cmd = new MySqlCommand(TSql.Rewrite(CommandText), c.Inner);
			SqlTransaction t = Transaction as SqlTransaction;
			if (t != null)
				cmd.Transaction = t.Inner;
			cmd.CommandTimeout = CommandTimeout;
			foreach (SqlParameter p in _Parameters)
			{
				// Ausgabeparameter (SET @Name = ... im Text) bleiben Sitzungsvariablen; CopyOutput liest sie danach
				if (p.Direction == ParameterDirection.Output)
					continue;
				MySqlParameter mp = new MySqlParameter(p.ParameterName, p.Value == null ? DBNull.Value : p.Value);
				mp.Direction = p.Direction;
				cmd.Parameters.Add(mp);
			}
			_Running = cmd;
			return cmd;
		}

		private void CopyOutput(MySqlCommand cmd)
		{
			foreach (SqlParameter p in _Parameters)
			{
				if (p.Direction != ParameterDirection.Output)
					continue;
				using (MySqlCommand get = new MySqlCommand("SELECT " + p.ParameterName, cmd.Connection))
				{
					get.Transaction = cmd.Transaction;
					p.Value = get.ExecuteScalar();
				}
			}
		}

		public int ExecuteNonQuery()
		{
			if (Backup.Execute(this, SqlConnection))
				return -1;
			MySqlCommand cmd;
			using (Prepare(out cmd))
			{
				int n = cmd.ExecuteNonQuery();
				CopyOutput(cmd);
				return n;
			}
		}

		public object ExecuteScalar()
		{
			MySqlCommand cmd;
			using (Prepare(out cmd))
			{
				object o = cmd.ExecuteScalar();
				CopyOutput(cmd);
				// SQL Server gibt COUNT(*) und Rechnungen mit int als int zurück, MariaDB als BIGINT
				if (o is long && (long)o >= int.MinValue && (long)o <= int.MaxValue)
					o = (int)(long)o;
				return o;
			}
		}

		public IDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		/// <summary>
		/// Output parameters get no value on this path, unlike SqlClient, which fills them once the
		/// reader is closed.
		/// </summary>
		public IDataReader ExecuteReader(CommandBehavior behavior)
		{
			MySqlCommand cmd;
			Prepare(out cmd);
			return cmd.ExecuteReader(behavior);
		}

		/// <summary>
		/// This does nothing here, while SqlClient's Prepare readies the command on the server
		/// first; commands still run unprepared.
		/// </summary>
		public void Prepare()
		{
		}

		public void Cancel()
		{
			if (_Running != null)
				_Running.Cancel();
		}

		public void Dispose()
		{
		}
	}

	public class SqlParameter : IDbDataParameter
	{
		public string ParameterName { get; set; }
		public SqlDbType SqlDbType { get; set; }
		public DbType DbType { get; set; }
		public int Size { get; set; }
		public string SourceColumn { get; set; }
		public DataRowVersion SourceVersion { get; set; }
		public ParameterDirection Direction { get; set; }
		public bool IsNullable { get; set; }
		public byte Precision { get; set; }
		public byte Scale { get; set; }
		public object Value { get; set; }

		public SqlParameter()
		{
			ParameterName = "";
			SourceColumn = "";
			SourceVersion = DataRowVersion.Current;
			Direction = ParameterDirection.Input;
		}

		/// <summary>
		/// SqlDbType is not inferred from the value here, as SqlClient does, so it keeps the enum's
		/// default.
		/// </summary>
		public SqlParameter(string parameterName, object value) : this()
		{
			ParameterName = parameterName;
			Value = value;
		}

		public SqlParameter(string parameterName, SqlDbType dbType) : this()
		{
			ParameterName = parameterName;
			SqlDbType = dbType;
		}

		public SqlParameter(string parameterName, SqlDbType dbType, int size) : this(parameterName, dbType)
		{
			Size = size;
		}

		public SqlParameter(string parameterName, SqlDbType dbType, int size, string sourceColumn) : this(parameterName, dbType, size)
		{
			SourceColumn = sourceColumn;
		}

		public override string ToString()
		{
			return ParameterName;
		}
	}

	public class SqlParameterCollection : ArrayList, IDataParameterCollection
	{
		public object this[string parameterName]
		{
			get { return this[IndexOf(parameterName)]; }
			set { this[IndexOf(parameterName)] = value; }
		}

		public bool Contains(string parameterName)
		{
			return IndexOf(parameterName) >= 0;
		}

		public int IndexOf(string parameterName)
		{
			for (int i = 0; i < Count; i++)
				if (string.Compare(((SqlParameter)this[i]).ParameterName, parameterName, true) == 0)
					return i;
			return -1;
		}

		public void RemoveAt(string parameterName)
		{
			RemoveAt(IndexOf(parameterName));
		}
	}
}
