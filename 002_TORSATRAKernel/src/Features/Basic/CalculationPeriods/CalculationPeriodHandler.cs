/*
 * Creates, edits, deletes and reads calculation periods directly through the application database
 * context. Each mutating method validates the command first and returns a failed Result carrying
 * an error key; it then creates or loads the record and saves changes. Exceptions raised inside
 * the try blocks are logged and turned into a generic exception error. Reads use no-tracking
 * queries projected straight to DTOs. Outcomes are returned as FluentResults values rather than
 * thrown.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Threading;


namespace TORSATRA.Kernel.Features.Basic.CalculationPeriods;

public class CalculationPeriodHandler : ICalculationPeriodHandler
{
    private readonly ApplicationDbContext _dbContext;
    private readonly ILogger<ICalculationPeriodHandler> _logger;

    public CalculationPeriodHandler(ApplicationDbContext dbContext, ILogger<ICalculationPeriodHandler> logger)
    {
        _dbContext = dbContext;
        _logger = logger;
    }

    public async Task<Result<CalculationPeriodDto>> AddAsync(AddCalculationPeriodCommand command)
    {
        // The duplicate lookup runs before the other checks and outside the try block, so an
        // exception from this query is not caught or logged here.
        var alreadyExists = await _dbContext.CalculationPeriods.AnyAsync(p => p.Code == command.Code);
        if (alreadyExists)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.CalculationPeriod.Code.Duplicate"));
        }
        if (string.IsNullOrEmpty(command.Code))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.CalculationPeriod.Code.Missing"));
        }
        if (command.Code.Length > CalculationPeriodValidation.MaxCalculationPeriodCodeLength)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.CalculationPeriod.Code.TooLong"));
        }
        // Start dates in years before 2024 are rejected. For example, 2023-12-31 fails and
        // 2024-01-01 passes, before the start/end order is checked.
        if (command.PeriodStart.Year < 2024)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.CalculationPeriod.Date.Invalid"));
        }
        // Equal start and end dates pass, so a one-day period is allowed; only a start after the
        // end fails.
        if(command.PeriodStart > command.PeriodEnd)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.CalculationPeriod.Dates.Invalid"));
        }

        try
        {
            var newRecord = new CalculationPeriodRecord
            {
                Code = command.Code,
                PeriodStart = command.PeriodStart,
                PeriodEnd = command.PeriodEnd
            };
            await _dbContext.AddAsync(newRecord, CancellationToken.None);
            await _dbContext.SaveChangesAsync(CancellationToken.None);
            // EF Core assigns the Guid key when the record is added, so the DTO built from
            // newRecord after saving carries the new Id.
            return Result.Ok(CalculationPeriodProjections.ToDto(newRecord));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while adding new CalculationPeriod");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<CalculationPeriodDto>> EditAsync(EditCalculationPeriodCommand command)
    {
        // Excluding the record's own Id lets an edit keep its current code, while another record
        // holding the same code still fails. Example: record A with code P1 saved again as P1
        // passes, but changing record B to P1 fails.
        var alreadyExists = await _dbContext.CalculationPeriods.AnyAsync(p => p.Code == command.Code && p.Id != command.Id);
        if (alreadyExists)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.CalculationPeriod.Code.Duplicate"));
        }
        if (string.IsNullOrEmpty(command.Code))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.CalculationPeriod.Code.Missing"));
        }
        if (command.Code.Length > CalculationPeriodValidation.MaxCalculationPeriodCodeLength)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.CalculationPeriod.Code.TooLong"));
        }
        // The empty-Id check comes after the code checks, so a command with both a missing code
        // and an empty Id reports the missing code.
        if (command.Id == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.CalculationPeriod.Id.Missing"));
        }
        if (command.PeriodStart.Year < 2024)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.CalculationPeriod.Date.Invalid"));
        }
        if (command.PeriodStart > command.PeriodEnd)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.CalculationPeriod.Dates.Invalid"));
        }

        try
        {
            // FindAsync returns a tracked entity, so the assignments below are what
            // SaveChangesAsync writes; a missing row yields NotFound rather than an exception.
            var item = await _dbContext.CalculationPeriods.FindAsync(command.Id);
            if (item == null)
            {
                return Result.Fail(ApplicationError.NotFound("KernelError.CalculationPeriod.NotFound"));
            }
            item.Code = command.Code;
            item.PeriodStart = command.PeriodStart;
            item.PeriodEnd = command.PeriodEnd;
            // Update marks the whole entity as modified, so every column is written even when only
            // one value changed.
            _dbContext.Update(item);
            await _dbContext.SaveChangesAsync(CancellationToken.None);

            return Result.Ok(CalculationPeriodProjections.ToDto(item));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while editing CalculationPeriod");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }


    }

    public async Task<Result> RemoveAsync(Guid id)
    {
        // An empty Guid is rejected before any database access.
        if (id == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.CalculationPeriod.Id.Missing"));
        }
        try
        {
            var item = await _dbContext.CalculationPeriods.FindAsync(id);
            if (item == null)
            {
                return Result.Fail(ApplicationError.NotFound("KernelError.CalculationPeriod.NotFound"));
            }
            _dbContext.CalculationPeriods.Remove(item);
            await _dbContext.SaveChangesAsync(CancellationToken.None);
            return Result.Ok();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while deleting CalculationPeriod");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<CalculationPeriodDto>> GetAsync(Guid id)
    {
        if (id == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.CalculationPeriod.Id.Missing"));
        }
        try
        {
            // AsNoTracking with the translated projection reads only the DTO fields without
            // attaching an entity. FirstOrDefaultAsync gives null when no row matches, which
            // becomes NotFound.
            var r = await _dbContext.CalculationPeriods
                .AsNoTracking()
                .Where(b => b.Id == id)
                .CalculationPeriodToDto()
                .FirstOrDefaultAsync(CancellationToken.None);
            if (r == null)
            {
                return Result.Fail(ApplicationError.NotFound("KernelError.CalculationPeriod.NotFound"));
            }
            return Result.Ok(r);

        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while getting CalculationPeriod");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<List<CalculationPeriodDto>>> GetAllAsync()
    {
        try
        {
            // Returns every period ordered by Code; an empty table gives a successful empty list,
            // not a failure.
            var records = await _dbContext.CalculationPeriods
                  .AsNoTracking()
                  .OrderBy(s => s.Code)
                  .CalculationPeriodToDto()
                  .ToListAsync(CancellationToken.None);

            return Result.Ok(records);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while getting company CalculationPeriod records");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
        
    }
}
