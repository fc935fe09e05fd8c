/*
 * Positional records carrying the inputs for adding and removing employees in schedule groups, and
 * for searching available employees.
 */
using TORSATRA.Kernel.Features.Basic.Employees;
using System;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee
{
    public record AddScheduleGroupEmployeeCommand(
        Guid ScheduleGroupId,
        Guid EmployeeId,
        Guid DepartmentId);
    public record RemoveScheduleGroupEmployeeCommand(
        Guid ScheduleGroupEmployeeId);

    /// <summary>
    /// Keywords is passed on as given, because the record itself trims or checks nothing.
    /// </summary>
    public record GetAvailibleEmployeesCommand(Guid DepartmentId, string Keywords);
}
