/*
 * Creates, edits, deletes and queries supplier rows through the EF Core context, reporting
 * outcomes as FluentResults Results. Each write validates its command first, then creates or loads
 * a SupplierRecord and saves it. Each read runs untracked and projects rows into SupplierDto.
 * Duplicate codes, missing or overlong fields, an empty Id and an unknown record become keyed
 * errors. An exception thrown inside a try block is logged and returned as one generic failure.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Data;

namespace TORSATRA.Kernel.Features.Basic.Suppliers;

public class SupplierHandler : ISupplierHandler
{
    private readonly ApplicationDbContext _dbContext;
    private readonly ILogger<ISupplierHandler> _logger;

    public SupplierHandler(
        ApplicationDbContext dbContext,
        ILogger<ISupplierHandler> logger)
    {
        _dbContext = dbContext;
        _logger = logger;
    }

    /// <summary>
    /// Rejects a Code that any supplier already uses, then checks that both fields are present and
    /// not too long. Only the first failing check is reported: a taken Code that is also too long
    /// returns just the Duplicate error.
    /// </summary>
    public async Task<Result<SupplierDto>> AddAsync(AddSupplierCommand command)
    {
        // Validate code uniqueness
        if (await _dbContext.Suppliers.AnyAsync(p => p.Code == command.Code)) {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Supplier.Code.Duplicate"));
        }

        // Validate fields
        if (string.IsNullOrEmpty(command.Code)) {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Supplier.Code.Missing"));
        }

        if (string.IsNullOrEmpty(command.Name)) {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Supplier.Name.Missing"));
        }

        if (command.Code.Length > SupplierValidation.MaxSupplierCodeLength) {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Supplier.Code.TooLong"));
        }

        if (command.Name.Length > SupplierValidation.MaxSupplierNameLength) {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Supplier.Name.TooLong"));
        }

        // Package and save data
        try {
            // Id is left unset, so EF Core's key value generation fills it when the record is
            // added and the returned DTO carries it. A new supplier always starts active.
            var newRecord = new SupplierRecord
            {
                Code            = command.Code,
                Name            = command.Name,
                IsActive        = true
            };

            await _dbContext.AddAsync(newRecord);
            await _dbContext.SaveChangesAsync();

            return Result.Ok(SupplierProjections.ToDto(newRecord));
        }
        catch (Exception e) {
            _logger.LogError(e, "Exception detected while adding new supplier");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }


    /// <summary>
    /// Runs the same checks as AddAsync, but the uniqueness query ignores the row being edited, so
    /// a supplier may keep its own Code. An empty Id is only rejected after the field checks have
    /// passed.
    /// </summary>
    public async Task<Result<SupplierDto>> EditAsync(EditSupplierCommand command)
    {
        // Validate code uniqueness
        if (await _dbContext.Suppliers.AnyAsync(p => p.Code == command.Code && p.Id != command.Id)) {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Supplier.Code.Duplicate"));
        }

        // Validate input
        if (string.IsNullOrEmpty(command.Code)) {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Supplier.Code.Missing"));
        }

        if (string.IsNullOrEmpty(command.Name)) {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Supplier.Name.Missing"));
        }

        if (command.Code.Length > SupplierValidation.MaxSupplierCodeLength) {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Supplier.Code.TooLong"));
        }

        if (command.Name.Length > SupplierValidation.MaxSupplierNameLength) {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Supplier.Name.TooLong"));
        }

        if (command.Id == Guid.Empty) {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Supplier.Id.Missing"));
        }

        // Package and save data
        try {
            // FindAsync returns a tracked instance, so the assignments below are saved. A missing
            // row gives a NotFound error rather than an exception.
            SupplierRecord? item = await _dbContext.Suppliers.FindAsync(command.Id);

            if (item is null) {
                return Result.Fail(ApplicationError.NotFound("KernelError.Supplier.NotFound"));
            }

            item.Code = command.Code;
            item.Name = command.Name;
            item.IsActive = command.IsActive;

            // Update marks every property as modified, so all three fields are written even when
            // their values have not changed.
            _dbContext.Suppliers.Update(item);
            await _dbContext.SaveChangesAsync();

            return Result.Ok(SupplierProjections.ToDto(item));
        }
        catch (Exception e) {
            _logger.LogError(e, "Exception detected while editing supplier");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
    /// <summary>
    /// Deletes the row itself rather than clearing IsActive. Guid.Empty and unknown ids are
    /// rejected before any save.
    /// </summary>
    public async Task<Result> RemoveAsync(Guid id)
    {
        // Validate Id
        if (id == Guid.Empty) {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Supplier.Id.Missing"));
        }

        // Package and save data
        try {
            SupplierRecord? item = await _dbContext.Suppliers.FindAsync(id);

            if (item is null) {
                return Result.Fail(ApplicationError.NotFound("KernelError.Supplier.NotFound"));
            }

            _dbContext.Suppliers.Remove(item);
            await _dbContext.SaveChangesAsync();

            return Result.Ok();
        }
        catch (Exception e) {
            _logger.LogError(e, "Exception detected while deleting supplier");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<SupplierDto>> GetAsync(Guid id)
    {
        // Validate Id
        if (id == Guid.Empty) {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Supplier.Id.Missing"));
        }

        // Retrieve data
        try {
            // Untracked single-row read projected straight into SupplierDto. FirstOrDefaultAsync
            // yields null when no row has this Id, and that null becomes NotFound.
            var dto = await _dbContext.Suppliers.AsNoTracking()
                .Where(b => b.Id == id)
                .SupplierToDto()
                .FirstOrDefaultAsync();

            if (dto is null) {
                return Result.Fail(ApplicationError.NotFound("KernelError.Supplier.NotFound"));
            }

            return Result.Ok(dto);
        }


        catch (Exception e) {
            _logger.LogError(e, "Exception detected while getting supplier");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// An empty table is not a failure: the Result holds an empty list.
    /// </summary>
    public async Task<Result<List<SupplierDto>>> GetAllAsync(GetSupplierRecordsCommand command)
    {
        try {
            var query = _dbContext.Suppliers.AsNoTracking();

            // Any filter value not listed falls through to the unfiltered query, so it behaves
            // like All.
            query = command.Filter switch
            {
                Shared.General.Enumerations.DataFilter.ActiveOnly   => query.Where(e => e.IsActive),
                Shared.General.Enumerations.DataFilter.InactiveOnly => query.Where(e => !e.IsActive),
                Shared.General.Enumerations.DataFilter.All          => query,
                _ => query
            };

            // Rows are ordered by Name before they are projected into DTOs.
            List<SupplierDto> results = await query
                .OrderBy(s => s.Name)
                .SupplierToDto()
                .ToListAsync();

            return Result.Ok(results);
        }
        catch (Exception e) {
            _logger.LogError(e, "Exception detected while getting supplier records");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
