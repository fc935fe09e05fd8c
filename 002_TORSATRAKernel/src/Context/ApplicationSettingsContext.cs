/*
 * Holds the runtime settings, loaded from configuration at construction, together with license
 * state and the user-rights switch; the update methods replace these values in place, and
 * UserRightChecker reads them before any rights lookup.
 */
using TORSATRA.Kernel.Features.Application.ApplicationSettings;
using TORSATRA.Shared.General;

using Microsoft.Extensions.Configuration;

namespace TORSATRA.Kernel.Context;

public class ApplicationSettingsContext : IApplicationSettingsContext
{
    public string Version => "1.1";
    public LicenseInfoDto LicenseInfo { get; private set; }
    public ApplicationSettingsFileDto Settings { get; private set; }
    public bool UserRightsEnabled { get; private set; } = false;

    public ApplicationSettingsContext(IConfiguration configuration)
    {
        Settings = ApplicationSettingsFile.FromConfig(configuration);
        // Starts as an unpaid license with no end date, which makes UserRightChecker allow
        // everything until UpdateLicense changes it.
        LicenseInfo = new LicenseInfoDto(false, "Community", DateOnly.MaxValue);
        UserRightsEnabled = false;
    }

    public void UpdateSettings(ApplicationSettingsFileDto settings)
    {
        Settings = settings;
    }

    public void UpdateLicense(LicenseInfoDto license)
    {
        LicenseInfo = license;
    }

    public void SetUserRightsEnabled()
    {
        UserRightsEnabled = true;
    }
}
