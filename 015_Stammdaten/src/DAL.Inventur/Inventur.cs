/*
 * Loads one Inventur row for editing and pairs it with its article. Refresh first clears the item
 * and leaves it empty for a null view or a row not found. Otherwise it looks up the ArtikelID in
 * the company's article list and then attaches an InventurItem.
 */
using System;
using DAL.Common;
using DAL.Stammdaten;
using DAL.Artikel;
using DAL.Inventur.DBAL;

namespace DAL.Inventur
{
	/// <summary>
	/// Ein Inventursatz zum Bearbeiten (Erfassen der Inventurmenge).
	/// </summary>
	public class Inventur : DALItem
	{
		#region Felder
		private FirmenStammdaten FirmenStammdaten;
		#endregion

		#region Konstruktoren
		public Inventur(FirmenStammdaten FirmenStammdaten)
			: base(new InventurDataAdapter(FirmenStammdaten.Database.ServerConnection, FirmenStammdaten.Tabellennamen))
		{
			this.FirmenStammdaten = FirmenStammdaten;
		}
		#endregion

		#region DB Funktionen
		public void Refresh(InventurItemView Inventur)
		{
			Clear();
			if(Inventur == null)
				return;
			((InventurDataAdapter)da).SetupFetch(Inventur.ID);
			if(!Fill())
				return;

			Guid ArtikelID = (Guid)DefaultTable.Rows[0]["ArtikelID"];
			ArtikelViewList Artikelliste = FirmenStammdaten.ArtikelViewList();
			int Index = Artikelliste.IndexOf("ID", ArtikelID, true);
			// An ArtikelID missing from the article list gives ArtikelItemView.KeinArtikel instead
			// of failing the lookup.
			ArtikelItemView Artikel = Index < 0 ? ArtikelItemView.KeinArtikel : (ArtikelItemView)Artikelliste[Index];

			Attach(new InventurItem(DefaultTable.Rows[0], Artikel));
		}
		#endregion

		#region Operators
		public static implicit operator InventurItem(Inventur obj)
		{
			return (InventurItem)obj._DALItem;
		}
		#endregion
	}
}
