/*
 * Service layer for links between projects and schedule groups. Each method forwards to the
 * handler, logs the call, and logs the first error on failure. The add and remove methods first
 * check that the user has edit rights on employee project schedules. They also write an audit
 * entry when the handler succeeds. The read methods apply no rights check.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;


/// <summary>
/// Holds no state of its own beyond the injected collaborators, so one instance can serve any
/// number of calls.
/// </summary>
public class ScheduleGroupProjectProcessor : IScheduleGroupProjectProcessor
{
    private readonly IScheduleGroupProjectHandler _handler;
    private readonly IUserRightChecker _rightChecker;
    private readonly IAuditLogger _auditLogger;
    private readonly ILogger<IScheduleGroupProjectProcessor> _logger;

    public ScheduleGroupProjectProcessor(IScheduleGroupProjectHandler handler, IUserRightChecker rightChecker, IAuditLogger auditLogger, ILogger<IScheduleGroupProjectProcessor> logger)
    {
        _handler = handler;
        _rightChecker = rightChecker;
        _auditLogger = auditLogger;
        _logger = logger;
    }

    /// <summary>
    /// Returns the handler's result unchanged, so the caller sees the created link DTO or the
    /// handler's own failure.
    /// </summary>
    public async Task<Result<ScheduleGroupProjectDto>> AddAsync(AddScheduleGroupProjectCommand command, IUserContext userContext, CancellationToken ct)
    {
        // A denied caller gets a failed result carrying the "Common.RightsConflict" key. The
        // handler is never reached, and no debug line or audit entry is written.
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.EmployeeProjectSchedule, UserRightFlags.Edit))
            return Result.Fail("Common.RightsConflict");

        _logger.LogDebug("Executing AddAsync({0})", command);
        Result<ScheduleGroupProjectDto> result = await _handler.AddAsync(command);
        if (!result.IsSuccess)
        {
            // Only the first error is logged, so any further errors in the result appear only to
            // the caller.
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        else
        {
            // The audit entry is written only after the handler succeeds, so failed attempts leave
            // no audit trace.
            _auditLogger.LogAction(userContext, $"Created new project projectgroup link; project {command.ProjectId} group {command.ScheduleGroupId}");
        }

        return result;
    }

    /// <summary>
    /// No rights check here, so any user context can read a link by its id.
    /// </summary>
    public async Task<Result<ScheduleGroupProjectDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetAsync({0})", id);
        Result<ScheduleGroupProjectDto> result = await _handler.GetAsync(id);
        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }

        return result;
    }

    /// <summary>
    /// The command carries the schedule group and an optional department, and the handler decides
    /// which projects count as available.
    /// </summary>
    public async Task<Result<List<Basic.Projects.ProjectDto>>> GetAvailibleProjects(GetAvailibleProjectsCommand command, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetAvailibleProjects({0})", command);
        Result<List<Basic.Projects.ProjectDto>> result = await _handler.GetAvailibleProjects(command);
        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }

        return result;
    }

    /// <summary>
    /// Returns the list as the handler builds it, and a failure is logged but not altered.
    /// </summary>
    public async Task<Result<List<ScheduleGroupProjectDto>>> GetByDepartmentAsync(Guid departmentId, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetByDepartmentAsync({0})", departmentId);
        Result<List<ScheduleGroupProjectDto>> result = await _handler.GetByDepartmentAsync(departmentId);
        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }

        return result;
    }

    /// <summary>
    /// Same pass-through pattern as the other readers, keyed by project.
    /// </summary>
    public async Task<Result<List<ScheduleGroupProjectDto>>> GetByProjectAsync(Guid projectId, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetByProjectAsync({0})", projectId);
        Result<List<ScheduleGroupProjectDto>> result = await _handler.GetByProjectAsync(projectId);
        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }

        return result;
    }

    /// <summary>
    /// Keyed by schedule group, and like the other reads it ignores the user context.
    /// </summary>
    public async Task<Result<List<ScheduleGroupProjectDto>>> GetByScheduleGroupAsync(Guid scheduleGroupId, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetByScheduleGroupAsync({0})", scheduleGroupId);
        Result<List<ScheduleGroupProjectDto>> result = await _handler.GetByScheduleGroupAsync(scheduleGroupId);
        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }

        return result;
    }

    /// <summary>
    /// Returns a non-generic result, because a removal has no DTO to hand back.
    /// </summary>
    public async Task<Result> RemoveAsync(RemoveScheduleGroupProjectCommand command, IUserContext userContext, CancellationToken ct)
    {
        // Same edit right as adding, so a user who can create links can also delete them.
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.EmployeeProjectSchedule, UserRightFlags.Edit))
            return Result.Fail("Common.RightsConflict");

        _logger.LogDebug("Executing RemoveAsync({0})", command);
        Result result = await _handler.RemoveAsync(command);
        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        else
        {
            // Audited only on success.
            _auditLogger.LogAction(userContext, $"Deleted project projectgroup link; project {command.ProjectId} group {command.ScheduleGroupId}");
        }

        return result;
    }
}
