/*
 * Declares a handler and a processor for year schedule entries with the same five operations: add
 * one date, add a range, read a range, remove by id and remove by range. The processor adds an
 * IUserContext and a CancellationToken to each call. All outcomes come back as FluentResults
 * results.
 */
using TORSATRA.Shared.General.Interfaces;
using FluentResults;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TORSATRA.Kernel.Features.Scheduling.YearSchedule
{
    public interface IYearScheduleHandler
    {
        Task<Result<YearScheduleDto>> AddAsync(AddYearScheduleCommand command);
        /// <summary>
        /// A single Result wraps the whole list, so success or failure applies to the call as a
        /// whole.
        /// </summary>
        Task<Result<List<YearScheduleDto>>> AddRangeAsync(AddRangeYearScheduleCommand command);
        Task<Result<List<YearScheduleDto>>> GetRangeAsync(GetRangeYearScheduleCommand command);
        Task<Result> RemoveAsync(RemoveYearScheduleCommand command);
        Task<Result> RemoveRangeAsync(RemoveRangeYearScheduleCommand command);
    }

    public interface IYearScheduleProcessor
    {
        Task<Result<YearScheduleDto>> AddAsync(AddYearScheduleCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<List<YearScheduleDto>>> AddRangeAsync(AddRangeYearScheduleCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result<List<YearScheduleDto>>> GetRangeAsync(GetRangeYearScheduleCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result> RemoveAsync(RemoveYearScheduleCommand command, IUserContext userContext, CancellationToken ct);
        Task<Result> RemoveRangeAsync(RemoveRangeYearScheduleCommand command, IUserContext userContext, CancellationToken ct);
    }
}
