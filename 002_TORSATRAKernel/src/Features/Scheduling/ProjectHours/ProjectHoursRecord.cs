/*
 * Stored entity for hours per project, calculation period and department, keyed by Guid, with
 * foreign-key ids and matching navigation properties.
 */
using TORSATRA.Kernel.Features.Basic.CalculationPeriods;
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Basic.Projects;

namespace TORSATRA.Kernel.Features.Scheduling.ProjectHours;

public class ProjectHoursRecord
{
    public Guid Id { get; set; }

    public Guid ProjectId { get; set; }
    public Guid PeriodId { get; set; }
    public Guid DepartmentId { get; set; }
    /// <summary>
    /// Whole hours. The handler rejects negative values but accepts zero.
    /// </summary>
    public int Hours { get; set; }

    public CalculationPeriodRecord CalculationPeriod { get; set; }
    public ProjectRecord Project { get; set; } = null!;
    public DepartmentRecord Department { get; set; } = null!;
}
