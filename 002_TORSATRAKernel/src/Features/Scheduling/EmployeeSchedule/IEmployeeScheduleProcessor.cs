/*
 * Mirrors the employee schedule handler contract, with the caller's user context and a
 * cancellation token added to every method. Adding and reading return schedule entries inside a
 * result, while removal returns a plain result that reports only success or errors. No edit
 * operation is declared, so changing an entry is done by removing it and adding another.
 */
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule
{
    public interface IEmployeeScheduleProcessor
    {
        Task<Result<EmployeeScheduleDto>> AddAsync(AddEmployeeScheduleCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<List<EmployeeScheduleDto>>> AddRangeAsync(AddRangeEmployeeScheduleCommand command, IUserContext userContext, CancellationToken ct);

        Task<Result<List<EmployeeScheduleDto>>> GetRangeByScheduleGroupAsync(GetEmployeeScheduleByScheduleGroupCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<List<EmployeeScheduleDto>>> GetRangeByDepartmentAsync(GetEmployeeScheduleByDepartmentCommand command, IUserContext userContext, CancellationToken ct);

        /// <summary>
        /// Removal takes a command object rather than a bare id, unlike the basic entity contracts,
        /// so its inputs are defined by RemoveEmployeeScheduleCommand.
        /// </summary>
        Task<Result> RemoveAsync(RemoveEmployeeScheduleCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result> RemoveRangeAsync(RemoveRangeEmployeeScheduleCommand command, IUserContext userContext, CancellationToken ct);
    }
}
