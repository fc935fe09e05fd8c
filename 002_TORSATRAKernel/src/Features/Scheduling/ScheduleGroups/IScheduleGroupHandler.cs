/*
 * Declares the data-layer operations for schedule groups: listing with filters, fetching one by
 * id, adding, editing and removing, each returning a FluentResults result instead of throwing.
 */
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroups
{
    public interface IScheduleGroupHandler
    {
        Task<Result<List<ScheduleGroupDto>>> GetAllAsync(GetScheduleGroupRecordsCommand command);
        Task<Result<ScheduleGroupDto>> GetAsync(Guid id);
        Task<Result<ScheduleGroupDto>> AddAsync(AddScheduleGroupCommand command);
        Task<Result<ScheduleGroupDto>> EditAsync(EditScheduleGroupCommand command);
        Task<Result> RemoveAsync(Guid id);
    }
}
