/*
 * Wraps the handler for callers that carry a user context. Each method forwards to the handler,
 * logs the first error message at debug level on failure and returns the handler's result
 * unchanged. SetAsync and ClearUserRightsAsync first require the caller to hold SystemAdmin on the
 * employees right, and on success they write an audit entry naming the target employee.
 * HasRightAsync checks the caller's own employee id taken from the context.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Application.UserRights;

internal class UserRightsProcessor : IUserRightsProcessor
{
	private readonly IUserRightsHandler _handler;
	private readonly IUserRightChecker _rightChecker;
	private readonly IAuditLogger _auditLogger;
	private readonly ILogger<IUserRightsProcessor> _logger;

	public UserRightsProcessor(IUserRightsHandler handler, IUserRightChecker rightChecker, 
		IAuditLogger auditLogger, ILogger<IUserRightsProcessor> logger)
	{
		_handler = handler;
		_rightChecker = rightChecker;
		_auditLogger = auditLogger;
		_logger = logger;
	}

	public async Task<Result<UserRightsContainerDto>> GetAsync(GetUserRightsCommand command, IUserContext userContext, 
		CancellationToken ct)
	{
		_logger.LogDebug("Executing GetAsync({0})", command);

		var result = await _handler.GetAsync(command);

		if (result.IsFailed)
		{
			// Only the first error is logged; any others stay in the returned result.
			_logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
		}

		return result;
	}

	public async Task<Result<bool>> HasRightAsync(string right, UserRightFlags flag, IUserContext userContext, 
		CancellationToken ct)
	{
		_logger.LogDebug("Executing HasRightAsync({0},{1})", right, flag);

		// The employee id comes from the caller's context, so this answers only for the signed-in
		// employee.
		var result = await _handler.HasRightAsync(userContext.EmployeeId, right, flag);

		if (result.IsFailed)
		{
			_logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
		}

		return result;
	}

    public async Task<Result> SetAsync(SetUserRightsCommand command, IUserContext userContext, CancellationToken ct)
    {
		// ------------------------
		// Only certain employees can change the rights of employees
		// ------------------------

		if (!_rightChecker.HasRight(userContext, UserRightsConstants.Employees, UserRightFlags.SystemAdmin))
		{
			// A refused caller gets a plain message failure, and nothing is logged or audited.
			return Result.Fail("Common.RightsConflict");
		}

		_logger.LogDebug("Executing SetAsync({0})", command);

		var result = await _handler.SetAsync(command);

		if (result.IsFailed)
		{
			_logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
		}
		else
		{
			// The audit entry is written only after the handler reports success, so failed or
			// refused changes leave no audit record.
			_auditLogger.LogAction(userContext,
				$"Changed the user-rights of {command.EmployeeId}, setting {command.Right}, value {command.Flags}");
		}

		return result;
	}

    public async Task<Result<bool>> IsAdministratorRegistered(CancellationToken ct)
    {
		_logger.LogDebug("Executing IsAdministratorRegistered()");

		// Runs without a right check, so any caller can trigger the enable switch in the handler.
		var result = await _handler.IsAdministratorRegistered();

		if (result.IsFailed)
		{
			_logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
		}

		return result;
	}

	public async Task<Result<bool>> ClearUserRightsAsync(ClearUserRightsCommand command, IUserContext userContext, CancellationToken ct)
	{
		// ------------------------
		// Only certain employees can change the rights of employees
		// ------------------------

		if (!_rightChecker.HasRight(userContext, UserRightsConstants.Employees, UserRightFlags.SystemAdmin))
		{
			// The same admin check as in SetAsync guards deletion of all of an employee's rights.
			return Result.Fail("Common.RightsConflict");
		}

		_logger.LogDebug("Executing ClearUserRightsAsync({0})", command);

		var result = await _handler.ClearUserRightsAsync(command);

		if (result.IsFailed)
		{
			_logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
		}
		else
		{
			// Written only on success, which includes clearing an employee who had no entries.
			_auditLogger.LogAction(userContext, $"User rights of {command.EmployeeId} cleared.");
		}

		return result;
	}
}
