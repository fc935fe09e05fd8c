/*
 * Mirrors the schedule charting handler contract, with the caller's user context and a
 * cancellation token added to every method. Its methods are declared in a different order from the
 * handler contract, but the same seven signatures appear. Each method returns a ChartDto inside a
 * result.
 */
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleCharting
{
    public interface IScheduleChartingProcessor
    {
        Task<Result<ChartDto>> GetAvailibleEmployeesChart(GetAvailibleEmployeesChartCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<ChartDto>> GetAvailibleEmployeesHoursChart(GetAvailibleEmployeeHoursChartCommand command, IUserContext userContext, CancellationToken ct);        
        Task<Result<ChartDto>> GetProjectEstimatedHoursChart(GetProjectEstimatedHoursCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<ChartDto>> GetScheduleGroupEstimatedHoursChart(GetScheduleGroupEstimatedHoursCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<ChartDto>> GetDepartmentEstimatedHoursChart(GetDepartmentEstimatedHoursCommand command, IUserContext userContext, CancellationToken ct);
        /// <summary>
        /// The two available versus scheduled charts reuse the command types of the plain
        /// availability charts. A change to either of those commands therefore affects two charts
        /// each.
        /// </summary>
        Task<Result<ChartDto>> GetAvailibleVsScheduledEmployeesChart(GetAvailibleEmployeesChartCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<ChartDto>> GetAvailibleVsScheduledEmployeesHoursChart(GetAvailibleEmployeeHoursChartCommand command, IUserContext userContext, CancellationToken ct);
    }
}
