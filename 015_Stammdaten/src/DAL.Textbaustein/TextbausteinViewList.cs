using System;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Textbaustein.DBAL;

namespace DAL.Textbaustein
{
	public enum TextbausteinViewListSortColumns { Kennung, Bezeichnung };

	/// <summary>
	/// Die Textbausteine der Firma, nach Kennung und Nummer sortiert.
	/// </summary>
	public class TextbausteinViewList : DALItemViewList
	{
		public TextbausteinViewList(TextbausteinViewDataAdapter DataAdapter)
			: base(new DALItemViewReader(DataAdapter), typeof(TextbausteinItemView))
		{
		}

		// Der Textbaustein mit der ID; Standardwerte.KeinText, wenn es ihn nicht gibt
		public TextbausteinItemView this[Guid ID]
		{
			get
			{
				int Index = IndexOf("ID", ID, true);
				// A missing ID never gives null here; it yields KeinText.
				if(Index == -1)
					return DAL.Stammdaten.Standardwerte.KeinText;
				return (TextbausteinItemView)this[Index];
			}
		}
	}
}
