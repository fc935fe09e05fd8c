using TORSATRA.Kernel.Common.Scheduling.Readers;
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.Helpers;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Common.Scheduling.Builders;

/// <summary>
/// Builds chart series for one department over a date range. The four public methods share one
/// shape: resolve the grouping, read the data, fill per-day values, then sum or average the values
/// per group. Saturdays and Sundays are dropped at every step, so totals and averages count
/// weekdays only.
/// </summary>
internal class ScheduleChartingBuilder(IApplicationSettingsContext appContext, IVacationScheduleReader vacationScheduleReader, IBaseScheduleReader baseScheduleReader, IEmployeeScheduleReader employeeScheduleReader, ILogger<IScheduleChartingBuilder> logger) : IScheduleChartingBuilder
{
    /// <summary>
    /// Converts given data to collection of calculation periods.
    /// </summary>
    /// <param name="periods">Collection of <see cref="Features.Basic.CalculationPeriods.CalculationPeriodDto"/> retrieved from database.</param>
    /// <returns>Collection of <see cref="DateOnly"/> grouped by calculation period.</returns>
    private Dictionary<string, List<DateOnly>> GetPeriodTimeScale(List<Features.Basic.CalculationPeriods.CalculationPeriodDto> periods)
    {
        var scales = new Dictionary<string, List<DateOnly>>();

        var firstDay = periods.Select(c => c.PeriodStart).Min();
        var lastDay = periods.Select(c => c.PeriodEnd).Max();
        for (var myDate = firstDay; myDate <= lastDay; myDate = myDate.AddDays(1))
        {
            if (myDate.DayOfWeek == DayOfWeek.Saturday || myDate.DayOfWeek == DayOfWeek.Sunday)
            {
                continue;
            }

            // If periods overlap, the first matching period in list order gets the day. A weekday
            // covered by no period is left out of every group.
            var period = periods.Where(c => c.PeriodStart <= myDate && c.PeriodEnd >= myDate).FirstOrDefault();
            if (period != null)
            {
                if (!scales.ContainsKey(period.Code))
                {
                    scales[period.Code] = [];
                }

                scales[period.Code].Add(myDate);
            }
        }

        return scales;
    }

    /// <summary>
    /// Converts given start and end date to group with given timeline overview.
    /// </summary>
    /// <param name="startDate">First date of range.</param>
    /// <param name="endDate">First date after the range.</param>
    /// <param name="timeScale">Timeline overview.</param>
    /// <returns>Collection of <see cref="DateOnly"/> grouped by given timeline overview.</returns>
    private Dictionary<string, List<DateOnly>> GetTimeScaleGroups(DateOnly startDate, DateOnly endDate, TimeLineOverview timeScale)
    {
        var groups = new Dictionary<string, List<DateOnly>>();

        for (DateOnly d = startDate; d < endDate; d = d.AddDays(1))
        {
            if (d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday)
            {
                continue;
            }

            switch (timeScale)
            {
                case TimeLineOverview.Day:
                    {
                        var date = d.ToString("yyyy-MM-dd");
                        if (!groups.ContainsKey(date))
                        {
                            groups[date] = [];
                        }

                        groups[date].Add(d);
                        break;
                    }

                case TimeLineOverview.Week:
                    {
                        // The key is the calendar year of the day plus a week number in the
                        // configured week format. Days in the same week but in different years get
                        // different keys.
                        var date = $"{d:yyyy}-{DateOnlyHelper.GetWeekNumber(appContext.Settings.Culture.WeekFormat, d)}";
                        if (!groups.ContainsKey(date))
                        {
                            groups[date] = [];
                        }

                        groups[date].Add(d);
                        break;
                    }

                case TimeLineOverview.Month:
                    {
                        var date = d.ToString("yyyy-MM");
                        if (!groups.ContainsKey(date))
                        {
                            groups[date] = [];
                        }

                        groups[date].Add(d);
                        break;
                    }
            }
        }

        return groups;
    }

