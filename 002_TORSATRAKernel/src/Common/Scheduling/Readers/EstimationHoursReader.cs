/*
 * Compares a project's estimated hours with the hours planned in employee schedules, period by
 * period, for one department. The method loads the estimates and finds the schedule group linked
 * to the project. It takes that group's scheduled days and drops any day found in the year
 * schedule or in that employee's vacation schedule. The remaining hours are summed per date, then
 * grouped into calculation periods with a running balance of estimated minus planned. Any
 * exception is logged and turned into a failed result.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Features.Basic.CalculationPeriods;
using TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;
using TORSATRA.Kernel.Features.Scheduling.ProjectHours;
using TORSATRA.Kernel.Features.Scheduling.ScheduleAnalysis;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;
using TORSATRA.Kernel.Features.Scheduling.VacationSchedule;
using TORSATRA.Kernel.Features.Scheduling.YearSchedule;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Common.Scheduling.Readers;

internal class EstimationHoursReader : IEstimationHoursReader
{
    private readonly ApplicationDbContext _dbContext;
    private readonly ILogger<EstimationHoursReader> _logger;
    public EstimationHoursReader(ApplicationDbContext dbContext, ILogger<EstimationHoursReader> logger)
    {
        _dbContext = dbContext;
        _logger = logger;
    }

    /// <summary>
    /// Returns one entry per calculation period, ordered by period start, for periods that have
    /// estimated or planned hours.
    /// </summary>
    public async Task<Result<List<ProjectEstimationVsPlannedDto>>> GetProjectEvaluation(Guid projectId, Guid departmentId)
    {
        try
        {
            // Get estimations
            var estimatedHours = await _dbContext.ProjectHours
                .AsNoTracking()
                .Where(c => c.DepartmentId == departmentId && c.ProjectId == projectId)
                .ToListAsync();

            var links = await _dbContext.ScheduleGroupProjectLinks
                .AsNoTracking()
                .Include(c => c.ScheduleGroup)
                .Where(c => c.ProjectId == projectId && c.ScheduleGroup.DepartmentId == departmentId)
                .ToListAsync();

            // Only the first linked group is used. With no link, the query below runs against
            // Guid.Empty rather than failing.
            var groupId = links.Any() ? links[0].ScheduleGroupId : Guid.Empty;

            // Get planned
            var scheduledHours = await _dbContext.EmployeeSchedule
                .AsNoTracking()
                .Include(c => c.ScheduleType)
                .Where(c => c.ScheduleGroupId == groupId)
                .ToListAsync();

            // With no linked group or no scheduled hours, both dates fall back to the default
            // date and no planned hours are counted.
            var startDate = scheduledHours.Select(c => c.Timestamp).DefaultIfEmpty().Min();
            var endDate = scheduledHours.Select(c => c.Timestamp).DefaultIfEmpty().Max();
            var involvedEmployees = scheduledHours.Select(c => c.EmployeeId).Distinct().ToList();

            // Get non-project-worth-hours
            var yearSchedule = await _dbContext.YearSchedule
                .AsNoTracking()
                .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate)
                .ToListAsync();

            var vacations = await _dbContext.VacationSchedule
                .AsNoTracking()
                .Where(c =>
                    involvedEmployees.Contains(c.EmployeeId) &&
                    c.Timestamp >= startDate &&
                    c.Timestamp <= endDate)
                .ToListAsync();

            // Only key presence is checked later, so any day in the year schedule is excluded
            // whatever its type. A duplicate timestamp makes ToDictionary throw, which ends in the
            // catch block as a failed result.
            var yearScheduleCheckIndex = yearSchedule.ToDictionary(group => group.Timestamp, group => group.ScheduleTypeId);

            var totals = new Dictionary<DateOnly, int>();
            foreach (var employeeId in involvedEmployees)
            {
                var vacationIndex = vacations
                    .Where(c => c.EmployeeId == employeeId)
                    .ToDictionary(group => group.Timestamp, group => group.ScheduleTypeId);

                // Keyed by date, so each employee may have only one schedule row per day; a second
                // row for the same day throws.
                var scheduleIndex = scheduledHours
                    .Where(c => c.EmployeeId == employeeId)
                    .ToDictionary(group => group.Timestamp, group => group.ScheduleType);

                // Every date in the overall range is walked for each employee. For example, with a
                // range of Mar 1 to Mar 3 and an 8-hour schedule type on Mar 2, no holiday and no
                // vacation, Mar 2 gains 8 hours.
                for (var date = startDate; date <= endDate; date = date.AddDays(1))
                {
                    if (!yearScheduleCheckIndex.ContainsKey(date) &&
                        !vacationIndex.ContainsKey(date) &&
                        scheduleIndex.ContainsKey(date))
                    {
                        // The first employee counted on a date sets the total, and each later
                        // employee adds to it.
                        if (!totals.ContainsKey(date))
                        {
                            totals[date] = scheduleIndex[date].Hours;
                        }
                        else
                        {
                            totals[date] += scheduleIndex[date].Hours;
                        }
                    }
                }
            }

            // Get together
            var periods = await CalculationPeriodProjections.CalculationPeriodToDto(_dbContext.CalculationPeriods
                .AsNoTracking()
                .OrderBy(c => c.PeriodStart))
                .ToListAsync();

            var returnValue = new List<ProjectEstimationVsPlannedDto>();
            var accumulated = 0;

            foreach (var period in periods)
            {
                int estimated = 0;
                // If a period has several estimate rows, only the first one's hours are used.
                if (estimatedHours.Any(c => c.PeriodId == period.Id))
                {
                    estimated = estimatedHours.Where(c => c.PeriodId == period.Id).First().Hours;
                }

                // Both period bounds are inclusive when dates are matched.
                var planned = totals
                    .Where(c => c.Key >= period.PeriodStart && c.Key <= period.PeriodEnd)
                    .Select(c => c.Value)
                    .Sum();

                // Periods with neither estimated nor planned hours are left out and don't change
                // the balance. For example, 40 estimated and 32 planned give 8; a next period with
                // 0 estimated and 16 planned brings it to -8.
                if (estimated > 0 || planned > 0)
                {
                    accumulated += estimated - planned;

                    returnValue.Add(new ProjectEstimationVsPlannedDto(
                        period,
                        estimated,
                        planned,
                        accumulated
                        ));
                }
            }

            return Result.Ok(returnValue);
        }
        catch (Exception exceptionDetail)
        {
            _logger.LogError(exceptionDetail, "Exception detected while executing GetProjectEvaluation");
            // The exception detail goes only to the log. The caller receives a generic error.
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
