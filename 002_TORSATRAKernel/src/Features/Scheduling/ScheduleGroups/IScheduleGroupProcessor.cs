/*
 * Declares the same schedule group operations as the handler contract, but each also takes the
 * caller's user context and a cancellation token, so an implementation can check rights and write
 * audit entries around the handler's work.
 */
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroups
{
    public interface IScheduleGroupProcessor
    {
        Task<Result<List<ScheduleGroupDto>>> GetAllAsync(GetScheduleGroupRecordsCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<ScheduleGroupDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct);
        Task<Result<ScheduleGroupDto>> AddAsync(AddScheduleGroupCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<ScheduleGroupDto>> EditAsync(EditScheduleGroupCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct);
    }
}
