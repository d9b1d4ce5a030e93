// Stand-in for the SQL Server client's data adapter (DBAL.SQL.Client.SqlDataAdapter):
// the framework's DbDataAdapter filling and updating through the SqlCommand stand-ins.
using System.Data.Common;

namespace DBAL.SQL.Client
{
	public class SqlDataAdapter : DbDataAdapter
	{
	}
}
