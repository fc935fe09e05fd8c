/*
 * Creates, edits, reads, lists and deletes project-hours rows through the EF Core context, and
 * reports outcomes as FluentResults values. Add and Edit check things in a fixed order. First they
 * check for a duplicate (project, period, department) triple. Next they reject empty Guids and
 * negative hours. Then they confirm that the referenced department, project and calculation period
 * exist, and only after that do they write. Database work inside the try blocks is wrapped so that
 * exceptions are logged and turned into a generic ExceptionDetected failure. Validation problems
 * return ValidationError, and rows that do not exist return NotFound. Reads use AsNoTracking and
 * map to ProjectHoursDto inside the query.
 */
using TORSATRA.Kernel.Context;
using TORSATRA.Kernel.Extensions;
using TORSATRA.Kernel.Features.Basic.CalculationPeriods;
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Basic.Projects;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TORSATRA.Kernel.Features.Scheduling.ProjectHours;

/// <summary>
/// Keeps no state of its own beyond the injected context and logger, and each write method commits
/// its own changes with SaveChangesAsync.
/// </summary>
public class ProjectHoursHandler : IProjectHoursHandler
{
    private readonly ApplicationDbContext _dbContext;
    private readonly ILogger<IProjectHoursHandler> _logger;

    public ProjectHoursHandler(ApplicationDbContext dbContext, ILogger<IProjectHoursHandler> logger)
    {
        _dbContext = dbContext;
        _logger = logger;
    }

