/*
 * Contract for application-wide state: version, license, settings and a user-rights switch, with
 * setters for settings and license and a call that enables rights.
 */
using TORSATRA.Kernel.Features.Application.ApplicationSettings;
using TORSATRA.Shared.General;

namespace TORSATRA.Kernel.Context;

public interface IApplicationSettingsContext
{
    string Version { get; }
    /// <summary>
    /// Nullable, so callers must handle the case where no license is present.
    /// </summary>
    LicenseInfoDto? LicenseInfo { get; }
    ApplicationSettingsFileDto Settings { get; }
    bool UserRightsEnabled { get; }

    void UpdateSettings(ApplicationSettingsFileDto settings);
    void UpdateLicense(LicenseInfoDto license);
    void SetUserRightsEnabled();
}
