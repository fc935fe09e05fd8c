/*
 * Positional records carrying the inputs for reading, adding and removing vacation schedule
 * entries. Each works on either a single date or a FromDate to ToDate range, per employee or per
 * department.
 */
using System;

namespace TORSATRA.Kernel.Features.Scheduling.VacationSchedule
{
    public record GetRangeVacationScheduleByEmployeeCommand(
        Guid DepartmentId,
        Guid EmployeeId,
        DateOnly FromDate,
        DateOnly ToDate);

    public record GetRangeVacationScheduleByDepartmentCommand(
        Guid DepartmentId,
        DateOnly FromDate,
        DateOnly ToDate);

    public record AddVacationScheduleCommand(
        Guid EmployeeId,
        Guid ScheduleItemId,
        Guid DepartmentId,
        DateOnly Date);

    /// <summary>
    /// The record enforces no order between FromDate and ToDate, so a reversed range is passed on
    /// unchanged to whatever consumes it.
    /// </summary>
    public record AddRangeVacationScheduleCommand(
        Guid EmployeeId,
        Guid ScheduleItemId,
        Guid DepartmentId,
        DateOnly FromDate,
        DateOnly ToDate);

    public record RemoveVacationScheduleCommand(
        Guid Id);

    public record RemoveRangeVacationScheduleCommand(
        Guid EmployeeId,
        DateOnly FromDate,
        DateOnly ToDate);
}
