/*
 * Manages the links between schedule groups and employees: it creates and removes a link, reads
 * links by link id, department, employee or group, and lists the employees who are not yet linked
 * to a given group. Each public method follows the same shape. An id equal to Guid.Empty is
 * rejected with a validation error before any database work. The rows it refers to are then
 * checked with AnyAsync, and only then is the link table queried or changed. All database work
 * sits inside a try/catch that logs the exception and returns a generic ExceptionDetected failure,
 * so callers check the FluentResults value rather than catching exceptions.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;

/// <summary>
/// The handler keeps no state of its own beyond the injected context and logger, so every call
/// works through that one context. An EF Core context does not support overlapping async
/// operations, so calls on the same instance must be awaited one at a time.
/// </summary>
public class ScheduleGroupEmployeeHandler : IScheduleGroupEmployeeHandler
{
    private readonly ApplicationDbContext _dbContext;
    /// <summary>
    /// The logger is typed on the interface rather than the class, so log entries are categorised
    /// under the interface's full name.
    /// </summary>
    private readonly ILogger<IScheduleGroupEmployeeHandler> _logger;

    public ScheduleGroupEmployeeHandler(ApplicationDbContext dbContext,
                                        ILogger<IScheduleGroupEmployeeHandler> logger)
    {
        _dbContext = dbContext;
        _logger = logger;
    }
    
    /// <summary>
    /// The checks run in a fixed order: group id empty, employee id empty, group row exists,
    /// employee row exists. The first check that fails decides the error, so a command with both
    /// ids empty reports only the missing schedule group.
    /// </summary>
    public async Task<Result<ScheduleGroupEmployeeDto>> AddAsync(AddScheduleGroupEmployeeCommand command)
    {
        // Validate Schedule Group Id
    
        if (command.ScheduleGroupId == Guid.Empty)
        {
            // Failures carry a key string rather than a message. Across the handler, "Missing"
            // keys mean an empty Guid was passed and "Invalid" keys mean the Guid matched no row.
            return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.ScheduleGroupId.Missing"));
        }
        
        // Validate Employee Id
        
        if (command.EmployeeId == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.EmployeeId.Missing"));
        }
        
        // Only the database work is inside the try block, so validation failures return directly
        // and are never logged.
        try
        {
            // Verify if Schedule Group is available in db
        
            bool scheduleGroupExist = await _dbContext.ScheduleGroups
                                                      .AnyAsync(p => p.Id == command.ScheduleGroupId);
        
            if (!scheduleGroupExist)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.ScheduleGroupId.Invalid"));
            }
        
            // Verify if Employee is available in db
        
            bool employeeExist = await _dbContext.Employees
                                                 .AnyAsync(p => p.Id == command.EmployeeId);
        
            // The existence check matches on Id alone, so an employee with IsActive false passes
            // and can be linked. The read methods that filter on IsActive will afterwards hide
            // that link.
            if (!employeeExist)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.EmployeeId.Invalid"));
            }
        
            // Only the two foreign keys are set here. Any other column, including Id, holds
            // whatever the entity's defaults or EF Core's value generation supply once it is added
            // and saved.
            var newRecord = new ScheduleGroupEmployeeRecord()
            {
                ScheduleGroupId = command.ScheduleGroupId,
                EmployeeId = command.EmployeeId,
            };
            
            // The context's AddAsync only marks the entity as Added. Nothing reaches the database
            // until SaveChangesAsync on the next line, and an exception from that call, such as a
            // constraint violation, lands in the catch below.
            await _dbContext.AddAsync(newRecord);
            await _dbContext.SaveChangesAsync();
            
            // The DTO is built from the in-memory entity after saving, not from a fresh query, so
            // it reflects the values the record holds once SaveChangesAsync has returned.
            return Result.Ok(ScheduleGroupEmployeeProjections.ToDto(newRecord));
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while adding new schedulegroup-employee link");
        
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// The method returns the NotFound failure in two cases: when no link has this id, and when the
    /// link exists but its employee has IsActive false. Callers cannot tell these cases apart.
    /// </summary>
    public async Task<Result<ScheduleGroupEmployeeDto>> GetAsync(Guid id)
    {
        if (id == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.Id.Missing"));
        }
        
        try
        {
            // AsNoTracking is used because the DTO is only read. The IsActive condition is part of
            // the query itself, so an inactive employee's link yields null here exactly like a
            // missing id.
            ScheduleGroupEmployeeDto? dto = await _dbContext.ScheduleGroupEmployeeLinks
                                                            .AsNoTracking()
                                                            .Where(b => b.Id == id)
                                                            .Include(link => link.Employee)
                                                            .Where(link => link.Employee.IsActive)
                                                            .ScheduleGroupEmployeeToDto()
                                                            .FirstOrDefaultAsync();
            
            if (dto == null)
            {
                return Result.Fail(ApplicationError.NotFound("KernelError.ScheduleGroupEmployee.NotFound"));
            }
            
            return Result.Ok(dto);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while getting all schedulegroup-employee link records");
        
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// The department is matched through the link's schedule group, not through the employee's own
    /// department. For example, an employee of department A who is linked to a group whose
    /// DepartmentId is B appears when querying B and not when querying A.
    /// </summary>
    public async Task<Result<List<ScheduleGroupEmployeeDto>>> GetByDepartmentAsync(Guid departmentId)
    {
        if (departmentId == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.DepartmentId.Missing"));
        }
        
        try
        {
            // Verify if the department is available in db
        
            bool departmentExist = await _dbContext.Departments
                                                   .AnyAsync(p => p.Id == departmentId);
        
            // An unknown department is a validation failure. A known department with no matching
            // links returns Ok with an empty list.
            if (!departmentExist)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.DepartmentId.Invalid"));
            }
        
            // Links are filtered twice: the employee must be active, and the schedule group must
            // be present with a matching DepartmentId. A link without a loaded group is therefore
            // excluded.
            return Result.Ok(await _dbContext.ScheduleGroupEmployeeLinks
                                             .AsNoTracking()
                                             .Include(link => link.ScheduleGroup)
                                             .Include(link => link.Employee)
                                             .Where(link => link.Employee.IsActive)
                                             .Where(link => link.ScheduleGroup != null && link.ScheduleGroup.DepartmentId == departmentId)
                                             .ScheduleGroupEmployeeToDto()
                                             .ToListAsync());
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while gettingschedulegroup-employee link records by department");
        
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Unlike the group and department queries, this one applies no IsActive filter. All links of
    /// the employee are returned even when the employee is inactive, and the existence check above
    /// also ignores IsActive.
    /// </summary>
    public async Task<Result<List<ScheduleGroupEmployeeDto>>> GetByEmployeeAsync(Guid employeeId)
    {
        if (employeeId == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.EmployeeId.Missing"));
        }
        
        try
        {
            // Verify if Employee is available in db
        
            bool employeeExist = await _dbContext.Employees
                                                 .AnyAsync(p => p.Id == employeeId);
        
            if (!employeeExist)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.EmployeeId.Invalid"));
            }
        
            // The filter is on the link's EmployeeId column. The Include of Employee only supplies
            // navigation data for the DTO mapping and does not narrow the results.
            return Result.Ok(await _dbContext.ScheduleGroupEmployeeLinks
                                             .AsNoTracking()
                                             .Where(link => link.EmployeeId == employeeId)  
                                             .Include(link => link.Employee)
                                             .ScheduleGroupEmployeeToDto()
                                             .ToListAsync());
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while getting schedulegroup-employee link records by employee");
        
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Only links whose employee is active are returned. An existing group with no active members
    /// gives Ok with an empty list, while an unknown group id gives the Invalid validation failure.
    /// </summary>
    public async Task<Result<List<ScheduleGroupEmployeeDto>>> GetByScheduleGroupAsync(Guid scheduleGroupId)
    {
        if (scheduleGroupId == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.ScheduleGroupId.Missing"));
        }
        
        try
        {
            // Verify if schedulegroup is available in db
        
            bool scheduleGroupExist = await _dbContext.ScheduleGroups
                                                      .AnyAsync(p => p.Id == scheduleGroupId);
        
            if (!scheduleGroupExist)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.ScheduleGroupId.Invalid"));
            }
        
            return Result.Ok(await _dbContext.ScheduleGroupEmployeeLinks
                                             .AsNoTracking()
                                             .Where(link => link.ScheduleGroupId == scheduleGroupId)  
                                             .Include(link => link.Employee)
                                             .Where(link => link.Employee.IsActive)
                                             .ScheduleGroupEmployeeToDto()
                                             .ToListAsync());
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while getting schedulegroup-employee link records by group");
        
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// The link is identified by the pair of ids, not by the link's own Id. Both the group and the
    /// employee must still exist as rows; otherwise the method stops with an Invalid failure before
    /// the link table is searched.
    /// </summary>
    public async Task<Result> RemoveAsync(RemoveScheduleGroupEmployeeCommand command)
    {
        // Validate Schedule Group Id
    
        if (command.ScheduleGroupId == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.ScheduleGroupId.Missing"));
        }
        
        // Validate Employee Id
        
        if (command.EmployeeId == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.EmployeeId.Missing"));
        }
        
        try
        {
            // Verify if Schedule Group is available in db
        
            bool scheduleGroupExist = await _dbContext.ScheduleGroups
                                                      .AnyAsync(p => p.Id == command.ScheduleGroupId);
        
            if (!scheduleGroupExist)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.ScheduleGroupId.Invalid"));
            }
        
            // Verify if Employee is available in db
        
            bool employeeExist = await _dbContext.Employees
                                                 .AnyAsync(p => p.Id == command.EmployeeId);
        
            if (!employeeExist)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.EmployeeId.Invalid"));
            }

            // This query is tracked (no AsNoTracking), so Remove marks this same instance as
            // Deleted and SaveChangesAsync issues the delete. FirstOrDefaultAsync picks a single
            // row, so if the table held several links for the same pair, one call removes only one
            // of them.
            ScheduleGroupEmployeeRecord? record = await _dbContext.ScheduleGroupEmployeeLinks
                                                                  .Where(b => b.EmployeeId == command.EmployeeId 
                                                                           && b.ScheduleGroupId == command.ScheduleGroupId)
                                                                  .FirstOrDefaultAsync();

            // Both ids are valid but no link joins them, so NotFound is returned rather than a
            // validation error.
            if (record == null)
            {
                return Result.Fail(ApplicationError.NotFound("KernelError.ScheduleGroupEmployee.NotFound"));
            }
            
            _dbContext.ScheduleGroupEmployeeLinks.Remove(record);
            await _dbContext.SaveChangesAsync();
            
            return Result.Ok();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Exception detected while deleting schedulegroup-employee link");
        
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// The method lists employees with no link to the given group, optionally narrowed to one
    /// department. It applies no IsActive filter, so inactive employees are included and carry
    /// their IsActive flag in the DTO.
    /// </summary>
    public async Task<Result<List<EmployeeDto>>> GetAvailibleEmployees(GetAvailibleEmployeesCommand command)
    {
        if (command.ScheduleGroupId == Guid.Empty)
        {
            return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.ScheduleGroupId.Missing"));
        }
        
        try
        {
            // Verify if schedulegroup is available in db
        
            bool scheduleGroupExist = await _dbContext.ScheduleGroups
                                                      .AnyAsync(p => p.Id == command.ScheduleGroupId);
        
            // Only the group is checked for existence. A DepartmentId that matches no row is not
            // rejected; it simply yields an empty list.
            if (!scheduleGroupExist)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupEmployee.ScheduleGroupId.Invalid"));
            }
        
            // When DepartmentId has no value, the first condition is true for every row and the
            // department filter drops out. For example, a null DepartmentId with three of ten
            // employees linked to the group returns the other seven. The NOT Any subquery is
            // correlated on e.Id against the link table for this group. Department and Branch are
            // each mapped to null when absent. Sorting by DisplayText happens after ToListAsync,
            // in memory, so the database returns the rows unordered.
            return Result.Ok((await _dbContext.Employees
                                               .Where(e => (!command.DepartmentId.HasValue || e.DepartmentId == command.DepartmentId.Value) 
                                                        && !_dbContext.ScheduleGroupEmployeeLinks
                                                                      .Any(link => link.ScheduleGroupId == command.ScheduleGroupId && link.EmployeeId == e.Id))
                                               .Select(s => new EmployeeDto(s.Id,
                                                                            s.Code,
                                                                            s.Name,
                                                                            s.IsActive,
                                                                            s.DepartmentId,
                                                                            s.Department == null ? null : new Features.Basic.Departments.DepartmentDto(s.Department.Id,
                                                                                                                                                        s.Department.Name,
                                                                                                                                                        s.Department.BranchId,
                                                                                                                                                        s.Department.Branch == null ? null : new Features.Basic.Branches.BranchDto(s.Department.Branch.Id,
                                                                                                                                                                                                                                    s.Department.Branch.Code,
                                                                                                                                                                                                                                    s.Department.Branch.Name)))              
                                                        )
                                               .Select(s => new EmployeeDto(s.Id,
                                                                            s.Code,
                                                                            s.Name,
                                                                            s.IsActive,
                                                                            s.DepartmentId,
                                                                            s.Department == null ? null : new Features.Basic.Departments.DepartmentDto(s.Department.Id,
                                                                                                                                                        s.Department.Name,
                                                                                                                                                        s.Department.BranchId,
                                                                                                                                                        s.Department.Branch == null ? null : new Features.Basic.Branches.BranchDto(s.Department.Branch.Id,
                                                                                                                                                                                                                                    s.Department.Branch.Code,
                                                                                                                                                                                                                                    s.Department.Branch.Name)))              
                                                        )
                                               .ToListAsync())
                                               .OrderBy(c => c.DisplayText)
                                               .ToList());
        }
        catch (Exception ex)
        {
            // Any exception from the existence check or the employee query is logged here and
            // turned into the generic failure, so the caller never receives a partial list.
            _logger.LogError(ex, "Exception detected while deleting schedulegroup-employee link");
        
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
