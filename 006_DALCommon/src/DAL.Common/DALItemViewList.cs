/*
 * Presents the rows of an IDALItemViewReader as typed DALItemView objects. Count, sorting,
 * filtering, searching and clearing pass straight to the reader; only the indexer and enumerator
 * turn rows into views. A list built from a DataTable uses the internal table reader, which works
 * on a DataView of that table.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common.DBAL;

namespace DAL.Common
{
	/// <summary>
	/// Liste der Sichten (DALItemView) über einen IDALItemViewReader; jede Zeile wird
	/// beim Zugriff mit dem Konstruktor (DataRow) des Sichttyps erzeugt.
	/// </summary>
	public class DALItemViewList : IEnumerable
	{
		private readonly IDALItemViewReader _Reader;
		private readonly Type _DALItemViewType;
		public string Description = "";

		public DALItemViewList(IDALItemViewReader Reader, Type DALItemViewType)
		{
			_Reader = Reader;
			_DALItemViewType = DALItemViewType;
		}

		public DALItemViewList(DataTable dt, Type DALItemViewType)
			: this(new DALItemViewTableReader(dt), DALItemViewType)
		{
		}

		public int Count
		{
			get { return _Reader.Count; }
		}

		/// <summary>
		/// An index out of range returns null instead of throwing. Each access builds a new view
		/// through the type's DataRow constructor, so the type must have one, and two reads of one
		/// index give distinct objects with the same ID.
		/// </summary>
		public DALItemView this[int Index]
		{
			get
			{
				if(Index < 0 || Index >= _Reader.Count)
					return null;
				return (DALItemView)Activator.CreateInstance(_DALItemViewType, new object[] { _Reader[Index] });
			}
		}

		public object SortColumn
		{
			get { return _Reader.SortColumn; }
			set { _Reader.SortColumn = value; }
		}

		public string RowFilter
		{
			get { return _Reader.RowFilter; }
			set { _Reader.RowFilter = value; }
		}

		public void Refresh()
		{
			_Reader.Refresh();
		}

		public void Clear()
		{
			_Reader.Clear();
		}

		public bool IsUnique(string[] ColumnNames, object[] Values)
		{
			return _Reader.IsUnique(ColumnNames, Values);
		}

		public int IndexOf(string ColumnName, object Value, bool MatchExact)
		{
			return _Reader.IndexOf(ColumnName, Value, MatchExact);
		}

		// Suche nach einer Sortierspalte: die Listen setzen sie in ihren Spaltennamen um,
		// sonst heißt die Sortierspalte wie die Tabellenspalte
		public virtual int IndexOf(object Column, object Value, bool MatchExact)
		{
			return _Reader.IndexOf(Column.ToString(), Value, MatchExact);
		}

		/// <summary>
		/// Views are found by their ID in the "ID" column, exact match only; null gives -1.
		/// </summary>
		public int IndexOf(DALItemView Item)
		{
			if(Item == null)
				return -1;
			return _Reader.IndexOf("ID", Item.ID, true);
		}

		/// <summary>
		/// All views are created up front into a list, so the enumeration does not follow later
		/// changes to the reader.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			ArrayList Items = new ArrayList();
			for(int i = 0; i < Count; i++)
				Items.Add(this[i]);
			return Items.GetEnumerator();
		}
	}

	/// <summary>
	/// IDALItemViewReader über eine schon gefüllte Tabelle.
	/// </summary>
	internal class DALItemViewTableReader : IDALItemViewReader
	{
		private readonly DataView _View;

		public DALItemViewTableReader(DataTable dt)
		{
			_View = new DataView(dt);
		}

		public int Count
		{
			get { return _View.Count; }
		}

		public void Clear()
		{
			// Removes the rows from the underlying table itself, not just from this view.
			_View.Table.Rows.Clear();
		}

		/// <summary>
		/// Values are compared as strings column by column. The result is true only when exactly
		/// one row matches, so both zero and two matches give false.
		/// </summary>
		public bool IsUnique(string[] ColumnNames, object[] Values)
		{
			int Anzahl = 0;
			foreach(DataRowView r in _View)
			{
				bool Gleich = true;
				for(int k = 0; k < ColumnNames.Length; k++)
					if(Convert.ToString(r[ColumnNames[k]]) != Convert.ToString(Values[k]))
						Gleich = false;
				if(Gleich)
					Anzahl++;
			}
			return Anzahl == 1;
		}

		/// <summary>
		/// A linear search with Equals, so the value must have the column's type: a boxed int does
		/// not match a long column. Without a match, MatchExact gives -1; otherwise the last index,
		/// or -1 for an empty view.
		/// </summary>
		public int IndexOf(string ColumnName, object Value, bool MatchExact)
		{
			for(int i = 0; i < _View.Count; i++)
				if(_View[i][ColumnName].Equals(Value))
					return i;
			return MatchExact ? -1 : Count - 1;
		}

		public object SortColumn
		{
			get { return _View.Sort; }
			// A null sort column clears the sort.
			set { _View.Sort = value == null ? "" : value.ToString(); }
		}

		public DataRow this[int Index]
		{
			get { return _View[Index].Row; }
		}

		public string RowFilter
		{
			get { return _View.RowFilter; }
			set { _View.RowFilter = value; }
		}

		/// <summary>
		/// A DataView follows its table's changes by itself, so there is nothing to reload.
		/// </summary>
		public void Refresh()
		{
		}
	}
}
