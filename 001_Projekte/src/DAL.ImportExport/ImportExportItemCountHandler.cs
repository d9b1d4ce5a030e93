/*
 * Callback signature that carries an ImportExportItemTyp and an item count.
 */
namespace DAL.ImportExport
{
	public delegate void ImportExportItemCountHandler(ImportExportItemTyp ItemTyp, int ItemCount);
}
