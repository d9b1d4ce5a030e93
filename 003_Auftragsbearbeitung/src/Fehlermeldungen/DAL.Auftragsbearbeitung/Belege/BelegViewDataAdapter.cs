/*
 * Builds the SELECT for a list of document headers (ID, Auftragsnummer, Belegnummer, Belegdatum
 * and the address text), read from the header table that matches the chosen Belegart. The static
 * constructor fills two lookups keyed by BelegViewListSortColumns, and SortColumns is handed to
 * the base adapter. The main constructor swaps the table placeholder and then resolves table
 * names. The range constructor chains to it and appends a WHERE clause to the finished text.
 */
using System;
using System.Collections;
using DAL.Common;
using DAL.Common.DBAL;
using DAL.Konfiguration;

namespace DAL.Auftrag.DBAL
{
    public class BelegViewDataAdapter : DALItemViewDataAdapter
    {
        static protected readonly SortedList SortColumns;
        public static readonly SortedList ColumnNames;

        static BelegViewDataAdapter()
        {
            SortColumns = new SortedList();
            ColumnNames = new SortedList();
            ColumnNames[BelegViewListSortColumns.Verwaltungsnummer] = "Auftragsnummer";
            ColumnNames[BelegViewListSortColumns.Belegnummer] = "Belegnummer";
            ColumnNames[BelegViewListSortColumns.Belegdatum] = "Belegdatum";

            // Each sort key maps to an ORDER BY list whose trailing columns break ties, so sorting
            // by Belegdatum still orders same-day rows by Auftragsnummer, then Belegnummer.
            SortColumns.Add(BelegViewListSortColumns.Verwaltungsnummer, "Auftragsnummer, Belegnummer, Belegdatum");
            SortColumns.Add(BelegViewListSortColumns.Belegnummer, "Belegnummer, Auftragsnummer, Belegdatum");
            SortColumns.Add(BelegViewListSortColumns.Belegdatum, "Belegdatum, Auftragsnummer, Belegnummer");
        }

        public BelegViewDataAdapter(System.Data.IDbConnection DbConnection, Tabellennamen Tabellennamen, Belegart _Belegart)
            : base(DbConnection, Tabellennamen.Belege_AB, SortColumns)
        {
            // The cast limits Anschrift to at most 200 characters in the result set.
            da.SelectCommand.CommandText = "SELECT bk.ID, bk.Auftragsnummer, bk.Belegnummer, bk.Belegdatum, cast(bk.Anschrift as nvarchar(200)) as Anschrift " +
                "FROM $BELEG_KOPFZEILEN$ as bk";
            // A Belegart not listed here leaves Tabellenname as the base constructor set it.
            switch (_Belegart)
            {
                case Belegart.Bestellanforderung:
                    this.Tabellenname = Tabellennamen.Belege_BE;
                    break;
                case Belegart.Angebot:
                    this.Tabellenname = Tabellennamen.Belege_AN;
                    break;
                case Belegart.Auftragsbestaetigung:
                    this.Tabellenname = Tabellennamen.Belege_AB;
                    break;
                case Belegart.Lieferschein:
                    this.Tabellenname = Tabellennamen.Belege_LI;
                    break;
                case Belegart.Rechnung:
                    this.Tabellenname = Tabellennamen.Belege_RE;
                    break;
            }
            // The table name is substituted first, and ReplaceTablenames then resolves every
            // placeholder still left in the text.
            da.SelectCommand.CommandText = da.SelectCommand.CommandText.Replace("$BELEG_KOPFZEILEN$", this.Tabellenname);
            da.SelectCommand.CommandText = Tabellennamen.ReplaceTablenames(da.SelectCommand.CommandText);
        }

        public BelegViewDataAdapter(System.Data.IDbConnection DbConnection, Tabellennamen Tabellennamen, Belegart _Belegart,Int32 VerwaltungsnummerVon,Int32 VerwaltungsnummerBis,Int32 BelegnummerVon,Int32 BelegnummerBis)
            : this(DbConnection,Tabellennamen,_Belegart)
        {
            // Both bounds are inclusive: Von 100 and Bis 200 give Auftragsnummer >= 100 AND
            // Auftragsnummer <= 200, and if Von exceeds Bis no row matches. The clause is appended
            // only after the chained constructor has already substituted the table names.
            da.SelectCommand.CommandText += " WHERE bk.Auftragsnummer >= " + VerwaltungsnummerVon.ToString() + " AND bk.Auftragsnummer <= " + VerwaltungsnummerBis.ToString() +
                " AND bk.Belegnummer >= " + BelegnummerVon.ToString() + " AND bk.Belegnummer <= " + BelegnummerBis.ToString();
        }
    }
}
