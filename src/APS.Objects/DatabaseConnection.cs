/*
 * Opens one process-wide connection from the APS_DATABASE environment variable on construction and
 * closes it on Dispose; table classes read it through the static field.
 */
using System;
using System.Data.OleDb;

namespace APS.Utilities
{
    public class DatabaseConnection : IDisposable
    {
        public static OleDbConnection Connection;

        public DatabaseConnection()
        {
            Connection = new OleDbConnection(Environment.GetEnvironmentVariable("APS_DATABASE"));
            Connection.Open();
        }

        public void Dispose()
        {
            Connection.Close();
        }
    }
}
