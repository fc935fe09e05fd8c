/*
 * Carries the project and department for comparing estimated against planned work.
 */
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleAnalysis;

public record GetProjectEstimationVsPlannedCommand(Guid ProjectId, Guid DepartmentId);
