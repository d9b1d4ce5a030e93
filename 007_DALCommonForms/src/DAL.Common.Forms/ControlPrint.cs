using System;

namespace DAL.Common.Forms
{
	/// <summary>
	/// Ein Bildschirm, der drucken kann: Drucken und Vorschau über seine Menüeinträge.
	/// </summary>
	public interface ControlPrint
	{
		void Print(object sender, EventArgs e);
		void PrintPreview(object sender, EventArgs e);
	}

	public enum PrintControlTyp { Print, PrintPreview }
}
