/*
 * Defines access to a filtered, sortable set of DataRows: count, index lookup, uniqueness checks,
 * clear and refresh.
 */
using System;
using System.Data;

namespace DAL.Common.DBAL
{
	#region Interfaces
	public interface IDALItemViewReader
	{
		int Count{get;}
		void Clear();
		bool IsUnique(string[] ColumnNames,object[] Values);
		int IndexOf(string ColumnName,object Value,bool MatchExact);
		object SortColumn{get;set;}
		DataRow this[int Index]{get;}
		string RowFilter{get;set;}
		void Refresh();
	}
	#endregion
}
