/*
 * Reads scheduling data from the database without change tracking and returns it as DTOs wrapped
 * in FluentResults results. Two methods list the active projects linked to schedule groups: one
 * for a single group, and one for every group in a department, keyed by group id. The other two
 * load ProjectHours rows and pivot them into period-to-breakdown dictionaries, with periods added
 * in PeriodStart order. One breaks a project down by department, the other a department down by
 * project. Each method catches any exception, logs it and returns a failed result instead of
 * throwing.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Features.Basic.CalculationPeriods;
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Basic.Projects;
using TORSATRA.Kernel.Features.Scheduling.ProjectHours;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Common.Scheduling.Readers;

internal class ProjectScheduleReader : IProjectScheduleReader
{
    private readonly ApplicationDbContext _dbContext;
    private readonly ILogger<IProjectScheduleReader> _logger;

    public ProjectScheduleReader(
        ApplicationDbContext dbContext,
        ILogger<IProjectScheduleReader> logger)
    {
        _dbContext = dbContext;
        _logger = logger;
    }

    /// <summary>
    /// Inactive projects are filtered out in the query, and an unknown group id gives an empty list
    /// rather than a failure.
    /// </summary>
    public async Task<Result<List<ProjectDto>>> GetScheduleGroupProjects(Guid scheduleGroupId)
    {
        try
        {
            var records = await _dbContext.ScheduleGroupProjectLinks
                .AsNoTracking()
                .Include(link => link.Project)
                .Where(c => c.ScheduleGroupId == scheduleGroupId)
                .Where(c => c.Project.IsActive)
                .ToListAsync();

            return Result.Ok(records.Select(c => c.Project.ToDto()).ToList());
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Exception detected while executing {nameof(GetScheduleGroupProjects)}");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<Dictionary<Guid, List<ProjectDto>>>> GetScheduleGroupProjectsByDepartment(Guid departmentId)
    {
        try
        {
            // The ScheduleGroup navigation is used only in the filter, so Entity Framework turns
            // it into a join without needing an Include.
            var projectLinks = await _dbContext.ScheduleGroupProjectLinks
                .AsNoTracking()
                .Include(link => link.Project)
                .Where(c => c.ScheduleGroup.DepartmentId == departmentId)
                .Where(c => c.Project != null && c.Project.IsActive)
                .ToListAsync();

            // Only groups with at least one active linked project become keys, so a caller must
            // treat a missing key as "no projects".
            var result = projectLinks
                .GroupBy(c => c.ScheduleGroupId)
                .ToDictionary(
                    group => group.Key,
                    group => group.Select(c => c.Project.ToDto()).ToList()
                );

            return Result.Ok(result);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Exception detected while executing {nameof(GetScheduleGroupProjectsByDepartment)}");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<Dictionary<CalculationPeriodDto, Dictionary<DepartmentDto, int>>>> GetPreCalculatedProjectHoursPerProject(Guid projectId)
    {
        try
        {
            var projectHours = await _dbContext.ProjectHours
                .AsNoTracking()
                .Where(c => c.ProjectId == projectId)
                .ToListAsync();

            // Only departments that actually have hour rows for this project are loaded, so the
            // inner dictionaries never list other departments.
            var departmentIds = projectHours.Select(c => c.DepartmentId).Distinct().ToList();
            var departments = await _dbContext.Departments
                .AsNoTracking()
                .Where(c => departmentIds.Contains(c.Id))
                .DepartmentToDto()
                .ToListAsync();

            // The id list is not deduplicated, which only lengthens the Contains list and does not
            // change which periods are returned.
            var periodIds = projectHours.Select(c => c.PeriodId).ToList();
            var periods = await _dbContext.CalculationPeriods
                .AsNoTracking()
                .Where(c => periodIds.Contains(c.Id))
                .OrderBy(c => c.PeriodStart)
                .CalculationPeriodToDto()
                .ToListAsync();

            var result = new Dictionary<CalculationPeriodDto, Dictionary<DepartmentDto, int>>();
            foreach (var period in periods)
            {
                var hours = new Dictionary<DepartmentDto, int>();
                foreach (var department in departments)
                {
                    // Every loaded department gets an entry, and a missing period/department pair
                    // is filled with zero. For example, with departments A and B and a period
                    // whose only row is A with 8 hours, the result is {A: 8, B: 0}. When several
                    // rows match, only the first is taken.
                    var value = projectHours.FirstOrDefault(c => c.PeriodId == period.Id && c.DepartmentId == department.Id)?.Hours;
                    if (value != null)
                    {
                        hours[department] = (int)value;
                    }
                    else
                    {
                        hours[department] = 0;
                    }
                }

                result[period] = hours;
            }

            return Result.Ok(result);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Exception detected while executing {nameof(GetPreCalculatedProjectHoursPerProject)}");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<Dictionary<CalculationPeriodDto, Dictionary<ProjectDto, int>>>> GetPreCalculatedProjectHoursPerDepartment(Guid departmentId)
    {
        try
        {
            var projectHours = await _dbContext.ProjectHours
                .AsNoTracking()
                .Where(c => c.DepartmentId == departmentId)
                .ToListAsync();

            var projectIds = projectHours.Select(c => c.ProjectId).Distinct().ToList();
            var projects = await _dbContext.Projects
                .AsNoTracking()
                .Where(c => projectIds.Contains(c.Id))
                .ProjectToDto()
                .ToListAsync();

            var periodIds = projectHours.Select(c => c.PeriodId).ToList();
            var periods = await _dbContext.CalculationPeriods
                .AsNoTracking()
                .Where(c => periodIds.Contains(c.Id))
                .OrderBy(c => c.PeriodStart)
                .CalculationPeriodToDto()
                .ToListAsync();

            var result = new Dictionary<CalculationPeriodDto, Dictionary<ProjectDto, int>>();
            foreach (var period in periods)
            {
                var hours = new Dictionary<ProjectDto, int>();
                foreach (var project in projects)
                {
                    // Unlike the per-project method, all matching rows are summed, and pairs whose
                    // total is zero or less are left out. For example, rows of 3 and 5 hours for
                    // project X in period P give X: 8. A period whose projects all total zero gets
                    // an empty inner dictionary.
                    var value = projectHours
                        .Where(c => c.PeriodId == period.Id)
                        .Where(c => c.ProjectId == project.Id)
                        .Select(c => c.Hours)
                        .Sum();
                    if (value > 0)
                    {
                        hours[project] = value;
                    }
                }

                // Periods come only from the ids in the hour rows, so a department with no rows
                // yields an empty outer dictionary.
                result[period] = hours;
            }

            return Result.Ok(result);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, $"Exception detected while executing {nameof(GetPreCalculatedProjectHoursPerDepartment)}");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
