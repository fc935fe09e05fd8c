/*
 * Wraps each year schedule handler operation with a user rights check, debug logging and an audit
 * entry. The add and remove methods first require the edit right on the year schedule area.
 * Without that right they return a rights-conflict failure and never call the handler.
 * GetRangeAsync runs without any rights check. The handler's result is returned unchanged: on
 * failure only its first error message is logged, and on success the action is written to the
 * audit log with the user context.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;
namespace TORSATRA.Kernel.Features.Scheduling.YearSchedule;

/// <summary>
/// Proccessor class for all YearSchedule operations in the application.
/// </summary>
public class YearScheduleProcessor : IYearScheduleProcessor
{
    private readonly IYearScheduleHandler _handler;
    private readonly IUserRightChecker _rightChecker;
    private readonly IAuditLogger _auditLogger;
    private readonly ILogger<IYearScheduleProcessor> _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="YearScheduleProcessor"/> class.
    /// </summary>
    /// <param name="handler">YearSchedule handler for YearSchedule operations</param>
    /// <param name="rightChecker">Right checker to check whether user has required rights</param>
    /// <param name="auditLogger">Logger for audit actions</param>
    /// <param name="logger">Logger for YearScheduleProcessor class</param>
    public YearScheduleProcessor(IYearScheduleHandler handler, IUserRightChecker rightChecker, IAuditLogger auditLogger, ILogger<IYearScheduleProcessor> logger)
    {
        _handler = handler;
        _rightChecker = rightChecker;
        _auditLogger = auditLogger;
        _logger = logger;
    }

    /// <inheritdoc/>
    public async Task<Result<YearScheduleDto>> AddAsync(AddYearScheduleCommand command, IUserContext userContext, CancellationToken ct)
    {
        // The rights check comes before any logging or handler call, so a refused request leaves
        // neither a debug entry nor an audit entry.
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.YearSchedule, UserRightFlags.Edit))
        {
            // This failure carries a plain message key, not an ApplicationError like the handler's
            // validation failures.
            return Result.Fail("Common.RightsConflict");
        }
        
        _logger.LogDebug("Executing AddAsync({0})", command);

        var result = await _handler.AddAsync(command);

        if (!result.IsSuccess)
        {
            // Failures are logged at debug level only and are never audited.
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        else
        {
            // Value can be read here because the result succeeded; the audit text uses the date of
            // the created record.
            _auditLogger.LogAction(userContext, $"Created year schedule record {result.Value.Timestamp}");
        }
        return result;
    }

    /// <inheritdoc/>
    public async Task<Result<List<YearScheduleDto>>> AddRangeAsync(AddRangeYearScheduleCommand command, IUserContext userContext, CancellationToken ct)
    {
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.YearSchedule, UserRightFlags.Edit))
        {
            return Result.Fail("Common.RightsConflict");
        }
        
        _logger.LogDebug("Executing AddRangeAsync({0})", command);
        
        var result = await _handler.AddRangeAsync(command);
        
        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        else
        {
            // The audit text uses the requested bounds, which can include weekend days that the
            // handler skipped.
            _auditLogger.LogAction(userContext, $"Created year schedule records {command.StartTimestamp} till {command.EndTimestamp}");
        }
        return result;
    }

    /// <inheritdoc/>
    public async Task<Result<List<YearScheduleDto>>> GetRangeAsync(GetRangeYearScheduleCommand command, IUserContext userContext, CancellationToken ct)
    {
        // Reads need no edit right and write no audit entry.
        _logger.LogDebug("Executing GetRangeAsync({0})", command);
        
        var result = await _handler.GetRangeAsync(command);
        
        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        return result;
    }

    /// <inheritdoc/>
    public async Task<Result> RemoveAsync(RemoveYearScheduleCommand command, IUserContext userContext, CancellationToken ct)
    {

        if (!_rightChecker.HasRight(userContext, UserRightsConstants.YearSchedule, UserRightFlags.Edit))
        {
            return Result.Fail("Common.RightsConflict");
        }
        
        _logger.LogDebug("Executing RemoveAsync({0})", command);
        
        // The handler reports success even when no record matched, so the audit entry below is
        // written in that case too.
        var result = await _handler.RemoveAsync(command);

        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        else
        {
            _auditLogger.LogAction(userContext, $"Removed year schedule record {command.Timestamp}");
        }
        return result;
    }
    
    /// <inheritdoc/>
    public async Task<Result> RemoveRangeAsync(RemoveRangeYearScheduleCommand command, IUserContext userContext, CancellationToken ct)
    {

        if (!_rightChecker.HasRight(userContext, UserRightsConstants.YearSchedule, UserRightFlags.Edit))
        {
            return Result.Fail("Common.RightsConflict");
        }
        
        _logger.LogDebug("Executing RemoveRangeAsync({0})", command);
        
        var result = await _handler.RemoveRangeAsync(command);

        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        else
        {
            // The requested bounds are audited whether or not any record existed in that range.
            _auditLogger.LogAction(userContext, $"Removed year schedule records {command.StartTimestamp} till {command.EndTimestamp}");
        }
        return result;
    }
}
