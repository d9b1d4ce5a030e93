using System;
using System.Data;
using DAL.Common;
using DAL.Konstante;
using DAL.Stammdaten;

namespace DAL.Artikel
{
	/// <summary>
	/// Der Verkaufspreis eines Artikels in einer Preisliste ab einem Datum (eine Zeile von $PREISLISTEN$).
	/// Ein neuer Eintrag ist Detached, bis er mit Artikel.Preislisten.Add aufgenommen wird.
	/// </summary>
	public class PreislisteItem : DALItemRow
	{
		public PreislisteItem(DataRow drPreisliste, FirmenStammdaten FirmenStammdaten) : base(drPreisliste)
		{
			KonstanteViewList Alle = FirmenStammdaten.Konstanten.Alle;
			this["Preisliste"] = Alle[(Guid)this["Preisliste"]];
			this["VerrechnungsmengeEinheit"] = Alle[(Guid)this["VerrechnungsmengeEinheit"]];
			AcceptChanges();
		}

		public KonstanteItemView Preisliste
		{
			get { return (KonstanteItemView)this["Preisliste"]; }
		}

		public DateTime GültikkeitAb
		{
			get { return (DateTime)this["GültikkeitAb"]; }
			set { this["GültikkeitAb"] = value; }
		}

		public double Verkaufspreis
		{
			get { return (double)this["Verkaufspreis"]; }
			set { this["Verkaufspreis"] = value; }
		}

		public double Verrechnungsmenge
		{
			get { return (double)this["Verrechnungsmenge"]; }
		}

		public KonstanteItemView VerrechnungsmengeEinheit
		{
			get { return (KonstanteItemView)this["VerrechnungsmengeEinheit"]; }
		}

		public bool Detached
		{
			get { return Row.RowState == DataRowState.Detached; }
		}
	}
}
