/*
 * Wraps an employee handler with right checks, debug logging and audit entries. Add, edit and
 * remove first check the caller's Employees right for Create, Edit or Delete. If the right is
 * missing, they return a failure keyed "Common.RightsConflict" without calling the handler; the
 * two read methods have no right check. Each method forwards the command or id to the handler,
 * logs the first error when the handler fails, and returns the handler's result unchanged. Only
 * successful writes reach the audit logger, each entry naming the employee id.
 */
using Microsoft.Extensions.Logging;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
namespace TORSATRA.Kernel.Features.Basic.Employees;
public class EmployeeProcessor : IEmployeeProcessor
{
    private readonly IEmployeeHandler _handler;
    private readonly IUserRightChecker _rightChecker;
    private readonly IAuditLogger _auditLogger;
    private readonly ILogger<IEmployeeProcessor> _logger;
    public EmployeeProcessor(IEmployeeHandler handler, IUserRightChecker rightChecker, IAuditLogger auditLogger, ILogger<IEmployeeProcessor> logger)
    {
        _handler = handler;
        _rightChecker = rightChecker;
        _auditLogger = auditLogger;
        _logger = logger;
    }
    public async Task<FluentResults.Result<EmployeeDto>> AddAsync(AddEmployeeCommand command, IUserContext userContext, CancellationToken ct)
    {
        // A denied caller gets only a message key back; nothing is logged, audited or sent to the
        // handler.
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.Employees, UserRightFlags.Create))
        {
            return FluentResults.Result.Fail("Common.RightsConflict");
        }
        _logger.LogDebug("Executing AddAsync({0})", command);
        var result = await _handler.AddAsync(command);
        if (!result.IsSuccess)
        {
            // Only the first error's message is logged; the failed result itself goes back to the
            // caller untouched.
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            return result;
        }
        // The id is read from the employee the handler returned, so this entry exists only after
        // the add succeeded.
        _auditLogger.LogAction(userContext, $"Created new employee; id {result.Value.Id}");
        return result;
    }
    public async Task<FluentResults.Result<EmployeeDto>> EditAsync(EditEmployeeCommand command, IUserContext userContext, CancellationToken ct)
    {
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.Employees, UserRightFlags.Edit))
        {
            return FluentResults.Result.Fail("Common.RightsConflict");
        }
        _logger.LogDebug("Executing EditAsync({0})", command);
        var result = await _handler.EditAsync(command);
        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            return result;
        }
        // Like the add path, the audit entry is written only when the handler reports success.
        _auditLogger.LogAction(userContext, $"Changed employee; id {result.Value.Id}");
        return result;
    }
    public async Task<FluentResults.Result<List<EmployeeDto>>> GetAllAsync(GetEmployeeRecordsCommand command, IUserContext userContext, CancellationToken ct)
    {
        // No right check here, so any user context can list employees.
        _logger.LogDebug("Executing GetAllAsync({0})", command);
        var result = await _handler.GetAllAsync(command);
        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            return result;
        }
        return result;
    }
    public async Task<FluentResults.Result<EmployeeDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct)
    {
        // Reads by id are also open to any user context and are never audited.
        _logger.LogDebug("Executing GetAsync({0})", id);
        var result = await _handler.GetAsync(id);
        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            return result;
        }
        return result;
    }
    public async Task<FluentResults.Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct)
    {
        // Removal needs the Delete flag, which is separate from Create and Edit.
        if (!_rightChecker.HasRight(userContext, UserRightsConstants.Employees, UserRightFlags.Delete))
        {
            return FluentResults.Result.Fail("Common.RightsConflict");
        }
        _logger.LogDebug("Executing RemoveAsync({0})", id);
        var result = await _handler.RemoveAsync(id);
        if (!result.IsSuccess)
        {
            _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            return result;
        }
        // Uses the requested id because a successful remove returns a result without a value.
        _auditLogger.LogAction(userContext, $"Deleted employee; id {id}");
        return result;
    }
}
