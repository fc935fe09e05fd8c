using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General;
using TORSATRA.Shared.General.Constants;
using Microsoft.AspNetCore.Builder;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.IO;
using System.Threading.Tasks;

using static System.Environment;


namespace TORSATRA.Kernel.Extensions;

/// <summary>
/// Handles the injection of the requested database type, using sqlite as default if none provided.
/// </summary>
public static class DatabaseDependancyInjection
{
    /// <summary>
    /// Configures the database connection 
    /// </summary>
    public static WebApplicationBuilder SetupTorsatraDatabase(this WebApplicationBuilder builder, bool isDesktopVersion)
    {
        //This part of the configuration will always be present, beacause it contains the IOC configurations and such...
        string? type = builder.Configuration[ConfigConstants.DatabaseType];
        string? connectionString = builder.Configuration[ConfigConstants.DatabaseConnectionString];

        // A missing or empty type falls back to SQLite.
        if (type == null || string.IsNullOrEmpty(type))
        {
            type = "SQLITE";
        }
        // The default connection string points at a SQLite file, so with SQL Server it still
        // passes the later blank check and gets used as is.
        if (connectionString == null || string.IsNullOrEmpty(connectionString))
        {
            //We will attempt to save it on the same folder as the settings..
            var pathRoot = Path.Combine(GetFolderPath(SpecialFolder.LocalApplicationData), "BRAMEVIA Software", "PTP");
            if (!Directory.Exists(pathRoot))
            {
                Directory.CreateDirectory(pathRoot);
            }
            connectionString = "Data Source=" + Path.Combine(pathRoot, "database.db");
        }
        // Case-insensitive, so "sqlite" or "SqlServer" in settings also match.
        switch (type.ToUpperInvariant())
        {
            case "SQLITE":
                builder.Services.AddDbContext<ApplicationDbContext>(options =>
                options.UseSqlite(connectionString), ServiceLifetime.Scoped, ServiceLifetime.Scoped);
                Console.WriteLine("SQLite database driver prepared.");
                break;
            case "SQLSERVER":
                // The desktop edition only accepts SQLite; SQL Server stops startup here.
                if (isDesktopVersion)
                {
                    throw new InvalidOperationException(ExceptionMessages.AppSettings_DatabaseNotSupported_Dektop);
                }
                if (!string.IsNullOrWhiteSpace(connectionString))
                {
                    builder.Services.AddDbContext<ApplicationDbContext>(options =>
                        options.UseSqlServer(connectionString), ServiceLifetime.Scoped, ServiceLifetime.Scoped);
                    Console.WriteLine("SQL Server database driver prepared.");
                }
                else
                {
                    throw new InvalidOperationException(ExceptionMessages.AppSettings_ConnectionString);
                }
                break;
            default:
                // Any other type stops startup rather than running without a database.
                throw new InvalidOperationException(ExceptionMessages.AppSettings_Unknown_DatabaseType);
        }
        return builder;
    }
    /// <summary>
    /// Checks the connection with the database. Any error found where because of the connection will be catch and reported via exception
    /// </summary>
    public static async Task TestTorsatraDatabaseConnectionAsync(this WebApplication app)
    {
        // The context is scoped, so it needs its own scope outside a request.
        using var scope = app.Services.CreateScope();
        var dbContext = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();

        // SQLite only reports a file that exists as reachable: opening the connection once makes
        // the file on a first start.
        if (dbContext.Database.IsSqlite())
        {
            await dbContext.Database.OpenConnectionAsync();
            await dbContext.Database.CloseConnectionAsync();
        }
        // A false result becomes an exception so startup cannot continue against an offline
        // database.
        if (await dbContext.Database.CanConnectAsync())
        {
            Console.WriteLine("Database connection checked and working.");
            return;
        }
        throw new InvalidOperationException(ExceptionMessages.Database_Offline);
    }
    /// <summary>
    /// Checks the database dependacies
    /// </summary>
    public static async Task ExecuteDataLayerRequirements(WebApplication app, bool isDevelopment)
    {
        using (var scope = app.Services.CreateScope())
        {
            var dbContext = scope.ServiceProvider.GetRequiredService<ApplicationDbContext>();
            // EnsureCreated builds the schema without migration history and does nothing if the
            // database exists, so a database made this way cannot later be migrated.
            if (isDevelopment)
            {
                dbContext.Database.EnsureCreated();
            }
            else
            {
                //We want to upgrade the database structure without risking loss ubber data. So no dropping in release mode.
                await dbContext.Database.MigrateAsync();
            }
        }
        Console.WriteLine("Database structure ready.");
        // Startup tasks run only after the schema is ready, in their registration order, each
        // awaited before the next; a failure stops the rest.
        using (var scope = app.Services.CreateScope())
        {
            var startupTasks = scope.ServiceProvider.GetServices<TORSATRA.Shared.General.Interfaces.IStartupTask>();
            foreach (var task in startupTasks)
            {
                await task.ExecuteAsync();
            }
        }
        Console.WriteLine("Startup tasks executed.");
    }
}
