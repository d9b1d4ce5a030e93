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
				GedruckteSeiten.Add(Pagenumber);
			return Pagenumber < 3;
		}
	}

	public class MLReportPreviewTests
	{
		private DreiSeitenReport _Report = new DreiSeitenReport();
		private DateTime _Ende = DateTime.Now.AddSeconds(20);
		private string _Titel = null;

		// Schließt die Vorschau, sobald sie alle Seiten gezeichnet hat
		private void Warten(object sender, EventArgs e)
		{
			if(_Report.GedruckteSeiten.Count < 3 && DateTime.Now < _Ende)
				return;
			((Timer)sender).Stop();
			foreach(Form f in Application.OpenForms)
				if(f is MLReportPreview)
				{
					_Titel = f.Text;
					f.Close();
					return;
				}
		}

		[Fact]
		public void VorschauZeigtAlleSeitenDesReports()
		{
			Timer t = new Timer();
			t.Interval = 100;
			t.Tick += new EventHandler(Warten);
			t.Start();

			MLReportPreview.Show(_Report);

			Assert.Equal("Testliste", _Titel);
			Assert.Equal(new object[] { 1, 2, 3 }, _Report.GedruckteSeiten.ToArray());
		}
	}
}
