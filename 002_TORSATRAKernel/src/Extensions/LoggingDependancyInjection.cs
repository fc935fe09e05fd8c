/*
 * Sets up two separate Serilog outputs under the local application data folder: a general host
 * logger writing to the console and to rolling files, and an audit logger registered for injection
 * as IAuditLogger. Each method creates its own log directory before configuring its file sink.
 */
using TORSATRA.Kernel.Context;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Serilog;
using Serilog.Events;
using System;
using System.IO;

namespace TORSATRA.Kernel.Extensions;

public static class LoggingDependancyInjection
{
    /// <summary>
    /// Creates the standard logs to register web and internal application activity 
    /// </summary>
    public static IHostBuilder AddTorsatraLogger(this IHostBuilder hostBuilder)
    {
        var applocal = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        var logDirectory = Path.Combine(applocal, "BRAMEVIA Software", "PTP", "Logs");

        if (!Directory.Exists(logDirectory))
        {
            Directory.CreateDirectory(logDirectory);
        }
        Console.WriteLine("Logging activated, data stored in: " + logDirectory);
        // The lambda runs when the host builds its logger. Settings from application configuration
        // are read first, then the console and file sinks are added on top.
        return hostBuilder.UseSerilog((context, services, configuration) =>
        {
            var standardOutput = "[{Timestamp:HH:mm:ss} {Level:u3}] {SourceContext}: {Message:lj}{NewLine}{Exception}";
            // With a daily interval, Serilog adds a date stamp after "log-" in each file name. A
            // file that reaches 100,000,000 bytes rolls to a new one, and only the 90 newest files
            // are kept.
            configuration
                .ReadFrom.Configuration(context.Configuration)
                    .WriteTo.Console(outputTemplate: standardOutput)
                        .WriteTo.File(Path.Combine(logDirectory, "log-.txt"), LogEventLevel.Verbose, outputTemplate: standardOutput, fileSizeLimitBytes: 100_000_000, rollingInterval: RollingInterval.Day, rollOnFileSizeLimit: true, retainedFileCountLimit: 90);
        });
    }
    public static IServiceCollection AddTorsatraAuditLogger(this IServiceCollection services)
    {
        var applocal = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        var logDirectory = Path.Combine(applocal, "BRAMEVIA Software", "PTP", "AuditLogs");

        if (!Directory.Exists(logDirectory))
        {
            Directory.CreateDirectory(logDirectory);
        }
        Console.WriteLine("Audit logging activated, data stored in: " + logDirectory);
        // EmployeeName and EmployeeId are named in the template, but this configuration adds no
        // enrichers, so those values have to come from the logged events.
        var outputTemplate = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] (User: {EmployeeName} | ID: {EmployeeId}) {Message:lj}{NewLine}{Exception}";
        // This logger is built on its own and does not read application configuration, so host
        // logging settings do not affect the audit files.
        var auditLogger = new LoggerConfiguration()
            .WriteTo.File(Path.Combine(logDirectory, "audit-.txt"),
                          restrictedToMinimumLevel: LogEventLevel.Verbose,
                          outputTemplate: outputTemplate,
                          fileSizeLimitBytes: 100_000_000,
                          rollingInterval: RollingInterval.Day,
                          rollOnFileSizeLimit: true,
                          retainedFileCountLimit: 90)
            .CreateLogger();
        // A single instance is shared by every consumer for the life of the application.
        services.AddSingleton<IAuditLogger>(new AuditLoggerContext(auditLogger));
        return services;
    }
}
