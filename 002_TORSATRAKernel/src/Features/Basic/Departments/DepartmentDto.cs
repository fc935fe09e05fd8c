/*
 * Read-only department view whose display strings fall back to the name alone when no branch is
 * attached.
 */
using TORSATRA.Kernel.Features.Basic.Branches;
namespace TORSATRA.Kernel.Features.Basic.Departments;
public record DepartmentDto(Guid Id, string Name, Guid BranchId, BranchDto? Branch = null)
{
    public string DisplayText => Name ?? "";
    public string FullDisplayText => Branch != null ? $"{Name} ({Branch.Code} - {Branch.Name})" : Name ?? "";
}
