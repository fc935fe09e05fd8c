/*
 * Wraps the year schedule item handler with rights checks, debug logging and audit entries, all
 * tied to the caller's user context. AddAsync, EditAsync and RemoveAsync require the Edit flag on
 * the YearScheduleItems right before they delegate. GetAsync and GetAllAsync delegate without a
 * rights check. After the handler returns, any failure logs its first error message at debug
 * level, and each successful write records an audit entry with the item id. The handler's result
 * is returned unchanged.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.YearScheduleItems;

public class YearScheduleItemProcessor : IYearScheduleItemProcessor
{
    private readonly IYearScheduleItemHandler          _handler;
    private readonly IUserRightChecker                 _rightChecker;
    private readonly IAuditLogger                      _auditLogger;
    private readonly ILogger<IYearScheduleItemProcessor> _logger;

    public YearScheduleItemProcessor(IYearScheduleItemHandler handler, IUserRightChecker rightChecker, IAuditLogger auditLogger, ILogger<IYearScheduleItemProcessor> logger)
    {
        _handler    = handler;
        _rightChecker = rightChecker;
        _auditLogger = auditLogger;
        _logger     = logger;
    }

    public async Task<Result<ScheduleItemDto>> AddAsync(AddScheduleItemCommand command, IUserContext userContext, CancellationToken ct)
    {
        #region Right check

        // A missing right returns a plain string error, not an ApplicationError. The handler is
        // never called and nothing is audited.
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.YearScheduleItems, UserRightFlags.Edit))
        {
            return Result.Fail("Common.RightsConflict");
        }

        #endregion

        #region Processing

        _logger.LogDebug("Executing AddAsync({0})", command);

        Result<ScheduleItemDto> executionResult = await _handler.AddAsync(command);

        if (executionResult.IsFailed)
        {
            // Errors[0] exists because FluentResults sets IsFailed only when the result holds at
            // least one error. Any further errors are not logged.
            _logger.LogDebug("Execution failed, error: {0}", executionResult.Errors[0].Message);
        }
        else
        {
            // Value is read only on success, because FluentResults throws when Value is accessed
            // on a failed result.
            _auditLogger.LogAction(userContext, $"Created new year schedule item; id {executionResult.Value.Id}");
        }

        return executionResult;

        #endregion
    }

    public async Task<Result<ScheduleItemDto>> EditAsync(EditScheduleItemCommand command, IUserContext userContext, CancellationToken ct)
    {
        #region Right check

        if (!_rightChecker.HasRight(userContext, UserRightsConstants.YearScheduleItems, UserRightFlags.Edit))
        {
            return Result.Fail("Common.RightsConflict");
        }

        #endregion

        #region Processing

        _logger.LogDebug("Executing EditAsync({0})", command);

        Result<ScheduleItemDto> executionResult = await _handler.EditAsync(command);

        if (executionResult.IsFailed)
        {
            _logger.LogDebug("Execution failed, error: {0}", executionResult.Errors[0].Message);
        }
        else
        {
            _auditLogger.LogAction(userContext, $"Changed year schedule item; id {executionResult.Value.Id}");
        }

        return executionResult;

        #endregion
    }

    /// <summary>
    /// Has no rights check, so any user context can list all items.
    /// </summary>
    public async Task<Result<List<ScheduleItemDto>>> GetAllAsync(IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetAllAsync()");

        Result<List<ScheduleItemDto>> executionResult = await _handler.GetAllAsync();

        if (executionResult.IsFailed)
        {
            _logger.LogDebug("Execution failed, error: {0}", executionResult.Errors[0].Message);
        }

        return executionResult;
    }

    /// <summary>
    /// Has no rights check. An empty id or an unknown id comes back from the handler as a failure,
    /// which is logged at debug level.
    /// </summary>
    public async Task<Result<ScheduleItemDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetAsync({0})", id);

        Result<ScheduleItemDto> executionResult = await _handler.GetAsync(id);

        if (executionResult.IsFailed)
        {
            _logger.LogDebug("Execution failed, error: {0}", executionResult.Errors[0].Message);
        }

        return executionResult;
    }

    public async Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct)
    {
        #region Right check

        if (!_rightChecker.HasRight(userContext, UserRightsConstants.YearScheduleItems, UserRightFlags.Edit))
        {
            return Result.Fail("Common.RightsConflict");
        }

        #endregion

        #region Processing

        _logger.LogDebug("Executing RemoveAsync({0})", id);

        Result executionResult = await _handler.RemoveAsync(id);

        if (executionResult.IsFailed)
        {
            _logger.LogDebug("Execution failed, error: {0}", executionResult.Errors[0].Message);
        }
        else
        {
            // The audit entry uses the input id because a non-generic Result carries no value.
            _auditLogger.LogAction(userContext, $"Deleted year schedule item; id {id}");
        }

        return executionResult;

        #endregion
    }
}
