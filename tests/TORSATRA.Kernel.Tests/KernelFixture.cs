using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using TORSATRA.Shared.General.Interfaces;

namespace TORSATRA.Kernel.Tests;

/// <summary>
/// The kernel joined as the web service joins it: the container that the web service's own
/// BuildAsync makes (outside Development, so the schema comes from the migration), on a temporary
/// SQLite file and a temporary per-user folder (logs, settings, secrets). The stand-ins run beside
/// it on their own port for the update check.
/// </summary>
public sealed class KernelFixture : IAsyncLifetime
{
    public const string StandInsUrl = "http://127.0.0.1:5091";
    public string DataFolder { get; } = Directory.CreateTempSubdirectory("torsatra-tests-").FullName;
    public WebApplication App { get; private set; } = null!;
    public IUserContext User { get; } = new TestUser(Guid.NewGuid(), "Test user");

    public async Task InitializeAsync()
    {
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", DataFolder);
        // The stand-ins' port may already be taken by another run of the same stand-ins.
        new Thread(() =>
        {
            try { StandIns.Program.Main([$"--Kestrel:Endpoints:Http:Url={StandInsUrl}"]); }
            catch (IOException) { }
        }) { IsBackground = true }.Start();
        App = await TORSATRA.WebService.Program.BuildAsync(
        [
            "--environment=Production",
            "--Database:ConnectionString=Data Source=" + Path.Combine(DataFolder, "kernel.db"),
            $"--UpdateCheck:Url={StandInsUrl}/version-check/",
        ]);
    }

    /// <summary>
    /// A processor (or other service) resolved from a new scope of the web service's container.
    /// </summary>
    public T Get<T>() where T : notnull => App.Services.CreateScope().ServiceProvider.GetRequiredService<T>();

    public async Task DisposeAsync()
    {
        await App.DisposeAsync();
    }

    /// <summary>A user context as the kernel's caller hands it in.</summary>
    public sealed record TestUser(Guid EmployeeId, string EmployeeName = "Employee") : IUserContext;
}

[CollectionDefinition("kernel")]
public class KernelCollection : ICollectionFixture<KernelFixture>
{
}
