using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Kontakt.DBAL
{
	/// <summary>
	/// Liest die Adresstabelle der Firma ($ADRESSEN$) für die Adresslisten, ohne die Zeile der
	/// Adresse Guid.Empty (KontaktItemView.KeineAdresse).
	/// </summary>
	public class KontaktViewDataAdapter : DALItemViewDataAdapter
	{
		public KontaktViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: this(DbConnection, Tabellennamen, true)
		{
		}

		// OhneGelöschte false: auch die gelöschten Adressen (z.B. für die Personenkonten der FIBU)
		public KontaktViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, bool OhneGelöschte)
			: base(DbConnection, Tabellennamen.Adressen, Sortierung())
		{
			string Sql = "SELECT ID, Nummer, MatchCode, Art, Titel, Anrede, Zuname, Vorname, Name2, Name3, Strasse, Land, PLZ, Ort, " +
				"Telefon, Mobiltelefon, Fax FROM $ADRESSEN$ WHERE ID <> '" + Guid.Empty.ToString() + "'";
			if(OhneGelöschte)
				Sql += " AND Gelöscht = 0";
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(Sql);
		}

		private static SortedList Sortierung()
		{
			SortedList SortColumns = new SortedList();
			SortColumns.Add(KontaktViewListSortColumns.Nummer, "Nummer");
			SortColumns.Add(KontaktViewListSortColumns.MatchCode, "MatchCode, Nummer");
			SortColumns.Add(KontaktViewListSortColumns.PLZ, "PLZ, Ort, Nummer");
			return SortColumns;
		}
	}
}
