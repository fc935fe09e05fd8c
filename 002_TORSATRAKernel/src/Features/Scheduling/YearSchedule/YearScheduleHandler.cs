/*
 * Validates and stores per-day year schedule entries through the application database context, and
 * reports each outcome as a FluentResults result. The single-date add and remove methods build a
 * one-day range command and pass it to the range methods, so every write goes through
 * AddRangeAsync or RemoveRangeAsync. Validation problems return failures with message keys before
 * the database is touched. Database exceptions are logged and returned as a generic exception
 * error. Every operation rejects dates before 2024-01-01, and the add path never stores a Saturday
 * or Sunday.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
namespace TORSATRA.Kernel.Features.Scheduling.YearSchedule;

/// <summary>
/// Handler class for all YearSchedule operations in the application.
/// </summary>
public class YearScheduleHandler : IYearScheduleHandler
{
    private readonly ApplicationDbContext _dbContext;
    private readonly ILogger<IYearScheduleHandler> _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="YearScheduleHandler"/> class.
    /// </summary>
    /// <param name="dbContext">Database context for database operations</param>
    /// <param name="logger">Logger for YearScheduleHhandler class</param>
    public YearScheduleHandler(ApplicationDbContext dbContext, ILogger<IYearScheduleHandler> logger)
    {
        _dbContext = dbContext;
        _logger = logger;
    }

    /// <inheritdoc/>
    public async Task<Result<YearScheduleDto>> AddAsync(AddYearScheduleCommand command)
    {
        if (command.Timestamp < new DateOnly(2024,01,01))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.YearScheduleErrors.Date.Invalid"));
        }
        
        // A single date is rejected if it falls on a weekend, while a range skips weekends without
        // failing; rejecting it here keeps the one-day range below from producing an empty list.
        if (command.Timestamp.DayOfWeek == DayOfWeek.Sunday || command.Timestamp.DayOfWeek == DayOfWeek.Saturday)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.YearScheduleErrors.Date.Invalid"));
        }
        
        // Start and end are the same date, so the range loop creates exactly one record, and the
        // schedule type checks are done there.
        var result = await AddRangeAsync(new AddRangeYearScheduleCommand(command.Timestamp, command.Timestamp, command.ScheduleTypeId));
        
        if(result.IsSuccess)
        {
            // Index 0 exists because the weekend check above ensures the one-day range produced
            // one record.
            return result.Value[0];
        }
        else
        {
            // Only the first error of the range result is passed on to the caller.
            return Result.Fail(result.Errors[0]); 
        }
    }

    /// <inheritdoc/>
    public async Task<Result<List<YearScheduleDto>>> AddRangeAsync(AddRangeYearScheduleCommand command)
    {
        // An empty id is rejected here, before the database lookup below runs.
        if (command.ScheduleTypeId == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.YearScheduleErrors.ScheduleItemId.Missing"));
        }
        
        if (command.StartTimestamp < new DateOnly(2024,01,01))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.YearScheduleErrors.Date.Invalid"));
        }
        
        if (command.EndTimestamp < command.StartTimestamp)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.YearScheduleErrors.Dates.Invalid"));
        }

        // Checks that the schedule type exists, so no record is created with a schedule type id
        // that has no row.
        if (!await _dbContext.YearScheduleItems.AnyAsync(
            p => p.Id == command.ScheduleTypeId))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.YearScheduleErrors.ScheduleItemId.Invalid"));
        }
        
        try
        {
            var startDate = command.StartTimestamp;
            var scheduleItems = new List<YearScheduleRecord>();
            // Starting one day early lets the do-while step forward first, so the loop covers
            // StartTimestamp through EndTimestamp inclusive. Example: Friday to Monday adds
            // Friday, skips Saturday and Sunday, adds Monday, then stops because EndTimestamp is
            // no longer later than startDate.
            startDate = startDate.AddDays(-1);

            do
            {
                startDate = startDate.AddDays(1);
                // Weekend days are skipped. A range that holds only weekend days yields an empty
                // list, which is still saved and returned as success.
                if (startDate.DayOfWeek != DayOfWeek.Sunday && startDate.DayOfWeek != DayOfWeek.Saturday)
                {
                    var scheduleItem = new YearScheduleRecord { ScheduleTypeId = command.ScheduleTypeId, Timestamp = startDate };
                    scheduleItems.Add(scheduleItem);
                }
            }
            while (command.EndTimestamp > startDate);
            // The whole batch is written by one SaveChangesAsync call. Any exception it throws is
            // logged below and returned as a generic failure.
            await _dbContext.AddRangeAsync(scheduleItems);
            await _dbContext.SaveChangesAsync();

            var addedDtos = new List<YearScheduleDto>();
            // The DTOs come from the in-memory records in the order they were generated, which is
            // ascending by date.
            foreach (var individualItem in scheduleItems)
            {
                addedDtos.Add(new YearScheduleDto(individualItem.Timestamp, individualItem.ScheduleTypeId));
            }
            return Result.Ok(addedDtos);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while adding year schedule range records");
            return Result.Fail(ApplicationError.ExceptionDetected()); 
        }
    }

    /// <inheritdoc/>
    public async Task<Result<List<YearScheduleDto>>> GetRangeAsync(GetRangeYearScheduleCommand command)
    {
        // Unlike the add path, reads have no weekend check; weekend dates simply match nothing.
        if (command.StartTimestamp < new DateOnly(2024,01,01))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.YearScheduleErrors.Date.Invalid"));
        }
        
        if (command.EndTimestamp < command.StartTimestamp)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.YearScheduleErrors.Dates.Invalid"));
        }
        
        try
        {
            // This query only reads, so change tracking is turned off. Both range bounds are
            // inclusive, and results come back newest date first.
            var results = await _dbContext.YearSchedule.AsNoTracking()
                .Where(c => c.Timestamp >= command.StartTimestamp && c.Timestamp <= command.EndTimestamp)
                .OrderByDescending(s => s.Timestamp)
                .Select(s => new YearScheduleDto(s.Timestamp, s.ScheduleTypeId)).ToListAsync();
            return Result.Ok(results);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while getting year Schedule records");
            return Result.Fail(ApplicationError.ExceptionDetected()); 
        }
    }

    /// <inheritdoc/>
    public async Task<Result> RemoveAsync(RemoveYearScheduleCommand command)
    {
        // There is no weekend check here. A weekend date matches no record, and RemoveRangeAsync
        // still returns success.
        if (command.Timestamp < new DateOnly(2024,01,01))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.YearScheduleErrors.Date.Invalid"));
        }

        return await RemoveRangeAsync(new RemoveRangeYearScheduleCommand(command.Timestamp, command.Timestamp));
    }

    /// <inheritdoc/>
    public async Task<Result> RemoveRangeAsync(RemoveRangeYearScheduleCommand command)
    {
        if (command.StartTimestamp < new DateOnly(2024,01,01))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.YearScheduleErrors.Date.Invalid"));
        }
        
        if (command.EndTimestamp < command.StartTimestamp)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.YearScheduleErrors.Dates.Invalid"));
        }
        
        try
        {
            // The records are loaded with tracking so that RemoveRange can mark them as deleted.
            var ScheduleRecords = await _dbContext.YearSchedule
                .Where(c => c.Timestamp >= command.StartTimestamp && c.Timestamp <= command.EndTimestamp).ToListAsync();
            // When nothing matches, nothing is saved and the result is still success, so removing
            // an absent date is not an error.
            if (ScheduleRecords.Any())
            {
               _dbContext.YearSchedule.RemoveRange(ScheduleRecords);
               await _dbContext.SaveChangesAsync();
               return Result.Ok();
            } 
            return Result.Ok(); 
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while deleting year schedule");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
