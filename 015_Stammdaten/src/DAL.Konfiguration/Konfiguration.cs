using System;
using System.Data;
using DAL.Common;
using DAL.Konfiguration.DBAL;

namespace DAL.Konfiguration
{
	/// <summary>
	/// Eine Programmeinstellung der Firma zum Lesen und Ändern, gefunden an ihrer Art und Nummer
	/// (z.B. die letzte Belegnummer einer Belegart, die Belegeinstellung einer Auftragsart).
	/// Leer (Empty), wenn die Firma sie nicht hat.
	/// </summary>
	public class Konfiguration : DALItem
	{
		public Konfiguration(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(new KonfigurationDataAdapter(DbConnection, Tabellennamen))
		{
		}

		public void Refresh(KonfigurationKennung Art, int Nummer)
		{
			Clear();
			((KonfigurationDataAdapter)da).SetupFetch(KonfigurationItemView.Tabellenkennung(Art), Nummer);
			if(Fill())
				Attach(new KonfigurationItem(DefaultTable.Rows[0]));
		}

		// Eine neue Einstellung nach der Vorlage (KonfigurationItemView.StandardKonfigurationen) mit der Nummer;
		// Update legt sie an
		public void New(KonfigurationItemView Vorlage, int Nummer)
		{
			Clear();
			((KonfigurationDataAdapter)da).SetupFetch(Vorlage.Kennung, Nummer);
			FillSchema();
			DataRow dr = DefaultTable.NewRow();
			dr["ID"] = Guid.NewGuid();
			dr["Kennung"] = Vorlage.Kennung;
			dr["Nummer"] = Nummer;
			dr["Sprache"] = 0;
			dr["Wert"] = Vorlage.Wert;
			Attach(new KonfigurationItem(dr));
		}

		public static implicit operator KonfigurationItem(Konfiguration obj)
		{
			return obj == null ? null : (KonfigurationItem)obj._DALItem;
		}
	}
}
