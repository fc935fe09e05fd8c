/*
 * Mirrors the project handler contract, with the user context and a cancellation token added to
 * every method. Commands carry the data for add, edit and list, while remove and single read need
 * only the project id.
 */
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Basic.Projects
{
    public interface IProjectProcessor
    {
        Task<Result<ProjectDto>> AddAsync(AddProjectCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<ProjectDto>> EditAsync(EditProjectCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct);

        Task<Result<ProjectDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct);
        Task<Result<List<ProjectDto>>> GetAllAsync(GetProjectRecordsCommand command, IUserContext userContext, CancellationToken ct);
    }
}
