/*
 * Wraps the schedule group handler with rights checks, debug logging and audit entries. Add, edit
 * and remove first require the Edit flag on the employee project schedule right, and without it
 * they fail with the Common.RightsConflict key and never call the handler; the two reads go
 * straight to the handler. Each call logs its input and, on failure, the first error message;
 * successful writes also record an audit entry naming the affected group id. Handler results are
 * returned unchanged.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroups
{
    internal class ScheduleGroupProcessor : IScheduleGroupProcessor
    {
        private readonly IScheduleGroupHandler _handler;
        private readonly IUserRightChecker _rightChecker;
        private readonly IAuditLogger _auditLogger;
        private readonly ILogger<IScheduleGroupProcessor> _logger;

        public ScheduleGroupProcessor(IScheduleGroupHandler handler, IUserRightChecker rightChecker, IAuditLogger auditLogger, ILogger<IScheduleGroupProcessor> logger)
        {
            _handler = handler;
            _rightChecker = rightChecker;
            _auditLogger = auditLogger;
            _logger = logger;
        }

        public async Task<Result<ScheduleGroupDto>> AddAsync(AddScheduleGroupCommand command, IUserContext userContext, CancellationToken ct)
        {
            // The rights failure is built from a plain message key, not through ApplicationError
            // like the handler's failures.
            if (!_rightChecker.HasRight(userContext, UserRightsConstants.EmployeeProjectSchedule, UserRightFlags.Edit))
            {
                return Result.Fail<ScheduleGroupDto>("Common.RightsConflict");
            }

            // This is logged only after the rights check passes, so refused calls leave no debug
            // trace here.
            _logger.LogDebug("Executing AddAsync({0})", command);

            var result = await _handler.AddAsync(command);
            if (result.IsFailed)
            {
                // Every failing path in the handler builds its result with one error, so Errors[0]
                // exists here.
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }
            else
            {
                // Audit entries are written only for successful changes, and Value is read only in
                // this branch because FluentResults throws when Value is read on a failed result.
                _auditLogger.LogAction(userContext, $"Created new projectgroup item; id {result.Value.Id}");
            }

            return result;
        }

        public async Task<Result<ScheduleGroupDto>> EditAsync(EditScheduleGroupCommand command, IUserContext userContext, CancellationToken ct)
        {
            if (!_rightChecker.HasRight(userContext, UserRightsConstants.EmployeeProjectSchedule, UserRightFlags.Edit))
            {
                return Result.Fail<ScheduleGroupDto>("Common.RightsConflict");
            }

            _logger.LogDebug("Executing EditAsync({0})", command);

            var result = await _handler.EditAsync(command);
            if (result.IsFailed)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }
            else
            {
                _auditLogger.LogAction(userContext, $"Changed projectgroup item; id {result.Value.Id}");
            }

            return result;
        }

        /// <summary>
        /// Reads take no rights check and write no audit entry; the user context is not used.
        /// </summary>
        public async Task<Result<List<ScheduleGroupDto>>> GetAllAsync(GetScheduleGroupRecordsCommand command, IUserContext userContext, CancellationToken ct)
        {
            _logger.LogDebug("Executing GetAllAsync({0})", command);

            var result = await _handler.GetAllAsync(command);
            if (result.IsFailed)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }

            return result;
        }

        public async Task<Result<ScheduleGroupDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct)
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
            if (!_rightChecker.HasRight(userContext, UserRightsConstants.EmployeeProjectSchedule, UserRightFlags.Edit))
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
                // The audit entry uses the requested id, since a removal returns no DTO.
                _auditLogger.LogAction(userContext, $"Deleted projectgroup item; id {id}");
            }

            return result;
        }
    }
}
