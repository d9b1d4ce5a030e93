// Part of the SQL Server client stand-in: rewrites the T-SQL forms that the project's
// queries use into MariaDB's (sql_mode=MSSQL keeps [bracket] names as they are).
using System.Text.RegularExpressions;

namespace DBAL.SQL.Client
{
	public static class TSql
	{
		private static readonly Regex Top = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);

		public static string Rewrite(string sql)
		{
			if (sql == null)
				return null;
			sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "NOW()", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bNEWID\s*\(\s*\)", "UUID()", RegexOptions.IgnoreCase);
			// INFORMATION_SCHEMA.TABLES zeigt wie bei SQL Server nur die aktuelle Datenbank
			sql = Regex.Replace(sql, @"\bINFORMATION_SCHEMA\.TABLES\s+WHERE\b", "INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = DATABASE() AND", RegexOptions.IgnoreCase);
			// '{GUID}' -> 'GUID'
			sql = Regex.Replace(sql, @"'\{([0-9A-Fa-f-]{36})\}'", "'$1'");
			// SELECT TOP n ... -> SELECT ... LIMIT n
			Match m = Top.Match(sql);
			if (m.Success)
				sql = m.Groups[1].Value + sql.Substring(m.Length).TrimEnd(' ', '\t', '\r', '\n', ';') + " LIMIT " + m.Groups[2].Value;
			return sql;
		}
	}
}
