/*
 * Declares project add, edit, remove, single read and list operations, each called with only a
 * command or an id and returning a FluentResults result.
 */
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Basic.Projects
{
    public interface IProjectHandler
    {
        Task<Result<ProjectDto>> AddAsync(AddProjectCommand command);
        Task<Result<ProjectDto>> EditAsync(EditProjectCommand command);
        Task<Result> RemoveAsync(Guid id);

        Task<Result<ProjectDto>> GetAsync(Guid id);
        Task<Result<List<ProjectDto>>> GetAllAsync(GetProjectRecordsCommand command);
    }
}
