/*
 * Declares a handler and a processor for year schedule items over the shared ScheduleItemDto and
 * the shared add and edit commands. The processor mirrors the handler's five operations with an
 * IUserContext and a CancellationToken added. Every outcome is a FluentResults result.
 */
using TORSATRA.Shared.Features.Scheduling.Contracts;
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TORSATRA.Kernel.Features.Scheduling.YearScheduleItems
{
    public interface IYearScheduleItemHandler
    {
        /// <summary>
        /// The explicit public modifier is redundant on interface members and changes nothing.
        /// </summary>
        public Task<Result<ScheduleItemDto>> AddAsync(AddScheduleItemCommand command);
        public Task<Result<ScheduleItemDto>> EditAsync(EditScheduleItemCommand command);
        public Task<Result> RemoveAsync(Guid id);
        public Task<Result<ScheduleItemDto>> GetAsync(Guid id);
        public Task<Result<List<ScheduleItemDto>>> GetAllAsync();
    }

    public interface IYearScheduleItemProcessor
    {
        public Task<Result<ScheduleItemDto>> AddAsync(AddScheduleItemCommand command, IUserContext userContext, CancellationToken ct);
        public Task<Result<ScheduleItemDto>> EditAsync(EditScheduleItemCommand command, IUserContext userContext, CancellationToken ct);
        public Task<Result> RemoveAsync(Guid id, IUserContext userContext, CancellationToken ct);
        public Task<Result<ScheduleItemDto>> GetAsync(Guid id, IUserContext userContext, CancellationToken ct);
        public Task<Result<List<ScheduleItemDto>>> GetAllAsync(IUserContext userContext, CancellationToken ct);
    }
}
