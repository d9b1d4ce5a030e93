// Part of the SQL Server client stand-in: rewrites the T-SQL forms that the project's
// queries use into MariaDB's (sql_mode=MSSQL keeps [bracket] names as they are).
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace DBAL.SQL.Client
{
	public static class TSql
	{
		private static readonly Regex Top = new Regex(@"\bSELECT\s+(DISTINCT\s+)?TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
		private static readonly Regex Alias = new Regex(@"^\s*\[?([^\W\d]\w*)\]?\s*=(?!=)(.*)$", RegexOptions.Singleline);

		public static string Rewrite(string sql)
		{
			if (sql == null)
				return null;
			sql = Regex.Replace(sql, @"\bISNULL\s*\(", "IFNULL(", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bGETDATE\s*\(\s*\)", "NOW()", RegexOptions.IgnoreCase);
			sql = Regex.Replace(sql, @"\bNEWID\s*\(\s*\)", "UUID()", RegexOptions.IgnoreCase);
			// CAST(x AS NVARCHAR(n)) -> CAST(x AS CHAR(n))
			sql = Regex.Replace(sql, @"\bAS\s+N?VARCHAR\s*\(", "AS CHAR(", RegexOptions.IgnoreCase);
			// INFORMATION_SCHEMA.TABLES zeigt wie bei SQL Server nur die aktuelle Datenbank
			sql = Regex.Replace(sql, @"\bINFORMATION_SCHEMA\.TABLES\s+WHERE\b", "INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA = DATABASE() AND", RegexOptions.IgnoreCase);
			// Datum in einer Zeichenkette in der Schreibweise der Kultur des Programms ('10.12.2026 00:00:00'), wie SQL Server
			// es in der Sprache der Anmeldung liest -> 'yyyy-MM-dd HH:mm:ss'
			sql = Regex.Replace(sql, @"'(\d{1,2}[./]\d{1,2}[./]\d{4}(?: \d{1,2}:\d{2}(?::\d{2})?)?)'", new MatchEvaluator(Datum));
			// '{GUID}' -> 'GUID'
			sql = Regex.Replace(sql, @"'\{([0-9A-Fa-f-]{36})\}'", "'$1'");
			// Befehle, die nur durch einen Zeilenumbruch getrennt sind: UPDATE/DELETE am Zeilenanfang beginnt einen neuen
			sql = Regex.Replace(sql, @"(?<=[^\s;])[ \t]*\r?\n(?=[ \t]*(UPDATE|DELETE)\s)", ";\n", RegexOptions.IgnoreCase);
			sql = UpdateSelect(sql);
			sql = SelectAliases(sql);
			sql = UnionOrderBy(sql);
			return TopToLimit(sql);
		}

		// UPDATE ... SET ... SELECT ...: bei SQL Server beginnt das SELECT außerhalb von Klammern eine neue Anweisung
		// (wenn das UPDATE nicht schon mit ';' endet)
		private static string UpdateSelect(string sql)
		{
			Match update = Regex.Match(sql, @"^\s*UPDATE\s", RegexOptions.IgnoreCase);
			if (!update.Success)
				return sql;
			int select = TopLevel(sql, update.Length, "SELECT");
			if (select < 0 || sql.Substring(0, select).Contains(";"))
				return sql;
			return sql.Substring(0, select) + ";" + sql.Substring(select);
		}

		private static string Datum(Match m)
		{
			DateTime d;
			if (!DateTime.TryParse(m.Groups[1].Value, CultureInfo.CurrentCulture, DateTimeStyles.None, out d))
				return m.Value;
			return "'" + d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
		}

		// SELECT ... UNION [ALL] SELECT ... ORDER BY t.Spalte: SQL Server sucht t.Spalte in der Auswahl der ersten
		// Abfrage, MariaDB kennt dort nur Namen -> ORDER BY Name der ersten Auswahlspalte, in der t.Spalte steht
		private static string UnionOrderBy(string sql)
		{
			Match first = Regex.Match(sql, @"^(\s*--[^\n]*\n)*\s*SELECT\b", RegexOptions.IgnoreCase);
			if (!first.Success)
				return sql;
			int union = TopLevel(sql, first.Length, "UNION");
			int order = union < 0 ? -1 : TopLevel(sql, union, "ORDER");
			int from = TopLevel(sql, first.Length, "FROM");
			if (order < 0 || from < 0)
				return sql;
			Match by = Regex.Match(sql.Substring(order), @"^ORDER\s+BY\s", RegexOptions.IgnoreCase);
			if (!by.Success)
				return sql;
			string[] auswahl = SplitTopLevel(sql.Substring(first.Length, from - first.Length));
			int start = order + by.Length;
			int end = StatementEnd(sql, start);
			StringBuilder neu = new StringBuilder();
			foreach (string item in SplitTopLevel(sql.Substring(start, end - start)))
			{
				Match q = Regex.Match(item, @"^\s*\[?(\w+)\]?\.\[?(\w+)\]?(.*)$", RegexOptions.Singleline);
				string name = null;
				if (q.Success)
					foreach (string spalte in auswahl)
						if (Regex.IsMatch(spalte, @"(?<![\w.])\[?" + q.Groups[1].Value + @"\]?\.\[?" + q.Groups[2].Value + @"\]?(?!\w)", RegexOptions.IgnoreCase))
						{
							Match alias = Regex.Match(spalte, @"\bAS\s+\[?(\w+)\]?\s*$", RegexOptions.IgnoreCase);
							name = alias.Success ? alias.Groups[1].Value : q.Groups[2].Value;
							break;
						}
				if (neu.Length > 0)
					neu.Append(",");
				neu.Append(name == null ? item : " " + name + q.Groups[3].Value);
			}
			return sql.Substring(0, start) + neu.ToString() + sql.Substring(end);
		}

		// SELECT TOP n ... -> SELECT ... LIMIT n, am Ende der Abfrage oder der Unterabfrage
		private static string TopToLimit(string sql)
		{
			MatchCollection matches = Top.Matches(sql);
			for (int k = matches.Count - 1; k >= 0; k--)
			{
				Match m = matches[k];
				int open = m.Index - 1;
				while (open >= 0 && char.IsWhiteSpace(sql[open]))
					open--;
				int end;
				if (open >= 0 && sql[open] == '(')
					end = Closing(sql, open);
				else
				{
					end = StatementEnd(sql, m.Index);
					while (end > m.Index && char.IsWhiteSpace(sql[end - 1]))
						end--;
				}
				sql = sql.Substring(0, m.Index) + "SELECT " + m.Groups[1].Value + sql.Substring(m.Index + m.Length, end - m.Index - m.Length)
					+ " LIMIT " + m.Groups[2].Value + sql.Substring(end);
			}
			return sql;
		}

		// SELECT name = Ausdruck, ... -> SELECT Ausdruck AS name, ...
		private static string SelectAliases(string sql)
		{
			foreach (Match m in Regex.Matches(sql, @"\bSELECT\b", RegexOptions.IgnoreCase))
			{
				int from = TopLevel(sql, m.Index + m.Length, "FROM");
				if (from < 0)
					continue;
				string list = sql.Substring(m.Index + m.Length, from - m.Index - m.Length);
				StringBuilder neu = new StringBuilder();
				bool changed = false;
				foreach (string item in SplitTopLevel(list))
				{
					Match a = Alias.Match(item);
					if (neu.Length > 0)
						neu.Append(",");
					if (a.Success && a.Groups[2].Value.Trim().Length > 0)
					{
						neu.Append(" " + a.Groups[2].Value.Trim() + " AS " + a.Groups[1].Value + " ");
						changed = true;
					}
					else
						neu.Append(item);
				}
				if (changed)
					return SelectAliases(sql.Substring(0, m.Index + m.Length) + neu.ToString() + sql.Substring(from));
			}
			return sql;
		}

		private static int Closing(string sql, int open)
		{
			int depth = 0;
			for (int i = open; i < sql.Length; i++)
			{
				if (sql[i] == '\'')
					i = sql.IndexOf('\'', i + 1) < 0 ? sql.Length : sql.IndexOf('\'', i + 1);
				else if (sql[i] == '(')
					depth++;
				else if (sql[i] == ')' && --depth == 0)
					return i;
			}
			return sql.Length;
		}

		private static int StatementEnd(string sql, int start)
		{
			int i = TopLevel(sql, start, ";");
			return i < 0 ? sql.Length : i;
		}

		// Position des Worts (oder Zeichens) außerhalb von Klammern und Zeichenketten, sonst -1
		private static int TopLevel(string sql, int start, string word)
		{
			int depth = 0;
			for (int i = start; i < sql.Length; i++)
			{
				char c = sql[i];
				if (c == '\'')
				{
					int close = sql.IndexOf('\'', i + 1);
					if (close < 0)
						return -1;
					i = close;
				}
				else if (c == '(')
					depth++;
				else if (c == ')')
				{
					if (--depth < 0)
						return -1;
				}
				else if (depth == 0 && string.Compare(sql, i, word, 0, word.Length, true) == 0
					&& (word.Length == 1 || ((i == 0 || !char.IsLetterOrDigit(sql[i - 1])) && (i + word.Length >= sql.Length || !char.IsLetterOrDigit(sql[i + word.Length])))))
					return i;
			}
			return -1;
		}

		private static string[] SplitTopLevel(string list)
		{
			System.Collections.ArrayList items = new System.Collections.ArrayList();
			int start = 0;
			int i;
			while ((i = TopLevel(list, start, ",")) >= 0)
			{
				items.Add(list.Substring(start, i - start));
				start = i + 1;
			}
			items.Add(list.Substring(start));
			return (string[])items.ToArray(typeof(string));
		}
	}
}
