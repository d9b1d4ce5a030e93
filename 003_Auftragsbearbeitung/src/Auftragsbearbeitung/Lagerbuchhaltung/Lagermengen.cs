/*
 * Provides read-only stock quantities per warehouse and production ID. LagermengenItemView copies
 * three columns out of a DataRow. LagermengenViewList builds its views through
 * LagermengenViewDataAdapter for an article ID, from an adapter supplied by the caller, or from an
 * existing DataTable. The two-argument constructor passes true for the zero-stock flag.
 */
using System;
using System.Data;

using DBAL.SQL.Client;

namespace DAL.Lagerbuchhaltung
{
	public class LagermengenItemView:DAL.Common.DALItemView
	{
		public readonly int Lagernummer;
		public readonly string ProduktionsID;
		public readonly double Bestand;

		public LagermengenItemView(DataRow drLagermengen)
			:base (drLagermengen)
		{
			// These direct casts throw if a column holds DBNull or a value of a different type.
			Lagernummer=(int)drLagermengen["Lagernummer"];
			ProduktionsID=(string)drLagermengen["ProduktionsID"];
			Bestand=(double)drLagermengen["Bestand"];
		}

	}
	public class LagermengenViewList:DAL.Common.DALItemViewList
	{
		public LagermengenViewList(DAL.Stammdaten.FirmenStammdaten Firmenstammdaten, string ArtikelID, bool MitBestand0)
			:base(new DAL.Common.DBAL.DALItemViewReader(new DAL.Lagerbuchhaltung.DBAL.LagermengenViewDataAdapter(Firmenstammdaten.Database.ServerConnection, Firmenstammdaten.Tabellennamen, ArtikelID, MitBestand0)), typeof(LagermengenItemView))
		{
		}


		public LagermengenViewList(DAL.Stammdaten.FirmenStammdaten Firmenstammdaten, string ArtikelID)
			:base(new DAL.Common.DBAL.DALItemViewReader(new DAL.Lagerbuchhaltung.DBAL.LagermengenViewDataAdapter(Firmenstammdaten.Database.ServerConnection, Firmenstammdaten.Tabellennamen, ArtikelID, true)), typeof(LagermengenItemView))
		{
		}

		public LagermengenViewList(DAL.Lagerbuchhaltung.DBAL.LagermengenViewDataAdapter da)
			:base(new DAL.Common.DBAL.DALItemViewReader(da), typeof(LagermengenItemView))
		{
		}
		public LagermengenViewList(System.Data.DataTable dt) : base(dt, typeof(LagermengenItemView)) { }
		public override int IndexOf(object Column, object Value, bool MatchExact)
		{
			// The column key is first translated through the adapter's ColumnNames map, and the
			// mapped name is passed to the base lookup.
			return base.IndexOf(DAL.Lagerbuchhaltung.DBAL.LagermengenViewDataAdapter.ColumnNames[Column] as string, Value, MatchExact);
		}
	}
}
