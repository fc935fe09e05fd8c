/*
 * Exposes a project with its branch; DisplayText joins code and name, so "P1" and "Depot" give "P1
 * Depot".
 */
using TORSATRA.Kernel.Features.Basic.Branches;

namespace TORSATRA.Kernel.Features.Basic.Projects;

public record ProjectDto(Guid Id, string Code, string Name, bool IsActive, Guid BranchId, BranchDto Branch)
{
   public string DisplayText => this.Code + " " + this.Name;
}
