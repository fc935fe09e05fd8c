/*
 * Mirrors the schedule item handler contract, with the user context and a cancellation token added
 * to every method. Its listing method takes only those two arguments, because no command object is
 * declared for it. Results wrap ScheduleItemDto from the shared scheduling contracts.
 */
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;

namespace TORSATRA.Kernel.Features.Scheduling.EmployeeScheduleItems
{
    public interface IEmployeeScheduleItemProcessor
    {
        Task<Result<ScheduleItemDto>> AddAsync(AddScheduleItemCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<ScheduleItemDto>> EditAsync(EditScheduleItemCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct);

        Task<Result<ScheduleItemDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct);
        Task<Result<List<ScheduleItemDto>>> GetAllAsync(IUserContext userContext, CancellationToken ct);
    }
}
