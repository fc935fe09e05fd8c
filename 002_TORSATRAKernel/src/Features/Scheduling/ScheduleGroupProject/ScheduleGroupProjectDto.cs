/*
 * Transfer record for one schedule group–project link, nesting the project's DTO beside its keys.
 */
using TORSATRA.Kernel.Features.Basic.Projects;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;

public record ScheduleGroupProjectDto(
    Guid Id,
    Guid ScheduleGroupId,
    Guid ProjectId,
    TORSATRA.Kernel.Features.Basic.Projects.ProjectDto Project);
