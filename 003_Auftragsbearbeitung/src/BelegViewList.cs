/*
 * Holds BelegItemView entries, built either through a reader over a BelegViewDataAdapter or
 * straight from a DataTable. The uniqueness check and the index lookup both turn a sort-column
 * value into a column name via BelegViewDataAdapter.ColumnNames, then call the base list's
 * name-based overloads.
 */
using System;
using DAL.Common;
using DAL.Auftrag.DBAL;
using DAL.Common.DBAL;
using System.Data;

namespace DAL.Auftrag
{
    public class BelegViewList : DALItemViewList
    {

        public BelegViewList(BelegViewDataAdapter da)
            : base(new DALItemViewReader(da), typeof(BelegItemView))
        {
        }

        public BelegViewList(DataTable dt)
            : base(dt, typeof(BelegItemView))
        {
        }

        public bool IsUnique(BelegViewListSortColumns Column, object Value)
        {
            string[] ColumnNames;
            object[] Values;
            // If the map yields no string for this column, the as-cast passes null on as the
            // column name.
            ColumnNames = new String[1] { BelegViewDataAdapter.ColumnNames[(object)Column] as string };
            Values = new Object[1] { Value };
            return IsUnique(ColumnNames, Values);

        }

        public override int IndexOf(Object Column, Object Value, bool MatchExact)
        {
            // Column is used as the map key as given, without the object cast IsUnique applies.
            return IndexOf(BelegViewDataAdapter.ColumnNames[Column] as string,
                Value, MatchExact);
        }

    }
}
