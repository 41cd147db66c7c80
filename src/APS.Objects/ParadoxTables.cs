/*
 * Maps table rows to and from the public fields of a struct by reflection, over the shared static
 * connection, which must already be open. A table opens a reader on its first ReadNextRow and
 * keeps it open between calls, so rows stream one at a time until Dispose closes the reader.
 * ToList drains the remaining rows through that same reader. AppendRow runs a separate
 * parameterized INSERT. The subclasses bind fixed table names.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using APS.Objects.Tables;
using APS.Utilities;

namespace APS.Objects.ParadoxTables
{
    public class ParadoxTable<T>(string name) : IDisposable where T : struct
    {
        DbDataReader Reader;

        public bool ReadNextRow(ref T row)
        {
            if (Reader == null)
            {
                var Command = DatabaseConnection.Connection.CreateCommand();
                Command.CommandText = $"SELECT * FROM [{name}]";
                Reader = Command.ExecuteReader();
            }
            if (!Reader.Read())
            {
                return false;
            }
            // Boxing once lets every SetValue change the same copy; setting fields on the struct
            // itself would only change temporary boxes.
            object Row = row;
            foreach (var Field in typeof(T).GetFields())
            {
                // Each column must match a field name; ChangeType converts the provider's value to
                // the field's type.
                Field.SetValue(Row, Reader[Field.Name] is DBNull ? null : Convert.ChangeType(Reader[Field.Name], Field.FieldType));
            }
            row = (T)Row;
            return true;
        }

        public void AppendRow(T row)
        {
            var Fields = typeof(T).GetFields();
            var Command = DatabaseConnection.Connection.CreateCommand();
            Command.CommandText = $"INSERT INTO [{name}] ({string.Join(",", Fields.Select(f => f.Name))}) VALUES ({string.Join(",", Fields.Select(f => "@" + f.Name))})";
            foreach (var Field in Fields)
            {
                Command.Parameters.AddWithValue("@" + Field.Name, Field.GetValue(row));
            }
            Command.ExecuteNonQuery();
        }

        /// <summary>
        /// Starts from the reader's current position, so rows already read are not returned;
        /// passing close resets the reader, so the next read starts again from the first row.
        /// </summary>
        public List<T> ToList(Func<T, bool> where, bool close)
        {
            var Rows = new List<T>();
            var Row = new T();
            while (ReadNextRow(ref Row))
            {
                if (where == null || where(Row))
                {
                    Rows.Add(Row);
                }
            }
            if (close)
            {
                Dispose();
            }
            return Rows;
        }

        public void Dispose()
        {
            Reader?.Close();
            Reader = null;
        }
    }

    public class TransactionTable() : ParadoxTable<TransactionData>("Transaction")
    {
    }

    public class MCOLServiceTable() : ParadoxTable<MCOLServiceData>("MCOLService")
    {
        /// <summary>
        /// Shared instance, so its reader position carries over between callers.
        /// </summary>
        public static MCOLServiceTable Instance = new MCOLServiceTable();
    }
}
