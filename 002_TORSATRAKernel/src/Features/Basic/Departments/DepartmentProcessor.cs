/*
 * Wraps IDepartmentHandler with permission checks, debug logging and audit entries for department
 * operations. Add, edit and remove first ask IUserRightChecker for the matching Departments right.
 * If the right is missing, they return a Common.RightsConflict failure without calling the
 * handler. Every method then forwards to the handler and logs the first error message on failure,
 * and add, edit and remove also write an audit entry with the department id on success. The
 * handler's result is returned unchanged.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Basic.Departments
{
    public class DepartmentProcessor : IDepartmentProcessor
    {
        private readonly IDepartmentHandler _handler;
        private readonly IUserRightChecker _rightChecker;
        private readonly IAuditLogger _auditLogger;
        private readonly ILogger<IDepartmentProcessor> _logger;

        public DepartmentProcessor(IDepartmentHandler handler, IUserRightChecker rightChecker, IAuditLogger auditLogger, ILogger<IDepartmentProcessor> logger)
        {
            _handler = handler;
            _rightChecker = rightChecker;
            _auditLogger = auditLogger;
            _logger = logger;
        }

        /// <summary>
        /// Requires the Create flag. The audit entry takes the Id from the returned DTO, which is
        /// read only when the result succeeded.
        /// </summary>
        public async Task<Result<DepartmentDto>> AddAsync(AddDepartmentCommand command, IUserContext userContext, CancellationToken ct)
        {
            if (!_rightChecker.HasRight(userContext, UserRightsConstants.Departments, UserRightFlags.Create))
            {
                return Result.Fail<DepartmentDto>("Common.RightsConflict");
            }
            _logger.LogDebug("Executing AddAsync({0})", command);
            var result = await _handler.AddAsync(command);
            if (!result.IsSuccess)
            {
                // Only the first error is logged; each failure created in the handler carries
                // exactly one error.
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }
            else
            {
                _auditLogger.LogAction(userContext, $"Created new department; id {result.Value.Id}");
            }
            return result;
        }

        /// <summary>
        /// Requires the Edit flag, and audits with the Id of the updated DTO.
        /// </summary>
        public async Task<Result<DepartmentDto>> EditAsync(EditDepartmentCommand command, IUserContext userContext, CancellationToken ct)
        {
            if (!_rightChecker.HasRight(userContext, UserRightsConstants.Departments, UserRightFlags.Edit))
            {
                return Result.Fail<DepartmentDto>("Common.RightsConflict");
            }
            _logger.LogDebug("Executing EditAsync({0})", command);
            var result = await _handler.EditAsync(command);
            if (!result.IsSuccess)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }
            else
            {
                _auditLogger.LogAction(userContext, $"department branch; id {result.Value.Id}");
            }
            return result;
        }

        /// <summary>
        /// Reads pass straight to the handler, with no right check and no audit entry.
        /// </summary>
        public async Task<Result<List<DepartmentDto>>> GetAllAsync(GetDepartmentRecordsCommand command, IUserContext userContext, CancellationToken ct)
        {
            _logger.LogDebug("Executing GetAllAsync({0})", command);
            var result = await _handler.GetAllAsync(command);
            if (!result.IsSuccess)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }
            return result;
        }

        public async Task<Result<DepartmentDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct)
        {
            _logger.LogDebug("Executing GetAsync({0})", id);
            var result = await _handler.GetAsync(id);
            if (!result.IsSuccess)
            {
                _logger.LogDebug("Execution failed, error: {0}", result.Errors[0].Message);
            }
            return result;
        }

        /// <summary>
        /// Requires the Delete flag. The audit entry uses the requested id, because a successful
        /// delete returns no value.
        /// </summary>
        public async Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct)
        {
            if (!_rightChecker.HasRight(userContext, UserRightsConstants.Departments, UserRightFlags.Delete))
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
                _auditLogger.LogAction(userContext, $"Deleted department; id {id}");
            }
            return result;
        }
    }
}
