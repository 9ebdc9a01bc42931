// Replacement for Mono.Data.SqliteClient (Mono's SQLite client, not on NuGet): the connection is
// Microsoft.Data.Sqlite's, on the system's libsqlite3; Mono's "URI=file:PATH" becomes "Data Source=PATH".
namespace Mono.Data.SqliteClient
{
	public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
	{
		public SqliteConnection(string connectionString)
			: base(connectionString.StartsWith("URI=file:") ? "Data Source=" + connectionString.Substring(9) : connectionString)
		{
		}
	}
}
