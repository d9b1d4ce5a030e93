/*
 * Builds an export command from an embedded SQL script and runs it to obtain a row count. The
 * constructor loads the script, passes its text through Tabellennamen.ReplaceTablenames and adds
 * the @RowCount output parameter. Von and Bis then add @Von and @Bis, and reading RowCount
 * executes the command.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Data;
using DAL.Common;
using DBAL.SQL.Client;

namespace DAL.ImportExport
{
	public class ExportCommand: SqlCommand
	{
		public ExportCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, string Resourcename)
		{
			Connection=DbConnection;

			Assembly a=Assembly.GetExecutingAssembly();
			string AssemblyName=a.GetName().Name;
			// For a Resourcename of Kunden this gives A.SqlScripts.Export.Kunden.sql, where A is
			// this assembly's name.
			string ResourceName=AssemblyName + ".SqlScripts.Export." + Resourcename + ".sql";
			StreamReader sr=new StreamReader(a.GetManifestResourceStream(ResourceName), Encoding.Default);
			CommandText=sr.ReadToEnd();
			CommandText=Tabellennamen.ReplaceTablenames(CommandText);

			SqlParameter RowCountParameter=new SqlParameter("@RowCount", SqlDbType.Int);
			RowCountParameter.Direction=ParameterDirection.Output;
			Parameters.Add(RowCountParameter);
		}

		public int RowCount
		{
			get
			{
				// Each read of RowCount runs the whole command again.
				ExecuteNonQuery();
				return Convert.ToInt32(((SqlParameter)Parameters["@RowCount"]).Value);
			}
		}

		public int Von
		{
			set
			{
				Parameters.Add(new SqlParameter("@Von", value));
			}
		}

		public int Bis
		{
			set
			{
				Parameters.Add(new SqlParameter("@Bis", value));
			}
		}
	}
}
