/*
 * Contract for reading employee schedules at several scopes: one schedule group, a department
 * broken down by group, all employees or one department's employees, and the involvement of one
 * employee or one project. Most members return nested dictionaries keyed by EmployeeDto and/or
 * ScheduleGroupDto with DateOnly at the innermost level. Lookups on those keys match only as far
 * as the DTO types' Equals and GetHashCode allow, so a freshly built DTO may not find an existing
 * entry. Each result is wrapped in a FluentResults Result that must be checked before use.
 */
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using FluentResults;

namespace TORSATRA.Kernel.Common.Scheduling.Readers;

public interface IEmployeeScheduleReader
{
    /// <summary>
    /// Returns the employee → date → item shape for one schedule group. This is the same shape as
    /// the dataset argument of IScheduleMatrixBuilder.MakeEmployeeProjectGroupSchedule.
    /// </summary>
    Task<Result<Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>> GetEmployeeSchedulePerGroup(
                                                                                        Guid scheduleGroupId,
                                                                                        DateOnly startDate,
                                                                                        DateOnly endDate,
                                                                                        ScheduleItemDto? operationalItem = null);

    /// <summary>
    /// Adds a ScheduleGroupDto level above the per-group shape. It matches the dataset argument of
    /// IScheduleMatrixBuilder.MakeEmployeeProjectSchedule.
    /// </summary>
    Task<Result<Dictionary<ScheduleGroupDto, Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>>> GetEmployeeSchedulePerDepartment(
                                                                                                                        Guid departmentId,
                                                                                                                        DateOnly startDate,
                                                                                                                        DateOnly endDate,
                                                                                                                        ScheduleItemDto? operationalItem = null);

    /// <summary>
    /// Same parameters and result shape as GetEmployeeSchedulePerDepartment, so either result can
    /// feed the same consumer without reshaping.
    /// </summary>
    Task<Result<Dictionary<ScheduleGroupDto, Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>>> GetAllEmployeesSchedulePerDepartment(
                                                                                                                Guid departmentId,
                                                                                                                DateOnly startDate,
                                                                                                                DateOnly endDate,
                                                                                                                ScheduleItemDto? operationalItem = null);

    /// <summary>
    /// Takes no group or department id, so the result covers every employee the implementation
    /// returns for the range. Its shape matches the occupationData argument of
    /// MakeEmployeeProjectSchedule.
    /// </summary>
    Task<Result<Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>> GetEmployeeOccupation(
                                                                                        DateOnly startDate,
                                                                                        DateOnly endDate,
                                                                                        ScheduleItemDto? operationalItem = null);

    /// <summary>
    /// Same shape as GetEmployeeOccupation, narrowed by a departmentId.
    /// </summary>
    Task<Result<Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>> GetEmployeeOccupationPerDepartment(
        Guid departmentId,
        DateOnly startDate,
        DateOnly endDate,
        ScheduleItemDto? operationalItem = null);

    /// <summary>
    /// Inverts the nesting for one employee: keyed by ScheduleGroupDto, then date. A bool flag
    /// replaces operationalItem and defaults to false.
    /// </summary>
    Task<Result<Dictionary<ScheduleGroupDto, Dictionary<DateOnly, ScheduleItemDto>>>> GetEmployeeInvolvement(
                                                                                            Guid employeeId,
                                                                                            DateOnly startDate,
                                                                                            DateOnly endDate,
                                                                                            bool withVacationAndYearItems = false);

    /// <summary>
    /// Keyed by employee for one project. Like the employee involvement method, it uses the bool
    /// flag, defaulting to false, instead of operationalItem.
    /// </summary>
    Task<Result<Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>> GetProjectInvolvement(
                                                                                        Guid projectId,
                                                                                        DateOnly startDate,
                                                                                        DateOnly endDate,
                                                                                        bool withVacationAndYearItems = false);
}
