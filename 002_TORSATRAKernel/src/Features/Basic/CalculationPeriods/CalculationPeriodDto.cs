/*
 * Read model of a calculation period; DisplayText falls back to an empty string when Code is null.
 */
using TORSATRA.Kernel.Extensions;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace TORSATRA.Kernel.Features.Basic.CalculationPeriods;

public record CalculationPeriodDto(Guid Id, string Code, DateOnly PeriodStart, DateOnly PeriodEnd)
{
    public string DisplayText 
        => Code ?? "";
}
