/*
 * Carries a project's id plus its new code, name, active flag and branch.
 */
namespace TORSATRA.Kernel.Features.Basic.Projects;

public record EditProjectCommand(Guid Id, string Code, string Name, bool IsActive, Guid BranchId);
