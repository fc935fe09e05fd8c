/*
 * Validates and persists year schedule items through the EF Core context, and reports outcomes as
 * FluentResults values. AddAsync and EditAsync run the same field checks, then query for a
 * duplicate description, then write and save. GetAsync and GetAllAsync project rows to DTOs
 * without change tracking, and RemoveAsync loads by key before deleting. After validation, the
 * database work in each method is wrapped so that exceptions are logged and returned as a generic
 * failure. This class does no rights checking; YearScheduleItemProcessor does that before it calls
 * in.
 */
using TORSATRA.Kernel.Extensions;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.YearScheduleItems;

public class YearScheduleItemHandler : IYearScheduleItemHandler
{
    private readonly Context.ApplicationDbContext          _dbContext;
    private readonly ILogger<IYearScheduleItemHandler> _logger;

    public YearScheduleItemHandler(Context.ApplicationDbContext dbContext, ILogger<IYearScheduleItemHandler> logger)
    {
        _dbContext = dbContext;
        _logger    = logger;
    }

    public async Task<Result<ScheduleItemDto>> AddAsync(AddScheduleItemCommand command)
    {
        #region Basic validation

        // The empty checks must run first because the length checks below dereference Description
        // and HtmlColor. Whitespace-only text passes them.
        if (string.IsNullOrEmpty(command.Description))
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.DescriptionMissing));
        }

        if (string.IsNullOrEmpty(command.HtmlColor))
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.HtmlColorMissing));
        }

        // A null Code is accepted here because the lifted comparison of null with an int is false.
        if (command.Code?.Length > YearScheduleItemValidation.MaxScheduleCodeLength)
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.CodeTooLong));
        }

        if (command.Description.Length > YearScheduleItemValidation.MaxScheduleDescriptionLength)
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.DescriptionTooLong));
        }

        if (command.HtmlColor.Length > YearScheduleItemValidation.MaxHtmlColorLength)
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.HtmlColorTooLong));
        }

        // The inclusive range is 1 to 24, so 0 and 25 fail while 1 and 24 pass.
        if (command.Hours > 24 || command.Hours < 1)
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.HoursInvalid));
        }

        // Together with the length check above, this requires HtmlColor to be exactly
        // MaxHtmlColorLength characters long and to begin with '#'. The characters after '#' are
        // not checked.
        if (!command.HtmlColor.StartsWith('#') || command.HtmlColor.Length != YearScheduleItemValidation.MaxHtmlColorLength)
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.HtmlColorInvalid));
        }

        #endregion

        #region Processing

        // This query sits outside the try block, so a database exception here reaches the caller
        // instead of being logged. The match is exact equality as the provider translates it, so
        // case sensitivity follows the database collation.
        bool nameUsed = await _dbContext.YearScheduleItems.AnyAsync(p => p.Description == command.Description);

        if (!string.IsNullOrEmpty(command.Description) && nameUsed)
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.DuplicateDescription));
        }

        try
        {
            // Id is not set here. The DTO is built after SaveChangesAsync, so it carries whatever
            // key the context assigned to the record.
            var newRecord = new YearScheduleItemRecord
            {
                Code      = command.Code,
                HtmlColor = command.HtmlColor,
                Description = command.Description,
                Hours = command.Hours
            };

            await _dbContext.AddAsync(newRecord);
            await _dbContext.SaveChangesAsync();

            return Result.Ok(YearScheduleItemProjections.ToDto(newRecord));
        }
        catch (Exception exception)
        {
            // The caller gets only a generic ExceptionDetected error, and the details go only to
            // the log.
            _logger.LogError(exception, "Exception detected while adding new year schedule item", Array.Empty<object>());

            return Result.Fail(ApplicationError.ExceptionDetected());
        }

        #endregion
    }

    /// <summary>
    /// Applies the same field rules as AddAsync and also requires a non-empty Id. The id is checked
    /// before any database access.
    /// </summary>
    public async Task<Result<ScheduleItemDto>> EditAsync(EditScheduleItemCommand command)
    {
        #region Basic validation

        if (command.Id == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.IdMissing));
        }

        if (string.IsNullOrEmpty(command.Description))
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.DescriptionMissing));
        }

        if (string.IsNullOrEmpty(command.HtmlColor))
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.HtmlColorMissing));
        }

        if (command.Code?.Length > YearScheduleItemValidation.MaxScheduleCodeLength)
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.CodeTooLong));
        }

        if (command.Description.Length > YearScheduleItemValidation.MaxScheduleDescriptionLength)
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.DescriptionTooLong));
        }

        if (command.HtmlColor.Length > YearScheduleItemValidation.MaxHtmlColorLength)
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.HtmlColorTooLong));
        }

        if (command.Hours > 24 || command.Hours < 1)
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.HoursInvalid));
        }

        if (!command.HtmlColor.StartsWith('#') || command.HtmlColor.Length != YearScheduleItemValidation.MaxHtmlColorLength)
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.HtmlColorInvalid));
        }

        #endregion

        #region Processing

        // Excluding the item's own Id lets an edit keep its current description without being
        // flagged as a duplicate.
        bool nameUsed = await _dbContext.YearScheduleItems.AnyAsync(p => p.Description == command.Description && p.Id != command.Id);

        if (!string.IsNullOrEmpty(command.Description) && nameUsed)
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.DuplicateDescription));
        }

        try
        {
            // FindAsync returns a tracked entity, or null when no row has that key. The NotFound
            // result is returned before any property is changed.
            YearScheduleItemRecord? item = await _dbContext.YearScheduleItems.FindAsync(command.Id);

            if (item == null)
            {
                return Result.Fail(ApplicationError.NotFound(YearScheduleItemErrors.NotFound));
            }

            item.Code = command.Code;
            item.HtmlColor = command.HtmlColor;
            item.Description = command.Description;
            item.Hours = command.Hours;

            // Update marks every property as modified, so all columns are written, including ones
            // the command left unchanged.
            _dbContext.Update(item);
            await _dbContext.SaveChangesAsync();

            return Result.Ok(YearScheduleItemProjections.ToDto(item));
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while editing year schedule item", Array.Empty<object>());

            return Result.Fail(ApplicationError.ExceptionDetected());
        }

        #endregion
    }

    /// <summary>
    /// Projects in the query so that only the DTO columns are read and nothing is tracked. An empty
    /// result maps to NotFound, not to an exception.
    /// </summary>
    public async Task<Result<ScheduleItemDto>> GetAsync(Guid id)
    {
        #region Basic validation
            
        if (id == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.IdMissing));
        }
            
        #endregion

        #region Processing
        try
        {
            ScheduleItemDto? result = await _dbContext.YearScheduleItems
                .AsNoTracking()
                .Where(b => b.Id == id)
                .ScheduleItemToDto()
                .FirstOrDefaultAsync();

            if (result == null)
            {
                return Result.Fail(ApplicationError.NotFound(YearScheduleItemErrors.NotFound));
            }
            return Result.Ok(result);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while getting all year schedule item records", Array.Empty<object>());

            return Result.Fail(ApplicationError.ExceptionDetected());
        }

        #endregion
    }

    /// <summary>
    /// Loading the entity first gives a NotFound result for a missing id, at the cost of a separate
    /// query before the delete.
    /// </summary>
    public async Task<Result> RemoveAsync(Guid id)
    {
        #region Basic validation

        if (id == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError(YearScheduleItemErrors.IdMissing));
        }

        #endregion

        #region Delete
        try
        {
            YearScheduleItemRecord? itemRecord = await _dbContext.YearScheduleItems.FindAsync(id);

            if (itemRecord == null)
            {
                return Result.Fail(ApplicationError.NotFound(YearScheduleItemErrors.NotFound));
            }

            _dbContext.YearScheduleItems.Remove(itemRecord);
            await _dbContext.SaveChangesAsync();

            return Result.Ok();
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while deleting year schedule item", Array.Empty<object>());

            return Result.Fail(ApplicationError.ExceptionDetected());
        }
        #endregion
    }
    /// <summary>
    /// Orders by description. An empty table returns Ok with an empty list, not a failure.
    /// </summary>
    public async Task<Result<List<ScheduleItemDto>>> GetAllAsync()
    {
        try
        {
            List<ScheduleItemDto> items = await _dbContext.YearScheduleItems
                .AsNoTracking()
                .OrderBy(s => s.Description)
                .ScheduleItemToDto()
                .ToListAsync();

            return Result.Ok(items);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while getting year schedule item records", Array.Empty<object>());

            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
