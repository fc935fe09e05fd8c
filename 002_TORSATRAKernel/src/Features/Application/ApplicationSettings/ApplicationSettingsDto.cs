namespace TORSATRA.Kernel.Features.Application.ApplicationSettings;

/// <summary>
/// Everything the client needs to know about the running application.
/// </summary>
public record ApplicationSettingsDto(
    string Version,
    LicenseInfoDto? License,
    ApplicationSettingsFileDto Settings,
    bool UserRightsEnabled,
    bool IsUpdateAvailable);
