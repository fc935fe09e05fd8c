/*
 * Entity for one branch, with related departments and projects. Default values keep strings and
 * collections non-null on new instances.
 */
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Basic.Projects;

namespace TORSATRA.Kernel.Features.Basic.Branches;

public class BranchRecord
{
    public Guid Id { get; set; }

    public string Code { get; set; } = "";
    public string Name { get; set; } = "";

    /// <summary>
    /// Starts as an empty collection, so a new record can be enumerated or added to without a null
    /// check.
    /// </summary>
    public ICollection<DepartmentRecord> Departments { get; set; } = [];
    public ICollection<ProjectRecord> Projects { get; set; } = [];
}
