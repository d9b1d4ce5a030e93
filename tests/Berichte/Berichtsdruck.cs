using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using DAL.Common.Reports;
using Xunit;

namespace GalleLin.Tests.Berichte
{
	/// <summary>
	/// Druckt einen Report auf seinem eigenen PrintDocument-Weg: in die Vorschau (Seiten zählen) und mit
	/// PrintToPrinter in eine PostScript-Datei, deren Text Ghostscript (txtwrite) zurückliest.
	/// Das Wasserzeichen "MUSTER" prüft kein Test: senkrechten Text an einem Punkt zeichnet Mono (libgdiplus) nicht.
	/// </summary>
	public static class Berichtsdruck
	{
		/// <summary>Prüft die Seitenzahl und dass jeder Wert im gedruckten Text steht; gibt den Text zurück.</summary>
		public static string Prüfen(MLReport Report, int Seiten, params string[] Werte)
		{
			Assert.Equal(Seiten, Berichtsdruck.Seiten(Report));
			string Gedruckt = Text(Report);
			foreach(string Wert in Werte)
				Assert.Contains(Wert, Gedruckt);
			return Gedruckt;
		}

		public static int Seiten(MLReport Report)
		{
			PreviewPrintController Vorschau = new PreviewPrintController();
			Report.PrintController = Vorschau;
			Report.Print();
			return Vorschau.GetPreviewPageInfo().Length;
		}

		public static string Text(MLReport Report)
		{
			string Datei = Path.Combine(Path.GetTempPath(), "gallelin_bericht_" + Process.GetCurrentProcess().Id + ".ps");
			File.Delete(Datei);
			// gedruckt in der Auflösung des Druckers, wie das Programm druckt
			PrinterSettings ps = new PrinterSettings();
			ps.PrintToFile = true;
			ps.PrintFileName = Datei;
			Report.PrintToPrinter(ps, 1);

			Process gs = new Process();
			gs.StartInfo = new ProcessStartInfo("gs", "-q -dNOPAUSE -dBATCH -sDEVICE=txtwrite -sOutputFile=- " + Datei);
			gs.StartInfo.UseShellExecute = false;
			gs.StartInfo.RedirectStandardOutput = true;
			gs.StartInfo.StandardOutputEncoding = Encoding.UTF8;
			gs.Start();
			string Text = gs.StandardOutput.ReadToEnd();
			gs.WaitForExit();
			File.Delete(Datei);
			return Text;
		}
	}
}
