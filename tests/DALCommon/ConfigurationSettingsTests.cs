/*
 * Points the static configuration at a new temporary file with a fixed key for each test, then
 * checks that app settings, per-company local settings and page settings are written and read
 * back. Because the file name holds a new Guid, every test starts from an empty file, and Dispose
 * deletes it.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using DAL.Common;
using DAL.Common.Localsettings;
using DAL.Common.Reports;
using Xunit;

namespace GalleLin.Tests.DALCommon
{
	public class ConfigurationSettingsTests : IDisposable
	{
		private readonly string _Datei = Path.Combine(Path.GetTempPath(), "GALLELIN-" + Guid.NewGuid() + ".config");

		public ConfigurationSettingsTests()
		{
			ConfigurationSettings.ConfigFileName = _Datei;
			ConfigurationSettings.CryptoKey = "Testschlüssel";
		}

		public void Dispose()
		{
			File.Delete(_Datei);
		}

		[Fact]
		public void AppSettingsStehenInDerDateiUndPasswortVerschlüsselt()
		{
			// The file is new, so a key that was never set reads as null.
			Assert.Null(ConfigurationSettings.AppSettings["Servername"]);

			ConfigurationSettings.AppSettings["Servername"] = "127.0.0.1,3316";
			ConfigurationSettings.AppSettings["Passwort"] = "geheim";

			Assert.Equal("127.0.0.1,3316", ConfigurationSettings.AppSettings["Servername"]);
			Assert.Equal("geheim", ConfigurationSettings.AppSettings["Passwort"]);
			string Inhalt = File.ReadAllText(_Datei);
			Assert.Contains("<appSettings>", Inhalt);
			// The password reads back through AppSettings, but its plain text does not appear in
			// the file.
			Assert.DoesNotContain("geheim", Inhalt);
		}

		[Fact]
		public void LagernummerJeFirma()
		{
			LocalSettings f1 = new LocalSettings("Firma 1");
			// A company with no stored number reads -1.
			Assert.Equal(-1, f1.Lagernummer);

			f1.Lagernummer = 3;

			// A fresh instance reads 3, so the value was stored, while the second company keeps
			// its own setting.
			Assert.Equal(3, new LocalSettings("Firma 1").Lagernummer);
			Assert.Equal(-1, new LocalSettings("Firma 2").Lagernummer);
		}

		[Fact]
		public void DruckeinstellungenJeFirmaMitVorgaben()
		{
			Assert.Equal(new Point(25, 90), StorablePageSettings.GetFensterkuvertMargin("Firma 1"));
			Assert.Equal(15.0, StorablePageSettings.GetAbstandVorÜberschrift("Firma 1"));
			PageSettings Vorgabe = StorablePageSettings.GetDefaultSettings("Firma 1", Drucker.Rechnungdrucker);
			// Margins takes left, right, top and bottom; these are the defaults before anything
			// has been set.
			Assert.Equal(new Margins(39, 20, 20, 59), Vorgabe.Margins);

			StorablePageSettings.SetFensterkuvertMargin("Firma 1", new Point(20, 85));
			StorablePageSettings.SetAbstandVorÜberschrift("Firma 1", 12.5);
			PageSettings ps = new PageSettings();
			ps.Margins = new Margins(10, 11, 12, 13);
			ps.Landscape = true;
			StorablePageSettings.SetDefaultSettings("Firma 1", Drucker.StandardDrucker, ps);

			Assert.Equal(new Point(20, 85), StorablePageSettings.GetFensterkuvertMargin("Firma 1"));
			Assert.Equal(12.5, StorablePageSettings.GetAbstandVorÜberschrift("Firma 1"));
			// ohne eigene Einstellung gilt die des Standarddruckers der Firma
			PageSettings Rechnung = StorablePageSettings.GetDefaultSettings("Firma 1", Drucker.Rechnungdrucker);
			Assert.Equal(new Margins(10, 11, 12, 13), Rechnung.Margins);
			Assert.True(Rechnung.Landscape);
			// Changing company 1 leaves company 2 at its defaults.
			Assert.Equal(new Margins(39, 20, 20, 59), StorablePageSettings.GetDefaultSettings("Firma 2", Drucker.Rechnungdrucker).Margins);
		}
	}
}
