/*
 * Declares project hours operations: add, edit, remove, a single read by id, and a list query
 * driven by a command.
 */
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.ProjectHours
{
    public interface IProjectHoursHandler
    {
        Task<Result<ProjectHoursDto>> AddAsync(AddProjectHoursCommand command);
        Task<Result<ProjectHoursDto>> EditAsync(EditProjectHoursCommand command);
        Task<Result> RemoveAsync(Guid id);

        Task<Result<ProjectHoursDto>> GetAsync(Guid id);
        Task<Result<List<ProjectHoursDto>>> GetByDepartmentAndProjectAsync(GetProjectHoursCommand command);
    }
}
