/*
 * Runs the program's real login start-up against a freshly created database that holds one added
 * user, and answers the login dialog from a Windows Forms timer while StartUpLogin waits.
 * TestProgramm takes the place of the main window: MainFunction only records the user it receives.
 * The constructor writes the connection settings for the test database before the program starts,
 * and Dispose deletes that config file. On each tick Bedienen does one thing: it closes a visible
 * message box, or it types the next password into a visible login dialog. The wrong password
 * should therefore produce exactly one error box before the right one logs in.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DAL.Common;
using DAL.Masterdaten;
using DAL.Masterdaten.Forms;
using DBAL;
using Xunit;

namespace GalleLin.Tests.MLSetup
{
	// Das Programm ohne sein Hauptfenster: MainFunction merkt sich den angemeldeten Benutzer.
	// Es läuft als Testlauf (dessen Version nicht die der Datenbank ist): kein Datenbankupdate.
	public class TestProgramm : ApplicationBase.ApplicationBase
	{
		/// <summary>
		/// Stays null unless the start-up reaches MainFunction, so the final Benutzername check
		/// depends on a successful login.
		/// </summary>
		public BenutzerItemView Angemeldet = null;

		protected override bool ForceDatabaseUpToDate()
		{
			return false;
		}

		public int Starten()
		{
			return StartUpLogin(true);
		}

		public override int MainFunction(MasterDaten md, BenutzerItemView Benutzer)
		{
			Angemeldet = Benutzer;
			return 0;
		}
	}

	public class AnmeldungTests : IDisposable
	{
		private readonly string _Config = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GALLELIN.config");
		private readonly string[] _Passwörter;
		/// <summary>
		/// Index of the next password to type; once it reaches _Passwörter.Length the dialog is
		/// left alone.
		/// </summary>
		private int _Versuch = 0;
		/// <summary>
		/// Counts the message boxes closed by Bedienen; the test expects exactly one, from the
		/// wrong password.
		/// </summary>
		private int _Fehlermeldungen = 0;
		/// <summary>
		/// The deadline is fixed when the test instance is created; after it, Bedienen closes every
		/// open form so the start-up returns instead of hanging the run.
		/// </summary>
		private DateTime _Ende = DateTime.Now.AddSeconds(60);

		public AnmeldungTests()
		{
			// ein Benutzer, angelegt wie in ML-Setup
			ServerConnection Server = TestDatenbank.MitSchema("gallelin_test_anmeldung");
			// The connection is closed right after the user is added, because the program opens
			// its own connection from the config settings below.
			new BenutzerControl(new MasterDaten(Server.CurrentDatabase)).BenutzerHinzufügen("Anna", "geheim");
			Server.Close();
			File.Delete(_Config);
			ConfigurationSettings.ConfigFileName = _Config;
			ConfigurationSettings.CryptoKey = "CRYPTO_KEY_PLACEHOLDER";
			ConfigurationSettings.AppSettings.XmlRoot = "configuration/appSettings";
			ConfigurationSettings.AppSettings["Servername"] = TestDatenbank.Server;
			ConfigurationSettings.AppSettings["Benutzername"] = "root";
			ConfigurationSettings.AppSettings["Passwort"] = "";
			ConfigurationSettings.AppSettings["Datenbank"] = "gallelin_test_anmeldung";
			// The order matters: the first attempt uses the wrong password and the second the
			// right one.
			_Passwörter = new string[] { "falsch", "geheim" };
		}

		public void Dispose()
		{
			File.Delete(_Config);
		}

		private Form _Dialog;

		private void LoginKlicken()
		{
			// The click handler is private, so it is looked up by reflection and invoked with the
			// dialog as sender and null event args.
			_Dialog.GetType().GetMethod("LinkLabelLogin_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_Dialog, new object[] { _Dialog, null });
		}

		private static void Setzen(Form f, string Name, string Text)
		{
			// Searches all nested child controls; if no control has that name, indexing the empty
			// result throws.
			f.Controls.Find(Name, true)[0].Text = Text;
		}

		// Bedient den Anmeldedialog wie ein Benutzer: erst ein falsches, dann das richtige Passwort
		private void Bedienen(object sender, EventArgs e)
		{
			foreach(Form f in Application.OpenForms)
			{
				// Message boxes are handled first and each tick returns after one action, so an
				// open error box is closed before the dialog is filled in again.
				if(f.GetType().Name == "MessageBoxForm" && f.Visible)
				{
					_Fehlermeldungen++;
					f.Close();
					return;
				}
				if(f is ApplicationBase.LoginDialog && f.Visible && _Versuch < _Passwörter.Length)
				{
					Setzen(f, "ComboBoxBenutzer", "Anna");
					Setzen(f, "TextBoxPassword", _Passwörter[_Versuch++]);
					// "Login" klicken, nach dem Tick (die Fehlermeldung ist modal)
					_Dialog = f;
					f.BeginInvoke(new MethodInvoker(LoginKlicken));
					return;
				}
			}
			if(DateTime.Now > _Ende)
				foreach(Form f in Application.OpenForms)
					f.Close();
		}

		[Fact]
		public void NeuerBenutzerMeldetSichMitFalschemUndRichtigemPasswortAn()
		{
			// A Windows Forms timer ticks on the UI thread, so it keeps firing inside the message
			// loops of the modal login dialog and error box.
			Timer t = new Timer();
			t.Interval = 200;
			t.Tick += new EventHandler(Bedienen);
			t.Start();

			TestProgramm p = new TestProgramm();
			Assert.Equal(0, p.Starten());
			t.Stop();

			Assert.Equal(1, _Fehlermeldungen);
			Assert.Equal("Anna", p.Angemeldet.Benutzername);
		}
	}
}
