/*
 * Carries one calculation period's estimated hours, scheduled hours and balance as an immutable
 * record.
 */
using TORSATRA.Kernel.Features.Basic.CalculationPeriods;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleAnalysis;

public record ProjectEstimationVsPlannedDto(CalculationPeriodDto CalculationPeriod, int EstimatedHours, int ScheduledHours, int Balance);
