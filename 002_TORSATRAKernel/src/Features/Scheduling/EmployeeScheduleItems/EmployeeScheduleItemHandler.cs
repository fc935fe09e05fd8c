/*
 * Validates and carries out add, edit, get, remove and list operations on employee schedule items
 * through the database context, returning FluentResults values. Each method runs its input checks
 * first and returns a validation error keyed by a message code. Only then does it do its database
 * work inside a try block, where exceptions are logged and mapped to a generic exception error.
 * Items flagged IsSystem cannot be removed and keep their stored hours on edit. Reads use
 * no-tracking queries projected straight to DTOs, while edit and remove load the tracked entity
 * first.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Shared.Features.Scheduling.Contracts;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems;

/// <summary>
/// This class is used to handle employee schedule items.
/// </summary>
public class EmployeeScheduleItemHandler : IEmployeeScheduleItemHandler
{
    /// <summary>
    /// Every method reads or writes the EmployeeScheduleItems set through this context; each write
    /// commits with its own SaveChangesAsync call.
    /// </summary>
    private readonly ApplicationDbContext _dbContext;
    /// <summary>
    /// Used only inside the catch blocks, to record exceptions before they are turned into
    /// ExceptionDetected.
    /// </summary>
    private readonly ILogger<IEmployeeScheduleItemHandler> _logger;

    public EmployeeScheduleItemHandler(ApplicationDbContext dbContext, ILogger<IEmployeeScheduleItemHandler> logger)
    {
        _dbContext = dbContext;
        _logger = logger;
    }

    /// <inheritdoc/>
    public async Task<Result<ScheduleItemDto>> AddAsync(AddScheduleItemCommand command)
    {
        // Check for missing stuff
        if (string.IsNullOrEmpty(command.Description))
        {
            // Null and empty descriptions both stop here, which lets the Length checks below
            // dereference Description without a null check.
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.Name.Missing"));
        }

        if (string.IsNullOrEmpty(command.HtmlColor))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.HtmlColor.Missing"));
        }

        // Validate length
        if (command.Code?.Length > EmployeeScheduleItemValidation.MaxScheduleCodeLength)
        {
            // Code is optional: when it is null, the lifted comparison against the maximum is
            // false, so only a non-null code over the limit reaches this line.
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.Code.TooLong"));
        }

        if (command.Description.Length > EmployeeScheduleItemValidation.MaxScheduleDescriptionLength)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.Name.TooLong"));
        }

        // An over-long color fails here as TooLong; a shorter one passes and is rejected below as
        // Invalid, because the format check demands exactly the maximum length.
        if (command.HtmlColor.Length > EmployeeScheduleItemValidation.MaxHtmlColorLength)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.HtmlColor.TooLong"));
        }

        // Validate : Hours
        if (command.Hours > 24 || command.Hours < 1)
        {
            // Add accepts 1 to 24 hours inclusive, so 0 or 25 fail here; EditAsync also allows 0.
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.Hours.Invalid"));
        }

        // Validate : HtmlColor
        if (!command.HtmlColor.StartsWith("#") || command.HtmlColor.Length != EmployeeScheduleItemValidation.MaxHtmlColorLength)
        {
            // A color passes only when it starts with '#' and is exactly the maximum length, so a
            // string one character short also fails.
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.HtmlColor.Invalid"));
        }

        // Check for duplicates
        var descriptionExist = await _dbContext.EmployeeScheduleItems.AnyAsync(p => p.Description == command.Description);

        // Description is already known to be non-empty, so the outcome depends on descriptionExist
        // alone. The query above runs outside the try block, so a database exception there reaches
        // the caller without being logged.
        if (!string.IsNullOrEmpty(command.Description) & descriptionExist)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.Name.Duplicate"));
        }

        // Do your thing
        try
        {
            // Id is left unset; EF Core assigns a value to a Guid key when the entity is added, so
            // the returned DTO carries it. IsSystem keeps its default false.
            var newRecord = new EmployeeScheduleItemRecord
            {
                Code = command.Code,
                HtmlColor = command.HtmlColor,
                Description = command.Description,
                Hours = command.Hours
            };

            await _dbContext.AddAsync(newRecord);
            await _dbContext.SaveChangesAsync();
            // The DTO is built from the in-memory record after the save, not re-read from the
            // database.
            return Result.Ok(EmployeeScheduleItemProjections.ToDto(newRecord));
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while adding new employee schedule item");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <inheritdoc/>
    public async Task<Result<ScheduleItemDto>> EditAsync(EditScheduleItemCommand command)
    {
        // Check for missing stuff
        if (command.Id == Guid.Empty)
        {
            // An empty Guid is rejected before any query runs.
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.Id.Missing"));
        }

        if (string.IsNullOrEmpty(command.Description))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.Name.Missing"));
        }

        if (string.IsNullOrEmpty(command.HtmlColor))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.HtmlColor.Missing"));
        }

        // Validate length
        if (command.Code?.Length > EmployeeScheduleItemValidation.MaxScheduleCodeLength)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.Code.TooLong"));
        }

        if (command.Description.Length > EmployeeScheduleItemValidation.MaxScheduleDescriptionLength)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.Name.TooLong"));
        }

        if (command.HtmlColor.Length > EmployeeScheduleItemValidation.MaxHtmlColorLength)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.HtmlColor.TooLong"));
        }

        // Validate : HtmlColor
        if (!command.HtmlColor.StartsWith("#") || command.HtmlColor.Length != EmployeeScheduleItemValidation.MaxHtmlColorLength)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.HtmlColor.Invalid"));
        }

        // Validate : Hours
        if (command.Hours > 24 || command.Hours < 0)
        {
            // Edit accepts 0 to 24 hours, one value wider than AddAsync.
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.Hours.Invalid"));
        }

        // Check for duplicates
        var descriptionExist = await _dbContext.EmployeeScheduleItems.AnyAsync(p => p.Description == command.Description && p.Id != command.Id);

        // The item's own Id is excluded from the duplicate query, so saving an item with its
        // unchanged description passes.
        if (!string.IsNullOrEmpty(command.Description) & descriptionExist)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.Name.Duplicate"));
        }

        // Do your thing
        try
        {
            // Existence is checked only after all validation, so an unknown id sent with invalid
            // input gets the validation error, not NotFound.
            var item = await _dbContext.EmployeeScheduleItems.FindAsync(command.Id);
            if (item == null)
            {
                return Result.Fail(ApplicationError.NotFound("KernelError.EmployeeScheduleItem.NotFound"));
            }

            item.Code = command.Code;
            item.HtmlColor = command.HtmlColor;
            item.Description = command.Description;

            // For system items the submitted Hours value is ignored without error. The call still
            // succeeds and the returned DTO shows the stored hours.
            if (!item.IsSystem)
            {
                item.Hours = command.Hours;
            }

            // Update marks the whole entity as modified, so every column is written, not only the
            // changed ones.
            _dbContext.Update(item);
            await _dbContext.SaveChangesAsync();
            return Result.Ok(EmployeeScheduleItemProjections.ToDto(item));
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while editing employee schedule item");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <inheritdoc/>
    public async Task<Result<ScheduleItemDto>> GetAsync(Guid id)
    {
        if (id == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.Id.Missing"));
        }

        try
        {
            // The filter and the DTO projection translate into a single query; FirstOrDefaultAsync
            // yields null when no row matches.
            var item = await _dbContext.EmployeeScheduleItems.AsNoTracking().Where(b => b.Id == id).ScheduleItemToDto().FirstOrDefaultAsync();
            if (item == null)
            {
                return Result.Fail(ApplicationError.NotFound("KernelError.EmployeeScheduleItem.NotFound"));
            }

            return Result.Ok(item);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while getting all employee schedule item records");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <inheritdoc/>
    public async Task<Result> RemoveAsync(Guid id)
    {
        if (id == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.Id.Missing"));
        }

        try
        {
            // FindAsync returns a tracked entity, which the Remove call below needs.
            var item = await _dbContext.EmployeeScheduleItems.FindAsync(id);
            if (item == null)
            {
                return Result.Fail(ApplicationError.NotFound("KernelError.EmployeeScheduleItem.NotFound"));
            }

            if (item.IsSystem)
            {
                // System items get a validation error rather than NotFound, so the caller can tell
                // a blocked delete from a missing item.
                return Result.Fail(ApplicationError.ValidationError("KernelError.EmployeeScheduleItem.Blocked"));
            }

            _dbContext.EmployeeScheduleItems.Remove(item);
            await _dbContext.SaveChangesAsync();
            return Result.Ok();
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while deleting employee schedule item");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <inheritdoc/>
    public async Task<Result<List<ScheduleItemDto>>> GetAllAsync()
    {
        try
        {
            // The list is sorted by Description; an empty table gives Ok with an empty list rather
            // than a failure.
            var result = await _dbContext.EmployeeScheduleItems.AsNoTracking().OrderBy(s => s.Description).ScheduleItemToDto().ToListAsync();
            return Result.Ok(result);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Exception detected while getting employee schedule item records");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
