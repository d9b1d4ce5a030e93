/*
 * Shows a three-page report in the print preview and closes the preview from a timer, checking
 * which pages were drawn. The report records each drawn page in a shared list, as a positive
 * number for the preview and a negative one for the printer, so one list shows both passes in
 * order. Each test starts the timer before showing the preview, and the tick handler closes the
 * window, clicking Print first when asked, so no user input is needed.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using DAL.Common.Forms;
using DAL.Common.Reports;
using Xunit;

namespace GalleLin.Tests.DALCommonForms
{
	// Eine kleine Liste, gebaut wie die Listen des Programms: Kopf auf jeder Seite, 3 Seiten
	public class DreiSeitenReport : MLReportInterne
	{
		public readonly ArrayList GedruckteSeiten = new ArrayList();

		public DreiSeitenReport() : base(Drucker.Lagerlistedrucker)
		{
			Überschrift = "Testliste";
			Spalten = new Spalte[] { new Spalte("Artikel", 30, false, sfLeft), new Spalte("Bezeichnung", 0, true, sfLeft) };
		}

		protected override bool Print(int Pagenumber)
		{
			float Y = DrawReportHeader(Margins.Top);
			Y = DrawItemsLine(Spalten, new object[] { "A-" + Pagenumber, "Seite " + Pagenumber }, StandardFont, Y);
			if(Draw)
				GedruckteSeiten.Add(PrintController.IsPreview ? Pagenumber : -Pagenumber);
			// Returning true asks for a further page, so printing stops after page 3.
			return Pagenumber < 3;
		}
	}

	public class MLReportPreviewTests
	{
		private DreiSeitenReport _Report = new DreiSeitenReport();
		private DateTime _Ende = DateTime.Now.AddSeconds(20);
		private string _Titel = null;
		private bool _Drucken = false;

		// Schließt die Vorschau, sobald sie alle Seiten gezeichnet hat (drückt vorher "Drucken")
		private void Warten(object sender, EventArgs e)
		{
			// Keeps polling until three pages are recorded; the 20-second deadline set at
			// construction closes the preview anyway if they never come.
			if(_Report.GedruckteSeiten.Count < 3 && DateTime.Now < _Ende)
				return;
			((Timer)sender).Stop();
			foreach(Form f in Application.OpenForms)
				if(f is MLReportPreview)
				{
					_Titel = f.Text;
					if(_Drucken)
						((Button)f.Controls.Find("ButtonPrint", true)[0]).PerformClick();
					f.Close();
					return;
				}
		}

		private void Zeigen()
		{
			Timer t = new Timer();
			t.Interval = 100;
			t.Tick += new EventHandler(Warten);
			t.Start();

			MLReportPreview.Show(_Report);
		}

		[Fact]
		public void VorschauZeigtAlleSeitenDesReports()
		{
			Zeigen();
			Assert.Equal("Testliste", _Titel);
			Assert.Equal(new object[] { 1, 2, 3 }, _Report.GedruckteSeiten.ToArray());
		}

		[Fact]
		public void DruckenAusDerVorschau()
		{
			_Drucken = true;
			Zeigen();
			// die Seiten der Vorschau positiv, die auf dem Drucker negativ
			Assert.Equal(new object[] { 1, 2, 3, -1, -2, -3 }, _Report.GedruckteSeiten.ToArray());
		}
	}
}
