/*
 * Carries the code, name and owning branch for creating a project.
 */
namespace TORSATRA.Kernel.Features.Basic.Projects;

public record AddProjectCommand(string Code, string Name, Guid BranchId);
