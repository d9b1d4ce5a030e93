using System;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Artikel.DBAL;

namespace DAL.Artikel
{
	/// <summary>
	/// Sortierungen (und Suchspalten der Artikelfelder) der Artikelliste. Die Masken schreiben
	/// dieselbe Spalte verschieden (ArtikelNr, ARTIKELNUMMER, Nummer, VonNummer, ArtikelnummerNumber,
	/// ArtikelnummerName meinen die Artikelnummer, MatchCode/MATCHCODE den Matchcode,
	/// BEZEICHNUNG/Bezeichnung1 die Bezeichnung); jeder Name hat einen eigenen Wert, damit sein
	/// Name (ToString) eindeutig bleibt, und ArtikelViewDataAdapter führt ihn auf dieselbe Spalte.
	/// </summary>
	public enum ArtikelViewListSortColumns
	{
		Artikelnummer,
		Matchcode,
		Bezeichnung,
		Artikelcode,
		ArtikelNr,
		ARTIKELNUMMER,
		Nummer,
		VonNummer,
		ArtikelnummerNumber,
		ArtikelnummerName,
		MatchCode,
		MATCHCODE,
		BEZEICHNUNG,
		Bezeichnung1
	}

	/// <summary>
	/// Die Artikel der Firma, aus der einmal gelesenen Artikeltabelle; wahlweise nur die Artikel
	/// mit Einzelstückverwaltung (Stücklängen) und nur die aktiven, nicht gelöschten Artikel.
	/// </summary>
	public class ArtikelViewList : DALItemViewList
	{
		public ArtikelViewList(ArtikelViewDataAdapter DataAdapter, bool NurEinzelstückverwaltung, bool NurAktive)
			: base(Leser(DataAdapter, NurEinzelstückverwaltung, NurAktive), typeof(ArtikelItemView))
		{
			Description = "Artikel";
		}

		private static IDALItemViewReader Leser(ArtikelViewDataAdapter DataAdapter, bool NurEinzelstückverwaltung, bool NurAktive)
		{
			DALItemViewReader Reader = new DALItemViewReader(DataAdapter);
			string Filter = "";
			if(NurEinzelstückverwaltung)
				Filter = "EinzelstueckVerwaltung = true";
			if(NurAktive)
				Filter += (Filter == "" ? "" : " AND ") + "Aktiv = true AND Gelöscht = false";
			Reader.RowFilter = Filter;
			return Reader;
		}

		// Der Artikel mit der ID; ArtikelItemView.KeinArtikel, wenn er nicht in der Liste steht
		public ArtikelItemView this[Guid ID]
		{
			get
			{
				int Index = IndexOf("ID", ID, true);
				if(Index == -1)
					return ArtikelItemView.KeinArtikel;
				return (ArtikelItemView)this[Index];
			}
		}

		// Suche in der Spalte einer Sortierung (oder der Spalte mit dem Namen); eine Artikelnummer
		// wird wie angezeigt angegeben
		public override int IndexOf(object Column, object Value, bool MatchExact)
		{
			string Spalte = Column as string;
			if(Spalte == null)
				Spalte = (string)ArtikelViewDataAdapter.ColumnNames[Column];
			if(Spalte == "Artikelnummer" && Value is string)
				Value = ArtikelnummerConverter.ToDBValue((string)Value);
			return IndexOf(Spalte, Value, MatchExact);
		}
	}
}
