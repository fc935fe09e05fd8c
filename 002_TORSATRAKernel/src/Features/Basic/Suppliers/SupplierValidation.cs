/*
 * Holds the maximum lengths allowed for a supplier code and a supplier name.
 */
namespace TORSATRA.Kernel.Features.Basic.Suppliers
{
    public static class SupplierValidation
    {
        public const int MaxSupplierCodeLength = 10;
        public const int MaxSupplierNameLength = 30;
    }
}
