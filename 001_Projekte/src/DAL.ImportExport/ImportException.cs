using System;

namespace DAL.ImportExport
{
	/// <summary>
	/// Fehler, die beim Import auftreten können.
	/// Sie enthalten die genaue Bezeichnung des Imports, in der der Fehler aufgetreten ist.
	/// </summary>
	
	public class ImportException: Exception
	{
		public readonly string Description;
		public ImportLine ImportLine=null;
		/// <summary>
		/// ImportLine must not be null; the text goes to Description, not Exception.Message.
		/// </summary>
		public ImportException(ImportLine ImportLine,string Message)
			: base()
		{
			this.ImportLine=ImportLine;
			
			Description="";
			Description=Description
					+"Fehler beim Import von Zeile "
					+ImportLine.LineNumber.ToString().PadRight(8,' ');
			// Column is omitted when ColNumber equals the line length; otherwise it is shown
			// 1-based, so ColNumber 4 gives Spalte 5.
			if(ImportLine.ColNumber!=ImportLine.Line.Length)
				Description=Description
						+" Spalte "
						+(ImportLine.ColNumber+1).ToString().PadRight(8,' ');
			
			Description=Description
					+" "+Message;
		}
		
		public ImportException(string Message)
			: base()
		{
			Description=Message;
		}
	}
}