    public async Task<Result<ProjectHoursDto>> AddAsync(AddProjectHoursCommand command)
    {
        // Uniqueness is on the (ProjectId, PeriodId, DepartmentId) triple. A second row with the
        // same triple is rejected as Duplicate before any field check runs.
        if (await _dbContext.ProjectHours.AnyAsync(p => p.ProjectId == command.ProjectId
            && p.PeriodId == command.PeriodId && p.DepartmentId == command.DepartmentId))
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.Duplicate));

        if (command.ProjectId == Guid.Empty)
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.ProjectIdMissing));
        if (command.PeriodId == Guid.Empty)
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.CalculationPeriodIdMissing));
        if (command.DepartmentId == Guid.Empty)
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.DepartmentIdMissing));
        // Zero hours passes; only values below 0 fail.
        if (command.Hours < 0)
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.InvalidHours));

        // References are checked in the order department, project, period. When several ids are
        // unknown, only the department error is reported.
        if (!await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId))
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.DepartmentIdInvalid));
        if (!await _dbContext.Projects.AnyAsync(p => p.Id == command.ProjectId))
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.ProjectIdInvalid));
        if (!await _dbContext.CalculationPeriods.AnyAsync(p => p.Id == command.PeriodId))
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.CalculationPeriodIdInvalid));

        try
        {
            // Id is not set here. The returned dto is built from the same tracked instance after
            // the save.
            ProjectHoursRecord newRecord = new ProjectHoursRecord
            {
                ProjectId = command.ProjectId,
                PeriodId = command.PeriodId,
                DepartmentId = command.DepartmentId,
                Hours = command.Hours
            };

            await _dbContext.AddAsync(newRecord);
            await _dbContext.SaveChangesAsync();

            return Result.Ok(newRecord.ToDto());
        }
        catch (Exception ex)
        {
            // The exception is only logged. The caller gets a generic failure without the
            // exception details.
            _logger.LogError(ex, message: "Exception detected while adding new project hours");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<ProjectHoursDto>> EditAsync(EditProjectHoursCommand command)
    {
        // This is the same triple check as in AddAsync, but it skips the row being edited. Saving
        // record X with its own unchanged triple therefore does not count as a duplicate of
        // itself.
        if (await _dbContext.ProjectHours.AnyAsync(p => p.ProjectId == command.ProjectId
            && p.PeriodId == command.PeriodId && p.DepartmentId == command.DepartmentId && p.Id != command.Id))
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.Duplicate));

        if (command.ProjectId == Guid.Empty)
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.ProjectIdMissing));
        if (command.PeriodId == Guid.Empty)
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.CalculationPeriodIdMissing));
        if (command.DepartmentId == Guid.Empty)
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.DepartmentIdMissing));
        if (command.Hours < 0)
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.InvalidHours));

        if (!await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId))
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.DepartmentIdInvalid));
        if (!await _dbContext.Projects.AnyAsync(p => p.Id == command.ProjectId))
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.ProjectIdInvalid));
        if (!await _dbContext.CalculationPeriods.AnyAsync(p => p.Id == command.PeriodId))
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.CalculationPeriodIdInvalid));

        // The empty-Id check comes only after every earlier duplicate, field and reference check
        // has passed.
        if (command.Id == Guid.Empty)
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.ProjectHoursIdMissing));

        try
        {
            // FindAsync returns a tracked entity, so assigning the new values below is enough for
            // EF to persist them.
            var item = await _dbContext.ProjectHours.FindAsync(command.Id);

            if (item is null)
                return Result.Fail(ApplicationError.NotFound(detail: ProjectHoursErrors.NotFound));

            item.ProjectId = command.ProjectId;
            item.PeriodId = command.PeriodId;
            item.DepartmentId = command.DepartmentId;
            item.Hours = command.Hours;

            // Update marks the whole entity as modified, so every column is written and not only
            // the changed ones.
            _dbContext.Update(item);
            await _dbContext.SaveChangesAsync();

            return Result.Ok(item.ToDto());
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, message: "Exception detected while editing project hours");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result<ProjectHoursDto>> GetAsync(Guid id)
    {
        if (id == Guid.Empty)
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.ProjectHoursIdMissing));

        try
        {
            // The filter and the dto mapping run in the database query. FirstOrDefaultAsync yields
            // null when no row has this id, and that null becomes NotFound.
            ProjectHoursDto? item = await _dbContext.ProjectHours
                .AsNoTracking()
                .Where(b => b.Id == id)
                .ProjectHoursToDto()
                .FirstOrDefaultAsync();

            if (item == null)
                return Result.Fail(ApplicationError.NotFound(detail: ProjectHoursErrors.NotFound));

            return Result.Ok(item);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, message: "Exception detected while getting project hours");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    /// <summary>
    /// Returns the rows for one department and project across all calculation periods. No matching
    /// rows gives a successful empty list, not NotFound.
    /// </summary>
    public async Task<Result<List<ProjectHoursDto>>> GetByDepartmentAndProjectAsync(GetProjectHoursCommand command)
    {
        if (command.DepartmentId == Guid.Empty)
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.DepartmentIdMissing));
        if (command.ProjectId == Guid.Empty)
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.ProjectIdMissing));

        // Project existence is checked before department here, which is the reverse of Add and
        // Edit. When both ids are unknown, the project error is the one reported.
        if (!await _dbContext.Projects.AnyAsync(p => p.Id == command.ProjectId))
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.ProjectIdInvalid));
        if (!await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId))
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.DepartmentIdInvalid));

        try
        {
            return Result.Ok(await _dbContext.ProjectHours
                .AsNoTracking()
                .Include(link =>link.CalculationPeriod)
                .Where(c => c.DepartmentId == command.DepartmentId && c.ProjectId == command.ProjectId)
                .ProjectHoursToDto()
                .ToListAsync());
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, message: "Exception detected while getting company project hours records");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }

    public async Task<Result> RemoveAsync(Guid id)
    {
        if (id == Guid.Empty)
            return Result.Fail(ApplicationError.ValidationError(ProjectHoursErrors.ProjectHoursIdMissing));

        try
        {
            // The row is looked up by primary key before removal, so an unknown id yields NotFound
            // instead of a silent success.
            var item = await _dbContext.ProjectHours.FindAsync(id);

            if (item == null)
                return Result.Fail(ApplicationError.NotFound(detail: ProjectHoursErrors.NotFound));

            _dbContext.ProjectHours.Remove(item);
            await _dbContext.SaveChangesAsync();

            return Result.Ok();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, message: "Exception detected while deleting project hours");
            return Result.Fail(ApplicationError.ExceptionDetected());
        }
    }
}
