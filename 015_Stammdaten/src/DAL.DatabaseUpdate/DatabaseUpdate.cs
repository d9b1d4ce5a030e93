using System;
using System.Data;
using System.Reflection;
using DBAL;
using DAL.Masterdaten;

namespace DAL.DatabaseUpdate
{
	/// <summary>
	/// Bringt die Datenbank auf die Version des Programms: das Update bei anderer Haupt- oder
	/// Nebenversion (Major, Minor), den Patch, wenn nur der Build des Programms neuer ist.
	/// Eine Datenbank, die neuer ist als das Programm, wird nicht verändert.
	/// </summary>
	public class DatabaseUpdate
	{
		private Database _Database;
		private MasterDaten _MasterDaten;
		private Version _Programmversion;

		public DatabaseUpdate(Database Database, MasterDaten MasterDaten, AssemblyName Programm)
		{
			_Database = Database;
			_MasterDaten = MasterDaten;
			_Programmversion = new Version(Programm.Version.Major, Programm.Version.Minor, Programm.Version.Build);
		}

		#region Update
		/// <summary>
		/// Update mit vorheriger Datensicherung der Datenbank.
		/// </summary>
		public void PerformUpdate()
		{
			PerformUpdate(true);
		}

		/// <summary>
		/// Update der Datenbank auf die Version des Programms in einer Transaktion;
		/// mit Datensicherung = true wird die Datenbank vorher gesichert.
		/// </summary>
		public void PerformUpdate(bool Datensicherung)
		{
			Version Datenbankversion = _MasterDaten.Version;

			if(Datenbankversion > _Programmversion)
				throw new InvalidOperationException("Die Datenbank (Version " + Datenbankversion + 
					") ist neuer als das Programm (Version " + _Programmversion + ") und kann nicht aktualisiert werden.");

			if(Datensicherung)
				DatensicherungErstellen(Datenbankversion);

			IDbTransaction Transaktion = _Database.ServerConnection.BeginTransaction();
			try
			{
				// Hier folgen die Änderungen der Datenbank je Version (bisher keine).

				VersionSchreiben(Transaktion);
				Transaktion.Commit();
			}
			catch
			{
				Transaktion.Rollback();
				throw;
			}
		}

		/// <summary>
		/// Patch: nur der Build des Programms ist neuer als der der Datenbank.
		/// Transaktion: die Transaktion, in der der Patch läuft, oder null.
		/// </summary>
		public void PerformVersionUpdate(IDbTransaction Transaktion)
		{
			Version Datenbankversion = _MasterDaten.Version;

			if(Datenbankversion.Major != _Programmversion.Major || Datenbankversion.Minor != _Programmversion.Minor)
				throw new InvalidOperationException("Die Datenbank (Version " + Datenbankversion + 
					") braucht ein Datenbankupdate auf die Version " + _Programmversion + ", keinen Patch.");

			if(Datenbankversion.Build >= _Programmversion.Build)
				return;

			VersionSchreiben(Transaktion);
		}
		#endregion

		#region Hilfsfunktionen
		private void DatensicherungErstellen(Version Datenbankversion)
		{
			string Datei = _Database.Name + "_" + Datenbankversion + ".bak";

			_Database.ExecuteSQLQuery("BACKUP DATABASE [" + _Database.Name + "] TO DISK = N'" + Datei + "'");
		}

		private void VersionSchreiben(IDbTransaction Transaktion)
		{
			_Database.ExecuteSQLQuery("UPDATE [Version] SET [Major] = " + _Programmversion.Major +
				", [Minor] = " + _Programmversion.Minor + ", [Build] = " + _Programmversion.Build, Transaktion);

			_MasterDaten.Clear();
		}
		#endregion
	}
}
