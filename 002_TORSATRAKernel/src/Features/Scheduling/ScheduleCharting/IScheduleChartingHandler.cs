/*
 * Declares seven chart queries, each returning a ChartDto inside a result. Four of them share
 * command types in pairs. GetAvailibleEmployeesChartCommand serves the available employees and the
 * available versus scheduled employees charts. GetAvailibleEmployeeHoursChartCommand serves the
 * two matching hours charts. The last three give estimated hours per project, schedule group or
 * department, each with its own command.
 */
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleCharting
{
    public interface IScheduleChartingHandler
    {
        Task<Result<ChartDto>> GetAvailibleEmployeesChart(GetAvailibleEmployeesChartCommand command);
        Task<Result<ChartDto>> GetAvailibleEmployeesHoursChart(GetAvailibleEmployeeHoursChartCommand command);
        Task<Result<ChartDto>> GetAvailibleVsScheduledEmployeesChart(GetAvailibleEmployeesChartCommand command);
        Task<Result<ChartDto>> GetAvailibleVsScheduledEmployeesHoursChart(GetAvailibleEmployeeHoursChartCommand command);
        Task<Result<ChartDto>> GetProjectEstimatedHoursChart(GetProjectEstimatedHoursCommand command);
        Task<Result<ChartDto>> GetScheduleGroupEstimatedHoursChart(GetScheduleGroupEstimatedHoursCommand command);
        Task<Result<ChartDto>> GetDepartmentEstimatedHoursChart(GetDepartmentEstimatedHoursCommand command);

    }
}
