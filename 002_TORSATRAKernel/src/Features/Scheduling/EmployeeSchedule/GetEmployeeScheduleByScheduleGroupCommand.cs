/*
 * Record carrying a start and end date plus a schedule group identifier.
 */
namespace TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;

public record GetEmployeeScheduleByScheduleGroupCommand(
    DateOnly StartTimestamp,
    DateOnly EndTimestamp,
    Guid ScheduleGroupId
);
