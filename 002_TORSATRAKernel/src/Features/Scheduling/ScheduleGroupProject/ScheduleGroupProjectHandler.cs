/*
 * Manages the links between schedule groups and projects that are stored in
 * ScheduleGroupProjectLinks, using one injected ApplicationDbContext. Each public method validates
 * its ids first and returns a FluentResults failure with a KernelError key on the first problem.
 * It then enters a try block that reads or writes and turns any exception into a logged
 * ExceptionDetected failure. Reads use AsNoTracking and map rows to DTOs through the statically
 * imported ScheduleGroupProjectToDto projection. GetAvailibleProjects lists active projects of a
 * branch that no schedule group of a given department links yet.
 */
#region Usings

using TORSATRA.Kernel.Extensions;
using FluentResults;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using static TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject.ScheduleGroupProjectProjections;

#endregion

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject
{
    /// <summary>
    /// Handler for adding, reading and removing schedule-group-to-project links, with results
    /// wrapped in Result instead of thrown exceptions.
    /// </summary>
    public class ScheduleGroupProjectHandler : IScheduleGroupProjectHandler
    {
        /// <summary>
        /// Context shared by every method of this handler, for both the validation queries and the
        /// main query or save.
        /// </summary>
        private readonly Context.ApplicationDbContext _dbContext;
        private readonly ILogger<IScheduleGroupProjectHandler> _logger;

        public ScheduleGroupProjectHandler(Context.ApplicationDbContext dbContext, ILogger<IScheduleGroupProjectHandler> logger)
        {
            _dbContext = dbContext;
            _logger = logger;
        }

        /// <summary>
        /// Creates one link after checking that both ids are non-empty and refer to existing rows.
        /// </summary>
        public async Task<Result<ScheduleGroupProjectDto>> AddAsync(AddScheduleGroupProjectCommand command)
        {
            // The empty-Guid checks come before the existence queries, so an empty id is rejected
            // without a database round trip. The first failing check wins: if both ids are empty,
            // only ScheduleGroupId.Missing is returned.
            if (command.ScheduleGroupId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.ScheduleGroupId.Missing"));
            }
            if (command.ProjectId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.ProjectId.Missing"));
            }
            // These existence queries run outside the try block, so an exception thrown here
            // reaches the caller instead of becoming ExceptionDetected.
            if (!await _dbContext.ScheduleGroups.AnyAsync(p => p.Id == command.ScheduleGroupId))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.ScheduleGroupId.Invalid"));
            }
            if (!await _dbContext.Projects.AnyAsync(p => p.Id == command.ProjectId))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.ProjectId.Invalid"));
            }

            try
            {
                ScheduleGroupProjectRecord newRecord = new ScheduleGroupProjectRecord() { ScheduleGroupId = command.ScheduleGroupId, ProjectId = command.ProjectId };
                await _dbContext.AddAsync(newRecord);
                await _dbContext.SaveChangesAsync();
                // ToDto runs after SaveChangesAsync, so the returned DTO reflects the record as it
                // was saved.
                return Result.Ok(newRecord.ToDto());
            }
            catch (Exception ex)
            {
                // Any failure during add or save ends here; the caller only gets the generic
                // ExceptionDetected error, and the details are in the log.
                _logger.LogError(ex, "Exception detected while adding new schedulegroup-project link");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Looks up a single link by its own Id, not by group or project id; only emptiness is
        /// checked before the query.
        /// </summary>
        public async Task<Result<ScheduleGroupProjectDto>> GetAsync(Guid id)
        {
            if(id == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.Id.Missing"));
            }
            try
            {
                // Project is included so the projection can read the linked project;
                // FirstOrDefaultAsync yields null when no link has this Id.
                ScheduleGroupProjectDto? projectDto = await _dbContext.ScheduleGroupProjectLinks
                    .AsNoTracking()
                    .Where(b => b.Id == id)
                    .Include(link => link.Project)
                    .ScheduleGroupProjectToDto()
                    .FirstOrDefaultAsync();
                if (projectDto == null)
                {
                    return Result.Fail(ApplicationError.NotFound("KernelError.ScheduleGroupProject.NotFound"));
                }
                return Result.Ok(projectDto);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while getting all schedulegroup-project link records");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Returns links whose schedule group belongs to the department, limited to active
        /// projects.
        /// </summary>
        public async Task<Result<List<ScheduleGroupProjectDto>>> GetByDepartmentAsync(Guid departmentId)
        {
            if(departmentId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.DepartmentId.Missing"));
            }
            // Checking existence separately lets the caller tell an unknown department (Invalid)
            // apart from a valid department with no links (Ok with an empty list).
            if (!await _dbContext.Departments.AnyAsync(p => p.Id == departmentId))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.DepartmentId.Invalid"));
            }
            try
            {
                // The null check on ScheduleGroup drops links without a group before DepartmentId
                // is read. The IsActive filter keeps only links to active projects.
                var linkDtos = await _dbContext.ScheduleGroupProjectLinks
                    .AsNoTracking()
                    .Include(link => link.ScheduleGroup)
                    .Where(link => link.ScheduleGroup != null && link.ScheduleGroup.DepartmentId == departmentId)
                    .Include(link => link.Project)
                    .Where(link=>link.Project.IsActive)
                    .ScheduleGroupProjectToDto()
                    .ToListAsync();
                return Result.Ok(linkDtos);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while gettingschedulegroup-project link records by department");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Returns every link for one project after checking that the project exists.
        /// </summary>
        public async Task<Result<List<ScheduleGroupProjectDto>>> GetByProjectAsync(Guid projectId)
        {
            if (projectId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.ProjectId.Missing"));
            }
            if (!await _dbContext.Projects.AnyAsync(p => p.Id == projectId))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.ProjectId.Invalid"));
            }
            try
            {
                // Unlike the department and group queries, this one has no IsActive filter, so the
                // links of an inactive project are still returned.
                var linkDtos = await _dbContext.ScheduleGroupProjectLinks
                    .AsNoTracking()
                    .Where(link => link.ProjectId == projectId)
                    .Include(link => link.Project)
                    .ScheduleGroupProjectToDto()
                    .ToListAsync();
                return Result.Ok(linkDtos);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while getting schedulegroup-project link records by project");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Returns the links of one existing schedule group, limited to projects whose IsActive is
        /// true.
        /// </summary>
        public async Task<Result<List<ScheduleGroupProjectDto>>> GetByScheduleGroupAsync(Guid scheduleGroupId)
        {
            if(scheduleGroupId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.ScheduleGroupId.Missing"));
            }
            if (!await _dbContext.ScheduleGroups.AnyAsync(p => p.Id == scheduleGroupId))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.ScheduleGroupId.Invalid"));
            }
            try
            {
                var linkDtos = await _dbContext.ScheduleGroupProjectLinks
                    .AsNoTracking()
                    .Where(link => link.ScheduleGroupId == scheduleGroupId)
                    .Include(link => link.Project)
                    .Where(link => link.Project.IsActive)
                    .ScheduleGroupProjectToDto()
                    .ToListAsync();
                return Result.Ok(linkDtos);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while getting schedulegroup-project link records by group");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Deletes the link identified by the pair of schedule group and project ids, using the
        /// same four checks as AddAsync.
        /// </summary>
        public async Task<Result> RemoveAsync(RemoveScheduleGroupProjectCommand command)
        {
            if (command.ScheduleGroupId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.ScheduleGroupId.Missing"));
            }
            if (command.ProjectId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.ProjectId.Missing"));
            }
            if (!await _dbContext.ScheduleGroups.AnyAsync(p => p.Id == command.ScheduleGroupId))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.ScheduleGroupId.Invalid"));
            }
            if (!await _dbContext.Projects.AnyAsync(p => p.Id == command.ProjectId))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.ProjectId.Invalid"));
            }

            try
            {
                // The query is tracked because the record is passed to Remove. FirstOrDefaultAsync
                // picks a single row, so only one link is deleted even if several rows share the
                // pair.
                ScheduleGroupProjectRecord? record = await _dbContext.ScheduleGroupProjectLinks.Where(b => b.ProjectId == command.ProjectId && b.ScheduleGroupId == command.ScheduleGroupId).FirstOrDefaultAsync();
                if (record == null)
                {
                    return Result.Fail(ApplicationError.NotFound("KernelError.ScheduleGroupProject.NotFound"));
                }
                // Remove only marks the entity as deleted; the row is deleted when
                // SaveChangesAsync runs.
                _dbContext.ScheduleGroupProjectLinks.Remove(record);
                await _dbContext.SaveChangesAsync();
                return Result.Ok();
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while deleting schedulegroup-project link");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }

        /// <summary>
        /// Lists the branch's active projects that are not yet linked to any schedule group of the
        /// given department, as candidates for linking.
        /// </summary>
        public async Task<Result<List<Basic.Projects.ProjectDto>>> GetAvailibleProjects(GetAvailibleProjectsCommand command)
        {
            // The department is validated fully before the branch, so a command with both ids
            // empty reports DepartmentId.Missing.
            if (command.DepartmentId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.DepartmentId.Missing"));
            }
            if (!await _dbContext.Departments.AnyAsync(p => p.Id == command.DepartmentId))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.DepartmentId.Invalid"));
            }
            if (command.BranchId == Guid.Empty)
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.BranchId.Missing"));
            }
            if (!await _dbContext.Branches.AnyAsync(p => p.Id == command.BranchId))
            {
                return Result.Fail(ApplicationError.ValidationError("KernelError.ScheduleGroupProject.BranchId.Invalid"));
            }
            try
            {
                // A project is excluded when any link points to it from a schedule group whose
                // DepartmentId matches. For example, a project of branch B linked to a group of
                // department D is hidden for D but still listed for department D2 if no D2 group
                // links it. Branch is null-checked so a project without a loaded branch gets a
                // null BranchDto.
                var projects = await _dbContext.Projects
                    .AsNoTracking()
                    .Where(p => p.BranchId == command.BranchId && p.IsActive)
                    .Where(p => !_dbContext.ScheduleGroupProjectLinks.Any(link => link.ProjectId == p.Id && _dbContext.ScheduleGroups.Any(sg => sg.Id == link.ScheduleGroupId && sg.DepartmentId == command.DepartmentId)))
                    .Select(b => new Basic.Projects.ProjectDto(b.Id, b.Code, b.Name, b.IsActive, b.BranchId, b.Branch == null ? null : new Basic.Branches.BranchDto(b.Branch.Id, b.Branch.Code, b.Branch.Name)))
                    .ToListAsync();
                // Sorting happens in memory after ToListAsync, on the DTO's DisplayText rather
                // than on a database column.
                return Result.Ok(projects.OrderBy(c => c.DisplayText).ToList());
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Exception detected while getting availible projects list");
                return Result.Fail(ApplicationError.ExceptionDetected());
            }
        }
    }
}
