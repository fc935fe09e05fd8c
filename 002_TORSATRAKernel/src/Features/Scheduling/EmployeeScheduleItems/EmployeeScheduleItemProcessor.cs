using TORSATRA.Kernel.Context;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems
{
    /// <summary>
    /// Wraps the schedule item handler with a write-rights check, debug logging and an audit entry;
    /// reads need no right.
    /// </summary>
    internal class EmployeeScheduleItemProcessor : IEmployeeScheduleItemProcessor
    {
        private readonly IEmployeeScheduleItemHandler _handler;
        private readonly IUserRightChecker _rightChecker;
        private readonly IAuditLogger _auditLogger;
        private readonly ILogger<IEmployeeScheduleItemProcessor> _logger;

        /// <summary>
        /// Constructor
        /// </summary>
        public EmployeeScheduleItemProcessor(IEmployeeScheduleItemHandler handler, IUserRightChecker rightChecker,
            IAuditLogger auditLogger, ILogger<IEmployeeScheduleItemProcessor> logger)
        {
            _handler = handler;
            _rightChecker = rightChecker;
            _auditLogger = auditLogger;
            _logger = logger;
        }

        /// <summary>
        /// Add a new schedule item
        /// </summary>
        /// <param name="command">Command containing new properties</param>
        /// <param name="userContext">Context in which the call is made</param>
        /// <returns>Result with dto or with errors if not succeeded. Requires rights write</returns>
        public async Task<Result<ScheduleItemDto>> AddAsync(AddScheduleItemCommand command, IUserContext userContext, CancellationToken ct)
        {
            // Rights are checked before anything is logged or handed to the handler, so a refused
            // call leaves no debug or audit trace.
            if (!_rightChecker.HasRight(userContext, UserRightsConstants.EmployeeProjectScheduleItems, UserRightFlags.Edit))
            {
                return Result.Fail("Common.RightsConflict");
            }

            _logger.LogDebug("Executing AddAsync({0})", command);
            var result = await _handler.AddAsync(command);
            if (!result.IsSuccess)
            {
                // Only the first error is logged; a failed result is assumed to carry at least one
                // error.
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }
            else
            {
                // The audit entry is written only after the handler succeeded, so failed attempts
                // are never audited.
                _auditLogger.LogAction(userContext, $"Created new employee-project schedule item; id {result.Value.Id}");
            }
            return result;
        }

        /// <summary>
        /// Edit an entity
        /// </summary>
        /// <param name="command">Command containing changed properties</param>
        /// <param name="userContext">Context in which the call is made</param>
        /// <returns>Result with dto or with errors if not succeeded. Requires rights write</returns>
        public async Task<Result<ScheduleItemDto>> EditAsync(EditScheduleItemCommand command, IUserContext userContext, CancellationToken ct)
        {
            // Same write right as adding; there is no separate edit right.
            if (!_rightChecker.HasRight(userContext, UserRightsConstants.EmployeeProjectScheduleItems, UserRightFlags.Edit))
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
                _auditLogger.LogAction(userContext, $"Changed employee-project schedule item; id {result.Value.Id}");
            }
            return result;
        }

        /// <summary>
        /// Get list of all schedule items
        /// </summary>
        /// <param name="userContext">Context in which the call is made</param>
        /// <returns>List of DTO's</returns>
        public async Task<Result<List<ScheduleItemDto>>> GetAllAsync(IUserContext userContext, CancellationToken ct)
        {
            // Unlike the write operations, listing is open to any caller and is never audited.
            _logger.LogDebug("Executing GetAllAsync()");
            var result = await _handler.GetAllAsync();
            if (!result.IsSuccess)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }
            return result;
        }

        /// <summary>
        /// Get a single schedule item
        /// </summary>
        /// <param name="id">Id of the entity</param>
        /// <param name="userContext">Context in which the call is made</param>
        /// <returns>Result with dto</returns>
        public async Task<Result<ScheduleItemDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct)
        {
            // Reading a single item is not rights-checked either.
            _logger.LogDebug("Executing GetAsync({0})", id);
            var result = await _handler.GetAsync(id);
            if (!result.IsSuccess)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }
            return result;
        }

        /// <summary>
        /// Delete a schedule item, requires write rights
        /// </summary>
        public async Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct)
        {
            if (!_rightChecker.HasRight(userContext, UserRightsConstants.EmployeeProjectScheduleItems, UserRightFlags.Edit))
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
                // The id comes from the request, not from the result, because a plain Result
                // carries no value.
                _auditLogger.LogAction(userContext, $"Deleted employee-project schedule item; id {id}");
            }
            return result;
        }
    }
}
