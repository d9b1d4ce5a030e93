/*
 * Builds the query for purchase suggestions, joined to the article, the supplier address and two
 * constants, and gives the base class a sort map built by Sortierung. The inner join on the
 * article drops suggestions whose article is missing. The left joins with ISNULL give empty
 * strings or 0 for a missing supplier, unit or currency.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Bestellwesen.DBAL
{
	/// <summary>
	/// Liest die Bestellvorschläge ($BESTELLVORSCHLAG$) mit Artikelnummer und Bezeichnung des Artikels, Nummer und
	/// Namen des Lieferanten (ohne Lieferant leer) und den Bezeichnungen von Verrechnungsmengeneinheit und Währung.
	/// </summary>
	public class BestellvorschlagViewDataAdapter : DALItemViewDataAdapter
	{
		public BestellvorschlagViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen)
			: base(DbConnection, Tabellennamen.Bestellvorschlag, Sortierung())
		{
			// The condition l.Nummer <> 0 sits in the join, so an address with number 0 is treated
			// as no supplier: number 0 and empty names.
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(
				"SELECT bv.ID, bv.Nummer, ISNULL(l.Nummer, 0) AS LieferantNummer, ISNULL(l.Zuname, '') AS Lieferant_Zuname," +
				" ISNULL(l.Vorname, '') AS Lieferant_Vorname, a.Artikelnummer, a.Bezeichnung," +
				" ISNULL(me.Bezeichnung, '') AS Mengeneinheit, bv.Vorschlagsmenge, bv.Höchstbestand, bv.Bestand, bv.Auf_Menge," +
				" bv.InBeMenge, bv.Einkaufspreis, ISNULL(w.Bezeichnung, '') AS Währung" +
				" FROM $BESTELLVORSCHLAG$ AS bv" +
				" JOIN $ARTIKEL$ AS a ON a.ID = bv.ArtikelID" +
				" LEFT JOIN $ADRESSEN$ AS l ON l.ID = bv.LieferantID AND l.Nummer <> 0" +
				" LEFT JOIN $KONSTANTEN$ AS me ON me.ID = bv.VerrechnungsmengeEinheit" +
				" LEFT JOIN $KONSTANTEN$ AS w ON w.ID = bv.Währung" +
				" ORDER BY bv.Nummer");
		}

		private static SortedList Sortierung()
		{
			SortedList SortColumns = new SortedList();
			SortColumns.Add(BestellvorschlagViewListSortColumns.Nummer, "Nummer");
			// Name first, then suggestion number, to order the entries of one supplier.
			SortColumns.Add(BestellvorschlagViewListSortColumns.Lieferant, "Lieferant_Zuname, Lieferant_Vorname, Nummer");
			return SortColumns;
		}
	}
}
