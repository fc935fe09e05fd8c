/*
 * Implements create, edit, delete, single-read and filtered-list operations for employee rows over
 * the injected ApplicationDbContext, and returns FluentResults values instead of throwing. Each
 * write method first runs its validations, returning a failed Result with an error key on the
 * first rule broken, then changes the tracked entity and saves it. Reads use no-tracking queries
 * projected to EmployeeDto. Exceptions inside the try blocks are logged and turned into a generic
 * ExceptionDetected failure; the validation queries sit outside those blocks, so their exceptions
 * reach the caller.
 */
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Shared.General.Enumerations;
using static TORSATRA.Kernel.Features.Basic.Employees.EmployeeProjections;

namespace TORSATRA.Kernel.Features.Basic.Employees;

public class EmployeeHandler : IEmployeeHandler
{
    #region Construtor

    /// <summary>
    /// Both dependencies are supplied by the caller and the handler keeps no other state, so every
    /// call made on one instance shares the context's change tracker.
    /// </summary>
    public EmployeeHandler(ApplicationDbContext dbContext, ILogger<IEmployeeHandler> logger)
    {
        _dbContext = dbContext;
        _logger = logger;
    }

    #endregion Construtor

    #region Internal Declarations

    private readonly ApplicationDbContext _dbContext;
    private readonly ILogger<IEmployeeHandler> _logger;

    #endregion Internal Declarations


    #region CRUD Actions

    public async Task<Result<EmployeeDto>> AddAsync(AddEmployeeCommand command)
    {
        #region Validations

        // Codes must be unique across all employees, matching the unique index on Code, so a clash
        // is reported as a validation failure rather than at save time.
        var iExists = await _dbContext.Employees.AnyAsync(p => p.Code == command.Code);
        if (iExists)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.Code.Duplicate"));
        }

