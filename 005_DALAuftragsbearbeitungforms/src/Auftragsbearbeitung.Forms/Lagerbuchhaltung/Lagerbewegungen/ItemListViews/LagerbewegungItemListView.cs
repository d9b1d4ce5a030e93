/*
 * Sets up a six-column list view of stock movements on DALItemListView. A static constructor
 * builds one shared column array, and the instance constructor passes it to the base class. A
 * single property forwards the data list to the base and reads it back typed.
 */
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Forms;

namespace DAL.Lagerbuchhaltung.Forms
{
    /// <summary>
    /// LagerbewegungItemListView
    /// </summary>
    public class LagerbewegungItemListView : DALItemListView
    {
        private static DALItemListViewColumn[] LagerbewegungItemListViewColumns;
        /// <summary>
        /// Runs once before the first instance, so the array is filled before any constructor hands
        /// it to the base class.
        /// </summary>
        static LagerbewegungItemListView() 
        {
            // Six slots for indices 0 to 5; adding a column means raising this length first, or an
            // assignment at index 6 throws IndexOutOfRangeException.
            LagerbewegungItemListViewColumns = new DALItemListViewColumn[6];
            LagerbewegungItemListViewColumns[0] = new DALItemListViewColumn("Artikelnummer", 100, 
                                                            LagerbewegungViewListSortColumns.Artikelnummer, 
                                                            System.Windows.Forms.HorizontalAlignment.Right,
                                                            typeof(LagerbewegungItemView), "Artikelnummer");
            // Header text and bound name differ here: "Bezeichnung" is the header for
            // "ArtikelBezeichnung", and likewise "Belegart" below is the header for "Satzart".
            LagerbewegungItemListViewColumns[1] = new DALItemListViewColumn("Bezeichnung",250, 
                                                            LagerbewegungViewListSortColumns.Artikelnummer,
                                                            typeof(LagerbewegungItemView), "ArtikelBezeichnung");
            LagerbewegungItemListViewColumns[2] = new DALItemListViewColumn("Menge",75, 
                                                            LagerbewegungViewListSortColumns.Artikelnummer, 
                                                            System.Windows.Forms.HorizontalAlignment.Right,
                                                            typeof(LagerbewegungItemView), "Menge");
            // Datum is the only column given the Datum sort key; the other five pass
            // Artikelnummer.
            LagerbewegungItemListViewColumns[3] = new DALItemListViewColumn("Datum",75, 
                                                            LagerbewegungViewListSortColumns.Datum, 
                                                            System.Windows.Forms.HorizontalAlignment.Right,
                                                            typeof(LagerbewegungItemView), "Datum");
            LagerbewegungItemListViewColumns[4] = new DALItemListViewColumn("Auftragsnummer",75, 
                                                            LagerbewegungViewListSortColumns.Artikelnummer, 
                                                            System.Windows.Forms.HorizontalAlignment.Right,
                                                            typeof(LagerbewegungItemView), "Auftragsnummer");
            LagerbewegungItemListViewColumns[5] = new DALItemListViewColumn("Belegart",100, 
                                                            LagerbewegungViewListSortColumns.Artikelnummer,
                                                            typeof(LagerbewegungItemView), "Satzart");
        }

        /// <summary>
        /// Erstellt eine neue Instanz der LagerbewegungItemListView-Klasse.
        /// </summary>
        public LagerbewegungItemListView() : base(LagerbewegungItemListViewColumns)
        {
        }
        /// <summary>
        /// Ermittelt/Setzt die ItemViewList der DALItemListView
        /// </summary>
        public LagerbewegungViewList LagerbewegungViewList
        {
            // Any value, including null, is handed straight to the base property with no check
            // here.
            set
            {
                base.DALItemViewList = value;
            }
            get
            {
                // The as cast returns null if the base list is unset or was set to another list
                // type, instead of throwing.
                return base.DALItemViewList as LagerbewegungViewList;
            }
        }
    }
}