    /// <summary>
    /// Converts given groups and data to avg data per group.
    /// </summary>
    /// <param name="groups">Collection of days grouped by group name.</param>
    /// <param name="data">Collection of data per given day.</param>
    /// <param name="makeAverage">Whether to create an average based on the amount of days a group consists of.</param>
    /// <returns>Collection of decimals grouped by group name.</returns>
    private Dictionary<string, decimal> ConvertToData(Dictionary<string, List<DateOnly>> groups, Dictionary<DateOnly, int> data, bool makeAverage)
    {
        var chartData = new Dictionary<string, decimal>();

        // Without groups there is nothing to chart. An EvaluationPeriod request that found no
        // periods ends here with empty chart data.
        if (groups.Count == 0)
        {
            return [];
        }

        foreach (var group in groups)
        {
            var total = 0;
            var count = group.Value.Count;

            if (count == 0)
            {
                // Keeps a group with no days at zero instead of dividing by zero.
                chartData[group.Key] = 0;
                continue;
            }

            foreach (var day in group.Value)
            {
                if (data.TryGetValue(day, out var value))
                {
                    total += value;
                }
            }

            if (makeAverage)
            {
                var average = (decimal)total / count;
                // Math.Round on a decimal with no mode rounds midpoints to the even digit, so 2.25
                // becomes 2.2 and 2.35 becomes 2.4.
                chartData[group.Key] = Math.Round(average, 1);
            }
            else
            {
                chartData[group.Key] = total;
            }
        }

        return chartData;
    }

