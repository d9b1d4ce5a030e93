/*
 * Each test runs against a freshly created database with the program schema and opens MasterDaten
 * on it. After a setup screen operation, the test reads the result back through a new MasterDaten
 * instance, which shows that the value was written to the database and not only held in memory.
 * Dispose closes the connection.
 */
using System;
using System.IO;
using DAL.Masterdaten;
using DAL.Masterdaten.Forms;
using DBAL;
using Xunit;

namespace GalleLin.Tests.MLSetup
{
	public class BildschirmeTests : IDisposable
	{
		private readonly ServerConnection _Server = TestDatenbank.MitSchema("gallelin_test_mlsetup");
		private readonly MasterDaten _MasterDaten;

		public BildschirmeTests()
		{
			_MasterDaten = new MasterDaten(_Server.CurrentDatabase);
		}

		public void Dispose()
		{
			_Server.Close();
		}

		[Fact]
		public void FirmaBearbeitenUndWiederLesen()
		{
			FirmaControl c = new FirmaControl(_MasterDaten, _MasterDaten.Benutzer[0]);
			c.Speichern(_MasterDaten.Firmen[0], "Galle & Söhne");

			Assert.Equal("Galle & Söhne", new MasterDaten(_Server.CurrentDatabase).Firmen[0].Bezeichnung);
			// Renaming changes only the name: the first company's table prefix stays "F1".
			Assert.Equal("F1", _MasterDaten.Firmen[0].TabellenPräfix);
		}

		[Fact]
		public void BenutzerAnlegenPasswortÄndernUndLöschen()
		{
			BenutzerControl c = new BenutzerControl(_MasterDaten);
			c.BenutzerHinzufügen("Anna", "geheim");
			// Index 1, because the schema already holds one user at index 0 and the new user comes
			// after it.
			BenutzerItemView Anna = _MasterDaten.Benutzer[1];
			Assert.Equal("geheim", Anna.Passwort);

			c.PasswortÄndern(Anna, "neu");
			Assert.Equal("neu", new MasterDaten(_Server.CurrentDatabase).Benutzer[1].Passwort);

			// Deleting the first user must throw; deleting the new one leaves exactly one user in
			// the database.
			Assert.Throws<Exception>(delegate { c.BenutzerLöschen(_MasterDaten.Benutzer[0]); });
			c.BenutzerLöschen(_MasterDaten.Benutzer[1]);
			Assert.Single(new MasterDaten(_Server.CurrentDatabase).Benutzer);
		}

		[Fact]
		public void SicherungSchreibtDieDatenInDieDatei()
		{
			// A unique temp file name per run; the finally block removes it even if an assertion
			// fails.
			string Datei = Path.Combine(Path.GetTempPath(), "gallelin-test-" + Guid.NewGuid() + ".bak");
			try
			{
				new SicherungControl(_Server.CurrentDatabase, _MasterDaten).SicherungErstellen(Datei);
				string Inhalt = File.ReadAllText(Datei);
				Assert.Contains("Musterfirma", Inhalt);
				Assert.Contains("Administrator", Inhalt);
			}
			finally
			{
				File.Delete(Datei);
			}
		}
	}
}
