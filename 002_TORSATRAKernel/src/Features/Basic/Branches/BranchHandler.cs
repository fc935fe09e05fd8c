/*
 * Performs create, edit, delete and read operations on branch records through the database
 * context. Each method validates its input first, then touches the database inside a try block, so
 * validation and not-found cases return specific error keys while any exception is logged and
 * becomes a generic ExceptionDetected failure. Writes project the saved entity with ToDto, and
 * reads project inside the query with BranchToDto. No method throws to its caller; every outcome
 * is a Result.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Basic.Branches;

public class BranchHandler : IBranchHandler
{
    private readonly ApplicationDbContext _dbContext;
    private readonly ILogger<IBranchHandler> _logger;

    public BranchHandler(ApplicationDbContext dbContext, ILogger<IBranchHandler> logger)
    {
        _dbContext = dbContext;
        _logger = logger;
    }

    public async Task<Result<BranchDto>> AddAsync(AddBranchCommand command)
    {
        // The duplicate lookup runs before the empty and length checks, so an existing code is
        // reported as Duplicate even when the name is also missing.
        if (await _dbContext.Branches.AnyAsync(p => p.Code == command.Code))
            return Result.Fail(
                ApplicationError.ValidationError("KernelError.Branch.Code.Duplicate"));
        if (string.IsNullOrEmpty(command.Code))
            return Result.Fail(ApplicationError.ValidationError("KernelError.Branch.Code.Missing"));
        if (string.IsNullOrEmpty(command.Name))
            return Result.Fail(ApplicationError.ValidationError("KernelError.Branch.Name.Missing"));
        // Limits come from BranchValidation, so this check can reject a value before the database
        // constraint is reached.
        if (command.Code.Length > BranchValidation.MaxBranchCodeLength)
            return Result.Fail(ApplicationError.ValidationError("KernelError.Branch.Code.TooLong"));
        if (command.Name.Length > BranchValidation.MaxBranchNameLength)
            return Result.Fail(ApplicationError.ValidationError("KernelError.Branch.Name.TooLong"));

        try
        {
            // Id is left unset here; EF Core generates a Guid key when the entity is added, so the
            // returned DTO carries the new id.
            var newRecord = new BranchRecord { Code = command.Code, Name = command.Name };
            await _dbContext.AddAsync(newRecord);
            await _dbContext.SaveChangesAsync();
            return Result.Ok(BranchProjections.ToDto(newRecord));
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Exception detected while adding new branch");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<BranchDto>> EditAsync(EditBranchCommand command)
    {
        // Excluding the edited record's own id lets a branch keep its current code; another branch
        // with that code still fails as Duplicate.
        if (await _dbContext.Branches.AnyAsync(p => p.Code == command.Code && p.Id != command.Id))
            return Result.Fail(
                ApplicationError.ValidationError("KernelError.Branch.Code.Duplicate"));
        if (string.IsNullOrEmpty(command.Code))
            return Result.Fail(ApplicationError.ValidationError("KernelError.Branch.Code.Missing"));
        if (string.IsNullOrEmpty(command.Name))
            return Result.Fail(ApplicationError.ValidationError("KernelError.Branch.Name.Missing"));
        if (command.Code.Length > BranchValidation.MaxBranchCodeLength)
            return Result.Fail(ApplicationError.ValidationError("KernelError.Branch.Code.TooLong"));
        if (command.Name.Length > BranchValidation.MaxBranchNameLength)
            return Result.Fail(ApplicationError.ValidationError("KernelError.Branch.Name.TooLong"));
        // The empty-id check comes after the field checks, so a command with both a bad field and
        // an empty id reports the field error.
        if (command.Id == Guid.Empty)
            return Result.Fail(
                ApplicationError.ValidationError("KernelError.Branch.BranchId.Missing"));

        try
        {
            // FindAsync returns a tracked entity, so the property assignments below are what
            // SaveChangesAsync writes.
            var item = await _dbContext.Branches.FindAsync(command.Id);
            if (item == null)
                return Result.Fail(ApplicationError.NotFound("KernelError.Branch.NotFound"));

            item.Code = command.Code;
            item.Name = command.Name;
            // Update marks every property of the entity as modified, not just the two that were
            // changed.
            _dbContext.Update(item);
            await _dbContext.SaveChangesAsync();
            return Result.Ok(BranchProjections.ToDto(item));
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Exception detected while editing branch");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result> RemoveAsync(Guid id)
    {
        if (id == Guid.Empty)
            return Result.Fail(
                ApplicationError.ValidationError("KernelError.Branch.BranchId.Missing"));
        try
        {
            var item = await _dbContext.Branches.FindAsync(id);
            if (item == null)
                return Result.Fail(ApplicationError.NotFound("KernelError.Branch.NotFound"));
            // Any exception raised while saving the removal is caught below and returned as
            // ExceptionDetected rather than a specific error.
            _dbContext.Branches.Remove(item);
            await _dbContext.SaveChangesAsync();
            return Result.Ok();
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Exception detected while deleting branch");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<BranchDto>> GetAsync(Guid id)
    {
        if (id == Guid.Empty)
            return Result.Fail(
                ApplicationError.ValidationError("KernelError.Branch.BranchId.Missing"));

        try
        {
            // The query is read-only and projected in SQL, so only the DTO columns are fetched and
            // nothing is tracked.
            var result = await _dbContext.Branches
                .AsNoTracking()
                .Where(b => b.Id == id)
                .BranchToDto()
                .FirstOrDefaultAsync();

            // No matching row yields a null projection, which becomes a NotFound failure.
            if (result is null)
                return Result.Fail(ApplicationError.NotFound("KernelError.Branch.NotFound"));

            return Result.Ok(result);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Exception detected while getting branch");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<List<BranchDto>>> GetAllAsync()
    {
        try
        {
            // An empty table returns Ok with an empty list; rows come back ordered by code.
            var result = await _dbContext.Branches
                .AsNoTracking()
                .OrderBy(s => s.Code)
                .BranchToDto()
                .ToListAsync();
            return Result.Ok(result);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Exception detected while getting company branch records");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
