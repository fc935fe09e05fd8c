using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Managers.License;
using TORSATRA.Shared.General.Constants;

namespace TORSATRA.WebService;

/// <summary>
/// The planner's web service (webservice.exe): hosts the kernel and serves the web client's files
/// on the configured Kestrel URL.
/// </summary>
public static class Program
{
    public static async Task Main(string[] args)
    {
        var app = await BuildAsync(args);
        app.UseStaticFiles();
        await app.RunAsync(app.Configuration[ConfigConstants.KestrelHttpUrl]);
    }

    /// <summary>
    /// Builds the host with the kernel's registrations, readies the database and loads the licence.
    /// </summary>
    public static async Task<WebApplication> BuildAsync(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Configuration.AddUserAppSettings();
        builder.Host.AddTorsatraLogger();
        builder.SetupTorsatraDatabase(isDesktopVersion: true);
        builder.Services.AddTorsatraDataLayer();
        builder.Services.AddTorsatraAuditLogger();

        var app = builder.Build();
        await app.TestTorsatraDatabaseConnectionAsync();
        await DatabaseDependancyInjection.ExecuteDataLayerRequirements(app, app.Environment.IsDevelopment());

        var licenseManager = app.Services.GetRequiredService<ILicenseManager>();
        licenseManager.LoadLicense();
        await licenseManager.CheckLicense();
        return app;
    }
}
