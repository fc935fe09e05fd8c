/*
 * Contract for chart series of pre-calculated project hours over a date range. For one project it
 * returns a list of series, and for one department it returns a single series.
 */
using TORSATRA.Shared.Features.Scheduling.Contracts;
using FluentResults;

namespace TORSATRA.Kernel.Common.Scheduling.Builders;

public interface IProjectChartingBuilder
{
    Task<Result<List<ChartSerieDto>>> GetPreCalculatedProjectHoursChartSeries(
                            Guid projectId,
                            DateOnly startDate,
                            DateOnly endDate);

    /// <summary>
    /// Returns one ChartSerieDto rather than a list, so a department yields exactly one series on
    /// success.
    /// </summary>
    Task<Result<ChartSerieDto>> GetPreCalculatedProjectHoursSummedPerDepartmentChartSerie(
                            Guid departmentId,
                            DateOnly startDate,
                            DateOnly endDate);
}
