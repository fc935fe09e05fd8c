/*
 * Contract for reading vacation schedule items over a date range at three scopes: all employees,
 * one employee, or one department. Each scope takes an optional operationalItem that defaults to
 * null.
 */
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using FluentResults;

namespace TORSATRA.Kernel.Common.Scheduling.Readers;

public interface IVacationScheduleReader
{
    /// <summary>
    /// The result shape matches the dataset argument of
    /// IScheduleMatrixBuilder.MakeVacationSchedule, so a successful value can be passed straight
    /// through.
    /// </summary>
    Task<Result<Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>> GetVacationSchedule(
                                                                                      DateOnly startDate,
                                                                                      DateOnly endDate,
                                                                                      ScheduleItemDto? operationalItem = null);

    /// <summary>
    /// Returns only the inner date → item map, since employeeId already fixes the employee.
    /// </summary>
    Task<Result<Dictionary<DateOnly, ScheduleItemDto>>> GetVacationSchedulePerEmployee(
                                                            Guid employeeId,
                                                            DateOnly startDate,
                                                            DateOnly endDate,
                                                            ScheduleItemDto? operationalItem = null);

    /// <summary>
    /// Same employee → date → item shape as GetVacationSchedule, narrowed by departmentId.
    /// </summary>
    Task<Result<Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>>> GetVacationSchedulePerDepartment(
                                                                                     Guid departmentId,
                                                                                     DateOnly startDate,
                                                                                     DateOnly endDate,
                                                                                     ScheduleItemDto? operationalItem = null);
}
