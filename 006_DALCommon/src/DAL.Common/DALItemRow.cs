using System;
using System.Collections;
using System.Data;

namespace DAL.Common
{
	/// <summary>
	/// Etwas mit einem Bearbeitungszustand, der sich ändern kann.
	/// </summary>
	public abstract class DALStateItem
	{
		public event EventHandler Changed;

		// Während mehrere Spalten zusammen geändert werden, wird Changed nicht gemeldet
		protected bool SuspendEventStateChanged = false;

		public abstract DALItemState ItemState { get; }

		protected void RaiseEventStateChanged()
		{
			RaiseEventStateChanged(this, EventArgs.Empty);
		}

		protected void RaiseEventStateChanged(object sender, EventArgs e)
		{
			if(Changed != null && !SuspendEventStateChanged)
				Changed(this, e);
		}
	}

	/// <summary>
	/// Ein bearbeitbarer Datensatz: die Spalten werden über den Indexer gelesen und geschrieben.
	/// Wird einer Spalte eine Sicht (DALItemView) zugewiesen, steht ihre ID in der Zeile und
	/// der Indexer gibt die Sicht zurück.
	/// </summary>
	public class DALItemRow : DALStateItem
	{
		protected readonly DataRow _Row;
		private readonly Hashtable _Sichten = new Hashtable();
		private bool _Geändert = false;

		// Eine neue Zeile bekommt ihre ID
		public DALItemRow(DataRow dr)
		{
			_Row = dr;
			if(dr.RowState == DataRowState.Detached && dr.Table.Columns.Contains("ID") && dr["ID"] == DBNull.Value)
				dr["ID"] = Guid.NewGuid();
		}

		public DataRow Row
		{
			get { return _Row; }
		}

		public Guid ID
		{
			get { return (Guid)_Row["ID"]; }
		}

		public bool ColumnExists(string Column)
		{
			return _Row.Table.Columns.Contains(Column);
		}

		// Eine neue, noch nicht eingefügte Zeile kommt in die Tabelle, sobald sie geändert wurde
		public void AddToTableIfModifiedAndDetached(DataTable Table)
		{
			if(_Row.RowState == DataRowState.Detached && _Geändert)
				Table.Rows.Add(_Row);
		}

		public object this[string Column]
		{
			get
			{
				if(_Sichten.Contains(Column))
					return _Sichten[Column];
				return _Row[Column];
			}
			set
			{
				DALItemView Sicht = value as DALItemView;
				if(Sicht != null)
				{
					_Sichten[Column] = Sicht;
					value = Sicht.ID;
				}
				else if(value == null && _Sichten[Column] is DALItemView)
				{
					// keine Sicht: die leere Sicht ihrer Art, die Spalte zeigt auf keine (Guid.Empty)
					_Sichten[Column] = ((DALItemView)_Sichten[Column]).LeereSicht;
					value = Guid.Empty;
				}
				else
					_Sichten.Remove(Column);
				object Alt = _Row[Column];
				_Row[Column] = value == null ? DBNull.Value : value;
				if(!Alt.Equals(_Row[Column]))
				{
					_Geändert = true;
					RaiseEventStateChanged();
				}
			}
		}

		public void AcceptChanges()
		{
			// eine neue Zeile bleibt geändert, bis sie in der Tabelle steht (AddToTableIfModifiedAndDetached)
			if(_Row.RowState == DataRowState.Detached)
				return;
			_Row.AcceptChanges();
			_Geändert = false;
			RaiseEventStateChanged();
		}

		public override DALItemState ItemState
		{
			get
			{
				switch(_Row.RowState)
				{
					case DataRowState.Detached:
					case DataRowState.Added:
						return DALItemState.Added;
					case DataRowState.Deleted:
						return DALItemState.Deleted;
					case DataRowState.Modified:
						return DALItemState.Modified;
					default:
						return DALItemState.Unchanged;
				}
			}
		}
	}
}
