/*
 * Runs the LanneNix program end to end. A shared fixture starts the StandIns web process on a
 * loopback port and an Xvfb display, then waits until StandIns answers. Each test builds a fresh
 * SQLite database in a temporary folder from LanneNix.sql plus one configuration row, and runs the
 * program there until it exits. It then checks the calls StandIns recorded under /_sent and the
 * rows the program left. All three tests share the fixture, and StandIns keeps every call it
 * receives, so each test uses its own hotel code and reads back only that hotel's calls.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Http.Json;
using System.Net.Sockets;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace LanneNix.Tests;

/// <summary>Runs LanneNix under Mono on an X server of its own, against the stand-ins on a free port.</summary>
public sealed class LanneNixProgram : IDisposable
{
    private readonly Process _standIns;
    private readonly Process _xServer;
    private readonly string _display;
    private readonly HttpClient _http = new();

    public LanneNixProgram()
    {
        // Port 0 lets the system pick a free port, and the listener is stopped at once so that
        // StandIns can bind that same port.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        StandIns = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();

        var standIns = new ProcessStartInfo("dotnet", [Built("StandIns"), "--urls", "http://" + StandIns]);
        standIns.Environment["Logging__LogLevel__Default"] = "Warning";
        _standIns = Process.Start(standIns)!;
        // With -displayfd 1, Xvfb writes its display number to standard output once it is ready,
        // so the ReadLine below both waits for it and yields a name such as ":1".
        _xServer = Process.Start(new ProcessStartInfo("Xvfb", ["-displayfd", "1", "-nolisten", "tcp"]) { RedirectStandardOutput = true })!;
        _display = ":" + _xServer.StandardOutput.ReadLine();

        // Polls StandIns every 200 ms. The first 100 failures are swallowed, so after roughly 20
        // seconds the 101st failure propagates and the fixture fails.
        for (var tries = 0; ; tries++)
        {
            try
            {
                _http.GetAsync($"http://{StandIns}/_sent/checkin").Result.EnsureSuccessStatusCode();
                break;
            }
            catch (Exception) when (tries < 100) { Thread.Sleep(200); }
        }
    }

    /// <summary>The stand-ins' server, as the DNS field of tabellaconfigurazionisky names it.</summary>
    public string StandIns { get; }

    /// <summary>A database of the program's schema in a folder of its own, with the configuration row.</summary>
    public Database NewDatabase(string hotel, string operazione)
    {
        var database = new Database(Directory.CreateTempSubdirectory("lannenix").FullName);
        database.Execute(File.ReadAllText(Path.Combine(Path.GetDirectoryName(Built("LanneNix"))!, "LanneNix.sql")));
        // Values follow the table's column order. U1 and K1 reappear in StandIns' records as
        // codice_utente and id_chiave_hotel, as the tests check.
        database.Execute($"insert into tabellaconfigurazionisky values ('U1', '{hotel}', 'K1', '{StandIns}', '{operazione}', null)");
        return database;
    }

    /// <summary>Runs the program in the database's folder until it ends by itself.</summary>
    public void Run(Database database)
    {
        // The working directory is the database's folder, which holds LanneNix.db.
        var start = new ProcessStartInfo("mono", [Built("LanneNix")]) { WorkingDirectory = database.Folder };
        start.Environment["DISPLAY"] = _display;
        // Dates are read day first and times with dots, as on the program's Italian Windows.
        start.Environment["LANG"] = "fi_FI.UTF-8";
        using var process = Process.Start(start)!;
        // A program that does not exit within 60 seconds is killed along with its child processes,
        // so the next test is not blocked.
        if (!process.WaitForExit(60_000))
        {
            process.Kill(true);
            Assert.Fail("LanneNix did not end: a message box or its window stayed open");
        }
    }

    /// <summary>The calls that a stand-in received for the hotel.</summary>
    public List<Dictionary<string, string>> Sent(string service, string hotel) =>
        _http.GetFromJsonAsync<List<Dictionary<string, string>>>($"http://{StandIns}/_sent/{service}").Result!
            .Where(call => call["codice_hotel"] == hotel).ToList();

    public void Dispose()
    {
        _standIns.Kill(true);
        _xServer.Kill(true);
        _http.Dispose();
    }

    /// <summary>
    /// Paths of the built programs come from assembly metadata keyed by program name, and Single
    /// throws if a key is missing or repeated.
    /// </summary>
    private static string Built(string program) =>
        typeof(LanneNixProgram).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().Single(a => a.Key == program).Value!;
}

public sealed class Database(string folder) : IDisposable
{
    public string Folder { get; } = folder;

    /// <summary>
    /// Pooling is off so that each connection really closes the file after every Execute or Rows
    /// call, leaving the file to the program and to the folder deletion in Dispose.
    /// </summary>
    private string ConnectionString => "Data Source=" + Path.Combine(Folder, "LanneNix.db") + ";Pooling=False";

    public void Execute(string sql)
    {
        using var connection = new SqliteConnection(ConnectionString);
        connection.Open();
        using var command = new SqliteCommand(sql, connection);
        command.ExecuteNonQuery();
    }

    /// <summary>The rows of a query, each as its values joined by "|".</summary>
    public List<string> Rows(string sql)
    {
        using var connection = new SqliteConnection(ConnectionString);
        connection.Open();
        using var reader = new SqliteCommand(sql, connection).ExecuteReader();
        var rows = new List<string>();
        while (reader.Read())
            rows.Add(string.Join("|", Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? "" : reader.GetString(i))));
        return rows;
    }

    public void Dispose() => Directory.Delete(Folder, true);
}

public class LanneNixTests(LanneNixProgram program) : IClassFixture<LanneNixProgram>
{
    [Fact]
    public void CheckInRecordsTheRoomAsActive()
    {
        using var database = program.NewDatabase("H-in", "Check In");
        database.Execute("insert into tabellaRichiesteCamereSky (camera, data, operazione) values ('101', '20260315103005', 'Check In'), ('102', '20260315110000', 'Check Out')");

        program.Run(database);

        var sent = Assert.Single(program.Sent("checkin", "H-in"));
        Assert.Equal(("K1", "101", "20260315103005"), (sent["id_chiave_hotel"], sent["descr_camera"], sent["data_apertura"]));
        // The request date 20260315103005 is split into a date, 2026-03-15 at midnight, and a time
        // on 0001-01-01 at 10:30:05.
        Assert.Equal(["101|2026-03-15 00:00:00|0001-01-01 10:30:05|Attivo (OK)"], database.Rows("select camera, data, ora, stato from tabellaStatoCamereSky"));
        Assert.Matches(@"^101\|OK\|\d{4}$", Assert.Single(database.Rows("select camera, esito, pin from tabellaRichiesteCamereSky where operazione = 'Check In'")));
        // The Check Out request is left untouched because the operation in the configuration is
        // Check In.
        Assert.Equal(["102|"], database.Rows("select camera, esito from tabellaRichiesteCamereSky where operazione = 'Check Out'"));
        Assert.Equal(["Verde"], database.Rows("select statoApplicazione from tabellaconfigurazionisky"));
    }

    [Fact]
    public void AnEmptyOperationChecksInAndOutAndSavesTheEvents()
    {
        using var database = program.NewDatabase("H-all", "");
        database.Execute("insert into tabellaRichiesteCamereSky (camera, data, operazione) values ('201', '20260315103005', 'Check In'), ('201', '20260316090000', 'Check Out')");

        program.Run(database);

        Assert.Equal("201", Assert.Single(program.Sent("checkout", "H-all"))["descr_camera"]);
        Assert.Equal("U1", Assert.Single(program.Sent("getevents", "H-all"))["codice_utente"]);
        Assert.Empty(database.Rows("select * from tabellaStatoCamereSky"));
        Assert.Equal(["OK", "OK"], database.Rows("select esito from tabellaRichiesteCamereSky"));
        Assert.Equal(
            ["Check-in camera 201|20260315103005|2026-03-15 00:00:00|0001-01-01 10:30:05|checkin|0|201|",
             "Check-out camera 201|20260316090000|2026-03-16 00:00:00|0001-01-01 09:00:00|checkout|0|201|"],
            database.Rows("select descrizione_evento, data_acquisto, data, ora, tipo_evento, costo, descr_camera, stato from tabellarighesky"));
        Assert.Equal(["Verde"], database.Rows("select statoApplicazione from tabellaconfigurazionisky"));
    }

    [Fact]
    public void CheckOutOfARoomTheServiceDoesNotHoldKeepsTheRoom()
    {
        // No check-in for H-out ever reaches StandIns, so its check-out is answered as not checked
        // in and the room row stays.
        using var database = program.NewDatabase("H-out", "Check Out");
        database.Execute("insert into tabellaStatoCamereSky values ('301', '2026-03-15 00:00:00', '0001-01-01 10:30:05', 'Attivo (OK)');" +
                         "insert into tabellaRichiesteCamereSky (camera, data, operazione) values ('301', '20260316090000', 'Check Out')");

        program.Run(database);

        Assert.Equal("301", Assert.Single(program.Sent("checkout", "H-out"))["descr_camera"]);
        Assert.Equal(["301|Attivo (OK)"], database.Rows("select camera, stato from tabellaStatoCamereSky"));
        Assert.Equal(["camera non in check-in"], database.Rows("select esito from tabellaRichiesteCamereSky"));
    }
}
