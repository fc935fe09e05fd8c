/*
 * Validates schedule group commands and reads and writes schedule group rows through the Entity
 * Framework context. Each method checks its input first and returns a validation failure with a
 * message key before touching records; adds and edits also confirm that the department exists.
 * Database work runs inside a try block where any exception is logged and turned into a generic
 * exception failure, so callers get a Result rather than an exception. Reads use no-tracking
 * queries projected straight to DTOs, while writes create or load a record, save it and map it
 * with ToDto.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroups
{
    public class ScheduleGroupHandler : IScheduleGroupHandler
    {
        private readonly ApplicationDbContext _dbContext;
        private readonly ILogger<IScheduleGroupHandler> _logger;

        public ScheduleGroupHandler(ApplicationDbContext dbContext, ILogger<IScheduleGroupHandler> logger)
        {
            _dbContext = dbContext;
            _logger = logger;
        }

        public async Task<Result<ScheduleGroupDto>> AddAsync(AddScheduleGroupCommand command)
        {
            // Null and empty names both fail here; a name made only of spaces passes this check.
            if (string.IsNullOrEmpty(command.Name))
            {
                return Result.Fail<ScheduleGroupDto>(ApplicationError.ValidationError("KernelError.ScheduleGroup.Name.Missing"));
            }

            if (command.Name.Length > ScheduleGroupValidation.MaxScheduleGroupNameLength)
            {
                return Result.Fail<ScheduleGroupDto>(ApplicationError.ValidationError("KernelError.ScheduleGroup.Name.TooLong"));
            }

            // Guid.Empty is rejected without a query; any other id still has to exist, which the
            // lookup below checks.
            if (command.DepartmentId == Guid.Empty)
            {
                return Result.Fail<ScheduleGroupDto>(ApplicationError.ValidationError("KernelError.ScheduleGroup.DepartmentId.Missing"));
            }

            // This lookup runs outside the try block, so a database exception here reaches the
            // caller instead of becoming an exception failure.
            var departmentExists = await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId);
            if(!departmentExists)
            {
                return Result.Fail<ScheduleGroupDto>(ApplicationError.ValidationError("KernelError.ScheduleGroup.DepartmentId.Invalid"));
            }

            try
            {
                // The new record starts active, and Entity Framework gives its Guid key a value
                // when it is added; Department is not loaded, so the returned DTO carries the
                // department only if the context has already filled that navigation.
                var newRecord = new ScheduleGroupRecord
                {
                    Name = command.Name,
                    DepartmentId = command.DepartmentId,
                    IsActive = true
                };

                await _dbContext.AddAsync(newRecord);
                await _dbContext.SaveChangesAsync();

                return Result.Ok(ScheduleGroupProjections.ToDto(newRecord));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while adding new schedule group");
                return Result.Fail<ScheduleGroupDto>(ApplicationError.ExceptionDetected());
            }
        }

        public async Task<Result<ScheduleGroupDto>> EditAsync(EditScheduleGroupCommand command)
        {
            // Checks run in this order, and a command with several problems reports only the
            // first: id, name, name length, department id, then department existence.
            if (command.Id == Guid.Empty)
            {
                return Result.Fail<ScheduleGroupDto>(ApplicationError.ValidationError("KernelError.ScheduleGroup.Id.Missing"));
            }

            if (string.IsNullOrEmpty(command.Name))
            {
                return Result.Fail<ScheduleGroupDto>(ApplicationError.ValidationError("KernelError.ScheduleGroup.Name.Missing"));
            }

            if (command.Name.Length > ScheduleGroupValidation.MaxScheduleGroupNameLength)
            {
                return Result.Fail<ScheduleGroupDto>(ApplicationError.ValidationError("KernelError.ScheduleGroup.Name.TooLong"));
            }

            if (command.DepartmentId == Guid.Empty)
            {
                return Result.Fail<ScheduleGroupDto>(ApplicationError.ValidationError("KernelError.ScheduleGroup.DepartmentId.Missing"));
            }

            // As in AddAsync, this query sits outside the try block, and it runs before the record
            // lookup, so an unknown id combined with a bad department reports the department error
            // rather than NotFound.
            var departmentExists = await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId);
            if (!departmentExists)
            {
                return Result.Fail<ScheduleGroupDto>(ApplicationError.ValidationError("KernelError.ScheduleGroup.DepartmentId.Invalid"));
            }

            try
            {
                // FindAsync returns a tracked entity, or null when no row has this id.
                var item = await _dbContext.ScheduleGroups.FindAsync(command.Id);
                if(item == null)
                {
                    return Result.Fail<ScheduleGroupDto>(ApplicationError.NotFound("KernelError.ScheduleGroup.NotFound"));
                }

                item.Name = command.Name;
                item.DepartmentId = command.DepartmentId;
                // Unlike AddAsync, the active flag comes from the command, so editing is also how
                // a group is deactivated or reactivated.
                item.IsActive = command.IsActive;

                // Update marks every property as modified, so the save writes all columns, not
                // just the changed ones.
                _dbContext.Update(item);
                await _dbContext.SaveChangesAsync();

                // FindAsync does not load Department, so the DTO's department is null unless the
                // context already tracks that department.
                return Result.Ok(ScheduleGroupProjections.ToDto(item));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while editing schedule group");
                return Result.Fail<ScheduleGroupDto>(ApplicationError.ExceptionDetected());
            }
        }

        public async Task<Result> RemoveAsync(Guid id)
        {
            if (id == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroup.Id.Missing"));
            }

            try
            {
                // A missing row yields NotFound rather than success, so deleting the same id twice
                // fails the second time.
                var result = await _dbContext.ScheduleGroups.FindAsync(id);
                if (result == null)
                {
                    return Result.Fail(ApplicationError.NotFound("KernelError.ScheduleGroup.NotFound"));
                }

                // The removal is saved at once; any failure during the save is caught below and
                // reported as an exception failure.
                _dbContext.ScheduleGroups.Remove(result);
                await _dbContext.SaveChangesAsync();

                return Result.Ok();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while deleting schedule group");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        public async Task<Result<ScheduleGroupDto>> GetAsync(Guid id)
        {
            if (id == Guid.Empty)
            {
                return Result.Fail<ScheduleGroupDto>(ApplicationError.ValidationError("KernelError.ScheduleGroup.Id.Missing"));
            }

            try
            {
                // The projection runs in the database and reads Department and its Branch;
                // FirstOrDefaultAsync gives null when no row matches.
                var scheduleGroup = await _dbContext
                    .ScheduleGroups
                    .AsNoTracking()
                    .Include(link => link.Department)
                    .Where(b => b.Id == id)
                    .ScheduleGroupToDto()
                    .FirstOrDefaultAsync();

                if (scheduleGroup == null)
                {
                    return Result.Fail<ScheduleGroupDto>(ApplicationError.NotFound("KernelError.ScheduleGroup.NotFound"));
                }

                return Result.Ok(scheduleGroup);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while getting schedule group");
                return Result.Fail<ScheduleGroupDto>(ApplicationError.ExceptionDetected());
            }
        }

        public async Task<Result<List<ScheduleGroupDto>>> GetAllAsync(GetScheduleGroupRecordsCommand command)
        {
            // A null DepartmentId means all departments; a set value must be non-empty and must
            // exist, so filtering by an unknown department fails instead of returning an empty
            // list.
            if(command.DepartmentId != null)
            {
                if(command.DepartmentId == Guid.Empty)
                {
                    return Result.Fail<List<ScheduleGroupDto>>(ApplicationError.ValidationError("KernelError.ScheduleGroup.DepartmentId.Missing"));
                }

                var departmentExists = await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId);
                if (!departmentExists)
                {
                    return Result.Fail<List<ScheduleGroupDto>>(ApplicationError.ValidationError("KernelError.ScheduleGroup.DepartmentId.Invalid"));
                }
            }

            try
            {
                var dbQuery = _dbContext.ScheduleGroups.AsNoTracking();
                if (command.DepartmentId != null)
                {
                    dbQuery = dbQuery.Where(e => e.DepartmentId == command.DepartmentId.Value);
                }

                // Any filter value not listed falls back to no filtering, the same as All.
                // Example: InactiveOnly with department D returns only D's groups whose IsActive
                // is false.
                dbQuery = command.Filter switch
                {
                    Shared.General.Enumerations.DataFilter.ActiveOnly => dbQuery.Where(e => e.IsActive == true),
                    Shared.General.Enumerations.DataFilter.InactiveOnly => dbQuery.Where(e => e.IsActive == false),
                    Shared.General.Enumerations.DataFilter.All => dbQuery,
                    _ => dbQuery,
                };

                // Results come back sorted by Name; when no rows match, the result is Ok with an
                // empty list, not a failure.
                var result = await dbQuery.OrderBy(s => s.Name)
                                          .ScheduleGroupToDto()
                                          .ToListAsync();

                return Result.Ok(result);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while getting schedule group records");
                return Result.Fail<List<ScheduleGroupDto>>(ApplicationError.ExceptionDetected());
            }
        }
    }
}
