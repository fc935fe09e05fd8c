/*
 * Carries the name and owning department for a new schedule group.
 */
namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;

public record AddScheduleGroupCommand(
    string Name,
    Guid DepartmentId);
