/*
 * Immutable request records carrying department fields for adding, editing and branch-scoped
 * listing.
 */
namespace TORSATRA.Kernel.Features.Basic.Departments;
public record AddDepartmentCommand(string Name, Guid BranchId);
public record EditDepartmentCommand(Guid Id, string Name, Guid BranchId);
public record GetDepartmentRecordsCommand(Guid? BranchId);
