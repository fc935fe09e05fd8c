/*
 * Declares the asynchronous operations for linking employees to schedule groups and for querying
 * those links by group, employee or department. It also lists the employees available for a
 * department. Every call takes the caller's IUserContext and a CancellationToken, and reports its
 * outcome as a FluentResults result rather than by throwing.
 */
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee
{
    public interface IScheduleGroupEmployeeProcessor
    {
        /// <summary>
        /// On success the Value holds the created link. Check IsSuccess before reading Value,
        /// because FluentResults throws when Value is read on a failed result.
        /// </summary>
        Task<Result<ScheduleGroupEmployeeDto>> AddAsync(AddScheduleGroupEmployeeCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result> RemoveAsync(RemoveScheduleGroupEmployeeCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<ScheduleGroupEmployeeDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct);
        Task<Result<List<ScheduleGroupEmployeeDto>>> GetByScheduleGroupAsync(Guid scheduleGroupId, IUserContext userContext, CancellationToken ct);
        Task<Result<List<ScheduleGroupEmployeeDto>>> GetByEmployeeAsync(Guid employeeId, IUserContext userContext, CancellationToken ct);
        Task<Result<List<ScheduleGroupEmployeeDto>>> GetByDepartmentAsync(Guid departmentId, IUserContext userContext, CancellationToken ct);

        Task<Result<List<EmployeeDto>>> GetAvailibleEmployees(GetAvailibleEmployeesCommand command, IUserContext userContext, CancellationToken ct);

    }
}
