/*
 * Mirrors the project hours handler contract, with the caller's user context and a cancellation
 * token added to every method.
 */
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.ProjectHours
{
    public interface IProjectHoursProcessor
    {
        Task<Result<ProjectHoursDto>> AddAsync(AddProjectHoursCommand command, IUserContext userContext, CancellationToken ct);
        
        Task<Result<ProjectHoursDto>> EditAsync(EditProjectHoursCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct);

        Task<Result<ProjectHoursDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct);
        /// <summary>
        /// The list query is the only read besides the read by id. Its inputs travel in
        /// GetProjectHoursCommand, whose name refers to a department and a project.
        /// </summary>
        Task<Result<List<ProjectHoursDto>>> GetByDepartmentAndProjectAsync(GetProjectHoursCommand command, IUserContext userContext, CancellationToken ct);
    }
}
