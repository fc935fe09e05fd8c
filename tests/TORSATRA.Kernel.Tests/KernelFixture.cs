using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Interfaces;

namespace TORSATRA.Kernel.Tests;

/// <summary>
/// The kernel joined as its host joins it: the kernel's own registrations on a WebApplicationBuilder
/// whose database is a temporary SQLite file, and the schema made by ExecuteDataLayerRequirements.
/// The per-user folder (logs, settings, secrets) is a temporary folder too.
/// </summary>
public sealed class KernelFixture : IAsyncLifetime
{
    public string DataFolder { get; } = Path.Combine(Path.GetTempPath(), "torsatra-tests-" + Guid.NewGuid().ToString("N"));
    public WebApplication App { get; private set; } = null!;
    public IUserContext User { get; } = new TestUser(Guid.NewGuid(), "Test user");

    public async Task InitializeAsync()
    {
        Directory.CreateDirectory(DataFolder);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions { EnvironmentName = "Production" });
        builder.Configuration[ConfigConstants.DatabaseType] = "SQLITE";
        builder.Configuration[ConfigConstants.DatabaseConnectionString] = "Data Source=" + Path.Combine(DataFolder, "kernel.db");
        builder.SetupTorsatraDatabase(isDesktopVersion: true);
        builder.Services.AddTorsatraDataLayer();
        builder.Services.AddTorsatraAuditLogger();
        App = builder.Build();
        await DatabaseDependancyInjection.ExecuteDataLayerRequirements(App, isDevelopment: false);
    }

    public T Get<T>(IServiceScope scope) where T : notnull => scope.ServiceProvider.GetRequiredService<T>();

    public async Task DisposeAsync()
    {
        await App.DisposeAsync();
    }

    private sealed record TestUser(Guid EmployeeId, string EmployeeName) : IUserContext;
}
