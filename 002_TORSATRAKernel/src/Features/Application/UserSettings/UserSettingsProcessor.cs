/*
 * Guards the settings handler with an ownership check and debug logging: each call is rejected
 * with a "Common.RightsConflict" failure unless the command's EmployeeId equals the calling user's
 * EmployeeId, so users can read or change only their own settings. Accepted calls go to
 * IUserSettingsHandler and its Result is returned unchanged.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Application.UserSettings;

public class UserSettingsProcessor : IUserSettingsProcessor
{
    private readonly IUserSettingsHandler _handler;
    private readonly IUserRightChecker _rightChecker;
    private readonly IAuditLogger _auditLogger;
    private readonly ILogger<IUserSettingsProcessor> _logger;

    public UserSettingsProcessor(
        IUserSettingsHandler handler,
        IUserRightChecker rightChecker,
        IAuditLogger auditLogger,
        ILogger<IUserSettingsProcessor> logger)
    {
        _handler = handler;
        _rightChecker = rightChecker;
        _auditLogger = auditLogger;
        _logger = logger;
    }

    public async Task<Result<UserSettingsDto>> GetAsync(GetUserSettingsCommand command, IUserContext userContext, CancellationToken ct)
    {
        if (command.EmployeeId != userContext.EmployeeId)
            return Result.Fail("Common.RightsConflict");

        _logger.LogDebug("Executing GetAsync({0})", command);

        var result = await _handler.GetAsync(command);
        // A failed Result carries at least one error, so Errors[0] is present; only that first
        // message is logged.
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        return result;
    }

    public async Task<Result> SetAsync(SetUserSettingsCommand command, IUserContext userContext, CancellationToken ct)
    {
        // The same ownership rule as GetAsync applies before the write reaches the handler.
        if (command.EmployeeId != userContext.EmployeeId)
            return Result.Fail("Common.RightsConflict");

        _logger.LogDebug("Executing SetAsync({0})", command);

        var result = await _handler.SetAsync(command);
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        return result;
    }
}
