/*
 * Wraps the calculation period handler with permission checks, debug logging and audit entries.
 * Add, edit and remove first ask the right checker for the matching Create, Edit or Delete flag on
 * the calculation periods right. If the flag is missing, they return a failed Result without
 * calling the handler. Successful changes are written to the audit logger with the affected id,
 * and failures are only debug-logged with the first error message. Get and GetAll go straight to
 * the handler with no rights check or audit entry.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;
using System.Threading;

namespace TORSATRA.Kernel.Features.Basic.CalculationPeriods;

public class CalculationPeriodProcessor : ICalculationPeriodProcessor
{
    private readonly ICalculationPeriodHandler _handler;
    private readonly IUserRightChecker _rightChecker;
    private readonly IAuditLogger _auditLogger;
    private readonly ILogger<ICalculationPeriodProcessor> _logger;

    public CalculationPeriodProcessor(ICalculationPeriodHandler handler, IUserRightChecker rightChecker, IAuditLogger auditLogger, ILogger<ICalculationPeriodProcessor> logger)
    {
        _handler = handler;
        _rightChecker = rightChecker;
        _auditLogger = auditLogger;
        _logger = logger;
    }

    public async Task<Result<CalculationPeriodDto>> AddAsync(AddCalculationPeriodCommand command, IUserContext userContext, CancellationToken ct = default)
    {
        // The rights failure carries a plain message key rather than an ApplicationError, unlike
        // the handler's validation failures.
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.CalculationPeriods, UserRightFlags.Create))
        {
            return Result.Fail("Common.RightsConflict");
        }
        _logger.LogDebug("Executing AddAsync({0})", command);
        var result = await _handler.AddAsync(command);
        if (!result.IsSuccess)
        {
            // Only the first error's message is logged; a failed FluentResults Result holds at
            // least one error.
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        else
        {
            // Value is read only on success, where the handler returns the saved DTO with its Id.
            _auditLogger.LogAction(userContext, $"Created new calculation period; id {result.Value.Id}");
        }
        return result;
    }

    public async Task<Result<CalculationPeriodDto>> EditAsync(EditCalculationPeriodCommand command, IUserContext userContext, CancellationToken ct = default)
    {
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.CalculationPeriods, UserRightFlags.Edit))
        {
            return Result.Fail("Common.RightsConflict");
        }
        _logger.LogDebug("Executing EditAsync({0})", command);
        var result = await _handler.EditAsync(command);
        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        else
        {
            _auditLogger.LogAction(userContext, $"Changed calculation period; id {result.Value.Id}");
        }
        return result;
    }

    public async Task<Result<List<CalculationPeriodDto>>> GetAllAsync(IUserContext userContext, CancellationToken ct = default)
    {
        _logger.LogDebug("Executing GetAllAsync()");
        var result = await _handler.GetAllAsync();
        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        return result;
    }

    public async Task<Result<CalculationPeriodDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct = default)
    {
        _logger.LogDebug("Executing GetAsync({0})", id);
        var result = await _handler.GetAsync(id);
        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        return result;
    }

    public async Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct = default)
    {
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.CalculationPeriods, UserRightFlags.Delete))
        {
            return Result.Fail("Common.RightsConflict");
        }
        _logger.LogDebug("Executing RemoveAsync({0})", id);
        var result = await _handler.RemoveAsync(id);
        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
        }
        else
        {
            // The removal Result carries no value, so the audit entry uses the requested id.
            _auditLogger.LogAction(userContext, $"Deleted calculation period; id {id}");
        }
        return result;
    }
}
