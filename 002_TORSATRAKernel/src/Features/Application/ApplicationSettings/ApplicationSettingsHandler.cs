/*
 * Validates changes to the settings and the licence, stores settings in the per-user file and then
 * in the application context, and builds the settings snapshot together with an update check.
 * Validation failures come back as ValidationError results naming a text key. GetAsync and Store
 * turn any exception into a logged ExceptionDetected failure. SetLicenseAsync has no such catch,
 * so an exception from the licence manager reaches the caller.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Managers.License;
using TORSATRA.Kernel.Managers.Update;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Application.ApplicationSettings;

/// <summary>
/// Reads and changes the application settings, modules and licence. Settings are kept in the
/// application context and written to the per-user settings file.
/// </summary>
public class ApplicationSettingsHandler : IApplicationSettingsHandler
{
    private readonly IApplicationSettingsContext _appContext;
    private readonly ILicenseManager _licenseManager;
    private readonly IUpdateManager _updateManager;
    private readonly ILogger<IApplicationSettingsHandler> _logger;

    public ApplicationSettingsHandler(IApplicationSettingsContext appContext, ILicenseManager licenseManager,
        IUpdateManager updateManager, ILogger<IApplicationSettingsHandler> logger)
    {
        _appContext = appContext;
        _licenseManager = licenseManager;
        _updateManager = updateManager;
        _logger = logger;
    }

    /// <summary>
    /// If IsUpdateAvailableAsync throws, the whole call fails, so the client gets no settings at
    /// all, not settings without an update flag.
    /// </summary>
    public async Task<Result<ApplicationSettingsDto>> GetAsync()
    {
        try
        {
            var isUpdateAvailable = await _updateManager.IsUpdateAvailableAsync();
            return Result.Ok(new ApplicationSettingsDto(_appContext.Version, _appContext.LicenseInfo,
                _appContext.Settings, _appContext.UserRightsEnabled, isUpdateAvailable));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while getting application settings");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public Task<Result> SetSettingsAsync(SetSettingsCommand command)
    {
        // Checks run in order, and the first one that fails is returned. A null or empty name
        // gives Name.Missing, a 61-character name gives Name.TooLong, and 0 or 25 hours gives
        // Hours.Invalid. A name of only spaces and 24 hours both pass.
        if (string.IsNullOrEmpty(command.CompanyName))
            return Task.FromResult(Result.Fail(ApplicationError.ValidationError("ApplicationSettings.Name.Missing")));
        if (command.CompanyName.Length > 60)
            return Task.FromResult(Result.Fail(ApplicationError.ValidationError("ApplicationSettings.Name.TooLong")));
        if (command.ScheduleHoursDay < 1 || command.ScheduleHoursDay > 24)
            return Task.FromResult(Result.Fail(ApplicationError.ValidationError("ApplicationSettings.Hours.Invalid")));

        // The with expression copies the current settings, so Modules is kept as it is and only
        // Culture and Company are replaced.
        var settings = _appContext.Settings with
        {
            Culture = new CultureSettingsDto(command.WeekFormat),
            Company = new CompanySettingsDto(command.CompanyName, command.ScheduleHoursDay)
        };
        return Task.FromResult(Store(settings));
    }

    public Task<Result> SetModulesAsync(ApplicationModules modules)
    {
        // No validation is done here; any ApplicationModules value is stored.
        return Task.FromResult(Store(_appContext.Settings with { Modules = modules }));
    }

    /// <summary>
    /// The licence is set up through the licence manager, which confirms it with the licence
    /// server first; an unconfirmed licence is refused.
    /// </summary>
    public async Task<Result> SetLicenseAsync(SetLicenseCommand command)
    {
        if (string.IsNullOrEmpty(command.Owner))
            return Result.Fail(ApplicationError.ValidationError("ApplicationSettings.Owner.Missing"));
        if (string.IsNullOrEmpty(command.LicenseKey))
            return Result.Fail(ApplicationError.ValidationError("ApplicationSettings.LicenseKey.Missing"));

        var result = await _licenseManager.SetupLicense(command.Owner, command.LicenseKey);
        // A failed result and a successful false from SetupLicense both give the same
        // LicenseSetupFailed error.
        if (result.IsFailed || !result.Value)
            return Result.Fail(ApplicationError.ProcessFailure(TextContants.LicenseSetupFailed));

        // Called only after setup succeeded, the same call Program makes at start-up after
        // building the host.
        _licenseManager.LoadLicense();
        return Result.Ok();
    }

    /// <summary>
    /// The file is written before the context is updated. If Save throws, memory keeps the old
    /// settings, matching the unchanged file. If UpdateSettings throws after the save, the file
    /// already holds the new values even though a failure is reported.
    /// </summary>
    private Result Store(ApplicationSettingsFileDto settings)
    {
        try
        {
            ApplicationSettingsFile.Save(settings);
            _appContext.UpdateSettings(settings);
            return Result.Ok();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while storing application settings");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
