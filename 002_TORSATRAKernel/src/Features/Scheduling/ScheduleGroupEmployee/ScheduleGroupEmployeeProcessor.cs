/*
 * Wraps an employee-to-schedule-group handler with right checks, debug logging and audit logging,
 * and returns the handler's Result unchanged. Add and remove first need the Edit flag on the
 * employee project schedule right. Without it they fail with the key "Common.RightsConflict"
 * before the handler is called. The read methods skip that check. Every method logs its input,
 * awaits the handler and logs the first error message when the result failed. Only successful add
 * and remove calls write an audit entry naming the employee and group ids.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using TORSATRA.Kernel.Context;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;

public class ScheduleGroupEmployeeProcessor : IScheduleGroupEmployeeProcessor
{
    private readonly IScheduleGroupEmployeeHandler _handler;
    private readonly IUserRightChecker _rightChecker;
    private readonly IAuditLogger _auditLogger;
    private readonly ILogger<IScheduleGroupEmployeeProcessor> _logger;
    public ScheduleGroupEmployeeProcessor(IScheduleGroupEmployeeHandler handler, IUserRightChecker rightChecker, IAuditLogger auditLogger, ILogger<IScheduleGroupEmployeeProcessor> logger)
    {
        _handler = handler;
        _rightChecker = rightChecker;
        _auditLogger = auditLogger;
        _logger = logger;
    }
    public async Task<Result<ScheduleGroupEmployeeDto>> AddAsync(AddScheduleGroupEmployeeCommand command, IUserContext userContext, CancellationToken ct)
    {
        // A denied request returns here before any logging or handler call, so it leaves neither a
        // debug entry nor an audit entry.
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.EmployeeProjectSchedule, UserRightFlags.Edit)) { return Result.Fail("Common.RightsConflict"); }
        _logger.LogDebug("Executing AddAsync({0})", command);

        var result = await _handler.AddAsync(command);

        if (result.IsFailed == true)
        {
            // A failed FluentResults result holds at least one error, so reading the first one is
            // defined. Any further errors are not logged.
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        else
        {
            // The audit line is written only on success and takes its ids from the command, not
            // from the returned DTO.
            _auditLogger.LogAction(userContext, $"Created new employee projectgroup link; employee {command.EmployeeId} group {command.ScheduleGroupId}");
        }
        return result;
    }
    /// <summary>
    /// The read methods have no right check. They forward to the handler and add only debug logging
    /// around the call.
    /// </summary>
    public async Task<Result<ScheduleGroupEmployeeDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetAsync({0})", id);

        var result = await _handler.GetAsync(id);

        if (result.IsFailed == true)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        return result;
    }
    public async Task<Result<List<EmployeeDto>>> GetAvailibleEmployees(GetAvailibleEmployeesCommand command, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetAvailibleEmployees({0})", command);

        var result = await _handler.GetAvailibleEmployees(command);

        if (result.IsFailed == true)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        return result;
    }
    public async Task<Result<List<ScheduleGroupEmployeeDto>>> GetByDepartmentAsync(Guid departmentId, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetByDepartmentAsync({0})", departmentId);

        var result = await _handler.GetByDepartmentAsync(departmentId);

        if (result.IsFailed == true)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        return result;
    }
    public async Task<Result<List<ScheduleGroupEmployeeDto>>> GetByEmployeeAsync(Guid employeeId, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetByEmployeeAsync({0})", employeeId);

        var result = await _handler.GetByEmployeeAsync(employeeId);

        if (result.IsFailed == true)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        return result;
    }
    public async Task<Result<List<ScheduleGroupEmployeeDto>>> GetByScheduleGroupAsync(Guid scheduleGroupId, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetByScheduleGroupAsync({0})", scheduleGroupId);

        var result = await _handler.GetByScheduleGroupAsync(scheduleGroupId);

        if (result.IsFailed == true)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        return result;
    }
    public async Task<Result> RemoveAsync(RemoveScheduleGroupEmployeeCommand command, IUserContext userContext, CancellationToken ct)
    {
        // Removal needs the same Edit right as adding and is refused before the handler runs.
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.EmployeeProjectSchedule, UserRightFlags.Edit)) { return Result.Fail("Common.RightsConflict"); }
        _logger.LogDebug("Executing RemoveAsync({0})", command);

        var result = await _handler.RemoveAsync(command);

        if (result.IsFailed == true)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        else
        {
            // This is written on success only, with the employee and group ids taken from the
            // command.
            _auditLogger.LogAction(userContext, $"Deleted employee projectgroup link; employee {command.EmployeeId} group {command.ScheduleGroupId}");
        }
        return result;
    }
}
