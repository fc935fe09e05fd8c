/*
 * Declares two parallel contracts for schedule groups. The handler's methods take only a command
 * or an id, and the processor has the same five operations plus the caller's IUserContext and a
 * CancellationToken. Both report outcomes as FluentResults results rather than exceptions.
 */
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroups
{
    public interface IScheduleGroupHandler
    {
        Task<Result<ScheduleGroupDto>> AddAsync(AddScheduleGroupCommand command);
        Task<Result<ScheduleGroupDto>> EditAsync(EditScheduleGroupCommand command);
        Task<Result> RemoveAsync(Guid id);
        Task<Result<ScheduleGroupDto>> GetAsync(Guid id);
        /// <summary>
        /// The department to list comes from the command's DepartmentId.
        /// </summary>
        Task<Result<List<ScheduleGroupDto>>> GetAllAsync(GetScheduleGroupRecordsCommand command);
    }
    public interface IScheduleGroupProcessor
    {
        Task<Result<ScheduleGroupDto>> AddAsync(AddScheduleGroupCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<ScheduleGroupDto>> EditAsync(EditScheduleGroupCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct);
        Task<Result<ScheduleGroupDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct);
        Task<Result<List<ScheduleGroupDto>>> GetAllAsync(GetScheduleGroupRecordsCommand command, IUserContext userContext, CancellationToken ct);
    }
}
