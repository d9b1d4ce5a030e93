/*
 * Signature for an import routine that receives an ImportCommand and one ImportLine.
 */
namespace DAL.ImportExport
{
	internal delegate void ImportMethod(ImportCommand cmd, ImportLine CurrentImportLine);
}
