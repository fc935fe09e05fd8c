/*
 * Converts records to DTOs in two ways. ToDto builds one from an in-memory record, as used after
 * saving, while CalculationPeriodToDto adds a Select that EF translates into the query, so only
 * these four columns are read.
 */
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace TORSATRA.Kernel.Features.Basic.CalculationPeriods;

public static class CalculationPeriodProjections
{
    public static CalculationPeriodDto ToDto(this CalculationPeriodRecord input)
    {
        return new CalculationPeriodDto(input.Id, input.Code, input.PeriodStart, input.PeriodEnd);
    }

    public static IQueryable<CalculationPeriodDto> CalculationPeriodToDto(this IQueryable<CalculationPeriodRecord> query)
    {
        return query.Select(s => new CalculationPeriodDto(
            s.Id,
            s.Code,
            s.PeriodStart,
            s.PeriodEnd));
    }
}
