/*
 * Immutable request naming the project and department whose hours are wanted.
 */
using System;

namespace TORSATRA.Kernel.Features.Scheduling.ProjectHours;

public record GetProjectHoursCommand(
    Guid ProjectId,
    Guid DepartmentId
);
