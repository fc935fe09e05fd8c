/*
 * Positional records carrying the inputs for listing, adding, editing and removing the schedule
 * groups of a department.
 */
using System;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroups
{
    public record GetScheduleGroupRecordsCommand(
        Guid DepartmentId);

    public record AddScheduleGroupCommand(
        Guid DepartmentId,
        string Name,
        string HtmlColor);
    /// <summary>
    /// Has no DepartmentId field, unlike AddScheduleGroupCommand.
    /// </summary>
    public record EditScheduleGroupCommand(
        Guid Id,
        string Name,
        string HtmlColor);
    public record RemoveScheduleGroupCommand(
        Guid Id);
}
