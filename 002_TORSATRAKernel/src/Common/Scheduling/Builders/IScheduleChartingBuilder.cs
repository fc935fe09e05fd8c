/*
 * Contract for four chart-series producers that share one parameter list: a department id, a start
 * and end date, an HTML colour string for the series, and a TimeLineOverview time scale. Each
 * returns a single ChartSerieDto wrapped in a FluentResults Result, so callers check for success
 * before reading the series. The methods form two pairs, available and scheduled, and each pair
 * has an average employee count and a total of employee hours. Because the signatures are
 * identical, swapping two calls compiles silently.
 */
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Enumerations;
using FluentResults;

namespace TORSATRA.Kernel.Common.Scheduling.Builders;

public interface IScheduleChartingBuilder
{
    /// <summary>
    /// The average-count member of the available pair; the total-hours member follows.
    /// </summary>
    Task<Result<ChartSerieDto>> GetAvgAvailibleEmployeeAmountChartSerie(
                                    Guid departmentId,
                                    DateOnly startDate,
                                    DateOnly endDate,
                                    string htmlColor,
                                    TimeLineOverview timeScale);

    Task<Result<ChartSerieDto>> GetTotalAvailibleEmployeeHoursChartSerie(
                                    Guid departmentId,
                                    DateOnly startDate,
                                    DateOnly endDate,
                                    string htmlColor,
                                    TimeLineOverview timeScale);

    /// <summary>
    /// The average-count member of the scheduled pair, built on the same parameters as the
    /// available one so the two series can share a chart.
    /// </summary>
    Task<Result<ChartSerieDto>> GetAvgScheduledEmployeeAmountChartSerie(
                                    Guid departmentId,
                                    DateOnly startDate,
                                    DateOnly endDate,
                                    string htmlColor,
                                    TimeLineOverview timeScale);

    Task<Result<ChartSerieDto>> GetTotalScheduledEmployeeHoursChartSerie(
                                    Guid departmentId,
                                    DateOnly startDate,
                                    DateOnly endDate,
                                    string htmlColor,
                                    TimeLineOverview timeScale);
}
