/*
 * Callback signature that carries an ImportExportItemTyp and a success flag.
 */
namespace DAL.ImportExport
{
	public delegate void ImportExportStatusHandler(ImportExportItemTyp ItemTyp, bool bSuccess);
}
