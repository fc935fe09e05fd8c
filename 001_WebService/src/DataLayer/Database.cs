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
        private static readonly object schemaLock = new object();
        private static string connectionString;

        private static SqliteConnection Open()
        {
            lock (schemaLock)
            {
                if (connectionString == null)
                {
                    var builder = new SqliteConnectionStringBuilder(ConfigurationManager.ConnectionStrings["DataLayer"].ConnectionString);
                    string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
                    builder.DataSource = Path.GetFullPath(builder.DataSource.Replace("|DataDirectory|", dataDirectory + Path.DirectorySeparatorChar));
                    if (!File.Exists(builder.DataSource))
                    {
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
                    connectionString = builder.ConnectionString;
                }
            }
            var opened = new SqliteConnection(connectionString);
            opened.Open();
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

        public static DataTable Table(string sql, params (string Name, object Value)[] parameters)
        {
            var table = new DataTable();
            using (var connection = Open())
            using (var command = Command(connection, sql, parameters))
            using (var reader = command.ExecuteReader())
            {
                table.Load(reader);
            }
            return table;
        }

        public static int? Int(SqliteDataReader reader, string column)
        {
            object value = reader[column];
            return value is DBNull ? (int?)null : Convert.ToInt32(value);
        }

        public static string Text(SqliteDataReader reader, string column)
        {
            object value = reader[column];
            return value is DBNull ? null : Convert.ToString(value);
        }
    }
}
