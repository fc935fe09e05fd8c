/*
 * One employee's vacation assignment on one day, with its schedule type. The foreign key ids and
 * the nullable navigations point at the same rows.
 */
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems;
using System;

namespace TORSATRA.Kernel.Features.Scheduling.VacationSchedule;

public class VacationScheduleRecord
{
    public Guid Id { get; set; }
    public DateOnly Timestamp { get; set; }
    public Guid ScheduleTypeId { get; set; }
    public Guid EmployeeId { get; set; }
    public VacationScheduleItemRecord? ScheduleType { get; set; }
    public EmployeeRecord? Employee { get; set; }
}
