/*
 * Collects the error code strings for supplier operations, in the pattern KernelError.Supplier,
 * then the field, then the failure kind. It has fewer codes than the project set, with no branch
 * codes and no Invalid codes.
 */
namespace TORSATRA.Kernel.Features.Basic.Suppliers
{
    public static class SupplierErrors
    {
        public const string CodeMissing = "KernelError.Supplier.Code.Missing";
        public const string NameMissing = "KernelError.Supplier.Name.Missing";
        public const string IdMissing = "KernelError.Supplier.Id.Missing";

        public const string CodeTooLong = "KernelError.Supplier.Code.TooLong";
        public const string NameTooLong = "KernelError.Supplier.Name.TooLong";

        public const string DuplicateCode = "KernelError.Supplier.Code.Duplicate";
        public const string NotFound = "KernelError.Supplier.NotFound";
    }
}
