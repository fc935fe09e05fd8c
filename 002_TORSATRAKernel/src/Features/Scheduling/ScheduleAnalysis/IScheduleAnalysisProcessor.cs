/*
 * Mirrors the schedule analysis handler contract, with the caller's user context and a
 * cancellation token added to every method. The declaration order differs from the handler
 * contract, but the signatures otherwise match. Every result is a list, so a query with no matches
 * can return an empty list rather than a single record.
 */
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleAnalysis
{
    public interface IScheduleAnalysisProcessor
    {
        Task<Result<List<EmployeeDto>>> GetNonScheduledEmployeesAsync(GetNonScheduledEmployeesCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<List<EmployeeDto>>> GetOfflineEmployeesAsync(GetOfflineEmployeesCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<List<EmployeeProjectInvolvementDto>>> GetEmployeeProjectGroupInvolvementAsync(GetEmployeeProjectInvolvementCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<List<ProjectInvolvementDto>>> GetInvolvedEmployeeByProject(GetInvolvedEmployeesByProjectCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<List<ProjectEstimationVsPlannedDto>>> GetProjectEstimationVsPlanned(GetProjectEstimationVsPlannedCommand command, IUserContext userContext, CancellationToken ct);
    }
}
