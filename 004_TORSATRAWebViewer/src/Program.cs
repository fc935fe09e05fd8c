/*
 * Launches a companion web service process, waits until its URL answers, then shows that URL in a
 * fixed-size Photino desktop window. The URL is read from configuration built from
 * appsettings.json in the working directory and then the per-user file, so the per-user file wins
 * on matching keys. The service is stopped in a finally block, so it is killed after the window
 * closes, after the wait times out, or when an exception escapes.
 */
using TORSATRA.Shared.General.Constants;
using TORSATRA.WebViewer;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Photino.NET;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace TORSATRA.Webviewer
{
    internal class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Console.WriteLine("Project Team Planner - WebViewer");
            Console.WriteLine("(C)Copyright BRAMEVIA Software");
            Console.WriteLine("");

            var configuration = new ConfigurationBuilder()
                .SetBasePath(Directory.GetCurrentDirectory())
                .AddJsonFile("appsettings.json", optional: true, reloadOnChange: true)
                .AddUserAppSettings()
                .Build();

            var services = new ServiceCollection();
            services.AddSingleton<IConfiguration>(configuration);
            services.BuildServiceProvider();

            string url = configuration[ConfigConstants.KestrelHttpUrl];

            Process serverProcess = StartWebService();

            try
            {
                // wacht tot de server echt klaar is
                if (WaitForServer(url))
                {
                    new PhotinoWindow()
                        .SetTitle("Project Team Planner")
                        .SetIconFile("wwwroot/favicon.ico")
                        .SetUseOsDefaultSize(false)
                        .SetSize(1200, 800)
                        .Center()
                        .Load(url)
                        .WaitForClose();
                }
                else
                {
                    Console.WriteLine($"Fout: Kon geen verbinding maken met {url} binnen de ingestelde tijd.");
                }
            }
            finally
            {
                StopWebService(serverProcess);
            }
        }

        private static Process StartWebService()
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = "webservice.exe",
                UseShellExecute = false,
                CreateNoWindow = true
            };
            return Process.Start(startInfo);
        }

        private static void StopWebService(Process process)
        {
            // Skipped when Process.Start returned null or the service has already exited.
            if (process != null && !process.HasExited)
            {
                // Passing true kills the whole process tree, so any child processes started by the
                // service also end.
                process.Kill(true);
                process.Dispose();
            }
        }

        private static bool WaitForServer(string url, int timeoutSeconds = 30)
        {
            using var http = new HttpClient();

            using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds));

            while (!cts.IsCancellationRequested)
            {
                try
                {
                    // Any completed response counts as ready, even one with an error status code.
                    // Only exceptions, such as a refused connection, lead to another try.
                    var response = http.GetAsync(url, cts.Token).GetAwaiter().GetResult();

                    return true;
                }
                catch
                {
                    // server nog niet klaar
                    try
                    {
                        // Waits 200 ms between attempts. Once the timeout token fires, this delay
                        // throws TaskCanceledException and the loop exits with false. The same
                        // happens right after a GetAsync that was cancelled.
                        Task.Delay(200, cts.Token).GetAwaiter().GetResult();
                    }
                    catch (TaskCanceledException)
                    {
                        break;
                    }
                }
            }

            return false;
        }
    }
}
