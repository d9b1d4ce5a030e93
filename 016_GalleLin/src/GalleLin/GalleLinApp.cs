using System;
using System.Reflection;
using System.Windows.Forms;
using DAL.Common;
using DAL.Common.Reports;
using DAL.Firmendaten;
using DAL.Masterdaten;

namespace GalleLin
{
	/// <summary>
	/// Das Hauptprogramm: Anmeldung wie ML-Setup, dann das Hauptfenster für die Firma des Benutzers.
	/// </summary>
	public class GalleLinApp : ApplicationBase.ApplicationBase
	{
		#region StartUp-Login

		[STAThread]
		static int Main()
		{
			GalleLinApp appStartUp = new GalleLinApp();
			return appStartUp.StartUpLogin();
		}

		public override int MainFunction(MasterDaten md, BenutzerItemView Benutzer)
		{
			FirmaItemView fiv = md.Firmen[0];
			Tabellennamen tn = new Tabellennamen(fiv.TabellenPräfix, fiv.Adresstabelle, fiv.Artikeltabelle, fiv.Konstantentabelle, fiv.Textbausteintabelle);
			FirmenDaten fd = new FirmenDaten(_Server.CurrentDatabase, fiv, tn, md, Benutzer.Benutzername);

			// Die Listen drucken Programm und Firma oben auf jede Seite
			MLReport.ProgID = "GalleLin " + Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
			MLReport.Firmenbezeichnung = fd.Bezeichnung;

			if (new GalleLinMainWindow(_Server.CurrentDatabase, md, Benutzer, fd).ShowDialog() == DialogResult.Retry)
				return 1;
			else
				return 0;
		}
		#endregion
	}
}
