/*
 * Implements IDataAdapter and IDbDataAdapter by passing each member to an inner SqlDataAdapter
 * from DBAL.SQL.Client that the constructor creates. The constructor gives all four commands the
 * same connection and a 300-second timeout; callers then set command text and parameters through
 * the command properties. When filling fails, both Fill overloads clear the DataSet or table they
 * were given and rethrow, so no partial rows stay behind.
 */
using System;
using System.Data;
using DBAL.SQL.Client;

namespace DAL.Common.DBAL
{
	public class DataAdapterBase : IDataAdapter,IDbDataAdapter
	{
		public IDbDataAdapter _DbDataAdapter=null;
		/// <summary>
		/// The bare throw rethrows the original exception with its stack trace after the partial
		/// rows are cleared.
		/// </summary>
		public int Fill(DataSet dataSet)
		{
			try
			{
				return _DbDataAdapter.Fill(dataSet);
			}
			catch(Exception)
			{
				dataSet.Clear();
				throw;
			}
		}
			
		/// <summary>
		/// The passed table is not filled: the query goes into a new DataSet and its first table is
		/// returned instead, so callers must use the return value. The argument comes back only
		/// when the query yields no tables.
		/// </summary>
		public DataTable Fill(DataTable dataTable)
		{
			try
			{
				DataSet ds=new DataSet();
				
				int fillresult=_DbDataAdapter.Fill(ds);
				
				if (ds.Tables.Count!=0)
					dataTable=ds.Tables[0];
				
				return dataTable;
			}
			catch(Exception)
			{						
				dataTable.Clear();
				throw;
			}
		}

		public DataTable[] FillSchema(DataSet dataSet,SchemaType schemaType)
		{
			return _DbDataAdapter.FillSchema(dataSet ,schemaType );
		}

		public IDataParameter[] GetFillParameters()
		{
			return _DbDataAdapter.GetFillParameters();
		}

		public int Update(DataSet dataSet)
		{
			return _DbDataAdapter.Update(dataSet);
		}
		/// <summary>
		/// A standalone table is updated directly through the DbDataAdapter cast. A table inside a
		/// DataSet updates the whole DataSet, which also sends pending changes in its other tables.
		/// </summary>
		public int Update(DataTable dataTable)
		{
			if(dataTable.DataSet == null)
				return ((System.Data.Common.DbDataAdapter)_DbDataAdapter).Update(dataTable);
			return _DbDataAdapter.Update(dataTable.DataSet);
		}
		public MissingMappingAction MissingMappingAction
		{
			get
			{
				return _DbDataAdapter.MissingMappingAction ;
			}
			set
			{
				_DbDataAdapter.MissingMappingAction = value;
			}
		}
		public MissingSchemaAction MissingSchemaAction
		{
			get
			{
				return _DbDataAdapter.MissingSchemaAction;
			}
			set
			{
				_DbDataAdapter.MissingSchemaAction=value;
			}
		}

		public ITableMappingCollection TableMappings
		{
			get
			{
				return _DbDataAdapter.TableMappings;
			}
		}

		public IDbCommand SelectCommand
		{
			get
			{
				return _DbDataAdapter.SelectCommand;
			}
			set
			{
				_DbDataAdapter.SelectCommand=value;
			}
		}

		public IDbCommand InsertCommand
		{
			get
			{
				return _DbDataAdapter.InsertCommand;
			}
			set
			{
				_DbDataAdapter.InsertCommand=value;
			}
		}


		public IDbCommand UpdateCommand
		{
			get
			{
				return _DbDataAdapter.UpdateCommand;
			}
			set
			{
				_DbDataAdapter.UpdateCommand=value;
			}
		}

		public IDbCommand DeleteCommand
		{
			get
			{
				return _DbDataAdapter.DeleteCommand;
			}
			set
			{
				_DbDataAdapter.DeleteCommand=value;
			}
		}

		/// <summary>
		/// Every command shares the one connection passed in; the adapter neither opens nor owns it
		/// here.
		/// </summary>
		public DataAdapterBase(IDbConnection DbConnection)
		{
			_DbDataAdapter = new SqlDataAdapter();
			_DbDataAdapter.InsertCommand = new SqlCommand();
			_DbDataAdapter.SelectCommand = new SqlCommand();
			_DbDataAdapter.UpdateCommand = new SqlCommand();
			_DbDataAdapter.DeleteCommand = new SqlCommand();

			_DbDataAdapter.InsertCommand.Connection = DbConnection;
			_DbDataAdapter.SelectCommand.Connection = DbConnection;
			_DbDataAdapter.UpdateCommand.Connection = DbConnection;
			_DbDataAdapter.DeleteCommand.Connection = DbConnection;
			
			_DbDataAdapter.InsertCommand.CommandTimeout = 300;
			_DbDataAdapter.SelectCommand.CommandTimeout = 300;
			_DbDataAdapter.UpdateCommand.CommandTimeout = 300;
			_DbDataAdapter.DeleteCommand.CommandTimeout = 300;
		}

	}
}