        if (string.IsNullOrEmpty(command.Name))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.Name.Missing"));
        }

        if (string.IsNullOrEmpty(command.Code))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.Code.Missing"));
        }

        if (command.Code.Length > EmployeeValidation.MaxEmployeeCodeLength)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.Code.TooLong"));
        }

        if (command.Name.Length > EmployeeValidation.MaxEmployeeNameLength)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.Name.TooLong"));
        }

        // Guid.Empty counts as no department chosen; a non-empty id must also match an existing
        // department row, checked next.
        if (command.DepartmentId == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.DepartmentId.Missing"));
        }

        var bExists = await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId);
        if (bExists == false)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.DepartmentId.Invalid"));
        }

        #endregion Validations

        try
        {
            // New employees always start active, and Id is not set here.
            var newRecord = new EmployeeRecord
            {
                Code = command.Code,
                Name = command.Name,
                IsActive = true,
                DepartmentId = command.DepartmentId
            };

            await _dbContext.AddAsync(newRecord);
            await _dbContext.SaveChangesAsync();

            return Result.Ok(newRecord.ToDto());
        }
        catch (Exception error)
        {
            _logger.LogError(error, "Exception detected while adding new Employee");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<EmployeeDto>> EditAsync(EditEmployeeCommand command)
    {
        #region Validations

        // Excluding the employee's own Id lets an edit keep its current code: editing an employee
        // already coded E01 to E01 matches no other row and passes, while taking another
        // employee's code fails.
        var iExists = await _dbContext.Employees.AnyAsync(p => p.Code == command.Code && p.Id != command.Id);
        if (iExists)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.Code.Duplicate"));
        }

        if (string.IsNullOrEmpty(command.Code))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.Code.Missing"));
        }

        if (string.IsNullOrEmpty(command.Name))
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.Name.Missing"));
        }

        if (command.Code.Length > EmployeeValidation.MaxEmployeeCodeLength)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.Code.TooLong"));
        }

        if (command.Name.Length > EmployeeValidation.MaxEmployeeNameLength)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.Name.TooLong"));
        }

        // The empty-Id check comes after the code and name checks, so a command with an empty Id
        // and a missing name reports the name error first.
        if (command.Id == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.Id.Missing"));
        }

        if (command.DepartmentId == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.DepartmentId.Missing"));
        }

        var bExists = await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId);
        if (bExists == false)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.DepartmentId.Invalid"));
        }
        #endregion Validations

        try
        {
            // FindAsync returns a tracked entity, taken from the context's cache if already
            // loaded, so the assignments below are what SaveChangesAsync writes.
            var record = await _dbContext.Employees.FindAsync(command.Id);
            if (record == null)
            {
                return Result.Fail(ApplicationError.NotFound("KernelError.Employee.NotFound"));
            }

            record.Code = command.Code;
            record.Name = command.Name;
            // Unlike AddAsync, an edit can set IsActive either way, so deactivating an employee
            // goes through here, while RemoveAsync deletes the row.
            record.IsActive = command.IsActive;
            record.DepartmentId = command.DepartmentId;

            // Update marks every property of the entity as modified, so all columns are written
            // even if only one value changed.
            _dbContext.Update(record);
            await _dbContext.SaveChangesAsync();

            return Result.Ok(record.ToDto());
        }
        catch (Exception error)
        {
            _logger.LogError(error, "Exception detected while editing Employee");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result> RemoveAsync(Guid id)
    {
        if (id == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.Id.Missing"));
        }

        try
        {
            var record = await _dbContext.Employees.FindAsync(id);
            if (record == null)
            {
                return Result.Fail(ApplicationError.NotFound("KernelError.Employee.NotFound"));
            }

            // The row is deleted outright; the employee is the dependent side of the department
            // relationship, so its department is not removed.
            _dbContext.Employees.Remove(record);
            await _dbContext.SaveChangesAsync();

            return Result.Ok();
        }
        catch (Exception error)
        {
            _logger.LogError(error, "Exception detected while deleting Employee");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<EmployeeDto>> GetAsync(Guid id)
    {
        if (id == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.Id.Missing"));
        }

        try
        {
            // Read-only lookup with no tracking: the department and its branch are included, and
            // the row is projected to EmployeeDto by EmployeeToDto. FirstOrDefaultAsync yields
            // null when no employee has that id.
            var employee = await _dbContext.Employees
                                           .AsNoTracking()
                                           .Where(b => b.Id == id)
                                           .Include(link => link.Department)
                                           .ThenInclude(p => p!.Branch)
                                           .EmployeeToDto()
                                           .FirstOrDefaultAsync();

            if (employee == null)
            {
                return Result.Fail(ApplicationError.NotFound("KernelError.Employee.NotFound"));
            }

            return Result.Ok(employee);
        }
        catch (Exception error)
        {
            _logger.LogError(error, "Exception detected while getting all employee records");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<List<EmployeeDto>>> GetAllAsync(GetEmployeeRecordsCommand command)
    {
        // A null DepartmentId means every department. An explicit Guid.Empty is rejected, and an
        // id with no department row fails instead of returning an empty list.
        if (command.DepartmentId != null)
        {
            if (command.DepartmentId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.DepartmentId.Missing"));
            }

            var bExists = await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId);
            if (bExists == false)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.Employee.DepartmentId.Invalid"));
            }
        }

        try
        {
            var query = _dbContext.Employees.AsNoTracking();
            if (command.DepartmentId != null)
            {
                query = query.Where(e => e.DepartmentId == command.DepartmentId.Value);
            }

            // ActiveOnly keeps rows with IsActive set, InactiveOnly keeps the rest, and any other
            // Filter value leaves the query unfiltered.
            query = command.Filter switch
            {
                DataFilter.ActiveOnly => query.Where(e => e.IsActive),
                DataFilter.InactiveOnly => query.Where(e => e.IsActive == false),
                _ => query
            };

            // Sorting by Name runs in the database before the projection, so the list comes back
            // in name order; no matching rows gives an empty list, not a failure.
            return Result.Ok(await query.OrderBy(s => s.Name)
                                        .EmployeeToDto()
                                        .ToListAsync());
        }
        catch (Exception error)
        {
            _logger.LogError(error, "Exception detected while getting company employee records");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    #endregion CRUD Actions
}
