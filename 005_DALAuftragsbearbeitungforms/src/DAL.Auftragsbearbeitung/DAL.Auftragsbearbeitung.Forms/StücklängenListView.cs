/*
 * List view for Stücklängen view entries, with a fixed set of six columns shared by all instances.
 * The static constructor builds the column array before the first instance passes it to the
 * DALItemListView base constructor. The typed properties only cast the base's generic list and
 * selection to the Stücklängen types.
 */
using DAL.Common.Forms;

namespace DAL.Lagerbuchhaltung.Forms
{
    public class StücklängenListView : DAL.Common.Forms.DALItemListView
    {
        public StücklängenListView()
            : base (StücklängenListViewColumns)
        {
        }

        public StücklängenViewList StücklängenViewList 
        { 
            // This is a direct cast, so a base list of another type throws here, while a null list
            // returns null.
            get { return (StücklängenViewList)base.DALItemViewList; }
            set { base.DALItemViewList = value; }
        }

        /// <summary>
        /// Uses "as", so a selection of another view type gives null, just like no selection.
        /// </summary>
        public StücklängenItemView SelectedStücklängenView { get { return SelectedDALItemView as DAL.Lagerbuchhaltung.StücklängenItemView; } }

        // Spalteneigenschaften
        static private DAL.Common.Forms.DALItemListViewColumn[] StücklängenListViewColumns;
        /// <summary>
        /// Runs before the first instance is constructed, so the array passed to the base
        /// constructor is already filled.
        /// </summary>
        static StücklängenListView()
        {
            StücklängenListViewColumns = new DAL.Common.Forms.DALItemListViewColumn[6];

            // Each column takes a header, a width, a sort key, an optional alignment, the view
            // type and the view property it shows; the numeric columns are right-aligned.
            StücklängenListViewColumns[0] = new DAL.Common.Forms.DALItemListViewColumn("Nummer", 75, (object)StücklängenViewListSortColumns.Nummer, System.Windows.Forms.HorizontalAlignment.Right, typeof(StücklängenItemView), "Nummer");
            StücklängenListViewColumns[1] = new DAL.Common.Forms.DALItemListViewColumn("Bezeichnung", 150, (object)StücklängenViewListSortColumns.Bezeichnung, typeof(StücklängenItemView), "Bezeichnung");
            StücklängenListViewColumns[2] = new DAL.Common.Forms.DALItemListViewColumn("Artikelnummer", 75, (object)StücklängenViewListSortColumns.Artikelnummer, System.Windows.Forms.HorizontalAlignment.Right, typeof(StücklängenItemView), "Artikelnummer");
            StücklängenListViewColumns[3] = new DAL.Common.Forms.DALItemListViewColumn("Artikelbezeichnung", 150, (object)StücklängenViewListSortColumns.Artikelbezeichnung, typeof(StücklängenItemView), "Artikelbezeichnung");
            // The header "Menge" sorts by Gesamtmenge and shows the GesamtMenge property;
            // "Gewicht" shows BruttoGewicht.
            StücklängenListViewColumns[4] = new DAL.Common.Forms.DALItemListViewColumn("Menge", 75, (object)StücklängenViewListSortColumns.Gesamtmenge, System.Windows.Forms.HorizontalAlignment.Right, typeof(StücklängenItemView), "GesamtMenge");
            StücklängenListViewColumns[5] = new DAL.Common.Forms.DALItemListViewColumn("Gewicht", 75, (object)StücklängenViewListSortColumns.Gewicht, System.Windows.Forms.HorizontalAlignment.Right, typeof(StücklängenItemView), "BruttoGewicht");

        }
    }
}
