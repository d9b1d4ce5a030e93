using System;
using System.Data;
using System.IO;
using DBAL;
using DBAL.SQL.Client;

namespace GalleLin.Tests
{
	/// <summary>
	/// Die Testdatenbank auf dem MariaDB-Server, den db/mariadb.sh auf 127.0.0.1 startet
	/// (Port aus GALLELIN_DB_PORT, sonst 3316).
	/// </summary>
	public static class TestDatenbank
	{
		public static string Server
		{
			// The port comes from GALLELIN_DB_PORT, else 3316. Host and port are joined by a
			// comma, and the same string also feeds ServerConnectionInfo.
			get { return "127.0.0.1," + (Environment.GetEnvironmentVariable("GALLELIN_DB_PORT") ?? "3316"); }
		}

		public static string ConnectionString(string Datenbank)
		{
			return "Data Source=" + Server + ";Initial Catalog=" + Datenbank + ";User ID=root;Password=";
		}

		/// <summary>Legt die Datenbank neu an, führt die Befehle aus und gibt eine offene Verbindung zurück.</summary>
		public static SqlConnection Neu(string Datenbank, params string[] Befehle)
		{
			// Connects without a catalog, so the target database can be dropped while no
			// connection uses it.
			using(SqlConnection Server = new SqlConnection(ConnectionString("")))
			{
				Server.Open();
				Ausführen(Server, "DROP DATABASE IF EXISTS [" + Datenbank + "]");
				Ausführen(Server, "CREATE DATABASE [" + Datenbank + "]");
			}
			SqlConnection c = new SqlConnection(ConnectionString(Datenbank));
			c.Open();
			foreach(string Befehl in Befehle)
				Ausführen(c, Befehl);
			return c;
		}

		/// <summary>
		/// Legt die Datenbank mit dem Schema des Programms (schema/*.sql) neu an und öffnet die
		/// Verbindung des Programms zu ihr, wie ApplicationBase sie öffnet.
		/// </summary>
		public static ServerConnection MitSchema(string Datenbank)
		{
			string[] Skripte = Directory.GetFiles(Path.Combine(Path.GetDirectoryName(typeof(TestDatenbank).Assembly.Location), "schema"), "*.sql");
			// Directory.GetFiles returns no guaranteed order; sorting makes the scripts run in
			// file-name order.
			Array.Sort(Skripte);
			string[] Befehle = new string[Skripte.Length];
			for(int i = 0; i < Skripte.Length; i++)
				Befehle[i] = File.ReadAllText(Skripte[i]);
			// The setup connection is closed; the program's own ServerConnection is opened
			// separately below.
			Neu(Datenbank, Befehle).Dispose();

			ServerConnection Server = new ServerConnection();
			Server.Info = new ServerConnectionInfo(TestDatenbank.Server, new UserInfo("root", ""));
			Server.Info.Database = Datenbank;
			Server.Open();
			return Server;
		}

		public static void Ausführen(IDbConnection c, string Befehl)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = c;
			cmd.CommandText = Befehl;
			cmd.ExecuteNonQuery();
		}
	}
}
