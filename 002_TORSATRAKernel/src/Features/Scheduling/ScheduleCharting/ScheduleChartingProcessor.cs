/*
 * Seven schedule chart queries each pass their command to the injected handler and return its
 * Result of ChartDto unchanged. Each method logs the call at debug level, awaits the handler, and
 * on failure logs one error message before returning that same Result. Failures therefore reach
 * callers as failed Results, not as exceptions raised here. The user context and cancellation
 * token are accepted but not handed on to the handler. The instance holds only its injected
 * dependencies and no per-call state.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;
using TORSATRA.Shared.Features.Scheduling.Contracts;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleCharting;

public class ScheduleChartingProcessor : IScheduleChartingProcessor
{
    /// <summary>
    /// Builds every chart returned by this class; the methods here only wrap its calls with
    /// logging.
    /// </summary>
    private readonly IScheduleChartingHandler _handler;
    private readonly IUserRightChecker _rightChecker;
    private readonly IAuditLogger _auditLogger;
    private readonly ILogger<IScheduleChartingProcessor> _logger;
    /// <summary>
    /// Stores the dependencies as given, without null checks.
    /// </summary>
    public ScheduleChartingProcessor(IScheduleChartingHandler handler, IUserRightChecker rightChecker, IAuditLogger auditLogger, ILogger<IScheduleChartingProcessor> logger)
    {
        _handler = handler;
        _rightChecker = rightChecker;
        _auditLogger = auditLogger;
        _logger = logger;
    }
    public async Task<Result<ChartDto>> GetAvailibleEmployeesChart(GetAvailibleEmployeesChartCommand command, IUserContext userContext, CancellationToken ct)
    {
        // The "{0}" placeholder is a named hole filled by position, so the command's string form
        // appears in the message.
        _logger.LogDebug("Executing GetAvailibleEmployeesChart({0})", command);
        var result = await _handler.GetAvailibleEmployeesChart(command);
        // Only the first error's message is logged; any further errors stay in the returned Result
        // for the caller.
        if (result.IsFailed) _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        return result;
    }
    public async Task<Result<ChartDto>> GetAvailibleEmployeesHoursChart(GetAvailibleEmployeeHoursChartCommand command, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetAvailibleEmployeesHoursChart({0})", command);
        var result = await _handler.GetAvailibleEmployeesHoursChart(command);
        if (result.IsFailed) _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        return result;
    }
    /// <summary>
    /// Takes the same command type as GetAvailibleEmployeesChart but calls a different handler
    /// method, so one command can drive both charts.
    /// </summary>
    public async Task<Result<ChartDto>> GetAvailibleVsScheduledEmployeesChart(GetAvailibleEmployeesChartCommand command, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetAvailibleVsScheduledEmployeesChart({0})", command);
        var result = await _handler.GetAvailibleVsScheduledEmployeesChart(command);
        if (result.IsFailed) _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        return result;
    }
    /// <summary>
    /// Pairs with GetAvailibleEmployeesHoursChart in the same way, sharing its hours command type.
    /// </summary>
    public async Task<Result<ChartDto>> GetAvailibleVsScheduledEmployeesHoursChart(GetAvailibleEmployeeHoursChartCommand command, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetAvailibleVsScheduledEmployeesHoursChart({0})", command);
        var result = await _handler.GetAvailibleVsScheduledEmployeesHoursChart(command);
        if (result.IsFailed) _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        return result;
    }
    /// <summary>
    /// This and the two methods below each take their own estimated-hours command type, for
    /// project, schedule group and department charts.
    /// </summary>
    public async Task<Result<ChartDto>> GetProjectEstimatedHoursChart(GetProjectEstimatedHoursCommand command, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetProjectEstimatedHoursChart({0})", command);
        var result = await _handler.GetProjectEstimatedHoursChart(command);
        if (result.IsFailed) _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        return result;
    }
    public async Task<Result<ChartDto>> GetScheduleGroupEstimatedHoursChart(GetScheduleGroupEstimatedHoursCommand command, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetScheduleGroupEstimatedHoursChart({0})", command);
        var result = await _handler.GetScheduleGroupEstimatedHoursChart(command);
        if (result.IsFailed) _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        return result;
    }
    /// <summary>
    /// Follows the same log, await, log-on-failure and return sequence as the methods above.
    /// </summary>
    public async Task<Result<ChartDto>> GetDepartmentEstimatedHoursChart(GetDepartmentEstimatedHoursCommand command, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetDepartmentEstimatedHoursChart({0})", command);
        var result = await _handler.GetDepartmentEstimatedHoursChart(command);
        if (result.IsFailed) _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

        return result;
    }
}
