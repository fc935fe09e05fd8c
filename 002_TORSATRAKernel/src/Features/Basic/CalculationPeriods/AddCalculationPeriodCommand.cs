/*
 * Carries the code and start and end dates for creating a calculation period.
 */
using System;

namespace TORSATRA.Kernel.Features.Basic.CalculationPeriods;

public record AddCalculationPeriodCommand(string Code, DateOnly PeriodStart, DateOnly PeriodEnd);
