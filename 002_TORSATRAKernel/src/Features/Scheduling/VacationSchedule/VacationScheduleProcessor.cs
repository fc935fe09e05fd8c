/*
 * Puts user-right checks, debug logging and audit entries around a vacation schedule handler.
 * Every method logs the command, awaits the matching handler call, logs the first error on failure
 * and returns the handler's result unchanged. The add methods first require the Create flag and
 * the remove methods the Delete flag on the vacation schedule right. If the flag is missing they
 * return a "Common.RightsConflict" failure without calling the handler, and they write an audit
 * line only after a successful call. The two read methods skip both the right check and the audit.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.VacationSchedule
{
    public class VacationScheduleProcessor : IVacationScheduleProcessor
    {
        /// <summary>
        /// Does the actual storage work; every public method here delegates to one of its methods.
        /// </summary>
        private readonly IVacationScheduleHandler _handler;

        private readonly IUserRightChecker _rightChecker;

        /// <summary>
        /// Receives one human-readable line per successful create or remove, tied to the acting
        /// user's context.
        /// </summary>
        private readonly IAuditLogger _auditLogger;

        /// <summary>
        /// Typed on the interface rather than the class, so log entries are categorised under the
        /// interface's name.
        /// </summary>
        private readonly ILogger<IVacationScheduleProcessor> _logger;

        public VacationScheduleProcessor(
            IVacationScheduleHandler handler,
            IUserRightChecker rightChecker,
            IAuditLogger auditLogger,
            ILogger<IVacationScheduleProcessor> logger)
        {
            _handler = handler;
            _rightChecker = rightChecker;
            _auditLogger = auditLogger;
            _logger = logger;
        }

        public async Task<Result<VacationScheduleDto>> AddAsync(
            AddVacationScheduleCommand command,
            IUserContext userContext,
            CancellationToken ct)
        {
            // A denied request returns before any logging, so it leaves neither a debug line nor
            // an audit entry.
            if (!_rightChecker.HasRight(
                userContext,
                UserRightsConstants.VacationSchedule,
                UserRightFlags.Create))
            {
                return Result.Fail("Common.RightsConflict");
            }

            // The command is rendered through the positional {0} placeholder, so what appears in
            // the log depends on the command type's string form.
            _logger.LogDebug("Executing AddAsync({0})", command);

            var result = await _handler.AddAsync(command);

            if (!result.IsSuccess)
            {
                // Only the first error is written to the log, but the full error list still
                // reaches the caller through the returned result.
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }
            else
            {
                // The timestamp comes from the handler's returned value, not from the command, so
                // the audit records what was actually stored.
                _auditLogger.LogAction(
                    userContext,
                    $"Created vacation schedule record {result.Value.Timestamp} for employee {command.EmployeeId}");
            }

            return result;
        }

        public async Task<Result<List<VacationScheduleDto>>> AddRangeAsync(
            AddRangeVacationScheduleCommand command,
            IUserContext userContext,
            CancellationToken ct)
        {
            if (!_rightChecker.HasRight(
                userContext,
                UserRightsConstants.VacationSchedule,
                UserRightFlags.Create))
            {
                return Result.Fail("Common.RightsConflict");
            }

            _logger.LogDebug("Executing AddRangeAsync({0})", command);

            var result = await _handler.AddRangeAsync(command);

            if (!result.IsSuccess)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }
            else
            {
                // The audit text is built from the command's requested range rather than the
                // returned list, so it is written on success even if that list is empty.
                _auditLogger.LogAction(
                    userContext,
                    $"Created vacation schedule records {command.StartTimestamp} till {command.EndTimestamp} for employee {command.EmployeeId}");
            }

            return result;
        }

        public async Task<Result<List<VacationScheduleDto>>> GetRangeByDepartmentAsync(
            GetRangeVacationScheduleByDepartmentCommand command,
            IUserContext userContext,
            CancellationToken ct)
        {
            // No right check is made here, so this read succeeds for any user context the caller
            // passes.
            _logger.LogDebug("Executing GetRangeByDepartmentAsync({0})", command);

            var result = await _handler.GetRangeByDepartmentAsync(command);

            if (!result.IsSuccess)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }

            return result;
        }

        public async Task<Result<List<VacationScheduleDto>>> GetRangeByEmployeeAsync(
            GetRangeVacationScheduleByEmployeeCommand command,
            IUserContext userContext,
            CancellationToken ct)
        {
            // Also unchecked, and the user context is not used anywhere in this method.
            _logger.LogDebug("Executing GetRangeByEmployeeAsync({0})", command);

            var result = await _handler.GetRangeByEmployeeAsync(command);
            
            if (!result.IsSuccess)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }

            return result;
        }

        public async Task<Result> RemoveAsync(
            RemoveVacationScheduleCommand command,
            IUserContext userContext,
            CancellationToken ct)
        {
            // Removal needs the Delete flag, which is a separate flag from the Create flag used by
            // the add methods.
            if (!_rightChecker.HasRight(
                userContext,
                UserRightsConstants.VacationSchedule,
                UserRightFlags.Delete))
            {
                return Result.Fail("Common.RightsConflict");
            }

            _logger.LogDebug("Executing RemoveAsync({0})", command);

            var result = await _handler.RemoveAsync(command);

            if (!result.IsSuccess)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }
            else
            {
                // The plain Result carries no value, so the audit line can only describe the
                // record through the command's timestamp and employee id.
                _auditLogger.LogAction(
                    userContext,
                    $"Removed vacation schedule record {command.Timestamp} for employee {command.EmployeeId}");
            }

            return result;
        }

        public async Task<Result> RemoveRangeAsync(
            RemoveRangeVacationScheduleCommand command,
            IUserContext userContext,
            CancellationToken ct)
        {
            if (!_rightChecker.HasRight(
                userContext,
                UserRightsConstants.VacationSchedule,
                UserRightFlags.Delete))
            {
                return Result.Fail("Common.RightsConflict");
            }

            _logger.LogDebug("Executing RemoveRangeAsync({0})", command);

            var result = await _handler.RemoveRangeAsync(command);

            if (!result.IsSuccess)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }
            else
            {
                // The range is logged as requested, without a count of how many records were
                // removed.
                _auditLogger.LogAction(
                    userContext,
                    $"Removed vacation schedule records {command.StartTimestamp} till {command.EndTimestamp} for employee {command.EmployeeId}");
            }

            return result;
        }
    }
}
