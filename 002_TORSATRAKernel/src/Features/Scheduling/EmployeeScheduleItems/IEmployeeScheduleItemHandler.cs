/*
 * Declares schedule item add, edit, remove, single read and list operations. GetAllAsync takes no
 * arguments at all, so this listing has no command to carry parameters.
 */
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems
{
    public interface IEmployeeScheduleItemHandler
    {
        Task<Result<ScheduleItemDto>> AddAsync(AddScheduleItemCommand command);
        Task<Result<ScheduleItemDto>> EditAsync(EditScheduleItemCommand command);
        Task<Result> RemoveAsync(Guid id);

        Task<Result<ScheduleItemDto>> GetAsync(Guid id);
        Task<Result<List<ScheduleItemDto>>> GetAllAsync();
    }
}
