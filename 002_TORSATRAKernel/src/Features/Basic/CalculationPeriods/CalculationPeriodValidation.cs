/*
 * Maximum calculation period code length of 10 characters, paired with
 * CalculationPeriodErrors.CodeTooLong.
 */
namespace TORSATRA.Kernel.Features.Basic.CalculationPeriods;

public static class CalculationPeriodValidation
{
    public const int MaxCalculationPeriodCodeLength = 10;
}
