/*
 * Exercises the application settings processor against the shared kernel fixture. It covers the
 * update flag and default licence, storing company settings and modules, the licence command
 * without a licence server, and validation of an empty company name. Tests in the "kernel"
 * collection share one kernel, so what one test stores stays visible to the others.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Features.Application.ApplicationSettings;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;

namespace TORSATRA.Kernel.Tests;

[Collection("kernel")]
public class ApplicationSettingsTests(KernelFixture kernel)
{
    [Fact]
    public async Task SettingsCarryTheCommunityLicenceAndTheUpdate()
    {
        // StandIns is told to report 9.9 as the latest version, so the update check sees a newer
        // one.
        using (var http = new HttpClient())
            (await http.PostAsync($"{KernelFixture.StandInsUrl}/version-check/?latest=9.9", null)).EnsureSuccessStatusCode();

        var settings = await kernel.Get<IApplicationSettingsProcessor>().GetAsync();
        // With no licence set, the licence is Community, not paid, and never expires.
        Assert.Equal(new LicenseInfoDto(false, "Community", DateOnly.MaxValue), settings.Value.License);
        Assert.True(settings.Value.IsUpdateAvailable);
    }

    [Fact]
    public async Task SettingsAndModulesAreStored()
    {
        var processor = kernel.Get<IApplicationSettingsProcessor>();
        var set = await processor.SetSettingsAsync(new SetSettingsCommand("Acme", 8, WeekDefinition.ISO), kernel.User, default);
        Assert.True(set.IsSuccess, string.Join(", ", set.Errors.Select(e => e.Message)));
        Assert.True((await processor.SetModulesAsync(ApplicationModules.VacationModule, kernel.User, default)).IsSuccess);

        // Read from the context that GetAsync answers from: GetAsync itself is left to the update
        // test, since the update manager keeps its first answer for the day.
        var settings = kernel.Get<IApplicationSettingsContext>().Settings;
        Assert.Equal(new CompanySettingsDto("Acme", 8), settings.Company);
        Assert.Equal(ApplicationModules.VacationModule, settings.Modules);
    }

    [Fact]
    public async Task LicenceCannotBeSetWithoutLicenceServer()
    {
        var processor = kernel.Get<IApplicationSettingsProcessor>();
        var set = await processor.SetLicenseAsync(new SetLicenseCommand("Acme", "ABCD-1234"), kernel.User, default);
        // With no licence server to reach, the command fails with one error and the stored licence
        // stays unpaid.
        Assert.Equal(TextContants.LicenseSetupFailed, Assert.Single(set.Errors).Message);
        Assert.False(kernel.Get<IApplicationSettingsContext>().LicenseInfo!.IsPaidLicense);
    }

    [Fact]
    public async Task EmptyCompanyNameIsRefused()
    {
        var set = await kernel.Get<IApplicationSettingsProcessor>().SetSettingsAsync(new SetSettingsCommand("", 8, WeekDefinition.ISO), kernel.User, default);
        Assert.Equal("ApplicationSettings.Name.Missing", Assert.Single(set.Errors).Message);
    }
}
