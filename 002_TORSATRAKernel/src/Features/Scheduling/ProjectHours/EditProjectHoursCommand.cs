/*
 * Immutable request carrying one hour entry's id, department, project, period and hours.
 */
using System;

namespace TORSATRA.Kernel.Features.Scheduling.ProjectHours;

public record EditProjectHoursCommand(
    Guid Id,
    Guid DepartmentId,
    Guid ProjectId,
    Guid PeriodId,
    int Hours
);
