using System;
using System.Threading;
using System.Windows.Forms;

using DAL.Firmendaten;

namespace DAL.ImportExport.Forms
{
	/// <summary>
	/// Import der Stammdaten in die Firma: je angekreuzter Zeile die Datei im Verzeichnis,
	/// in der Reihenfolge der Maske (Konstanten und Adressen vor den Daten, die auf sie zeigen).
	/// Jede Datei liest ein eigener Thread (Import.ImportItems); die Maske zeigt derweil den Fortschritt.
	/// </summary>
	public class ImportControl : ImportExportControl
	{
		#region Konstruktor

		/// <summary>
		/// Designer constructor: no import object is set up.
		/// </summary>
		public ImportControl() : base()
		{
		}

		public ImportControl(FirmenDaten fd) : base(fd)
		{
			Name = "ImportControl";
			LinkLabel.Text = "Importieren";
			// Monos LinkLabel zeichnet rechtsbündig (TopRight) keinen Text
			LinkLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			_ImportExport = new Import("", fd);
			_ImportExport.ImportExportItemCount = new ImportExportItemCountHandler(SetItemCount);
			_ImportExport.ImportExportStatus = new ImportExportStatusHandler(UpdateView);
		}

		#endregion

		#region Import

		protected override void ImportExport_Click(object sender, EventArgs e)
		{
			base.ImportExport_Click(sender, e);

			Import Import = (Import)_ImportExport;
			foreach(ImportExportItemTyp it in _ImportExportReihenfolge)
			{
				ImportExportInfo ii = (ImportExportInfo)_ImportExportInfoControls[it];
				if(!ii.Checked)
					continue;
				// Waits for each file before starting the next, so the import order holds. Pumping
				// messages every 20 ms lets the progress rows repaint meanwhile.
				Thread ImportThread = Import.ImportItems(it);
				while(!ImportThread.Join(20))
					Application.DoEvents();
				// Lets updates from the end of the file show before the next file starts.
				Application.DoEvents();
			}
		}

		#endregion
	}
}
