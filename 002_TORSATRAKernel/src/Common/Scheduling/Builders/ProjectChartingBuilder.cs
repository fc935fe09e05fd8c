/*
 * Turns precalculated project hours into chart series over the calculation periods returned by the
 * base schedule reader. One method returns one series per department for a project, with periods
 * as the x-labels. The other sums every department's hours per period for a given department id
 * into a single series. Both match periods and departments by Id, fill missing periods with 0,
 * pass reader failures through as failed Results, and turn exceptions into a logged
 * ExceptionDetected error.
 */
using TORSATRA.Kernel.Common.Scheduling.Readers;
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using FluentResults;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Common.Scheduling.Builders;

/// <summary>
/// Project Builder to create a calendar charting in Printformat
/// </summary>
internal class ProjectChartingBuilder : IProjectChartingBuilder
{
    private readonly IApplicationSettingsContext _appContext;
    private readonly IBaseScheduleReader _baseScheduleReader;
    private readonly IProjectScheduleReader _projectScheduleReader;
    private readonly ILogger<IScheduleChartingBuilder> _logger;

    /// <summary>
    /// Constructor
    /// </summary>
    public ProjectChartingBuilder(
        IApplicationSettingsContext appContext,
        IVacationScheduleReader vacationScheduleReader,
        IBaseScheduleReader baseScheduleReader,
        IEmployeeScheduleReader employeeScheduleReader,
        IProjectScheduleReader projectScheduleReader,
        ILogger<IScheduleChartingBuilder> logger)
    {
        // Only the settings context, the base and project readers and the logger are kept; the
        // other injected readers are not stored.
        _appContext = appContext;
        _projectScheduleReader = projectScheduleReader;
        _baseScheduleReader = baseScheduleReader;
        _logger = logger;
    }

    /// <summary>
    /// Cycles through eight fixed colours by remainder; for example, 1 gives the second colour and
    /// 9 gives it again.
    /// </summary>
    private string GetHtmlColor(int number)
    {
        string[] colors = ["#3498DB", "#E74C3C", "#2ECC71", "#F1C40F", "#9B59B6", "#E67E22", "#1ABC9C", "#34495E"];
        return colors[number % colors.Length];
    }

    /// <summary>
    /// Builds one series per department found in any period of the project's precalculated hours,
    /// with one value per calculation period in period order.
    /// </summary>
    public async Task<Result<List<ChartSerieDto>>> GetPreCalculatedProjectHoursChartSeries(Guid projectId, DateOnly startDate, DateOnly endDate)
    {
        try
        {
            var periodsResult = await _baseScheduleReader.GetCalculationPeriods(startDate, endDate);
            if (!periodsResult.IsSuccess)
            {
                return Result.Fail(periodsResult.Errors);
            }

            var precalculatedHoursResult = await _projectScheduleReader.GetPreCalculatedProjectHoursPerProject(projectId);
            if (!precalculatedHoursResult.IsSuccess)
            {
                return Result.Fail(precalculatedHoursResult.Errors);
            }

            // Departments are collected across all periods and de-duplicated by Id, so a
            // department appears once even if each period holds its own instance.
            var departments = precalculatedHoursResult.Value.SelectMany(x => x.Value.Keys).DistinctBy(d => d.Id).ToList();

            int i = 1;
            List<ChartSerieDto> result = new();
            foreach (DepartmentDto department in departments)
            {
                Dictionary<string, decimal> data = [];
                foreach (var period in periodsResult.Value)
                {
                    // Periods are matched by Id rather than by instance; a period with no
                    // precalculated entry yields 0.
                    var dict = precalculatedHoursResult.Value.Where(c => c.Key.Id == period.Id).Select(c => c.Value).FirstOrDefault();
                    decimal amount = 0.0M;
                    if (dict != null)
                    {
                        // When the department is missing from this period, FirstOrDefault returns
                        // a default pair, and its Value leaves amount at 0.
                        int? val = dict.Where(c => c.Key.Id == department.Id).FirstOrDefault().Value;
                        if (val != null)
                        {
                            amount = val.Value;
                        }
                    }
                    // Labels are period display texts, so two periods sharing a display text end
                    // up as a single point holding the later value.
                    data[period.DisplayText] = amount;
                }

                // The counter starts at 1, so the first department takes the second palette
                // colour, and colours repeat from the ninth department on.
                result.Add(new ChartSerieDto(department.DisplayText, GetHtmlColor(i), data));
                i++;
            }
            return Result.Ok(result);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while executing GetAvailibleEmployeeAmountChartSerie");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Returns one series, with each period's value being the sum of all department hours stored
    /// for that period by the per-department reader.
    /// </summary>
    public async Task<Result<ChartSerieDto>> GetPreCalculatedProjectHoursSummedPerDepartmentChartSerie(Guid departmentId, DateOnly startDate, DateOnly endDate)
    {
        try
        {
            var periodsResult = await _baseScheduleReader.GetCalculationPeriods(startDate, endDate);
            if (!periodsResult.IsSuccess)
            {
                return Result.Fail(periodsResult.Errors);
            }

            var precalculatedHoursResult = await _projectScheduleReader.GetPreCalculatedProjectHoursPerDepartment(departmentId);
            if (!precalculatedHoursResult.IsSuccess)
            {
                return Result.Fail(precalculatedHoursResult.Errors);
            }

            Dictionary<string, decimal> data = [];
            foreach (var period in periodsResult.Value)
            {
                var dict = precalculatedHoursResult.Value.Where(c => c.Key.Id == period.Id).Select(c => c.Value).FirstOrDefault();
                if (dict != null)
                {
                    // A period whose entry exists but is empty sums to 0, the same result as a
                    // period with no entry.
                    data[period.DisplayText] = dict.Values.Sum();
                    continue;
                }
                data[period.DisplayText] = 0.0M;
            }

            // The series name is a fixed literal and the colour a fixed blue, independent of the
            // department.
            return Result.Ok(new ChartSerieDto("Precalculated", "#0000FF", data));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while executing GetPreCalculatedProjectHoursSummedPerDepartmentChartSerie");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
