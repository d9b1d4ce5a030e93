using System;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Kontakt.DBAL;

namespace DAL.Kontakt
{
	#region enum
	/// <summary>
	/// Die Sortierungen der Adresslisten. Die übrigen Namen setzen die Dateien an Nummernfeldern
	/// (Suchbegriff und Nachname eingeschlossen); sie stehen für die Sortierung nach der Nummer.
	/// </summary>
	public enum KontaktViewListSortColumns
	{
		Nummer,
		MatchCode,
		PLZ,
		Kontaktnummer = Nummer,
		KontaktNummer = Nummer,
		KontaktNr = Nummer,
		Kundennummer = Nummer,
		Number = Nummer,
		Verwaltungsnummer = Nummer,
		Konto = Nummer,
		ID = Nummer,
		Nachname = Nummer,
		Suchbegriff = Nummer,
		sortcolumns_kontaktnummer = Nummer,
		Matchcode = MatchCode,
		sortcolumns_plz = PLZ
	};

	/// <summary>
	/// Welche Adressen eine Liste zeigt (Spalte Art der Adresstabelle).
	/// </summary>
	public enum Adressart { Alle, Kunden, Lieferanten, Vertreter };
	#endregion

	/// <summary>
	/// Die Adressen der Firma, alle oder die einer Art.
	/// </summary>
	public class KontaktViewList : DALItemViewList
	{
		public KontaktViewList(KontaktViewDataAdapter DataAdapter, Adressart Adressart)
			: base(Leser(DataAdapter, Adressart), typeof(KontaktItemView))
		{
		}

		private static IDALItemViewReader Leser(KontaktViewDataAdapter DataAdapter, Adressart Adressart)
		{
			DALItemViewReader Reader = new DALItemViewReader(DataAdapter);
			switch(Adressart)
			{
				case Adressart.Kunden:
					Reader.RowFilter = "Art = 'K'";
					break;
				case Adressart.Lieferanten:
					Reader.RowFilter = "Art = 'L'";
					break;
				case Adressart.Vertreter:
					Reader.RowFilter = "Art = 'V'";
					break;
			}
			return Reader;
		}

		// Die Spalte, nach der eine Sortierung zuerst sortiert
		private static string Spalte(KontaktViewListSortColumns SortColumn)
		{
			switch(SortColumn)
			{
				case KontaktViewListSortColumns.MatchCode:
					return "MatchCode";
				case KontaktViewListSortColumns.PLZ:
					return "PLZ";
				default:
					return "Nummer";
			}
		}

		// Der Index der (ersten) Adresse mit dem Wert in der Spalte der Sortierung (KontaktViewListSortColumns)
		public override int IndexOf(object Column, object Value, bool MatchExact)
		{
			if(Column is KontaktViewListSortColumns)
				return base.IndexOf(Spalte((KontaktViewListSortColumns)Column), Value, MatchExact);
			return base.IndexOf(Column, Value, MatchExact);
		}

		public int IndexOf(Guid ID)
		{
			return base.IndexOf("ID", ID, true);
		}

		// Die Adresse mit der ID; KontaktItemView.KeineAdresse, wenn sie nicht in der Liste steht
		public KontaktItemView this[Guid ID]
		{
			get
			{
				if(ID == Guid.Empty)
					return KontaktItemView.KeineAdresse;
				int Index = IndexOf(ID);
				if(Index == -1)
					return KontaktItemView.KeineAdresse;
				return (KontaktItemView)this[Index];
			}
		}
	}
}
