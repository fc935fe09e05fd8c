/*
 * Builds per-day maps of vacation and yearly schedule entries for one employee, for all active
 * employees, or for the active employees of one department, over an inclusive date range. Each
 * method first loads the yearly rows for the range, then the vacation rows for the chosen
 * employees, both read without change tracking and with their schedule type included. Vacation
 * rows are written first and yearly rows second, so a yearly day replaces a vacation entry on the
 * same date. Any exception is logged and returned as a failed result rather than thrown.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Scheduling.VacationSchedule;
using TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems;
using TORSATRA.Kernel.Features.Scheduling.YearSchedule;
using TORSATRA.Kernel.Features.Scheduling.YearScheduleItems;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Enumerations;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Common.Scheduling.Readers
{
    internal class VacationScheduleReader : IVacationScheduleReader
    {
        private readonly ApplicationDbContext _dbContext;
        private readonly ILogger<IVacationScheduleReader> _logger;

        public VacationScheduleReader(ApplicationDbContext dbContext, ILogger<IVacationScheduleReader> logger)
        {
            _dbContext = dbContext;
            _logger = logger;
        }

        /// <summary>
        /// Returns a map keyed by date in which dates with neither a vacation nor a yearly row are
        /// simply absent; both range ends are included, so a seven-day range yields at most seven
        /// keys.
        /// </summary>
        public async Task<Result<Dictionary<DateOnly, ScheduleItemDto>?>> GetVacationSchedulePerEmployee(Guid employeeId, DateOnly startDate, DateOnly endDate, ScheduleItemDto? operationalItem)
        {
            try
            {
                // Yearly rows carry no employee filter, because they apply to everyone.
                var yearData = await _dbContext.YearSchedule
                    .AsNoTracking()
                    .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate)
                    .Include(link => link.ScheduleType)
                    .ToListAsync();

                // Unlike the yearly query, this query also filters by employee, so only this
                // employee's vacation days are read.
                var vacationData = await _dbContext.VacationSchedule
                    .AsNoTracking()
                    .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate && c.EmployeeId == employeeId)
                    .Include(link => link.ScheduleType)
                    .ToListAsync();

                // Entries are set through the indexer, so a second row for the same date replaces
                // the first instead of throwing.
                var scheduleVacation = new Dictionary<DateOnly, ScheduleItemDto>();

                foreach (var vs in vacationData)
                {
                    if (operationalItem == null)
                    {
                        // System schedule types are reported as VacationSystem and all others as
                        // Vacation; yearly days are always reported as Year.
                        scheduleVacation[vs.Timestamp] = new ScheduleItemDto(vs.ScheduleType.Id, vs.ScheduleType.Code, vs.ScheduleType.HtmlColor, vs.ScheduleType.Description, vs.ScheduleType.Hours, vs.ScheduleType.IsSystem ? ScheduleItemType.VacationSystem : ScheduleItemType.Vacation);
                    }
                    else
                    {
                        // When an operational item is supplied, it stands in for every vacation
                        // day and the row's own schedule type is not used.
                        scheduleVacation[vs.Timestamp] = operationalItem;
                    }
                }

                // This runs after the vacation loop so that yearly days take precedence; a date
                // holding both a vacation row and a yearly row ends up as Year.
                foreach (var ys in yearData)
                {
                    scheduleVacation[ys.Timestamp] = new ScheduleItemDto(ys.ScheduleType.Id, ys.ScheduleType.Code, ys.ScheduleType.HtmlColor, ys.ScheduleType.Description, ys.ScheduleType.Hours, ScheduleItemType.Year);
                }

                return Result.Ok(scheduleVacation);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while executing GetVacationSchedulePerEmployee");
                // The caller receives only a generic error, and the exception details go to the
                // log alone.
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Every active employee gets a key, even with no rows in the range, in which case the map
        /// holds only the yearly days. Employees are not ordered here, unlike in the department
        /// variant.
        /// </summary>
        public async Task<Result<Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>?>> GetVacationSchedule(DateOnly startDate, DateOnly endDate, ScheduleItemDto? operationalItem)
        {
            try
            {
                var yearData = await _dbContext.YearSchedule
                    .AsNoTracking()
                    .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate)
                    .Include(link => link.ScheduleType)
                    .ToListAsync();

                var employees = await _dbContext.Employees
                    .AsNoTracking()
                    .Where(c => c.IsActive)
                    .EmployeeToDto()
                    .ToListAsync();

                // The id list is passed to Contains in the next query, which limits the vacation
                // read to the loaded employees instead of the whole table.
                var employeeIds = employees.Select(c => c.Id).ToList();

                var scheduleVacation = await _dbContext.VacationSchedule
                    .AsNoTracking()
                    .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate && employeeIds.Contains(c.EmployeeId))
                    .Include(link => link.ScheduleType)
                    .ToListAsync();

                var schedule = new Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>();

                foreach (var employee in employees)
                {
                    schedule[employee] = new Dictionary<DateOnly, ScheduleItemDto>();

                    // Rows are split per employee in memory, so each employee scans the full
                    // vacation list once; the work grows with employees times rows.
                    foreach (var vs in scheduleVacation.Where(c => c.EmployeeId == employee.Id).ToList())
                    {
                        if (operationalItem == null)
                        {
                            schedule[employee][vs.Timestamp] = new ScheduleItemDto(vs.ScheduleType.Id, vs.ScheduleType.Code, vs.ScheduleType.HtmlColor, vs.ScheduleType.Description, vs.ScheduleType.Hours, vs.ScheduleType.IsSystem ? ScheduleItemType.VacationSystem : ScheduleItemType.Vacation);
                        }
                        else
                        {
                            schedule[employee][vs.Timestamp] = operationalItem;
                        }
                    }

                    // The same yearly rows are copied into every employee's map, so all employees
                    // share identical yearly days, and these override their vacation days.
                    foreach (var ys in yearData)
                    {
                        schedule[employee][ys.Timestamp] = new ScheduleItemDto(ys.ScheduleType.Id, ys.ScheduleType.Code, ys.ScheduleType.HtmlColor, ys.ScheduleType.Description, ys.ScheduleType.Hours, ScheduleItemType.Year);
                    }
                }

                return Result.Ok(schedule);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while executing GetVacationSchedule");
                // The caller receives a generic error, and the exception is recorded only in the
                // log.
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Builds the same per-employee maps as GetVacationSchedule, but only for active employees
        /// of the given department, loaded in name order. An unknown department yields an empty
        /// outer map with a successful result.
        /// </summary>
        public async Task<Result<Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>?>> GetVacationSchedulePerDepartment(Guid departmentId, DateOnly startDate, DateOnly endDate, ScheduleItemDto? operationalItem)
        {
            try
            {
                var yearData = await _dbContext.YearSchedule
                    .AsNoTracking()
                    .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate)
                    .Include(link => link.ScheduleType)
                    .ToListAsync();

                // The department and active filters are both applied in the query, so inactive
                // members never get a key.
                var employees = await _dbContext.Employees
                    .AsNoTracking()
                    .Where(c => c.DepartmentId == departmentId && c.IsActive)
                    .OrderBy(c => c.Name)
                    .EmployeeToDto()
                    .ToListAsync();

                var employeeIds = employees.Select(c => c.Id).ToList();

                // This is limited to the department's employee ids, so vacation rows of other
                // departments are never loaded.
                var scheduleVacation = await _dbContext.VacationSchedule
                    .AsNoTracking()
                    .Where(c => c.Timestamp >= startDate && c.Timestamp <= endDate && employeeIds.Contains(c.EmployeeId))
                    .Include(link => link.ScheduleType)
                    .ToListAsync();

                var schedule = new Dictionary<EmployeeDto, Dictionary<DateOnly, ScheduleItemDto>>();

                foreach (var employee in employees)
                {
                    schedule[employee] = new Dictionary<DateOnly, ScheduleItemDto>();

                    // The per-employee filter runs over the in-memory list loaded above, so no
                    // further database call is made inside the loop.
                    foreach (var vs in scheduleVacation.Where(c => c.EmployeeId == employee.Id).ToList())
                    {
                        if (operationalItem == null)
                        {
                            schedule[employee][vs.Timestamp] = new ScheduleItemDto(vs.ScheduleType.Id, vs.ScheduleType.Code, vs.ScheduleType.HtmlColor, vs.ScheduleType.Description, vs.ScheduleType.Hours, vs.ScheduleType.IsSystem ? ScheduleItemType.VacationSystem : ScheduleItemType.Vacation);
                        }
                        else
                        {
                            schedule[employee][vs.Timestamp] = operationalItem;
                        }
                    }

                    foreach (var ys in yearData)
                    {
                        // Writing the yearly rows last gives them precedence over vacation or
                        // operational entries on the same date.
                        schedule[employee][ys.Timestamp] = new ScheduleItemDto(ys.ScheduleType.Id, ys.ScheduleType.Code, ys.ScheduleType.HtmlColor, ys.ScheduleType.Description, ys.ScheduleType.Hours, ScheduleItemType.Year);
                    }
                }

                return Result.Ok(schedule);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while executing GetVacationSchedulePerDepartment");
                // The failure carries only the generic error, with the exception details kept in
                // the log.
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }
    }
}
