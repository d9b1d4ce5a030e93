using System;
using System.Collections;
using System.Data;
using DAL.Common;

namespace DAL.Artikel
{
	/// <summary>
	/// Die Zeilen einer Untertabelle eines Artikels (Einkaufspreise, Preislisteneinträge, Fremdsprachen).
	/// Add nimmt eine neue Zeile in die Tabelle des Artikels auf; Artikel.Update schreibt sie.
	/// </summary>
	public class ArtikelDatenListe : IEnumerable
	{
		private readonly ArrayList _Liste = new ArrayList();

		public void Add(DALItemRow Item)
		{
			if(Item.Row.RowState == DataRowState.Detached)
				Item.Row.Table.Rows.Add(Item.Row);
			if(!_Liste.Contains(Item))
				_Liste.Add(Item);
		}

		public IEnumerator GetEnumerator()
		{
			return _Liste.GetEnumerator();
		}
	}
}
