/*
 * Declares the asynchronous operations for linking projects to schedule groups and for querying
 * those links by group, project or department. It also lists the projects available to a
 * department and branch. Each method matches one on IScheduleGroupProjectHandler, with an
 * IUserContext and a CancellationToken added.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TORSATRA.Kernel.Features.Basic.Projects;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject
{
    public interface IScheduleGroupProjectProcessor
    {
        Task<Result<ScheduleGroupProjectDto>> AddAsync(AddScheduleGroupProjectCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result> RemoveAsync(RemoveScheduleGroupProjectCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<ScheduleGroupProjectDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct);
        Task<Result<List<ScheduleGroupProjectDto>>> GetByScheduleGroupAsync(Guid scheduleGroupId, IUserContext userContext, CancellationToken ct);
        Task<Result<List<ScheduleGroupProjectDto>>> GetByProjectAsync(Guid projectId, IUserContext userContext, CancellationToken ct);
        Task<Result<List<ScheduleGroupProjectDto>>> GetByDepartmentAsync(Guid departmentId, IUserContext userContext, CancellationToken ct);
        /// <summary>
        /// Returns basic ProjectDto items rather than link DTOs.
        /// </summary>
        Task<Result<List<ProjectDto>>> GetAvailibleProjects(GetAvailibleProjectsCommand command, IUserContext userContext, CancellationToken ct);
    }
}
