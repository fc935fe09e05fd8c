/*
 * Declares the same five employee operations as the handler contract, but every method also takes
 * the caller's user context and a cancellation token. Each outcome, whether one employee, a list
 * or plain success, comes back wrapped in a FluentResults result.
 */
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Basic.Employees
{
    public interface IEmployeeProcessor
    {
        Task<Result<EmployeeDto>> AddAsync(AddEmployeeCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<EmployeeDto>> EditAsync(EditEmployeeCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct);

        // ✅ Queries
        Task<Result<EmployeeDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct);
        /// <summary>
        /// The list query takes its inputs in a command object rather than an id, so any new
        /// listing parameter belongs on GetEmployeeRecordsCommand.
        /// </summary>
        Task<Result<List<EmployeeDto>>> GetAllAsync(GetEmployeeRecordsCommand command, IUserContext userContext, CancellationToken ct);
    }
}
