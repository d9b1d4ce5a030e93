/*
 * Runs the application's startup: a splash window, the server connection and a tray icon, then a
 * login loop that opens the database and checks its version against the entry assembly.
 * StartUpLogin drives the flow. It shows the server dialog when settings are missing or a try
 * failed, opens the connection and loads MasterDaten. It then refuses a newer database, offers or
 * forces an update, applies build patches, and runs the user login dialog before calling the
 * overridable MainFunction. Subclasses create the object through the protected constructor, call
 * StartUpLogin, and override MainFunction and ForceDatabaseUpToDate.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using DBAL;
using DBAL.Forms;
using DAL.Common;
using DAL.Common.Forms;
using DAL.Masterdaten;
namespace ApplicationBase
{
	/// <summary>
	/// Zusammenfassung für ApplicationBase.
	/// </summary>
	public class ApplicationBase
	{
		protected ServerConnection _Server;
		private StartupFormThread _StartupFormThread;
		private ServerConnectionInfoNotifyIcon _ServerConnectionInfoNotifyIcon;
		/// <summary>
		/// Starts the splash thread first so it shows during setup, then routes DBAL server errors
		/// to ServerErrorDialog's handler.
		/// </summary>
		protected ApplicationBase()
		{
			_StartupFormThread = 
				new StartupFormThread(Assembly.GetEntryAssembly().GetName());
			_Server = new ServerConnection();
			_ServerConnectionInfoNotifyIcon = new ServerConnectionInfoNotifyIcon(_Server);

			
			ServerErrorProcessingBase.ServerError =
				new DBAL.ServerErrorProcessingBase.ServerErrorHandler(ServerErrorDialog.ServerErrorHandler);

		}
		/// <summary>
		/// The icon is hidden before disposal so it leaves the tray at once. Each step swallows its
		/// own exception, so a failing icon still lets the connection close.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if(_ServerConnectionInfoNotifyIcon != null)
				{
					_ServerConnectionInfoNotifyIcon.NotifyIcon.Visible = false;
					_ServerConnectionInfoNotifyIcon.NotifyIcon.Dispose();
				}
			}
			catch(Exception ){}
			
			try
			{
				_Server.Close();
			}
			catch(Exception ){}
		}
		/// <summary>
		/// The splash form is closed first so it can't cover the modal dialog. On Cancel nothing
		/// changes; otherwise the entries go back into AppSettings and become the connection's new
		/// Info.
		/// </summary>
		private DBLoginResult ShowServerLoginDialog()
		{
			if(_StartupFormThread != null)
				_StartupFormThread.CloseStartUpForm();

			ServerLoginDialog f = new ServerLoginDialog(_Server.Info);
			f.ShowDialog();	
			
			if (f.DBLoginResult == DBLoginResult.Cancel)
				return DBLoginResult.Cancel;
			
			ConfigurationSettings.AppSettings["Servername"] = f.Info.Server;
			ConfigurationSettings.AppSettings["Benutzername"] = f.Info.LoginInfo.LoginName;
			ConfigurationSettings.AppSettings["Passwort"] = f.Info.LoginInfo.Password;

			_Server.Info = f.Info;

			return f.DBLoginResult;
		}
		/// <summary>
		/// Runs only if the user says Yes, with a wait form shown meanwhile. Answering Yes to the
		/// backup question calls PerformUpdate(false); No calls the default overload. md.Clear() is
		/// reached only when no exception occurred.
		/// </summary>
		private void InternalPerformDatabaseUpdate(DAL.Masterdaten.MasterDaten md)
		{
			DialogResult dr = MessageBox.Show("Die Version der Datenbank stimmt nicht mit der Programmversion überein!\nSoll ein Update durchgeführt werden?", 
				"Datenbankupdate",MessageBoxButtons.YesNo , 
				MessageBoxIcon.Warning);
			
			if(dr != DialogResult.Yes)
				return;

			Form wu = new WaitUpdate();
			wu.Show();
			// Refresh paints the wait form now, since the update below blocks the UI thread.
			wu.Refresh();
			bool UpdateOk = false;
			try
			{
				DAL.DatabaseUpdate.DatabaseUpdate dbu = new DAL.DatabaseUpdate.DatabaseUpdate(
					_Server.CurrentDatabase,
					md,
					Assembly.GetEntryAssembly().GetName());
				if(MessageBox.Show("Datensicherung durchgeführt?", 
					"Datenbankupdate",
					MessageBoxButtons.YesNo , MessageBoxIcon.Warning) == DialogResult.Yes)
					dbu.PerformUpdate(false);
				else
					dbu.PerformUpdate();

				UpdateOk = true;
			}
			catch(Exception fe)
			{
				MessageBox.Show(
					fe.Message, 
					"Fehler beim Datenbankupdate",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				UpdateOk = false;

			}
			wu.Close();
			if(!UpdateOk)
				return;
			else
				md.Clear();
		}
		protected int StartUpLogin()
		{
			return StartUpLogin(false);
		}
		/// <summary>
		/// Outer loop repeats while LoginError is set: a failed Open, a too-new database, a failed
		/// update or F7 in the login dialog. Inner loop shows the user login again while
		/// MainFunction returns nonzero. Cancel in the server dialog returns 0, and the method
		/// returns 0 on every normal exit. The connection is closed after each pass, and Dispose
		/// runs at the end.
		/// </summary>
		protected int StartUpLogin(bool ShowAdministratorAccount)
		{
			string configFilename = "GALLELIN.config";
			
			ConfigurationSettings.ConfigFileName = configFilename;
			ConfigurationSettings.CryptoKey = "CRYPTO_KEY_PLACEHOLDER";
			ConfigurationSettings.AppSettings.XmlRoot = "configuration/appSettings";
			
			
			string Servername   = ConfigurationSettings.AppSettings["Servername"];
			string Benutzername = ConfigurationSettings.AppSettings["Benutzername"];
			string Passwort     = ConfigurationSettings.AppSettings["Passwort"];

			_Server.Info = new ServerConnectionInfo(Servername,new UserInfo(Benutzername, Passwort));

			int t = 0;
			bool LoginError = false;
			
			try
			{
				do
				{
					// Credentials are cleared after the first pass, so every later pass shows the
					// server dialog.
					if(Servername == null || Benutzername == null || Passwort == null || LoginError)
					{
						if(ShowServerLoginDialog() == DBLoginResult.Cancel)
							return 0;
					}
					Benutzername = null;
					Passwort = null;

					try
					{
						// Suppresses the global error handler while opening, so a login failure
						// gives the message box below rather than the server error dialog.
						DBAL.ServerErrorProcessingBase.SuspressErrorHandler = true;

						try
						{
							_Server.Open();
						}
						catch(Exception LoginEx)
						{
							if(_StartupFormThread != null)
								_StartupFormThread.CloseStartUpForm();

							MessageBox.Show(null as IWin32Window,
								LoginEx.Message, "Fehler beim Öffnen der Datenbankverbindung", 
								MessageBoxButtons.OK, MessageBoxIcon.Warning);
							LoginError = true;
							// continue in a do-while jumps to the condition; LoginError is true,
							// so the loop asks for new server settings.
							continue;
						}
						DBAL.ServerErrorProcessingBase.SuspressErrorHandler = false;
						LoginError = false;


						DAL.Masterdaten.MasterDaten md = new DAL.Masterdaten.MasterDaten(_Server.CurrentDatabase);
					
						_StartupFormThread.CloseStartUpForm();
					
					
					
						AssemblyName an = Assembly.GetEntryAssembly().GetName();

						// Refuses a database newer than the program by major, or by minor within
						// the same major; for example database 2.3 with program 2.1 stops here,
						// while 2.1 with 2.3 goes on to the update.
						if(md.Version.Major > an.Version.Major 
						   || (md.Version.Major == an.Version.Major 
						   && md.Version.Minor > an.Version.Minor))
						{
							MessageBox.Show("Die Datenbank kann mit dieser Programmversion von " + 
								"GalleLin nicht bearbeitet werden. Es wird mindestens die Version " + 
								md.Version.Major + "." + md.Version.Minor + "von GalleLin benötigt.", 
								"Datenbankfehler", 
								MessageBoxButtons.OK, MessageBoxIcon.Stop);
							LoginError = true;
							continue;
						}

						
						//Datenbank-Update
						if(!(
							an.Version.Major == md.Version.Major && an.Version.Minor == md.Version.Minor) 
							&& ForceDatabaseUpToDate() )
								InternalPerformDatabaseUpdate(md);

						//Prüfen ob das Datenbankupdate erfolgreich war
						if(!(an.Version.Major == md.Version.Major
							&& an.Version.Minor == md.Version.Minor) && ForceDatabaseUpToDate() )
						{
							MessageBox.Show("Die Datenbank kann mit dieser Programmversion von " + 
								"GalleLin nicht bearbeitet werden. Es wird mindestens die Version " + 
								an.Version.Major + "." + an.Version.Minor + "der Datenbank benötigt." +
								"\nProgrammUpdate ist erforderlich!", 
								"Hinweis auf ProgrammUpdate", 
								MessageBoxButtons.OK, MessageBoxIcon.Stop);
							LoginError = true;
							continue;
						}

						//Patching
						if(an.Version.Build > md.Version.Build)
						{
							try
							{
								DAL.DatabaseUpdate.DatabaseUpdate dbu = new DAL.DatabaseUpdate.DatabaseUpdate(
									_Server.CurrentDatabase,
									md,
									Assembly.GetEntryAssembly().GetName());
								dbu.PerformVersionUpdate(null);
							}
							catch{}
						}
						bool ApplicationClosed=false;
					
						do
						{

							LoginDialog ld	 =  new LoginDialog(md.Benutzer, ShowAdministratorAccount);
							// Retry comes from F7 in the login dialog and returns to the server
							// connection step.
							if(ld.ShowDialog() == DialogResult.Retry)
							{
								LoginError = true;
								break;
							}
							else
							{
								if(ld.DialogResult == DialogResult.OK)
								{

									//manuelles Update
									if(md.Version.Major <= 1 && md.Version.Minor < 36 
										&& md.Version.Build < 5 && DateTime.Today < new DateTime(2007,11,1))
									{
										ManuellesDatenbankUpdate(md, _Server.CurrentDatabase);
									}


									//manuelles Update

									ConfigurationSettings.UserAppSettings.XmlRoot = "configuration/GalleLinUser/" +
										ld.BenutzerItemView.Benutzername;
									// A nonzero result from MainFunction keeps the inner loop
									// running and shows the login dialog again; zero ends the
									// session.
									ApplicationClosed = MainFunction(md, ld.BenutzerItemView) != 0;
								}
							}
						}while(ApplicationClosed);
					}
					finally
					{
						try
						{
							_Server.Close();
						}
						catch(Exception ){}
					}
				}while(LoginError);
			}
			finally
			{
				Dispose();
			}
			return t;
		}
		virtual protected bool ForceDatabaseUpToDate()
		{
			return true;
		}
		virtual public int MainFunction()
		{
			return 0;
		}
		virtual public int MainFunction(MasterDaten md, BenutzerItemView Benutzer)
		{
			return 0;
		}
		/// <summary>
		/// For each company, builds Tabellennamen from its prefix and table names so
		/// ReplaceTablenames can swap the $...$ placeholders for real names. The PRJSCHALTER row
		/// with Nummer 0 works as a once-only flag: unless its value starts with 'N', it is set to
		/// 'N' and the FibuJN columns are added.
		/// </summary>
		private void ManuellesDatenbankUpdate(DAL.Masterdaten.MasterDaten md, DBAL.Database Database)
		{	
			DAL.Masterdaten.FirmaItemView[] fivs = md.Firmen;

			foreach (DAL.Masterdaten.FirmaItemView fiv in fivs)
			{
				Tabellennamen tn = new Tabellennamen(
					fiv.TabellenPräfix,
					fiv.Adresstabelle, 
					fiv.Artikeltabelle,
					fiv.Konstantentabelle,
					fiv.Textbausteintabelle);

				// While this date check holds, the flag row is created if missing and reset to
				// 'J', so the column step below runs again.
				if(DateTime.Today < new DateTime(2007,11,1))
				{
					string query5 = @"IF (select count(*) from $KONSTANTEN$ where Kennung = 'PRJSCHALTER' AND Nummer = 0) = 0"
						+ @"BEGIN "
						+ @"INSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) "
						+ @"VALUES('{00000000-0000-0000-0000-000000000505}', "
						+ @"'PRJSCHALTER', 'ProgrammUpdate durchführen J/N', 'J', 0, 0) "
						+ @"END ";

					query5 = tn.ReplaceTablenames(query5);

					Database.ExecuteSQLQuery(query5);

					string query6 = @"IF (select count(*) from $KONSTANTEN$ where Kennung = 'PRJSCHALTER' AND Nummer = 0) != -1"
						+ @"BEGIN "
						+ @"UPDATE [$KONSTANTEN$] SET WERT = 'J' WHERE KENNUNG = 'PRJSCHALTER' AND Nummer LIKE '0' "
						+ @"END ";

					query6 = tn.ReplaceTablenames(query6);

					Database.ExecuteSQLQuery(query6);
				}

				string query = "SELECT Wert FROM $KONSTANTEN$ WHERE Kennung = 'PRJSCHALTER' AND Nummer = 0";
				
				query = tn.ReplaceTablenames(query);

				string param3 = (string) Database.ServerConnection.ExecuteScalar(query);


				if(param3[0] != 'N')
				{
					string query13 = @"IF (select count(*) from $KONSTANTEN$ where Kennung = 'PRJSCHALTER' AND Nummer = 0) = 0"
						+ @"BEGIN "
						+ @"INSERT INTO [$KONSTANTEN$]([ID], [Kennung], [Bezeichnung], [Wert], [Nummer], [Steuerkonstante]) "
						+ @"VALUES('{00000000-0000-0000-0000-000000000505}', "
						+ @"'PRJSCHALTER', 'ProgrammUpdate durchführen J/N', 'J', 0, 0) "
						+ @"END ";

					query13 = tn.ReplaceTablenames(query13);

					Database.ExecuteSQLQuery(query13);

					string query14 = @"IF (select count(*) from $KONSTANTEN$ where Kennung = 'PRJSCHALTER' AND Nummer = 0) != 0"
						+ @"BEGIN "
						+ @"UPDATE [$KONSTANTEN$] SET WERT = 'N' WHERE KENNUNG = 'PRJSCHALTER' AND Nummer LIKE '0' "
						+ @"END ";

					query14 = tn.ReplaceTablenames(query14);

					Database.ExecuteSQLQuery(query14);

					// Each block adds the FibuJN bit column only if syscolumns has no such column
					// for that table, so running it twice does no harm; WITH VALUES fills existing
					// rows with 0.
					string query15 = @"if not (exists (select * from syscolumns as c, sysobjects as o where o.name = '$AUFTRÄGE$' and c.name = 'FibuJN' and c.id = o.id)) "
						+ @"begin "
						+ @"ALTER TABLE $AUFTRÄGE$ ADD FibuJN bit NOT NULL DEFAULT 0 WITH VALUES "
						+ @"end ";

					query15 = query15 + @"if not (exists (select * from syscolumns as c, sysobjects as o where o.name = '$AUFTRAGSPOSITIONEN$' and c.name = 'FibuJN' and c.id = o.id)) "
						+ @"begin "
						+ @"ALTER TABLE $AUFTRAGSPOSITIONEN$ ADD FibuJN bit NOT NULL DEFAULT 0 WITH VALUES "
						+ @"end ";

					query15 = query15 + @"if not (exists (select * from syscolumns as c, sysobjects as o where o.name = '$ARCHIVAUFTRÄGE$' and c.name = 'FibuJN' and c.id = o.id)) "
						+ @"begin "
						+ @"ALTER TABLE $ARCHIVAUFTRÄGE$ ADD FibuJN bit NOT NULL DEFAULT 0 WITH VALUES "
						+ @"end ";

					query15 = query15 + @"if not (exists (select * from syscolumns as c, sysobjects as o where o.name = '$ARCHIVAUFTRAGSPOSITIONEN$' and c.name = 'FibuJN' and c.id = o.id)) "
						+ @"begin "
						+ @"ALTER TABLE $ARCHIVAUFTRAGSPOSITIONEN$ ADD FibuJN bit NOT NULL DEFAULT 0 WITH VALUES "
						+ @"end ";

					query15 = tn.ReplaceTablenames(query15);

					Database.ExecuteSQLQuery(query15);
				}
				
				string query1 = "SELECT Wert FROM $KONSTANTEN$ WHERE Kennung = 'PRJSCHALTER' AND Nummer = 99";

				query1 = tn.ReplaceTablenames(query1);

				string param2 = (string) Database.ServerConnection.ExecuteScalar(query1);


				if(param2.IndexOf("SELSATRO") != -1)
				{
				}
			}
		}

	}
}
