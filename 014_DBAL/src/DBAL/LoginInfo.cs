using System;

namespace DBAL
{
	/// <summary>
	/// Anmeldung am Datenbankserver.
	/// </summary>
	public class LoginInfo
	{
		public string LoginName;
		public string Password;

		public LoginInfo(string LoginName, string Password)
		{
			this.LoginName = LoginName;
			this.Password = Password;
		}
	}

	/// <summary>
	/// Anmeldung mit Benutzername und Passwort des Servers.
	/// </summary>
	public class UserInfo : LoginInfo
	{
		public UserInfo(string LoginName, string Password) : base(LoginName, Password)
		{
		}
	}

	public enum DBLoginResult { OK, Cancel }

	/// <summary>
	/// Server ("Rechner" oder "Rechner,Port"), Anmeldung und Datenbank des Programms
	/// (die Einstellung "Datenbank", sonst GALLELIN).
	/// </summary>
	public class ServerConnectionInfo
	{
		public string Server;
		public LoginInfo LoginInfo;
		public string Database = DAL.Common.ConfigurationSettings.AppSettings["Datenbank"] == null ? "GALLELIN" : DAL.Common.ConfigurationSettings.AppSettings["Datenbank"];

		public ServerConnectionInfo(string Server, LoginInfo LoginInfo)
		{
			this.Server = Server;
			this.LoginInfo = LoginInfo;
		}

		public string ConnectionString
		{
			get
			{
				return "Data Source=" + Server + ";Initial Catalog=" + Database +
					";User ID=" + LoginInfo.LoginName + ";Password=" + LoginInfo.Password + ";Connect Timeout=30";
			}
		}
	}
}
