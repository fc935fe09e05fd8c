/*
 * Error codes for branches, prefixed KernelError. They cover missing fields, over-long code or
 * name, a duplicate code, and not found.
 */
namespace TORSATRA.Kernel.Features.Basic.Branches;

public static class BranchErrors
{
    public const string NameMissing = "KernelError.Branch.Name.Missing";
    public const string CodeMissing = "KernelError.Branch.Code.Missing";
    /// <summary>
    /// The constant is named IdMissing, but its value names the field BranchId.
    /// </summary>
    public const string IdMissing = "KernelError.Branch.BranchId.Missing";

    public const string CodeTooLong = "KernelError.Branch.Code.TooLong";
    public const string NameTooLong = "KernelError.Branch.Name.TooLong";

    /// <summary>
    /// Only the code has a duplicate error; names have none.
    /// </summary>
    public const string DuplicateCode = "KernelError.Branch.Code.Duplicate";

    public const string NotFound = "KernelError.Branch.NotFound";
}
