/*
 * Reads the version, the first company and the first user from the fresh schema through
 * MasterDaten, and shows that MasterDaten keeps the user list it has read until Clear is called.
 */
using System;
using DAL.Masterdaten;
using DBAL;
using Xunit;

namespace GalleLin.Tests.Stammdaten
{
	public class MasterDatenTests : IDisposable
	{
		private readonly ServerConnection _Server = TestDatenbank.MitSchema("gallelin_test_master");

		public void Dispose()
		{
			_Server.Close();
		}

		[Fact]
		public void MasterDatenLesenVersionFirmenUndBenutzer()
		{
			MasterDaten md = new MasterDaten(_Server.CurrentDatabase);

			Assert.Equal(new Version(1, 0, 0), md.Version);
			Assert.Equal("Musterfirma", md.Firmen[0].Bezeichnung);
			Assert.Equal("F1_Konstanten", md.Firmen[0].Konstantentabelle);
			Assert.Equal("Administrator", md.Benutzer[0].Benutzername);

			_Server.ExecuteSQLQuery("INSERT INTO Benutzer VALUES (UUID(), 'Anna', 'geheim')");
			// The user inserted directly is not seen yet, because the list read earlier is kept;
			// after Clear it is read again and Anna appears second.
			Assert.Single(md.Benutzer);
			md.Clear();
			Assert.Equal(new string[] { "Administrator", "Anna" }, new string[] { md.Benutzer[0].Benutzername, md.Benutzer[1].Benutzername });
		}
	}
}
