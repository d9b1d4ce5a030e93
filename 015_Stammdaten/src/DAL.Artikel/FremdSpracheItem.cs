/*
 * Wraps one foreign-language row and swaps its Sprache ID for the constant view object on
 * construction, so Sprache can cast to KonstanteItemView; the other values are read-only strings.
 */
using System;
using System.Data;
using DAL.Common;
using DAL.Konstante;
using DAL.Stammdaten;

namespace DAL.Artikel
{
	/// <summary>
	/// Bezeichnung und Mengeneinheit eines Artikels in einer Sprache (eine Zeile von $ARTIKELFREMDSPRACHE$).
	/// </summary>
	public class FremdSpracheItem : DALItemRow
	{
		public FremdSpracheItem(DataRow drFremdsprache, FirmenStammdaten FirmenStammdaten) : base(drFremdsprache)
		{
			// The Guid cast needs a set language ID.
			this["Sprache"] = FirmenStammdaten.Konstanten.Alle[(Guid)this["Sprache"]];
			AcceptChanges();
		}

		public KonstanteItemView Sprache
		{
			get { return (KonstanteItemView)this["Sprache"]; }
		}

		public string Bezeichnung
		{
			get { return (string)this["Bezeichnung"]; }
		}

		public string VerrechnungsmengeEinheit
		{
			get { return (string)this["VerrechnungsmengeEinheit"]; }
		}
	}
}
