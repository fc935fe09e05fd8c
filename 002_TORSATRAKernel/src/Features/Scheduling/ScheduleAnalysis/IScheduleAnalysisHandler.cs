/*
 * Declares five analysis queries, each taking one command object. Two return employee lists built
 * on EmployeeDto from the employee feature. The other three return rows of employee project
 * involvement, project involvement, and project estimation versus planned figures.
 */
using TORSATRA.Kernel.Features.Basic.Employees;
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleAnalysis

{
    public interface IScheduleAnalysisHandler
    {
        Task<Result<List<EmployeeDto>>> GetOfflineEmployeesAsync(GetOfflineEmployeesCommand command);
        Task<Result<List<EmployeeDto>>> GetNonScheduledEmployeesAsync(GetNonScheduledEmployeesCommand command);
        Task<Result<List<EmployeeProjectInvolvementDto>>> GetEmployeeProjectGroupInvolvementAsync(GetEmployeeProjectInvolvementCommand command);
        Task<Result<List<ProjectInvolvementDto>>> GetInvolvedEmployeeByProject(GetInvolvedEmployeesByProjectCommand command);
        Task<Result<List<ProjectEstimationVsPlannedDto>>> GetProjectEstimationVsPlanned(GetProjectEstimationVsPlannedCommand command);
    }
}
