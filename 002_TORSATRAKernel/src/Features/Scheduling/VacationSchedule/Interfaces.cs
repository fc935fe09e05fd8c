/*
 * Declares two matching contracts for vacation schedule entries: a handler that takes only
 * commands, and a processor that takes the same commands plus an IUserContext and a
 * CancellationToken. Entries can be added for one date or a range, and read back over a range by
 * employee or by department. They can be removed singly by id, or by employee and range. All
 * outcomes are FluentResults results.
 */
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TORSATRA.Kernel.Features.Scheduling.VacationSchedule
{
    public interface IVacationScheduleHandler
    {
        Task<Result<VacationScheduleDto>> AddAsync(AddVacationScheduleCommand command);
        /// <summary>
        /// Returns one Result wrapping a list, so success or failure is reported for the whole call
        /// rather than per date.
        /// </summary>
        Task<Result<List<VacationScheduleDto>>> AddRangeAsync(AddRangeVacationScheduleCommand command);

        Task<Result<List<VacationScheduleDto>>> GetRangeByEmployeeAsync(GetRangeVacationScheduleByEmployeeCommand command);
        Task<Result<List<VacationScheduleDto>>> GetRangeByDepartmentAsync(GetRangeVacationScheduleByDepartmentCommand command);
        Task<Result> RemoveAsync(RemoveVacationScheduleCommand command);
        Task<Result> RemoveRangeAsync(RemoveRangeVacationScheduleCommand command);
    }

    public interface IVacationScheduleProcessor
    {
        Task<Result<VacationScheduleDto>> AddAsync(AddVacationScheduleCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<List<VacationScheduleDto>>> AddRangeAsync(AddRangeVacationScheduleCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<List<VacationScheduleDto>>> GetRangeByEmployeeAsync(GetRangeVacationScheduleByEmployeeCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<List<VacationScheduleDto>>> GetRangeByDepartmentAsync(GetRangeVacationScheduleByDepartmentCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result> RemoveAsync(RemoveVacationScheduleCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result> RemoveRangeAsync(RemoveRangeVacationScheduleCommand command, IUserContext userContext, CancellationToken ct);
    }
}
