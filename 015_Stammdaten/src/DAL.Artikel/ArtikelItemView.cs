using System;
using System.Data;
using DAL.Common;

namespace DAL.Artikel
{
	/// <summary>
	/// Ein Artikel der Firma in den Artikellisten (Tabelle $ARTIKEL$): Nummer (wie in der Datenbank
	/// und wie angezeigt), Matchcode, Bezeichnung, Artikelcode, Warengruppe (ihre Bezeichnung) und
	/// ob er aktiv ist. Zwei Sichten sind gleich (==), wenn ihre IDs gleich sind.
	/// </summary>
	public class ArtikelItemView : DALItemView
	{
		public readonly string ArtikelnummerDB;
		public readonly string ArtikelnummerView;
		public readonly string MatchCode;
		public readonly string Bezeichnung;
		public readonly string Artikelcode;
		public readonly string Warengruppe;
		public readonly bool Aktiv;

		// Kein Artikel: eine Position oder Bewegung ohne Artikel (Spalte ArtikelID = Guid.Empty)
		public static readonly ArtikelItemView KeinArtikel = new ArtikelItemView();

		// Eine Zeile der Artikelliste oder der Artikeltabelle selbst (dort ist die Warengruppe die ID der Konstante)
		public ArtikelItemView(DataRow dr) : base(dr)
		{
			ArtikelnummerDB = (string)dr["Artikelnummer"];
			ArtikelnummerView = ArtikelnummerConverter.ToView(ArtikelnummerDB);
			MatchCode = (string)dr["MatchCode"];
			Bezeichnung = (string)dr["Bezeichnung"];
			Artikelcode = (string)dr["Artikelcode"];
			Warengruppe = Convert.ToString(dr["Warengruppe"]);
			Aktiv = (bool)dr["Aktiv"];
		}

		public ArtikelItemView(ArtikelItem Item) : base((Guid)Item.Row["ID"])
		{
			ArtikelnummerDB = (string)Item.Row["Artikelnummer"];
			ArtikelnummerView = ArtikelnummerConverter.ToView(ArtikelnummerDB);
			MatchCode = (string)Item.Row["MatchCode"];
			Bezeichnung = Item.Bezeichnung;
			Artikelcode = Item.ArtikelCode;
			Warengruppe = Item.Warengruppe.Bezeichnung;
			Aktiv = (bool)Item.Row["Aktiv"];
		}

		private ArtikelItemView() : base(Guid.Empty)
		{
			ArtikelnummerDB = "";
			ArtikelnummerView = "";
			MatchCode = "";
			Bezeichnung = "";
			Artikelcode = "";
			Warengruppe = "";
			Aktiv = true;
		}

	}
}
