/*
 * Wraps each employee schedule operation in permission checks, debug logging and audit logging,
 * and hands the actual work to the injected handler. Every add and remove method first checks the
 * employee-project schedule right: Create for adds, Delete for removes. If the user lacks it, the
 * method returns a failure without calling the handler. Otherwise it logs the call, awaits the
 * handler, logs the first error on failure or writes an audit entry on success, and returns the
 * handler's result unchanged. The two range reads skip both the rights check and the audit step.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;

/// <summary>
/// This is the implementation of the EmployeeScheduleProcessor. It will coordinate all logic around EmployeeScheduleProcessor.
/// </summary>
public class EmployeeScheduleProcessor : IEmployeeScheduleProcessor
{
    /// <summary>
    /// Performs the schedule operations; this class adds rights, logging and auditing around it and
    /// never changes its results.
    /// </summary>
    private readonly IEmployeeScheduleHandler _handler;
    private readonly IUserRightChecker _rightChecker;
    private readonly IAuditLogger _auditLogger;
    private readonly ILogger<IEmployeeScheduleProcessor> _logger;

    public EmployeeScheduleProcessor(IEmployeeScheduleHandler handler,
        IUserRightChecker rightChecker,
        IAuditLogger auditLogger,
        ILogger<IEmployeeScheduleProcessor> logger)
    {
        _handler = handler;
        _rightChecker = rightChecker;
        _auditLogger = auditLogger;
        _logger = logger;
    }

    /// <inheritdoc/>
    public async Task<Result<EmployeeScheduleDto>> AddAsync(AddEmployeeScheduleCommand command, IUserContext userContext, CancellationToken ct)
    {
        // The check runs before any logging, so a denied call leaves no debug trace here.
        var hasRight = _rightChecker.HasRight(userContext, UserRightsConstants.EmployeeProjectSchedule, UserRightFlags.Create);
        if (!hasRight)
        {
            // The non-generic failure converts implicitly to the generic result type, so callers
            // get "Common.RightsConflict" as the only error and no value.
            return Result.Fail("Common.RightsConflict");
        }

        // The command is written into the message through its string form.
        _logger.LogDebug("Executing AddAsync({0})", command);
        var operationResult = await _handler.AddAsync(command);
        if (!operationResult.IsSuccess)
        {
            // Only the first error is logged; any further errors still reach the caller in the
            // returned result.
            _logger.LogDebug("Execution failed, error: {0}", operationResult.Errors[0].Message);
        }
        else
        {
            // The timestamp comes from the stored DTO returned by the handler, not from the
            // command, so the audit shows what was actually created.
            _auditLogger.LogAction(userContext, $"Created employee-project schedule record {operationResult.Value.Timestamp} for group {command.ScheduleGroupId} and employee {command.EmployeeId}");
        }

        return operationResult;
    }

    /// <inheritdoc/>
    public async Task<Result<List<EmployeeScheduleDto>>> AddRangeAsync(AddRangeEmployeeScheduleCommand command, IUserContext userContext, CancellationToken ct)
    {
        var hasRight = _rightChecker.HasRight(userContext, UserRightsConstants.EmployeeProjectSchedule, UserRightFlags.Create);
        if (!hasRight)
        {
            return Result.Fail("Common.RightsConflict");
        }

        _logger.LogDebug("Executing AddRangeAsync({0})", command);
        var operationResult = await _handler.AddRangeAsync(command);
        if (!operationResult.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", operationResult.Errors[0].Message);
        }
        else
        {
            // One audit entry covers the whole range, built from the command's bounds, however
            // many records the handler returned.
            _auditLogger.LogAction(userContext, $"Created employee-project schedule records {command.StartTimestamp} till {command.EndTimestamp} for group {command.ScheduleGroupId} and employee {command.EmployeeId}");
        }

        return operationResult;
    }

    /// <inheritdoc/>
    public async Task<Result<List<EmployeeScheduleDto>>> GetRangeByDepartmentAsync(GetEmployeeScheduleByDepartmentCommand command, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetRangeByDepartmentAsync({0})", command);
        // No rights check and no audit entry here, and the user context is not used, so any caller
        // reaching this method can read department schedules.
        var operationResult = await _handler.GetRangeByDepartmentAsync(command);
        if (!operationResult.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", operationResult.Errors[0].Message);
        }

        return operationResult;
    }

    /// <inheritdoc/>
    public async Task<Result<List<EmployeeScheduleDto>>> GetRangeByScheduleGroupAsync(GetEmployeeScheduleByScheduleGroupCommand command, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetRangeByScheduleGroupAsync({0})", command);
        // Like the department read, this relies on the handler alone and records nothing in the
        // audit log.
        var operationResult = await _handler.GetRangeByScheduleGroupAsync(command);
        if (!operationResult.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", operationResult.Errors[0].Message);
        }

        return operationResult;
    }

    /// <inheritdoc/>
    public async Task<Result> RemoveAsync(RemoveEmployeeScheduleCommand command, IUserContext userContext, CancellationToken ct)
    {
        // Removal requires the Delete flag, a different right from the Create flag used by the add
        // methods.
        var hasRight = _rightChecker.HasRight(userContext, UserRightsConstants.EmployeeProjectSchedule, UserRightFlags.Delete);
        if (!hasRight)
        {
            return Result.Fail("Common.RightsConflict");
        }

        _logger.LogDebug("Executing RemoveAsync({0})", command);
        var operationResult = await _handler.RemoveAsync(command);
        if (!operationResult.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", operationResult.Errors[0].Message);
        }
        else
        {
            // The plain result carries no value, so the audit entry takes the timestamp from the
            // command.
            _auditLogger.LogAction(userContext, $"Removed employee-project schedule record {command.Timestamp} for group {command.ScheduleGroupId} and employee {command.EmployeeId}");
        }

        return operationResult;
    }

    /// <inheritdoc/>
    public async Task<Result> RemoveRangeAsync(RemoveRangeEmployeeScheduleCommand command, IUserContext userContext, CancellationToken ct)
    {
        var hasRight = _rightChecker.HasRight(userContext, UserRightsConstants.EmployeeProjectSchedule, UserRightFlags.Delete);
        if (!hasRight)
        {
            return Result.Fail("Common.RightsConflict");
        }

        _logger.LogDebug("Executing RemoveRangeAsync({0})", command);
        var operationResult = await _handler.RemoveRangeAsync(command);
        if (!operationResult.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", operationResult.Errors[0].Message);
        }
        else
        {
            // As with the range add, one entry covers the command's whole start-to-end span.
            _auditLogger.LogAction(userContext, $"Removed employee-project schedule records {command.StartTimestamp} till {command.EndTimestamp} for group {command.ScheduleGroupId} and employee {command.EmployeeId}");
        }

        return operationResult;
    }
}
