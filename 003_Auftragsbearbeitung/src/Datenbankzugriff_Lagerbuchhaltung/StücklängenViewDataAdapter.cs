/*
 * Builds a list view of piece-length records joined to their article, with a computed total
 * quantity and optional filters by article and by whether any order position uses the record.
 * Static tables map each sort choice to a column name and to an ORDER BY list, and that sort list
 * is passed to the base class. The constructor sets only a select text: it resolves table
 * placeholders first and then inserts a WHERE clause.
 */
using System;
using System.Collections;
using System.Data;
using DAL.Common;
using DAL.Common.DBAL;

namespace DAL.Lagerbuchhaltung.DBAL
{
    /// <summary>
    /// DataAdapter hält Daten im Speicher.
    /// </summary>
    public class StücklängenViewDataAdapter : DALItemViewDataAdapter
    {
        /// <summary>
        /// Both lists are keyed by the sort enum; the static constructor fills them before any
        /// instance is created, so the base constructor always receives a populated SortColumns.
        /// </summary>
        public static readonly SortedList ColumnNames;
        public static readonly SortedList SortColumns;

        static StücklängenViewDataAdapter()
        {
            ColumnNames = new SortedList();
            SortColumns = new SortedList();

            ColumnNames.Add(StücklängenViewListSortColumns.Artikelnummer, "Artikelnummer");
            ColumnNames.Add(StücklängenViewListSortColumns.Bezeichnung, "Bezeichnung");
            ColumnNames.Add(StücklängenViewListSortColumns.Nummer, "Nummer");
            ColumnNames.Add(StücklängenViewListSortColumns.Artikelbezeichnung, "Artikelbezeichnung");
            ColumnNames.Add(StücklängenViewListSortColumns.Gesamtmenge, "Gesamtmenge");
            ColumnNames.Add(StücklängenViewListSortColumns.Gewicht, "Gewicht");

            // Each sort ends with Nummer and/or Bezeichnung as tie-breakers, so rows with the same
            // leading value still have a fixed order; sorting by Gewicht puts 2.0/Nummer 5 before
            // 2.0/Nummer 7.
            SortColumns.Add(StücklängenViewListSortColumns.Artikelnummer, "Artikelnummer, Nummer, Bezeichnung");
            SortColumns.Add(StücklängenViewListSortColumns.Bezeichnung, "Bezeichnung, Nummer");
            SortColumns.Add(StücklängenViewListSortColumns.Nummer, "Nummer, Bezeichnung");
            SortColumns.Add(StücklängenViewListSortColumns.Artikelbezeichnung, "Artikelbezeichnung, Nummer, Bezeichnung");
            SortColumns.Add(StücklängenViewListSortColumns.Gesamtmenge, "Gesamtmenge, Nummer, Bezeichnung");
            SortColumns.Add(StücklängenViewListSortColumns.Gewicht, "Gewicht, Nummer, Bezeichnung");
        }

        public StücklängenViewDataAdapter(IDbConnection DbConnection, Tabellennamen Tabellennamen, Guid ArtikelID, Boolean UnusedOnly) : base (DbConnection, Tabellennamen.Stücklängen, SortColumns)
		{
            #region SelectCommand
            // GesamtMenge sums Stueck × Menge over all fifteen slots; with Stueck1=3, Menge1=2.5,
            // Stueck2=2, Menge2=4 and the rest 0 it gives 7.5 + 8 = 15.5, and a NULL in any slot
            // makes the whole sum NULL. The LEFT JOIN keeps records that no order position
            // references, leaving ap.ID NULL for them.
            da.SelectCommand.CommandText = "" +
            "SELECT sl.ID, a.Artikelnummer, a.Bezeichnung as Artikelbezeichnung, sl.Nummer, sl.Bezeichnung, (sl.Stueck1 * sl.Menge1 + sl.Stueck2 * sl.Menge2 + sl.Stueck3 * sl.Menge3 + sl.Stueck4 * sl.Menge4 + sl.Stueck5 * sl.Menge5 + sl.Stueck6 * sl.Menge6 + sl.Stueck7 * sl.Menge7 + sl.Stueck8 * sl.Menge8 + sl.Stueck9 * sl.Menge9 + sl.Stueck10 * sl.Menge10 + sl.Stueck11 * sl.Menge11 + sl.Stueck12 * sl.Menge12 + sl.Stueck13 * sl.Menge13 + sl.Stueck14 * sl.Menge14 + sl.Stueck15 * sl.Menge15) as GesamtMenge, Gewicht\n" +
			"FROM $STÜCKLÄNGEN$ as sl\n" +
            "JOIN $ARTIKEL$ as a ON sl.ArtikelID = a.ID\n" +
            "LEFT JOIN $AUFTRAGSPOSITIONEN$ as ap ON ap.Stücklängen = sl.ID\n" +
			"$FILTEREXPRESSION$";
			
			da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(da.SelectCommand.CommandText);
            String Filter = "";
            // At most one of the three conditions applies; with an empty ArtikelID and UnusedOnly
            // false none does, the filter stays empty and every record is listed. Unused means no
            // order position links to the record.
            if ((ArtikelID != Guid.Empty) && (UnusedOnly))
                Filter += "WHERE (a.ID = '" + ArtikelID + "') AND (ap.ID is null)";
            if ((ArtikelID == Guid.Empty) && (UnusedOnly))
                Filter += "WHERE (ap.ID is null)";
            if ((ArtikelID != Guid.Empty) && (!UnusedOnly))
                Filter += "WHERE (a.ID = '" + ArtikelID + "')";
            // The filter is inserted after the table names are replaced, so it is placed as
            // written.
            da.SelectCommand.CommandText = da.SelectCommand.CommandText.Replace("$FILTEREXPRESSION$", Filter);
            #endregion
		}
	}
}
