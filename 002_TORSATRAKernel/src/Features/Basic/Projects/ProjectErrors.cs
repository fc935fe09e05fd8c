/*
 * Collects the error code strings for project operations. Each code follows the pattern
 * KernelError.Project, then the field, then the kind of failure: Missing, Invalid, TooLong or
 * Duplicate.
 */
namespace TORSATRA.Kernel.Features.Basic.Projects
{
    public static class ProjectErrors
    {
        public const string CodeMissing = "KernelError.Project.Code.Missing";
        public const string NameMissing = "KernelError.Project.Name.Missing";
        public const string IdMissing = "KernelError.Project.Id.Missing";
        public const string BranchIdMissing = "KernelError.Project.BranchId.Missing";

        public const string InvalidBranchId = "KernelError.Project.BranchId.Invalid";

        public const string CodeTooLong = "KernelError.Project.Code.TooLong";
        public const string NameTooLong = "KernelError.Project.Name.TooLong";

        public const string DuplicateCode = "KernelError.Project.Code.Duplicate";
        /// <summary>
        /// NotFound has no field segment, so it names the project record as a whole rather than one
        /// of its values.
        /// </summary>
        public const string NotFound = "KernelError.Project.NotFound";
    }
}
