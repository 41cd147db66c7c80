// Stand-in for System.Data.OleDb, whose Paradox provider is Windows-only: the tables live in SQLite.
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : SqliteConnection
    {
        /// <summary>
        /// Adds Pooling=False, unlike OleDbConnection.
        /// </summary>
        public OleDbConnection(string connectionString) : base(connectionString + ";Pooling=False")
        {
        }
    }
}
