using System;
using System.Data;
using DAL.Common.DBAL;

namespace DAL.Common
{
	/// <summary>
	/// Ein Datensatz mit seinem DataAdapter: lesen (Fill), neu anlegen (FillSchema, Attach),
	/// speichern (Update), löschen (Delete) und kopieren (Copy).
	/// </summary>
	public class DALItem : DALStateItem
	{
		protected DataAdapterBase da;
		public DataSet ds = new DataSet();
		protected DALItemRow _DALItem;

		protected DALItem()
		{
		}

		protected DALItem(DataAdapterBase da)
		{
			this.da = da;
		}

		public DataTable DefaultTable
		{
			get { return ds.Tables[0]; }
		}

		public Guid ID
		{
			get { return _DALItem.ID; }
		}

		public bool Empty
		{
			get { return _DALItem == null; }
		}

		public override DALItemState ItemState
		{
			get { return _DALItem == null ? DALItemState.Disposed : _DALItem.ItemState; }
		}

		public virtual void Clear()
		{
			_DALItem = null;
			ds = new DataSet();
			RaiseEventStateChanged();
		}

		protected void FillSchema()
		{
			da.FillSchema(ds, SchemaType.Mapped);
		}

		protected bool Fill()
		{
			return da.Fill(ds) > 0 && DefaultTable.Rows.Count > 0;
		}

		protected void Attach(DALItemRow Item)
		{
			if(Item.Row.RowState == DataRowState.Detached)
				Item.Row.Table.Rows.Add(Item.Row);
			_DALItem = Item;
			_DALItem.Changed += new EventHandler(RaiseEventStateChanged);
			RaiseEventStateChanged();
		}

		public virtual void Update()
		{
			if(Empty)
				return;
			da.Update(ds);
			RaiseEventStateChanged();
		}

		// Der Datensatz wird in der Datenbank gelöscht
		public virtual void Delete()
		{
			if(Empty)
				return;
			_DALItem.Row.Delete();
			da.Update(ds);
			Clear();
		}

		// Der Datensatz wird zu einem neuen mit neuer ID, der beim Update eingefügt wird
		public virtual void Copy()
		{
			if(Empty)
				return;
			DataRow Row = _DALItem.Row;
			if(Row.RowState != DataRowState.Added)
			{
				Row.AcceptChanges();
				Row.SetAdded();
			}
			Row["ID"] = Guid.NewGuid();
			RaiseEventStateChanged();
		}
	}
}
