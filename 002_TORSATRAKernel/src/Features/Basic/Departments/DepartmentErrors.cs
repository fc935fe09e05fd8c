/*
 * Error codes for departments: missing id, name or branch id, an invalid branch id, an over-long
 * name, and not found, each prefixed KernelError.Department.
 */
namespace TORSATRA.Kernel.Features.Basic.Departments;

public static class DepartmentErrors
{
    public const string IdMissing = "KernelError.Department.Id.Missing";
    public const string NameMissing = "KernelError.Department.Name.Missing";
    public const string BranchIdMissing = "KernelError.Department.BranchId.Missing";

    public const string InvalidBranchId = "KernelError.Department.BranchId.Invalid";

    public const string NameTooLong = "KernelError.Department.Name.TooLong";

    public const string NotFound = "KernelError.Department.NotFound";
}
