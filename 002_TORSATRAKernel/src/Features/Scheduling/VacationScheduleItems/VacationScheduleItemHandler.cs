/*
 * Validates, stores and reads vacation schedule items in the application database, and returns
 * every outcome as a FluentResults result instead of throwing. Each write method runs its input
 * checks first and returns a validation error before any database work. It then runs a
 * duplicate-description query, and only after that opens a try block around the load, change and
 * save. Items flagged IsSystem are partly protected: edits leave their hours alone and removal is
 * refused. Reads use the query projection in VacationScheduleItemProjections, while writes convert
 * the saved record with the in-memory ToDto.
 */
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Constants;
using TORSATRA.Shared.General.Enumerations;
using TORSATRA.Shared.General.Interfaces;
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems
{
    public class VacationScheduleItemHandler : IVacationScheduleItemHandler
    {
        private readonly ApplicationDbContext _dbContext;
        private readonly ILogger<IVacationScheduleItemHandler> _logger;

        public VacationScheduleItemHandler(
            ApplicationDbContext dbContext,
            ILogger<IVacationScheduleItemHandler> logger)
        {
            _dbContext = dbContext;
            _logger = logger;
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins: missing description, missing
        /// colour, the three length limits, the hours range, the colour format, and finally the
        /// description duplicate. Code may be null, because its length check uses ?. and a null
        /// length compared with a number gives false.
        /// </summary>
        public async Task<Result<ScheduleItemDto>> AddAsync(AddScheduleItemCommand command)
        {
            if (string.IsNullOrEmpty(command.Description))
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.Name.Missing"));

            if (string.IsNullOrEmpty(command.HtmlColor))
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.HtmlColor.Missing"));

            if (command.Code?.Length > VacationScheduleItemValidation.MaxScheduleCodeLength)
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.Code.TooLong"));

            if (command.Description.Length > VacationScheduleItemValidation.MaxScheduleDescriptionLength)
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.Name.TooLong"));

            if (command.HtmlColor.Length > VacationScheduleItemValidation.MaxHtmlColorLength)
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.HtmlColor.TooLong"));

            // Zero hours is accepted here, unlike in EditAsync, which requires at least 1. For
            // example, 0 and 24 pass, while -1 and 25 fail.
            if (command.Hours > 24 || command.Hours < 0)
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.Hours.Invalid"));

            // Together with the TooLong check above, this requires a colour of exactly
            // MaxHtmlColorLength characters that begins with '#'. Longer strings were already
            // rejected, so this catches strings that are too short or lack the leading '#'.
            if (!command.HtmlColor.StartsWith("#") || command.HtmlColor.Length != VacationScheduleItemValidation.MaxHtmlColorLength)
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.HtmlColor.Invalid"));

            // Uniqueness is checked on Description only, inside the database query, so two items
            // may share a Code.
            bool isDuplicate = await _dbContext.VacationScheduleItems.AnyAsync(p => p.Description == command.Description);

            if (!string.IsNullOrEmpty(command.Description) && isDuplicate)
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.Code.Duplicate"));

            try
            {
                // IsSystem is not set, so items created here are never system items, and Id is not
                // assigned here either.
                var newRecord = new VacationScheduleItemRecord
                {
                    Code = command.Code,
                    HtmlColor = command.HtmlColor,
                    Description = command.Description,
                    Hours = command.Hours,
                };

                await _dbContext.AddAsync(newRecord);
                await _dbContext.SaveChangesAsync();

                // The DTO is built from the record after SaveChangesAsync, so it reflects the
                // values as they were saved.
                return Result.Ok(VacationScheduleItemProjections.ToDto(newRecord));
            }
            catch (Exception x)
            {
                // Failures during the insert or save are logged with the exception and reduced to
                // a generic ExceptionDetected error, so callers never see the exception itself.
                _logger.LogError(x, "Exception detected while adding new vacation schedule item");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Applies the same checks as AddAsync plus a non-empty Id, except that hours must lie
        /// between 1 and 24.
        /// </summary>
        public async Task<Result<ScheduleItemDto>> EditAsync(EditScheduleItemCommand command)
        {
            if (command.Id == Guid.Empty)
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.Id.Missing"));

            if (string.IsNullOrEmpty(command.Description))
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.Name.Missing"));

            if (string.IsNullOrEmpty(command.HtmlColor))
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.HtmlColor.Missing"));

            if (command.Code?.Length > VacationScheduleItemValidation.MaxScheduleCodeLength)
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.Code.TooLong"));

            if (command.Description.Length > VacationScheduleItemValidation.MaxScheduleDescriptionLength)
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.Name.TooLong"));

            if (command.HtmlColor.Length > VacationScheduleItemValidation.MaxHtmlColorLength)
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.HtmlColor.TooLong"));

            if (command.Hours > 24 || command.Hours < 1)
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.Hours.Invalid"));

            if (!command.HtmlColor.StartsWith("#") || command.HtmlColor.Length != VacationScheduleItemValidation.MaxHtmlColorLength)
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.HtmlColor.Invalid"));

            // The item being edited is excluded by Id, so saving an item with its own unchanged
            // description does not count as a duplicate.
            bool isDuplicate = await _dbContext.VacationScheduleItems.AnyAsync(p => p.Description == command.Description && p.Id != command.Id);

            if (!string.IsNullOrEmpty(command.Description) && isDuplicate)
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.Code.Duplicate"));

            try
            {
                // FindAsync returns a tracked entity, so the assignments below are picked up by
                // SaveChangesAsync. An unknown Id reaches this point only after validation and the
                // duplicate query have passed, and then yields NotFound.
                var item = await _dbContext.VacationScheduleItems.FindAsync(command.Id);

                if (item == null)
                    return Result.Fail(ApplicationError.NotFound("KernelError.VacationScheduleItem.NotFound"));

                item.Code = command.Code;
                item.HtmlColor = command.HtmlColor;
                item.Description = command.Description;
                
                // System items keep their stored hours, while code, colour and description still
                // change. For example, the seeded item with 0 hours stays at 0 whatever the
                // command asks for.
                if (!item.IsSystem)
                {
                    item.Hours = command.Hours;
                }

                // Update marks the whole entity as modified, so every mapped column is written,
                // not only the ones that changed.
                _dbContext.Update(item);
                await _dbContext.SaveChangesAsync();

                return Result.Ok(VacationScheduleItemProjections.ToDto(item));
            }
            catch (Exception x)
            {
                _logger.LogError(x, "Exception detected while editing vacation schedule item");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        public async Task<Result<ScheduleItemDto>> GetAsync(Guid id)
        {
            if (id == Guid.Empty)
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.Id.Missing"));

            try
            {
                // AsNoTracking plus the projection means only the DTO columns are read and nothing
                // is attached to the context.
                var item = await _dbContext.VacationScheduleItems
                    .AsNoTracking()
                    .Where(b => b.Id == id)
                    .ScheduleItemToDto()
                    .FirstOrDefaultAsync();

                if (item == null)
                    return Result.Fail(ApplicationError.NotFound("KernelError.VacationScheduleItem.NotFound"));

                return Result.Ok(item);
            }
            catch (Exception x)
            {
                _logger.LogError(x, "Exception detected while getting all vacation schedule item records");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        public async Task<Result> RemoveAsync(Guid id)
        {
            if (id == Guid.Empty)
                return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.Id.Missing"));

            try
            {
                var item = await _dbContext.VacationScheduleItems.FindAsync(id);

                if (item == null)
                    return Result.Fail(ApplicationError.NotFound("KernelError.VacationScheduleItem.NotFound"));

                // System items cannot be deleted. This check comes after the lookup, so an unknown
                // Id reports NotFound rather than Blocked.
                if(item.IsSystem)
                    return Result.Fail(ApplicationError.ValidationError("KernelError.VacationScheduleItem.Blocked"));

                _dbContext.VacationScheduleItems.Remove(item);
                await _dbContext.SaveChangesAsync();

                return Result.Ok();
            }
            catch (Exception x)
            {
                _logger.LogError(x, "Exception detected while deleting vacation schedule item");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        public async Task<Result<List<ScheduleItemDto>>> GetAllAsync()
        {
            try
            {
                // Returns every item sorted by Description. When there are none, the result is an
                // empty list rather than a failure.
                var records = await _dbContext.VacationScheduleItems
                    .AsNoTracking()
                    .OrderBy(s => s.Description)
                    .ScheduleItemToDto()
                    .ToListAsync();

                return Result.Ok(records);
            }
            catch (Exception x)
            {
                _logger.LogError(x, "Exception detected while getting vacation schedule item records");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }        
    }
}
