/*
 * Contract returning estimation-versus-planned records for one project within one department.
 */
using TORSATRA.Kernel.Features.Scheduling.ScheduleAnalysis;
using FluentResults;

namespace TORSATRA.Kernel.Common.Scheduling.Readers;

public interface IEstimationHoursReader
{
    Task<Result<List<ProjectEstimationVsPlannedDto>>> GetProjectEvaluation(Guid projectId, Guid departmentId);
}
