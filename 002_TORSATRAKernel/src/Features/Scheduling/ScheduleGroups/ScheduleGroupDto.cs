/*
 * Describes a schedule group, its optional department and a display text.
 */
using TORSATRA.Kernel.Features.Basic.Departments;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;

public record ScheduleGroupDto(
    Guid Id,
    string Name,
    bool IsActive,
    Guid DepartmentId,
    DepartmentDto? Department)
{
    /// <summary>
    /// Returns an empty string if Name is null at runtime.
    /// </summary>
    public string DisplayText => Name ?? "";
}
