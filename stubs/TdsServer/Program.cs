// Stand-in for Microsoft SQL Server (not the real one; SQL Server cannot run here). A small server
// on 127.0.0.1 that speaks the part of the TDS protocol that System.Data.SqlClient uses for the
// web app's road reports (ValuesController and its EF6 context RoadioDBEntities3): pre-login without
// encryption, login, SQL batches, RPC sp_executesql with its parameters, result sets, row counts and
// errors. Every statement is handed on to one SQLite database through Microsoft.Data.Sqlite, after the
// few T-SQL forms those calls use are put in SQLite's words (SqlDialect).
//
//   dotnet TdsServer.dll [--port 1433] [--database RoadioDB.sqlite] [--schema schema.sql]
//
// The schema file, when given, is applied when the database file does not exist yet.
using System.Net;
using System.Net.Sockets;
using Microsoft.Data.Sqlite;

namespace TdsServer;

public static class Program
{
    public static async Task Main(string[] args)
    {
        var settings = new Dictionary<string, string> { ["--port"] = "1433", ["--database"] = "RoadioDB.sqlite" };
        for (var i = 0; i + 1 < args.Length; i += 2)
            settings[args[i]] = args[i + 1];
        var connectionString = new SqliteConnectionStringBuilder { DataSource = settings["--database"] }.ToString();

        if (settings.TryGetValue("--schema", out var schema) && !File.Exists(settings["--database"]))
        {
            using var db = new SqliteConnection(connectionString);
            db.Open();
            using var command = db.CreateCommand();
            command.CommandText = File.ReadAllText(schema);
            command.ExecuteNonQuery();
        }

        var port = int.Parse(settings["--port"]);
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine($"TDS stand-in on 127.0.0.1:{port}, database {settings["--database"]}");
        while (true)
        {
            var client = await listener.AcceptTcpClientAsync();
            _ = Task.Run(() =>
            {
                try
                {
                    new TdsSession(client, connectionString).Run();
                }
                catch (Exception e)
                {
                    Console.WriteLine($"session ended: {e.Message}");
                }
            });
        }
    }
}
