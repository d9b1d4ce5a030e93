/*
 * Loads one text module by ID, including the four constant IDs a position takes over, and wraps
 * the row in a TextbausteinItem, which replaces those IDs with constant views. Refresh clears the
 * previous item first, so a read that finds nothing leaves the object empty. The implicit
 * conversion hands out the wrapped item.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Stammdaten;
using DBAL.SQL.Client;

namespace DAL.Textbaustein
{
	/// <summary>
	/// Ein Textbaustein der Firma, gelesen, um ihn in eine Position zu übernehmen.
	/// </summary>
	public class Textbaustein : DALItem
	{
		private readonly FirmenStammdaten _FirmenStammdaten;

		public Textbaustein(FirmenStammdaten FirmenStammdaten)
			: base(new DataAdapterBase(FirmenStammdaten.Database.ServerConnection))
		{
			_FirmenStammdaten = FirmenStammdaten;
			da.SelectCommand.CommandText = FirmenStammdaten.Tabellennamen.ReplaceTablenames(
				"SELECT ID, Kennung, Nummer, Bezeichnung, Text, Mengeneinheit, Warengruppe, Umsatzsteuerschlüssel, Erlöskonto FROM $TEXTBAUSTEINE$ WHERE ID = @ID");
		}

		// Liest den Textbaustein; die ID Guid.Empty (Standardwerte.KeinText) gibt einen leeren Textbaustein,
		// der nicht in der Tabelle steht
		public void Refresh(Guid ID)
		{
			Clear();
			da.SelectCommand.Parameters.Clear();
			da.SelectCommand.Parameters.Add(new SqlParameter("@ID", ID));
			// Guid.Empty is not looked up. FillSchema supplies the column layout, and a new row is
			// built with empty values and Guid.Empty constants, so TextbausteinItem finds a Guid
			// in each constant column.
			if(ID == Guid.Empty)
			{
				FillSchema();
				DataRow dr = DefaultTable.NewRow();
				dr["ID"] = Guid.Empty;
				dr["Kennung"] = "";
				dr["Nummer"] = 0;
				dr["Bezeichnung"] = "";
				dr["Text"] = "";
				dr["Mengeneinheit"] = Guid.Empty;
				dr["Warengruppe"] = Guid.Empty;
				dr["Umsatzsteuerschlüssel"] = Guid.Empty;
				dr["Erlöskonto"] = Guid.Empty;
				Attach(new TextbausteinItem(dr, _FirmenStammdaten.Konstanten));
				return;
			}
			// When Fill returns false, nothing is attached and the object stays cleared.
			if(Fill())
				Attach(new TextbausteinItem(DefaultTable.Rows[0], _FirmenStammdaten.Konstanten));
		}

		public static implicit operator TextbausteinItem(Textbaustein obj)
		{
			return obj == null ? null : (TextbausteinItem)obj._DALItem;
		}
	}
}
