/*
 * Wraps the adapter's table in a filtered, sorted DataView and answers row access, counts,
 * uniqueness checks and position searches against it. Each member that reads rows first calls
 * RefreshIfEmpty, which asks the adapter to reload and then rebuilds the view whenever no view
 * exists or it holds no rows. The sort key is a key into the adapter's _SortColumns, turned into a
 * sort expression when the view is built or the key changes. The row filter is kept in a field so
 * a rebuilt view gets it again.
 */
using System;
using System.Data;

namespace DAL.Common.DBAL
{
	public sealed class DALItemViewReader : IDALItemViewReader
	{
		private DataView dv;

		private DALItemViewDataAdapter da;
		private object _SortColumn;
		private string _RowFilter = "";
		
		/// <summary>
		/// A view left empty by a filter that matches no rows also counts as empty, so such a view
		/// is reloaded and rebuilt on every call.
		/// </summary>
		private void RefreshIfEmpty()
		{
			if(dv == null || dv.Count==0)
			{
				da.RefreshIfEmpty();
				dv = new DataView(da.dt,this._RowFilter,(string)da._SortColumns[this._SortColumn],DataViewRowState.CurrentRows);
			}
		}

		public DALItemViewReader(DALItemViewDataAdapter da)
		{
			this.da=da;
			// The reader starts out sorted by the first key of _SortColumns.
			this._SortColumn = da._SortColumns.GetKey(0);
		}

		public DataRow this[int Index]
		{
			get
			{
				RefreshIfEmpty();
				return dv[Index].Row;
			}
		}
		/// <summary>
		/// True only when exactly one row matches every value in Values, paired with ColumnNames by
		/// position; zero matches gives false, and the scan stops once a second match is found.
		/// </summary>
		public bool IsUnique(string[] ColumnNames, object[] Values)
		{
			RefreshIfEmpty();

			int Anzahl = 0;

			int[] Spalten = new int[ColumnNames.Length];

			for(int i=0; i<ColumnNames.Length; i++)
				Spalten[i] = da.dt.Columns.IndexOf(ColumnNames[i]);

			bool Check;

			for(int i=0; i<dv.Count; i++)
			{
				Check = true;
				for(int k=0; k<Spalten.Length; k++)
				{
					object Value = dv[i][Spalten[k]];

					// Int cells are compared by their string form, so a Values entry such as the
					// long 5 or the string "5" still matches the int 5.
					if(Value.GetType() == typeof(int))
					{
						try
						{
							if(Convert.ToString(Value) != Convert.ToString(Values[k]))
							{
								Check = false;
								break;
							}
						}		
						catch
						{
							Check = false;
							break;
						}
					}
					else if(!dv[i][Spalten[k]].Equals(Values[k]))
					{
						Check = false;
						break;
					}
				}
				if(Check) Anzahl++;
				if(Anzahl > 1)
				{
					break;
				}
			}
			return Anzahl == 1;
		}

		public int Count
		{
			get
			{
				RefreshIfEmpty();
				return dv.Count;
			}
		}

		public void Clear()
		{
			da.Clear();
		}

		public object SortColumn
		{
			get
			{
				return _SortColumn;
			}
			set
			{
				// A null key is ignored and the current sort stays in place.
				if(value == null) 
					return;

				// The view must exist before its Sort can be set.
				RefreshIfEmpty();
				_SortColumn = value;
				dv.Sort = (string)da._SortColumns[value];
			}
		}

		/// <summary>
		/// Returns the view index of the first exact match; without MatchExact it also stops at the
		/// first non-null row greater than Value (string, int, double or DateTime). With values 3,
		/// 7, 9 sorted ascending, searching 8 gives 2; searching 10 gives Count-1.
		/// </summary>
		public int IndexOf(string ColumnName,object Value,bool MatchExact)
		{
			RefreshIfEmpty();
			int Spalte = da.dt.Columns.IndexOf(ColumnName);
			for(int i=0; i<dv.Count; i++)
			{
				if(dv[i][Spalte].Equals(Value)) return i;
				if(!MatchExact && !(dv[i][Spalte] is DBNull))
				{
					if(Value is string && 0<((string)dv[i][Spalte]).CompareTo((string)Value)) return i;
					if(Value is int && (int)dv[i][Spalte] > (int)Value) return i;
					if(Value is double && (double)dv[i][Spalte] > (double)Value) return i;
					if(Value is DateTime && (DateTime)dv[i][Spalte] > (DateTime)Value) return i;
				}
			}
            		return MatchExact?-1:Count-1;
		}

		public string RowFilter
		{
			get
			{
				return _RowFilter;
			}
			set
			{
				// A null filter is stored as an empty string; an existing view takes the new
				// filter at once, and a later rebuild reuses the stored one.
				if (value == null) 
					_RowFilter = "";
				else 
					_RowFilter = value; 

				if (dv != null) 
					dv.RowFilter = value;
			}
		}

		/// <summary>
		/// Only hands the table name to the adapter's CheckTableVersion callback, when one is set;
		/// the view itself is not rebuilt here.
		/// </summary>
		public void Refresh()
		{
			if(da.CheckTableVersion!=null)
				da.CheckTableVersion(da.Tabellenname);
		}
	}
}
