/*
 * Read-side copy of one hour entry, with its calculation period nested as a CalculationPeriodDto.
 */
using System;
using TORSATRA.Kernel.Features.Basic.CalculationPeriods;

namespace TORSATRA.Kernel.Features.Scheduling.ProjectHours;

public record ProjectHoursDto(
    Guid Id,
    Guid PeriodId,
    Guid ProjectId,
    Guid DepartmentId,
    int Hours,
    CalculationPeriodDto CalculationPeriod
);
