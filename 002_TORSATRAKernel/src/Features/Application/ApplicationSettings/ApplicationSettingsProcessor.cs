/*
 * GetAsync runs without any rights check. Each Set method first needs the ApplicationSettings
 * right, with Edit for settings and SystemAdmin for modules and licence. A refused call returns
 * Common.RightsConflict at once, before any debug log, handler call or audit entry. The audit
 * trail is written only when the handler succeeds, so failed changes are left out of it.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Application.ApplicationSettings;

/// <summary>
/// Checks user rights, writes debug logs and records successful changes in the audit trail, then
/// passes the call to IApplicationSettingsHandler.
/// </summary>
public class ApplicationSettingsProcessor : IApplicationSettingsProcessor
{
    private readonly IApplicationSettingsHandler _handler;
    private readonly IUserRightChecker _rightChecker;
    private readonly IAuditLogger _auditLogger;
    private readonly ILogger<IApplicationSettingsProcessor> _logger;

    public ApplicationSettingsProcessor(IApplicationSettingsHandler handler, IUserRightChecker rightChecker,
        IAuditLogger auditLogger, ILogger<IApplicationSettingsProcessor> logger)
    {
        _handler = handler;
        _rightChecker = rightChecker;
        _auditLogger = auditLogger;
        _logger = logger;
    }

    public async Task<Result<ApplicationSettingsDto>> GetAsync()
    {
        _logger.LogDebug("Executing GetAsync()");
        var result = await _handler.GetAsync();
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        return result;
    }

    public async Task<Result> SetSettingsAsync(SetSettingsCommand command, IUserContext userContext,
        CancellationToken ct)
    {
        // The Edit flag is enough for company and culture settings, while modules and licence need
        // SystemAdmin.
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.ApplicationSettings, UserRightFlags.Edit))
            return Result.Fail("Common.RightsConflict");

        // The record's generated ToString logs every value, for example SetSettingsCommand {
        // CompanyName = X, ScheduleHoursDay = 8, WeekFormat = ISO }. The same text goes into the
        // audit message on success.
        _logger.LogDebug("Executing SetSettingsAsync({0})", command);
        var result = await _handler.SetSettingsAsync(command);
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        else
            _auditLogger.LogAction(userContext, $"Changed application settings; {command}");
        return result;
    }

    public async Task<Result> SetModulesAsync(ApplicationModules module, IUserContext userContext,
        CancellationToken ct)
    {
        // Needs SystemAdmin; Edit alone is refused here.
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.ApplicationSettings, UserRightFlags.SystemAdmin))
            return Result.Fail("Common.RightsConflict");

        // The module value is logged and audited through the enum's ToString.
        _logger.LogDebug("Executing SetModulesAsync({0})", module);
        var result = await _handler.SetModulesAsync(module);
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        else
            _auditLogger.LogAction(userContext, $"Changed application modules; {module}");
        return result;
    }

    public async Task<Result> SetLicenseAsync(SetLicenseCommand command, IUserContext userContext,
        CancellationToken ct)
    {
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.ApplicationSettings, UserRightFlags.SystemAdmin))
            return Result.Fail("Common.RightsConflict");

        // The key itself is not written to the logs.
        _logger.LogDebug("Executing SetLicenseAsync({0})", command.Owner);
        // On success, the audit message also names only the owner.
        var result = await _handler.SetLicenseAsync(command);
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        else
            _auditLogger.LogAction(userContext, $"Set up licence; owner {command.Owner}");
        return result;
    }
}
