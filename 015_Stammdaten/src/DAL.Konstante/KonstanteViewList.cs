using System;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Konstante.DBAL;

namespace DAL.Konstante
{
	/// <summary>
	/// Die Konstanten einer Art (oder alle Konstanten) der Firma, nach Nummer sortiert.
	/// </summary>
	public class KonstanteViewList : DALItemViewList
	{
		// Kennung null: alle Konstanten
		public KonstanteViewList(KonstanteViewDataAdapter DataAdapter, string Kennung)
			: base(Leser(DataAdapter, Kennung), typeof(KonstanteItemView))
		{
		}

		private static IDALItemViewReader Leser(KonstanteViewDataAdapter DataAdapter, string Kennung)
		{
			DALItemViewReader Reader = new DALItemViewReader(DataAdapter);
			if(Kennung != null)
				Reader.RowFilter = "Kennung = '" + Kennung + "'";
			return Reader;
		}

		public new KonstanteItemView this[int Index]
		{
			get { return (KonstanteItemView)base[Index]; }
		}

		// Die Konstante mit der ID; KonstanteItemView.Leer, wenn sie nicht in der Liste steht
		public KonstanteItemView this[Guid ID]
		{
			get
			{
				int Index = IndexOf("ID", ID, true);
				if(Index == -1)
					return KonstanteItemView.Leer;
				return this[Index];
			}
		}
	}
}
