/*
 * Stored entity for a calculation period. Code defaults to empty and the project hours navigation
 * to an empty collection, so neither is null on a new instance.
 */
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlTypes;

namespace TORSATRA.Kernel.Features.Basic.CalculationPeriods;

public class CalculationPeriodRecord
{
    public Guid Id { get; set; }
    public string Code { get; set; } = "";
    public DateOnly PeriodStart { get; set; }
    public DateOnly PeriodEnd { get; set; }
    public ICollection<Scheduling.ProjectHours.ProjectHoursRecord> ProjectHours { get; set; } = [];
}