    /// <summary>
    /// Gets <see cref="ChartSerieDto"/> of availible employee amount of given department and timescale
    /// </summary>
    /// <param name="departmentId">Department to create chart serie for.</param>
    /// <param name="startDate">Chart range start date.</param>
    /// <param name="endDate">Chart range end date.</param>
    /// <param name="htmlColor">Color of the chart as html hex code.</param>
    /// <param name="timeScale">Overview of timeline.</param>
    /// <returns>The <see cref="Result{T}"/> of <see cref="ChartSerieDto"/> or <see cref="Result"/>.</returns>
    public async Task<Result<ChartSerieDto>> GetAvgAvailibleEmployeeAmountChartSerie(Guid departmentId, DateOnly startDate, DateOnly endDate, string htmlColor, TimeLineOverview timeScale)
    {
        try
        {
            var groups = new Dictionary<string, List<DateOnly>>();

            // For period grouping, the range is replaced by the span of the returned periods
            // before any schedule data is read, so the data covers every grouped day. If no period
            // is returned, the original range is kept and groups stay empty.
            if (timeScale == TimeLineOverview.EvaluationPeriod)
            {
                var periodResult = await baseScheduleReader.GetCalculationPeriods(startDate, endDate);
                if (periodResult.IsFailed)
                {
                    return Result.Fail(periodResult.Errors);
                }

                if (periodResult.Value.Count > 0)
                {
                    groups = GetPeriodTimeScale(periodResult.Value);
                    startDate = periodResult.Value.Select(c => c.PeriodStart).Min();
                    endDate = periodResult.Value.Select(c => c.PeriodEnd).Max();
                }
            }

            var result = await vacationScheduleReader.GetVacationSchedulePerDepartment(departmentId, startDate, endDate);
            if (result.IsFailed)
            {
                return Result.Fail(result.Errors);
            }

            // The number of entries in the vacation schedule is the baseline for every day. For
            // example, 10 entries with 3 on vacation that day gives 7 available.
            var scheduled = result.Value.Keys.Count();
            var dayVacation = ScheduleDataParser.GetDayVacation(result.Value);

            var fullData = new Dictionary<DateOnly, int>();
            // The end date is included here, and only weekdays get a value.
            for (var d = startDate; d <= endDate; d = d.AddDays(1))
            {
                if (d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday)
                {
                    continue;
                }

                if (dayVacation.ContainsKey(d))
                {
                    fullData[d] = scheduled - dayVacation[d];
                }
                else
                {
                    fullData[d] = scheduled;
                }
            }

            // Calendar groups are built from the final range, after any period adjustment above.
            if (timeScale != TimeLineOverview.EvaluationPeriod)
            {
                groups = GetTimeScaleGroups(startDate, endDate, timeScale);
            }

            // The chart shows the average per weekday in each group, not a sum.
            var chartData = ConvertToData(groups, fullData, makeAverage: true);
            return new ChartSerieDto("Charting.Availible", htmlColor, chartData);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Exception detected while executing GetAvailibleEmployeeAmountChartSerie");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Gets <see cref="ChartSerieDto"/> of availible employee hours of given department and timescale
    /// </summary>
    /// <param name="departmentId">Department to create chart serie for.</param>
    /// <param name="startDate">Chart range start date.</param>
    /// <param name="endDate">Chart range end date.</param>
    /// <param name="htmlColor">Color of the chart as html hex code.</param>
    /// <param name="timeScale">Overview of timeline.</param>
    /// <returns>The <see cref="Result{T}"/> of <see cref="ChartSerieDto"/> or <see cref="Result"/>.</returns>
    public async Task<Result<ChartSerieDto>> GetTotalAvailibleEmployeeHoursChartSerie(Guid departmentId, DateOnly startDate, DateOnly endDate, string htmlColor, TimeLineOverview timeScale)
    {
        try
        {
            var groups = new Dictionary<string, List<DateOnly>>();

            // Same period handling as the average-amount series: the range widens to the returned
            // periods before the read, and groups stay empty if none are returned.
            if (timeScale == TimeLineOverview.EvaluationPeriod)
            {
                var periodResult = await baseScheduleReader.GetCalculationPeriods(startDate, endDate);
                if (periodResult.IsFailed)
                {
                    return Result.Fail(periodResult.Errors);
                }

                if (periodResult.Value.Count > 0)
                {
                    groups = GetPeriodTimeScale(periodResult.Value);
                    startDate = periodResult.Value.Select(c => c.PeriodStart).Min();
                    endDate = periodResult.Value.Select(c => c.PeriodEnd).Max();
                }
            }

            var result = await vacationScheduleReader.GetVacationSchedulePerDepartment(departmentId, startDate, endDate);
            if (result.IsFailed)
            {
                return Result.Fail(result.Errors);
            }

            // The hour baseline is entries × ScheduleHoursDay. For example, 10 × 8 = 80, and a day
            // with 12 vacation hours then gives 68.
            var scheduled = result.Value.Keys.Count() * appContext.Settings.Company.ScheduleHoursDay;
            var hoursVacation = ScheduleDataParser.GetHoursVacation(result.Value);

            var fullData = new Dictionary<DateOnly, int>();
            for (var d = startDate; d <= endDate; d = d.AddDays(1))
            {
                if (d.DayOfWeek == DayOfWeek.Saturday || d.DayOfWeek == DayOfWeek.Sunday)
                {
                    continue;
                }

                if (hoursVacation.ContainsKey(d))
                {
                    fullData[d] = scheduled - hoursVacation[d];
                }
                else
                {
                    fullData[d] = scheduled;
                }
            }

            if (timeScale != TimeLineOverview.EvaluationPeriod)
            {
                groups = GetTimeScaleGroups(startDate, endDate, timeScale);
            }

            // Hours are summed per group rather than averaged, so longer groups show larger
            // totals.
            var chartData = ConvertToData(groups, fullData, makeAverage: false);
            return new ChartSerieDto("Charting.Availible", htmlColor, chartData);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Exception detected while executing GetTotalAvailibleEmployeeHoursChartSerie");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Gets <see cref="ChartSerieDto"/> of scheduled employee amounts of given department and timescale
    /// </summary>
    /// <param name="departmentId">Department to create chart serie for.</param>
    /// <param name="startDate">Chart range start date.</param>
    /// <param name="endDate">Chart range end date.</param>
    /// <param name="htmlColor">Color of the chart as html hex code.</param>
    /// <param name="timeScale">Overview of timeline.</param>
    /// <returns>The <see cref="Result{T}"/> of <see cref="ChartSerieDto"/> or <see cref="Result"/>.</returns>
    public async Task<Result<ChartSerieDto>> GetAvgScheduledEmployeeAmountChartSerie(Guid departmentId, DateOnly startDate, DateOnly endDate, string htmlColor, TimeLineOverview timeScale)
    {
        try
        {
            var groups = new Dictionary<string, List<DateOnly>>();

            // Period grouping here works like the vacation-based series: the range is set before
            // the schedule read.
            if (timeScale == TimeLineOverview.EvaluationPeriod)
            {
                var periodResult = await baseScheduleReader.GetCalculationPeriods(startDate, endDate);
                if (periodResult.IsFailed)
                {
                    return Result.Fail(periodResult.Errors);
                }

                if (periodResult.Value.Count > 0)
                {
                    groups = GetPeriodTimeScale(periodResult.Value);
                    startDate = periodResult.Value.Select(c => c.PeriodStart).Min();
                    endDate = periodResult.Value.Select(c => c.PeriodEnd).Max();
                }
            }

            var result = await employeeScheduleReader.GetAllEmployeesSchedulePerDepartment(departmentId, startDate, endDate);
            if (result.IsFailed)
            {
                return Result.Fail(result.Errors);
            }

            // Per-day values come straight from the parsed schedule. Weekdays missing from it
            // lower the group average.
            var data = ScheduleDataParser.GetDayScheduled(result.Value);

            if (timeScale != TimeLineOverview.EvaluationPeriod)
            {
                groups = GetTimeScaleGroups(startDate, endDate, timeScale);
            }

            // Averaged over the weekday count of each group, so a day with no schedule entry
            // counts as zero.
            var chartData = ConvertToData(groups, data, makeAverage: true);
            return new ChartSerieDto("Charting.Scheduled", htmlColor, chartData);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Exception detected while executing GetAvgScheduledEmployeeAmountChartSerie");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Gets <see cref="ChartSerieDto"/> of scheduled employee hours of given department and timescale
    /// </summary>
    /// <param name="departmentId">Department to create chart serie for.</param>
    /// <param name="startDate">Chart range start date.</param>
    /// <param name="endDate">Chart range end date.</param>
    /// <param name="htmlColor">Color of the chart as html hex code.</param>
    /// <param name="timeScale">Overview of timeline.</param>
    /// <returns>The <see cref="Result{T}"/> of <see cref="ChartSerieDto"/> or <see cref="Result"/>.</returns>
    public async Task<Result<ChartSerieDto>> GetTotalScheduledEmployeeHoursChartSerie(Guid departmentId, DateOnly startDate, DateOnly endDate, string htmlColor, TimeLineOverview timeScale)
    {
        try
        {
            var groups = new Dictionary<string, List<DateOnly>>();

            // Same period handling as the other series.
            if (timeScale == TimeLineOverview.EvaluationPeriod)
            {
                var periodResult = await baseScheduleReader.GetCalculationPeriods(startDate, endDate);
                if (periodResult.IsFailed)
                {
                    return Result.Fail(periodResult.Errors);
                }

                if (periodResult.Value.Count > 0)
                {
                    groups = GetPeriodTimeScale(periodResult.Value);
                    startDate = periodResult.Value.Select(c => c.PeriodStart).Min();
                    endDate = periodResult.Value.Select(c => c.PeriodEnd).Max();
                }
            }

            var result = await employeeScheduleReader.GetAllEmployeesSchedulePerDepartment(departmentId, startDate, endDate);
            if (result.IsFailed)
            {
                return Result.Fail(result.Errors);
            }

            // Weekend days never reach the chart here, because the groups exclude weekends even if
            // the parsed data contains them.
            var data = ScheduleDataParser.GetHoursScheduled(result.Value);

            if (timeScale != TimeLineOverview.EvaluationPeriod)
            {
                groups = GetTimeScaleGroups(startDate, endDate, timeScale);
            }

            // Scheduled hours are totalled per group, matching the available-hours series.
            var chartData = ConvertToData(groups, data, makeAverage: false);
            return new ChartSerieDto("Charting.Scheduled", htmlColor, chartData);
        }
        catch (Exception ex)
        {
            logger.LogError(ex, "Exception detected while executing GetTotalScheduledEmployeeHoursChartSerie");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
