/*
 * Validates department commands and runs the matching create, update, delete and read operations
 * against the EF Core context, returning FluentResults instead of throwing. Each method checks its
 * input first and returns a validation failure keyed by a message code; add and edit also confirm
 * in the database that the referenced branch exists. Database work then runs inside a try block,
 * where any exception is logged and turned into a generic ExceptionDetected failure. Records
 * become DepartmentDto through DepartmentProjections: in memory after a save, or as a query
 * projection for reads.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using FluentResults;
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Features.Basic.Branches;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Basic.Departments
{
	public class DepartmentHandler : IDepartmentHandler
	{
		private readonly ApplicationDbContext _dbContext;
		private readonly ILogger<IDepartmentHandler> _logger;

		public DepartmentHandler(ApplicationDbContext dbContext, ILogger<IDepartmentHandler> logger)
		{
			_dbContext = dbContext;
			_logger = logger;
		}

		/// <summary>
		/// Checks run in a fixed order and the first failure wins: empty name, name over
		/// MaxDepartmentNameLength, empty branch id, then the branch lookup. The record is inserted
		/// only after all of them pass. Id is not set here, and ToDto reads it only after
		/// SaveChangesAsync.
		/// </summary>
		public async Task<Result<DepartmentDto>> AddAsync(AddDepartmentCommand command)
		{
			if (string.IsNullOrEmpty(command.Name))
			{
				return Result.Fail<DepartmentDto>(ApplicationError.ValidationError("KernelError.Department.Name.Missing"));
			}
			if (command.Name.Length > DepartmentValidation.MaxDepartmentNameLength)
			{
				return Result.Fail<DepartmentDto>(ApplicationError.ValidationError("KernelError.Department.Name.TooLong"));
			}
			if (command.BranchId == Guid.Empty)
			{
				return Result.Fail<DepartmentDto>(ApplicationError.ValidationError("KernelError.Department.BranchId.Missing"));
			}
			// A non-empty BranchId can still match no row, so the branch's existence is confirmed
			// before the insert.
			var branchExists = await _dbContext.Branches.AnyAsync(p => p.Id == command.BranchId);
			if (!branchExists)
			{
				return Result.Fail<DepartmentDto>(ApplicationError.ValidationError("KernelError.Department.BranchId.Invalid"));
			}
			try
			{
				var newRecord = new DepartmentRecord()
				{
					Name = command.Name,
					BranchId = command.BranchId
				};

				await _dbContext.AddAsync(newRecord);
				await _dbContext.SaveChangesAsync();
				// newRecord sets only BranchId, so the DTO's Branch is filled only if the Branch
				// navigation has been populated.
				return Result.Ok(DepartmentProjections.ToDto(newRecord));
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Exception detected while adding new department");
				return Result.Fail<DepartmentDto>(ApplicationError.ExceptionDetected());
			}
		}

		/// <summary>
		/// Runs the same checks as AddAsync, with the Id check placed after the name checks. A
		/// request with both an empty name and an empty id therefore reports Name.Missing.
		/// </summary>
		public async Task<Result<DepartmentDto>> EditAsync(EditDepartmentCommand command)
		{
			if (string.IsNullOrEmpty(command.Name))
			{
				return Result.Fail<DepartmentDto>(ApplicationError.ValidationError("KernelError.Department.Name.Missing"));
			}
			if (command.Name.Length > DepartmentValidation.MaxDepartmentNameLength)
			{
				return Result.Fail<DepartmentDto>(ApplicationError.ValidationError("KernelError.Department.Name.TooLong"));
			}

			if (command.Id == Guid.Empty)
			{
				return Result.Fail<DepartmentDto>(ApplicationError.ValidationError("KernelError.Department.Id.Missing"));
			}
			if (command.BranchId == Guid.Empty)
			{
				return Result.Fail<DepartmentDto>(ApplicationError.ValidationError("KernelError.Department.BranchId.Missing"));
			}
			var branchExists = await _dbContext.Branches.AnyAsync(p => p.Id == command.BranchId);
			if (!branchExists)
			{
				return Result.Fail<DepartmentDto>(ApplicationError.ValidationError("KernelError.Department.BranchId.Invalid"));
			}
			try
			{
				// FindAsync returns a tracked entity, so the property changes below are what
				// SaveChangesAsync writes. An unknown id gives NotFound rather than a validation
				// error.
				var item = await _dbContext.Departments.FindAsync(command.Id);
				if (item == null)
				{
					return Result.Fail<DepartmentDto>(ApplicationError.NotFound("KernelError.Department.NotFound"));
				}

				item.Name = command.Name;
				item.BranchId = command.BranchId;
				_dbContext.Update(item);
				await _dbContext.SaveChangesAsync();
				return Result.Ok(DepartmentProjections.ToDto(item));
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Exception detected while editing department");
				return Result.Fail<DepartmentDto>(ApplicationError.ExceptionDetected());
			}
		}

		/// <summary>
		/// Deletes by id after the same empty-id check the other methods use. Any exception from
		/// the save is logged and returned as ExceptionDetected.
		/// </summary>
		public async Task<Result> RemoveAsync(Guid id)
		{
			if (id == Guid.Empty)
			{
				return Result.Fail(ApplicationError.ValidationError("KernelError.Department.Id.Missing"));
			}
			try
			{
				var item = await _dbContext.Departments.FindAsync(id);
				if (item == null)
				{
					return Result.Fail(ApplicationError.NotFound("KernelError.Department.NotFound"));
				}

				_dbContext.Departments.Remove(item);
				await _dbContext.SaveChangesAsync();
				return Result.Ok();
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Exception detected while deleting department");
				return Result.Fail(ApplicationError.ExceptionDetected());
			}
		}

		public async Task<Result<DepartmentDto>> GetAsync(Guid id)
		{
			if (id == Guid.Empty)
			{
				return Result.Fail<DepartmentDto>(ApplicationError.ValidationError("KernelError.Department.Id.Missing"));
			}
			try
			{
				// A read-only query that is projected to DepartmentDto in the database.
				// FirstOrDefaultAsync yields null when no row matches, and that null becomes
				// NotFound.
				var item = await _dbContext
					.Departments
					.AsNoTracking()
					.Include(link => link.Branch)
					.Where(b => b.Id == id)
					.DepartmentToDto()
					.FirstOrDefaultAsync();

				if (item is null)
				{
					return Result.Fail<DepartmentDto>(ApplicationError.NotFound("KernelError.Department.NotFound"));
				}

				return Result.Ok(item);
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Exception detected while getting department");
				return Result.Fail<DepartmentDto>(ApplicationError.ExceptionDetected());
			}
		}

		/// <summary>
		/// A null BranchId means no filter, and every department is listed. A supplied BranchId
		/// must be non-empty and must exist, otherwise a validation failure is returned before the
		/// query runs.
		/// </summary>
		public async Task<Result<List<DepartmentDto>>> GetAllAsync(GetDepartmentRecordsCommand command)
		{
			if (command.BranchId != null)
			{
				if (command.BranchId == Guid.Empty)
				{
					return Result.Fail<List<DepartmentDto>>(ApplicationError.ValidationError("KernelError.Department.BranchId.Missing"));
				}
				var branchExists = await _dbContext.Branches.AnyAsync(p => p.Id == command.BranchId);
				if (!branchExists)
				{
					return Result.Fail<List<DepartmentDto>>(ApplicationError.ValidationError("KernelError.Department.BranchId.Invalid"));
				}
			}

			try
			{
				var items = _dbContext.Departments.AsNoTracking();

				if (command.BranchId is not null)
				{
					items = items.Where(e => e.BranchId == command.BranchId.Value);
				}

				// Sorting by Name happens before the projection, so the database returns
				// departments in alphabetical order. No matches give an empty list, not a failure.
				var results = await items
					.OrderBy(s => s.Name)
					.DepartmentToDto()
					.ToListAsync();

				return Result.Ok(results);
			}
			catch (Exception ex)
			{
				_logger.LogError(ex, "Exception detected while getting department records");
				return Result.Fail<List<DepartmentDto>>(ApplicationError.ExceptionDetected());
			}
		}
	}
}
