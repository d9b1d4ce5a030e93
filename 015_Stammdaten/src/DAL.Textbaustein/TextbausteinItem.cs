using System;
using System.Data;
using DAL.Common;
using DAL.Konstante;
using DAL.Stammdaten;

namespace DAL.Textbaustein
{
	/// <summary>
	/// Ein Textbaustein mit seinem Text und den Konstanten, die eine Position aus ihm übernimmt
	/// (Mengeneinheit, Warengruppe, Umsatzsteuerschlüssel, Erlöskonto; Spalten mit der ID der Konstante).
	/// </summary>
	public class TextbausteinItem : DALItemRow
	{
		public TextbausteinItem(DataRow drTextbaustein, Konstanten Konstanten) : base(drTextbaustein)
		{
			KonstanteViewList Alle = Konstanten.Alle;
			this["Mengeneinheit"] = Alle[(Guid)this["Mengeneinheit"]];
			this["Warengruppe"] = Alle[(Guid)this["Warengruppe"]];
			this["Umsatzsteuerschlüssel"] = Alle[(Guid)this["Umsatzsteuerschlüssel"]];
			this["Erlöskonto"] = Alle[(Guid)this["Erlöskonto"]];
			AcceptChanges();
		}

		public string Text
		{
			get { return (string)this["Text"]; }
		}

		public KonstanteItemView Mengeneinheit
		{
			get { return (KonstanteItemView)this["Mengeneinheit"]; }
		}

		public KonstanteItemView Warengruppe
		{
			get { return (KonstanteItemView)this["Warengruppe"]; }
		}

		public KonstanteItemView Umsatzsteuerschlüssel
		{
			get { return (KonstanteItemView)this["Umsatzsteuerschlüssel"]; }
		}

		public KonstanteItemView Erlöskonto
		{
			get { return (KonstanteItemView)this["Erlöskonto"]; }
		}
	}
}
