/*
 * Carries a schedule group's id with its new name, active flag and department.
 */
namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;

public record EditScheduleGroupCommand(
    Guid Id,
    string Name,
    bool IsActive,
    Guid DepartmentId);
