/*
 * Wraps the handler with rights checks, debug logging and audit entries, and is the layer callers
 * reach with a user context. Write operations first ask the right checker for the matching flag on
 * the VacationScheduleItems right. If the flag is missing, they return Common.RightsConflict
 * without calling the handler, while the two reads skip this check entirely. After the handler
 * call, a failure logs its first error message at debug level, and a successful write adds one
 * audit entry naming the item id. The handler's result is returned unchanged.
 */
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using TORSATRA.Kernel.Context;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems
{
    public class VacationScheduleItemProcessor : IVacationScheduleItemProcessor
    {
        private readonly IVacationScheduleItemHandler _handler;
        private readonly IUserRightChecker _rightChecker;
        private readonly IAuditLogger _auditLogger;
        private readonly ILogger<IVacationScheduleItemProcessor> _logger;

        public VacationScheduleItemProcessor(
            IVacationScheduleItemHandler handler,
            IUserRightChecker rightChecker,
            IAuditLogger auditLogger,
            ILogger<IVacationScheduleItemProcessor> logger)
        {
            _handler = handler;
            _rightChecker = rightChecker;
            _auditLogger = auditLogger;
            _logger = logger;
        }

        public async Task<Result<ScheduleItemDto>> AddAsync(AddScheduleItemCommand command, IUserContext userContext, CancellationToken ct)
        {
            // Add requires the Create flag, edit the Edit flag and remove the Delete flag.
            if (!_rightChecker.HasRight(userContext, UserRightsConstants.VacationScheduleItems, UserRightFlags.Create))
                return Result.Fail("Common.RightsConflict");

            _logger.LogDebug("Executing AddAsync({0})", command);

            var result = await _handler.AddAsync(command);

            // Every failure the handler returns comes from Result.Fail with an error, so Errors[0]
            // is present on this path.
            if (!result.IsSuccess)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }
            else
            {
                // Only successful writes are audited, and the id is taken from the DTO the handler
                // returned.
                _auditLogger.LogAction(userContext, $"Created new vacation schedule item; id {result.Value.Id}");
            }

            return result;
        }

        public async Task<Result<ScheduleItemDto>> EditAsync(EditScheduleItemCommand command, IUserContext userContext, CancellationToken ct)
        {
            if (!_rightChecker.HasRight(userContext, UserRightsConstants.VacationScheduleItems, UserRightFlags.Edit))
                return Result.Fail("Common.RightsConflict");

            _logger.LogDebug("Executing EditAsync({0})", command);

            var result = await _handler.EditAsync(command);

            if (!result.IsSuccess)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }
            else
            {
                _auditLogger.LogAction(userContext, $"Changed vacation schedule item; id {result.Value.Id}");
            }

            return result;
        }

        /// <summary>
        /// Reads have no rights check, so they go straight to the handler.
        /// </summary>
        public async Task<Result<List<ScheduleItemDto>>> GetAllAsync(IUserContext userContext, CancellationToken ct)
        {
            _logger.LogDebug("Executing GetAllAsync()");

            var result = await _handler.GetAllAsync();

            if (!result.IsSuccess)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }

            return result;
        }

        public async Task<Result<ScheduleItemDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct)
        {
            _logger.LogDebug("Executing GetAsync({0})", id);

            var result = await _handler.GetAsync(id);

            if (!result.IsSuccess)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }

            return result;
        }

        public async Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct)
        {
            if (!_rightChecker.HasRight(userContext, UserRightsConstants.VacationScheduleItems, UserRightFlags.Delete))
                return Result.Fail("Common.RightsConflict");

            _logger.LogDebug("Executing RemoveAsync({0})", id);

            var result = await _handler.RemoveAsync(id);

            if (!result.IsSuccess)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }
            else
            {
                // The audit line uses the id passed in, because a removal returns no DTO.
                _auditLogger.LogAction(userContext, $"Deleted vacation schedule item; id {id}");
            }

            return result;
        }
    }
}
