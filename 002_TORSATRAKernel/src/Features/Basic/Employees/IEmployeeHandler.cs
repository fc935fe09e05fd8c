/*
 * Declares the employee operations, each called with only a command or an id. Every method returns
 * a FluentResults result that holds either the employee data or the errors.
 */
using FluentResults;

namespace TORSATRA.Kernel.Features.Basic.Employees
{
    public interface IEmployeeHandler
    {
        Task<Result<EmployeeDto>> AddAsync(AddEmployeeCommand command);
        Task<Result<EmployeeDto>> EditAsync(EditEmployeeCommand command);
        Task<Result> RemoveAsync(Guid id);

        // ✅ Queries
        Task<Result<EmployeeDto>> GetAsync(Guid id);
        Task<Result<List<EmployeeDto>>> GetAllAsync(GetEmployeeRecordsCommand command);
    }
}
