/*
 * Declares a handler and a processor for vacation schedule items, both built on the shared
 * ScheduleItemDto and on the shared add and edit commands. The processor repeats the handler's
 * five operations with an IUserContext and a CancellationToken added. All results are
 * FluentResults values.
 */
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TORSATRA.Kernel.Features.Scheduling.VacationScheduleItems
{
    public interface IVacationScheduleItemHandler
    {
        /// <summary>
        /// The explicit public modifier has no effect, since interface members are public by
        /// default.
        /// </summary>
        public Task<Result<ScheduleItemDto>> AddAsync(AddScheduleItemCommand command);
        public Task<Result<ScheduleItemDto>> EditAsync(EditScheduleItemCommand command);
        public Task<Result> RemoveAsync(Guid id);
        public Task<Result<ScheduleItemDto>> GetAsync(Guid id);
        public Task<Result<List<ScheduleItemDto>>> GetAllAsync();
    }

    public interface IVacationScheduleItemProcessor
    {
        public Task<Result<ScheduleItemDto>> AddAsync(AddScheduleItemCommand command, IUserContext userContext, CancellationToken ct);
        public Task<Result<ScheduleItemDto>> EditAsync(EditScheduleItemCommand command, IUserContext userContext, CancellationToken ct);
        public Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct);
        public Task<Result<ScheduleItemDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct);
        public Task<Result<List<ScheduleItemDto>>> GetAllAsync(IUserContext userContext, CancellationToken ct);
    }
}
