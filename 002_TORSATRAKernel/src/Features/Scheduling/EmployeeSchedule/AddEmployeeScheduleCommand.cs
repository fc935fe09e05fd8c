/*
 * Immutable request data holding a date plus group, employee and schedule-type Guids.
 */
namespace TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;

public record AddEmployeeScheduleCommand(DateOnly Timestamp, Guid ScheduleGroupId, Guid EmployeeId, Guid ScheduleTypeId);
