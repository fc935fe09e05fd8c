/*
 * Opens connections to the app's SQLite database and runs parameterized SQL on them for the other
 * data classes. The first Open works out the file path from configuration, creates the file from
 * the embedded schema when it is missing, and caches the connection string under schemaLock; later
 * calls reuse it. Query, Scalar, Execute and Table each open their own connection, bind parameters
 * through Command, and dispose everything before returning. Int and Text turn a reader column into
 * a nullable int or a string.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace DataLayer
{
    /// <summary>
    /// The web app's SQLite database, named by the connection string "DataLayer" in Web.config
    /// (|DataDirectory| is App_Data). Its schema, Schema.sql, ships inside this assembly and is applied
    /// when the database file does not exist yet.
    /// </summary>
    internal static class Database
    {
        /// <summary>
        /// Guards first-time setup so two first requests at once don't both create the file and run
        /// the schema.
        /// </summary>
        private static readonly object schemaLock = new object();
        /// <summary>
        /// Null until the first Open finishes setup, then kept for the life of the process, so the
        /// file check runs only once.
        /// </summary>
        private static string connectionString;

        private static SqliteConnection Open()
        {
            lock (schemaLock)
            {
                if (connectionString == null)
                {
                    var builder = new SqliteConnectionStringBuilder(ConfigurationManager.ConnectionStrings["DataLayer"].ConnectionString);
                    // Where the host sets no DataDirectory, the application's base directory is
                    // used instead.
                    string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
                    // The token gets a trailing separator, so |DataDirectory|shop.db with
                    // C:\site\App_Data becomes C:\site\App_Data\shop.db; GetFullPath also resolves
                    // a relative path against the current directory.
                    builder.DataSource = Path.GetFullPath(builder.DataSource.Replace("|DataDirectory|", dataDirectory + Path.DirectorySeparatorChar));
                    if (!File.Exists(builder.DataSource))
                    {
                        // Opening a connection creates the database file but not its missing
                        // folders, so those are made first.
                        Directory.CreateDirectory(Path.GetDirectoryName(builder.DataSource));
                        string schema;
                        using (var reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("DataLayer.Schema.sql")))
                        {
                            schema = reader.ReadToEnd();
                        }
                        using (var connection = new SqliteConnection(builder.ConnectionString))
                        using (var command = connection.CreateCommand())
                        {
                            connection.Open();
                            command.CommandText = schema;
                            command.ExecuteNonQuery();
                        }
                    }
                    // Set only after the schema has run, so an exception above leaves it null.
                    connectionString = builder.ConnectionString;
                }
            }
            var opened = new SqliteConnection(connectionString);
            opened.Open();
            // busy_timeout belongs to one connection, so it is set on every connection opened;
            // 30000 is milliseconds, thirty seconds.
            using (var busyTimeout = opened.CreateCommand())
            {
                // SQLite itself waits for another connection's write instead of failing with 'database is locked'.
                busyTimeout.CommandText = "PRAGMA busy_timeout = 30000";
                busyTimeout.ExecuteNonQuery();
            }
            return opened;
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, (string Name, object Value)[] parameters)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            foreach (var parameter in parameters)
            {
                command.Parameters.AddWithValue(parameter.Name, parameter.Value ?? DBNull.Value);
            }
            return command;
        }

        /// <summary>
        /// Each row goes to read while the reader is still open, so read must copy what it needs;
        /// no rows gives an empty list.
        /// </summary>
        public static List<T> Query<T>(string sql, Func<SqliteDataReader, T> read, params (string Name, object Value)[] parameters)
        {
            var rows = new List<T>();
            using (var connection = Open())
            using (var command = Command(connection, sql, parameters))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    rows.Add(read(reader));
                }
            }
            return rows;
        }

        public static long Scalar(string sql, params (string Name, object Value)[] parameters)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, parameters))
            {
                object value = command.ExecuteScalar();
                // No row and a NULL result both give 0, so callers can't tell them apart from a
                // real 0.
                return value == null || value is DBNull ? 0 : Convert.ToInt64(value);
            }
        }

        public static int Execute(string sql, params (string Name, object Value)[] parameters)
        {
            using (var connection = Open())
            using (var command = Command(connection, sql, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The rows as a table. Columns declared INTEGER hold int, DATETIME DateTime, NUMERIC decimal; the others
        /// hold the values as SQLite gives them.
        /// </summary>
        public static DataTable Table(string sql, params (string Name, object Value)[] parameters)
        {
            var table = new DataTable();
            using (var connection = Open())
            using (var command = Command(connection, sql, parameters))
            using (var reader = command.ExecuteReader())
            {
                // Column types are fixed from the reader's declared types before any row is read.
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    switch (reader.GetDataTypeName(i).ToUpperInvariant())
                    {
                        // A stored value beyond int's range makes Convert.ChangeType throw
                        // OverflowException when the row is filled.
                        case "INTEGER": table.Columns.Add(reader.GetName(i), typeof(int)); break;
                        case "DATETIME": table.Columns.Add(reader.GetName(i), typeof(DateTime)); break;
                        case "NUMERIC": table.Columns.Add(reader.GetName(i), typeof(decimal)); break;
                        default: table.Columns.Add(reader.GetName(i), typeof(object)); break;
                    }
                }
                while (reader.Read())
                {
                    DataRow row = table.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        Type type = table.Columns[i].DataType;
                        // NULL becomes DBNull, DATETIME columns are read with GetDateTime, and
                        // untyped columns keep the value as SQLite returns it.
                        row[i] = reader.IsDBNull(i) ? DBNull.Value
                            : type == typeof(DateTime) ? reader.GetDateTime(i)
                            : type == typeof(object) ? reader.GetValue(i) : Convert.ChangeType(reader.GetValue(i), type);
                    }
                    table.Rows.Add(row);
                }
            }
            return table;
        }

        public static int? Int(SqliteDataReader reader, string column)
        {
            object value = reader[column];
            // NULL gives null; other values are converted, which throws when a value is not a
            // number within int's range.
            return value is DBNull ? (int?)null : Convert.ToInt32(value);
        }

        public static string Text(SqliteDataReader reader, string column)
        {
            object value = reader[column];
            return value is DBNull ? null : Convert.ToString(value);
        }
    }
}
