/*
 * Maps project link records to DTOs in two ways. One maps a loaded object in memory. The other is
 * a query projection that Entity Framework can translate, so only the selected columns are read.
 * Both build the same shape, so a change to one must be mirrored in the other.
 */
using TORSATRA.Kernel.Features.Basic.Branches;
using TORSATRA.Kernel.Features.Basic.Projects;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;
using System.Linq;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;

public static class ScheduleGroupProjectProjections
{
    /// <summary>
    /// Relies on whatever navigations are already loaded. If Project was not loaded, the DTO gets a
    /// null project, and the same holds for a missing Branch.
    /// </summary>
    public static ScheduleGroupProjectDto ToDto(this ScheduleGroupProjectRecord input)
    {
        return new ScheduleGroupProjectDto(
            input.Id,
            input.ScheduleGroupId,
            input.ProjectId,
            input.Project == null ? null : new ProjectDto(
            input.Project.Id,
            input.Project.Code,
            input.Project.Name,
            input.Project.IsActive,
            input.Project.BranchId,
            input.Project.Branch == null ? null : new BranchDto(input.Project.Branch.Id, input.Project.Branch.Code, input.Project.Branch.Name)
        ));
    }

    /// <summary>
    /// Because this runs inside the query, Project and Branch are read through the join and need no
    /// prior loading.
    /// </summary>
    public static IQueryable<ScheduleGroupProjectDto> ScheduleGroupProjectToDto(this IQueryable<ScheduleGroupProjectRecord> query)
    {
        return query.Select(s => new ScheduleGroupProjectDto(
            s.Id,
            s.ScheduleGroupId,
            s.ProjectId,
            s.Project == null ? null : new ProjectDto(
            s.Project.Id,
            s.Project.Code,
            s.Project.Name,
            s.Project.IsActive,
            s.Project.BranchId,
            s.Project.Branch == null ? null : new BranchDto(s.Project.Branch.Id, s.Project.Branch.Code, s.Project.Branch.Name)
        )));
    }
}
