/*
 * Asks for schedule group records by data filter, with an optional department.
 */
namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;

public record GetScheduleGroupRecordsCommand(
    Shared.General.Enumerations.DataFilter Filter,
    Guid? DepartmentId);
