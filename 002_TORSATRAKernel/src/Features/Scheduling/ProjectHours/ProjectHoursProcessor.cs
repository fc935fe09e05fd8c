/*
 * Gates project-hours operations on user rights, hands the work to the injected handler, and
 * records what happened. Add, edit and remove first check the matching Create, Edit or Delete flag
 * on the ProjectHours right. If the flag is missing, they return a "Common.RightsConflict" failure
 * without calling the handler. Each operation debug-logs its input and awaits the handler; on
 * failure it debug-logs the first error message and returns the handler's result unchanged. Only
 * successful add, edit and remove calls write an audit entry, while the two read methods check no
 * right and write no audit entry.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.ProjectHours;

public class ProjectHoursProcessor : IProjectHoursProcessor
{
    /// <summary>
    /// Does the actual add, edit, get and remove work, and its results are passed back to callers
    /// as they come.
    /// </summary>
    private readonly IProjectHoursHandler _handler;
    private readonly IUserRightChecker _rightChecker;
    private readonly IAuditLogger _auditLogger;
    private readonly ILogger<IProjectHoursProcessor> _logger;

    public ProjectHoursProcessor(
        IProjectHoursHandler handler,
        IUserRightChecker rightChecker,
        IAuditLogger auditLogger,
        ILogger<IProjectHoursProcessor> logger)
    {
        _handler = handler;
        _rightChecker = rightChecker;
        _auditLogger = auditLogger;
        _logger = logger;
    }

    public async Task<Result<ProjectHoursDto>> AddAsync(AddProjectHoursCommand command, IUserContext userContext, CancellationToken ct)
    {
        // The right check runs before any logging or handler call, so a refused request leaves no
        // debug trace and changes no data.
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.ProjectHours, UserRightFlags.Create))
        {
            return Result.Fail("Common.RightsConflict");
        }

        _logger.LogDebug(message: "Executing AddAsync({0})", command);
        var result = await _handler.AddAsync(command);
        if (!result.IsSuccess)
        {
            _logger.LogDebug(message: "Execution failed, error: {0}", result.Errors[0].Message);
            return result;
        }

        // The audit entry takes the id from the DTO the handler returned, so it is written only
        // once the result carries a value.
        _auditLogger.LogAction(userContext, $"Created new project hours; id {result.Value.Id}");
        return result;
    }

    public async Task<Result<ProjectHoursDto>> EditAsync(EditProjectHoursCommand command, IUserContext userContext, CancellationToken ct)
    {
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.ProjectHours, UserRightFlags.Edit))
        {
            return Result.Fail("Common.RightsConflict");
        }

        _logger.LogDebug(message: "Executing EditAsync({0})", command);
        var result = await _handler.EditAsync(command);
        if (!result.IsSuccess)
        {
            _logger.LogDebug(message: "Execution failed, error: {0}", result.Errors[0].Message);
            return result;
        }

        _auditLogger.LogAction(userContext, $"Changed project hours; id {result.Value.Id}");
        return result;
    }

    /// <summary>
    /// Reads require no right, and a failed lookup is logged and passed back like any other result.
    /// </summary>
    public async Task<Result<ProjectHoursDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug(message: "Executing GetAsync({0})", id);
        var result = await _handler.GetAsync(id);
        if (!result.IsSuccess)
        {
            _logger.LogDebug(message: "Execution failed, error: {0}", result.Errors[0].Message);
        }
        return result;
    }

    public async Task<Result<List<ProjectHoursDto>>> GetByDepartmentAndProjectAsync(GetProjectHoursCommand command, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug(message: "Executing GetByDepartmentAsync({0})", command);
        var result = await _handler.GetByDepartmentAndProjectAsync(command);
        if (!result.IsSuccess)
        {
            _logger.LogDebug(message: "Execution failed, error: {0}", result.Errors[0].Message);
        }
        return result;
    }

    public async Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct)
    {
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.ProjectHours, UserRightFlags.Delete))
        {
            return Result.Fail("Common.RightsConflict");
        }

        _logger.LogDebug(message: "Executing RemoveAsync({0})", id);
        var result = await _handler.RemoveAsync(id);
        if (!result.IsSuccess)
        {
            _logger.LogDebug(message: "Execution failed, error: {0}", result.Errors[0].Message);
            return result;
        }

        // A non-generic Result carries no value, so the audit text uses the id the caller passed
        // in.
        _auditLogger.LogAction(userContext, $"Deleted project hours; id {id}");
        return result;
    }
}
