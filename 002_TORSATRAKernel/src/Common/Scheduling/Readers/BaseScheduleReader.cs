/*
 * Reads scheduling reference data from the EF Core context: calculation periods overlapping a date
 * range, the list of schedule items for a filter, and the year schedule by date. Every query runs
 * with AsNoTracking, so the returned DTOs are detached from the context. Each method wraps its
 * work in try/catch, logs any exception and returns a failed Result carrying
 * ApplicationError.ExceptionDetected instead of throwing. The methods share only the injected
 * context and logger and need no call order.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Features.Basic.CalculationPeriods;
using TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems;
using TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems;
using TORSATRA.Kernel.Features.Scheduling.YearSchedule;
using TORSATRA.Kernel.Features.Scheduling.YearScheduleItems;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Enumerations;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TORSATRA.Kernel.Common.Scheduling.Readers
{
    internal class BaseScheduleReader : IBaseScheduleReader
    {
        private readonly ApplicationDbContext _dbContext;
        private readonly ILogger<IBaseScheduleReader> _logger;

        public BaseScheduleReader(ApplicationDbContext dbContext, ILogger<IBaseScheduleReader> logger) 
        { 
            _dbContext = dbContext;
            _logger = logger;
        }

        public async Task<Result<List<CalculationPeriodDto>>> GetCalculationPeriods(DateOnly startDate, DateOnly endDate)
        {
            try
            {
                // Overlap test: a period qualifies when it ends strictly after startDate and
                // starts on or before endDate. For a period 1–31 January, startDate 31 January
                // excludes it, while startDate 30 January includes it. Results are ordered by
                // PeriodStart.
                return Result.Ok(await _dbContext.CalculationPeriods.AsNoTracking()
                    .Where(c => c.PeriodEnd > startDate && c.PeriodStart <= endDate)
                    .OrderBy(s => s.PeriodStart)
                    .CalculationPeriodToDto().ToListAsync());
            }
            catch (Exception ex)
            {
                // Callers get only the generic error; exception details reach the log alone.
                _logger.LogError(ex, "Exception detected while executing GetCalculationPeriods");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Year schedule items are always included; the filter decides what is appended after them.
        /// </summary>
        public async Task<Result<List<ScheduleItemDto>>> GetScheduleItemsList(ScheduleItemsType filter, ScheduleItemDto? operationalItem)
        {
            try
            {
                List<ScheduleItemDto> result = await _dbContext.YearScheduleItems.AsNoTracking().ScheduleItemToDto().ToListAsync();
                if 
                (
                       filter == ScheduleItemsType.Vacation 
                    || filter == ScheduleItemsType.EmployeeProject
                )
                {
                    // With no operationalItem, all non-system vacation items are added; otherwise
                    // the given item is added and vacation items are not queried.
                    if (operationalItem == null)
                    {
                        List<ScheduleItemDto> vacationItems = await _dbContext.VacationScheduleItems.AsNoTracking().Where(c => !c.IsSystem)
                            .ScheduleItemToDto().ToListAsync();

                        result.AddRange(vacationItems);
                    }
                    else
                    {
                        result.Add(operationalItem);
                    }
                }

                // EmployeeProject also passes the block above, giving year, vacation or
                // operational, then employee items in that order.
                if (filter == ScheduleItemsType.EmployeeProject)
                {
                    List<ScheduleItemDto> employeeItems = await _dbContext.EmployeeScheduleItems.AsNoTracking().ScheduleItemToDto().ToListAsync();
                    result.AddRange(employeeItems);
                }

                return Result.Ok(result);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while executing GetScheduleItemsList");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        public async Task<Result<Dictionary<DateOnly, ScheduleItemDto>>> GetYearSchedule(DateOnly startDate, DateOnly endDate)
        {
            try
            {
                // Both range ends are inclusive. Include loads ScheduleType so ToDto can read it
                // after materialization; a duplicate Timestamp makes ToDictionary throw, which the
                // catch turns into a failed Result.
                return Result.Ok((await _dbContext.YearSchedule.AsNoTracking().Where(c => (c.Timestamp >= startDate && c.Timestamp <= endDate))
                    .Include(link => link.ScheduleType).ToListAsync()).ToDictionary(c => c.Timestamp, c => c.ScheduleType.ToDto()));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while executing GetYearSchedule");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

    }
}
