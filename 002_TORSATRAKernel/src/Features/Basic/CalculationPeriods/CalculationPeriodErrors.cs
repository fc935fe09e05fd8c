/*
 * Error codes for calculation periods: missing code or id, invalid or swapped dates, an over-long
 * or duplicate code, and not found.
 */
namespace TORSATRA.Kernel.Features.Basic.CalculationPeriods;

public static class CalculationPeriodErrors
{
    public const string CodeMissing = "KernelError.CalculationPeriod.Code.Missing";
    public const string IdMissing = "KernelError.CalculationPeriod.Id.Missing";
    public const string InvalidDate = "KernelError.CalculationPeriod.Date.Invalid";
    /// <summary>
    /// SwappedDates carries the plural Dates.Invalid value, which keeps it distinct from
    /// InvalidDate's singular Date.Invalid.
    /// </summary>
    public const string SwappedDates = "KernelError.CalculationPeriod.Dates.Invalid";

    public const string CodeTooLong = "KernelError.CalculationPeriod.Code.TooLong";

    public const string DuplicateCode = "KernelError.CalculationPeriod.Code.Duplicate";

    public const string NotFound = "KernelError.CalculationPeriod.NotFound";
}
