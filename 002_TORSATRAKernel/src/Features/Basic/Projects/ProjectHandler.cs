/*
 * Validates project commands against the database, then creates, updates, deletes and reads
 * project records, returning FluentResults instead of throwing. Each write method checks its
 * inputs in a fixed order and returns on the first failure, so a caller gets one error key per
 * call. Persistence runs inside try blocks that log any exception and turn it into a generic
 * failure. The reads project rows straight into DTOs without change tracking.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Features.Basic.Branches;
using FluentResults;
using Microsoft.Extensions.Logging;
using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Features.Basic.Projects;

public class ProjectHandler(ApplicationDbContext dbContext, ILogger<IProjectHandler> logger) : IProjectHandler
{
    private readonly ApplicationDbContext _dbContext = dbContext;
    private readonly ILogger<IProjectHandler> _logger = logger;

    public async Task<Result<ProjectDto>> AddAsync(AddProjectCommand command)
    {
        // The uniqueness query runs before the empty and length checks, so a duplicate code is
        // reported even when other fields are also invalid. An exception from this query is
        // outside the try block and reaches the caller.
        if (await _dbContext.Projects.AnyAsync(p => p.Code == command.Code))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.Code.Duplicate"));
        }

        if (String.IsNullOrEmpty(command.Code))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.Code.Missing"));
        }

        if (String.IsNullOrEmpty(command.Name))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.Name.Missing"));
        }

        if (command.Code.Length > ProjectValidation.MaxProjectCodeLength)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.Code.TooLong"));
        }

        if (command.Name.Length > ProjectValidation.MaxProjectNameLength)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.Name.TooLong"));
        }

        // Guid.Empty counts as missing. The existence query below then rejects ids that match no
        // branch row.
        if (command.BranchId == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.BranchId.Missing"));
        }

        if (!await _dbContext.Branches.AnyAsync(p => p.Id == command.BranchId))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.BranchId.Invalid"));
        }

        // Only the insert is guarded here; exceptions from the validation queries above propagate
        // unchanged.
        try
        {
            // Id stays at its default and IsActive is forced to true. EF Core assigns the Guid key
            // when the record is added, so the DTO built after saving carries that key.
            var newRecord = new ProjectRecord
            {
                Code = command.Code,
                Name = command.Name,
                IsActive = true,
                BranchId = command.BranchId
            };

            await _dbContext.AddAsync(newRecord);
            await _dbContext.SaveChangesAsync();

            // Only BranchId was assigned, so the DTO's nested branch depends on whether the Branch
            // navigation is populated on this instance.
            return Result.Ok(ProjectProjections.ToDto(newRecord));
        }
        catch (Exception exc)
        {
            _logger.LogError(exc, "Exception detected while adding new project");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<ProjectDto>> EditAsync(EditProjectCommand command)
    {
        // Excluding the edited id lets a project keep its own code. Editing project A from code P1
        // to P1 passes, while setting project B to P1 fails.
        if (await _dbContext.Projects.AnyAsync(p => p.Code == command.Code && p.Id != command.Id))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.Code.Duplicate"));
        }

        if (String.IsNullOrEmpty(command.Code))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.Code.Missing"));
        }

        if (String.IsNullOrEmpty(command.Name))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.Name.Missing"));
        }

        if (command.Code.Length > ProjectValidation.MaxProjectCodeLength)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.Code.TooLong"));
        }

        if (command.Name.Length > ProjectValidation.MaxProjectNameLength)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.Name.TooLong"));
        }

        // This id check comes after the duplicate query, which has already run with whatever id
        // was given.
        if (command.Id == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.Id.Missing"));
        }

        if (command.BranchId == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.BranchId.Missing"));
        }

        if (!await _dbContext.Branches.AnyAsync(p => p.Id == command.BranchId))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.BranchId.Invalid"));
        }

        try
        {
            // FindAsync returns a tracked entity, so the assignments below are written by
            // SaveChangesAsync. Update marks every property as modified.
            var item = await _dbContext.Projects.FindAsync(command.Id);
            if (item == null)
            {
                // A missing row gives NotFound rather than a validation error, so callers can tell
                // the two cases apart.
                return Result.Fail(ApplicationError.NotFound("KernelError.Project.NotFound"));
            }

            item.Code = command.Code;
            item.Name = command.Name;
            item.IsActive = command.IsActive;
            item.BranchId = command.BranchId;

            _dbContext.Projects.Update(item);
            await _dbContext.SaveChangesAsync();

            return Result.Ok(ProjectProjections.ToDto(item));
        }
        catch (Exception exc)
        {
            _logger.LogError(exc, "Exception detected while editing project");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result> RemoveAsync(Guid id)
    {
        if (id == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.Id.Missing"));
        }

        try
        {
            // The row is loaded first so that an unknown id yields NotFound. Errors raised while
            // saving become the generic failure.
            var entity = await _dbContext.Projects.FindAsync(id);
            if (entity == null)
            {
                return Result.Fail(ApplicationError.NotFound("KernelError.Project.NotFound"));
            }

            _dbContext.Projects.Remove(entity);
            await _dbContext.SaveChangesAsync();

            return Result.Ok();
        }
        catch (Exception exc)
        {
            _logger.LogError(exc, "Exception detected while deleting project");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<ProjectDto>> GetAsync(Guid id)
    {
        if (id == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Project.Id.Missing"));
        }

        try
        {

            // The projection runs in the database, so the nested branch comes from the query
            // itself rather than from a loaded navigation.
            var item = await _dbContext.Projects.AsNoTracking().Where(b => b.Id == id)
                .ProjectToDto()
                .FirstOrDefaultAsync();
            if (item == null)
            {
                return Result.Fail(ApplicationError.NotFound("KernelError.Project.NotFound"));
            }

            return Result.Ok(item);
        }
        catch (Exception exc)
        {
            _logger.LogError(exc, "Exception detected while getting all project records");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<List<ProjectDto>>> GetAllAsync(GetProjectRecordsCommand command)
    {
        // A null BranchId means no branch filter. A supplied one must be non-empty and must exist,
        // so an unknown branch fails instead of returning an empty list.
        if (command.BranchId != null)
        {
            if (command.BranchId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.Project.BranchId.Missing"));
            }

            if (!await _dbContext.Branches.AnyAsync(p => p.Id == command.BranchId))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.Project.BranchId.Invalid"));
            }
        }

        try
        {
            var query = _dbContext.Projects.AsNoTracking();

            if (command.BranchId != null)
            {
                query = query.Where(e => e.BranchId == command.BranchId.Value);
            }

            // ActiveOnly and InactiveOnly narrow the rows by IsActive; any other filter value
            // returns both active and inactive projects.
            query = command.Filter switch
            {
                Shared.General.Enumerations.DataFilter.ActiveOnly => query.Where(e => e.IsActive),
                Shared.General.Enumerations.DataFilter.InactiveOnly => query.Where(e => !e.IsActive),
                _ => query
            };

            // Ordering by Code before projecting gives a deterministic list order, since the add
            // and edit checks keep codes unique.
            return Result.Ok(await query.OrderBy(s => s.Code).ProjectToDto().ToListAsync());
        }
        catch (Exception exc)
        {
            _logger.LogError(exc, "Exception detected while getting all project records");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
