/*
 * Declares employee schedule operations: add one entry or a range of entries, read ranges by
 * schedule group or by department, and remove one entry or a range. Every call takes a single
 * command object and returns a result.
 */
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule
{
    public interface IEmployeeScheduleHandler
    {
        Task<Result<EmployeeScheduleDto>> AddAsync(AddEmployeeScheduleCommand command);
        /// <summary>
        /// The range variant returns a list of created entries, while the single add returns one
        /// entry.
        /// </summary>
        Task<Result<List<EmployeeScheduleDto>>> AddRangeAsync(AddRangeEmployeeScheduleCommand command);

        Task<Result<List<EmployeeScheduleDto>>> GetRangeByScheduleGroupAsync(GetEmployeeScheduleByScheduleGroupCommand command);
        Task<Result<List<EmployeeScheduleDto>>> GetRangeByDepartmentAsync(GetEmployeeScheduleByDepartmentCommand command);

        Task<Result> RemoveAsync(RemoveEmployeeScheduleCommand command);
        Task<Result> RemoveRangeAsync(RemoveRangeEmployeeScheduleCommand command);
    }
}
