/*
 * Entity for a project stored through EF Core. It belongs to one branch through BranchId and
 * Branch, and links to project hours and schedule-group rows through its two collections.
 */
using TORSATRA.Kernel.Features.Basic.Branches;
using System.ComponentModel.DataAnnotations;

namespace TORSATRA.Kernel.Features.Basic.Projects;

public class ProjectRecord
{
    public Guid Id { get; set; }

    public Guid BranchId { get; set; }

    /// <summary>
    /// Null unless loaded or projected; in that case both mappers produce a null branch DTO.
    /// </summary>
    public BranchRecord? Branch { get; set; }

    public string Code { get; set; } = "";

    public string Name { get; set; } = "";

    /// <summary>
    /// Defaults to active, matching the handler, which also sets IsActive to true on add.
    /// </summary>
    public bool IsActive { get; set; } = true;

    public ICollection<Scheduling.ProjectHours.ProjectHoursRecord> ProjectHours { get; set; } = [];
    public ICollection<Scheduling.ScheduleGroupProject.ScheduleGroupProjectRecord> ScheduleGroupProjectLinks { get; set; } = [];
}
