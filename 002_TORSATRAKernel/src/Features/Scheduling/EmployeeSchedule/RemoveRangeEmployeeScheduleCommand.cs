/*
 * Record naming a start and end date, a schedule group and an employee, with no schedule type.
 */
namespace TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;

public record RemoveRangeEmployeeScheduleCommand(
    DateOnly StartTimestamp,
    DateOnly EndTimestamp,
    Guid ScheduleGroupId,
    Guid EmployeeId
    );
