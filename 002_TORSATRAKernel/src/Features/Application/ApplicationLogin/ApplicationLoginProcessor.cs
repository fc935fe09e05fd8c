/*
 * Wraps the login handler with right checks, debug logging and audit entries. Operations on
 * employees' logins require the Employees edit right from the caller's user context; without it
 * they fail with a plain rights-conflict message before the handler runs. Login, guid checking and
 * guid redemption run without a right check. Successful changes are written to the audit log, and
 * the debug messages replace the arguments of calls that carry passwords or guids with asterisks.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Application.ApplicationLogin
{
    public class ApplicationLoginProcessor : IApplicationLoginProcessor
    {
        private readonly IApplicationLoginHandler _handler;
        private readonly IUserRightChecker _rightChecker;
        private readonly IAuditLogger _auditLogger;
        private readonly ILogger<IApplicationLoginProcessor> _logger;

        public ApplicationLoginProcessor(IApplicationLoginHandler handler, IUserRightChecker rightChecker, IAuditLogger auditLogger, ILogger<IApplicationLoginProcessor> logger)
        {
            _handler = handler;
            _rightChecker = rightChecker;
            _auditLogger = auditLogger;
            _logger = logger;
        }

        /// <summary>
        /// Login has no right check and needs no user context. The command is not logged, which
        /// keeps the password out of the debug output.
        /// </summary>
        public async Task<Result<LoginDto>> LoginAsync(LoginCommand command, CancellationToken ct)
        {
            _logger.LogDebug("Executing LoginAsync(*******)");

            var result = await _handler.LoginAsync(command);
            if (!result.IsSuccess)
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

            return result;
        }

        public async Task<Result<string>> CreateMagicGuidAsync(CreateMagicGuidCommand command, IUserContext? userContext, CancellationToken ct)
        {
            // A denied caller gets a plain string error and leaves no debug or audit entry.
            if (!_rightChecker.HasRight(userContext, UserRightsConstants.Employees, UserRightFlags.Edit))
                return Result.Fail<string>("Common.RightsConflict");
            
            _logger.LogDebug("Executing CreateMagicGuidAsync({0})", command);

            var result = await _handler.CreateMagicGuidAsync(command);
            if (!result.IsSuccess)
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            else
            {
                // The action is audited only on success, with the acting user context.
                _auditLogger.LogAction(userContext, $"Magic guid created for employee {command.EmployeeId}");
            }

            return result;
        }

        public async Task<Result<bool>> CheckMagicGuid(CheckMagicGuidCommand command, CancellationToken ct)
        {
            _logger.LogDebug("Executing CheckMagicGuid(******)");
            return await _handler.CheckMagicGuid(command);
        }

        public async Task<Result> SetByMagicGuidAsync(SetByMagicGuidCommand command, CancellationToken ct)
        {
            _logger.LogDebug("Executing SetByMagicGuidAsync(******)");

            var result = await _handler.SetByMagicGuidAsync(command);
            if (!result.IsSuccess)
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            else
            {
                // The audit entry has a null user context because redemption takes none.
                _auditLogger.LogAction(null, "Login setup by magic guid.");
            }

            return result;
        }

        public async Task<Result<List<UserLoginRecordDto>>> GetAuthorizedUsersAsync(IUserContext? userContext, CancellationToken ct)
        {
            // Listing also requires the edit right, not a read right.
            if (!_rightChecker.HasRight(userContext, UserRightsConstants.Employees, UserRightFlags.Edit))
                return Result.Fail<List<UserLoginRecordDto>>("Common.RightsConflict");

            _logger.LogDebug("Executing GetAuthorizedUsersAsync()");

            var result = await _handler.GetAuthorizedUsersAsync();
            if (!result.IsSuccess)
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

            return result;
        }

        public async Task<Result<bool>> RemoveLoginCredentialsAsync(RemoveLoginCredentialsCommand command, IUserContext? userContext, CancellationToken ct)
        {
            if (!_rightChecker.HasRight(userContext, UserRightsConstants.Employees, UserRightFlags.Edit))
                return Result.Fail<bool>("Common.RightsConflict");

            _logger.LogDebug("Executing RemoveLoginCredentialsAsync({0})", command);

            var result = await _handler.RemoveLoginCredentialsAsync(command);
            if (!result.IsSuccess)
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            else
            {
                // This is audited even when the result is false and nothing was deleted, because
                // that still counts as a success.
                _auditLogger.LogAction(userContext, $"Login credentials removed of {command.EmployeeId}");
            }
            return result;
        }

        public async Task<Result<bool>> IsUserLoginEnabledAsync(CanUserLoginCommand command, IUserContext? userContext, CancellationToken ct)
        {
            if (!_rightChecker.HasRight(userContext, UserRightsConstants.Employees, UserRightFlags.Edit))
                return Result.Fail<bool>("Common.RightsConflict");

            _logger.LogDebug("Executing IsUserLoginEnabledAsync({0})", command);

            // This check only reads data, so no audit entry is written.
            var result = await _handler.IsUserLoginEnabledAsync(command);
            if (!result.IsSuccess)
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);

            return result;
        }
    }
}
