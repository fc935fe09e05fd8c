/*
 * Wraps the project handler with permission checks, debug logging and audit entries. Add, edit and
 * remove first ask the rights checker for the matching Create, Edit or Delete right on projects.
 * Without it they stop with a rights-conflict failure before reaching the handler; the two reads
 * skip this check. A successful write is recorded in the audit log with the project id, while a
 * failure is only written as a debug message.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Basic.Projects;

public class ProjectProcessor(IProjectHandler handler, IUserRightChecker rightChecker, IAuditLogger auditLogger, ILogger<IProjectProcessor> logger) : IProjectProcessor
{
    readonly IProjectHandler _handler = handler;
    readonly IUserRightChecker _rightChecker = rightChecker;
    readonly IAuditLogger _auditLogger = auditLogger;
    private readonly ILogger<IProjectProcessor> _logger = logger;

    public async Task<Result<ProjectDto>> AddAsync(AddProjectCommand command, IUserContext userContext, CancellationToken ct)
    {
        // The rights failure is a plain message error, unlike the handler's ApplicationError
        // values, and nothing is audited for it.
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.Projects, UserRightFlags.Create))
        {
            return Result.Fail("Common.RightsConflict");
        }

        _logger.LogDebug("Executing AddAsync({0})", command);
        var result = await _handler.AddAsync(command);
        if (result.IsFailed)
        {
            // A failed FluentResults result holds at least one error, so Errors[0] exists; only
            // the first one is logged.
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        else
        {
            // result.Value is read only on this success branch, where FluentResults makes it
            // available.
            _auditLogger.LogAction(userContext, $"Created new project; id {result.Value.Id}");
        }

        return result;
    }

    public async Task<Result<ProjectDto>> EditAsync(EditProjectCommand command, IUserContext userContext, CancellationToken ct)
    {
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.Projects, UserRightFlags.Edit))
        {
            return Result.Fail("Common.RightsConflict");
        }

        _logger.LogDebug("Executing EditAsync({0})", command);
        var result = await _handler.EditAsync(command);
        if (result.IsFailed)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        else
        {
            _auditLogger.LogAction(userContext, $"Changed project; id {result.Value.Id}");
        }

        return result;
    }

    /// <summary>
    /// No right is checked before listing; the user context is accepted but not used here.
    /// </summary>
    public async Task<Result<List<ProjectDto>>> GetAllAsync(GetProjectRecordsCommand command, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetAllAsync({0})", command);
        var result = await _handler.GetAllAsync(command);
        if (result.IsFailed)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }

        return result;
    }

    public async Task<Result<ProjectDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetAsync({0})", id);
        var result = await _handler.GetAsync(id);
        if (result.IsFailed)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }

        return result;
    }

    public async Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct)
    {
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.Projects, UserRightFlags.Delete))
        {
            return Result.Fail("Common.RightsConflict");
        }

        _logger.LogDebug("Executing RemoveAsync({0})", id);
        var result = await _handler.RemoveAsync(id);
        if (result.IsFailed)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        else
        {
            // The logged id is the requested one, because a removal returns no value.
            _auditLogger.LogAction(userContext, $"Deleted project; id {id}");
        }

        return result;
    }
}
