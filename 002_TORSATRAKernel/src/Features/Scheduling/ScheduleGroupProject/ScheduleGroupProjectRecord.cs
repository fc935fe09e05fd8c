/*
 * Entity for one project's membership in one schedule group, with navigations and their foreign
 * key IDs.
 */
using TORSATRA.Kernel.Features.Basic.Projects;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using System;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;

public class ScheduleGroupProjectRecord
{
    public Guid Id { get; set; }

    public ScheduleGroupRecord ScheduleGroup { get; set; }
    /// <summary>
    /// Starts as Guid.Empty until a schedule group is assigned.
    /// </summary>
    public Guid ScheduleGroupId { get; set; } = Guid.Empty;

    public ProjectRecord Project { get; set; }
    public Guid ProjectId { get; set; } = Guid.Empty;
}
