/*
 * Selection dialog whose list is a StücklängenListView; the typed properties pass through to that
 * list by casting the base list view.
 */
using DAL.Common.Forms;

namespace DAL.Lagerbuchhaltung.Forms
{
    public class StücklängenSelectDialog : DAL.Common.Forms.DALItemViewSelectDialog
    {
        public StücklängenSelectDialog()
            : base(typeof(StücklängenListView))
        {
        }

        public StücklängenViewList StücklängenViewList
        {
            // The base list view is created from typeof(StücklängenListView), so this cast matches
            // the type passed to the base constructor.
            get { return ((StücklängenListView)base.DALItemListView).StücklängenViewList; }
            set { ((StücklängenListView)base.DALItemListView).StücklängenViewList = value; }
        }

        public StücklängenItemView SelectedStücklängenView { get { return ((StücklängenListView)base.DALItemListView).SelectedStücklängenView; } }
    }
}
