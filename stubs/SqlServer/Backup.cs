// Part of the SQL Server client stand-in: carries out the T-SQL command
// BACKUP DATABASE [name] TO DISK = @Datei | 'file' on MariaDB by writing the database
// with mariadb-dump (the MariaDB client tools) into the file.
using System;
using System.Diagnostics;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace DBAL.SQL.Client
{
	internal static class Backup
	{
		/// <summary>
		/// Only the form without WITH options matches, though SQL Server accepts options after the
		/// target.
		/// </summary>
		private static readonly Regex BackupDatabase = new Regex(@"^\s*BACKUP\s+DATABASE\s+\[?([^\]\s]+)\]?\s+TO\s+DISK\s*=\s*(@\w+|N?'([^']*)')\s*;?\s*$", RegexOptions.IgnoreCase);

		// true, wenn der Befehl ein BACKUP DATABASE war (und dann ausgeführt ist)
		public static bool Execute(SqlCommand cmd, SqlConnection connection)
		{
			Match m = BackupDatabase.Match(cmd.CommandText);
			if (!m.Success)
				return false;
			string file = m.Groups[3].Success ? m.Groups[3].Value : (string)((SqlParameter)cmd.Parameters[m.Groups[2].Value]).Value;
			MySqlConnectionStringBuilder cs = new MySqlConnectionStringBuilder(connection.Inner.ConnectionString);
			ProcessStartInfo psi = new ProcessStartInfo("mariadb-dump",
				"--host=" + cs.Server + " --port=" + cs.Port + " --user=" + cs.UserID + " --single-transaction --result-file=\"" + file + "\" " + m.Groups[1].Value);
			psi.UseShellExecute = false;
			psi.RedirectStandardError = true;
			psi.EnvironmentVariables["MYSQL_PWD"] = cs.Password;
			using (Process p = Process.Start(psi))
			{
				string error = p.StandardError.ReadToEnd();
				p.WaitForExit();
				if (p.ExitCode != 0)
					throw new InvalidOperationException("BACKUP DATABASE: " + error);
			}
			return true;
		}
	}
}
