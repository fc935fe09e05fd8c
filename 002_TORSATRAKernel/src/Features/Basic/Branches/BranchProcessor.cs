/*
 * Wraps the branch handler with user-right checks, debug logging and audit entries. Add, edit and
 * remove first check the matching right for the branch area and return a RightsConflict failure
 * without calling the handler when it is missing. Each call's result is passed back unchanged. On
 * failure only the first error message is logged, and an audit entry is written only after a
 * successful write. The two read methods skip the right check and write no audit entry.
 */
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using TORSATRA.Kernel.Context;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Basic.Branches;

public class BranchProcessor : IBranchProcessor
{
    private readonly IBranchHandler _handler;
    private readonly IUserRightChecker _rightChecker;
    private readonly IAuditLogger _auditLogger;
    private readonly ILogger<IBranchProcessor> _logger;

    public BranchProcessor(IBranchHandler handler, IUserRightChecker rightChecker, IAuditLogger auditLogger,
        ILogger<IBranchProcessor> logger)
    {
        _handler = handler;
        _rightChecker = rightChecker;
        _auditLogger = auditLogger;
        _logger = logger;
    }

    public async Task<Result<BranchDto>> AddAsync(AddBranchCommand command, IUserContext userContext,
        CancellationToken ct)
    {
        // Create right is required; the failure here is a plain message string, not an
        // ApplicationError.
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.Branches, UserRightFlags.Create))
            return Result.Fail("Common.RightsConflict");

        _logger.LogDebug("Executing AddAsync({0})", command);
        // The handler does its own validation, so the processor adds no input checks of its own.
        var result = await _handler.AddAsync(command);
        // Only Errors[0] is logged, so any further errors stay in the returned result but are not
        // logged.
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        else
            _auditLogger.LogAction(userContext,
                $"Created new branch; id {result.Value.Id}");
        return result;
    }

    public async Task<Result<BranchDto>> EditAsync(EditBranchCommand command, IUserContext userContext,
        CancellationToken ct)
    {
        // Edit right is required before the handler is called.
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.Branches, UserRightFlags.Edit))
            return Result.Fail("Common.RightsConflict");

        _logger.LogDebug("Executing EditAsync({0})", command);
        var result = await _handler.EditAsync(command);
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        else
            _auditLogger.LogAction(userContext,
                $"Changed branch; id {result.Value.Id}");
        return result;
    }

    public async Task<Result<List<BranchDto>>> GetAllAsync(IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetAllAsync()");
        var result = await _handler.GetAllAsync();
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        return result;
    }

    public async Task<Result<BranchDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct)
    {
        _logger.LogDebug("Executing GetAsync({0})", id);
        var result = await _handler.GetAsync(id);
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        return result;
    }

    public async Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct)
    {
        // Delete right is required before the handler is called.
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.Branches, UserRightFlags.Delete))
            return Result.Fail("Common.RightsConflict");

        _logger.LogDebug("Executing RemoveAsync({0})", id);
        var result = await _handler.RemoveAsync(id);
        if (!result.IsSuccess)
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        else
            _auditLogger.LogAction(userContext,
                $"Deleted branch; id {id}");
        return result;
    }
}
