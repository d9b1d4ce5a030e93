/*
 * Builds an import command from an embedded SQL script under SqlScripts.Import and passes its text
 * through Tabellennamen.ReplaceTablenames before use. Callers supply values through the write-only
 * indexer.
 */
using System.IO;
using System.Reflection;
using System.Text;
using System.Data;
using DAL.Common;
using DBAL.SQL.Client;

namespace DAL.ImportExport
{
	public class ImportCommand: SqlCommand
	{
		public ImportCommand(IDbConnection DbConnection, Tabellennamen Tabellennamen, string Resourcename)
		{
			Connection=DbConnection;

			Assembly a=Assembly.GetExecutingAssembly();
			string AssemblyName=a.GetName().Name;
			string ResourceName=AssemblyName + ".SqlScripts.Import." + Resourcename + ".sql";
			StreamReader sr=new StreamReader(a.GetManifestResourceStream(ResourceName), Encoding.Default);
			CommandText=sr.ReadToEnd();
			CommandText=Tabellennamen.ReplaceTablenames(CommandText);
		}

	    public object this[string Parametername]
		{
			set
			{
				// Each assignment adds a new parameter, so setting the same name twice adds two
				// parameters.
				Parameters.Add(new SqlParameter(Parametername, value));
			}
		}
	}
}
