/*
 * Carries the id, code and start and end dates for editing an existing calculation period.
 */
using System;

namespace TORSATRA.Kernel.Features.Basic.CalculationPeriods;

public record EditCalculationPeriodCommand(Guid Id, string Code, DateOnly PeriodStart, DateOnly PeriodEnd);
