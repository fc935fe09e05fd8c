/*
 * Declares schedule group membership operations: add and remove through commands, a read by id,
 * and lists filtered by schedule group, employee or department. No edit method is declared, so
 * changing a membership means removing it and adding a new one.
 */
using TORSATRA.Kernel.Features.Basic.Employees;
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee
{
    public interface IScheduleGroupEmployeeHandler
    {
        Task<Result<ScheduleGroupEmployeeDto>> AddAsync(AddScheduleGroupEmployeeCommand command);
        Task<Result> RemoveAsync(RemoveScheduleGroupEmployeeCommand command);

        // Queries
        Task<Result<ScheduleGroupEmployeeDto>> GetAsync(Guid id);

        Task<Result<List<ScheduleGroupEmployeeDto>>> GetByScheduleGroupAsync(Guid scheduleGroupId);

        Task<Result<List<ScheduleGroupEmployeeDto>>> GetByEmployeeAsync(Guid employeeId);

        Task<Result<List<ScheduleGroupEmployeeDto>>> GetByDepartmentAsync(Guid departmentId);

        /// <summary>
        /// Unlike the other reads, this one returns EmployeeDto from the employee feature rather
        /// than membership records, and takes its criteria in a command.
        /// </summary>
        Task<Result<List<EmployeeDto>>> GetAvailibleEmployees(GetAvailibleEmployeesCommand command);
    }
}
