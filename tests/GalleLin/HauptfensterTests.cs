/*
 * Opens the main window on a test firm's database, walks every entry under each top-level area of
 * its menu tree, and collects as an error each dialog an entry opens and each UI thread exception.
 * The count of entries must equal the number of GalleLinControl values, so a missing or extra menu
 * entry also fails.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using GalleLin;
using Xunit;

namespace GalleLin.Tests.Hauptprogramm
{
	/// <summary>
	/// Das Hauptfenster von GalleLin auf der Datenbank, wie schema/*.sql sie anlegt: jeder Eintrag seines
	/// Menübaums zeigt seinen Bildschirm, ohne Fehler und ohne Meldung.
	/// </summary>
	public class HauptfensterTests
	{
		private readonly ArrayList _Fehler = new ArrayList();

		private void Fehler(object sender, ThreadExceptionEventArgs e)
		{
			_Fehler.Add(e.Exception.GetType().Name + ": " + e.Exception.Message);
		}

		[Fact]
		public void JederMenüeintragZeigtSeinenBildschirm()
		{
			using(TestFirma Firma = new TestFirma("gallelin_test_hauptfenster"))
			using(GalleLinMainWindow Hauptfenster = new GalleLinMainWindow(Firma.Server.CurrentDatabase, Firma.MasterDaten, Firma.MasterDaten.Benutzer[0], Firma.FirmenDaten))
			{
				ThreadExceptionEventHandler h = new ThreadExceptionEventHandler(Fehler);
				// Exceptions from UI event handlers are routed to this event rather than the test,
				// so they are collected here; finally detaches the handler even when an assertion
				// fails.
				Application.ThreadException += h;
				try
				{
					Hauptfenster.Show();
					Application.DoEvents();
					TreeView Menü = (TreeView)Bedienung.Feld(Hauptfenster, "TreeViewMenu");
					int Bildschirme = 0;
					foreach(TreeNode Bereich in Menü.Nodes)
						foreach(TreeNode Eintrag in Bereich.Nodes)
						{
							foreach(string Dialog in Bedienung.EintragMitDialogen(Menü, Eintrag))
								_Fehler.Add(Eintrag.Text + ": " + Dialog);
							Bildschirme++;
						}
					Assert.Equal(Enum.GetNames(typeof(GalleLinControl)).Length, Bildschirme);
				}
				finally
				{
					Application.ThreadException -= h;
				}
				Assert.Empty(_Fehler);
			}
		}
	}
}
