/*
 * Declares the asynchronous project-link operations of schedule groups without any user context or
 * cancellation token. Its methods match IScheduleGroupProjectProcessor one for one. Result types
 * are written fully qualified because this file has no using for FluentResults.
 */
using TORSATRA.Kernel.Features.Basic.Projects;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject
{
    public interface IScheduleGroupProjectHandler
    {
        Task<FluentResults.Result<ScheduleGroupProjectDto>> AddAsync(AddScheduleGroupProjectCommand command);
        /// <summary>
        /// Returns the non-generic Result, so success carries no value.
        /// </summary>
        Task<FluentResults.Result> RemoveAsync(RemoveScheduleGroupProjectCommand command);
        Task<FluentResults.Result<ScheduleGroupProjectDto>> GetAsync(Guid id);
        Task<FluentResults.Result<List<ScheduleGroupProjectDto>>> GetByScheduleGroupAsync(Guid scheduleGroupId);
        Task<FluentResults.Result<List<ScheduleGroupProjectDto>>> GetByProjectAsync(Guid projectId);
        Task<FluentResults.Result<List<ScheduleGroupProjectDto>>> GetByDepartmentAsync(Guid departmentId);

        Task<FluentResults.Result<List<ProjectDto>>> GetAvailibleProjects(GetAvailibleProjectsCommand command);
    }
}
