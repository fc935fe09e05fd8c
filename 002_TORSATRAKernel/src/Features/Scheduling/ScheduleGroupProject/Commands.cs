/*
 * Positional records carrying the inputs for adding and removing project links in schedule groups,
 * and for searching available projects.
 */
using TORSATRA.Kernel.Features.Basic.Projects;
using System;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject
{
    /// <summary>
    /// Unlike the employee add command, this one also carries a BranchId.
    /// </summary>
    public record AddScheduleGroupProjectCommand(
        Guid ScheduleGroupId,
        Guid ProjectId,
        Guid DepartmentId,
        Guid BranchId);
    public record RemoveScheduleGroupProjectCommand(
        Guid ScheduleGroupProjectId);

    public record GetAvailibleProjectsCommand(Guid DepartmentId, Guid BranchId, string Keywords);
}
