/*
 * Record naming one day, a schedule group and an employee, with no schedule type.
 */
namespace TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;

public record RemoveEmployeeScheduleCommand(
    DateOnly Timestamp,
    Guid ScheduleGroupId,
    Guid EmployeeId
    );
