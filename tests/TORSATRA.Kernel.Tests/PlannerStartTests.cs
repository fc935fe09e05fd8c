/*
 * Runs start-planner.sh in a child process and checks the running planner from outside. Each test
 * gets a new temporary folder as XDG_DATA_HOME and collects the script's output lines in a queue.
 * "service" mode must answer HTTP within three minutes and leave a SQLite database holding exactly
 * three system schedule items. "viewer" mode must exit by itself within three minutes, having
 * printed the database-ready line. Afterwards nothing may answer on the URL any more.
 */
using System.Diagnostics;
using Microsoft.Data.Sqlite;
using TORSATRA.Shared.General.Constants;

namespace TORSATRA.Kernel.Tests;

/// <summary>
/// Starts the planner as the README does (start-planner.sh, outside Development) with a fresh
/// per-user data folder.
/// </summary>
public class PlannerStartTests
{
    /// <summary>
    /// Walks up from the test output folder until it finds start-planner.sh. At the file-system
    /// root GetDirectoryName returns null and Path.Combine then throws, so the class fails to
    /// initialise if no parent folder holds the script.
    /// </summary>
    private static readonly string Root = FindRoot();
    private const string Url = "http://127.0.0.1:5080/";

    private static string FindRoot()
    {
        var dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "start-planner.sh")))
            dir = Path.GetDirectoryName(dir)!;
        return dir;
    }

    /// <summary>
    /// Output is read line by line on both streams after Start. A null Data marks the end of a
    /// stream and is skipped.
    /// </summary>
    private static Process Start(string dataFolder, string mode, System.Collections.Concurrent.ConcurrentQueue<string> output)
    {
        var info = new ProcessStartInfo("bash", [Path.Combine(Root, "start-planner.sh"), mode])
        {
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        // Redirecting the per-user data folder puts the planner's database and settings in the
        // test's temp folder.
        info.Environment["XDG_DATA_HOME"] = dataFolder;
        var process = new Process { StartInfo = info };
        process.ErrorDataReceived += (_, e) => { if (e.Data != null) output.Enqueue(e.Data); };
        process.OutputDataReceived += (_, e) => { if (e.Data != null) output.Enqueue(e.Data); };
        process.Start();
        process.BeginOutputReadLine();
        process.BeginErrorReadLine();
        return process;
    }

    /// <summary>
    /// Any HTTP response counts as an answer, even an error status. A refused connection or the
    /// two-second timeout gives false.
    /// </summary>
    private static async Task<bool> Answers()
    {
        using var http = new HttpClient { Timeout = TimeSpan.FromSeconds(2) };
        try { await http.GetAsync(Url); return true; }
        catch (Exception) { return false; }
    }

    [Fact]
    public async Task WebServiceStartsWithSchemaAndSeededItems()
    {
        var dataFolder = Directory.CreateTempSubdirectory().FullName;
        using var process = Start(dataFolder, "service", new());
        try
        {
            // Polls every 500 ms until an answer arrives or three minutes pass; the assertion
            // after the loop decides the result.
            var deadline = DateTime.Now.AddMinutes(3);
            while (!await Answers() && DateTime.Now < deadline)
                await Task.Delay(500);
            Assert.True(await Answers());

            var db = Path.Combine(dataFolder, "BRAMEVIA Software", "PTP", "database.db");
            using var connection = new SqliteConnection($"Data Source={db};Mode=ReadOnly;Pooling=False");
            connection.Open();
            var command = connection.CreateCommand();
            // The query reads ids from both item tables where IsSystem is set. UNION ALL keeps
            // duplicates, so a doubly seeded item would fail the count.
            command.CommandText = "SELECT Id FROM EmployeeScheduleItems WHERE IsSystem UNION ALL SELECT Id FROM VacationScheduleItems WHERE IsSystem";
            var ids = new List<Guid>();
            using (var reader = command.ExecuteReader())
                while (reader.Read()) ids.Add(reader.GetGuid(0));
            // Order() sorts the Guids, and Assert.Equal compares in sequence, so the expected list
            // must be written in Guid sort order.
            Assert.Equal([GuidConstants.DoubleAssignmentGuid, GuidConstants.OccupiedGuid, GuidConstants.NotAvailibleGuid], ids.Order());
        }
        finally
        {
            // Kill(true) ends the whole process tree, including the service the script started, so
            // the port is free for other tests.
            process.Kill(true);
            await process.WaitForExitAsync();
        }
    }

    [Fact]
    public async Task ViewerStartsWaitsForAndStopsTheWebService()
    {
        var dataFolder = Directory.CreateTempSubdirectory().FullName;
        var output = new System.Collections.Concurrent.ConcurrentQueue<string>();
        using var process = Start(dataFolder, "viewer", output);
        var exited = process.WaitForExit(TimeSpan.FromMinutes(3));
        // A viewer still running after three minutes is killed before the assertion, so it cannot
        // outlive the test.
        if (!exited) process.Kill(true);
        Assert.True(exited);

        // The service answered within the wait, so the viewer went on to open its window, which
        // this machine can't show (Photino's native library needs a newer glibc); the service is
        // gone again afterwards.
        Assert.DoesNotContain(output, line => line.Contains("Kon geen verbinding"));
        Assert.Contains(output, line => line.Contains("Database structure ready."));
        // After the viewer exits, nothing answers on the URL any more.
        Assert.False(await Answers());
    }
}
