/*
 * Loads one table on demand through a DataAdapterBase into a private DataSet and returns its rows
 * by index. It reloads only when the table is missing or has no rows. Clear empties the rows, so
 * the next indexed read triggers a fresh fill.
 */
using System;
using System.Collections;
using System.Data;

namespace DAL.Common.DBAL
{
	public abstract class DALItemViewDataAdapter
	{
		public readonly SortedList _SortColumns;
		
		protected DataAdapterBase da;
		public string Tabellenname ;

		private DataSet ds = new DataSet();
		public DataTable dt=null;

		public int Tabellenversion = 0;
		public CheckTableVersionHandler CheckTableVersion;
		
		protected DALItemViewDataAdapter(IDbConnection DbConnection,
		string Tabellenname,
		SortedList SortColumns)
		{
			da = new DataAdapterBase(DbConnection);
			this.Tabellenname = Tabellenname;
			_SortColumns =  SortColumns;
		}
		
		public void RefreshIfEmpty()
		{
			if (dt!=null && dt.Rows.Count!=0)
				return;

			if(dt != null)
				dt.Rows.Clear();

			da.Fill(ds);
			
			// dt is taken from the DataSet's first table only on the first fill and is never
			// reassigned afterwards.
			if(dt==null)
				dt = ds.Tables[0];
		}
		public void Clear()
		{
			// With no rows left, the next indexer access goes through RefreshIfEmpty and fills
			// again.
			if(dt != null)
				dt.Rows.Clear();
		}
		public DataRow this[int Index]
		{
			get
			{
				RefreshIfEmpty();
				return dt.Rows[Index];
			}
		}
	}
}
