/*
 * Positional records: one pairs a date span with schedule group, employee and schedule type; the
 * other pairs a date span with a department.
 */
namespace TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;

public record AddRangeEmployeeScheduleCommand(
    DateOnly StartTimestamp,
    DateOnly EndTimestamp,
    Guid ScheduleGroupId,
    Guid EmployeeId,
    Guid ScheduleTypeId
);

public record GetEmployeeScheduleByDepartmentCommand(
    DateOnly StartTimestamp,
    DateOnly EndTimestamp,
    Guid DepartmentId
);
