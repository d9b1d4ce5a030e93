/*
 * Signature for an export routine that handles one ExportLine.
 */
namespace DAL.ImportExport
{
	internal delegate void ExportMethod(ExportLine CurrentExportLine);
}
