using System;
using System.Windows.Forms;

using DAL.Firmendaten;

namespace DAL.ImportExport.Forms
{
	/// <summary>
	/// Export der Stammdaten der Firma: je angekreuzter Zeile eine Datei im Verzeichnis,
	/// in der Reihenfolge der Maske.
	/// </summary>
	public class ExportControl : ImportExportControl
	{
		#region Konstruktor

		/// <summary>
		/// Designer constructor: no export object is set up.
		/// </summary>
		public ExportControl() : base()
		{
		}

		public ExportControl(FirmenDaten fd) : base(fd)
		{
			Name = "ExportControl";
			LinkLabel.Text = "Exportieren";
			// Monos LinkLabel zeichnet rechtsbündig (TopRight) keinen Text
			LinkLabel.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			_ImportExport = new Export("", fd);
			_ImportExport.ImportExportItemCount = new ImportExportItemCountHandler(SetItemCount);
			_ImportExport.ImportExportStatus = new ImportExportStatusHandler(UpdateView);
		}

		#endregion

		#region Export

		/// <summary>
		/// Exports run one after another on this thread, unchecked rows are skipped, and the order
		/// comes from _ImportExportReihenfolge.
		/// </summary>
		protected override void ImportExport_Click(object sender, EventArgs e)
		{
			base.ImportExport_Click(sender, e);

			Export Export = (Export)_ImportExport;
			foreach(ImportExportItemTyp it in _ImportExportReihenfolge)
			{
				// Every type in the order needs an entry here, or reading Checked fails.
				ImportExportInfo ii = (ImportExportInfo)_ImportExportInfoControls[it];
				if(ii.Checked)
					Export.ExportItems(it);
			}
		}

		#endregion
	}
}
