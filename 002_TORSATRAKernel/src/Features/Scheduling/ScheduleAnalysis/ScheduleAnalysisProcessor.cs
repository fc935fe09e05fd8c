/*
 * Serves schedule-analysis queries by passing each command to the injected handler and returning
 * the handler's Result unchanged. Every public method follows the same path: log the command at
 * debug level, await the handler, and on failure log the message of the first error before
 * returning. Apart from its constructor-injected collaborators the processor holds no state, so
 * calls need no particular order.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;


namespace TORSATRA.Kernel.Features.Scheduling.ScheduleAnalysis;

public class ScheduleAnalysisProcessor : IScheduleAnalysisProcessor
{
    private readonly IScheduleAnalysisHandler _handler;
    private readonly IUserRightChecker _rightChecker;
    private readonly IAuditLogger _auditLogger;
    /// <summary>
    /// The log category comes from the interface type, not from this class.
    /// </summary>
    private readonly ILogger<IScheduleAnalysisProcessor> _logger;

    public ScheduleAnalysisProcessor(
        IScheduleAnalysisHandler handler,
        IUserRightChecker rightChecker,
        IAuditLogger auditLogger,
        ILogger<IScheduleAnalysisProcessor> logger)
    {
        _handler = handler;
        _rightChecker = rightChecker;
        _auditLogger = auditLogger;
        _logger = logger;
    }

    public async Task<Result<List<EmployeeDto>>> GetNonScheduledEmployeesAsync(GetNonScheduledEmployeesCommand command, IUserContext userContext, CancellationToken ct)
    {
        // "{0}" is a named hole in a message template, so the command is written through its
        // string form.
        _logger.LogDebug("Executing GetNonScheduledEmployeesAsync({0})", command);
        
        
        var result = await _handler.GetNonScheduledEmployeesAsync(command);
        
        // A failed FluentResults result always carries at least one error, so indexing the first
        // is within range; any further errors stay in the returned result but are not logged.
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        return result;
    }
    
    public async Task<Result<List<EmployeeDto>>> GetOfflineEmployeesAsync(GetOfflineEmployeesCommand command, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetOfflineEmployeesAsync({0})", command);
        
        
        // Only the command is passed on; the handler's Result is returned whether it succeeded or
        // failed.
        var result = await _handler.GetOfflineEmployeesAsync(command);
        
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        return result;
    }
    
    public async Task<Result<List<EmployeeProjectInvolvementDto>>> GetEmployeeProjectGroupInvolvementAsync(GetEmployeeProjectInvolvementCommand command, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetEmployeeProjectGroupInvolvementAsync({0})", command);
        
        // Same path as the other queries, but the handler returns per-employee involvement rows.
        var result = await _handler.GetEmployeeProjectGroupInvolvementAsync(command);

        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        return result;
    }
    
    public async Task<Result<List<ProjectInvolvementDto>>> GetInvolvedEmployeeByProject(GetInvolvedEmployeesByProjectCommand command, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetInvolvedEmployeeByProject({0})", command);
        
        
        // Same path, with the result grouped by project rather than by employee.
        var result = await _handler.GetInvolvedEmployeeByProject(command);
        
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        return result;
    }
    
    public async Task<Result<List<ProjectEstimationVsPlannedDto>>> GetProjectEstimationVsPlanned(GetProjectEstimationVsPlannedCommand command, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetProjectEstimationVsPlanned({0})", command);
        
        
        // Same path; a failure from the handler is logged and returned, never thrown.
        var result = await _handler.GetProjectEstimationVsPlanned(command);
        
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        return result;
    }

}
